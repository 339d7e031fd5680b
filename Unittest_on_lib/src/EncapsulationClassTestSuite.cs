using System;
using System.IO;
using RalroTor;
using NUnit.Framework;

namespace Unittest_on_lib
{
    [TestFixture]
    public class EncapsulationClassTestSuite
    {
        [Test]
        //A project too big for one 4096-byte read and a chat message written right behind it
        //go through the envelope and the serializer as the client's Network sends them, and
        //are read back whole, one at a time, from the stream as Network reads it.
        public void TestEncapsulationClass_ProjectData_RoundTrip()
        {
            ObjectToByteArray serializer = new ObjectToByteArray();
            ProjectData project = new ProjectData("Project 1", new DateTime(2026, 3, 1), new DateTime(2026, 3, 31), "Admin");
            for (int i = 0; i < 100; i++)
                project.AddTask(new Task(new DateTime(2026, 3, 10), new DateTime(2026, 3, 2), "Task " + i, "Dette er en test"));
            ChatMessageEncapsulation chatMessage = new ChatMessageEncapsulation("Admin");
            chatMessage.ChatMessageContent = "Hej";

            MemoryStream stream = new MemoryStream();
            byte[] sent = serializer.SerializeObject(new EncapsulationClass(project));
            stream.Write(sent, 0, sent.Length);
            Assert.Greater(sent.Length, 4096);
            sent = serializer.SerializeObject(new EncapsulationClass(chatMessage));
            stream.Write(sent, 0, sent.Length);
            stream.Position = 0;

            EncapsulationClass received = serializer.DeSerializeObject<EncapsulationClass>(stream);
            ProjectData receivedProject = serializer.DeSerializeObject<ProjectData>(received.SentObject);
            EncapsulationClass receivedChat = serializer.DeSerializeObject<EncapsulationClass>(stream);

            Assert.AreEqual(ObjectType.ProjectData, received.TypeCode);
            Assert.AreEqual(project.ToString(), receivedProject.ToString());
            Assert.AreEqual("Hej", serializer.DeSerializeObject<ChatMessageEncapsulation>(receivedChat.SentObject).ChatMessageContent);
        }
    }
}
