/*
 * Tests the project store reached through ProjectCollection.Instance: that it is a singleton, the
 * three Add overloads, Remove, FindProjectByName, and adding tasks within a project's dates. Every
 * test reads the same instance and none clears it, so projects added in one test, such as "Project
 * 1", stay in the store for later tests in the run. Failure cases are declared with
 * ExpectedException, so a test passes if any call in its body throws that type and fails if none
 * does. The by-name Add overloads are expected to reject a repeated name, while the object
 * overload is expected to replace the stored project.
 */
using System;
using System.Collections.Generic;
using RalroTor;
using NUnit.Framework;

namespace Unittest_on_lib
{
    [TestFixture]
    public class ProjectCollectionTestSuite
    {
        [Test]
        //Parameters: none
        //Tests the singleton design pattern, which is to
        //make sure there's never more than one instance
        //of a class at a time.
        public void TestProjectCollection_Constructor_IsASingleton()
        {
            ProjectCollection ProjectCollectionNewInstance1 = ProjectCollection.Instance;
            ProjectCollection ProjectCollectionAlreadyInstanciated = ProjectCollection.Instance;

            // AreEqual compares through the type's Equals; the test passes when both reads of
            // Instance give the same collection.
            Assert.AreEqual(ProjectCollectionNewInstance1, ProjectCollectionAlreadyInstanciated);
        }


        [Test]
        //This method overloads the add with first parameter as string only
        //Parameters: First parameter project name
        [ExpectedException(typeof(ArgumentException))]
        public void TestProjectCollection_AddProjectByName_ExceptionThrown_IsNullOrWhitespace()
        {
            string TestedName = null;

            ProjectCollection ProjectCollectionNewInstance1 = ProjectCollection.Instance;
            // A null name must raise ArgumentException; the second argument "Admin" goes with
            // every project here and in the ProjectData constructors below.
            ProjectCollectionNewInstance1.Add(TestedName, "Admin");
        }

        [ExpectedException(typeof(ArgumentException))]
        [Test]
        public void TestProjectCollection_AddProjectByName_ExceptionThrown_AlreadyExists()
        {
            string TestedName = "Project 1";
            ProjectCollection ProjectCollectionNewInstance1 = ProjectCollection.Instance;

            ProjectCollectionNewInstance1.Add(TestedName, "Admin");
            // Because the store keeps projects between tests, the name may already be present
            // before the first Add; the expected exception is met whichever of the two calls
            // throws.
            ProjectCollectionNewInstance1.Add(TestedName, "Admin");
        }

        //This method overloads the add with the parameters:
        //project name and time
        [Test]
        [ExpectedException(typeof(ArgumentException))]
        public void TestProjectCollection_AddProjectByNameAndDate_ExceptionThrown_IsNullOrWhitespace()
        {
            string TestedName = null;
            DateTime TestedDate = DateTime.Now;

            ProjectCollection ProjectCollectionNewInstance1 = ProjectCollection.Instance;

            // The same DateTime fills both date arguments, so the project spans no time and the
            // name is the input under test.
            ProjectCollectionNewInstance1.Add(TestedName, TestedDate, TestedDate, "Admin");
        }

        [Test]
        [ExpectedException(typeof(ArgumentException))]
        public void TestProjectCollection_AddProjectByNameAndDate_ExceptionThrown_AlreadyExists()
        {
            string TestedName = "Project 1";
            DateTime TestedDate = DateTime.Now;

            ProjectCollection ProjectCollectionNewInstance1 = ProjectCollection.Instance;

            ProjectCollectionNewInstance1.Add(TestedName, TestedDate, TestedDate, "Admin");
            // The same duplicate-name case as the name-only overload, taken through the dated
            // overload.
            ProjectCollectionNewInstance1.Add(TestedName, TestedDate, TestedDate, "Admin");
        }

        //This method overloads the add with one parameter - the entire class object
        [Test]
        [ExpectedException(typeof(ArgumentNullException))]
        public void TestProjectCollection_AddProjectByObject_ExceptionThrown_IsNull()
        {
            ProjectCollection ProjectCollectionNewInstance1 = ProjectCollection.Instance;

            // The null name reaches either the ProjectData constructor or Add, and
            // ArgumentNullException from either one satisfies the test.
            ProjectData ProjectDataTest1 = new ProjectData(null, "Admin");

            ProjectCollectionNewInstance1.Add(ProjectDataTest1);
        }

        [Test]
        //Test if a new project got successfully added
        public void TestProjectCollection_AddProjectByObject_NewProjectAdded()
        {
            ProjectCollection ProjectCollectionNewInstance1 = ProjectCollection.Instance;
            ProjectData ProjectDataTest1 = new ProjectData("Project 1", "Admin");

            ProjectCollectionNewInstance1.Add(ProjectDataTest1);
            // FindProjectByName must return the object just added when looked up by that object's
            // own ProjectName.
            Assert.AreEqual(ProjectDataTest1, ProjectCollectionNewInstance1.FindProjectByName(ProjectDataTest1.ProjectName));
        }

        [Test]
        public void TestProjectCollection_AddProjectByObject_ProjectOverridden()
        {
            ProjectCollection ProjectCollectionNewInstance1 = ProjectCollection.Instance;
            ProjectData ProjectDataTest1 = new ProjectData("Project 1", "Admin");
            ProjectData ProjectDataTest2 = new ProjectData("Project 1", "Admin");

            ProjectCollectionNewInstance1.Add(ProjectDataTest1);
            ProjectCollectionNewInstance1.Add(ProjectDataTest2);
            // Two separately built projects share one name; the test passes when the lookup no
            // longer returns the first, so the object overload replaced the entry instead of
            // throwing as the by-name overloads do.
            Assert.AreNotEqual(ProjectDataTest1, ProjectCollectionNewInstance1.FindProjectByName(ProjectDataTest1.ProjectName));
        }

        //Test if remove method is throwing an exception
        [Test]
        [ExpectedException(typeof(ArgumentOutOfRangeException))]
        public void TestProjectCollection_RemoveProject_ExceptionThrown_DoesntExist()
        {
            ProjectCollection ProjectCollectionNewInstance1 = ProjectCollection.Instance;
            ProjectData ProjectDataTest1 = new ProjectData("Project 1", "Admin");
            string projectNameTest = "Project 2";

            ProjectCollectionNewInstance1.Add(ProjectDataTest1);

            // Removing an absent name is expected to raise ArgumentOutOfRangeException, while
            // looking up an absent name further down raises ArgumentException.
            ProjectCollectionNewInstance1.Remove(projectNameTest);
        }

        //Test if exception is thrown
        [Test]
        [ExpectedException(typeof(ArgumentException))]
        public void TestProjectCollection_FindProjectByName_ExceptionThrown_IsNull()
        {
            ProjectCollection ProjectCollectionNewInstance1 = ProjectCollection.Instance;
            ProjectData ProjectDataTest1 = new ProjectData("Project 1", "Admin");
            string projectNameTest = null;

            ProjectCollectionNewInstance1.Add(ProjectDataTest1);

            // A null name passed to the lookup must raise ArgumentException.
            ProjectCollectionNewInstance1.FindProjectByName(projectNameTest);
        }

        [Test]
        [ExpectedException(typeof(ArgumentException))]
        //Test if an exception is thrown when the entered
        //string "does not exist".
        public void TestProjectCollection_FindProjectByName_ExceptionThrown_DoesntExist()
        {
            ProjectCollection ProjectCollectionNewInstance1 = ProjectCollection.Instance;
            ProjectData ProjectDataTest1 = new ProjectData("Project 1", "Admin");
            string projectNameTest = "Project 2";

            ProjectCollectionNewInstance1.Add(ProjectDataTest1);

            ProjectCollectionNewInstance1.FindProjectByName(projectNameTest);
        }

        //Test if the entered value is found
        [Test]
        public void TestProjectCollection_FindProjectByName_ProjectFound()
        {
            ProjectCollection ProjectCollectionNewInstance1 = ProjectCollection.Instance;
            ProjectData ProjectDataTest1 = new ProjectData("Project 1", "Admin");

            ProjectCollectionNewInstance1.Add(ProjectDataTest1);
            Assert.AreEqual(ProjectDataTest1, ProjectCollectionNewInstance1.FindProjectByName(ProjectDataTest1.ProjectName));
        }

        //A task within the project's days is added to the stored project;
        //one that ends after the project is refused.
        [Test]
        [ExpectedException(typeof(ArgumentOutOfRangeException))]
        public void TestProjectCollection_AddTaskToProject_ExceptionThrown_OutsideProjectPeriod()
        {
            ProjectCollection ProjectCollectionNewInstance1 = ProjectCollection.Instance;
            ProjectData ProjectDataTest1 = new ProjectData("Period project", new DateTime(2026, 3, 1), new DateTime(2026, 3, 10), "Admin");
            ProjectCollectionNewInstance1.Add(ProjectDataTest1);

            // The Task constructor takes the end first and the start second, as the ProjectData
            // tests confirm, so Task 1 runs from the 1st to the 10th of March.
            ProjectCollectionNewInstance1.AddTaskToProject(ProjectDataTest1, new Task(new DateTime(2026, 3, 10), new DateTime(2026, 3, 1), "Task 1"));
            // The task list read back for the project holds exactly one entry, so the in-range
            // task was stored before the next call.
            Assert.AreEqual(1, ProjectCollectionNewInstance1.GetObservableTaskList(ProjectDataTest1).Count);

            // Task 2 ends on the 11th, one day after the project's last date, and must raise
            // ArgumentOutOfRangeException; if the first call had thrown instead, the count check
            // would be skipped but the test would still pass.
            ProjectCollectionNewInstance1.AddTaskToProject(ProjectDataTest1, new Task(new DateTime(2026, 3, 11), new DateTime(2026, 3, 1), "Task 2"));
        }
    }
}
