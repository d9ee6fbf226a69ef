using System;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Scalper;
using Xunit;

namespace Tests
{
    [Collection("App")]
    public class QuikTests
    {
        private readonly App app;
        public QuikTests(App app) { this.app = app; }

        /// <summary>
        /// Waits up to 15 s until Quik.Orders holds this transaction ID in the given status, then
        /// returns the program's record of it.
        /// </summary>
        private order Order(int transId, OrderStatus status)
        {
            App.WaitFor(() => Quik.Orders.Any(o => o.TRANS_ID == transId && o.STATUS == status));
            return Quik.Orders.First(o => o.TRANS_ID == transId);
        }

        [Fact]
        public void ConnectsToTheTerminal()
        {
            Assert.True(Quik.DllConnection);
            Assert.True(Quik.ConnectionToServer);
            Assert.Equal("Подключен к серверу", Quik.GetConnectionStatus());
            Assert.Equal("Подключен к серверу", app.Ui(() => app.Get<ToolStripStatusLabel>("QuikStatus").ToolTipText));
        }

        [Fact]
        public void RestingOrderIsActive()
        {
            // A buy at 299.5 is under the 300,05 offer, so it rests with all 3 as its balance.
            int id = Quik.SendOrder(OrderType.BUY, 299.5m, 3, App.Account, App.Client, "SBER", "TQBR");
            order o = Order(id, OrderStatus.Active);
            Assert.Equal(new object[] { OrderType.BUY, 299.5m, 3, 3, App.Account, App.Client }, new object[] { o.TYPE, o.PRICE, o.QUANTITY, o.BALANCE, o.ACCOUNT, o.CLIENTCODE });
            // GetActiveOrders takes class before security, unlike SendOrder and KillOrder.
            Assert.Contains(o, Quik.GetActiveOrders(App.Account, App.Client, "TQBR", "SBER"));
            Quik.KillOrder(App.Account, App.Client, o.NUMBER, "SBER", "TQBR");
            Order(id, OrderStatus.Canceled);
        }

        [Fact]
        public void CrossingOrderTrades()
        {
            // A buy at 301 crosses the offer and trades at the book's 300.05 rather than its own
            // limit, leaving a balance of 0.
            int id = Quik.SendOrder(OrderType.BUY, 301m, 2, App.Account, App.Client, "SBER", "TQBR");
            order o = Order(id, OrderStatus.Executed);
            Assert.Equal(0, o.BALANCE);
            App.WaitFor(() => Quik.Trades.Any(t => t.ORDER_NUMBER == o.NUMBER));
            trade t1 = Quik.Trades.Single(t => t.ORDER_NUMBER == o.NUMBER);
            Assert.Equal(new object[] { OrderType.BUY, 300.05m, 2, "SBER", "TQBR" }, new object[] { t1.TYPE, t1.PRICE, t1.QUANTITY, t1.SECCODE, t1.CLASSCODE });
            Assert.True(t1.DATETIME > Program.StartTime);
            // A sell of the same 2 at 299, under the 300,00 bid, offsets the buy made here.
            Quik.SendOrder(OrderType.SELL, 299m, 2, App.Account, App.Client, "SBER", "TQBR");
        }

        [Fact]
        public void KillOrderAndKillAllCancel()
        {
            int first = Quik.SendOrder(OrderType.SELL, 302m, 1, App.Account, App.Client, "SBER", "TQBR");
            int second = Quik.SendOrder(OrderType.SELL, 303m, 1, App.Account, App.Client, "SBER", "TQBR");
            int third = Quik.SendOrder(OrderType.BUY, 298m, 1, App.Account, App.Client, "SBER", "TQBR");
            Quik.KillOrder(App.Account, App.Client, Order(first, OrderStatus.Active).NUMBER, "SBER", "TQBR");
            Order(first, OrderStatus.Canceled);
            Order(second, OrderStatus.Active);
            Order(third, OrderStatus.Active);
            Quik.KillALLOrder(App.Account, App.Client, "SBER", "TQBR");
            Order(second, OrderStatus.Canceled);
            Order(third, OrderStatus.Canceled);
            Assert.Empty(Quik.GetActiveOrders(App.Account, App.Client, "TQBR", "SBER"));
        }

        [Fact]
        public void ServerLostAndBackKeepsPositionAndOrders()
        {
            app.Select("SHAL", "100,0");
            // The position is read first, so the check holds whatever earlier tests left behind;
            // the buy at 101 crosses and adds 2.
            string position = (int.Parse(app.Position) + 2).ToString();
            Quik.SendOrder(OrderType.BUY, 101m, 2, App.Account, App.Client, "SHAL", "TEST");
            App.WaitFor(() => app.Position == position);
            Quik.SendOrder(OrderType.BUY, 99m, 1, App.Account, App.Client, "SHAL", "TEST");
            QuikTerminal.Order resting = app.LastOrder();
            ToolStripStatusLabel dot = app.Get<ToolStripStatusLabel>("QuikStatus");
            // The QUIK status dot's colour is read from one pixel of its image: yellow while the
            // server is gone, green once it is back.
            Func<int> colour = () => app.Ui(() => ((Bitmap)dot.Image).GetPixel(5, 5).ToArgb());
            ManualResetEvent replayed = new ManualResetEvent(false);
            Quik.TradeStatusHandler handler = e => replayed.Set();
            Quik.TradeStatusChanged += handler;
            try
            {
                app.Terminal.Server(false);
                App.WaitFor(() => colour() == Color.Yellow.ToArgb());
                Assert.Equal("Нет подключения к серверу", app.Ui(() => dot.ToolTipText));
                app.Terminal.Server(true);
                App.WaitFor(() => colour() == Color.Green.ToArgb());
                // the terminal sends every trade again once trades start anew
                Assert.True(replayed.WaitOne(15000));
                // Replayed trades are not counted twice: the position is what it was before the
                // outage.
                Assert.Equal(position, app.Position);
                // the order sent again keeps its exchange number, so it can still be canceled
                Assert.Equal(resting, app.LastOrder());
                Quik.KillALLOrder(App.Account, App.Client, "SHAL", "TEST");
                // resting is the terminal's own record, where status 2 means canceled.
                App.WaitFor(() => resting.Status == 2);
            }
            finally
            {
                Quik.TradeStatusChanged -= handler;
                // Brings the server back even when an assert failed, so later tests keep a
                // connected terminal.
                app.Terminal.Server(true);
            }
        }

        [Fact]
        public void QuikTimeIsPaddedBeforeTen()
        {
            // A time of 93005 has only five digits and must be read as 09:30:05.
            Assert.Equal(new DateTime(2026, 12, 13, 9, 30, 5), Quik.QuikTimeToDateTime(20261213, 93005));
        }
    }
}
