/*
 * Stores a project's name, admin, start and end dates and a task list, and writes all five to
 * serialization data under fixed keys and reads them back. The date setters keep the end on or
 * after the start, but deserialization writes the backing fields directly and skips those checks.
 * Tasks sit in a public list, and the add, delete and display methods search it by name or copy
 * it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace RalroTor
{
	[Serializable]
	public class ProjectData : ISerializable
	{
		private DateTime _ProjectEnd;
		public DateTime ProjectEnd
		{
			get { return _ProjectEnd; }
			set
			{
				// Compares with the start as it stands now: with a start of 5 March, an end of 4
				// March throws, and while the start is unset (MinValue) any end passes.
				if (value >= ProjectStart)
					_ProjectEnd = value;
				else
					throw new ArgumentOutOfRangeException("Must be nonzero and equal to or after: " + ProjectStart.ToShortDateString());
			}
		}

		private DateTime _ProjectStart;
		public DateTime ProjectStart
		{
			get { return _ProjectStart; }
			set
			{
				// DateTime.MinValue is the default value, so it marks a start that was never set.
				if (value != DateTime.MinValue)
					_ProjectStart = value;
				else
					throw new ArgumentOutOfRangeException("Must be nonzero");
			}
		}

		public string ProjectName { get; set; }
		public string AssignedAdmin { get; set; }
		public List<Task> TaskList = new List<Task>();

		/// <summary>
		/// Both dates stay at DateTime.MinValue here and are serialized that way.
		/// </summary>
		public ProjectData(string projectName, string adminNameIn)
		{
			AssignedAdmin = adminNameIn;
			this.ProjectName = projectName;
		}

		public ProjectData(string projectName, DateTime projectStart, DateTime projectEnd, string adminNameIn)
		{
			AssignedAdmin = adminNameIn;
			this.ProjectName = projectName;
			// Start is set before end so that the end check compares against the new start.
			this.ProjectStart = projectStart;
			this.ProjectEnd = projectEnd;
		}

		//Needed ISerializable
		public ProjectData(SerializationInfo info, StreamingContext ctxt)
		{
			// Assigning the fields directly lets a stored MinValue start load without the setter
			// throwing.
			_ProjectEnd = (DateTime)info.GetValue("ProjectEnd", typeof(DateTime));
			_ProjectStart = (DateTime)info.GetValue("ProjectStart", typeof(DateTime));
			ProjectName = (string)info.GetValue("ProjectName", typeof(string));
			AssignedAdmin = (string)info.GetValue("AssignedAdmin", typeof(string));
			TaskList = (List<Task>)info.GetValue("TaskList", typeof(List<Task>));
		}

		//Needed ISerializable
		public virtual void GetObjectData(SerializationInfo info, StreamingContext ctxt)
		{
			info.AddValue("ProjectEnd", ProjectEnd);
			info.AddValue("ProjectStart", ProjectStart);
			info.AddValue("ProjectName", ProjectName);
			info.AddValue("AssignedAdmin", AssignedAdmin);
			info.AddValue("TaskList", TaskList);
		}

		/// <summary>
		/// If task name is taken, the existing task is replaced; otherwise the task is added.
		/// </summary>
		/// <param name="task">Task to add or replace</param>
		public void AddTask(Task task)
        {
			bool modified = false;
			for (int i = 0; i < TaskList.Count; i++)
            {
				// The loop has no break, so every task with an equal name is replaced, and the
				// task is appended only when none matches.
				if (task.TaskName == TaskList[i].TaskName)
                {
					TaskList[i] = task;
					modified = true;
                }
            }
			if (modified == false)
            {
				TaskList.Add(task);
            }
        }

		/// <summary>
		/// If task name is taken, it will bounce off.
		/// </summary>
		public void AddTask(DateTime taskEnd, DateTime taskStart, string taskName, string taskDescription)
        {
			// The name match is case-sensitive, and the new task receives end before start, in the
			// same order as this method's parameters.
			if (TaskList.Exists(x => x.TaskName == taskName))
            {
				throw new ArgumentException("Task name does already exist!");
            }

			Task newTask = new Task(taskEnd, taskStart, taskName, taskDescription);
			TaskList.Add(newTask);
		}

		/// <summary>
		/// Deletes every task with the given name
		/// </summary>
		public void DeleteTask(string taskToDelete)
		{
			// RemoveAll returns how many tasks it removed, so zero means no task matched and the
			// method throws.
			if (TaskList.RemoveAll(x => x.TaskName == taskToDelete) == 0)
			{
				throw new ArgumentOutOfRangeException("Task does not exist!");
			}

		}

		/// <summary>
		/// Returns the tasks as an observable collection
		/// </summary>
		public ObservableCollection<Task> GetObservableTasks()
		{
			// The collection gets its own copy of the list, so adding to or removing from it
			// leaves TaskList unchanged.
			return new ObservableCollection<Task>(TaskList);
		}

		/// <summary>
		/// Describes the project with its dates, tasks and admin
		/// </summary>
		public override string ToString()
		{
			string tasks = "No tasks added.";
			if (TaskList.Count > 0)
			{
				tasks = string.Join("\n", TaskList);
			}

			return string.Format("Project Name: {0} Project Start: {1} Project End: {2} \n Task List: \n{3} \n Admin: \n{4}", ProjectName, ProjectStart, ProjectEnd, tasks, AssignedAdmin);
		}
	}
}
