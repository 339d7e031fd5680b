using System;

namespace RalroTor
{
	/// <summary>
	/// What an EncapsulationClass carries. CreateUser is a User sent to be created rather than logged in.
	/// </summary>
	public enum ObjectType
	{
		ProjectData,
		ChatMessageEncapsulation,
		User,
		CreateUser
	}

	/// <summary>
	/// The envelope that every message between client and server travels in: the type and the serialized object.
	/// </summary>
	[Serializable]
	public class EncapsulationClass
	{
		public ObjectType TypeCode { get; private set; }
		public byte[] SentObject { get; private set; }

		public EncapsulationClass(ProjectData projectIn)
		{
			TypeCode = ObjectType.ProjectData;
			SentObject = new ObjectToByteArray().SerializeObject(projectIn);
		}

		public EncapsulationClass(ChatMessageEncapsulation chatMessageIn)
		{
			TypeCode = ObjectType.ChatMessageEncapsulation;
			SentObject = new ObjectToByteArray().SerializeObject(chatMessageIn);
		}

		public EncapsulationClass(User userIn)
		{
			TypeCode = ObjectType.User;
			SentObject = new ObjectToByteArray().SerializeObject(userIn);
		}

		/// <summary>
		/// Marks the User inside as one to create, not to log in.
		/// </summary>
		public void SetAsCreateUser()
		{
			TypeCode = ObjectType.CreateUser;
		}
	}
}
