/*
 * Edits the connection settings and hot keys in a dialog. The constructor copies the user settings
 * into the fields and binds the grid to the shared HotKeysHelper.HKeys list, which the key handler
 * changes in place. OK writes the fields back and saves both settings and hot keys; closing with
 * any other result reloads the hot keys so that unsaved edits do not stay in memory.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace Scalper
{
    public partial class ConfigForm : Form
    {
        /// <summary>
        /// tab: 0 - "Параметры", 1 - "Горячие клавиши".
        /// </summary>
        public ConfigForm(int tab)
        {
            InitializeComponent();
            Tabs.SelectedIndex = tab;

            QuikPathTextBox.Text = Properties.Settings.Default.QuikPath;
            AccountTextBox.Text = Properties.Settings.Default.Account;
            ClientCodeTextBox.Text = Properties.Settings.Default.ClientCode;
            DdeNameTextBox.Text = Properties.Settings.Default.DDE_Name;
            DdeAutoExportCheckBox.Checked = Properties.Settings.Default.DDE_AutoExport;

            // действия правятся на месте; Отмена перечитывает их из файла
            HotKeysGridView.DataSource = HotKeysHelper.HKeys;
        }

        /// <summary>
        /// KeyPreview on the form lets this run before the focused control handles the key.
        /// </summary>
        private void ConfigForm_KeyDown(object sender, KeyEventArgs e)
        {
            // сочетание, нажатое на вкладке "Горячие клавиши", назначается выбранному действию
            if (Tabs.SelectedTab != HotKeysPage || HotKeysGridView.CurrentRow == null) return;
            // Ctrl, Shift or Alt pressed alone is not a shortcut, so the handler waits for the key
            // pressed together with them.
            if (e.KeyCode == Keys.ControlKey || e.KeyCode == Keys.ShiftKey || e.KeyCode == Keys.Menu) return;
            e.Handled = true;
            e.SuppressKeyPress = true;

            Hkey selected = (Hkey)HotKeysGridView.CurrentRow.DataBoundItem;
            // MainForm ищет действие по сочетанию, поэтому занятое сочетание не назначается
            Hkey holder = HotKeysHelper.HKeys.FirstOrDefault(a => a != selected && a.KeyCode == e.KeyCode && a.Modifier == e.Modifiers);
            if (holder != null)
            {
                HintLabel.Text = "Сочетание занято: " + holder.Description;
                return;
            }
            selected.KeyCode = e.KeyCode;
            selected.Modifier = e.Modifiers;
            // Redraws the bound row so the grid shows the new shortcut.
            HotKeysHelper.HKeys.ResetItem(HotKeysGridView.CurrentRow.Index);
            HintLabel.Text = selected.Description + ": " + selected.Shortcut;
        }

        private void ButtonOK_Click(object sender, EventArgs e)
        {
            Properties.Settings.Default.QuikPath = QuikPathTextBox.Text;
            Properties.Settings.Default.Account = AccountTextBox.Text;
            Properties.Settings.Default.ClientCode = ClientCodeTextBox.Text;
            Properties.Settings.Default.DDE_Name = DdeNameTextBox.Text;
            Properties.Settings.Default.DDE_AutoExport = DdeAutoExportCheckBox.Checked;
            Properties.Settings.Default.Save();
            HotKeysHelper.Save();
        }

        private void ConfigForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Both the Cancel button and the window's close box give a result other than OK, so
            // the in-place hot key edits are discarded by reloading.
            if (DialogResult != DialogResult.OK)
            {
                HotKeysHelper.Reload();
            }
        }
    }
}
