using System;
using RalroTor;
using NUnit.Framework;

namespace Unittest_on_lib
{
    /// <summary>
    /// The Task constructor takes the end time first and the start time second, so each test below
    /// passes arguments in that order.
    /// </summary>
    [TestFixture]
    public class TaskTestSuite
    {
        [Test]
        //Testing if the inputted value for "endTime" is larger than the "startTime" variable - this is considered a valid input
        public void TestTask_TaskEnd_LargerThanStart()
        {
            // The year 3013 keeps the end time after DateTime.Now, however long the suite keeps
            // running.
            DateTime timeToTest = new DateTime(3013, 06, 25);
            Task TestTask = new Task(timeToTest, DateTime.Now, "Navn1", "Dette er en test");

            // This assertion only checks the chosen date against the clock. The test passes
            // because the constructor does not throw.
            Assert.IsTrue(timeToTest > DateTime.Now);
        }

        //The exception is expected, as an input for a task with
        //a smaller value for "elapsed" property is entered.
        [ExpectedException(typeof(ArgumentOutOfRangeException))]
        [Test]
        public void TestTask_TaskEnd_ExceptionThrown_EndTimeSmallerThanStart()
        {
            // A 2012 end date is earlier than DateTime.Now as the start, which the constructor
            // must reject.
            DateTime timeToTest = new DateTime(2012, 06, 25);
            Task TestTask = new Task(timeToTest, DateTime.Now, "Navn1", "Dette er en test");
        }

        //Description is similar to the same test name above,
        //but tests for an uninitiated variable instead.
        [Test]
        [ExpectedException(typeof(ArgumentOutOfRangeException))]
        public void TestTask_TaskEnd_ExceptionThrown_EndTimeIsZero()
        {
            // new DateTime() is DateTime.MinValue, so it is always earlier than the start and must
            // be rejected.
            Task TestTask = new Task(new DateTime(), DateTime.Now, "Navn1", "Dette er en test");
        }

        [Test]
        //In this test, the "startTime" variable is tested, which is
        //expected to have a lower value than "endTime".
        public void TestTask_TaskStart_LowerThanEnd()
        {
            // The year 1013 keeps the start time before DateTime.Now as the end time.
            DateTime timeToTest = new DateTime(1013, 06, 25);
            Task TestTask = new Task(DateTime.Now, timeToTest, "Navn1", "Dette er en test");

            Assert.IsTrue(timeToTest < DateTime.Now);
        }

        //Test if exception is thrown when the user inputs invalid values
        //for start time. This should throw an exception, as the input
        //value is set to 0.
        [Test]
        [ExpectedException(typeof(ArgumentOutOfRangeException))]
        public void TestTask_TaskStart_ExceptionThrown_StartTimeNotDefined()
        {
            // DateTime.MinValue as the start must be rejected even though it is earlier than the
            // end time.
            Task TestTask = new Task(DateTime.Now, new DateTime(), "Navn1", "Dette er en test");
        }

        //Test if exception is thrown if the name of the task isn't defined
        [Test]
        [ExpectedException(typeof(ArgumentNullException))]
        public void TestTask_TaskName_ExceptionThrown_NullOrWhitespace()
        {
            // The exception may come from the constructor or from AddTask. Either one passes the
            // test, because ExpectedException only checks the exception type.
            ProjectData Project1 = new ProjectData("Project 1", "Admin");

            Task Task1 = new Task(DateTime.Now, DateTime.Now, "", "");

            Project1.AddTask(Task1);
        }
    }
}
