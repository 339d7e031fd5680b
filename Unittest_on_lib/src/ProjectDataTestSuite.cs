/*
 * Tests ProjectData's task list on projects built fresh with new, so unlike the collection tests
 * no state carries over between tests. Tasks are added either as Task objects or from values, and
 * the two paths treat a repeated name differently: the object overload replaces the earlier task,
 * while the value overload throws ArgumentException. DeleteTask removes a task by name and throws
 * ArgumentOutOfRangeException for a name that no task has. Both the Task constructor and the value
 * AddTask take the end date before the start date.
 */
using System;
using System.Linq;
using NUnit.Framework;
using RalroTor;

namespace Unittest_on_lib
{
    [TestFixture]
    public class ProjectDataTestSuite
    {
        [Test]
        [ExpectedException(typeof(ArgumentOutOfRangeException))]
        public void TestProjectData_DeleteTask_ExceptionThrown_TaskNotExist()
        {
            ProjectData DeleteTask_TestProject = new ProjectData("ProjektTest1", "Admin");
            // Start and end are both one reading of DateTime.Now here, so a zero-length task must
            // be accepted.
            DateTime now = DateTime.Now;
            Task TaskForTaskList1 = new Task(now, now, "Task 1");
            Task TaskForTaskList2 = new Task(now, now, "Task 2");

            DeleteTask_TestProject.AddTask(TaskForTaskList1);
            DeleteTask_TestProject.AddTask(TaskForTaskList2);

            // No task carries this name, so DeleteTask must throw.
            DeleteTask_TestProject.DeleteTask("Opan20");

        }

        [Test]
        public void TestProjectData_DeleteTask_TaskExists()
        {
            ProjectData DeleteTask_TestProject = new ProjectData("ProjektTest1", "Admin");
            DateTime now = DateTime.Now;
            Task TaskForTaskList1 = new Task(now, now, "Task 1");
            Task TaskForTaskList2 = new Task(now, now, "Task 2");

            DeleteTask_TestProject.AddTask(TaskForTaskList1);
            DeleteTask_TestProject.AddTask(TaskForTaskList2);

            // No assertion follows; the test passes as long as deleting an existing name does not
            // throw.
            DeleteTask_TestProject.DeleteTask("Task 1");
        }

        [Test]
        public void TestProjectData_AddTaskObject_TaskAdded()
        {
            ProjectData Project1 = new ProjectData("Project 1", "Admin");

            DateTime now = DateTime.Now;
            Task TaskForTaskList1 = new Task(now, now, "Task 1");

            Project1.AddTask(TaskForTaskList1);

            // Assert.Contains checks TaskList for an element equal to the added object.
            Assert.Contains(TaskForTaskList1, Project1.TaskList);
        }

        [Test]
        //Tests if the entered value/task is overridden successfully.
        public void TestProjectData_AddTaskObject_TaskOverridden()
        {
            ProjectData Project1 = new ProjectData("Project 1", "Admin");

            DateTime now = DateTime.Now;
            Task TaskForTaskList1 = new Task(now, now, "Task 1");
            Task TaskForTaskList2 = new Task(now, now, "Task 1");

            Project1.AddTask(TaskForTaskList1);
            Project1.AddTask(TaskForTaskList2);

            // The test passes only if slot 0 no longer holds the first object, so the same-named
            // second task must have taken its place instead of being appended behind it.
            Assert.AreNotEqual(TaskForTaskList1, Project1.TaskList[0]);
        }

        [Test]
        //This test tests if the system accepts
        //the task name validator
        [ExpectedException(typeof(ArgumentException))]
        public void TestProjectData_AddTaskValue_ExceptionThrown_AlreadyExists()
        {
            ProjectData Project1 = new ProjectData("Project 1", "Admin");
            string nameOfTask = "Task1";

            DateTime now = DateTime.Now;
            Project1.AddTask(now, now, nameOfTask, "Dette er en test");
            // A repeated name through the value overload must raise ArgumentException, unlike the
            // replacement the object overload performs.
            Project1.AddTask(now, now, nameOfTask, "Dette er endnu en test");
        }

        [Test]
        //This test tests if the value that the user has entered
        //successfully get assigned
        public void TestProjectData_AddTaskValue_TaskAdded()
        {
            string taskNameToBeAdded = "Task 1";

            ProjectData Project1 = new ProjectData("Project 1", "Admin");

            DateTime now = DateTime.Now;
            // No assertion follows; success means the value overload accepted a zero-length task
            // with a new name.
            Project1.AddTask(now, now, taskNameToBeAdded, "Dette er en test");
        }

        [Test]
        //A task by values from the 1st to the 10th keeps its start and end.
        public void TestProjectData_AddTaskValue_MultiDayTaskAdded()
        {
            ProjectData Project1 = new ProjectData("Project 1", "Admin");

            // The end comes first and the start second: the asserts read the 1st back as TaskStart
            // and the 10th as TaskEnd.
            Project1.AddTask(new DateTime(2026, 3, 10), new DateTime(2026, 3, 1), "Task 1", "Dette er en test");

            Assert.AreEqual(new DateTime(2026, 3, 1), Project1.TaskList[0].TaskStart);
            Assert.AreEqual(new DateTime(2026, 3, 10), Project1.TaskList[0].TaskEnd);
        }
    }
}
