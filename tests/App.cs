using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using QuikTerminal;
using Scalper;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    [CollectionDefinition("App")]
    public class AppCollection : ICollectionFixture<App> { }

    // The program as Program.Main starts it, beside a QUIK terminal stand-in with the books RIZ6, SBER and
    // the shallow TEST SHAL (tests/Books), on a DDE service of its own.
    public class App
    {
        public const string Account = "TEST", Client = "C1";
        public readonly Terminal Terminal;
        public readonly MainForm Form;

        public App()
        {
            File.Delete("HotKeys.cfg");
            HotKeysHelper.Reload();
            Scalper.Properties.Settings.Default.Reset();
            Scalper.Properties.Settings.Default.DDE_Name = "ScalperTests";
            Scalper.Properties.Settings.Default.Account = Account;
            Scalper.Properties.Settings.Default.ClientCode = Client;
            Terminal = new Terminal("ScalperTests");
            Terminal.Start();
            Thread ui = new Thread(() => typeof(MainForm).Assembly.GetType("Scalper.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null)) { IsBackground = true };
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            WaitFor(() => Application.OpenForms.Count > 0);
            Form = (MainForm)Application.OpenForms[0];
            WaitFor(() => Quik.ConnectionToServer && SecuritiesHelper.Securities.Count == 3 && Ui(() => Get<DataGridView>("ScalperDataGridView").Rows.Count) == 16);
        }

        public static void WaitFor(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(15);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Thread.Sleep(50);
            }
        }

        public T Ui<T>(Func<T> f) { return (T)Form.Invoke(f); }
        public void Ui(Action a) { Form.Invoke(a); }

        // a private control or field of the main window
        public T Get<T>(string field) { return (T)typeof(MainForm).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form); }

        // a private handler of the main window, run on its thread
        public void Call(string method, params object[] args)
        {
            Ui(() => typeof(MainForm).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Form, args));
        }

        public void Key(Keys key) { Call("MainForm_KeyUp", Form, new KeyEventArgs(key)); }

        // Меню → Инструмент → sec, then waits until the grid shows that book
        public void Select(string sec, string bestBid)
        {
            Ui(() => Get<ToolStripMenuItem>("SecMenuItem").DropDownItems.Cast<ToolStripItem>().First(i => i.Text == sec).PerformClick());
            WaitFor(() => Cell(8, 1) == bestBid);
        }

        public string Cell(int row, int column)
        {
            return Ui(() => { DataGridView grid = Get<DataGridView>("ScalperDataGridView"); return row < grid.Rows.Count ? (string)grid.Rows[row].Cells[column].FormattedValue : null; });
        }

        public string Position { get { return Ui(() => Get<TextBox>("QuantityTextBox").Text); } }

        // the newest order the terminal took, once the program has it in Quik.Orders
        public Order LastOrder()
        {
            Order last;
            lock (Terminal) last = Terminal.Orders.Last();
            WaitFor(() => Quik.Orders.Any(o => o.NUMBER == last.Number && o.STATUS == new[] { OrderStatus.Executed, OrderStatus.Active, OrderStatus.Canceled, OrderStatus.Executed }[last.Status]));
            return last;
        }
    }
}
