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
		/// Reads the first object in the bytes; whatever follows it is ignored.
		/// </summary>
		public T DeSerializeObject<T>(byte[] bytes)
		{
			using (MemoryStream stream = new MemoryStream(bytes))
			{
				return DeSerializeObject<T>(stream);
			}
		}

		/// <summary>
		/// Reads the next object from the stream, and no byte past it, so an object that follows stays for the next call.
		/// A stream that has ended throws a SerializationException.
		/// </summary>
		public T DeSerializeObject<T>(Stream stream)
		{
			return (T)new BinaryFormatter().Deserialize(stream);
		}
	}
}
