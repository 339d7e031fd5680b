/*
 * A serializable task whose setters refuse a blank name, a start of DateTime.MinValue and an end
 * on a calendar day before the start, so the constructors must set the start before the end.
 */
using System;

namespace RalroTor
{
	[Serializable]
	public class Task
	{
		private string _TaskName;
		public string TaskName
		{
			get { return _TaskName; }
			set
			{
				if (!string.IsNullOrWhiteSpace(value))
					_TaskName = value;
				else
					throw new ArgumentNullException("Task name cannot be empty or whitespace");
			}
		}

		public string TaskDescription { get; set; }

		private DateTime _TaskStart;
		public DateTime TaskStart
		{
			get { return _TaskStart; }
			set
			{
				if (value != DateTime.MinValue)
					_TaskStart = value;
				else
					throw new ArgumentOutOfRangeException("Must be nonzero");
			}
		}

		private DateTime _TaskEnd;
		/// <summary>
		/// Compared by calendar day, so an end on the start's day is accepted whatever its time.
		/// </summary>
		public DateTime TaskEnd
		{
			get { return _TaskEnd; }
			set
			{
				// A start of 10 March at 23:00 with an end of 10 March at 08:00 passes, because
				// both sides become 10 March.
				if (value.Date >= TaskStart.Date)
					_TaskEnd = value;
				else
					throw new ArgumentOutOfRangeException("Must be nonzero and equal to or after: " + TaskStart.ToShortDateString());
			}
		}

		public Task(DateTime taskEnd, DateTime taskStart, string taskName)
		{
			this.TaskName = taskName;
			// TaskStart is set before TaskEnd because the TaskEnd setter checks against the
			// current TaskStart, which would still be DateTime.MinValue if the end came first, so
			// any end would pass.
			this.TaskStart = taskStart;
			this.TaskEnd = taskEnd;
		}

		public Task(DateTime taskEnd, DateTime taskStart, string taskName, string taskDescription) : this(taskEnd, taskStart, taskName)
		{
			this.TaskDescription = taskDescription;
		}

		public override string ToString()
		{
			return string.Format("Task Name: {0} Task Start: {1} Task End: {2} Description: {3}", TaskName, TaskStart, TaskEnd, TaskDescription);
		}
	}
}
