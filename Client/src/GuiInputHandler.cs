namespace Client
{
    /// <summary>
    /// This class pushes the data to the GUI.
    /// </summary>
    class GuiInputHandler
    {
        private MainWindow GUI;

        public GuiInputHandler(MainWindow GuiIn)
        {
            GUI = GuiIn;
        }

        // Pushes a chatmessage to the GUI. Please keep this updated with current GUI and EventDrivenShare implementations
        public void PushChatMessage(object sender, EventDrivenShare.ChatMessageArgs e)
        {
            // This runs on the network receive thread. BeginInvoke queues the update on the UI
            // thread without blocking the receive loop.
            GUI.Dispatcher.BeginInvoke(MainWindow.DelegateChatMessage, e);
        }

        // Pushes a new projecttree to the GUI. Please keep this updated with current GUI and EventDrivenShare implementations
        public void PushProjectData(object sender, EventDrivenShare.ProjectArgs e)
        {
            // The same thread hand-off as for chat messages.
            GUI.Dispatcher.BeginInvoke(MainWindow.DelegateProjectData, e);
        }
    }
}
