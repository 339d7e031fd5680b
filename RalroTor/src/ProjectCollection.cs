using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace RalroTor
{
	/// <summary>
	/// The client's store of projects; one instance, shared through Instance.
	/// </summary>
	public sealed class ProjectCollection
	{
		private static readonly ProjectCollection _Instance = new ProjectCollection();
		public static ProjectCollection Instance
		{
			get { return _Instance; }
		}

		private List<ProjectData> ProjectList = new List<ProjectData>();

		private ProjectCollection()
		{
		}

		/// <summary>
		/// If project name is null, empty or taken, it will bounce off.
		/// </summary>
		public void Add(string projectName, string adminName)
		{
			CheckNameIsFree(projectName);
			ProjectList.Add(new ProjectData(projectName, adminName));
		}

		/// <summary>
		/// If project name is null, empty or taken, it will bounce off.
		/// </summary>
		public void Add(string projectName, DateTime projectStart, DateTime projectEnd, string adminName)
		{
			CheckNameIsFree(projectName);
			ProjectList.Add(new ProjectData(projectName, projectStart, projectEnd, adminName));
		}

		/// <summary>
		/// If project name is taken, the existing project is replaced in its place; otherwise the project is added.
		/// </summary>
		public void Add(ProjectData project)
		{
			if (project.ProjectName == null)
				throw new ArgumentNullException("Project name cannot be null");

			int index = ProjectList.FindIndex(x => x.ProjectName == project.ProjectName);
			if (index >= 0)
				ProjectList[index] = project;
			else
				ProjectList.Add(project);
		}

		/// <summary>
		/// Deletes the project with the given name
		/// </summary>
		public void Remove(string projectName)
		{
			if (ProjectList.RemoveAll(x => x.ProjectName == projectName) == 0)
				throw new ArgumentOutOfRangeException("Project does not exist!");
		}

		public ProjectData FindProjectByName(string projectName)
		{
			ProjectData project = ProjectList.Find(x => x.ProjectName == projectName);
			if (projectName == null || project == null)
				throw new ArgumentException("Project does not exist!");
			return project;
		}

		/// <summary>
		/// The project's place in the order that GetObservableProjects lists
		/// </summary>
		public int IndexOf(ProjectData project)
		{
			return ProjectList.IndexOf(project);
		}

		public ObservableCollection<ProjectData> GetObservableProjects()
		{
			return new ObservableCollection<ProjectData>(ProjectList);
		}

		public ObservableCollection<Task> GetObservableTaskList(ProjectData project)
		{
			return FindProjectByName(project.ProjectName).GetObservableTasks();
		}

		/// <summary>
		/// Adds or replaces the task in the stored project of the same name. Its days must lie within the project's days.
		/// </summary>
		public void AddTaskToProject(ProjectData project, Task task)
		{
			ProjectData storedProject = FindProjectByName(project.ProjectName);
			if (task.TaskStart.Date < storedProject.ProjectStart.Date || task.TaskEnd.Date > storedProject.ProjectEnd.Date)
				throw new ArgumentOutOfRangeException("Task must be within the project period!");
			storedProject.AddTask(task);
		}

		private void CheckNameIsFree(string projectName)
		{
			if (string.IsNullOrWhiteSpace(projectName) || ProjectList.Exists(x => x.ProjectName == projectName))
				throw new ArgumentException("Project name is empty or does already exist!");
		}
	}
}
