/*
 * Holds the state of a single order, filled by the constructor, which copies all twelve arguments
 * to the matching properties. Only BALANCE and STATUS have public setters, so they are the only
 * values other code can change after creation; every other value stays as given.
 */
namespace Scalper
{
    public class order
    {
        public int TRANS_ID { get; private set; }
        public OrderType TYPE { get; private set; }
        public decimal PRICE { get; private set; }
        public int QUANTITY { get; private set; }
        public int BALANCE { get; set; }
        public double NUMBER { get; private set; }
        public string ACCOUNT { get; private set; }
        public string CLIENTCODE { get; private set; }
        public System.DateTime DATETIME { get; private set; }
        public OrderStatus STATUS { get; set; }
        public string CLASSCODE { get; private set; }
        public string SECCODE { get; private set; }
        /// <summary>
        /// No argument is checked: nulls, zero or negative values are stored exactly as passed.
        /// </summary>
        public order(int Tid, OrderType Type, decimal Price, int Quantity, int Balance, double Number, string Account, string ClientCode, System.DateTime DateTime, OrderStatus Status, string ClassCode, string SecCode)
        {
            TRANS_ID = Tid;
            TYPE = Type;
            PRICE = Price;
            QUANTITY = Quantity;
            BALANCE = Balance;
            NUMBER = Number;
            ACCOUNT = Account;
            CLIENTCODE = ClientCode;
            DATETIME = DateTime;
            STATUS = Status;
            CLASSCODE = ClassCode;
            SECCODE = SecCode;
        }
    }
}
