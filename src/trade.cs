/*
 * Holds one trade record whose ten values are all set by the constructor and have private setters,
 * so none can be changed from outside after creation.
 */
namespace Scalper
{
    public class trade
    {
        public double NUMBER { get; private set; }
        /// <summary>
        /// Stored as a double, the same type as order.NUMBER.
        /// </summary>
        public double ORDER_NUMBER { get; private set; }
        public string CLASSCODE { get; private set; }
        public string SECCODE { get; private set; }
        public decimal PRICE { get; private set; }
        public OrderType TYPE { get; private set; }
        public int QUANTITY { get; private set; }
        public string ACCOUNT { get; private set; }
        public string CLIENTCODE { get; private set; }
        public System.DateTime DATETIME { get; private set; }
        /// <summary>
        /// Parameter order differs from property order, with Number and OrdNumber first and Type
        /// last, so callers must follow this signature rather than the property layout.
        /// </summary>
        public trade(double Number, double OrdNumber, string Account, string ClientCode, string ClassCode, string SecCode, decimal Price, int Quantity, System.DateTime DateTime, OrderType Type)
        {
            TYPE = Type;
            PRICE = Price;
            QUANTITY = Quantity;
            NUMBER = Number;
            ORDER_NUMBER = OrdNumber;
            ACCOUNT = Account;
            CLIENTCODE = ClientCode;
            DATETIME = DateTime;
            CLASSCODE = ClassCode;
            SECCODE = SecCode;
        }
    }
}
