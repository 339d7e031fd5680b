using System.Net.Sockets;
using System.Net;
using System;
using System.IO;
using System.Runtime.Serialization;
using RalroTor;

namespace Client
{
    /// <summary>
    /// The network class responsible for receiving and sending data over the network
    /// It holds a thread responsible for receiving data from the server so the application is still responsive.
    /// </summary>
    class Network
    {
        private NetworkStream stream;
        private EventDrivenShare EDS;
        private MainWindow GUI;
        private byte[] bytes;
        private ObjectToByteArray serializer = new ObjectToByteArray();

        /// <summary>
        /// Create a new client
        /// </summary>
        /// <param name="EDSIn">
        /// The event driven share to use
        /// </param>
        /// <param name="GuiIn">
        /// The gui to use
        /// </param>
        public Network(EventDrivenShare EDSIn, MainWindow GuiIn)
        {
            EDS = EDSIn;
            GUI = GuiIn;
        }

        /// <summary>
        /// Try to connect to the server with a given ip.
        /// </summary>
        /// <remarks>
        /// If the connection fails the error message is passed on as a chat message.
        /// </remarks>
        /// <returns>
        /// Returns if ip and port is valid or not.
        /// </returns>
        public bool TryConnect(IPAddress ip, int port, User user)
        {
            try
            {
                TcpClient tcpClient = new TcpClient();
                tcpClient.Connect(ip, port);
                stream = tcpClient.GetStream();
                return true;
            }
            catch (Exception E)
            {
                EDS.ChatMessage = E.Message;
                return false;
            }
        }

        /// <summary>
        /// Disconnects the client from the server.
        /// </summary>
        /// <remarks>
        /// The stream is closed as well as the server will still be listening on the port.
        /// </remarks>
        public void Disconnect()
        {
            if (stream != null)
                stream.Close();
            stream = null;
        }

        /// <summary>
        /// Listen for data received from the server.
        /// </summary>
        /// <remarks>
        /// If an IOException is thrown then the stream is closed and connected is set to false.
        /// </remarks>
        public void ClientRecv()
        {
            bool connected = true;
            while (connected)
            {
                bytes = new byte[4096];
                stream.Flush();
                if (stream != null)
                {
                    try
                    {
                        int read = 0;
                        // Read openTCP packets into bytearray.
                        // bytes is readonly if the Encapsulation is too big to fit.
                        if (!bytes.IsReadOnly)
                            read = stream.Read(bytes, 0, bytes.Length);

                        try
                        {
                            if (read != 0)
                                DistributedData(bytes);
                            else
                                EDS.ChatMessage = "You received unexpected data";
                        }
                        catch (SerializationException)
                        {
                            EDS.ChatMessage = "There were an error reading from the network stream. If you are missing a project please try and reconnect!";
                        }
                    }
                    catch (IOException)
                    {
                        EDS.ChatMessage = "There were an error reading from network stream";
                        connected = false;
                        if (stream != null)
                            stream.Close();
                    }

                }
            }
        }

        /// <summary>
        /// Serializes the network class into a byte array, and writes it to the stream
        /// </summary>
        public void clientSend(object sender, EventDrivenShare.EncapsulationArgs e)
        {
            // Serialize the object, send it to the server
            byte[] bytes = serializer.SerializeObject(e.Encapsulation);
            stream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// Distributes data received to relevant areas
        /// </summary>
        private void DistributedData(byte[] byteArray)
        {
            EncapsulationClass encapsulation;
            byte[] reply = serializer.SerializeObject(new EncapsulationClass(new ChatMessageEncapsulation("")));

            // Convert and opens encapsulated message
            try
            {
                encapsulation = serializer.DeSerializeObject<EncapsulationClass>(byteArray);
            }
            catch (SerializationException)
            {
                throw;
            }

            // Deserialize accordingly, send reply.
            stream.Flush();

            switch (encapsulation.TypeCode)
            {
                // Deserialize to the respective type, send a reply
                case ObjectType.ProjectData:
                    ProjectData project = serializer.DeSerializeObject<ProjectData>(encapsulation.SentObject);
                    stream.Write(reply, 0, reply.Length);
                    EDS.Project = project;
                    break;

                case ObjectType.ChatMessageEncapsulation:
                    ChatMessageEncapsulation chatmessage = serializer.DeSerializeObject<ChatMessageEncapsulation>(encapsulation.SentObject);
                    if (!chatmessage.UserName.Equals(""))
                        EDS.ChatMessage = chatmessage.UserName + ": " + chatmessage.ChatMessageContent;

                    break;

                case ObjectType.User:
                    User user = serializer.DeSerializeObject<User>(encapsulation.SentObject);         
                    GUI.Dispatcher.BeginInvoke(MainWindow.DelegateConnectStatus, user);
                    stream.Write(reply, 0, reply.Length);                    
                    break;

            }
        }
    }
}
