// Stand-in for the QUIK terminal, a host program that does not exist here. It exports the order books
// in Books/ (one file a instrument, CLASS_SEC.txt, lines SELL_VOLUME;PRICE;BUY_VOLUME) by DDE through
// the NDde stand-in, with its own active orders in them, and takes transactions from the Trans2QuikAPI
// stand-in: an order that crosses the book fills in full at once at the best opposite price. A line typed
// on its console takes it off its server ("off") and back ("on"); off, it refuses transactions and the
// links hear QUIK_DISCONNECTED, and the export goes on.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using NDde.Client;
using Trans2QuikAPI;

namespace QuikTerminal
{
    public class Order
    {
        public long Number;
        public int TransId, Quantity, Balance, Status; // 1 active, 2 canceled, 3 executed
        public string ClassCode, SecCode, Account, ClientCode;
        public bool Sell;
        public decimal Price;
        public DateTime Time;
    }

    public class Trade
    {
        public long Number;
        public Order Order;
        public decimal Price;
        public DateTime Time;
    }

    public class Terminal
    {
        private class Book
        {
            public string ClassCode, SecCode;
            public SortedDictionary<decimal, decimal[]> Levels = new SortedDictionary<decimal, decimal[]>(); // price: sell, buy
            public DdeClient Client;
        }

        private class Link
        {
            public StreamWriter Writer;
            public bool Orders, Trades;
        }

        private static readonly CultureInfo inv = CultureInfo.InvariantCulture;
        private readonly string service;
        private readonly List<Book> books = new List<Book>();
        private readonly List<Link> links = new List<Link>();
        public readonly List<Order> Orders = new List<Order>();
        private readonly List<Trade> Trades = new List<Trade>();
        private bool server = true;

        public static void Main(string[] args)
        {
            Console.OutputEncoding = new UTF8Encoding(false);
            // the DDE service: Scalper's DDE_Name setting, "Scalper" unless changed
            Terminal terminal = new Terminal(args.Length > 0 ? args[0] : "Scalper");
            terminal.Start();
            // with its input closed (started in the background) it stays on its server
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (line.Trim() == "off" || line.Trim() == "on") terminal.Server(line.Trim() == "on");
                else Console.WriteLine("Команды: off — отключиться от сервера, on — подключиться");
            }
            Thread.Sleep(Timeout.Infinite);
        }

        public Terminal(string service)
        {
            this.service = service;
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Books");
            foreach (string file in Directory.GetFiles(folder, "*.txt").OrderBy(f => f))
            {
                string[] name = Path.GetFileNameWithoutExtension(file).Split('_');
                Book book = new Book { ClassCode = name[0], SecCode = name[1] };
                foreach (string line in File.ReadAllLines(file).Where(l => l.Trim() != string.Empty))
                {
                    string[] f = line.Split(';');
                    book.Levels[decimal.Parse(f[1], inv)] = new[] { Volume(f[0]), Volume(f[2]) };
                }
                books.Add(book);
            }
        }

        public void Start()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            File.WriteAllText(Trans2Quik.PortFile, ((IPEndPoint)listener.LocalEndpoint).Port.ToString());
            new Thread(() => { while (true) Background(Serve, listener.AcceptTcpClient()); }) { IsBackground = true }.Start();
            Background(Export, null);
            Console.WriteLine("Терминал QUIK (заглушка): стаканы " + string.Join(", ", books.Select(b => b.SecCode)) + " для DDE-сервера " + service);
        }

        // connects the terminal to its server or takes it off, and tells every link
        public void Server(bool connected)
        {
            lock (this)
            {
                server = connected;
                foreach (Link link in links)
                {
                    try { link.Writer.WriteLine(State()); }
                    catch (IOException) { }
                }
            }
            Console.WriteLine(connected ? "Терминал подключен к серверу" : "Терминал отключен от сервера");
        }

        private string State()
        {
            return "S\t" + (int)(server ? Trans2Quik.Result.QUIK_CONNECTED : Trans2Quik.Result.QUIK_DISCONNECTED);
        }

        private static void Background(Action<object> work, object state)
        {
            new Thread(() => work(state)) { IsBackground = true }.Start();
        }

        private static decimal Volume(string text)
        {
            return text.Trim() == string.Empty ? 0 : decimal.Parse(text, inv);
        }

        // sends every book by DDE each second, connecting when the service appears
        private void Export(object state)
        {
            while (true)
            {
                foreach (Book book in books)
                {
                    object[][] rows;
                    lock (this) rows = Table(book);
                    try
                    {
                        if (book.Client == null)
                        {
                            DdeClient client = new DdeClient(service, "[" + book.ClassCode + "]" + book.SecCode);
                            client.Connect();
                            book.Client = client;
                        }
                        book.Client.Poke("R1C1:R" + rows.Length + "C5", XlTable.Encode(rows), 1, 5000);
                    }
                    catch (Exception)
                    {
                        if (book.Client != null) book.Client.Disconnect();
                        book.Client = null;
                    }
                }
                Thread.Sleep(1000);
            }
        }

        // the book as QUIK exports it, highest price first, with the terminal's active orders in it
        private object[][] Table(Book book)
        {
            SortedDictionary<decimal, decimal[]> levels = new SortedDictionary<decimal, decimal[]>();
            foreach (var level in book.Levels) levels[level.Key] = new[] { level.Value[0], level.Value[1], 0m, 0m };
            foreach (Order o in Orders.Where(o => o.Status == 1 && o.SecCode == book.SecCode && o.ClassCode == book.ClassCode))
            {
                if (!levels.ContainsKey(o.Price)) levels[o.Price] = new decimal[4];
                levels[o.Price][o.Sell ? 0 : 1] += o.Balance;
                levels[o.Price][o.Sell ? 3 : 2] += o.Balance;
            }
            // the table keeps its size, as QUIK's export range does: room for twice the book's levels, the rest blank
            int size = 2 * book.Levels.Count;
            List<object[]> rows = new List<object[]> { new object[] { "SELL_VOLUME", "PRICE", "BUY_VOLUME", "OWN_BUY_VOLUME", "OWN_SELL_VOLUME" } };
            foreach (var level in levels.Reverse().Take(size))
                rows.Add(new[] { Cell(level.Value[0]), (double)level.Key, Cell(level.Value[1]), Cell(level.Value[2]), Cell(level.Value[3]) });
            while (rows.Count <= size) rows.Add(new object[] { "", "", "", "", "" });
            return rows.ToArray();
        }

        private static object Cell(decimal volume)
        {
            return volume == 0 ? (object)string.Empty : (double)volume;
        }

        private void Serve(object state)
        {
            using (TcpClient client = (TcpClient)state)
            {
                StreamReader reader = new StreamReader(client.GetStream(), Encoding.UTF8);
                StreamWriter writer = new StreamWriter(client.GetStream(), new UTF8Encoding(false)) { AutoFlush = true };
                string line = reader.ReadLine();
                if (line == null) return;
                if (line.StartsWith("TRANS\t"))
                {
                    string answer;
                    lock (this) answer = Execute(line.Substring(6));
                    writer.WriteLine(answer);
                    return;
                }
                Link link = new Link { Writer = writer };
                lock (this)
                {
                    links.Add(link);
                    writer.WriteLine(State());
                }
                try
                {
                    while ((line = reader.ReadLine()) != null)
                    {
                        lock (this)
                        {
                            // what the terminal already holds: mode 1, the last one mode 2
                            if (line == "ORDERS") link.Orders = true;
                            if (line == "TRADES") link.Trades = true;
                            for (int i = 0; line == "ORDERS" && i < Orders.Count; i++) link.Writer.WriteLine(Report(Orders[i], i == Orders.Count - 1 ? 2 : 1));
                            for (int i = 0; line == "TRADES" && i < Trades.Count; i++) link.Writer.WriteLine(Report(Trades[i], i == Trades.Count - 1 ? 2 : 1));
                        }
                    }
                }
                catch (IOException) { }
                lock (this) links.Remove(link);
            }
        }

        // a transaction "NAME=value; ..." answered as "result<TAB>message"
        private string Execute(string transaction)
        {
            Dictionary<string, string> f = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string pair in transaction.Split(';'))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0) f[pair.Substring(0, eq).Trim()] = pair.Substring(eq + 1).Trim();
            }
            if (!server) return Refuse(Trans2Quik.Result.QUIK_NOT_CONNECTED, "Нет подключения к серверу");
            string action = Value(f, "ACTION");
            string[] needed = action == "NEW_ORDER" ? new[] { "ACCOUNT", "CLIENT_CODE", "SECCODE", "CLASSCODE", "OPERATION", "PRICE", "QUANTITY" }
                            : action == "KILL_ORDER" ? new[] { "SECCODE", "CLASSCODE", "ORDER_KEY" } : null;
            if (needed == null) return Refuse(Trans2Quik.Result.WRONG_SYNTAX, "Неизвестное действие ACTION=" + action);
            string missing = needed.FirstOrDefault(n => Value(f, n) == string.Empty);
            if (missing != null) return Refuse(Trans2Quik.Result.WRONG_SYNTAX, "Не указан параметр " + missing);
            if (action == "KILL_ORDER")
            {
                // An order is found by its number alone and must still be active; this stub does
                // not check it against the SECCODE and CLASSCODE given in the transaction.
                Order active = Orders.FirstOrDefault(o => o.Number.ToString(inv) == f["ORDER_KEY"] && o.Status == 1);
                if (active == null) return Refuse(Trans2Quik.Result.FAILED, "Нет активной заявки " + f["ORDER_KEY"]);
                active.Status = 2;
                Broadcast(Report(active, 0), true);
                Console.WriteLine("Заявка " + active.Number + " снята");
                return "0\tЗаявка " + active.Number + " снята";
            }
            decimal price;
            int quantity;
            if (f["OPERATION"] != "B" && f["OPERATION"] != "S") return Refuse(Trans2Quik.Result.WRONG_SYNTAX, "Неверное значение OPERATION");
            // the price is read with a dot only, as QUIK does
            if (!decimal.TryParse(f["PRICE"], NumberStyles.AllowDecimalPoint, inv, out price)) return Refuse(Trans2Quik.Result.WRONG_SYNTAX, "Неверное значение PRICE");
            if (!int.TryParse(f["QUANTITY"], out quantity) || quantity <= 0) return Refuse(Trans2Quik.Result.WRONG_SYNTAX, "Неверное значение QUANTITY");
            int transId;
            int.TryParse(Value(f, "TRANS_ID"), out transId);
            Order order = new Order
            {
                // exchange order numbers run past the range of an int
                Number = 5000000000 + Orders.Count + 1, TransId = transId, ClassCode = f["CLASSCODE"], SecCode = f["SECCODE"], Account = f["ACCOUNT"],
                ClientCode = f["CLIENT_CODE"], Sell = f["OPERATION"] == "S", Price = price, Quantity = quantity, Balance = quantity, Status = 1, Time = Moscow()
            };
            Orders.Add(order);
            string side = order.Sell ? "продать " : "купить ";
            Book book = books.FirstOrDefault(b => b.SecCode == order.SecCode && b.ClassCode == order.ClassCode);
            var opposite = book == null ? new decimal[0] : book.Levels.Where(l => l.Value[order.Sell ? 1 : 0] > 0).Select(l => l.Key).ToArray();
            // Unlike a real exchange, an order here fills in full at the best opposite level
            // whenever its price crosses it, whatever volume that level holds. For example, a buy
            // at 101 against sell levels 100 and 102 trades its whole quantity at 100. The trade
            // never lowers the volumes in book.Levels, so the exported book stays as loaded apart
            // from the terminal's own active orders.
            if (opposite.Length > 0 && (order.Sell ? price <= opposite.Max() : price >= opposite.Min()))
            {
                Trade trade = new Trade { Number = Trades.Count + 1, Order = order, Price = order.Sell ? opposite.Max() : opposite.Min(), Time = Moscow() };
                Trades.Add(trade);
                order.Balance = 0;
                order.Status = 3;
                Broadcast(Report(trade, 0), false);
                Console.WriteLine("Сделка " + trade.Number + ": " + side + order.SecCode + " " + quantity + " по " + trade.Price.ToString(inv) + " (заявка " + order.Number + ")");
            }
            else
                Console.WriteLine("Заявка " + order.Number + ": " + side + order.SecCode + " " + quantity + " по " + price.ToString(inv) + ", счет " + order.Account);
            Broadcast(Report(order, 0), true);
            return "0\tЗаявка " + order.Number + " зарегистрирована";
        }

        private static string Value(Dictionary<string, string> f, string name)
        {
            string value;
            return f.TryGetValue(name, out value) ? value : string.Empty;
        }

        private static string Refuse(Trans2Quik.Result result, string message)
        {
            Console.WriteLine("Отказ: " + message);
            return (int)result + "\t" + message;
        }

        // exchange time: Moscow, UTC+3
        private static DateTime Moscow()
        {
            return DateTime.UtcNow.AddHours(3);
        }

        private static string Report(Order o, int mode)
        {
            return string.Join("\t", "O", mode, o.TransId, o.Number, o.ClassCode, o.SecCode, o.Price.ToString(inv), o.Balance,
                (o.Price * o.Quantity).ToString(inv), o.Sell ? 1 : 0, o.Status, o.Quantity, o.Account, o.ClientCode, o.Time.ToString("yyyyMMdd"), o.Time.ToString("HHmmss"));
        }

        private static string Report(Trade t, int mode)
        {
            Order o = t.Order;
            return string.Join("\t", "T", mode, t.Number, o.Number, o.ClassCode, o.SecCode, t.Price.ToString(inv), o.Quantity,
                (t.Price * o.Quantity).ToString(inv), o.Sell ? 1 : 0, o.Account, o.ClientCode, t.Time.ToString("yyyyMMdd"), t.Time.ToString("HHmmss"));
        }

        private void Broadcast(string report, bool order)
        {
            foreach (Link link in links.Where(l => order ? l.Orders : l.Trades))
            {
                try { link.Writer.WriteLine(report); }
                catch (IOException) { }
            }
        }
    }

    // XlTable, the format QUIK pokes tables in: a table block, then runs of cells of one type
    public static class XlTable
    {
        public static byte[] Encode(object[][] rows)
        {
            MemoryStream output = new MemoryStream();
            BinaryWriter w = new BinaryWriter(output);
            w.Write((ushort)0x10); w.Write((ushort)4); w.Write((ushort)rows.Length); w.Write((ushort)rows[0].Length);
            MemoryStream block = new MemoryStream();
            int type = 0, blanks = 0;
            Action flush = () =>
            {
                if (type == 5) { w.Write((ushort)5); w.Write((ushort)2); w.Write((ushort)blanks); }
                else if (type != 0) { w.Write((ushort)type); w.Write((ushort)block.Length); w.Write(block.ToArray()); }
                block.SetLength(0);
                blanks = 0;
            };
            foreach (object cell in rows.SelectMany(r => r))
            {
                string text = cell as string;
                int kind = text == null ? 1 : text == string.Empty ? 5 : 2;
                if (kind != type) flush();
                type = kind;
                if (kind == 1) block.Write(BitConverter.GetBytes((double)cell), 0, 8);
                else if (kind == 5) blanks++;
                else
                {
                    byte[] bytes = Encoding.GetEncoding(1251).GetBytes(text);
                    block.WriteByte((byte)bytes.Length);
                    block.Write(bytes, 0, bytes.Length);
                }
            }
            flush();
            return output.ToArray();
        }
    }
}
