using System;
using RalroTor;
using NUnit.Framework;

namespace Unittest_on_lib
{
    [TestFixture]
    public class EncapsulationClassTestSuite
    {
        [Test]
        //A project goes through the envelope and the serializer as the client's
        //Network sends it, and is read back from a whole 4096-byte read buffer.
        public void TestEncapsulationClass_ProjectData_RoundTrip()
        {
            ObjectToByteArray serializer = new ObjectToByteArray();
            ProjectData project = new ProjectData("Project 1", new DateTime(2026, 3, 1), new DateTime(2026, 3, 31), "Admin");
            project.AddTask(new Task(new DateTime(2026, 3, 10), new DateTime(2026, 3, 2), "Task 1", "Dette er en test"));

            byte[] bytes = new byte[4096];
            byte[] sent = serializer.SerializeObject(new EncapsulationClass(project));
            sent.CopyTo(bytes, 0);

            EncapsulationClass received = serializer.DeSerializeObject<EncapsulationClass>(bytes);
            ProjectData receivedProject = serializer.DeSerializeObject<ProjectData>(received.SentObject);

            Assert.AreEqual(ObjectType.ProjectData, received.TypeCode);
            Assert.AreEqual(project.ToString(), receivedProject.ToString());
        }
    }
}
