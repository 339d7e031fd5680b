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
            // It starts as null so the catch only closes a client that was actually constructed.
            TcpClient tcpClient = null;
            try
            {
                tcpClient = new TcpClient();
                tcpClient.Connect(ip, port);
                stream = tcpClient.GetStream();
                return true;
            }
            catch (Exception E)
            {
                if (tcpClient != null)
                    tcpClient.Close();
                // Connection errors appear in the chat window instead of being thrown to the
                // caller.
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
            // Clearing the field makes ClientRecv leave its loop at its next null check.
            stream = null;
        }

        /// <summary>
        /// Listen for data received from the server.
        /// </summary>
        /// <remarks>
        /// If the stream fails or ends, as it does when the server closes the connection, then the stream is closed and connected is set to false.
        /// The loop also ends once Disconnect has taken the stream away.
        /// </remarks>
        public void ClientRecv()
        {
            bool connected = true;
            while (connected)
            {
                if (stream != null)
                {
                    stream.Flush();
                    try
                    {
                        // Read one whole encapsulation from the stream, however TCP split it or joined it to the next one.
                        EncapsulationClass encapsulation = serializer.DeSerializeObject<EncapsulationClass>(stream);

                        try
                        {
                            // A bad payload inside a valid envelope only produces a message and
                            // keeps the connection open.
                            DistributedData(encapsulation);
                        }
                        catch (SerializationException)
                        {
                            EDS.ChatMessage = "There were an error reading from the network stream. If you are missing a project please try and reconnect!";
                        }
                    }
                    catch (Exception E) when (E is IOException || E is SerializationException)
                    {
                        // A broken envelope or a stream failure ends the loop for good. Other
                        // exception types escape the receive thread.
                        EDS.ChatMessage = "There were an error reading from network stream";
                        connected = false;
                        // Disconnect on another thread may have cleared the field since the check
                        // above.
                        if (stream != null)
                            stream.Close();
                    }

                }
                else
                    connected = false;
            }
        }

        /// <summary>
        /// Serializes the network class into a byte array, and writes it to the stream
        /// </summary>
        public void clientSend(object sender, EventDrivenShare.EncapsulationArgs e)
        {
            // Serialize the object, send it to the server
            byte[] bytes = serializer.SerializeObject(e.Encapsulation);
            // The stream fails, or is already closed by ClientRecv, once the server has closed the connection.
            try
            {
                stream.Write(bytes, 0, bytes.Length);
            }
            catch (Exception E) when (E is IOException || E is ObjectDisposedException)
            {
                EDS.ChatMessage = "There were an error writing to the network stream";
            }
        }

        /// <summary>
        /// Distributes data received to relevant areas
        /// </summary>
        private void DistributedData(EncapsulationClass encapsulation)
        {
            // An empty chat message serves as the acknowledgement. Chat messages with an empty
            // user name are never displayed (see below).
            byte[] reply = serializer.SerializeObject(new EncapsulationClass(new ChatMessageEncapsulation("")));

            // Deserialize accordingly, send reply.
            stream.Flush();

            // Unknown type codes do nothing and send no reply.
            switch (encapsulation.TypeCode)
            {
                // Deserialize to the respective type, send a reply
                case ObjectType.ProjectData:
                    ProjectData project = serializer.DeSerializeObject<ProjectData>(encapsulation.SentObject);
                    // The acknowledgement goes out before the Project handlers run, so a slow GUI
                    // update does not delay the server.
                    stream.Write(reply, 0, reply.Length);
                    EDS.Project = project;
                    break;

                case ObjectType.ChatMessageEncapsulation:
                    ChatMessageEncapsulation chatmessage = serializer.DeSerializeObject<ChatMessageEncapsulation>(encapsulation.SentObject);
                    // An empty user name marks an acknowledgement, which is dropped silently.
                    if (!chatmessage.UserName.Equals(""))
                        EDS.ChatMessage = chatmessage.UserName + ": " + chatmessage.ChatMessageContent;

                    break;

                case ObjectType.User:
                    User user = serializer.DeSerializeObject<User>(encapsulation.SentObject);         
                    // The user goes straight to the window through the dispatcher, not through
                    // EventDrivenShare.
                    GUI.Dispatcher.BeginInvoke(MainWindow.DelegateConnectStatus, user);
                    stream.Write(reply, 0, reply.Length);                    
                    break;

            }
        }
    }
}
