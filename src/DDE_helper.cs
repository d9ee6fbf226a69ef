using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Scalper
{
    public static class SecuritiesHelper
    {
        // представляет полный лист котировок по каждому выгружаемому инструменту

        public static Dictionary<string, DDE_quotes> Securities { get; private set; }

        // вызывается при изменении котировок

        public static event EventHandler<EventArgs> SecuritiesChanged;

        static SecuritiesHelper()
        {
            Securities = new Dictionary<string, DDE_quotes>();
        }

        /// <summary>
        /// A new key raises SecuritiesChanged only once; later rows just update the existing entry.
        /// </summary>
        public static void Add(string SecCode, string ClassCode, int RowNumber, quotes_row Row)
        {
            if (!Securities.ContainsKey(SecCode))
            {
                Securities.Add(SecCode, new DDE_quotes(SecCode, ClassCode));
                
                if (SecuritiesChanged != null)
                SecuritiesChanged(null, EventArgs.Empty);
            }

            Securities[SecCode].add_row(RowNumber, Row);
        }

        public static void Clear()
        {
            Securities.Clear();

            if (SecuritiesChanged != null)
                SecuritiesChanged(null, EventArgs.Empty);
        }
    }

    public class DDE_quotes
    {
        // код инструмента

        public string SecCode { get; private set; }

        // код класса инструмента

        public string ClassCode { get; private set; }

        // вычисляет минимальный шаг цены

        public decimal StepPrice { get { return Get_PriceStep(); } }

        // вычисляем цену BID

        public decimal BID { get { return Get_BID(); } }

        // вычисляем цену OFFER

        public decimal OFFER { get { return Get_OFFER(); } }

        // вычисляем спред в цене

        public decimal Spread { get { return Get_Spread(); } }

        // получаем количество десятичных знаков после запятой

        public int NumberDecimalDigits { get { return Get_NumberDecimalDigits(); } }

        // содержит полную таблицу котировок [номер строки][значение строки]

        public Dictionary<int, quotes_row> Quotes { get; private set; }

        public DDE_quotes(string SecCode, string ClassCode)
        {
            Quotes = new Dictionary<int, quotes_row>();
            this.SecCode = SecCode;
            this.ClassCode = ClassCode;
        }

        // добавляет или обновляет строки в котировке

        public void add_row(int RowNumber, quotes_row Row)
        {
            if (!Quotes.ContainsKey(RowNumber))
            {
                Quotes.Add(RowNumber, Row);
            }
            else
            {
                Quotes[RowNumber] = Row;
            }
        }

        // вычисляет минимальный шаг цены

        private decimal Get_PriceStep()
        {
            decimal result = 0;

            // Fewer than two rows gives a step of 0, as do BID and OFFER.
            if (Quotes.Count < 2) { return result; }

            decimal PriceTemp = 0;
            List<decimal> Prices = new List<decimal>();

            foreach (var item in Quotes)
            {
                // A price of 0 is treated as "no previous price", so a zero price restarts the
                // comparison rather than adding a difference. Example: prices 10.5, 10.4, 10.2
                // give differences 0.1 and 0.2, so the step is 0.1.
                if (PriceTemp == 0) { PriceTemp = item.Value.PRICE; continue; }

                Prices.Add(Math.Abs(PriceTemp - item.Value.PRICE));
                PriceTemp = item.Value.PRICE;
            }

            // With every price zero no difference is collected, and the step is 0.
            result = Prices.DefaultIfEmpty().Min();

            return result;
        }

        // вычисляем цену BID
        
        private decimal Get_BID()
        {
            decimal result = 0;

            if (Quotes.Count < 2) { return result; }

            // The highest price with buy volume, or 0 when there are no bids.
            result = (from a in Quotes where a.Value.BUY_VOLUME > 0 select a.Value.PRICE).DefaultIfEmpty().Max();

            return result;
        }

        // вычисляем цену OFFER

        private decimal Get_OFFER()
        {
            decimal result = 0;

            if (Quotes.Count < 2) { return result; }

            result = (from a in Quotes where a.Value.SELL_VOLUME > 0 select a.Value.PRICE).DefaultIfEmpty().Min();

            return result;
        }

        // вычисляем спред в цене

        private decimal Get_Spread()
        {
            decimal BID = 0;
            decimal OFFER = 0;

            // With a side empty the spread is 0.
            var qBID = from a in Quotes where a.Value.BUY_VOLUME > 0 select a;
            var qOFFER = from a in Quotes where a.Value.SELL_VOLUME > 0 select a;

            if (qBID.Any() && qOFFER.Any())
            {
                BID = qBID.Max(a => a.Value.PRICE);
                OFFER = qOFFER.Min(a => a.Value.PRICE);
            }

            return OFFER - BID;
        }

        // возвращает количество чисел после запятой для инструмента

        private int Get_NumberDecimalDigits()
        {
            decimal a = Get_PriceStep();

            // This relies on a comma decimal separator in the current culture. Example: a step of
            // 0,01 gives 2; a whole-number step gives 0.
            int result = Regex.Match(a.ToString(), @"0,(\d+)").Groups[1].Value.Length;

            return result;
        }
    }

    public class quotes_row
    {
        public decimal SELL_VOLUME { get; set; }
        public decimal PRICE { get; set; }
        public decimal BUY_VOLUME { get; set; }
        public decimal OWN_BUY_VOLUME { get; set; }
        public decimal OWN_SELL_VOLUME { get; set; }
    }
}
