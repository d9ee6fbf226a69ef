// Stand-in for Trans2QuikAPI, the binding of QUIK's TRANS2QUIK.dll, a Windows library of the QUIK
// terminal. It talks over loopback TCP to the QUIK terminal stand-in (stubs/QuikTerminal), whose port
// is in a small file in the temp folder: one lasting link carries the state of the terminal's server link
// and order and trade reports, which run the callbacks on its reader thread, and each transaction goes
// over a connection of its own and returns the terminal's answer. Only the members that Scalper's Quik
// class calls are here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace Trans2QuikAPI
{
    public static class Trans2Quik
    {
        public enum Result
        {
            SUCCESS = 0, FAILED = 1, QUIK_TERMINAL_NOT_FOUND = 2, DLL_VERSION_NOT_SUPPORTED = 3,
            ALREADY_CONNECTED_TO_QUIK = 4, WRONG_SYNTAX = 5, QUIK_NOT_CONNECTED = 6, DLL_NOT_CONNECTED = 7,
            QUIK_CONNECTED = 8, QUIK_DISCONNECTED = 9, DLL_CONNECTED = 10, DLL_DISCONNECTED = 11
        }

        public delegate void ConnectionStatusCallback(Result connectionEvent, int extendedErrorCode, string infoMessage);
        public delegate void OrderStatusCallback(int mode, int transId, double number, string classCode, string secCode, double price, int balance, double value, int isSell, int status, int orderDescriptor);
        public delegate void TradeStatusCallback(int mode, double number, double orderNumber, string classCode, string secCode, double price, int quantity, double value, int isSell, int tradeDescriptor);

        // where the terminal stand-in keeps its port
        public static readonly string PortFile = Path.Combine(Path.GetTempPath(), "quik-terminal.port");

        private class Descriptor { public int Quantity, Date, Time; public IntPtr Account, ClientCode; }

        private static readonly object sync = new object();
        private static TcpClient link;
        private static StreamWriter linkWriter;
        private static int port;
        private static bool server;
        private static ConnectionStatusCallback statusCallback;
        private static OrderStatusCallback orderCallback;
        private static TradeStatusCallback tradeCallback;
        private static string orderClass = string.Empty, orderSec = string.Empty, tradeClass = string.Empty, tradeSec = string.Empty;
        private static readonly Dictionary<int, Descriptor> descriptors = new Dictionary<int, Descriptor>();
        private static int lastDescriptor;

        public static Result SET_CONNECTION_STATUS_CALLBACK(ConnectionStatusCallback callback, out int errorCode, StringBuilder errorMessage, int errorMessageSize)
        {
            errorCode = 0;
            statusCallback = callback;
            return Result.SUCCESS;
        }

        /// <summary>
        /// The quikPath argument is ignored in this stub: it connects to the loopback port read
        /// from PortFile, whereas the DLL uses the path to find the QUIK terminal's folder.
        /// </summary>
        public static Result CONNECT(string quikPath, out int errorCode, StringBuilder errorMessage, int errorMessageSize)
        {
            // In this stub errorCode is always 0, even when the call fails, whereas the DLL can
            // fill it with an extended error code.
            errorCode = 0;
            lock (sync)
            {
                if (link != null) return Result.ALREADY_CONNECTED_TO_QUIK;
                TcpClient c = new TcpClient();
                StreamReader reader;
                try
                {
                    port = int.Parse(File.ReadAllText(PortFile));
                    c.Connect(IPAddress.Loopback, port);
                    linkWriter = new StreamWriter(c.GetStream(), new UTF8Encoding(false)) { AutoFlush = true };
                    linkWriter.WriteLine("LINK");
                    // the terminal answers with the state of its server link
                    reader = new StreamReader(c.GetStream(), Encoding.UTF8);
                    server = reader.ReadLine() == "S\t" + (int)Result.QUIK_CONNECTED;
                }
                catch (Exception e)
                {
                    c.Close();
                    return Say(Result.QUIK_TERMINAL_NOT_FOUND, "Терминал QUIK не найден: " + e.Message, errorMessage, errorMessageSize);
                }
                link = c;
                new Thread(() => Read(c, reader)) { IsBackground = true }.Start();
                return Result.SUCCESS;
            }
        }

        public static Result IS_QUIK_CONNECTED(out int errorCode, StringBuilder errorMessage, int errorMessageSize)
        {
            errorCode = 0;
            if (link == null) return Say(Result.DLL_NOT_CONNECTED, "Нет связи с терминалом QUIK", errorMessage, errorMessageSize);
            return server ? Result.QUIK_CONNECTED : Say(Result.QUIK_NOT_CONNECTED, "Нет подключения к серверу", errorMessage, errorMessageSize);
        }

        public static Result DISCONNECT(out int errorCode, StringBuilder errorMessage, int errorMessageSize)
        {
            errorCode = 0;
            lock (sync)
            {
                if (link == null) return Say(Result.DLL_NOT_CONNECTED, "Нет связи с терминалом QUIK", errorMessage, errorMessageSize);
                link.Close();
                link = null;
                return Result.SUCCESS;
            }
        }

        /// <summary>
        /// The DLL's asynchronous send returns at once and delivers the terminal's reply later
        /// through a transaction-reply callback. This stub instead waits on its own connection for
        /// the terminal's answer and returns that result and message from the call itself.
        /// </summary>
        public static Result SEND_ASYNC_TRANSACTION(string transaction, out int errorCode, StringBuilder errorMessage, int errorMessageSize)
        {
            errorCode = 0;
            if (link == null) return Say(Result.DLL_NOT_CONNECTED, "Нет связи с терминалом QUIK", errorMessage, errorMessageSize);
            string[] answer;
            try
            {
                using (TcpClient c = new TcpClient())
                {
                    c.Connect(IPAddress.Loopback, port);
                    StreamWriter writer = new StreamWriter(c.GetStream(), new UTF8Encoding(false)) { AutoFlush = true };
                    writer.WriteLine("TRANS\t" + transaction);
                    answer = new StreamReader(c.GetStream(), Encoding.UTF8).ReadLine().Split(new[] { '\t' }, 2);
                }
            }
            catch (Exception e)
            {
                return Say(Result.QUIK_NOT_CONNECTED, "Терминал не ответил: " + e.Message, errorMessage, errorMessageSize);
            }
            return Say((Result)int.Parse(answer[0]), answer[1], errorMessage, errorMessageSize);
        }

        // empty codes take every class or instrument
        public static Result SUBSCRIBE_ORDERS(string classCode, string secCodes)
        {
            // This stub compares secCodes as one whole code, so a list of several instruments
            // joined by "|", which the DLL accepts, matches nothing here.
            orderClass = classCode;
            orderSec = secCodes;
            return Result.SUCCESS;
        }

        public static Result START_ORDERS(OrderStatusCallback callback)
        {
            orderCallback = callback;
            return Send("ORDERS");
        }

        public static Result SUBSCRIBE_TRADES(string classCode, string secCodes)
        {
            tradeClass = classCode;
            tradeSec = secCodes;
            return Result.SUCCESS;
        }

        public static Result START_TRADES(TradeStatusCallback callback)
        {
            tradeCallback = callback;
            return Send("TRADES");
        }

        // descriptors are good only while the callback that got them runs
        public static int ORDER_QTY(int descriptor) { return descriptors[descriptor].Quantity; }
        public static IntPtr ORDER_ACCOUNT(int descriptor) { return descriptors[descriptor].Account; }
        public static IntPtr ORDER_CLIENT_CODE(int descriptor) { return descriptors[descriptor].ClientCode; }
        public static int ORDER_DATE(int descriptor) { return descriptors[descriptor].Date; }
        public static int ORDER_TIME(int descriptor) { return descriptors[descriptor].Time; }
        public static IntPtr TRADE_ACCOUNT(int descriptor) { return descriptors[descriptor].Account; }
        public static IntPtr TRADE_CLIENT_CODE(int descriptor) { return descriptors[descriptor].ClientCode; }
        public static int TRADE_DATE(int descriptor) { return descriptors[descriptor].Date; }
        public static int TRADE_TIME(int descriptor) { return descriptors[descriptor].Time; }

        private static Result Say(Result result, string message, StringBuilder errorMessage, int errorMessageSize)
        {
            errorMessage.Clear().Append(message.Length < errorMessageSize ? message : message.Substring(0, errorMessageSize - 1));
            return result;
        }

        private static Result Send(string line)
        {
            lock (sync)
            {
                if (link == null) return Result.DLL_NOT_CONNECTED;
                linkWriter.WriteLine(line);
                return Result.SUCCESS;
            }
        }

        private static void Status(Result status)
        {
            if (statusCallback != null) statusCallback(status, 0, string.Empty);
        }

        private static bool Wanted(string filter, string code)
        {
            return filter == string.Empty || filter == code;
        }

        private static void Read(TcpClient c, StreamReader reader)
        {
            Status(Result.DLL_CONNECTED);
            if (server) Status(Result.QUIK_CONNECTED);
            try
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    string[] f = line.Split('\t');
                    if (f[0] != "S") Report(f);
                    else
                    {
                        server = Int(f[1]) == (int)Result.QUIK_CONNECTED;
                        Status((Result)Int(f[1]));
                    }
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            lock (sync)
            {
                // DISCONNECT ends the link without reports
                if (link != c) return;
                link = null;
                c.Close();
            }
            Status(Result.QUIK_DISCONNECTED);
            Status(Result.DLL_DISCONNECTED);
        }

        // S result (QUIK_CONNECTED or QUIK_DISCONNECTED)
        // O mode transId number class sec price balance value isSell status quantity account client date time
        // T mode number orderNumber class sec price quantity value isSell account client date time
        private static void Report(string[] f)
        {
            bool order = f[0] == "O";
            int n = order ? 12 : 10;
            if (order ? orderCallback == null || !Wanted(orderClass, f[4]) || !Wanted(orderSec, f[5])
                      : tradeCallback == null || !Wanted(tradeClass, f[4]) || !Wanted(tradeSec, f[5])) return;
            Descriptor d = new Descriptor
            {
                Quantity = Int(order ? f[11] : f[7]),
                Account = Marshal.StringToHGlobalAnsi(f[n]),
                ClientCode = Marshal.StringToHGlobalAnsi(f[n + 1]),
                Date = Int(f[n + 2]),
                Time = Int(f[n + 3])
            };
            int id = ++lastDescriptor;
            descriptors[id] = d;
            try
            {
                if (order)
                    orderCallback(Int(f[1]), Int(f[2]), Num(f[3]), f[4], f[5], Num(f[6]), Int(f[7]), Num(f[8]), Int(f[9]), Int(f[10]), id);
                else
                    tradeCallback(Int(f[1]), Num(f[2]), Num(f[3]), f[4], f[5], Num(f[6]), Int(f[7]), Num(f[8]), Int(f[9]), id);
            }
            finally
            {
                descriptors.Remove(id);
                Marshal.FreeHGlobal(d.Account);
                Marshal.FreeHGlobal(d.ClientCode);
            }
        }

        private static int Int(string s) { return int.Parse(s, CultureInfo.InvariantCulture); }
        private static double Num(string s) { return double.Parse(s, CultureInfo.InvariantCulture); }
    }
}
