using System;

namespace Client
{
    /// <summary>
    /// The EventDrivenShare class is used to pass data between the network and GUI classes.
    /// </summary>
    public class EventDrivenShare
    {
        private RalroTor.EncapsulationClass _encapsulation;
        private string _chatMessage;
        private RalroTor.ProjectData _project;

        /// <summary>
        /// Gets or sets the encapsulation class property.
        /// </summary>
        public RalroTor.EncapsulationClass Encapsulation
        {
            get { return _encapsulation; }
            // Every assignment raises DataToSendChange, even if the value is unchanged, so each
            // set sends the encapsulation again.
            set { _encapsulation = value; DataToSendChanged(new EncapsulationArgs(value)); }
        }

        /// <summary>
        /// Gets or sets the chatmessage property.
        /// </summary>
        public string ChatMessage
        {
            get { return _chatMessage; }
            // The event is raised on the setter's thread. Network sets this from its receive
            // thread, so handlers must marshal to the UI themselves.
            set { _chatMessage = value; ChatMessageChanged(new ChatMessageArgs(value)); }
        }

        /// <summary>
        /// Gets or sets the project property.
        /// </summary>
        public RalroTor.ProjectData Project
        {
            get { return _project; }
            // The event is raised synchronously on the setter's thread, the network receive thread
            // when a project arrives.
            set { _project = value; ProjectChanged(new ProjectArgs(value)); }
        }

        /// <summary>
        /// The encapsulation event handler.
        /// </summary>
        public event EventHandler<EncapsulationArgs> DataToSendChange = delegate { };

        /// <summary>
        /// Encapsulatiton class that hold the event parameters.
        /// </summary>
        public class EncapsulationArgs : EventArgs
        {
            /// <summary>
            /// The field is readonly, so one handler cannot swap the value that later handlers
            /// receive.
            /// </summary>
            public readonly RalroTor.EncapsulationClass Encapsulation;

            public EncapsulationArgs(RalroTor.EncapsulationClass EncapsulationIn)
            {
                Encapsulation = EncapsulationIn;
            }
        }

        /// <summary>
        /// Protected virtual so a subclass can change how or whether the event is raised.
        /// </summary>
        protected virtual void DataToSendChanged(EncapsulationArgs e)
        {
            if (DataToSendChange != null)
                DataToSendChange(this, e);
        }

        /// <summary>
        /// The chatmessage event handler.
        /// </summary>
        public event EventHandler<ChatMessageArgs> ChatMessageChange = delegate { };

        /// <summary>
        /// ChatMessage class that hold the event parameters.
        /// </summary>
        public class ChatMessageArgs : EventArgs
        {
            public readonly string ChatMessage;

            public ChatMessageArgs(string ChatMessageIn)
            {
                ChatMessage = ChatMessageIn;
            }
        }

        protected virtual void ChatMessageChanged(ChatMessageArgs e)
        {
            if (ChatMessageChange != null) ChatMessageChange(this, e);
        }

        /// <summary>
        /// The project event handler.
        /// </summary>
        public event EventHandler<ProjectArgs> ProjectChange = delegate { };

        /// <summary>
        /// Project class that hold the event parameters.
        /// </summary>
        public class ProjectArgs : EventArgs
        {
            public readonly RalroTor.ProjectData Project;

            public ProjectArgs(RalroTor.ProjectData ProjectIn)
            {
                Project = ProjectIn;
            }
        }

        protected virtual void ProjectChanged(ProjectArgs e)
        {
            if (ProjectChange != null) ProjectChange(this, e);
        }
    }
}
