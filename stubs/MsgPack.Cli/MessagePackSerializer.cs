// Stand-in for MsgPack.Cli (not served): the serializer calls the web makes, handing on to the MessagePack package.
using System.IO;
using MessagePack;
using MessagePack.Resolvers;

namespace MsgPack.Serialization
{
    public enum SerializationMethod
    {
        Array,
        Map
    }

    public sealed class SerializationContext
    {
        public static SerializationContext Default { get; } = new SerializationContext();

        public SerializationMethod SerializationMethod { get; set; }
    }

    public static class MessagePackSerializer
    {
        public static MessagePackSerializer<T> Get<T>()
        {
            return new MessagePackSerializer<T>(SerializationContext.Default);
        }
    }

    /// <summary>
    /// Packs objects by their public properties as maps keyed by property name (the Map method the
    /// web sets).
    /// </summary>
    public sealed class MessagePackSerializer<T>
    {
        internal MessagePackSerializer(SerializationContext context)
        {
        }

        public void Pack(Stream stream, T objectTree)
        {
            MessagePack.MessagePackSerializer.Serialize(stream, objectTree, MessagePackSerializerOptions.Standard.WithResolver(ContractlessStandardResolver.Instance));
        }
    }
}
