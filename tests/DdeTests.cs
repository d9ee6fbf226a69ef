/*
 * Pokes quote tables into the program's DDE server, as a terminal's table export would, and checks
 * what SecuritiesHelper.Securities then holds. All tests share one App fixture, so poked books
 * stay in Securities afterwards, and each test uses a security code of its own. One table is built
 * block by block to check how cells are laid out into rows.
 */
using System;
using System.Linq;
using System.Text;
using NDde.Client;
using QuikTerminal;
using Scalper;
using Xunit;

namespace Tests
{
    [Collection("App")]
    public class DdeTests
    {
        private readonly App app;
        public DdeTests(App app) { this.app = app; }

        /// <summary>
        /// Column names in the order the tables are laid out in; Row reads quotes_row fields in the
        /// same order.
        /// </summary>
        private static readonly object[] Header = { "SELL_VOLUME", "PRICE", "BUY_VOLUME", "OWN_BUY_VOLUME", "OWN_SELL_VOLUME" };

        /// <summary>
        /// Opens a conversation on the test service with topic [class]security, pokes the table
        /// into item with a 5000 ms timeout, and disconnects.
        /// </summary>
        private static void Poke(string topic, byte[] table, string item = "R1C1:R5C5")
        {
            DdeClient client = new DdeClient("ScalperTests", topic);
            client.Connect();
            client.Poke(item, table, 1, 5000);
            client.Disconnect();
        }

        [Fact]
        public void PokedTableReachesSecuritiesBySecurityCode()
        {
            // The topic gives class TQBR and code GAZP, and only the code becomes the Securities
            // key. The second poke has no header, so the column order taken from the first poke
            // must still apply to it.
            Poke("[TQBR]GAZP", XlTable.Encode(new[]
            {
                Header,
                new object[] { 7.0, 150.12, "", "", 2.0 },
                new object[] { 3.0, 150.10, "", "", "" },
            }), "R1C1:R3C5");
            // the rest of the table in a block of its own, without the header
            Poke("[TQBR]GAZP", XlTable.Encode(new[]
            {
                new object[] { "", 150.07, 9.0, 1.0, "" },
                new object[] { "", 150.06, 4.0, "", "" },
            }), "R4C1:R5C5");
            DDE_quotes q = SecuritiesHelper.Securities["GAZP"];
            Assert.Equal("TQBR", q.ClassCode);
            Assert.False(SecuritiesHelper.Securities.ContainsKey("TQBR"));
            Assert.Equal(4, q.Quotes.Count);
            Assert.Equal(9m, q.Quotes[2].BUY_VOLUME);
            Assert.Equal(7m, q.Quotes[0].SELL_VOLUME);
            Assert.Equal(2m, q.Quotes[0].OWN_SELL_VOLUME);
            // The best offer is the lowest sell price, 150.10, and the best bid the highest buy
            // price, 150.07, so the spread is 0.03; both prices carry two decimals.
            Assert.Equal(0.03m, q.Spread);
            Assert.Equal(new[] { 150.07m, 150.10m }, new[] { q.BID, q.OFFER });
            Assert.Equal(0.01m, q.StepPrice);
            Assert.Equal(2, q.NumberDecimalDigits);
        }

        [Fact]
        public void EmptySideOrNoPricesGiveZero()
        {
            // With only buy volumes the bid is 400.5 while offer and spread stay 0; the step 0.1
            // is the gap between 400.5 and 400.4.
            Poke("[TQBR]ROSN", XlTable.Encode(new[] { Header, new object[] { "", 400.5, 3.0, "", "" }, new object[] { "", 400.4, 1.0, "", "" } }));
            DDE_quotes bidsOnly = SecuritiesHelper.Securities["ROSN"];
            Assert.Equal(new[] { 0m, 400.5m, 0m, 0.1m }, new[] { bidsOnly.Spread, bidsOnly.BID, bidsOnly.OFFER, bidsOnly.StepPrice });
            Poke("[TQBR]VTBR", XlTable.Encode(new[] { Header, new object[] { "", "", "", "", "" }, new object[] { "", "", "", "", "" } }));
            DDE_quotes empty = SecuritiesHelper.Securities["VTBR"];
            Assert.Equal(new[] { 0m, 0m }, new[] { empty.StepPrice, empty.Spread });
            Assert.Equal(0, empty.NumberDecimalDigits);
        }

        [Fact]
        public void TableWithoutAColumnIsAnError()
        {
            int errors = 0;
            EventHandler<EventArgs> count = (s, e) => errors++;
            DDE.ServerTableError += count;
            // The header lacks OWN_SELL_VOLUME. The handler counts only while it is subscribed, so
            // a count of 1 shows the event fired once for this poke.
            Poke("[TQBR]LKOH", XlTable.Encode(new[] { new object[] { "SELL_VOLUME", "PRICE", "BUY_VOLUME", "OWN_BUY_VOLUME" }, new object[] { 1.0, 7000.0, "", "" } }));
            DDE.ServerTableError -= count;
            Assert.True(DDE.TableError);
            Assert.Equal(1, errors);
            Assert.False(SecuritiesHelper.Securities.ContainsKey("LKOH"));
            Assert.Equal("Некореектные данные, проверьте выводимые таблицы", app.Ui(() => app.Get<System.Windows.Forms.ToolStripStatusLabel>("DDEStatus").ToolTipText));
            // a new conversation clears the error
            DdeClient client = new DdeClient("ScalperTests", "[TQBR]LKOH");
            client.Connect();
            client.Disconnect();
            Assert.False(DDE.TableError);
        }

        [Fact]
        public void XlTableBlocksFillRowByRow()
        {
            // Cells fill a row before moving on to the next. The 5 header strings, 2 numbers, 4
            // blanks, 3 numbers and one last cell make 15, the 3 and 5 of the first block
            // multiplied. Row 1 thus gets 5 and 10.5, then three blanks. Row 2 gets a blank, then
            // 10.25, 7 and 2, then the last cell, which is read as 0.
            byte[] table = Concat(
                Block(0x10, Words(3, 5)),
                Block(0x02, Concat(Array.ConvertAll(Header, h => Concat(new[] { (byte)((string)h).Length }, Encoding.GetEncoding(1251).GetBytes((string)h))))),
                Block(0x01, Concat(BitConverter.GetBytes(5.0), BitConverter.GetBytes(10.5))),
                // blank cells that run on into the next row, then numbers in one block
                Block(0x05, Words(4)),
                Block(0x01, Concat(BitConverter.GetBytes(10.25), BitConverter.GetBytes(7.0), BitConverter.GetBytes(2.0))),
                Block(0x07, Words(1)));
            Poke("[TEST]XLT", table);
            DDE_quotes q = SecuritiesHelper.Securities["XLT"];
            Assert.Equal(new[] { 5m, 10.5m, 0m, 0m, 0m }, Row(q.Quotes[0]));
            Assert.Equal(new[] { 0m, 10.25m, 7m, 2m, 0m }, Row(q.Quotes[1]));
        }

        private static decimal[] Row(quotes_row r)
        {
            return new[] { r.SELL_VOLUME, r.PRICE, r.BUY_VOLUME, r.OWN_BUY_VOLUME, r.OWN_SELL_VOLUME };
        }

        private static byte[] Words(params int[] values)
        {
            return Concat(Array.ConvertAll(values, v => BitConverter.GetBytes((ushort)v)));
        }

        /// <summary>
        /// A block is its type word, then its data length in bytes as a word, then the data.
        /// </summary>
        private static byte[] Block(int type, byte[] data)
        {
            return Concat(Words(type, data.Length), data);
        }

        private static byte[] Concat(params byte[][] parts)
        {
            return parts.SelectMany(p => p).ToArray();
        }
    }
}
