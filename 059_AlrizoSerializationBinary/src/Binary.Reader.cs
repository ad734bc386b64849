/*
 * Reads values back from a tagged binary stream. Each value starts with one SerializeTypeCode
 * byte, and DeserializeValue dispatches on it to a reader for that kind, recursing for nested
 * values. Shareable objects carry an object id that DeserializeObjectRef resolves against the
 * ReaderContext, which also holds the string and type tables and the per-type member tables, so
 * one context must follow a stream in write order. Collections and objects are created,
 * registered, then filled, with OnDeserializing and OnDeserialized run around the fill. Members
 * flagged for content are filled in place through DeserializeContent.
 */
using Alrizo.Serialization.Binary.Internal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;
using static Alrizo.Serialization.Binary.Internal.SerializableHelper;
using static Alrizo.Serialization.Binary.Internal.SerializeTypeCode;
using System.Collections.ObjectModel;

#pragma warning disable IDE0079 // Remove unnecessary suppression
#pragma warning disable CA1032 // Implement standard exception constructors
#pragma warning disable CA1845 // Use span-based 'string.Concat'

namespace Alrizo.Serialization.Binary
{

    public static class Reader
    {
        /// <summary>
        /// Shared by the ISerializable and surrogate readers to build SerializationInfo, so their
        /// member values can be converted when read back as another type.
        /// </summary>
        private static readonly IFormatterConverter _serializationConverter = new FormatterConverter();

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static string ReadStringNullable(this BinaryReader reader)
        {
            // A flag byte comes before the string: 0 means null and nothing more is read, while
            // any other value means a length-prefixed string follows.
            var hasValue = reader.ReadByte() != 0;
            return hasValue
                ? reader.ReadString()
                : null;
        }

        public static object DeserializeValue(this BinaryReader reader, SerializerOptions options = null)
        {
            // A fresh context is built for each call, so object ids, interned strings and types
            // are not shared between calls. Use the ReaderContext overload to read several values
            // from one stream.
            return DeserializeValue(reader, new ReaderContext(options));
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static object DeserializeValue(this BinaryReader reader, ReaderContext context)
        {
            // Composite kinds below call back into this method once per nested value, so the
            // stream is consumed depth first in write order.
            var serializeType = (SerializeTypeCode)reader.ReadByte();
            switch (serializeType)
            {
                // These codes only mark member slots inside object payloads, which
                // DeserializeObject and DeserializeMemberInit read themselves. Meeting one here
                // means the reader is out of step with the stream.
                case SerializeTypeCode.SkipMember:
                case SerializeTypeCode.WriteMember:
                    throw new InvalidOperationException("can't reach this position");
                case SerializeTypeCode.Null:
                    return null;
                case SerializeTypeCode.DBNull:
                    return global::System.DBNull.Value;
                case SerializeTypeCode.False:
                    return false;
                case SerializeTypeCode.True:
                    return true;
                case SerializeTypeCode.Byte:
                    return reader.ReadByte();
                case SerializeTypeCode.SByte:
                    return reader.ReadSByte();
                case SerializeTypeCode.Char:
                    return reader.ReadChar();
                case SerializeTypeCode.Int16:
                    return reader.ReadInt16();
                case SerializeTypeCode.UInt16:
                    return reader.ReadUInt16();
                case SerializeTypeCode.Int32:
                    return reader.ReadInt32();
                case SerializeTypeCode.UInt32:
                    return reader.ReadUInt32();
                case SerializeTypeCode.Int64:
                    return reader.ReadInt64();
                case SerializeTypeCode.UInt64:
                    return reader.ReadUInt64();
                case SerializeTypeCode.Single:
                    return reader.ReadSingle();
                case SerializeTypeCode.Double:
                    return reader.ReadDouble();
                case SerializeTypeCode.Decimal:
                    return reader.ReadDecimal();
                case SerializeTypeCode.String:
                    return reader.ReadString();
                case SerializeTypeCode.DateTime:
                    // FromBinary unpacks the 64-bit form, which keeps the Kind along with the
                    // ticks.
                    return System.DateTime.FromBinary(reader.ReadInt64());
                case SerializeTypeCode.DateTimeOffset:
                    {
                        // Stored as date-time ticks followed by offset ticks. The DateTime built
                        // here has Unspecified kind, which DateTimeOffset accepts with any valid
                        // offset.
                        var dateTime = new System.DateTime(reader.ReadInt64());
                        var timeSpan = new System.TimeSpan(reader.ReadInt64());
                        return new System.DateTimeOffset(dateTime, timeSpan);
                    }
                case SerializeTypeCode.TimeSpan:
                    return new System.TimeSpan(reader.ReadInt64());
                case SerializeTypeCode.Guid:
                    // A Guid is its raw 16 bytes, with no length prefix.
                    return new System.Guid(reader.ReadBytes(16));
                case SerializeTypeCode.Enum:
                    // The enum type comes first, then the underlying number as a full tagged
                    // value. ToObject turns, for example, Int32 2 into that enum's value 2.
                    return System.Enum.ToObject(DeserializeType(reader, context),
                        DeserializeValue(reader, context));
                case SerializeTypeCode.Type:
                    return DeserializeType(reader, context);
                case SerializeTypeCode.PropertyInfo:
                    return DeserializeProperty(reader, context);
                case SerializeTypeCode.FieldInfo:
                    return DeserializeField(reader, context);
                case SerializeTypeCode.Method:
                    return DeserializeMethod(reader, context);
                case SerializeTypeCode.Array:
                    return DeserializeArray(reader, context);
                case SerializeTypeCode.FixedSizeTypeArray:
                    return DeserializeFixedSizeTypeArray(reader, context);
                case SerializeTypeCode.ISerializable:
                    return DeserializeISerializable(reader, context);
                case SerializeTypeCode.IBinarySerializable:
                    return DeserializeIBinarySerializable(reader, context);
                case SerializeTypeCode.Expando:
                    return DeserializeExpando(reader, context);
                case SerializeTypeCode.Dictionary:
                    return DeserializeDictionary(reader, context);
                case SerializeTypeCode.DictionaryInterface:
                    return DeserializeDictionaryInterface(reader, context);
                case SerializeTypeCode.Enumerable:
                    return DeserializeEnumerable(reader, context);
                case SerializeTypeCode.StringIntern:
                    return DeserializeStringIntern(reader, context);
                case SerializeTypeCode.StringConverter:
                    {
                        // The target type is read before the text. The result is whatever
                        // TryConvertFromString puts in its out parameter.
                        var type = DeserializeType(reader, context);
                        var value = reader.ReadString();

                        Helper.TryConvertFromString(type, value, out var result);
                        return result;
                    }
                case SerializeTypeCode.ISerializationSurrogate:
                    return DeserializeISerializationSurrogate(reader, context);
                case SerializeTypeCode.Object:
                    return DeserializeObject(reader, context);

                default:
                    throw new InvalidOperationException("Unrecognized typecode");
            }
        }

        public static Type DeserializeType(this BinaryReader reader, ReaderContext context)
            => DeserializeType(reader, context, out _);

        /// <summary>
        /// Type references go through the context's type table, which is also given the string
        /// table. Both must therefore see the stream in write order.
        /// </summary>
        public static Type DeserializeType(this BinaryReader reader, ReaderContext context, out bool isNew)
            => context.TypeDictionary.Read(reader, context.StringDictionary, out isNew);

        internal static MethodBase DeserializeMethod(this BinaryReader reader, ReaderContext context)
        {
            var type = DeserializeType(reader, context);

            // In strict mode the stream holds only a metadata token, resolved in the declaring
            // type's module. Tokens are module-specific, so this only works against the same
            // module build the writer used.
            if (!context.Options.AllowMismatchedAssemblies)
                return type.Module.ResolveMethod(reader.ReadInt32());

            var methodName = reader.ReadString();
            // Otherwise come the name, then the parameter types and the generic arguments, each
            // list as an Int32 count and that many type references. Both lists are always read,
            // which keeps the stream aligned even when the method is not generic.
            var parameterTypes = System.Linq.Enumerable.Range(0, reader.ReadInt32()).Select(_ => DeserializeType(reader, context)).ToArray();
            var genericArguments = System.Linq.Enumerable.Range(0, reader.ReadInt32()).Select(_ => DeserializeType(reader, context)).ToArray();

            // An exact signature match is tried first. Failing that, the first public method with
            // the same name and parameter count is taken, whatever its parameter types.
            var method = type.GetMethod(methodName, Helper.BindingInstance | BindingFlags.Static, null, parameterTypes, null);
            if (method == null)
                method = type.GetMethods().Where(x => x.Name == methodName && x.GetParameters().Length == parameterTypes.Length).FirstOrDefault();
            // An open generic definition is closed over the generic arguments read above.
            if (method != null && method.IsGenericMethod)
                method = method.MakeGenericMethod(genericArguments);
            return method ?? throw new InvalidOperationException($"Cannot resolve method {methodName} {string.Join(",", parameterTypes.Cast<object>())} in type {type.FriendlyName()}.");
        }

        internal static PropertyInfo DeserializeProperty(this BinaryReader reader, ReaderContext context)
        {
            var type = DeserializeType(reader, context);

            if (!context.Options.AllowMismatchedAssemblies)
            {
                // The module check keeps a token from another module from matching. No match gives
                // null rather than an exception.
                var token = reader.ReadInt32();
                return type.GetProperties(Helper.BindingInstance | BindingFlags.Static)
                    .FirstOrDefault(x => x.MetadataToken == token && x.Module == type.Module);
            }

            var propertyName = reader.ReadString();
            return type.GetProperty(propertyName, Helper.BindingInstance | BindingFlags.Static)
                ?? throw new InvalidOperationException($"Cannot resolve property {propertyName} in type {type.FriendlyName()}.");
        }

        internal static FieldInfo DeserializeField(this BinaryReader reader, ReaderContext context)
        {
            var type = DeserializeType(reader, context);

            if (!context.Options.AllowMismatchedAssemblies)
                return type.Module.ResolveMember(reader.ReadInt32()) as FieldInfo;

            var fieldName = reader.ReadString();
            // The name lookup uses Helper.BindingInstance without adding Static, unlike the
            // property and method lookups.
            return type.GetField(fieldName, Helper.BindingInstance)
                ?? throw new InvalidOperationException($"Cannot resolve field {fieldName} in type {type.FriendlyName()}.");
        }

        internal static object DeserializeArray(this BinaryReader reader, ReaderContext context)
        {
            // On a back reference the existing array is returned. Otherwise the payload follows:
            // element type, Int32 length, then one tagged value per element.
            var result = reader.DeserializeObjectRef(context, out var id);
            if (result != null) return result;

            var elementType = DeserializeType(reader, context);
            var len = reader.ReadInt32();
            var array = System.Array.CreateInstance(elementType, len);
            // The empty array is registered before its elements, so an element that points back to
            // the array resolves to it.
            context.AddObjectIf(id, array);
            for (var i = 0; i < len; i++)
                array.SetValue(DeserializeValue(reader, context), i);
            return array;
        }

        internal static object DeserializeFixedSizeTypeArray(this BinaryReader reader, ReaderContext context)
        {
            var result = reader.DeserializeObjectRef(context, out var id);
            if (result != null) return result;

            // The helper reads the whole array in one step, and the array is registered only
            // afterwards.
            var array = Helper.ReadFixedSizeArray(reader);
            context.AddObjectIf(id, array);
            return array;
        }

        internal static object DeserializeIBinarySerializable(this BinaryReader reader, ReaderContext context)
        {
            var result = reader.DeserializeObjectRef(context, out var id);
            if (result != null) return result;

            var type = reader.DeserializeType(context);
            // The helper's constructor takes the reader and the context, so the type reads its own
            // payload. Without such a constructor the result stays null, and null is registered
            // under the id.
            var ctor = Helper.GetIBinarySerializableConstructor(type);
            if (ctor != null)
            {
                result = ctor(new object[] { reader, context });
            }

            // Registration comes after construction, so a reference to this id from inside its own
            // payload finds no entry.
            context.AddObjectIf(id, result);
            return result;
        }

        internal static object DeserializeISerializable(this BinaryReader reader, ReaderContext context)
        {
            var result = DeserializeObjectRef(reader, context, out var id);
            if (result != null)
                return result;

            var type = DeserializeType(reader, context);
            // Payload: type, Int32 member count, then for each member its name, its declared type
            // and its tagged value.
            var memberCount = reader.ReadInt32();

            var info = new SerializationInfo(type, _serializationConverter);

            for (var i = 0; i < memberCount; ++i)
            {
                var name = reader.ReadString();
                var memberType = reader.DeserializeType(context);
                var value = reader.DeserializeValue(context);

                info.AddValue(name, value, memberType);
            }

            // The helper finds the (SerializationInfo, StreamingContext) constructor, and the
            // result is null when there is none. The StreamingContext carries this ReaderContext
            // as its Context.
            result = Helper.GetISerializableConstructor(type)?.Invoke(new object[] { info, context.StreamingContext });

            // The callback runs at once with a null sender, before the object is registered under
            // its id.
            if (result is IDeserializationCallback deserializationCallback)
                deserializationCallback.OnDeserialization(null);

            context.AddObjectIf(id, result);
            return result;
        }

        internal static object DeserializeISerializationSurrogate(this BinaryReader reader, ReaderContext context)
        {
            var result = reader.DeserializeObjectRef(context, out var id);
            if (result != null) return result;

            // The layout matches the ISerializable reader, but the object is rebuilt by the
            // surrogate that the options hold for this type.
            var type = DeserializeType(reader, context);
            var memberCount = reader.ReadInt32();

            var info = new SerializationInfo(type, _serializationConverter);

            for (var i = 0; i < memberCount; ++i)
            {
                var name = reader.ReadString();
                var memberType = reader.DeserializeType(context);
                var value = reader.DeserializeValue(context);

                info.AddValue(name, value, memberType);
            }

            var surrogate = context.GetSurrogate(type);
            if (surrogate == null)
                throw new InvalidOperationException($"Expected ISerializeSurrogate for {type}");

            // The surrogate receives the options' existing instance if nothing in this context has
            // claimed it yet, otherwise null. The selector argument is null.
            result = surrogate.SetObjectData(context.GetExistingInstance(), info, context.StreamingContext, null);
            context.AddObjectIf(id, result);
            return result;
        }

        internal static object DeserializeDictionary(this BinaryReader reader, ReaderContext context, object content = null)
        {
            var hasContent = content != null;
            // A non-null content is an existing dictionary filled in place, as DeserializeContent
            // does for members. Its runtime type replaces the type reference, which is then absent
            // from the stream, though the object id still comes first.
            var result = reader.DeserializeObjectRef(context, out var id);
            if (result != null) return result;

            var type = hasContent ? content.GetType() : reader.DeserializeType(context);
            var count = reader.ReadInt32();
            // A new dictionary is created through a one-argument constructor given the count, such
            // as the capacity constructor of Dictionary<TKey,TValue> or Hashtable.
            result = hasContent ? content : Activator.CreateInstance(type, count);
            // It is registered before its entries, so keys or values that point back to it resolve
            // to it.
            context.AddObjectIf(id, result);
            result.OnDeserializing(context.StreamingContext);
            var dict = result as IDictionary;
            for (var i = 0; i < count; ++i)
            {
                var key = reader.DeserializeValue(context);
                var value = reader.DeserializeValue(context);
                // Entries go through the non-generic IDictionary.Add, so the type must implement
                // IDictionary when count is above zero. A repeated key fails as that dictionary's
                // Add fails.
                dict.Add(key, value);
            }
            result.OnDeserialized(context.StreamingContext);
            return result;
        }

        internal static object DeserializeDictionaryInterface(this BinaryReader reader, ReaderContext context, object content = null)
        {
            var hasContent = content != null;
            var result = reader.DeserializeObjectRef(context, out var id);
            if (result != null) return result;
            var type = hasContent ? content.GetType() : reader.DeserializeType(context);
            var count = reader.ReadInt32();
            // The helper gives the generic dictionary interface and its key and value types. These
            // are used both to find Add and to build the read-only case.
            var types = Helper.GetKeyValuePairType(type);

            void ReadDictionary(object dictionaryInstance, int count)
            {
                // Add(TKey, TValue) is looked up on the interface type, and its invoker is built
                // once per call to ReadDictionary.
                var addMethodInfo = types.DictionaryInterfaceType.GetMethod("Add", new[] { types.KeyType, types.ValueType });
                var invoker = Helper.GetMethodInvoker.Invoke(addMethodInfo);
                for (var i = 0; i < count; ++i)
                {
                    var key = reader.DeserializeValue(context);
                    var value = reader.DeserializeValue(context);
                    invoker(dictionaryInstance, new object[] { key, value });
                }
            }

            result = content;
            object tempDictionary = null;

            if (!hasContent)
            {
                // ReadOnlyDictionary is not creatable using runtime serialization and cant be ctor filled.
                // This won't fix ReadOnlyDictionarys in general if they are members of other Types, but at least the type itself now deserializes
                var readonlyDict = typeof(ReadOnlyDictionary<,>).MakeGenericType(types.KeyType, types.ValueType);
                // For ReadOnlyDictionary<TKey,TValue>, the entries are read into a plain
                // Dictionary<TKey,TValue> that is passed to the wrapping constructor. This object
                // is registered only after its entries, and its OnDeserializing and OnDeserialized
                // hooks are not run.
                if (type.Equals(readonlyDict))
                {
                    var dict = typeof(Dictionary<,>).MakeGenericType(types.KeyType, types.ValueType);
                    tempDictionary = Activator.CreateInstance(dict);
                    ReadDictionary(tempDictionary, count);
                    result = Activator.CreateInstance(type, tempDictionary);
                    context.AddObjectIf(id, result);
                }

                else
                {
                    // Any parameterless constructor, public or not, is tried first. If that
                    // throws, the public-only overload is tried.
                    try
                    { result = Activator.CreateInstance(type, nonPublic: true); }
                    catch (Exception)
                    { result = Activator.CreateInstance(type); }
                }
            }

            // Every other case, including supplied content, is registered before its entries are
            // read.
            if (tempDictionary == null)
            {
                context.AddObjectIf(id, result);

                result.OnDeserializing(context.StreamingContext);
                ReadDictionary(result, count);
                result.OnDeserialized(context.StreamingContext);
            }

            return result;
        }

        internal static object DeserializeEnumerable(this BinaryReader reader, ReaderContext context, object content = null)
        {
            var hasContent = content != null;

            var result = reader.DeserializeObjectRef(context, out var id);
            if (result != null) return result;

            // After the object id come the type (unless content is supplied), the Int32 count,
            // then count tagged element values.
            var type = hasContent ? content.GetType() : reader.DeserializeType(context);
            var count = reader.ReadInt32();

            // unknown element types are deserialized as object
            var elementType = Helper.GetEnumerableType(type) ?? typeof(object);
            // Add(elementType) is preferred. Otherwise the first public Add with one parameter is
            // used, whatever that parameter's type.
            var itemAddMethodInfo = type.GetTypeInfo().GetMethod(nameof(IList.Add), new[] { elementType });

            if (itemAddMethodInfo == null)
                itemAddMethodInfo = type.GetTypeInfo().GetMethods().FirstOrDefault(x => x.Name == nameof(IList.Add) && x.GetParameters().Length == 1);

            // With a parameterless constructor and an Add method, the collection is created (or
            // content reused), registered, and filled item by item.
            if (Helper.HasDefaultConstructor(type) && itemAddMethodInfo != null)
            {
                var invoker = Helper.GetMethodInvoker.Invoke(itemAddMethodInfo);

                result = content ?? Helper.GetDefaultConstructor.Invoke(type).Invoke();

                // add only valid result
                context.AddObjectIf(id, result);

                result.OnDeserializing(context.StreamingContext);

                for (var i = 0; i < count; ++i)
                {
                    var value = reader.DeserializeValue(context);
                    invoker(result, new object[] { value });
                }
            }
            else
            {
                // Otherwise the items are gathered into an array of the element type and passed to
                // a constructor that takes the sequence. On this path the object is registered
                // only after all items are read, OnDeserializing is not run, and the object
                // returned is the new instance rather than any supplied content.
                var ctor = Helper.GetEnumerableConstructor(type);
                if (ctor == null)
                    throw new SerializationException("Cannot find constructor on type " + type.FriendlyName() + ".");

                var array = System.Array.CreateInstance(elementType, count);
                for (var i = 0; i < count; ++i)
                {
                    var value = reader.DeserializeValue(context);
                    array.SetValue(value, i);
                }

                result = Helper.GetConstructor.Invoke(ctor)(new object[] { array });

                context.AddObjectIf(id, result);
            }

            // OnDeserialized runs on both paths.
            result.OnDeserialized(context.StreamingContext);
            return result;
        }

        internal static object DeserializeObject(this BinaryReader reader, ReaderContext context, object content = null)
        {
            var hasContent = content != null;
            var result = reader.DeserializeObjectRef(context, out var id);
            if (result != null) return result;

            // After the object id come the type (unless content is supplied), then a flag byte. A
            // flag of 1 means a member-name table follows: an Int32 count and that many names.
            var type = hasContent ? content.GetType() : reader.DeserializeType(context, out var isNew);
            var typeAccessor = TypeAccessor.GetAccessor(type);

            // Tables are cached per type in the context, so a later object of the same type whose
            // flag is not 1 reuses the cached member order.
            if (!context.SerializedMembers.TryGetValue(type, out var members))
            {
                members = null;
            }

            if (reader.ReadByte() == 1)
            {
                var memberCount = reader.ReadInt32();
                // Names map to members by current name, and each OldName is added as an alias, so
                // data written under a renamed member still lands on it. An alias equal to another
                // member's name replaces that entry.
                var dictionary = typeAccessor.Members.ToDictionary(x => x.Name, x => x);
                var deserializeMembers = new List<MemberAccessor>(memberCount);
                foreach (var oldMember in typeAccessor.Members.Where(x => x.OldName != null))
                    dictionary[oldMember.OldName] = oldMember;
                for (var i = 0; i < memberCount; ++i)
                {
                    var memberName = reader.ReadString();
                    // An unknown name keeps a null slot, so its value is still read and dropped
                    // and later members stay aligned.
                    if (dictionary.TryGetValue(memberName, out var member))
                        deserializeMembers.Add(member);
                    else
                        deserializeMembers.Add(null);
                }

                context.SerializedMembers[type] = members = deserializeMembers.ToArray();
            }

            // With no table in the stream or the cache there are no member slots, and nothing more
            // is read for this object.
            if (members == null)
            {
                members = System.Array.Empty<MemberAccessor>();
            }


            // When the accessor has an initializer for this member set, values are read first and
            // the object is built from them in DeserializeMemberInit.
            if (typeAccessor.GetMemberInit(members) != null)
            {
                return reader.DeserializeMemberInit(
                    context,
                    id,
                    typeAccessor,
                    members);
            }

            // The instance comes from the supplied content, else the options' existing instance if
            // still unclaimed in this context, else the parameterless constructor.
            result = content ?? context.GetExistingInstance() ?? Helper.GetDefaultConstructor.Invoke(type).Invoke();

            // It is registered before its members, so members that point back to it resolve to it.
            context.AddObjectIf(id, result);
            result.OnDeserializing(context.StreamingContext);

            for (var i = 0; i < members.Length; ++i)
            {
                var member = members[i];
                // Each slot starts with a type-code byte. SkipMember means no value was written
                // and the member keeps its current value; otherwise a full tagged value follows.
                if ((SerializeTypeCode)reader.ReadByte() == SkipMember)
                    continue;

                // Content members keep their current value object, obtained through the getter,
                // and fill it in place instead of replacing it through the setter.
                if (member?.ShouldSerializableContent() == true)
                    reader.DeserializeContent(context, member.Getter(result));
                else
                {
                    // For an unknown member the value is still consumed but not stored.
                    var memberValue = reader.DeserializeValue(context);
                    member?.Setter(result, memberValue);
                }
            }

            result.OnDeserialized(context.StreamingContext);
            return result;
        }

        private static object DeserializeMemberInit(this BinaryReader reader, ReaderContext context, int id, TypeAccessor typeAccessor, MemberAccessor[] members)
        {
            var memberInit = typeAccessor.GetMemberInit(members);

            // Read member values
            var memberValues = new object[members.Length];
            // Skipped members leave null in their slot, and the initializer receives that null as
            // is.
            for (var i = 0; i < members.Length; ++i)
            {
                if ((SerializeTypeCode)reader.ReadByte() != SkipMember)
                    memberValues[i] = reader.DeserializeValue(context);
            }

            // The initializer also receives the unclaimed existing instance, if any. Registration
            // follows construction, so member values cannot point back to this object by id.
            var result = memberInit(memberValues, context.GetExistingInstance());
            context.AddObjectIf(id, result);
            return result;
        }

        internal static object DeserializeContent(this BinaryReader reader, ReaderContext context, object content)
        {
            var type = content.GetType();
            // Order matters: the non-generic dictionary check comes before the generic dictionary
            // interface, and both come before IEnumerable, since dictionaries are enumerable too.
            // Anything else is filled as a plain object. content must not be null.
            if (Helper.IsDictionaryType(type))
                return reader.DeserializeDictionary(context, content);
            if (Helper.IsIsDictionaryInterfaceType(type))
                return reader.DeserializeDictionaryInterface(context, content);
            if (Helper.IsIEnumerableType(type))
                return reader.DeserializeEnumerable(context, content);
            return reader.DeserializeObject(context, content);
        }

        public static object DeserializeExpando(this BinaryReader reader, ReaderContext context)
        {
            // Expandos carry no object id, so every occurrence builds a new instance. Payload: an
            // Int32 count of name and tagged value pairs; a repeated name overwrites the earlier
            // value.
            var propertyCount = reader.ReadInt32();
            IDictionary<string, object> expando = new ExpandoObject();
            for (var i = 0; i < propertyCount; ++i)
            {
                var name = reader.ReadString();
                var value = reader.DeserializeValue(context);
                expando[name] = value;
            }
            return expando;
        }

        private static object DeserializeObjectRef(this BinaryReader reader, ReaderContext context, out int id)
        {
            // Id 0 marks an untracked object, and no flag byte follows it. A non-zero id is
            // followed by a Boolean: true is a back reference, false a new object whose data
            // follows. For example, id 7 with flag true returns the object registered earlier
            // under 7, and GetObject's dictionary lookup throws if nothing was registered there.
            id = reader.ReadInt32();
            return id != 0 && reader.ReadBoolean() ? context.GetObject(id) : null;
        }

        internal static string DeserializeStringIntern(this BinaryReader reader, ReaderContext context)
            => context.StringDictionary.Read(reader);
    }

    /// <summary>
    /// Holds all state for reading one stream. Reset clears the object map and the string and type
    /// tables, but leaves the per-type member cache and the existing-instance flag as they are.
    /// </summary>
    public class ReaderContext : ISerializerContext
    {
        internal readonly StringHashDictionary StringDictionary = new StringHashDictionary();
        internal readonly TypeHashDictionary TypeDictionary = new TypeHashDictionary();
        private Dictionary<int, object> _objects;
        private bool seenExistingInstance = false;
        // per type cache
        internal readonly Dictionary<Type, MemberAccessor[]> SerializedMembers = new();

        public SerializerOptions Options { get; }

        /// <summary>
        /// Created on first use, so a context that reads no tracked objects allocates no map.
        /// </summary>
        private Dictionary<int, object> Objects
        {
            get
            {
                if (_objects == null)
                    _objects = new Dictionary<int, object>();
                return _objects;
            }
        }

        /// <summary>
        /// Its state is All and its Context is this ReaderContext, so ISerializable constructors,
        /// surrogates and serialization callbacks can reach it.
        /// </summary>
        internal readonly System.Runtime.Serialization.StreamingContext StreamingContext;

        public ReaderContext(SerializerOptions options)
        {
            // A null options argument falls back to default options.
            Options = options ?? new SerializerOptions();
            StreamingContext = new System.Runtime.Serialization.StreamingContext(StreamingContextStates.All, this);
        }

        public void Reset()
        {
            if (_objects != null)
                _objects.Clear();

            StringDictionary.Clear();
            TypeDictionary.Clear();
        }

        internal object GetObject(int id) => Objects[id];

        internal void AddObjectIf(int id, object o)
        {
            // Only positive ids are stored, since 0 marks untracked objects. Registering under an
            // existing id replaces the earlier object.
            if (id > 0)
                Objects[id] = o;
        }

        internal object GetExistingInstance()
        {
            // The options' Instance is handed out once per context: the first caller gets it and
            // every later caller gets null.
            if (!seenExistingInstance)
            {
                seenExistingInstance = true;
                return Options.Instance;
            }

            return null;
        }

        internal ISerializationSurrogate GetSurrogate(Type type)
            => Options.HasSurrogates
                ? ((ISurrogateSelector)Options).GetSurrogate(type, SerializerOptions.NullStreamingContext, out _)
                : null;

        public object GetContextObject() => Options.ContextObject;
    }

}
