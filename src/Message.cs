/*
 * One network packet. On construction the body is serialized into data, and then the whole
 * message, head included, is serialized again for the wire. FromBytes and Body reverse the two
 * steps.
 */
using System.IO;
using ProtoBuf;

namespace Net
{
    /// <summary>
    /// 网络包：包头和序列化后的包体，一个HTTP请求或回复正好一个。
    /// </summary>
    [ProtoContract]
    public class Message
    {
        [ProtoMember(1)] public MessageHead Head;
        [ProtoMember(2)] public byte[] data;

        public Message()
        {
        }

        public Message(MessageHead head, object body)
        {
            Head = head;
            using (MemoryStream stream = new MemoryStream())
            {
                // NonGeneric serializes by the body's runtime type, so any protobuf contract can
                // be passed as object.
                Serializer.NonGeneric.Serialize(stream, body);
                data = stream.ToArray();
            }
        }

        /// <summary>
        /// 按类型解出包体。
        /// </summary>
        public T Body<T>()
        {
            // Missing data is read as an empty body.
            return Serializer.Deserialize<T>(new MemoryStream(data ?? new byte[0]));
        }

        public byte[] ToBytes()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                Serializer.Serialize(stream, this);
                return stream.ToArray();
            }
        }

        public static Message FromBytes(byte[] bytes)
        {
            return Serializer.Deserialize<Message>(new MemoryStream(bytes));
        }
    }
}
