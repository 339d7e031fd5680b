/*
 * Holds one chat message's text and its sender's name, and writes both into serialization data and
 * reads them back under the same two key strings.
 */
using System;
using System.Runtime.Serialization;

namespace RalroTor
{
	[Serializable]
	public class ChatMessageEncapsulation : ISerializable
	{
		public string ChatMessageContent { get; set; }
		public string UserName { get; private set; }

		public ChatMessageEncapsulation(string userNameIn)
		{
			// Only the sender name is set here; the message text stays null until it is assigned.
			this.UserName = userNameIn;
		}

		//Needed ISerializable
		public ChatMessageEncapsulation(SerializationInfo info, StreamingContext ctxt)
		{
			ChatMessageContent = (string)info.GetValue("ChatMessageContent", typeof(string));
			UserName = (string)info.GetValue("UserName", typeof(string));
		}

		//Needed ISerializable
		public virtual void GetObjectData(SerializationInfo info, StreamingContext ctxt)
		{
			info.AddValue("ChatMessageContent", ChatMessageContent);
			info.AddValue("UserName", UserName);
		}
	}
}
