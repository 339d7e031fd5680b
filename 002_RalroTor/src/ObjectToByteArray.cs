using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace RalroTor
{
	/// <summary>
	/// Turns [Serializable] objects into bytes for the network, and back.
	/// </summary>
	public class ObjectToByteArray
	{
		public byte[] SerializeObject(object objectToSerialize)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				new BinaryFormatter().Serialize(stream, objectToSerialize);
				return stream.ToArray();
			}
		}

		/// <summary>
		/// Reads the first object in the bytes; whatever follows it, such as the rest of a read buffer, is ignored.
		/// </summary>
		public T DeSerializeObject<T>(byte[] bytes)
		{
			using (MemoryStream stream = new MemoryStream(bytes))
			{
				return (T)new BinaryFormatter().Deserialize(stream);
			}
		}
	}
}
