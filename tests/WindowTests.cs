/*
 * Checks the main window as the shared App shows it with RIZ6 chosen: title, status strip items,
 * default lots, spread and book prices.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    [Collection("App")]
    public class WindowTests
    {
        private readonly App app;
        public WindowTests(App app) { this.app = app; }

        [Fact]
        public void MainWindowOpensWithMenusAndReadableBook()
        {
            app.Select("RIZ6", "105000");
            app.Ui(() =>
            {
                Assert.Equal("Scalper Lite", app.Form.Text);
                Assert.Equal(new[] { "DDE", "QUIK", "Меню", "Снять" }, app.Get<StatusStrip>("StatusStrip").Items.Cast<ToolStripItem>().Select(i => i.Text));
                Assert.Equal(1, app.Get<NumericUpDown>("LotsUpDown").Value);
                // The RIZ6 spread, 105030 − 105000, shows as 30 with no decimals.
                Assert.Equal("30", app.Get<TextBox>("SpreadTextBox").Text);
            });
            Assert.Equal("105030", app.Cell(7, 1));
            // Row 0 is 7 steps of 10 above the 105030 offer at row 7.
            Assert.Equal("105100", app.Cell(0, 1));
            Assert.NotEqual(string.Empty, app.Cell(8, 0));
        }
    }
}
