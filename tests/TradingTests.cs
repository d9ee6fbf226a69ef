using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using QuikTerminal;
using Scalper;
using Xunit;

namespace Tests
{
    [Collection("App")]
    public class TradingTests
    {
        private readonly App app;
        public TradingTests(App app) { this.app = app; }

        private void Lots(int lots) { app.Ui(() => app.Get<NumericUpDown>("LotsUpDown").Value = lots); }

        private void Menu(string item) { app.Ui(() => app.Get<ToolStripMenuItem>(item).PerformClick()); }

        private void Click(MouseButtons button, int row, int column)
        {
            // Calls the grid's click handler directly, passing column before row as the event args
            // take them, with a point inside the cell.
            app.Call("ScalperDataGridView_CellMouseClick", null, new DataGridViewCellMouseEventArgs(column, row, 5, 5, new MouseEventArgs(button, 1, 5, 5, 0)));
        }

        // the next order the terminal takes: side, price, quantity and status (1 active, 2 canceled, 3 executed)
        private Order Sent(bool sell, decimal price, int quantity, int status)
        {
            Order o = app.LastOrder();
            Assert.Equal(new object[] { sell, price, quantity, status }, new object[] { o.Sell, o.Price, o.Quantity, o.Status });
            return o;
        }

        // canceled as the program sees it
        private void Canceled(Order o) { App.WaitFor(() => Quik.Orders.Any(q => q.NUMBER == o.Number && q.STATUS == OrderStatus.Canceled)); }

        [Fact]
        public void InstrumentMenuShowsTheChosenBook()
        {
            app.Select("SBER", "300,00");
            // The best offer sits one row above the best bid; the spread 0,05 is 300,05 − 300,00.
            Assert.Equal("300,05", app.Cell(7, 1));
            app.Ui(() =>
            {
                Assert.Equal(new[] { "SBER" }, app.Get<ToolStripMenuItem>("SecMenuItem").DropDownItems.Cast<ToolStripMenuItem>().Where(i => i.Image != null).Select(i => i.Text));
                Assert.Equal("0,05", app.Get<TextBox>("SpreadTextBox").Text);
            });
        }

        [Fact]
        public void RowsMenuRebuildsTheBook()
        {
            app.Select("RIZ6", "105000");
            ToolStripItem[] items = app.Ui(() => app.Get<ToolStripMenuItem>("LinesMenuItem").DropDownItems.Cast<ToolStripItem>().ToArray());
            Assert.Equal(new[] { "10", "16", "20", "26", "30", "40" }, items.Select(i => i.Text));
            try
            {
                app.Ui(() => items[5].PerformClick());
                Scalper.Properties.Settings.Default.Reload();
                Assert.Equal(40, Scalper.Properties.Settings.Default.Rows_Count);
                Assert.Equal(new[] { "40" }, app.Ui(() => items.Where(i => i.Image != null).Select(i => i.Text).ToArray()));
                // With 40 rows the best bid moves to row 20, as it sat at row 8 of 16. Row 0 is 19
                // steps of 10 above the 105030 offer, which gives 105220.
                App.WaitFor(() => app.Cell(20, 1) == "105000");
                Assert.Equal("105030", app.Cell(19, 1));
                Assert.Equal("105220", app.Cell(0, 1));
            }
            finally
            {
                // Back to 16 rows for later tests; row 16 then no longer exists, so Cell returns
                // null.
                app.Ui(() => items[1].PerformClick());
                App.WaitFor(() => app.Cell(16, 1) == null);
            }
        }

        [Fact]
        public void MouseOnTheBookPlacesAndCancelsOrders()
        {
            app.Select("RIZ6", "105000");
            Lots(2);
            // Row 15 is 7 steps below the best bid at row 8: 105000 − 70 = 104930. A left click in
            // column 2 sends a buy there for the 2 lots.
            Click(MouseButtons.Left, 15, 2);
            Order bid = Sent(false, 104930, 2, 1);
            Click(MouseButtons.Middle, 15, 2);
            Order better = Sent(false, 104940, 2, 1);
            // A right click cancels only the order at that row's price: 104930 goes, and 104940
            // stays until row 14 is clicked.
            Click(MouseButtons.Right, 15, 2);
            Canceled(bid);
            Assert.Equal(1, better.Status);
            Click(MouseButtons.Right, 14, 2);
            Canceled(better);
            // A left click in column 1 sends a sell at 104930, below the best bid, so it executes;
            // Lots(1) then restores the default.
            Click(MouseButtons.Left, 15, 1);
            Sent(true, 104930, 2, 3);
            Lots(1);
        }

        [Fact]
        public void HotKeysTradeCancelAndClose()
        {
            app.Select("SHAL", "100,0");
            Lots(1);
            app.Key(Keys.Space);
            App.WaitFor(() => app.Position == "0");
            app.Key(Keys.Up);
            Sent(false, 100.4m, 1, 3);
            app.Key(Keys.Left);
            Order buy = Sent(false, 100.1m, 1, 1);
            app.Key(Keys.Right);
            Order sell = Sent(true, 100.2m, 1, 1);
            app.Key(Keys.Delete);
            Canceled(buy);
            Canceled(sell);
            // Only the Up buy executed, so once Delete has canceled both other orders the position
            // is 1.
            App.WaitFor(() => app.Position == "1");
            // closing sells at the lowest price the book has, not at an empty row's 0
            app.Key(Keys.Space);
            App.WaitFor(() => app.Position == "0");
            lock (app.Terminal) Assert.Equal(99.9m, app.Terminal.Orders.Last().Price);
            app.Key(Keys.Down);
            Sent(true, 99.9m, 1, 3);
        }

        [Fact]
        public void PositionBoxAndSnyatMenu()
        {
            app.Select("SHAL", "100,0");
            Menu("CloseAll");
            App.WaitFor(() => app.Position == "0");
            Quik.SendOrder(OrderType.BUY, 101m, 2, App.Account, App.Client, "SHAL", "TEST");
            App.WaitFor(() => app.Position == "2");
            Assert.Equal(Color.PaleGreen, app.Ui(() => app.Get<TextBox>("QuantityTextBox").BackColor));
            Quik.SendOrder(OrderType.SELL, 101.5m, 1, App.Account, App.Client, "SHAL", "TEST");
            Order resting = app.LastOrder();
            // CloseAll both cancels the resting sell and closes the long 2, bringing the position
            // to 0.
            Menu("CloseAll");
            Canceled(resting);
            App.WaitFor(() => app.Position == "0");
            Quik.SendOrder(OrderType.SELL, 99m, 1, App.Account, App.Client, "SHAL", "TEST");
            App.WaitFor(() => app.Position == "-1");
            Assert.Equal(Color.Pink, app.Ui(() => app.Get<TextBox>("QuantityTextBox").BackColor));
            Quik.SendOrder(OrderType.BUY, 99.5m, 1, App.Account, App.Client, "SHAL", "TEST");
            resting = app.LastOrder();
            Menu("KillAllOrder");
            Canceled(resting);
        }

        [Fact]
        public void WindowSizeIsSavedWhenADragEnds()
        {
            app.Ui(() => app.Form.Size = new Size(190, 450));
            // Setting the size does not save it, but ResizeEnd, called directly, does; the saved
            // values are compared with the size the form actually has.
            app.Call("MainForm_ResizeEnd", app.Form, System.EventArgs.Empty);
            Scalper.Properties.Settings.Default.Reload();
            Assert.Equal(app.Ui(() => app.Form.Size), new Size(Scalper.Properties.Settings.Default.Win_Width, Scalper.Properties.Settings.Default.Win_Height));
        }
    }
}
