/*
 * One row of the main window's order book table; the _TEXT properties give the grid display
 * strings, blank wherever the value is zero.
 */
namespace Scalper
{
    /// <summary>
    /// Строка стакана в таблице главного окна: цена в знаках инструмента, пустая строка (0) без текста.
    /// </summary>
    public class q_row
    {
        private readonly int NumberDecimalDigits;

        public q_row(int NumberDecimalDigits)
        {
            this.NumberDecimalDigits = NumberDecimalDigits;
        }

        public OrderType TYPE { get; set; }
        public decimal PRICE { get; set; }
        public decimal VOLUME { get; set; }
        public decimal OWN_VOLUME { get; set; }

        public string VOLUME_TEXT { get { return VOLUME == 0 ? string.Empty : VOLUME.ToString(); } }
        /// <summary>
        /// With NumberDecimalDigits 2, a PRICE of 101.5 shows as "101.50" in the current culture's
        /// format.
        /// </summary>
        public string PRICE_TEXT { get { return PRICE == 0 ? string.Empty : PRICE.ToString("F" + NumberDecimalDigits); } }
        public string OWN_VOLUME_TEXT { get { return OWN_VOLUME == 0 ? string.Empty : OWN_VOLUME.ToString(); } }
    }
}
