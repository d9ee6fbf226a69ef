namespace Scalper
{
    partial class MainForm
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

        /// <summary>
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.ScalperDataGridView = new System.Windows.Forms.DataGridView();
            this.VOLUME_TEXT = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PRICE_TEXT = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.oWNVOLUMETEXTDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.QuotesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.StatusStrip = new System.Windows.Forms.StatusStrip();
            this.DDEStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.QuikStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.SettingsMenu = new System.Windows.Forms.ToolStripDropDownButton();
            this.AboutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuExit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.SecMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.LinesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.HotKeyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SettingsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TradeMenu = new System.Windows.Forms.ToolStripDropDownButton();
            this.CloseAll = new System.Windows.Forms.ToolStripMenuItem();
            this.KillAllOrder = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.SpreadTextBox = new System.Windows.Forms.TextBox();
            this.QuantityTextBox = new System.Windows.Forms.TextBox();
            this.LotsUpDown = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.ScalperDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.QuotesBindingSource)).BeginInit();
            this.StatusStrip.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LotsUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // ScalperDataGridView
            // 
            this.ScalperDataGridView.AllowUserToAddRows = false;
            this.ScalperDataGridView.AllowUserToDeleteRows = false;
            this.ScalperDataGridView.AllowUserToOrderColumns = true;
            this.ScalperDataGridView.AllowUserToResizeRows = false;
            this.ScalperDataGridView.AutoGenerateColumns = false;
            this.ScalperDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.ScalperDataGridView.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.ScalperDataGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ScalperDataGridView.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.ScalperDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.ScalperDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.ScalperDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.VOLUME_TEXT,
            this.PRICE_TEXT,
            this.oWNVOLUMETEXTDataGridViewTextBoxColumn});
            this.ScalperDataGridView.DataSource = this.QuotesBindingSource;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Arial Narrow", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.ScalperDataGridView.DefaultCellStyle = dataGridViewCellStyle2;
            this.ScalperDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ScalperDataGridView.GridColor = System.Drawing.Color.Gainsboro;
            this.ScalperDataGridView.Location = new System.Drawing.Point(0, 0);
            this.ScalperDataGridView.Margin = new System.Windows.Forms.Padding(0);
            this.ScalperDataGridView.MultiSelect = false;
            this.ScalperDataGridView.Name = "ScalperDataGridView";
            this.ScalperDataGridView.ReadOnly = true;
            this.ScalperDataGridView.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.ScalperDataGridView.RowHeadersVisible = false;
            this.ScalperDataGridView.RowTemplate.Height = 20;
            this.ScalperDataGridView.RowTemplate.ReadOnly = true;
            this.ScalperDataGridView.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.ScalperDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.ScalperDataGridView.ShowCellToolTips = false;
            this.ScalperDataGridView.ShowEditingIcon = false;
            this.ScalperDataGridView.Size = new System.Drawing.Size(162, 387);
            this.ScalperDataGridView.TabIndex = 1;
            this.ScalperDataGridView.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.ScalperDataGridView_CellMouseClick);
            // 
            // VOLUME_TEXT
            // 
            this.VOLUME_TEXT.DataPropertyName = "VOLUME_TEXT";
            this.VOLUME_TEXT.HeaderText = "Объем";
            this.VOLUME_TEXT.Name = "VOLUME_TEXT";
            this.VOLUME_TEXT.ReadOnly = true;
            // 
            // PRICE_TEXT
            // 
            this.PRICE_TEXT.DataPropertyName = "PRICE_TEXT";
            this.PRICE_TEXT.HeaderText = "Цена";
            this.PRICE_TEXT.Name = "PRICE_TEXT";
            this.PRICE_TEXT.ReadOnly = true;
            // 
            // oWNVOLUMETEXTDataGridViewTextBoxColumn
            // 
            this.oWNVOLUMETEXTDataGridViewTextBoxColumn.DataPropertyName = "OWN_VOLUME_TEXT";
            this.oWNVOLUMETEXTDataGridViewTextBoxColumn.FillWeight = 70F;
            this.oWNVOLUMETEXTDataGridViewTextBoxColumn.HeaderText = "Свой";
            this.oWNVOLUMETEXTDataGridViewTextBoxColumn.Name = "oWNVOLUMETEXTDataGridViewTextBoxColumn";
            this.oWNVOLUMETEXTDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // QuotesBindingSource
            // 
            this.QuotesBindingSource.DataSource = typeof(Scalper.q_row);
            // 
            // StatusStrip
            // 
            this.StatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DDEStatus,
            this.QuikStatus,
            this.SettingsMenu,
            this.TradeMenu});
            this.StatusStrip.Location = new System.Drawing.Point(0, 365);
            this.StatusStrip.Name = "StatusStrip";
            this.StatusStrip.ShowItemToolTips = true;
            this.StatusStrip.Size = new System.Drawing.Size(162, 22);
            this.StatusStrip.TabIndex = 2;
            this.StatusStrip.Text = "statusStrip1";
            // 
            // DDEStatus
            // 
            this.DDEStatus.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.DDEStatus.Image = global::Scalper.Properties.Resources.button_blank_gray_10;
            this.DDEStatus.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.DDEStatus.Margin = new System.Windows.Forms.Padding(2, 3, 0, 2);
            this.DDEStatus.Name = "DDEStatus";
            this.DDEStatus.Size = new System.Drawing.Size(10, 17);
            this.DDEStatus.Text = "DDE";
            this.DDEStatus.ToolTipText = "Ожидание";
            // 
            // QuikStatus
            // 
            this.QuikStatus.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.QuikStatus.Image = global::Scalper.Properties.Resources.button_blank_gray_10;
            this.QuikStatus.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.QuikStatus.Margin = new System.Windows.Forms.Padding(4, 3, 0, 2);
            this.QuikStatus.Name = "QuikStatus";
            this.QuikStatus.Size = new System.Drawing.Size(10, 17);
            this.QuikStatus.Text = "QUIK";
            this.QuikStatus.ToolTipText = "Ожидание";
            // 
            // SettingsMenu
            // 
            this.SettingsMenu.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.SettingsMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AboutMenuItem,
            this.MenuExit,
            this.toolStripSeparator1,
            this.SecMenuItem,
            this.LinesMenuItem,
            this.toolStripSeparator2,
            this.HotKeyToolStripMenuItem,
            this.SettingsMenuItem});
            this.SettingsMenu.Image = ((System.Drawing.Image)(resources.GetObject("SettingsMenu.Image")));
            this.SettingsMenu.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.SettingsMenu.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SettingsMenu.Margin = new System.Windows.Forms.Padding(2, 2, 0, 0);
            this.SettingsMenu.Name = "SettingsMenu";
            this.SettingsMenu.Size = new System.Drawing.Size(54, 20);
            this.SettingsMenu.Text = "Меню";
            // 
            // AboutMenuItem
            // 
            this.AboutMenuItem.Image = global::Scalper.Properties.Resources.button_info_16;
            this.AboutMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.AboutMenuItem.Name = "AboutMenuItem";
            this.AboutMenuItem.Size = new System.Drawing.Size(173, 22);
            this.AboutMenuItem.Text = "О программе";
            this.AboutMenuItem.Click += new System.EventHandler(this.AboutMenuItem_Click);
            // 
            // MenuExit
            // 
            this.MenuExit.Image = global::Scalper.Properties.Resources.button_turn_off_16;
            this.MenuExit.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.MenuExit.Name = "MenuExit";
            this.MenuExit.Size = new System.Drawing.Size(173, 22);
            this.MenuExit.Text = "Выход";
            this.MenuExit.Click += new System.EventHandler(this.MenuExit_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(170, 6);
            // 
            // SecMenuItem
            // 
            this.SecMenuItem.Image = global::Scalper.Properties.Resources.briefcase_01;
            this.SecMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.SecMenuItem.Name = "SecMenuItem";
            this.SecMenuItem.Size = new System.Drawing.Size(173, 22);
            this.SecMenuItem.Text = "Инструмент";
            // 
            // LinesMenuItem
            // 
            this.LinesMenuItem.Image = global::Scalper.Properties.Resources.text_linespacing;
            this.LinesMenuItem.Name = "LinesMenuItem";
            this.LinesMenuItem.Size = new System.Drawing.Size(173, 22);
            this.LinesMenuItem.Text = "Количество строк";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(170, 6);
            // 
            // HotKeyToolStripMenuItem
            // 
            this.HotKeyToolStripMenuItem.Image = global::Scalper.Properties.Resources.keyboard_key;
            this.HotKeyToolStripMenuItem.Name = "HotKeyToolStripMenuItem";
            this.HotKeyToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
            this.HotKeyToolStripMenuItem.Text = "Горячие клавиши";
            this.HotKeyToolStripMenuItem.Click += new System.EventHandler(this.HotKeyToolStripMenuItem_Click);
            // 
            // SettingsMenuItem
            // 
            this.SettingsMenuItem.Image = global::Scalper.Properties.Resources.button_settings_16;
            this.SettingsMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.SettingsMenuItem.Name = "SettingsMenuItem";
            this.SettingsMenuItem.Size = new System.Drawing.Size(173, 22);
            this.SettingsMenuItem.Text = "Параметры";
            this.SettingsMenuItem.Click += new System.EventHandler(this.SettingsMenuItem_Click);
            // 
            // TradeMenu
            // 
            this.TradeMenu.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TradeMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CloseAll,
            this.KillAllOrder});
            this.TradeMenu.Image = ((System.Drawing.Image)(resources.GetObject("TradeMenu.Image")));
            this.TradeMenu.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.TradeMenu.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TradeMenu.Name = "TradeMenu";
            this.TradeMenu.Size = new System.Drawing.Size(52, 20);
            this.TradeMenu.Text = "Снять";
            // 
            // CloseAll
            // 
            this.CloseAll.Image = global::Scalper.Properties.Resources.button_close_01;
            this.CloseAll.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.CloseAll.Name = "CloseAll";
            this.CloseAll.Size = new System.Drawing.Size(166, 22);
            this.CloseAll.Text = "Закрыть все";
            this.CloseAll.Click += new System.EventHandler(this.CloseAll_Click);
            // 
            // KillAllOrder
            // 
            this.KillAllOrder.Image = global::Scalper.Properties.Resources.button_blank_yellow_01;
            this.KillAllOrder.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.KillAllOrder.Name = "KillAllOrder";
            this.KillAllOrder.Size = new System.Drawing.Size(166, 22);
            this.KillAllOrder.Text = "Снять все заявки";
            this.KillAllOrder.Click += new System.EventHandler(this.KillAllOrder_Click);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.SpreadTextBox);
            this.panel1.Controls.Add(this.QuantityTextBox);
            this.panel1.Controls.Add(this.LotsUpDown);
            this.panel1.Location = new System.Drawing.Point(0, 339);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(162, 26);
            this.panel1.TabIndex = 3;
            // 
            // SpreadTextBox
            // 
            this.SpreadTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.SpreadTextBox.Enabled = false;
            this.SpreadTextBox.Location = new System.Drawing.Point(95, 3);
            this.SpreadTextBox.Name = "SpreadTextBox";
            this.SpreadTextBox.ReadOnly = true;
            this.SpreadTextBox.ShortcutsEnabled = false;
            this.SpreadTextBox.Size = new System.Drawing.Size(55, 20);
            this.SpreadTextBox.TabIndex = 2;
            this.SpreadTextBox.Text = "0";
            // 
            // QuantityTextBox
            // 
            this.QuantityTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.QuantityTextBox.Enabled = false;
            this.QuantityTextBox.Location = new System.Drawing.Point(55, 3);
            this.QuantityTextBox.Name = "QuantityTextBox";
            this.QuantityTextBox.ReadOnly = true;
            this.QuantityTextBox.Size = new System.Drawing.Size(35, 20);
            this.QuantityTextBox.TabIndex = 1;
            this.QuantityTextBox.Text = "0";
            // 
            // LotsUpDown
            // 
            this.LotsUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.LotsUpDown.InterceptArrowKeys = false;
            this.LotsUpDown.Location = new System.Drawing.Point(3, 3);
            this.LotsUpDown.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.LotsUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.LotsUpDown.Name = "LotsUpDown";
            this.LotsUpDown.Size = new System.Drawing.Size(47, 20);
            this.LotsUpDown.TabIndex = 0;
            this.LotsUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(162, 387);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.StatusStrip);
            this.Controls.Add(this.ScalperDataGridView);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(178, 150);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Scalper Lite";
            this.Load += new System.EventHandler(this.MainForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ScalperDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.QuotesBindingSource)).EndInit();
            this.StatusStrip.ResumeLayout(false);
            this.StatusStrip.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LotsUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridView ScalperDataGridView;
        private System.Windows.Forms.StatusStrip StatusStrip;
        private System.Windows.Forms.ToolStripStatusLabel DDEStatus;
        private System.Windows.Forms.ToolStripStatusLabel QuikStatus;
        private System.Windows.Forms.ToolStripDropDownButton SettingsMenu;
        private System.Windows.Forms.ToolStripMenuItem MenuExit;
        private System.Windows.Forms.ToolStripDropDownButton TradeMenu;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem HotKeyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem SettingsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem CloseAll;
        private System.Windows.Forms.ToolStripMenuItem KillAllOrder;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox SpreadTextBox;
        private System.Windows.Forms.TextBox QuantityTextBox;
        private System.Windows.Forms.NumericUpDown LotsUpDown;
        private System.Windows.Forms.BindingSource QuotesBindingSource;
        private System.Windows.Forms.ToolStripMenuItem SecMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem AboutMenuItem;
        private System.Windows.Forms.ToolStripMenuItem LinesMenuItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn VOLUME_TEXT;
        private System.Windows.Forms.DataGridViewTextBoxColumn PRICE_TEXT;
        private System.Windows.Forms.DataGridViewTextBoxColumn oWNVOLUMETEXTDataGridViewTextBoxColumn;
    }
}
