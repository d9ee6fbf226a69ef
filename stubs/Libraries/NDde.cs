// Stand-in for NDde, the .NET wrapper of Windows DDE (DDEML), which does not exist under Mono.
// The DDE transport runs over loopback TCP: a registered server writes its port into a small file in
// the temp folder named after the service, and a client finds it there. Only the members that
// Scalper, the DDEInfo stand-in and the QUIK terminal stand-in call are here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using NDde.Server;

namespace NDde.Server
{
    public class DdeConversation
    {
        public string Topic { get; private set; }

        internal DdeConversation(string topic)
        {
            Topic = topic;
        }

        // the file that holds the port of a registered service
        internal static string PortFile(string service)
        {
            return Path.Combine(Path.GetTempPath(), "ndde-" + service + ".port");
        }
    }

    public abstract class DdeServer
    {
        private readonly string service;
        private TcpListener listener;
        private readonly List<TcpClient> clients = new List<TcpClient>();
        // DDE calls a server back on one thread, so the steps of all conversations run one at a time
        private readonly object steps = new object();

        protected DdeServer(string service)
        {
            this.service = service;
        }

        public bool IsRegistered { get { return listener != null; } }

        public virtual void Register()
        {
            listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            File.WriteAllText(DdeConversation.PortFile(service), ((IPEndPoint)listener.LocalEndpoint).Port.ToString());
            new Thread(Accept) { IsBackground = true }.Start(listener);
        }

        public virtual void Unregister()
        {
            TcpListener l = listener;
            listener = null;
            l.Stop();
            File.Delete(DdeConversation.PortFile(service));
            lock (clients)
            {
                foreach (TcpClient c in clients) c.Close();
            }
        }

        // a conversation on a topic has begun
        protected virtual void OnAfterConnect(DdeConversation conversation) { }

        // a client pokes data into an item; true when the data was taken
        protected virtual bool OnPoke(DdeConversation conversation, string item, byte[] data, int format) { return false; }

        // the conversation has ended
        protected virtual void OnDisconnect(DdeConversation conversation) { }

        private void Accept(object state)
        {
            TcpListener l = (TcpListener)state;
            try
            {
                while (true)
                {
                    TcpClient c = l.AcceptTcpClient();
                    lock (clients) clients.Add(c);
                    new Thread(Converse) { IsBackground = true }.Start(c);
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        private void Converse(object state)
        {
            TcpClient c = (TcpClient)state;
            BinaryReader reader = new BinaryReader(c.GetStream(), Encoding.UTF8);
            BinaryWriter writer = new BinaryWriter(c.GetStream(), Encoding.UTF8);
            DdeConversation conversation = null;
            try
            {
                conversation = new DdeConversation(reader.ReadString());
                lock (steps) OnAfterConnect(conversation);
                writer.Write(true);
                while (true)
                {
                    string item = reader.ReadString();
                    int format = reader.ReadInt32();
                    byte[] data = reader.ReadBytes(reader.ReadInt32());
                    bool taken;
                    try
                    {
                        lock (steps) taken = OnPoke(conversation, item, data, format);
                    }
                    catch (Exception e)
                    {
                        // as a DDE server answers a poke it could not take, instead of ending the process
                        Console.Error.WriteLine(e);
                        taken = false;
                    }
                    writer.Write(taken);
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            lock (clients) clients.Remove(c);
            c.Close();
            if (conversation != null) lock (steps) OnDisconnect(conversation);
        }
    }
}

namespace NDde.Client
{
    public class DdeClient
    {
        private readonly string service, topic;
        private TcpClient client;
        private BinaryReader reader;
        private BinaryWriter writer;

        public DdeClient(string service, string topic)
        {
            this.service = service;
            this.topic = topic;
        }

        // throws when no server has registered the service
        public void Connect()
        {
            int port = int.Parse(File.ReadAllText(DdeConversation.PortFile(service)));
            client = new TcpClient();
            client.Connect(IPAddress.Loopback, port);
            reader = new BinaryReader(client.GetStream(), Encoding.UTF8);
            writer = new BinaryWriter(client.GetStream(), Encoding.UTF8);
            writer.Write(topic);
            reader.ReadBoolean();
        }

        // throws when the server did not take the data within the timeout (milliseconds)
        public void Poke(string item, byte[] data, int format, int timeout)
        {
            client.ReceiveTimeout = timeout;
            writer.Write(item);
            writer.Write(format);
            writer.Write(data.Length);
            writer.Write(data);
            if (!reader.ReadBoolean()) throw new IOException("DDE: the server did not take " + item);
        }

        public void Disconnect()
        {
            client.Close();
        }
    }
}
