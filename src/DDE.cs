using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading;

using NDde.Server;
using DDEInfo;

using System.Runtime.InteropServices;
using System.IO;
using System.Diagnostics;

namespace Scalper
{
    /// <summary>Статический класс для работы с DDE сервером</summary>
    public static class DDE
    {
        // DDE сервер для экспорта котировок ("Info")
        private static InfoServer m_infoServer;

        // positions of the header columns, kept per topic for the blocks of a table after its first
        private static Dictionary<string, Dictionary<string, int>> Headers = new Dictionary<string, Dictionary<string, int>>();

        // таймер для вызова Quik каждую секунду в случае его неактивности
        private static Timer auto_export;

        public static string ServerStatus
        {
            get
            {
                // возвращаем статус сервера на русском языке

                return GetServerStatus();
            }
        }

        // текущее состояние сервера

        public static eServerState ServerState { get; private set; }

        // для информация о наличии ошибки в получаемых данных

        public static bool TableError { get; private set; }

        // меняем в соответствии с изменением статуса

        public static event EventHandler<EventArgs> ServerStatusChanged;

        // меняем при изменении цен котировок

        public static event EventHandler<EventArgs> ServerDataChanged;

        // вызыается при обнаружении ошибки в обработке таблицы

        public static event EventHandler<EventArgs> ServerTableError = null;

        // для Quik
        [DllImport("User32.Dll", EntryPoint = "PostMessageA", SetLastError = true)]
        static private extern bool PostMessage(IntPtr hWnd, uint msg, int wParam, int lParam);
        
        static DDE()
        {
            // регистрируем DDE сервер

            m_infoServer = new InfoServer(Properties.Settings.Default.DDE_Name);
            // The timer is created stopped; StartAutoExportTimer arms it.
            auto_export = new Timer(new TimerCallback(TryConnect));

            if (!m_infoServer.IsRegistered)
            {
                m_infoServer.Register();
            }

            m_infoServer.DataPoked += new DataPokedEventHandler(m_infoServer_DataPoked); // приемка данных
            m_infoServer.StateChanged += new StateChangedEventHandler(m_infoServer_StateChanged); // в случае изменения состояния

            // Export requests begin as soon as the class is first touched, before any data has
            // arrived.
            StartAutoExportTimer();

            TableError = false;
        }

        public static void Unregister()
        {
            // производит отмену регистрации DDE сервера

            if (m_infoServer.IsRegistered)
            {
                m_infoServer.Unregister();
            }
        }

        // возвращает текстовое представление состояния сервера

        private static string GetServerStatus()
        {
            string strStatus = string.Empty;

            switch (ServerState)
            {
                case eServerState.Running:
                    {
                        strStatus = "Прием";
                        break;
                    }

                case eServerState.StandBy:
                    {
                        strStatus = "Ожидание";
                        break;
                    }

                // Unregistering is reported as waiting, the same as standby.
                case eServerState.UnRegistring:
                    {
                        strStatus = "Ожидание";
                        break;
                    }

                case eServerState.UnRegistred:
                    {
                        strStatus = "Отключен";
                        break;
                    }

                case eServerState.Unknown:
                    {
                        strStatus = "Неизвестно";
                        break;
                    }
            }

            return strStatus;
        }

        // вызывается при изменении состояния сервера

        private static void m_infoServer_StateChanged(object sender, StateChangedEventArgs e)
        {
            TableError = false; // сброс флага ошибки
            ServerState = e.NewState;

            // There is no null check here, so this throws when nothing is subscribed; the same
            // holds for ServerDataChanged below.
            ServerStatusChanged(null, EventArgs.Empty); // уведомляем об этом подписчиков

            // очищаем список котировок
            if (e.NewState == eServerState.StandBy)
            {
                SecuritiesHelper.Clear();
            }

            // Any state other than Running restarts the one-second retry, so export is requested
            // again after a disconnect.
            if (e.NewState != eServerState.Running)
                StartAutoExportTimer();
        }

        // вызывается в случае передачи данных из Quik

        private static void m_infoServer_DataPoked(object sender, DataPokeddEventArgs e)
        {
            int i = -1;
            int rows = 0;
            int headers = -1;
            int cols = 0;

            int j = 0; 
            Dictionary<string, int> headers_location = new Dictionary<string, int>();

            string class_code = string.Empty;
            string sec_code = string.Empty;

            rows = e.Cells.Length;

            // The first run of digits in the item name gives the starting row; with no digits
            // TryParse leaves j at 0 and the table is skipped.
            Match mrow = Regex.Match(e.Item, @"(\d+)");
            int.TryParse(mrow.Value, out j);

            // A poke whose item starts at row 1 holds the header, whose positions are kept for the
            // topic. A larger table comes in further blocks that start at later rows and have no
            // header; they are read with the kept positions, and skipped while there are none.
            if (j == 1 || (j > 1 && Headers.TryGetValue(e.Topic, out headers_location)))
            {
                // первый вызов этой функции - получаем местоположение header

                cols = e.Cells[0].Length;

                headers = 0;

                while (j == 1 && headers < cols)
                {
                    switch (e.Cells[0][headers].ToString())
                    {
                        case "SELL_VOLUME":
                            // If a header appears twice, the first column with that name wins.
                            if (!headers_location.ContainsKey("SELL_VOLUME"))
                                headers_location.Add("SELL_VOLUME", headers);

                            break;

                        case "PRICE":
                            if (!headers_location.ContainsKey("PRICE"))
                                headers_location.Add("PRICE", headers);

                            break;

                        case "BUY_VOLUME":
                            if (!headers_location.ContainsKey("BUY_VOLUME"))
                                headers_location.Add("BUY_VOLUME", headers);

                            break;

                        case "OWN_BUY_VOLUME":
                            if (!headers_location.ContainsKey("OWN_BUY_VOLUME"))
                                headers_location.Add("OWN_BUY_VOLUME", headers);

                            break;

                        case "OWN_SELL_VOLUME":
                            if (!headers_location.ContainsKey("OWN_SELL_VOLUME"))
                                headers_location.Add("OWN_SELL_VOLUME", headers);

                            break;
                    }

                    headers++;
                }

                // All five columns must be present, otherwise the table is flagged as faulty and
                // no data-changed event follows.
                if (headers_location.ContainsKey("SELL_VOLUME") && headers_location.ContainsKey("PRICE")
                    && headers_location.ContainsKey("BUY_VOLUME") && headers_location.ContainsKey("OWN_BUY_VOLUME")
                    && headers_location.ContainsKey("OWN_SELL_VOLUME"))
                {
                    Headers[e.Topic] = headers_location;

                    // выделяем код класса и инструмента

                    Match minfo = Regex.Match(e.Topic, @"\[(.+)\](.+)");

                    class_code = minfo.Groups[1].Value;

                    sec_code = minfo.Groups[2].Value;

                    // данные сверху; a later block has no header, and its first row is row j

                    i = 1;
                    if (j > 1) { i = 0; j -= 1; }

                    while (i < rows)
                    {
                        decimal BUY_VOLUME = toDecimal(e.Cells[i][headers_location["BUY_VOLUME"]].ToString());
                        decimal SELL_VOLUME = toDecimal(e.Cells[i][headers_location["SELL_VOLUME"]].ToString());
                        decimal PRICE = toDecimal(e.Cells[i][headers_location["PRICE"]].ToString());
                        decimal OWN_BUY_VOLUME = toDecimal(e.Cells[i][headers_location["OWN_BUY_VOLUME"]].ToString());
                        decimal OWN_SELL_VOLUME = toDecimal(e.Cells[i][headers_location["OWN_SELL_VOLUME"]].ToString());

                        // The Securities dictionary is keyed by the instrument code. Row numbers
                        // start at zero with the row under the header.
                        SecuritiesHelper.Add(sec_code, class_code, j - 1, new quotes_row() { BUY_VOLUME = BUY_VOLUME, SELL_VOLUME = SELL_VOLUME, PRICE = PRICE, OWN_BUY_VOLUME = OWN_BUY_VOLUME, OWN_SELL_VOLUME = OWN_SELL_VOLUME });

                        j += 1;
                        i++;
                    }
                }
                else
                {
                    TableError = true;

                    if (ServerTableError != null) ServerTableError(null, EventArgs.Empty);
                    return;
                }
            }

            ServerDataChanged(null, EventArgs.Empty);
        }

        #region методы преобразования

        // преобразует строку в вещественное число

        private static float toFloat(string str)
        {
            // Empty or unparsable text gives 0.
            if (str == string.Empty) return 0;

            float result = 0;
            float.TryParse(str, out result);
            return result;
        }

        // преобразует строку в целое число

        private static int toInt(string str)
        {
            if (str == string.Empty) return 0;

            int result = 0;
            int.TryParse(str, out result);
            return result;
        }

        // преобразует строку в десятичное число

        private static decimal toDecimal(string str)
        {
            if (str == string.Empty) return 0;

            decimal result = 0;
            decimal.TryParse(str, out result);
            return result;
        }

        #endregion
        public static void Quik_dde_start()
        {
            // QuikPath is concatenated as-is, so it must end with a path separator.
            string info = Properties.Settings.Default.QuikPath + "info.exe";

            if (!File.Exists(info))
            {
                return;
            }

            uint WM_COMMAND = 0x111;
    
            Process[] procs = Process.GetProcessesByName("info");

            foreach (Process proc in procs)
            {
                if (proc != null && proc.MainModule != null && proc.MainModule.FileName != null)
                {

                    // Paths are compared without case, since Windows file names are
                    // case-insensitive.
                    if (proc.MainModule.FileName.ToLower() == info.ToLower())
                    {
                        IntPtr h = proc.MainWindowHandle;
                        // WM_COMMAND (0x111) is posted to the main window of the matching process;
                        // only the first match receives it.
                        PostMessage(h, WM_COMMAND, 319, 0);
                        return;
                    }
                }
            }
        }

        public static void Quik_dde_stop()
        {
            // выключаем Timer, при этом прекращается автоматическое подключение

            auto_export.Change(Timeout.Infinite, Timeout.Infinite);

            string info = Properties.Settings.Default.QuikPath + "info.exe";

            if (!File.Exists(info))
            {
                return;
            }

            uint WM_COMMAND = 0x111;

            Process[] procs = Process.GetProcessesByName("info");
            foreach (Process proc in procs)
            {
                if (proc.MainModule.FileName.ToLower() == info.ToLower())
                {
                    IntPtr h = proc.MainWindowHandle;
                    PostMessage(h, WM_COMMAND, 348, 1);
                    return;
                }
            }
        }

        // метод вызывается таймером и предоставляет алгоритм авто экспорта Quik

        private static void TryConnect(object state)
        {
            // попытка подключения каждую секунду

            if (ServerState != eServerState.Running && Properties.Settings.Default.DDE_AutoExport)
            {
                Quik_dde_start();
            }
            else
            {
                auto_export.Change(Timeout.Infinite, Timeout.Infinite);
            }
        }

        // запускает таймер, если возникнет необходимость

        public static void StartAutoExportTimer()
        {
            // активируем таймер

            auto_export.Change(0, 1000);
        }
    }
}
