// A stand-in for the server that the client connects to, not the real server. It keeps accounts
// and projects in memory and speaks the client's protocol on 127.0.0.1: one EncapsulationClass at
// a time each way, and after each User or ProjectData it sends, it waits for the client's
// acknowledgement (a chat message with an empty user name) before sending that client more.
// Start: mono Server.exe [PORT] [NAME:PASSWORD ...]
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using RalroTor;

namespace Server
{
    class Connection
    {
        public NetworkStream Stream;
        public string UserName; // null until a valid login
        public Queue<EncapsulationClass> Outgoing = new Queue<EncapsulationClass>();
        public bool AwaitingAcknowledgement;
    }

    static class Program
    {
        static readonly object Lock = new object();
        static readonly Dictionary<string, string> Accounts = new Dictionary<string, string>();
        static readonly ProjectCollection Projects = ProjectCollection.Instance;
        static readonly List<Connection> Connections = new List<Connection>();
        static readonly ObjectToByteArray Serializer = new ObjectToByteArray();

        static void Main(string[] args)
        {
            int port = 8100;
            foreach (string arg in args)
            {
                string[] account = arg.Split(new[] { ':' }, 2);
                if (account.Length == 2)
                    Accounts[account[0]] = account[1];
                else
                    port = int.Parse(arg);
            }

            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("Listening on 127.0.0.1:{0} with {1} account(s)", port, Accounts.Count);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                client.NoDelay = true;
                Connection connection = new Connection { Stream = client.GetStream() };
                lock (Lock)
                    Connections.Add(connection);
                new Thread(() => Serve(connection)) { IsBackground = true }.Start();
            }
        }

        /// <summary>
        /// Reads one envelope at a time from the stream until the client closes it.
        /// </summary>
        static void Serve(Connection connection)
        {
            try
            {
                while (true)
                {
                    EncapsulationClass message = Serializer.DeSerializeObject<EncapsulationClass>(connection.Stream);
                    lock (Lock)
                        Handle(connection, message);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("{0} disconnected ({1})", connection.UserName ?? "A client", e.GetType().Name);
            }
            lock (Lock)
                Connections.Remove(connection);
            connection.Stream.Close();
        }

        static void Handle(Connection connection, EncapsulationClass message)
        {
            if (message.TypeCode == ObjectType.User)
            {
                User login = Serializer.DeSerializeObject<User>(message.SentObject);
                string password;
                bool valid = Accounts.TryGetValue(login.Username, out password) && password == login.Password;
                Console.WriteLine("Login of {0}: {1}", login.Username, valid ? "accepted" : "refused");
                Send(connection, new EncapsulationClass(new User(login.Username, login.Password, valid)));
                if (valid)
                {
                    connection.UserName = login.Username;
                    foreach (ProjectData project in Projects.GetObservableProjects())
                        Send(connection, new EncapsulationClass(project));
                }
                return;
            }

            ChatMessageEncapsulation chatMessage = message.TypeCode == ObjectType.ChatMessageEncapsulation ? Serializer.DeSerializeObject<ChatMessageEncapsulation>(message.SentObject) : null;
            if (chatMessage != null && chatMessage.UserName == "")
            {
                Console.WriteLine("Acknowledgement from {0}", connection.UserName ?? "a client");
                connection.AwaitingAcknowledgement = false;
                Pump(connection);
            }
            else if (connection.UserName == null)
                Console.WriteLine("Ignored {0} from a client that is not logged in", message.TypeCode);
            else if (chatMessage != null)
            {
                Console.WriteLine("Chat {0}: {1}", chatMessage.UserName, chatMessage.ChatMessageContent);
                SendToOthers(connection, message);
            }
            else if (message.TypeCode == ObjectType.ProjectData)
            {
                ProjectData project = Serializer.DeSerializeObject<ProjectData>(message.SentObject);
                Projects.Add(project);
                Console.WriteLine("Project {0} from {1}", project.ProjectName, connection.UserName);
                SendToOthers(connection, message);
            }
            else if (message.TypeCode == ObjectType.CreateUser)
            {
                User newUser = Serializer.DeSerializeObject<User>(message.SentObject);
                string answer = "User " + newUser.Username + " already exists";
                if (!Accounts.ContainsKey(newUser.Username))
                {
                    Accounts.Add(newUser.Username, newUser.Password);
                    answer = "User " + newUser.Username + " created";
                }
                Console.WriteLine("{0} (asked by {1})", answer, connection.UserName);
                ChatMessageEncapsulation reply = new ChatMessageEncapsulation("Server");
                reply.ChatMessageContent = answer;
                Send(connection, new EncapsulationClass(reply));
            }
        }

        static void SendToOthers(Connection sender, EncapsulationClass message)
        {
            foreach (Connection connection in Connections)
                if (connection != sender && connection.UserName != null)
                    Send(connection, message);
        }

        static void Send(Connection connection, EncapsulationClass message)
        {
            connection.Outgoing.Enqueue(message);
            Pump(connection);
        }

        /// <summary>
        /// Sends what is queued, one message at a time, until a User or ProjectData awaits the client's acknowledgement.
        /// </summary>
        static void Pump(Connection connection)
        {
            while (!connection.AwaitingAcknowledgement && connection.Outgoing.Count > 0)
            {
                EncapsulationClass message = connection.Outgoing.Dequeue();
                byte[] bytes = Serializer.SerializeObject(message);
                try
                {
                    connection.Stream.Write(bytes, 0, bytes.Length);
                }
                catch (IOException)
                {
                    return; // its own thread drops the connection
                }
                connection.AwaitingAcknowledgement = message.TypeCode == ObjectType.User || message.TypeCode == ObjectType.ProjectData;
            }
        }
    }
}
