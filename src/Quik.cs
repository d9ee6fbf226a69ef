/*
 * Keeps one process-wide link to a trading terminal through the Trans2Quik library, keeps local
 * copies of the orders and trades the terminal reports, and sends new-order and cancel
 * transactions. Connect starts a timer that calls TryConnect until both the library link and the
 * server link are up. TryConnect then stops the timer and starts the order and trade callbacks,
 * which fill the shared lists under Lists_Lock. When either link is lost, StatusCallback restarts
 * the timer and empties both lists, so the whole cycle runs again. Connect must run before
 * Disconnect or any status callback that restarts the timer.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;

namespace Scalper
{
    public static class Quik
    {
        /// <summary>
        /// While false, TryConnect does nothing and StatusCallback leaves the flags, timer and
        /// lists alone. Connect sets it and Disconnect clears it.
        /// </summary>
        private static bool active = false;
        /// <summary>
        /// Fires TryConnect every ConnectionInterval milliseconds until the server is reached, then
        /// sits stopped until a disconnect restarts it.
        /// </summary>
        private static System.Threading.Timer connecting;
        private static string QuikFolder;
        private static int ConnectionInterval;
        private static Random random = new Random();
        private static List<order> Orders_List = new List<order>();
        private static List<trade> Trades_List = new List<trade>();
        // orders and trades come on the terminal's thread and are read on the UI thread
        private static readonly object Lists_Lock = new object();
        /// <summary>
        /// Each read draws a fresh number from 0 to 999999998 for the TRANS_ID field.
        /// </summary>
        private static int transId => random.Next(999999999);
        public delegate void StatusHandler(QuikStatusEventArgs e);
        public delegate void OrderStatusHandler(EventArgs e);
        public delegate void TradeStatusHandler(EventArgs e);
        public static bool ConnectionToServer { get; private set; }
        public static bool DllConnection { get; private set; }
        /// <summary>
        /// Gives a copy taken under the lock, so callers can loop over it while callbacks add to
        /// the list. The copy holds the same order objects, whose status and balance a callback may
        /// still change.
        /// </summary>
        public static List<order> Orders { get { lock (Lists_Lock) return new List<order>(Orders_List); } }
        public static List<trade> Trades { get { lock (Lists_Lock) return new List<trade>(Trades_List); } }
        public static event StatusHandler ConnectionStatusChanged;
        public static event OrderStatusHandler OrderStatusChanged;
        public static event TradeStatusHandler TradeStatusChanged;
        private static void StateChangedEvent(Trans2QuikAPI.Trans2Quik.Result status)
        {
            if (ConnectionStatusChanged != null)
            {
                ConnectionStatusChanged(new QuikStatusEventArgs(status));
            }
        }
        /// <summary>
        /// Runs once, before the class is first used, so status changes are reported from the
        /// start. A failure is only shown in a message box and is not retried.
        /// </summary>
        static Quik()
        {
            int error_code;
            StringBuilder error_message = new StringBuilder(256);
            Trans2QuikAPI.Trans2Quik.Result result = Trans2QuikAPI.Trans2Quik.SET_CONNECTION_STATUS_CALLBACK(StatusCallback, out error_code, error_message, error_message.Capacity);
            if (result != Trans2QuikAPI.Trans2Quik.Result.SUCCESS)
                MessageBox.Show("SET_CONNECTION_STATUS_CALLBACK\nRESULT:" + result.ToString() + "; " + error_code.ToString() + "; " + error_message.ToString(), "Trans2Quik");
        }
        /// <summary>
        /// Runs on the terminal's thread for each change of the library or server link.
        /// </summary>
        private static void StatusCallback(Trans2QuikAPI.Trans2Quik.Result s, int e, string m)
        {
            if (active)
            {
                // The lock covers only the switch, so ConnectionStatusChanged handlers run without
                // holding it.
                lock (Lists_Lock)
                switch (s)
                {
                    case Trans2QuikAPI.Trans2Quik.Result.DLL_CONNECTED:
                        DllConnection = true;
                        break;
                    case Trans2QuikAPI.Trans2Quik.Result.DLL_DISCONNECTED:
                        DllConnection = false;
                        ConnectionToServer = false;
                        // A due time of 0 makes the retry start at once and then repeat every
                        // interval.
                        connecting.Change(0, ConnectionInterval);
                        // The order and trade lists are replaced rather than cleared; the terminal
                        // sends them all again when they are started anew.
                        Orders_List = new List<order>();
                        Trades_List = new List<trade>();
                        break;
                    case Trans2QuikAPI.Trans2Quik.Result.QUIK_CONNECTED:
                        ConnectionToServer = true;
                        break;
                    case Trans2QuikAPI.Trans2Quik.Result.QUIK_DISCONNECTED:
                        ConnectionToServer = false;
                        connecting.Change(0, ConnectionInterval);
                        Orders_List = new List<order>();
                        Trades_List = new List<trade>();
                        break;
                }
            }
            // Raised even while inactive, though the flags are then left unchanged.
            StateChangedEvent(s);
        }
        private static void OrderChangedEvent()
        {
            if (OrderStatusChanged != null)
            {
                OrderStatusChanged(EventArgs.Empty);
            }
        }
        private static void TradeChangedEvent()
        {
            if (TradeStatusChanged != null)
            {
                TradeStatusChanged(EventArgs.Empty);
            }
        }
        /// <summary>
        /// Timer callback. A failed CONNECT clears both flags and leaves the timer running for the
        /// next try. ALREADY_CONNECTED_TO_QUIK counts as success, so a retry after the library link
        /// came up still goes on to check the server.
        /// </summary>
        private static void TryConnect(object state)
        {
            int error_code = 0;
            StringBuilder error_message = new StringBuilder(256);
            if (active)
            {
                Trans2QuikAPI.Trans2Quik.Result result = Trans2QuikAPI.Trans2Quik.CONNECT(QuikFolder, out error_code, error_message, error_message.Capacity);
                if (result != Trans2QuikAPI.Trans2Quik.Result.SUCCESS && result != Trans2QuikAPI.Trans2Quik.Result.ALREADY_CONNECTED_TO_QUIK)
                {
                    DllConnection = false;
                    ConnectionToServer = false;
                }
                else
                {
                    result = Trans2QuikAPI.Trans2Quik.IS_QUIK_CONNECTED(out error_code, error_message, error_message.Capacity);
                    ConnectionToServer = result == Trans2QuikAPI.Trans2Quik.Result.QUIK_CONNECTED;
                    if (ConnectionToServer)
                    {
                        // The timer is stopped first, so a later tick cannot subscribe a second
                        // time while this one is starting the callbacks.
                        connecting.Change(Timeout.Infinite, Timeout.Infinite);
                        // Orders and trades are subscribed with empty class and security filter
                        // strings.
                        Trans2QuikAPI.Trans2Quik.SUBSCRIBE_ORDERS(string.Empty, string.Empty);
                        Trans2QuikAPI.Trans2Quik.START_ORDERS(OrderStatusCallback);
                        Trans2QuikAPI.Trans2Quik.SUBSCRIBE_TRADES(string.Empty, string.Empty);
                        Trans2QuikAPI.Trans2Quik.START_TRADES(TradeStatusCallback);
                        // Handlers see QUIK_CONNECTED only once the order and trade callbacks are
                        // running.
                        StateChangedEvent(Trans2QuikAPI.Trans2Quik.Result.QUIK_CONNECTED);
                    }
                }
            }
        }
        /// <summary>
        /// The interval is in milliseconds and is also used when StatusCallback restarts retries.
        /// </summary>
        public static void Connect(string QuikPath, int interval)
        {
            active = true;
            connecting = new System.Threading.Timer(TryConnect);
            QuikFolder = QuikPath;
            ConnectionInterval = interval;
            connecting.Change(0, interval);
        }
        /// <summary>
        /// The timer is stopped before DISCONNECT, so no retry runs during or after it. The result
        /// of DISCONNECT is not checked.
        /// </summary>
        public static void Disconnect()
        {
            int error_code = 0;
            StringBuilder error_message = new StringBuilder(256);
            connecting.Change(Timeout.Infinite, Timeout.Infinite);
            Trans2QuikAPI.Trans2Quik.DISCONNECT(out error_code, error_message, error_message.Capacity);
            active = false;
        }
        /// <summary>
        /// DllConnection is checked first, so the server flag is ignored when the library link is
        /// down. This gives one of three fixed messages.
        /// </summary>
        public static string GetConnectionStatus()
        {
            string status = string.Empty;
            if (DllConnection)
            {
                if (ConnectionToServer)
                {
                    status = "Подключен к серверу";
                }
                else
                {
                    status = "Нет подключения к серверу";
                }
            }
            else
            {
                status = "Ошибка подключения";
            }
            return status;
        }
        /// <summary>
        /// Sends the order without waiting for the reply. It returns the TRANS_ID used, so the
        /// caller can match it with order.TID from OrderStatusCallback, or 0 after a rejected send.
        /// </summary>
        public static int SendOrder(OrderType type,decimal price,int quantity, string Account , string ClientCode, string SecCode,string ClassCode)
        {
            int id = transId;
            StringBuilder error_message = new StringBuilder(256);
            int error_code = 0;                            
            // Any OrderType other than BUY keeps "S", so it goes out as a sell.
            string param = "S";
            switch (type)
            {
                case OrderType.BUY: param = "B" ; break;
                case OrderType.SELL: param = "S" ; break;
            }
            // The terminal reads the price with a dot, whatever the culture here.
            Trans2QuikAPI.Trans2Quik.Result result =Trans2QuikAPI.Trans2Quik.SEND_ASYNC_TRANSACTION("TRANS_ID=" + id + "; ACCOUNT=" + Account + "; CLIENT_CODE=" + ClientCode + "; SECCODE=" + SecCode + "; CLASSCODE=" + ClassCode + "; ACTION=NEW_ORDER; OPERATION=" + param + "; PRICE=" + price.ToString(CultureInfo.InvariantCulture) + "; QUANTITY=" + quantity + ";", out error_code, error_message, error_message.Capacity);
            if(result != Trans2QuikAPI.Trans2Quik.Result.SUCCESS)
            {
                MessageBox.Show(result.ToString() + ";" + error_code.ToString() + ";" + error_message.ToString());
                return 0;
            }
            else
            {
                return id;
            }
        }
        /// <summary>
        /// The id is the exchange order number (ORDER_KEY), not the TRANS_ID that SendOrder
        /// returns.
        /// </summary>
        public static void KillOrder(string Account , string ClientCode , double id , string SecCode , string ClassCode)
        {
            int trans_id = transId;
            int error_code = 0;
            StringBuilder error_message = new StringBuilder(256);         
            Trans2QuikAPI.Trans2Quik.Result result = Trans2QuikAPI.Trans2Quik.SEND_ASYNC_TRANSACTION("TRANS_ID=" + trans_id + "; SECCODE=" + SecCode + "; CLASSCODE=" + ClassCode + "; ACTION=KILL_ORDER; ORDER_KEY=" + id + "; ACCOUNT=" + Account + "; CLIENT_CODE=" + ClientCode + ";", out error_code, error_message, error_message.Capacity);
            if (result != Trans2QuikAPI.Trans2Quik.Result.SUCCESS)
            {
                MessageBox.Show(result + ";" + error_code + ";" + error_message.ToString());
            }
        }
        /// <summary>
        /// Sends one cancel per order in a snapshot of matching active orders. The orders stay
        /// Active locally until the terminal reports them canceled.
        /// </summary>
        public static void KillALLOrder(string Account, string ClientCode, string SecCode, string ClassCode)
        {
            List<order> list = GetActiveOrders(Account, ClientCode, ClassCode, SecCode);
            foreach (order a in list)
            {
                KillOrder(Account, ClientCode, a.NUMBER, a.SECCODE, a.CLASSCODE);
            }
        }
        /// <summary>
        /// Stop orders are not tracked in the local lists, so the caller must already know the key.
        /// </summary>
        public static void KillStopOrder(double id, string SecCode, string ClassCode)
        {
            int trans_id = transId;
            int error_code = 0;
            StringBuilder error_message = new StringBuilder(256);
            Trans2QuikAPI.Trans2Quik.Result result = Trans2QuikAPI.Trans2Quik.SEND_ASYNC_TRANSACTION("TRANS_ID=" + trans_id + "; SECCODE=" + SecCode + "; CLASSCODE=" + ClassCode + "; ACTION=KILL_STOP_ORDER; STOP_ORDER_KEY=" + id + ";", out error_code, error_message, error_message.Capacity);
            if (result != Trans2QuikAPI.Trans2Quik.Result.SUCCESS)
            {
                MessageBox.Show(result + ";" + error_code + ";" + error_message.ToString());
            }
        }
        /// <summary>
        /// Runs on the terminal's thread for each reported order. It reads quantity, account,
        /// client and time through the descriptor, so these must be read inside the callback.
        /// </summary>
        private static void OrderStatusCallback(int nMode, int tid, double order_id, string classCode, string secCode, double price, int balance, double dValue, int isSell, int status, int orderDescriptor)
        {
            OrderType type = isSell == 0 ? OrderType.BUY : OrderType.SELL;            
            int quantity = Trans2QuikAPI.Trans2Quik.ORDER_QTY(orderDescriptor);
            string account = Marshal.PtrToStringAnsi(Trans2QuikAPI.Trans2Quik.ORDER_ACCOUNT(orderDescriptor));
            string client = Marshal.PtrToStringAnsi(Trans2QuikAPI.Trans2Quik.ORDER_CLIENT_CODE(orderDescriptor));
            int quik_date = Trans2QuikAPI.Trans2Quik.ORDER_DATE(orderDescriptor);
            int quik_time = Trans2QuikAPI.Trans2Quik.ORDER_TIME(orderDescriptor);
            DateTime time = QuikTimeToDateTime(quik_date, quik_time);
            OrderStatus type_status;
            // Status 1 means Active and 2 means Canceled; any other value, including 0, counts as
            // Executed.
            if (status == 1) type_status = OrderStatus.Active;
            else
            if (status == 2) type_status = OrderStatus.Canceled;
            else type_status = OrderStatus.Executed;
            // The lock covers the whole if/else, and OrderChangedEvent runs after it is released.
            lock (Lists_Lock)
            if (nMode == 0)
            {
                // In mode 0 an order already held is found by its number, and only its status and
                // balance are changed.
                order current = Orders_List.Find(a => a.NUMBER == order_id);
                if (current != null)
                {
                    current.STATUS = type_status;
                    current.BALANCE = balance;
                }
                else
                Orders_List.Add(new order(tid , type, (decimal)price, quantity, balance, order_id, account, client, time, type_status, classCode, secCode));
            }
            else
            {
                // Other modes append without looking up the number.
                Orders_List.Add(new order(tid, type, (decimal)price, quantity, balance, order_id, account, client, time, type_status, classCode, secCode));
            }
            // In mode 1 the order is stored but no event is raised.
            if(nMode == 0 || nMode == 2) OrderChangedEvent();
        }
        public static List<order> GetActiveOrders(string Account, string ClientCode,string classCode , string secCode)
        {            
            List<order> active_orders;
            // Matches status, account, client code, class and security exactly. The result is a
            // new list, so callers may change its order.
            lock (Lists_Lock) active_orders = Orders_List.FindAll(a => a.STATUS == OrderStatus.Active).FindAll(a => a.ACCOUNT == Account).FindAll(a => a.CLIENTCODE == ClientCode).FindAll(a => a.CLASSCODE == classCode).FindAll(a => a.SECCODE == secCode);
            return active_orders;
        }
        public static List<order> GetActiveOrders(string Account, string ClientCode, string classCode, string secCode, decimal LastPrice)
        {            
            List<order> active_orders = GetActiveOrders(Account, ClientCode, classCode, secCode);
            // Sorts closest price first: with LastPrice 100, an order at 101 (distance 1) comes
            // before one at 98.5 (distance 1.5). Orders at equal distance may come out in any
            // order.
            active_orders.Sort((a, b) => Math.Abs(a.PRICE - LastPrice).CompareTo(Math.Abs(b.PRICE - LastPrice)));
            return active_orders;
        }
        /// <summary>
        /// Each call appends one trade, with no check for a trade_id already held. OrderType here
        /// means the trade's side.
        /// </summary>
        private static void TradeStatusCallback(int nMode, double trade_id, double order_id , string classCode, string secCode,double price, int quantity, double msum , int isSell, int tradeDescriptor)
        {
            OrderType type = isSell == 0 ? OrderType.BUY : OrderType.SELL;
            string account = Marshal.PtrToStringAnsi(Trans2QuikAPI.Trans2Quik.TRADE_ACCOUNT(tradeDescriptor));
            string client = Marshal.PtrToStringAnsi(Trans2QuikAPI.Trans2Quik.TRADE_CLIENT_CODE(tradeDescriptor));
            int quik_date = Trans2QuikAPI.Trans2Quik.TRADE_DATE(tradeDescriptor);
            int quik_time = Trans2QuikAPI.Trans2Quik.TRADE_TIME(tradeDescriptor);
            DateTime time = QuikTimeToDateTime(quik_date, quik_time);
            // Every trade is appended; the list is emptied when the link or the server is lost,
            // before the terminal delivers every trade again.
            lock (Lists_Lock) Trades_List.Add(new trade(trade_id, order_id, account, client, classCode, secCode ,(decimal)price, quantity , time , type));
            // Like orders, mode 1 stores the trade without raising TradeStatusChanged.
            if (nMode == 0 || nMode == 2)
            {
                TradeChangedEvent();
            }
        }
        /// <summary>
        /// Joins a yyyyMMdd date and an HHmmss time given as integers. Leading zeros are lost in
        /// the integer time, so it is padded back to six digits: 93015 becomes "093015", and
        /// 20240105 with it becomes 09:30:15 on that day.
        /// </summary>
        public static DateTime QuikTimeToDateTime(int date, int time)
        {
            DateTime result;
            string time_str = string.Empty;
            if(time < 100000)
            {
                for (int i = 0; i < 6 - time.ToString().Length; i++) time_str += "0";
                time_str += time.ToString();
            }
            else
            {
                time_str = time.ToString();
            }
            try
            {
                result = DateTime.ParseExact(date.ToString() + ";" + time_str, "yyyyMMdd;HHmmss", CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces);
            }
            catch
            {
                // Any value that cannot be parsed gives the local current time, so callers never
                // get an exception.
                result = DateTime.Now;
            }
            return result;
        }
    }
}
