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

		public EncapsulationClass(ProjectData projectIn) : this(ObjectType.ProjectData, projectIn)
		{
		}

		public EncapsulationClass(ChatMessageEncapsulation chatMessageIn) : this(ObjectType.ChatMessageEncapsulation, chatMessageIn)
		{
		}

		public EncapsulationClass(User userIn) : this(ObjectType.User, userIn)
		{
		}

		private EncapsulationClass(ObjectType typeCode, object objectToSend)
		{
			TypeCode = typeCode;
			SentObject = new ObjectToByteArray().SerializeObject(objectToSend);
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
