using System;
using System.Runtime.Serialization;

namespace RalroTor
{
	[Serializable]
	public class User
	{
		private string _username;
		/// <summary>
		/// Encapsulated username, cannot be empty and must be 3 characters or longer. (getter/setter)
		/// </summary>
		public string Username
		{
			get { return _username; }

			set
			{
				int minLengthUsername = 3;
				// The whitespace check runs first, so a null value never reaches value.Length
				// below.
				if (string.IsNullOrWhiteSpace(value)) { throw new ArgumentNullException("Username cannot be empty or whitespace"); }
				if (value.Length < minLengthUsername) { throw new ArgumentOutOfRangeException("Username has to be at least " + minLengthUsername + " characters long"); }
				_username = value;
			}
		}

		private string _password;
		/// <summary>
		/// Encapsulated password, cannot be empty and must be 6 characters or longer. (getter/setter)
		/// </summary>
		public string Password
		{
			get { return _password; }
			set
			{
				int minLengthPassword = 6;
				if (string.IsNullOrWhiteSpace(value)) { throw new ArgumentNullException("Password cannot be empty or whitespace"); }
				if (value.Length < minLengthPassword) { throw new ArgumentOutOfRangeException("Password must be at least " + minLengthPassword + "characters long!"); }
				_password = value;
			}
		}

		/// <summary>
		/// Flag used to determine if the user has the right credentials.
		/// </summary>
		public bool isValid { get; private set; }

		/// <summary>
		/// Leaves isValid false; only the three-argument constructor or deserialization sets it.
		/// </summary>
		public User(string username, string password)
		{
			// Username is set first, so an invalid username throws before the password is checked.
			Username = username;
			Password = password;
		}

		public User(string username, string password, bool validIn)
		{
			Username = username;
			Password = password;
			isValid = validIn;
		}
		//Needed ISerializable
		public User(SerializationInfo info, StreamingContext ctxt)
		{
			// Writes the fields directly, so the setters' length checks are not applied to
			// deserialized values.
			_username = (string)info.GetValue("_username", typeof(string));
			_password = (string)info.GetValue("_password", typeof(string));
			isValid = (bool)info.GetValue("isValid", typeof(bool));
		}

		//Needed ISerializable
		public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
		{
			// Keys must match those read in the deserialization constructor.
			info.AddValue("_username", _username);
			info.AddValue("_password", _password);
			info.AddValue("isValid", isValid);
		}
	}
}
