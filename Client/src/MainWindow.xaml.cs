/*
 * Code-behind for the main window of a networked project-planning client: it handles login, chat,
 * project and task creation, admin changes and a Gantt chart drawn on a canvas. Each connect
 * attempt calls Init, which builds an outgoing and an incoming EventDrivenShare, a Network and a
 * GuiInputHandler, then points three static delegates at this window's handlers. Every outgoing
 * item is an assignment to EDS.Encapsulation, whose DataToSendChange event Init wires to
 * StreamHandler.clientSend. Projects live in the shared ProjectCollection singleton, and the combo
 * box, task list, info label and chart all read from it and from the selected project. Overlay
 * forms use IsEnabled as their open/closed flag, and each one is reset every time it opens.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using RalroTor;
using System.ComponentModel;
using System.Windows.Input;

namespace Client
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Three delegate types with the same object-parameter signature, each with a static field.
        /// Init assigns the fields to AppendChatMessageToTextbox, AddProjectDataToList and
        /// ConnectedToServer, so each field is null until the first connect attempt.
        /// </summary>
        public delegate void HandleChatMessage(object Message);
        public static HandleChatMessage DelegateChatMessage;
        public delegate void HandleProjectData(object Message);
        public static HandleProjectData DelegateProjectData;
        public delegate void ConnectStatus(object Message);
        public static ConnectStatus DelegateConnectStatus;

        /// <summary>
        /// Shared singleton store of projects and tasks. Every combo box refresh and every
        /// task-list rebind reads from it, and the local create, add and admin-change paths write
        /// to it.
        /// </summary>
        ProjectCollection ProjectDB = ProjectCollection.Instance;
        /// <summary>
        /// The outgoing share, assigned at the end of Init. Each send in this class is an
        /// assignment to its Encapsulation property, and Init connects its DataToSendChange event
        /// to StreamHandler.clientSend.
        /// </summary>
        internal EventDrivenShare EDS;
        /// <summary>
        /// Background receive thread running StreamHandler.ClientRecv. It is started only after
        /// TryConnect succeeds, and it is aborted on logout or when login verification fails.
        /// </summary>
        Thread NetThread;
        Network StreamHandler;
        /// <summary>
        /// Logged-in user. It is set only in ConnectedToServer when the returned user is valid and
        /// is cleared in DisconnectFromServer. Handlers that read Username (chat, create task,
        /// change admin, create project) rely on being reachable only while logged in.
        /// </summary>
        User currUser;

        public MainWindow()
        {
            InitializeComponent();
        }


        #region Event / Delegations
        /// <summary>
        /// Appends chatmessages (ChatMessageArgs.string) to the chattextbox
        /// </summary>
        /// <param name="Message"></param>
        private void AppendChatMessageToTextbox(object Message)
        {
            // Direct cast: a message that is not ChatMessageArgs throws InvalidCastException
            // instead of being skipped.
            var chatMessage = (EventDrivenShare.ChatMessageArgs)Message;

            ChatTextBox.AppendText(chatMessage.ChatMessage);
            // Each message gets its own line. The resulting TextChanged event scrolls the chat to
            // the end.
            ChatTextBox.AppendText("\n");
        }

        /// <summary>
        /// Adds received project data to the project collection
        /// </summary>
        /// <param name="Message"></param>
        private void AddProjectDataToList(object Message)
        {
            var projectDataReceived = (EventDrivenShare.ProjectArgs)Message;
            // Received projects go through the ProjectData overload of CreateProject. That
            // overload stores the project and refreshes the combo box but does not assign
            // EDS.Encapsulation, so nothing is sent back out.
            CreateProject(projectDataReceived.Project);
        }
        #endregion

        #region Button and Textbox events
        /// <summary>
        /// Chatmessagetextbox gotfocus event
        /// inits the textbox
        /// </summary>
        /// <param name="sender">ChatMessageTextBox</param>
        /// <param name="e">Default event</param>
        private void ChatMessageTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            // Clears the placeholder on entry and makes the send button the default, so Enter
            // sends the message.
            InitializeTextBoxOnGotFocus(ChatMessageTextBox, "Enter a chatmessage", SendChatMessageButton);
        }

        /// <summary>
        /// Chatmessagetextbox lostfocus event
        /// Validates the textbox
        /// </summary>
        /// <param name="sender">ChatMessageTextBox</param>
        /// <param name="e">Default event</param>
        private void ChatMessageTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            InitializeTextBoxOnLostFocus(ChatMessageTextBox, "Enter a chatmessage");
        }

        /// <summary>
        /// Sendchatmessagebutton_click event
        /// </summary>
        /// <param name="sender">SendChatMessageButton</param>
        /// <param name="e">default event</param>
        private void SendChatMessageButton_Click(object sender, RoutedEventArgs e)
        {
            // Placeholder text that must not be sent. It matches the text used in the focus
            // handlers above.
            string chatmessage = "Enter a chatmessage";
            // If the textbox don't contain the default value of "Enter a chatmessage" then we go on
            if (!ChatMessageTextBox.Text.Equals(chatmessage) && !ChatMessageTextBox.Text.Equals(""))
            {
                // The message is echoed locally with a "Me:" prefix before it goes out, so the
                // sender sees it without a round trip. Only the exact placeholder and the empty
                // string are rejected, so whitespace-only text still passes.
                ChatTextBox.Text += string.Format("Me: {0}\n", ChatMessageTextBox.Text);

                ChatMessageEncapsulation chatMessage = new ChatMessageEncapsulation(currUser.Username);
                chatMessage.ChatMessageContent = ChatMessageTextBox.Text;
                // Wrapping the chat message in an EncapsulationClass and assigning it to the
                // outgoing share is the send step.
                EDS.Encapsulation = new EncapsulationClass(chatMessage);
            }
            // Runs whether or not anything was sent, so the box is emptied even when it held only
            // the placeholder.
            ChatMessageTextBox.Clear();
        }

        /// <summary>
        /// Keeps the chat scrolled to the newest message
        /// </summary>
        /// <param name="sender">ChatTextBox</param>
        /// <param name="e">Default event</param>
        private void ChatTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            ChatTextBox.ScrollToEnd();
        }

        /// <summary>
        /// Create task button click
        /// </summary>
        /// <param name="sender">CreateTaskButton</param>
        /// <param name="e">default event</param>
        private void CreateTaskButton_Click(object sender, RoutedEventArgs e)
        {
            if((ProjectComboBox.SelectedItem as ProjectData) != null)
            {
                // Only the project's assigned admin may add tasks. The comparison is an exact
                // string match against the logged-in username, and a null SelectedItem is caught
                // by the outer check first, because NotifCreateTaskReset reads the selected
                // project.
                if ((ProjectComboBox.SelectedItem as ProjectData).AssignedAdmin.Equals(currUser.Username))
                    HideOrShowNotifCreateTask();
                else
                    MessageBox.Show("You have to be project admin to edit a project", "Create Task!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
                MessageBox.Show("Please make sure to choose a project before trying to create a task!", "Create Task", MessageBoxButton.OK, MessageBoxImage.Error);

        }

        /// <summary>
        /// Create User button click
        /// </summary>
        /// <param name="sender">CreateUserButton</param>
        /// <param name="e">Default event</param>
        private void CreateUserButton_Click(object sender, RoutedEventArgs e)
        {
            HideOrShowNotifCreateUser();
        }

        /// <summary>
        /// Create Project button click
        /// </summary>
        /// <param name="sender">CreateProjectButton</param>
        /// <param name="e">default event</param>
        private void CreateProjectButton_Click(object sender, RoutedEventArgs e)
        {
            HideOrShowNotifCreateProject();
        }

        /// <summary>
        /// Create Gantt button click
        /// </summary>
        /// <param name="sender">CreateGanttButton</param>
        /// <param name="e">Default event</param>
        private void CreateGanttButton_Click(object sender, RoutedEventArgs e)
        {
            if (ProjectComboBox.SelectedItem != null)
            {
                // TotalTasks is recomputed from scratch on every open. SetTaskCanvasSize uses it
                // to size the canvas height, so it must be set before HideOrShowGantt triggers
                // RefreshGantt.
                ProjectData pd = ProjectComboBox.SelectedItem as ProjectData;
                GanttChart.TotalTasks = 0;
                foreach (Task _task in pd.TaskList)
                {
                    GanttChart.TotalTasks += 1;
                }
                HideOrShowGantt();
            }
            else
                MessageBox.Show("Please select a project in the drop menu before trying to generate a Gantt chart!", "Create Gantt chart", MessageBoxButton.OK, MessageBoxImage.Error);
        }

        /// <summary>
        /// Change admin button events
        /// </summary>
        /// <param name="sender">ChangeAdminButton</param>
        /// <param name="e">default event</param>
        private void ChangeAdminButton_Click(object sender, RoutedEventArgs e)
        {
            HideOrShowNotifChangeAdmin();
        }
        #endregion

        #region ComboBox Events
        /// <summary>
        /// Project combobox dropdownopened event
        /// </summary>
        /// <param name="sender">ProjectComboBox</param>
        /// <param name="e">Default</param>
        private void ProjectComboBox_DropDownOpened(object sender, EventArgs e)
        {
            // Rebinds the items on every open, so projects added by the network since the last
            // open appear in the list.
            RefreshProjectComboBox();
        }

        /// <summary>
        /// Refreshes the task list and the project info label for the selected project
        /// </summary>
        /// <param name="sender">ProjectComboBox</param>
        /// <param name="e">Default</param>
        private void ProjectComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Both calls read the new SelectedItem. If the selection became null, the task list
            // keeps its previous binding and the label is emptied.
            RefreshTaskList();
            RefreshProjectLabelInfo();

        }
        #endregion

        #region ConnectionMenu
        void ServerIPTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            // The connection fields share the same placeholder pattern. Focusing any of them makes
            // Connect the default button, so Enter connects from any field.
            InitializeTextBoxOnGotFocus(ServerIPTextBox, "127.0.0.1", ConnectButton);
        }

        void ServerIPTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            InitializeTextBoxOnLostFocus(ServerIPTextBox, "127.0.0.1");
        }

        void ServerPortTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            InitializeTextBoxOnGotFocus(ServerPortTextBox, "8100", ConnectButton);
        }

        void ServerPortTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            InitializeTextBoxOnLostFocus(ServerPortTextBox, "8100");

        }

        void UsernameTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            InitializeTextBoxOnGotFocus(UsernameTextBox, "Username", ConnectButton);
        }

        void UsernameTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            InitializeTextBoxOnLostFocus(UsernameTextBox, "Username");
        }

        void PasswordPasswordBox_GotFocus(object sender, RoutedEventArgs e)
        {
            
            // PasswordBox has no Text property, so the placeholder is held as the literal password
            // "Password" and is cleared on entry, the same way as for text boxes.
            if (PasswordPasswordBox.Password.Equals("Password") || string.IsNullOrWhiteSpace(PasswordPasswordBox.Password))
                PasswordPasswordBox.Clear();


            // Enter in the password box triggers Connect.
            ConnectButton.IsDefault = true;
        }

        void PasswordPasswordBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Restores the visible placeholder when the user leaves the box empty or
            // whitespace-only.
            if(string.IsNullOrWhiteSpace(PasswordPasswordBox.Password))
                PasswordPasswordBox.Password = "Password";
        }

        void ConnectButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // ConnectToServer reports failure through exceptions. A failed TryConnect throws
                // ArgumentNullException, and an unparsable IP or port throws
                // ArgumentOutOfRangeException, so each failure gets its own message here.
                ConnectToServer(ServerIPTextBox.Text, ServerPortTextBox.Text, UsernameTextBox.Text, PasswordPasswordBox.Password);
            }
            catch(ArgumentNullException)
            {
                MessageBox.Show("Failed to connect to server, make sure the information is correct!", "Connect to server", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            catch (ArgumentOutOfRangeException)
            {
                MessageBox.Show("Server IP & Port must be a valid value!", "Connect to server", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        void DisconnectButton_Click(object sender, RoutedEventArgs e)
        {
            DisconnectFromServer();
        }
        #endregion

        #region NotificationMenu
        private void NotifCreateProjectReset()
        {
            // Resets the form to the placeholder name and today's date for both start and end.
            // Setting the start date raises its SelectedDateChanged handler, which also moves the
            // end picker.
            NotifCreateProjectProjectNameTextBox.Text = "Enter project name";
            NotifCreateProjectStartDT.SelectedDate = System.DateTime.Now;
            NotifCreateProjectEndDT.SelectedDate = System.DateTime.Now;
        }

        private void NotifCreateProjectStartDT_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            // The end picker cannot display dates before the chosen start, and its selection jumps
            // to the start each time the start changes. The end therefore begins equal to the
            // start, which is one day in the chart.
            NotifCreateProjectEndDT.DisplayDateStart = NotifCreateProjectStartDT.SelectedDate;
            NotifCreateProjectEndDT.DisplayDateEnd = DateTime.MaxValue;
            NotifCreateProjectEndDT.SelectedDate = NotifCreateProjectStartDT.SelectedDate;
        }

        private void NotifCreateProjectProjectNameTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            InitializeTextBoxOnGotFocus(NotifCreateProjectProjectNameTextBox, "Enter project name", NotifCreateProjectAddButton);
        }

        private void NotifCreateProjectProjectNameTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            InitializeTextBoxOnLostFocus(NotifCreateProjectProjectNameTextBox, "Enter project name");
        }

        private void NotifCreateProjectAddButton_Click(object sender, RoutedEventArgs e)
        {
            // A name is required. Whitespace or the untouched placeholder leaves the form open
            // with nothing created.
            if(!(string.IsNullOrWhiteSpace(NotifCreateProjectProjectNameTextBox.Text)) && !(string.Equals("Enter project name", NotifCreateProjectProjectNameTextBox.Text)))
            {
                // SelectedDate.Value assumes both pickers hold a date. NotifCreateProjectReset
                // sets both when the form opens.
                CreateProject(NotifCreateProjectProjectNameTextBox.Text, NotifCreateProjectStartDT.SelectedDate.Value, NotifCreateProjectEndDT.SelectedDate.Value);
                // Closes the form after the create attempt. CreateProject reports its own errors
                // with a message box.
                HideOrShowNotifCreateProject();
            }
        }

        private void NotifCreateProjectCancelButton_Click(object sender, RoutedEventArgs e)
        {
            HideOrShowNotifCreateProject();
        }


        private void NotifCreateTaskReset()
        {
            NotifCreateTaskTaskNameTextBox.Text = "Enter task name";
            NotifCreateTaskTaskDescriptionTextBox.Text = "Enter task description";

            // The start picker is limited to the selected project's period and preselected at the
            // project start. This needs a selected project, which CreateTaskButton_Click checks
            // before opening the form.
            NotifCreateTaskStartDT.DisplayDateStart = (ProjectComboBox.SelectedItem as ProjectData).ProjectStart;
            NotifCreateTaskStartDT.DisplayDateEnd = (ProjectComboBox.SelectedItem as ProjectData).ProjectEnd;
            NotifCreateTaskStartDT.SelectedDate = (ProjectComboBox.SelectedItem as ProjectData).ProjectStart;

            // The end picker runs from the chosen task start to the project end, so a task cannot
            // be picked to end before it starts or after the project.
            NotifCreateTaskEndDT.DisplayDateStart = NotifCreateTaskStartDT.SelectedDate;
            NotifCreateTaskEndDT.DisplayDateEnd = (ProjectComboBox.SelectedItem as ProjectData).ProjectEnd;
            NotifCreateTaskEndDT.SelectedDate = NotifCreateTaskStartDT.SelectedDate;
        }

        private void NotifCreateTaskStartDT_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            // Same bounds as in NotifCreateTaskReset, recomputed whenever the start changes. The
            // end is reset to the new start.
            NotifCreateTaskEndDT.DisplayDateStart = NotifCreateTaskStartDT.SelectedDate;
            NotifCreateTaskEndDT.DisplayDateEnd = (ProjectComboBox.SelectedItem as ProjectData).ProjectEnd;
            NotifCreateTaskEndDT.SelectedDate = NotifCreateTaskStartDT.SelectedDate;
        }

        private void NotifCreateTaskTaskNameTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            InitializeTextBoxOnGotFocus(NotifCreateTaskTaskNameTextBox, "Enter task name", NotifCreateTaskAddButton);
        }

        private void NotifCreateTaskTaskNameTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            InitializeTextBoxOnLostFocus(NotifCreateTaskTaskNameTextBox, "Enter task name");
        }

        private void NotifCreateTaskTaskDescriptionTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            InitializeTextBoxOnGotFocus(NotifCreateTaskTaskDescriptionTextBox, "Enter task description", NotifCreateTaskAddButton);
        }

        private void NotifCreateTaskTaskDescriptionTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            InitializeTextBoxOnLostFocus(NotifCreateTaskTaskDescriptionTextBox, "Enter task description");
        }

        private void NotifCreateTaskAddButton_Click(object sender, RoutedEventArgs e)
        {
            // The task constructor call inside CreateTask receives the end date first. This call
            // passes the dates in start, end order to CreateTask.
            CreateTask((ProjectComboBox.SelectedItem as ProjectData), NotifCreateTaskTaskNameTextBox.Text, NotifCreateTaskTaskDescriptionTextBox.Text, NotifCreateTaskStartDT.SelectedDate.Value, NotifCreateTaskEndDT.SelectedDate.Value);
            // The form stays open after a task is added: it is reset and the name box refocused so
            // the next task can be entered straight away.
            NotifCreateTaskReset();
            NotifCreateTaskTaskNameTextBox.Focus();
        }

        private void NotifCreateTaskCancelButton_Click(object sender, RoutedEventArgs e)
        {
            HideOrShowNotifCreateTask();
        }

        private void NotifCreateUserReset()
        {
            NotifCreateUserUsernameTextbox.Text = "Enter username";
            // The password placeholder is stored as a real password value, and the focus handlers
            // below clear or restore it.
            NotifCreateUserPasswordPasswordBox.Password = "Password";
        }

        private void NotifCreateUserPasswordPasswordBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(NotifCreateUserPasswordPasswordBox.Password))
                NotifCreateUserPasswordPasswordBox.Password = "Password";
        }

        private void NotifCreateUserPasswordPasswordBox_GotFocus(object sender, RoutedEventArgs e)
        {
            if (NotifCreateUserPasswordPasswordBox.Password.Equals("Password") || string.IsNullOrWhiteSpace(NotifCreateUserPasswordPasswordBox.Password))
                NotifCreateUserPasswordPasswordBox.Clear();

            // Enter in the new-user password box submits the form.
            NotifCreateUserAddButton.IsDefault = true;
        }

        private void NotifCreateUserUsernameTextbox_GotFocus(object sender, RoutedEventArgs e)
        {
            InitializeTextBoxOnGotFocus(NotifCreateUserUsernameTextbox, "Enter username", NotifCreateUserAddButton);
        }

        private void NotifCreateUserUsernameTextbox_LostFocus(object sender, RoutedEventArgs e)
        {
            InitializeTextBoxOnLostFocus(NotifCreateUserUsernameTextbox, "Enter username");
        }

        private void NotifCreateUserAddButton_Click(object sender, RoutedEventArgs e)
        {
            // The form closes even when CreateUser shows a validation error, so the user must
            // reopen it to retry.
            CreateUser(NotifCreateUserUsernameTextbox.Text, NotifCreateUserPasswordPasswordBox.Password);
            HideOrShowNotifCreateUser();
        }

        private void NotifCreateUserCancelButton_Click(object sender, RoutedEventArgs e)
        {
            HideOrShowNotifCreateUser();
        }
        #endregion

        #region Change Admin Events & Methods
        /// <summary>
        /// NotifChangeAdmin view gotfocus event
        /// </summary>
        /// <param name="sender">NotifChangeAdminUsernameTextBox</param>
        /// <param name="e">Default event</param>
        private void NotifChangeAdminUsernameTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            InitializeTextBoxOnGotFocus(NotifChangeAdminUsernameTextBox, "Admin name", NotifChangeAdminAdd);
        }

        /// <summary>
        /// NotifChangeAdmin view lostfocus event
        /// </summary>
        /// <param name="sender">NotifChangeAdminUsernameTextBox</param>
        /// <param name="e">Default event</param>
        private void NotifChangeAdminUsernameTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            InitializeTextBoxOnLostFocus(NotifChangeAdminUsernameTextBox, "Admin name");
        }

        /// <summary>
        /// NotifChangeAdmin button add click
        /// Changes the project admin,
        /// Then refreshes the project combobox
        /// </summary>
        /// <param name="sender">NotifChangeAdminAdd</param>
        /// <param name="e">Default event</param>
        private void NotifChangeAdminAdd_Click(object sender, RoutedEventArgs e)
        {
            // Taken before the checks so that the re-selection after the refresh can find the same
            // project.
            ProjectData projectToChange = ProjectComboBox.SelectedItem as ProjectData;

            if (projectToChange != null)
            {
                // Only the current admin can hand the project over. The new admin name is taken as
                // typed.
                if (projectToChange.AssignedAdmin.Equals(currUser.Username))
                {
                    try
                    {
                        // The selected object is edited in place, stored again with ProjectDB.Add,
                        // and then sent whole to the server.
                        projectToChange.AssignedAdmin = NotifChangeAdminUsernameTextBox.Text;
                        ProjectDB.Add(projectToChange);
                        EDS.Encapsulation = new EncapsulationClass(projectToChange);
                    }
                    catch (ArgumentException)
                    {
                        MessageBox.Show("Invalid arguments!", "Change admin", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    finally
                    {
                        // The form closes whether the change succeeded or raised an
                        // ArgumentException.
                        HideOrShowNotifChangeAdmin();
                    }
                }
                else
                    MessageBox.Show("Can't change admin on a project you aren't the current admin!", "Change admin", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
                MessageBox.Show("Please pick a project to change admin for!", "Change admin", MessageBoxButton.OK, MessageBoxImage.Error);

            // The items source is rebuilt, so the selection is restored from the project's index
            // in ProjectDB.
            RefreshProjectComboBox();
            ProjectComboBox.SelectedIndex = ProjectDB.IndexOf(projectToChange);
        }

        /// <summary>
        /// NotifChangeAdmin button Cancel click
        /// Hides the NotifFormView again without changing project admin.
        /// </summary>
        /// <param name="sender">NotifChangeAdminCancel</param>
        /// <param name="e">Default event</param>
        private void NotifChangeAdminCancel_Click(object sender, RoutedEventArgs e)
        {
            // Closes the overlay. No project field has been touched at this point.
            HideOrShowNotifChangeAdmin();
        }

    #endregion

        #region Gantt Events & Methods

        /// <summary>
        /// Resizes the canvas based on the ProjectData's start&end date
        /// </summary>
        /// <param name="pd">ProjectData</param>
        private void SetTaskCanvasSize(ProjectData pd)
        {
            // Both sizes stay zero when no project is given, which collapses the canvas.
            double width = 0;
            double height = 0;

            if (pd != null)
            {
                // The per-day pixel width comes from the Gantt view's current width and the
                // project's inclusive day count. It must be computed here, before DrawDateLine and
                // DrawGanttTaskBody use it.
                GanttChart.SetOneDayPxSize(Gantt.ActualWidth, DaysBetweenTaskAndTask(pd.ProjectStart, pd.ProjectEnd));
                // Width is the day count times one day's width plus its padding. For example, a
                // project running from the 1st to the 10th counts 10 days, so the width is 10 ×
                // (OneDayInPxWidth + ElementHorizontalPadding).
                width = (DaysBetweenTaskAndTask(pd.ProjectStart, pd.ProjectEnd) * GanttChart.OneDayInPxWidth) + (DaysBetweenTaskAndTask(pd.ProjectStart, pd.ProjectEnd) * GanttChart.ElementHorizontalPadding);

                // The height is one row plus padding per task, and per date row above the tasks
                // (the two rows that DrawGanttTaskBody skips). If that is shorter than the
                // viewport, the viewport height is used so the canvas fills the view. TotalTasks
                // is set in CreateGanttButton_Click, so it reflects the project selected when the
                // chart was opened.
                double tempHeight = ((GanttChart.TotalTasks + 2) * GanttChart.OneElementInPxHeight) + ((GanttChart.TotalTasks + 2) * GanttChart.ElementVerticalPadding);
                // With 3 tasks, tempHeight is 5 rows × (30 + ElementVerticalPadding), using the 30
                // px row height set in RefreshGantt.
                if (tempHeight < GanttScrollviewer.ActualHeight)
                    height = GanttScrollviewer.ActualHeight;
                else
                    height = tempHeight;
            }

            TaskCanvas.Width = width;
            TaskCanvas.Height = height;
        }

        /// <summary>
        /// Refreshes the gantt if the gantt is twice as large as the actual size of the drawn contents
        /// </summary>
        /// <param name="sender">sending object</param>
        /// <param name="e">Default event</param>
        private void Gantt_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // For example, a canvas 350 px wide inside a view 800 px wide is under half, so the
            // chart is redrawn at the new size. Growth up to twice the canvas size does not
            // redraw.
            if (TaskCanvas.ActualWidth < Gantt.ActualWidth / 2 || TaskCanvas.ActualHeight < Gantt.ActualHeight / 2) // 2x or more aspect doesnt match, refresh the gantt!
            {
                RefreshGantt();
            }
        }

        /// <summary>
        /// Draws the dateline
        /// </summary>
        /// <param name="startDate">Project start date</param>
        /// <param name="endDate">Project end date</param>
        private void DrawDateLine(DateTime startDate, DateTime endDate)
        {
            DateTime dateIterator = startDate;
            string dateString;
            // Months run 1 to 12, so a start of 0 makes the first day always open a month label.
            int prevMonth = 0;
            double xCoord = 0;
            double yCoord = 0;

            // Iterates through each day and builds the dateline
            for (; dateIterator <= endDate; dateIterator = dateIterator.AddDays(1))
            {
                // Create a monthlabel every new month
                if (!(dateIterator.Month == prevMonth))
                {
                    dateString = dateIterator.ToString("MMMM");
                    // Counts the days from the current day through the end of its month, including
                    // both. Starting on the 20th of a 31-day month gives 31 − 19 = 12 days. The
                    // label always extends to the month's end, whatever endDate is.
                    double currentMonthDays = DateTime.DaysInMonth(dateIterator.Year, dateIterator.Month) - (dateIterator.Day - 1);
                    // A month label spans its days plus the gaps between them: 12 days give 12 day
                    // widths and 11 paddings.
                    double monthLength = (currentMonthDays * GanttChart.OneDayInPxWidth) + ((currentMonthDays - 1) * GanttChart.ElementVerticalPadding);

                    // The month label sits on row 0 at the same x as its first day's number.
                    xCoord = GanttChart.GetElementXCoordinate(startDate, dateIterator) + GanttChart.ElementVerticalPadding;
                    yCoord = 0;

                    DrawLabel(xCoord, yCoord, monthLength, dateString);
                    prevMonth = dateIterator.Month;
                }
                // Create the day-numbers
                dateString = dateIterator.Day.ToString();
                xCoord = GanttChart.GetElementXCoordinate(startDate, dateIterator) + GanttChart.ElementVerticalPadding;
                // Day numbers sit on the second row, one element height plus padding below the
                // month labels.
                yCoord = GanttChart.OneElementInPxHeight + GanttChart.ElementHorizontalPadding;

                DrawLabel(xCoord, yCoord, GanttChart.OneDayInPxWidth, dateString);
            }
        }

        /// <summary>
        /// Draws the task bodies
        /// </summary>
        /// <param name="pd">ProjectData</param>
        private void DrawGanttTaskBody(ProjectData pd)
        {
            //  Place Task in the array based on StartDate:
            double taskXPos = 0;
            if (pd != null)
            {
                double taskYPos;
                double taskSizeInPx;
                foreach (Task task in pd.TaskList)
                {
                    // Each task gets its own row, offset by 2 to leave the month row and the
                    // day-number row above it. The first task in the list lands on row 2.
                    taskYPos = ((pd.TaskList.IndexOf(task) + 2) * GanttChart.OneElementInPxHeight) + (GanttChart.ElementVerticalPadding * (pd.TaskList.IndexOf(task) + 2));

                    // The x offset is the whole days from the project start to the task start. A
                    // task starting 3 days into the project is placed 3 × (day width + padding)
                    // from the left edge.
                    taskXPos = (DaysBetweenProjectAndTask(pd.ProjectStart, task.TaskStart) * GanttChart.OneDayInPxWidth) + (DaysBetweenProjectAndTask(pd.ProjectStart, task.TaskStart) * GanttChart.ElementHorizontalPadding);
                    // Bar length uses the inclusive day count, so a task that starts and ends on
                    // the same day is still one day wide.
                    taskSizeInPx = (DaysBetweenTaskAndTask(task.TaskStart, task.TaskEnd) * GanttChart.OneDayInPxWidth) + (DaysBetweenTaskAndTask(task.TaskStart, task.TaskEnd) * GanttChart.ElementHorizontalPadding);
                    DrawLabel(taskXPos, taskYPos, taskSizeInPx, task.TaskName);

                }
            }
        }

        /// <summary>
        /// Draws a Gantt task
        /// </summary>
        /// <param name="xCoordinate">X coordinate start</param>
        /// <param name="yCoordinate">Y coordinate start</param>
        /// <param name="taskLength">Width in Px</param>
        /// <param name="taskName">Name of the task</param>
        private void DrawLabel(double xCoordinate, double yCoordinate, double taskLength, string taskName)
        {
            // Month labels, day numbers and task bars are all the same kind of label, each
            // OneElementInPxHeight high and filled with GanttFillColor.
            Label NewTaskView = GanttChart.CreateLabel(GanttChart.GanttFillColor, taskLength, GanttChart.OneElementInPxHeight, taskName);
            TaskCanvas.Children.Add(NewTaskView);
            // Position is set after the label joins the canvas. Canvas.SetTop and SetLeft attach
            // the coordinates to the label.
            Canvas.SetTop(NewTaskView, yCoordinate);
            Canvas.SetLeft(NewTaskView, xCoordinate);
        }
        #endregion

        #region OnClosing
   
        void GanttCloseButton_Click(object sender, RoutedEventArgs e)
        {
            // Same toggle as the menu button. The close button is also the Cancel button, so
            // Escape hides the chart.
            HideOrShowGantt();
        }
        #endregion

        #region Init Push/Pull(EDS)
        /// <summary>
        /// Initializes Delegates, EDS's, Network & GuiInputhandler
        /// </summary>
        private void Init()
        {
            // Set our delagates
            DelegateChatMessage = new HandleChatMessage(AppendChatMessageToTextbox);
            // These assignments replace any delegates from an earlier connect attempt, because
            // Init runs on every connect.
            DelegateProjectData = new HandleProjectData(AddProjectDataToList);
            DelegateConnectStatus = new ConnectStatus(ConnectedToServer);

            // create the event driven shares
            EventDrivenShare Outgoing = new EventDrivenShare();
            // Two separate shares: Outgoing carries data this window sends, and Incoming is handed
            // to Network and carries what arrives.
            EventDrivenShare Incoming = new EventDrivenShare();
            
            // Instancing all the objects we need
            StreamHandler = new Network(Incoming, this);
            // GuiInputHandler receives this window and is subscribed below to the incoming share's
            // chat and project events.
            GuiInputHandler InputHandler = new GuiInputHandler(this);

            // Connect it all!
            Outgoing.DataToSendChange += new EventHandler<EventDrivenShare.EncapsulationArgs>(StreamHandler.clientSend);
            // Incoming chat and project events go to the input handler's push methods. The
            // outgoing event goes to the network's send method.
            Incoming.ChatMessageChange += new EventHandler<EventDrivenShare.ChatMessageArgs>(InputHandler.PushChatMessage);
            Incoming.ProjectChange += new EventHandler<EventDrivenShare.ProjectArgs>(InputHandler.PushProjectData);

            //set EDS
            EDS = Outgoing;
        }
        #endregion
        #region SetupFormState
        private void PrepareUIForLogin()
        {
            EnableButtonsOnLogin();
            ConnectMenuLoggedIn();
            // The task list is rebound only if a project is already selected. Otherwise it fills
            // when the user picks one.
            if (ProjectComboBox.SelectedIndex >= 0)
            {
                TaskList.DataContext = ProjectDB.GetObservableTaskList(ProjectComboBox.SelectedItem as ProjectData);
            }
            
        }

        private void PrepareUIForLogout()
        {
            // Order matters: the panels are disabled and the connect menu reopened before ClearUI
            // empties the chat, selection and task list.
            DisableButtonsOnLogout();
            ConnectMenuLoggedOut();
            ClearUI();
        }

        private void EnableButtonsOnLogin()
        {
            // Enabling these three containers turns on every control inside them. They are
            // disabled while logged out.
            MainMenuStackPanel.IsEnabled = true;
            RightGridInMotherGrid.IsEnabled = true;
            MiddleGridInMotherGrid.IsEnabled = true;
        }

        private void DisableButtonsOnLogout()
        {
            MainMenuStackPanel.IsEnabled = false;
            RightGridInMotherGrid.IsEnabled = false;
            MiddleGridInMotherGrid.IsEnabled = false;
        }

        /// <summary>
        /// Clears all UI elements, should be called upon logout
        /// </summary>
        private void ClearUI()
        {
            // Chat history is not kept across sessions.
            ChatTextBox.Clear();
            // After logout the combo box returns to its first item. That selection rebinds the
            // task list, so the list is cleared after it.
            ProjectComboBox.SelectedIndex = 0;
            TaskList.DataContext = null;
            // The info label is blanked explicitly, since the selection change above may refill
            // it.
            ProjectInfoLabel.Content = "";
        }
        private void ConnectMenuLoggedIn()
        {
            // While connected, only Disconnect is usable in the connection menu, so the connection
            // details cannot change mid-session. ConnectMenuLoggedOut below is the exact inverse.
            DisconnectButton.IsEnabled = true;
            ConnectButton.IsEnabled = false;
            ServerIPTextBox.IsEnabled = false;
            ServerPortTextBox.IsEnabled = false;
            UsernameTextBox.IsEnabled = false;
            PasswordPasswordBox.IsEnabled = false;
        }
        private void ConnectMenuLoggedOut()
        {
            DisconnectButton.IsEnabled = false;
            ConnectButton.IsEnabled = true;
            ServerIPTextBox.IsEnabled = true;
            ServerPortTextBox.IsEnabled = true;
            UsernameTextBox.IsEnabled = true;
            PasswordPasswordBox.IsEnabled = true;
        }
    #endregion

        #region UI Handling
        /// <summary>
        /// Initialize a texbox on lostfocus event
        /// </summary>
        /// <param name="textBox">Textbox wanted to initialize</param>
        /// <param name="defaultText">Default text</param>
        private void InitializeTextBoxOnLostFocus(TextBox textBox, string defaultText)
        {
            // Restores the placeholder when the user leaves the box empty or whitespace-only. Text
            // the user typed is kept.
            if (string.IsNullOrWhiteSpace(textBox.Text))
                textBox.Text = defaultText;
        }

        /// <summary>
        /// Initialize a texbox on gotfocus event
        /// </summary>
        /// <param name="textBox">Textbox to initialize</param>
        /// <param name="defaultText">Default text of the textbox</param>
        /// <param name="defaultButton">Button to activate when pressing [enter]</param>
        private void InitializeTextBoxOnGotFocus(TextBox textBox, string defaultText, Button defaultButton)
        {
            // Clears the box only when it shows the placeholder or holds nothing but whitespace,
            // so text the user typed is kept.
            if (textBox.Text == defaultText || string.IsNullOrWhiteSpace(textBox.Text))
                textBox.Clear();

            // Setting IsDefault makes Enter click this button while the box has focus.
            defaultButton.IsDefault = true;
        }
        #endregion

        #region RefreshProjectComboBox Handling
        /// <summary>
        /// Refreshes the project combobox
        /// </summary>
        private void RefreshProjectComboBox()
        {
            // The items source is replaced on every call. ProjectDB.GetObservableProjects supplies
            // a fresh observable view of the stored projects.
            ProjectComboBox.ItemsSource = ProjectDB.GetObservableProjects();
            RefreshProjectLabelInfo();
        }

        private void RefreshTaskList()
        {
            // A null selection leaves the task list's current binding in place.
            if ((ProjectComboBox.SelectedItem as ProjectData) != null)
                TaskList.DataContext = ProjectDB.GetObservableTaskList(ProjectComboBox.SelectedItem as ProjectData);
        }

        private void RefreshProjectLabelInfo()
        {
            ProjectData pd = ProjectComboBox.SelectedItem as ProjectData;
            if (pd != null)
            {
                // The date is built from the numeric parts, month/day/year, without zero-padding:
                // month 3, day 5 shows as 3/5/ followed by the year.
                string line0 = "Project start date:\n" + pd.ProjectStart.Month + "/" + pd.ProjectStart.Day + "/" + pd.ProjectStart.Year;
                string line1 = "Project end date:\n" + pd.ProjectEnd.Month + "/" + pd.ProjectEnd.Day + "/" + pd.ProjectEnd.Year;
                string line2 = "Admin for this project is:\n\"" + pd.AssignedAdmin + "\"";
                string line3 = "\n";
                // The line3 newline between entries leaves a blank line between each pair of
                // headed values.
                ProjectInfoLabel.Content = line0 + line3 + line1 + line3 + line2;
            }
            else
                ProjectInfoLabel.Content = "";
        }

        private void RefreshGantt()
        {
            // Every refresh redraws from an empty canvas, so labels from earlier draws do not pile
            // up.
            TaskCanvas.Children.Clear();
            GanttChart.OneElementInPxHeight = 30; // Only changes when RefreshGantt is called
            if ((ProjectComboBox.SelectedItem as ProjectData) != null)
            {
                // Sizing must come first, because it sets the per-day width that both drawing
                // passes use.
                SetTaskCanvasSize(ProjectComboBox.SelectedItem as ProjectData);
                DrawDateLine((ProjectComboBox.SelectedItem as ProjectData).ProjectStart, (ProjectComboBox.SelectedItem as ProjectData).ProjectEnd);
                DrawGanttTaskBody(ProjectComboBox.SelectedItem as ProjectData);
            }
        }
        #endregion
        #region Forms Show/Hide handling

        private void ForceGUIRefresh()
        {
            // Full refresh of every project-dependent view. It runs on each window resize and on
            // F5.
            RefreshProjectComboBox();
            RefreshProjectLabelInfo();
            RefreshTaskList();
            RefreshGantt();
        }

        private void HideOrShowNotifCreateTask()
        {
            // IsEnabled doubles as the open flag for the overlay. The form is reset just before it
            // is shown, so each open starts clean.
            if (!NotifCreateTask.IsEnabled)
            {
                NotifCreateTask.IsEnabled = true;

                NotifCreateTaskReset();

                NotifCreateTask.Visibility = Visibility.Visible;
                NotifCreateTaskCancelButton.IsCancel = true;
                // Focus moves to the name box, which clears its placeholder and makes Add the
                // default button.
                NotifCreateTaskTaskNameTextBox.Focus();
            }
            else
            {
                NotifCreateTask.Visibility = Visibility.Hidden;
                NotifCreateTask.IsEnabled = false;
            }
        }

        private void HideOrShowNotifCreateProject()
        {
            // Same toggle pattern as the task form, with the branches in the other order.
            if (NotifCreateProject.IsEnabled)
            {

                NotifCreateProject.Visibility = Visibility.Hidden;
                NotifCreateProject.IsEnabled = false;
            }
            else
            {
                NotifCreateProject.IsEnabled = true;
                NotifCreateProjectReset();

                NotifCreateProject.Visibility = Visibility.Visible;
                // Escape closes the open form, because the cancel button becomes IsCancel.
                NotifCreateProjectCancelButton.IsCancel = true;
            }
        }

        private void HideOrShowNotifCreateUser()
        {
            if (NotifCreateUser.IsEnabled)
            {
                NotifCreateUser.Visibility = Visibility.Hidden;
                NotifCreateUser.IsEnabled = false;
            }
            else
            {
                NotifCreateUser.IsEnabled = true;
                NotifCreateUserReset();

                NotifCreateUser.Visibility = Visibility.Visible;
                NotifCreateUserCancelButton.IsCancel = true;
            }
        }

        private void HideOrShowGantt()
        {
            if (Gantt.IsEnabled)
            {
                // The close button is enabled only while the chart is shown.
                Gantt.Visibility = Visibility.Hidden;
                GanttCloseButton.IsEnabled = false;
                Gantt.IsEnabled = false;
            }
            else
            {
                Gantt.IsEnabled = true;
                GanttCloseButton.IsEnabled = true;
                GanttCloseButton.IsCancel = true;
                Gantt.Visibility = Visibility.Visible;
                // The chart is drawn after it is made visible and enabled, and its size comes from
                // Gantt.ActualWidth and the scroll viewer's ActualHeight.
                RefreshGantt();

            }
        }

        private void HideOrShowNotifChangeAdmin()
        {
            if (NotifChangeAdmin.IsEnabled)
            {
                NotifChangeAdmin.IsEnabled = false;
                NotifChangeAdmin.Visibility = Visibility.Hidden;
            }
            else
            {
                NotifChangeAdmin.IsEnabled = true;
                NotifChangeAdmin.Visibility = Visibility.Visible;
                // Enter applies the change and Escape cancels while the form is open.
                NotifChangeAdminAdd.IsDefault = true;
                NotifChangeAdminCancel.IsCancel = true;
            }
        }
        #endregion

        #region Window Handling
        private void BackgroundWindow_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Every window resize rebuilds the project list, task list, label and chart.
            ForceGUIRefresh();
        }

        private void BackgroundWindow_Closing(object sender, CancelEventArgs e)
        {
            // StreamHandler stays null until the first connect attempt runs Init, so closing
            // before that skips the disconnect.
            if(StreamHandler != null)
                StreamHandler.Disconnect();
        }

        private void BackgroundWindow_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.F1:
                    // F1, F2 and F3 share one help pane. If it is open, any of the three keys
                    // closes it, whichever page it shows. If it is closed, the key picks which
                    // page to load.
                    if (HelpGrid.IsEnabled)
                    {
                        HelpGrid.Visibility = Visibility.Hidden;
                        HelpGrid.IsEnabled = false;
                    }
                    else
                    {
                        HelpGrid.IsEnabled = true;
                        HelpGrid.Visibility = Visibility.Visible;
                        HelpBrowser.Navigate(new Uri("http://help.example/p2/html/"));
                    }
                    break;
                case Key.F2:
                    if (HelpGrid.IsEnabled)
                    {
                        HelpGrid.Visibility = Visibility.Hidden;
                        HelpGrid.IsEnabled = false;
                    }
                    else
                    {
                        HelpGrid.IsEnabled = true;
                        HelpGrid.Visibility = Visibility.Visible;
                        HelpBrowser.Navigate(new Uri("http://help.example/p2/client/publish.htm"));
                    }
                    break;
                case Key.F3:
                    if (HelpGrid.IsEnabled)
                    {
                        HelpGrid.Visibility = Visibility.Hidden;
                        HelpGrid.IsEnabled = false;
                    }
                    else
                    {
                        HelpGrid.IsEnabled = true;
                        HelpGrid.Visibility = Visibility.Visible;
                        HelpBrowser.Navigate(new Uri("http://help.example/p2/server/publish.htm"));
                    }
                    break;
                case Key.F5:
                    // F5 forces the same full refresh as a resize and confirms it with a message
                    // box.
                    ForceGUIRefresh();
                    MessageBox.Show("Graphical user interface has been updated", "GanttMaker", MessageBoxButton.OK, MessageBoxImage.Information);
                    break;
            }
        }
        #endregion

        #region Method Functions
        #region Network Handling
        /// <summary>
        /// Connect to the server using Network Stream Handler
        /// </summary>
        /// <param name="ipIn">String of the desired ip-address</param>
        /// <param name="portIn">String of the desired port</param>
        /// <param name="username">Username as a string</param>
        /// <param name="password">Password as a string</param>
        private void ConnectToServer(string ipIn, string portIn, string username, string password)
        {
            // Init runs before the inputs are parsed, so even a rejected attempt replaces the
            // previous network objects and delegates.
            Init();
            User newUser = new User(username, password);
            int port;
            IPAddress ip;

            // Both values must parse. int.TryParse accepts any integer, so range checks on the
            // port are left to TryConnect.
            if (int.TryParse(portIn, out port) && IPAddress.TryParse(ipIn, out ip))
            {
                if (StreamHandler.TryConnect(ip, port, newUser))
                {
                    NetThread = new Thread(StreamHandler.ClientRecv);
                    // A background thread does not keep the process alive, so closing the window
                    // ends the receive loop along with the process.
                    NetThread.IsBackground = true;
                    NetThread.Start();
                    // Once the receive thread is running, the user with the entered credentials is
                    // sent for login. The answer is handled in ConnectedToServer.
                    EDS.Encapsulation = new EncapsulationClass(newUser);
                }
                else
                    throw new ArgumentNullException("Failed to connect to server, make sure the information is correct!");
            }
            else
                throw new ArgumentOutOfRangeException("Server IP & Port must be a valid value!");
        }

        /// <summary>
        /// Disconnect from the server using Network Stream Handler
        /// </summary>
        private void DisconnectFromServer()
        {
            // The UI is locked down first, then the session user is dropped, then the receive
            // thread and the connection are stopped.
            PrepareUIForLogout();
            currUser = null;
            NetThread.Abort();
            StreamHandler.Disconnect();
            MessageBox.Show("Disconnected from server");
        }

        /// <summary>
        /// In case of failure, disconnect, we're not allowed to chat
        /// </summary>
        /// <param name="userIn">User incoming</param>
        private void ConnectedToServer(object userIn)
        {
            // This is the handler Init places in DelegateConnectStatus. The login result arrives
            // as a User whose isValid flag decides between entering the session and tearing the
            // connection down.
            User userToCheck = (User)userIn;
            if (userToCheck.isValid)
            {
                currUser = userToCheck;
                // The login UI is prepared only after currUser is set, so any handler it enables
                // can read the username.
                PrepareUIForLogin();
                MessageBox.Show("Connected!");
            }
            else
            {
                // Failed to login! Close network!
                MessageBox.Show("Failed to verify user");
                NetThread.Abort();
                // The stream is closed only when the abort request has been registered on the
                // receive thread.
                if (NetThread.ThreadState.HasFlag(System.Threading.ThreadState.AbortRequested))
                    StreamHandler.Disconnect();
            }

            // Reset the mouse cursor inncase it was waiting for the thread to sleep.
            Mouse.OverrideCursor = Cursors.Arrow;
        }
        


        #endregion

        #region GUI Logins Methods
        /// <summary>
        /// Creates a project that we can add tasks onwards based on required fields
        /// </summary>
        /// <param name="projectName">string, project name</param>
        /// <param name="projectStart">date of start</param>
        /// <param name="projectEnd">date of end</param>
        private void CreateProject(string projectName, DateTime projectStart, DateTime projectEnd)
        {
            try
            {
                // The logged-in user becomes the project's admin, so only they can add tasks or
                // hand the project over later.
                ProjectData newProject = new ProjectData(projectName, projectStart, projectEnd, currUser.Username);
                ProjectDB.Add(newProject);
                RefreshProjectComboBox();
                // Selecting the new project raises SelectionChanged, which loads its task list and
                // info label.
                ProjectComboBox.SelectedIndex = ProjectDB.IndexOf(newProject);
                // The new project is sent only after it is stored and selected locally. An
                // ArgumentOutOfRangeException from construction or storage skips the send.
                EDS.Encapsulation = new EncapsulationClass(newProject);
            }
            catch (ArgumentOutOfRangeException)
            {
                MessageBox.Show("Please validate the input!", "Create Project", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                RefreshProjectComboBox();
            }
        }

        private void CreateProject(ProjectData pd)
        {
            try
            {
                // Used for received projects. An ArgumentException from the store is shown as an
                // input error.
                ProjectDB.Add(pd);
            }
            catch(ArgumentException)
            {
                MessageBox.Show("Please validate the input!", "Create Project", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                RefreshProjectComboBox();
            }
        }

        /// <summary>
        /// Creates a task on the projeco, through error handled way
        /// </summary>
        /// <param name="pd">What project to create a task</param>
        /// <param name="taskName">Task name</param>
        /// <param name="taskDescription">Task description</param>
        /// <param name="taskStart">Task start date</param>
        /// <param name="taskEnd">Task end date</param>
        private void CreateTask(ProjectData pd, string taskName, string taskDescription, DateTime taskStart, DateTime taskEnd)
        {
            try
            {
                // The constructor takes the end date before the start date.
                Task newtask = new Task(taskEnd, taskStart, taskName, taskDescription);
                // A null pd shows up here as a NullReferenceException, which is reported as
                // "select a project first". ArgumentOutOfRangeException is reported as dates
                // outside the project period.
                ProjectDB.AddTaskToProject(pd, newtask);
                // The whole project is sent, looked up again by name, so the receiver gets it with
                // the new task included.
                EDS.Encapsulation = new EncapsulationClass(ProjectDB.FindProjectByName(pd.ProjectName));
            }
            catch (NullReferenceException)
            {
                MessageBox.Show("Please select a project first!", "Create task", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            catch (ArgumentOutOfRangeException)
            {
                MessageBox.Show("Please enter dates within project period!", "Create task", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                // The task list is refreshed even when adding failed, so the view always matches
                // the store.
                RefreshTaskList();
            }
        }

        /// <summary>
        /// Creates a user upon request, handles the user SuperType where username, password are supplied
        /// </summary>
        /// <param name="userName">Username</param>
        /// <param name="passWord">Password</param>
        private void CreateUser(string userName, string passWord)
        {
            try
            {
                // Built from the create-user form's controls. The User constructor's exceptions
                // are mapped below: null or whitespace values to ArgumentNullException, and
                // lengths below the stated minimums to ArgumentOutOfRangeException.
                User user = new User(NotifCreateUserUsernameTextbox.Text, NotifCreateUserPasswordPasswordBox.Password);
                EncapsulationClass EC = new EncapsulationClass(user);
                // SetAsCreateUser marks the packet as a user-creation request rather than the
                // login packet that ConnectToServer sends for a User.
                EC.SetAsCreateUser();
                EDS.Encapsulation = EC;
            }
            catch (ArgumentNullException)
            {
                MessageBox.Show("Neither username or password can be null or whitespace!", "Create User", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            catch (ArgumentOutOfRangeException)
            {
                MessageBox.Show("Username must be at least 3 characters long and password must be at least 6 characters long!", "Create User", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        #endregion
        #endregion

#region Date Calculations
        /// <summary>
        /// Counts calendar days inclusively, ignoring time of day. A task starting on the 1st and
        /// ending on the 3rd gives 3 − 1 = 2, returned as 3. Same-day or reversed dates give 0 or
        /// less and return 1, so every bar is at least one day wide.
        /// </summary>
        public static int DaysBetweenTaskAndTask(DateTime startTime, DateTime endTime) // Calculate days between a task and tasj end day
        {
            // return the calculated days, but if its only 1 day, return 1 instead of 0
            int retVal = Convert.ToInt32((endTime.Date - startTime.Date).TotalDays);
            if (retVal > 0)
                return retVal + 1;
            else
                return 1;
        }
        /// <summary>
        /// Whole days between the two dates, not inclusive, used as an x offset. A start on the 1st
        /// and a task on the 3rd gives 2, and a task before the project start gives a negative
        /// value.
        /// </summary>
        public static int DaysBetweenProjectAndTask(DateTime startTime, DateTime endTime) // Calculate days between the project start and a task start
        {
            // return the calculated days
            return Convert.ToInt32((endTime.Date - startTime.Date).TotalDays);
        }
#endregion
    }
}
