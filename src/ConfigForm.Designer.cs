namespace Scalper
{
    partial class ConfigForm
    {
        /// <summary>
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором форм Windows

        private void InitializeComponent()
        {
            this.Tabs = new System.Windows.Forms.TabControl();
            this.SettingsPage = new System.Windows.Forms.TabPage();
            this.HotKeysPage = new System.Windows.Forms.TabPage();
            this.QuikPathLabel = new System.Windows.Forms.Label();
            this.QuikPathTextBox = new System.Windows.Forms.TextBox();
            this.AccountLabel = new System.Windows.Forms.Label();
            this.AccountTextBox = new System.Windows.Forms.TextBox();
            this.ClientCodeLabel = new System.Windows.Forms.Label();
            this.ClientCodeTextBox = new System.Windows.Forms.TextBox();
            this.DdeNameLabel = new System.Windows.Forms.Label();
            this.DdeNameTextBox = new System.Windows.Forms.TextBox();
            this.DdeAutoExportCheckBox = new System.Windows.Forms.CheckBox();
            this.DdeNoteLabel = new System.Windows.Forms.Label();
            this.HotKeysGridView = new System.Windows.Forms.DataGridView();
            this.DescriptionColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ShortcutColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.HintLabel = new System.Windows.Forms.Label();
            this.ButtonOK = new System.Windows.Forms.Button();
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.Tabs.SuspendLayout();
            this.SettingsPage.SuspendLayout();
            this.HotKeysPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.HotKeysGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // Tabs
            // 
            this.Tabs.Controls.Add(this.SettingsPage);
            this.Tabs.Controls.Add(this.HotKeysPage);
            this.Tabs.Location = new System.Drawing.Point(0, 0);
            this.Tabs.Name = "Tabs";
            this.Tabs.SelectedIndex = 0;
            this.Tabs.Size = new System.Drawing.Size(330, 225);
            this.Tabs.TabIndex = 0;
            // 
            // SettingsPage
            // 
            this.SettingsPage.Controls.Add(this.QuikPathLabel);
            this.SettingsPage.Controls.Add(this.QuikPathTextBox);
            this.SettingsPage.Controls.Add(this.AccountLabel);
            this.SettingsPage.Controls.Add(this.AccountTextBox);
            this.SettingsPage.Controls.Add(this.ClientCodeLabel);
            this.SettingsPage.Controls.Add(this.ClientCodeTextBox);
            this.SettingsPage.Controls.Add(this.DdeNameLabel);
            this.SettingsPage.Controls.Add(this.DdeNameTextBox);
            this.SettingsPage.Controls.Add(this.DdeAutoExportCheckBox);
            this.SettingsPage.Controls.Add(this.DdeNoteLabel);
            this.SettingsPage.Name = "SettingsPage";
            this.SettingsPage.Padding = new System.Windows.Forms.Padding(3);
            this.SettingsPage.TabIndex = 0;
            this.SettingsPage.Text = "Параметры";
            this.SettingsPage.UseVisualStyleBackColor = true;
            // 
            // QuikPathLabel
            // 
            this.QuikPathLabel.AutoSize = true;
            this.QuikPathLabel.Location = new System.Drawing.Point(8, 18);
            this.QuikPathLabel.Name = "QuikPathLabel";
            this.QuikPathLabel.Text = "Папка QUIK:";
            // 
            // QuikPathTextBox
            // 
            this.QuikPathTextBox.Location = new System.Drawing.Point(120, 15);
            this.QuikPathTextBox.Name = "QuikPathTextBox";
            this.QuikPathTextBox.Size = new System.Drawing.Size(190, 20);
            this.QuikPathTextBox.TabIndex = 0;
            // 
            // AccountLabel
            // 
            this.AccountLabel.AutoSize = true;
            this.AccountLabel.Location = new System.Drawing.Point(8, 46);
            this.AccountLabel.Name = "AccountLabel";
            this.AccountLabel.Text = "Счет:";
            // 
            // AccountTextBox
            // 
            this.AccountTextBox.Location = new System.Drawing.Point(120, 43);
            this.AccountTextBox.Name = "AccountTextBox";
            this.AccountTextBox.Size = new System.Drawing.Size(190, 20);
            this.AccountTextBox.TabIndex = 1;
            // 
            // ClientCodeLabel
            // 
            this.ClientCodeLabel.AutoSize = true;
            this.ClientCodeLabel.Location = new System.Drawing.Point(8, 74);
            this.ClientCodeLabel.Name = "ClientCodeLabel";
            this.ClientCodeLabel.Text = "Код клиента:";
            // 
            // ClientCodeTextBox
            // 
            this.ClientCodeTextBox.Location = new System.Drawing.Point(120, 71);
            this.ClientCodeTextBox.Name = "ClientCodeTextBox";
            this.ClientCodeTextBox.Size = new System.Drawing.Size(190, 20);
            this.ClientCodeTextBox.TabIndex = 2;
            // 
            // DdeNameLabel
            // 
            this.DdeNameLabel.AutoSize = true;
            this.DdeNameLabel.Location = new System.Drawing.Point(8, 102);
            this.DdeNameLabel.Name = "DdeNameLabel";
            this.DdeNameLabel.Text = "Имя DDE сервера:";
            // 
            // DdeNameTextBox
            // 
            this.DdeNameTextBox.Location = new System.Drawing.Point(120, 99);
            this.DdeNameTextBox.Name = "DdeNameTextBox";
            this.DdeNameTextBox.Size = new System.Drawing.Size(190, 20);
            this.DdeNameTextBox.TabIndex = 3;
            // 
            // DdeAutoExportCheckBox
            // 
            this.DdeAutoExportCheckBox.AutoSize = true;
            this.DdeAutoExportCheckBox.Location = new System.Drawing.Point(11, 127);
            this.DdeAutoExportCheckBox.Name = "DdeAutoExportCheckBox";
            this.DdeAutoExportCheckBox.TabIndex = 4;
            this.DdeAutoExportCheckBox.Text = "Запускать экспорт DDE в QUIK автоматически";
            // 
            // DdeNoteLabel
            // 
            this.DdeNoteLabel.AutoSize = true;
            this.DdeNoteLabel.Location = new System.Drawing.Point(8, 157);
            this.DdeNoteLabel.Name = "DdeNoteLabel";
            this.DdeNoteLabel.Text = "Имя DDE сервера вступает в силу после перезапуска.";
            // 
            // HotKeysPage
            // 
            this.HotKeysPage.Controls.Add(this.HotKeysGridView);
            this.HotKeysPage.Controls.Add(this.HintLabel);
            this.HotKeysPage.Name = "HotKeysPage";
            this.HotKeysPage.Padding = new System.Windows.Forms.Padding(3);
            this.HotKeysPage.TabIndex = 1;
            this.HotKeysPage.Text = "Горячие клавиши";
            this.HotKeysPage.UseVisualStyleBackColor = true;
            // 
            // HotKeysGridView
            // 
            this.HotKeysGridView.AllowUserToAddRows = false;
            this.HotKeysGridView.AllowUserToDeleteRows = false;
            this.HotKeysGridView.AutoGenerateColumns = false;
            this.HotKeysGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.HotKeysGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.DescriptionColumn,
            this.ShortcutColumn});
            this.HotKeysGridView.Location = new System.Drawing.Point(3, 3);
            this.HotKeysGridView.MultiSelect = false;
            this.HotKeysGridView.Name = "HotKeysGridView";
            this.HotKeysGridView.ReadOnly = true;
            this.HotKeysGridView.RowHeadersVisible = false;
            this.HotKeysGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.HotKeysGridView.Size = new System.Drawing.Size(316, 170);
            this.HotKeysGridView.TabIndex = 0;
            // 
            // DescriptionColumn
            // 
            this.DescriptionColumn.DataPropertyName = "Description";
            this.DescriptionColumn.FillWeight = 65F;
            this.DescriptionColumn.HeaderText = "Действие";
            this.DescriptionColumn.Name = "DescriptionColumn";
            this.DescriptionColumn.ReadOnly = true;
            // 
            // ShortcutColumn
            // 
            this.ShortcutColumn.DataPropertyName = "Shortcut";
            this.ShortcutColumn.HeaderText = "Клавиши";
            this.ShortcutColumn.Name = "ShortcutColumn";
            this.ShortcutColumn.ReadOnly = true;
            // 
            // HintLabel
            // 
            this.HintLabel.AutoSize = true;
            this.HintLabel.Location = new System.Drawing.Point(6, 180);
            this.HintLabel.Name = "HintLabel";
            this.HintLabel.Text = "Выберите действие и нажмите сочетание клавиш";
            // 
            // ButtonOK
            // 
            this.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ButtonOK.Location = new System.Drawing.Point(162, 231);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new System.Drawing.Size(75, 23);
            this.ButtonOK.TabIndex = 1;
            this.ButtonOK.Text = "OK";
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCancel.Location = new System.Drawing.Point(243, 231);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.ButtonCancel.TabIndex = 2;
            this.ButtonCancel.Text = "Отмена";
            this.ButtonOK.Click += new System.EventHandler(this.ButtonOK_Click);
            // 
            // ConfigForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(330, 262);
            this.Controls.Add(this.Tabs);
            this.Controls.Add(this.ButtonOK);
            this.Controls.Add(this.ButtonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfigForm";
            this.ShowInTaskbar = false;
            this.Text = "Настройки";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ConfigForm_KeyDown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ConfigForm_FormClosed);
            this.Tabs.ResumeLayout(false);
            this.SettingsPage.ResumeLayout(false);
            this.SettingsPage.PerformLayout();
            this.HotKeysPage.ResumeLayout(false);
            this.HotKeysPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.HotKeysGridView)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TabControl Tabs;
        private System.Windows.Forms.TabPage SettingsPage;
        private System.Windows.Forms.TabPage HotKeysPage;
        private System.Windows.Forms.Label QuikPathLabel;
        private System.Windows.Forms.TextBox QuikPathTextBox;
        private System.Windows.Forms.Label AccountLabel;
        private System.Windows.Forms.TextBox AccountTextBox;
        private System.Windows.Forms.Label ClientCodeLabel;
        private System.Windows.Forms.TextBox ClientCodeTextBox;
        private System.Windows.Forms.Label DdeNameLabel;
        private System.Windows.Forms.TextBox DdeNameTextBox;
        private System.Windows.Forms.CheckBox DdeAutoExportCheckBox;
        private System.Windows.Forms.Label DdeNoteLabel;
        private System.Windows.Forms.DataGridView HotKeysGridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn DescriptionColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn ShortcutColumn;
        private System.Windows.Forms.Label HintLabel;
        private System.Windows.Forms.Button ButtonOK;
        private System.Windows.Forms.Button ButtonCancel;
    }
}
