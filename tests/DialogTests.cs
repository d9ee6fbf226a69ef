/*
 * Drives the settings, hot key and about dialogs on the UI thread of the shared App and checks
 * what they show and save. Dialogs opened from the menu are read and closed by a timer. ConfigForm
 * is also built directly, with its private controls and handlers reached by reflection. Tests that
 * write HotKeys.cfg or settings delete or restore them afterwards, since later tests run against
 * the same program.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Scalper;
using Xunit;

namespace Tests
{
    [Collection("App")]
    public class DialogTests
    {
        private readonly App app;
        public DialogTests(App app) { this.app = app; }

        private static T Get<T>(Form form, string field)
        {
            return (T)form.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        // clicks a menu item of the main window and reads the dialog it opens before closing it
        private string Open(string menuItem, Func<Form, string> read)
        {
            string seen = null;
            app.Ui(() =>
            {
                // The timer is started before the click. About 100 ms later its Tick runs on the
                // UI thread, stops the timer, takes the newest open form as the dialog, reads it
                // and closes it. seen is set only once that tick has run.
                Timer timer = new Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    timer.Stop();
                    Form dialog = Application.OpenForms.Cast<Form>().Last();
                    seen = read(dialog);
                    dialog.Close();
                };
                timer.Start();
                app.Get<ToolStripMenuItem>(menuItem).PerformClick();
            });
            return seen;
        }

        [Fact]
        public void MenuOpensDialogsOnTheirTabs()
        {
            Assert.Equal("Параметры", Open("SettingsMenuItem", f => Get<TabControl>(f, "Tabs").SelectedTab.Text));
            Assert.Equal("Горячие клавиши", Open("HotKeyToolStripMenuItem", f => Get<TabControl>(f, "Tabs").SelectedTab.Text));
            Assert.Equal("Scalper Lite Версия 1.0.0", Open("AboutMenuItem", f => Get<Label>(f, "NameLabel").Text + " " + Get<Label>(f, "VersionLabel").Text));
        }

        // presses keys on the "Горячие клавиши" tab with an action selected, then OK or Отмена
        private void AssignHotKey(int action, Keys keys, string button)
        {
            app.Ui(() =>
            {
                // The form is built and shown without the menu. The grid row picked by action
                // becomes current, then ConfigForm_KeyDown is called as if the keys had been
                // pressed on the form.
                ConfigForm form = new ConfigForm(1);
                form.Show();
                DataGridView grid = Get<DataGridView>(form, "HotKeysGridView");
                grid.CurrentCell = grid.Rows[action].Cells[0];
                form.GetType().GetMethod("ConfigForm_KeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, new KeyEventArgs(keys) });
                Get<Button>(form, button).PerformClick();
                form.Close();
            });
        }

        [Fact]
        public void AssignedHotKeyIsSavedAndTrades()
        {
            try
            {
                AssignHotKey(0, Keys.Control | Keys.B, "ButtonOK");
                // Reloading from HotKeys.cfg shows that OK wrote the combination, with Control+B
                // stored split into key code B and modifier Control.
                HotKeysHelper.Reload();
                Hkey buy = HotKeysHelper.HKeys.Single(k => k.ID == 0);
                Assert.Equal(Keys.B, buy.KeyCode);
                Assert.Equal(Keys.Control, buy.Modifier);
                // Pressing the new combination over RIZ6 sends a buy, so the main window acts on
                // the reloaded binding.
                app.Select("RIZ6", "105000");
                app.Key(Keys.Control | Keys.B);
                QuikTerminal.Order order = app.LastOrder();
                Assert.False(order.Sell);
            }
            finally
            {
                // Deleting the file and reloading gives later tests the default keys, such as Up
                // for action 0.
                File.Delete("HotKeys.cfg");
                HotKeysHelper.Reload();
            }
        }

        [Fact]
        public void TakenCombinationIsRefused()
        {
            // Down is already bound, so OK keeps Up for action 0; the file is deleted afterwards
            // in case OK wrote it.
            AssignHotKey(0, Keys.Down, "ButtonOK");
            Assert.Equal(Keys.Up, HotKeysHelper.HKeys.Single(k => k.ID == 0).KeyCode);
            File.Delete("HotKeys.cfg");
        }

        [Fact]
        public void CancelDropsHotKeyEdits()
        {
            AssignHotKey(0, Keys.F5, "ButtonCancel");
            Assert.Equal(Keys.Up, HotKeysHelper.HKeys.Single(k => k.ID == 0).KeyCode);
            // a file cut short is read as the defaults
            File.WriteAllText("HotKeys.cfg", "<?xml version=\"1.0\"?><ArrayOfHkey><Hkey><ID>0</ID>");
            try
            {
                // Even with the cut-short file in place, Cancel leaves Up bound.
                AssignHotKey(0, Keys.F5, "ButtonCancel");
                Assert.Equal(Keys.Up, HotKeysHelper.HKeys.Single(k => k.ID == 0).KeyCode);
            }
            finally
            {
                File.Delete("HotKeys.cfg");
            }
        }

        [Fact]
        public void SettingsTabSavesSettings()
        {
            try
            {
                app.Ui(() =>
                {
                    ConfigForm form = new ConfigForm(0);
                    form.Show();
                    Get<TextBox>(form, "AccountTextBox").Text = "ACC2";
                    Get<CheckBox>(form, "DdeAutoExportCheckBox").Checked = false;
                    Get<Button>(form, "ButtonOK").PerformClick();
                    form.Close();
                });
                // Reload reads the saved values back, so the asserts show that OK saved them;
                // DDE_Name, untouched on the form, keeps the fixture's value.
                Scalper.Properties.Settings.Default.Reload();
                Assert.Equal("ACC2", Scalper.Properties.Settings.Default.Account);
                Assert.False(Scalper.Properties.Settings.Default.DDE_AutoExport);
                Assert.Equal("ScalperTests", Scalper.Properties.Settings.Default.DDE_Name);
            }
            finally
            {
                // Puts back the fixture's account and auto-export and saves them for the tests
                // that follow.
                Scalper.Properties.Settings.Default.Account = App.Account;
                Scalper.Properties.Settings.Default.DDE_AutoExport = true;
                Scalper.Properties.Settings.Default.Save();
            }
        }
    }
}
