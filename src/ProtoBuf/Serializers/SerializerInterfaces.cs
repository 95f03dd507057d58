/*
 * Internal serializer contracts adding callbacks and instance creation, plus a proxy exposing a
 * serializer.
 */
using ProtoBuf.Meta;

namespace ProtoBuf.Serializers
{
	internal interface IProtoTypeSerializer : IProtoSerializer
	{
		bool HasCallbacks(TypeModel.CallbackType callbackType);

		bool CanCreateInstance();

		object CreateInstance(ProtoReader source);

		void Callback(object value, TypeModel.CallbackType callbackType, SerializationContext context);
	}

	internal interface ISerializerProxy
	{
		IProtoSerializer Serializer
		{
			get;
		}
	}
}
