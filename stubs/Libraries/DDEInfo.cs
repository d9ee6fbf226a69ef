// Stand-in for DDEInfo, a DDE server for QUIK's table export built on NDde. It raises StateChanged as
// conversations come and go and DataPoked for each table QUIK pokes, decoded from XlTable. Only the
// members that Scalper's DDE class uses are here.
using System;
using System.Text;
using System.Threading;
using NDde.Server;

namespace DDEInfo
{
    public enum eServerState { Unknown, UnRegistred, StandBy, Connected, Running, UnRegistring }

    public class StateChangedEventArgs : EventArgs
    {
        public eServerState NewState { get; private set; }
        public StateChangedEventArgs(eServerState state) { NewState = state; }
    }

    public class DataPokeddEventArgs : EventArgs
    {
        public string Topic { get; private set; }
        public string Item { get; private set; }
        // rows × columns: numbers as double, strings as string, blank and skipped cells as string.Empty
        public object[][] Cells { get; private set; }

        public DataPokeddEventArgs(string topic, string item, object[][] cells)
        {
            Topic = topic;
            Item = item;
            Cells = cells;
        }
    }

    public delegate void StateChangedEventHandler(object sender, StateChangedEventArgs e);
    public delegate void DataPokedEventHandler(object sender, DataPokeddEventArgs e);

    public class InfoServer : DdeServer
    {
        private int conversations;

        public event StateChangedEventHandler StateChanged;
        public event DataPokedEventHandler DataPoked;

        public InfoServer(string service) : base(service) { }

        public override void Register()
        {
            base.Register();
            SetState(eServerState.StandBy);
        }

        public override void Unregister()
        {
            SetState(eServerState.UnRegistring);
            base.Unregister();
            SetState(eServerState.UnRegistred);
        }

        protected override void OnAfterConnect(DdeConversation conversation)
        {
            Interlocked.Increment(ref conversations);
            SetState(eServerState.Connected);
        }

        protected override void OnDisconnect(DdeConversation conversation)
        {
            // back to waiting when the last conversation has ended
            if (Interlocked.Decrement(ref conversations) == 0 && IsRegistered) SetState(eServerState.StandBy);
        }

        protected override bool OnPoke(DdeConversation conversation, string item, byte[] data, int format)
        {
            if (DataPoked != null) DataPoked(this, new DataPokeddEventArgs(conversation.Topic, item, Decode(data)));
            return true;
        }

        private void SetState(eServerState state)
        {
            if (StateChanged != null) StateChanged(this, new StateChangedEventArgs(state));
        }

        // XlTable: blocks of a 2-byte type and a 2-byte size, then data; the table block comes first
        private static object[][] Decode(byte[] data)
        {
            object[][] cells = new object[0][];
            int columns = 1, cell = 0, p = 0;
            Encoding ansi = Encoding.GetEncoding(1251);
            Func<int> word = () => { p += 2; return BitConverter.ToUInt16(data, p - 2); };
            Action<object> put = value => { cells[cell / columns][cell % columns] = value; cell++; };
            while (p + 4 <= data.Length)
            {
                int type = word();
                int end = word() + p;
                switch (type)
                {
                    case 0x10:
                        cells = new object[word()][];
                        columns = word();
                        for (int r = 0; r < cells.Length; r++) cells[r] = new object[columns];
                        break;
                    case 0x01:
                        for (; p < end; p += 8) put(BitConverter.ToDouble(data, p));
                        break;
                    case 0x02:
                        while (p < end)
                        {
                            int length = data[p];
                            put(ansi.GetString(data, p + 1, length));
                            p += length + 1;
                        }
                        break;
                    case 0x03:
                    case 0x06:
                        while (p < end) put((double)(short)word());
                        break;
                    case 0x04:
                        while (p < end) { word(); put(string.Empty); }
                        break;
                    case 0x05:
                    case 0x07:
                        for (int n = word(); n > 0; n--) put(string.Empty);
                        break;
                }
                p = end;
            }
            return cells;
        }
    }
}
