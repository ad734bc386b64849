/*
 * Describes a runtime type for a debugger-side view. It classifies the type as primitive,
 * enumerable, indexable, dictionary or one of the special data kinds, then builds a member list.
 * That list is used to write instances as CSV records, to read edited records back into the
 * instance, to fetch an item by position or a member by name, and to format values as text that
 * honors DebuggerDisplayAttribute. Classification happens in the constructor. Members of special
 * data kinds can only be read from a live instance, so every public entry point calls
 * InitSpecialType first. The static constructor builds a type-name map once.
 */
using LinqToDB;
using LinqToDB.Common;
using LinqToDB.Extensions;
using LinqToDB.Mapping;
using LinqToDB.Reflection;
using Alrizo.Data.DataStreams.Csv;
using Alrizo.Data.Entity;
using Alrizo.Task.Execution.Internal;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text.RegularExpressions;

namespace Alrizo.Task.Execution.DebuggerShim
{
    /// <summary>
    /// Serialized with DataContractJsonSerializer in Write. Only members marked DataMember reach
    /// the JSON, and EmitDefaultValue=false drops false, null and zero values from it.
    /// </summary>
    [DataContract]
    public class TypeMeta
    {
        #region static
        private static ConcurrentDictionary<Type, TypeMeta> cache = new ConcurrentDictionary<Type, TypeMeta>();

        /// <summary>
        /// Per-thread nesting counter for InitMembers. Because it is thread-static, each thread
        /// counts its own depth and concurrent threads do not push each other past the limit.
        /// </summary>
        [ThreadStatic]
        private static int recursive = 0;

        /// <summary>
        /// Text written or returned wherever a value or item is null.
        /// </summary>
        const string null_str = "(null)";
        /// <summary>
        /// The exact type of the base converter. ConvertToString compares against it to tell a type
        /// with no specific converter from one that has its own.
        /// </summary>
        private static Type typeofTypeConverter = typeof(TypeConverter);
        private static Type typeofString = typeof(string);
        #endregion

        /// <summary>
        /// Member names whose lookup in GetValue already failed. The set is created on the first
        /// failure and consulted so the same reflection is not retried.
        /// </summary>
        private ISet<string> failedProps = null;
        /// <summary>
        /// Compiled invokers for parameterless methods named in DebuggerDisplay strings. They are
        /// keyed by method name only and created on first use.
        /// </summary>
        private Dictionary<string, object> reflectors = null;

        #region Serialized states

        /// <summary>
        /// C# spelling of the type from ToTypeReference, e.g. "int" for Int32. It carries the type
        /// name in the JSON because Type itself is ignored there.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string TypeReference { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public bool IsPrimitive { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public bool IsNullable { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public bool IsEnumerable { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public bool IsDictionary { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public bool IsIndexable { get; set; }

        /// <summary>
        /// Which special data kind the type is; ordinary types keep the enum default. IsSpecialType
        /// depends on the declaration order of this enum.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public SpecialTypeEnum SpecialType { get; set; }

        /// <summary>
        /// Item metadata. Arrays and entity tables set it eagerly. Otherwise it is filled from the
        /// first non-null item met during enumeration and then reused for later items.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public TypeMeta ElementType { get; set; }
        /// <summary>
        /// Column layout used by all CSV reads and writes. It stays null until InitMembers or one
        /// of the instance-based Init methods runs.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public MemberMeta[] Members { get; set; }
        #endregion

        #region Other states

        /// <summary>
        /// The runtime type described. It is not serialized, so a TypeMeta read back from JSON has
        /// it null.
        /// </summary>
        [IgnoreDataMember]
        internal Type Type { get; set; }
        #endregion

        #region Constructor

        public TypeMeta() { }

        /// <summary>
        /// Classifies the type. With evalMembers false the member list stays null so callers can
        /// build it later, which avoids walking the members of member types eagerly.
        /// </summary>
        internal TypeMeta(Type type, bool evalMembers = true)
        {
            Init(type);

            if (evalMembers)
                InitMembers();
        }
        #endregion


        public override string ToString()
        {
            return Type.FullName;
        }

        #region Type classification

        /// <summary>
        /// Type.GetTypeCode reports Object for everything outside the built-in codes, so enums
        /// (which report their underlying code), string, DateTime and the numeric types all count
        /// here, plus three struct types added by hand. Nullable&lt;T&gt; reports Object, which is
        /// why Init passes the underlying T.
        /// </summary>
        internal static bool IsPrimitiveType(Type type)
        {
            if (Type.GetTypeCode(type) != TypeCode.Object)
                return true;

            if (type == typeof(TimeSpan))
                return true;

            if (type == typeof(DateTimeOffset))
                return true;

            if (type == typeof(Guid))
                return true;

            return false;
        }

        internal static bool IsGenericEnumerable(Type type)
        {
            return IsGenericInterface(type, typeof(IEnumerable<>));
        }
        internal static bool IsGenericCollection(Type type)
        {
            return IsGenericInterface(type, typeof(ICollection<>));
        }
        internal static bool IsGenericList(Type type)
        {
            return IsGenericInterface(type, typeof(IList<>));
        }
        internal static bool IsGenericDictionary(Type type)
        {
            return IsGenericInterface(type, typeof(IDictionary<,>));
        }
        /// <summary>
        /// Matches only generic types. It returns true when the generic definition is the interface
        /// itself or implements it; e.g. List&lt;int&gt; against IList&lt;&gt; is true through
        /// List&lt;&gt;. A non-generic class deriving from List&lt;int&gt; returns false, so
        /// callers pair this with the non-generic interface checks.
        /// </summary>
        internal static bool IsGenericInterface(Type type, Type interfaceType)
        {
            if(type.IsGenericType)
            {
                if (type.GetGenericTypeDefinition() == interfaceType)
                    return true;

                if (type.GetGenericTypeDefinition().GetInterfaces().Where(i => i.IsGenericType)
                    .Select(i => i.GetGenericTypeDefinition()).Contains(interfaceType))
                    return true;
            }
            return false;
        }
        #endregion


        /// <summary>
        /// Treats a generic sealed class whose definition carries CompilerGeneratedAttribute as
        /// anonymous. Non-generic types never match.
        /// </summary>
        private bool IsAnonymousType(Type type)
        {
            if (type.IsGenericType)
            {
                Type genericType = type.GetGenericTypeDefinition();
                if (genericType.IsClass && genericType.IsSealed
                    && genericType.Attributes.HasFlag(TypeAttributes.AnsiClass))
                {
                    var attributes = genericType.GetCustomAttributes(
                        typeof(CompilerGeneratedAttribute), false);
                    if (attributes != null && attributes.Length > 0)
                        return true;
                }
            }
            return false;
        }

        internal bool IsEntityTableOrView()
        {
            return SpecialType == SpecialTypeEnum.EntityTable || SpecialType == SpecialTypeEnum.EntityView;
        }
        internal bool IsEntityTable()
        {
            return SpecialType == SpecialTypeEnum.EntityTable;
        }

        internal bool IsDataTableOrView()
        {
            return SpecialType == SpecialTypeEnum.DataTable || SpecialType == SpecialTypeEnum.DataView;
        }
        internal bool IsDataTable()
        {
            return SpecialType == SpecialTypeEnum.DataTable;
        }


        /// <summary>
        /// Order matters here. The data and entity kinds are tested before the collection checks,
        /// so a DataView, which also implements IList and ITypedList, is classified as a DataView
        /// rather than a typed list or plain list. Primitives, string included, return before the
        /// IEnumerable test, so a string is never treated as a sequence of chars.
        /// </summary>
        private void Init(Type type)
        {
            Type = type;
            TypeReference = ToTypeReference(type);

            IsNullable = type.IsNullable();


            // DataRow is tagged here and then reaches the general checks below with only
            // SpecialType set. For Nullable<T> the primitive test checks T, so int? counts as
            // primitive.
            if (typeof(DataTable).IsAssignableFrom(type))
                SpecialType = SpecialTypeEnum.DataTable;
            else if (typeof(DataView).IsAssignableFrom(type))
                SpecialType = SpecialTypeEnum.DataView;
            else if (typeof(DataRow).IsAssignableFrom(type))
                SpecialType = SpecialTypeEnum.DataRow;
            else if (typeof(IEntityTable).IsAssignableFrom(type))
                SpecialType = SpecialTypeEnum.EntityTable;
            else if (typeof(IEntityView).IsAssignableFrom(type))
                SpecialType = SpecialTypeEnum.EntityView;
            else if (IsPrimitiveType(IsNullable ? type.GetGenericArguments()[0] : type))
            {
                // Primitives get no element type or members; InitMembers also returns early for
                // them.
                IsPrimitive = true;
                return;
            }

            if (IsDataTableOrView())
            {
                IsEnumerable = IsIndexable = true;
                return;
            }
            if (IsEntityTableOrView())
            {
                IsEnumerable = IsIndexable = true;
                // The element is described by the table's first generic argument, without its
                // members.
                ElementType = new TypeMeta(type.GetGenericArguments()[0], false);
                return;
            }
            if (typeof(ITypedList).IsAssignableFrom(type))
            {
                SpecialType = SpecialTypeEnum.TypedList;
                IsEnumerable = IsIndexable = true;
                return;
            }

            if (type.IsArray)
            {
                IsEnumerable = IsIndexable = true;
                // Array element metadata is built eagerly with its members, so rows can be written
                // before any item is seen.
                CreateElementType(type.GetElementType());
                return;
            }
            // Lists become indexable for the dynamic indexer used in UpdateEnumerable and
            // RetrieveEnumerable. Dictionaries are checked only when the list test fails. Any
            // other sequence stays enumerable only and is read by a forward walk.
            if (typeof(IEnumerable).IsAssignableFrom(type) || IsGenericEnumerable(type))
            {
                IsEnumerable = true;
                if (typeof(IList).IsAssignableFrom(type) || IsGenericList(type))
                {
                    IsIndexable = true;
                    return;
                }
                if (typeof(IDictionary).IsAssignableFrom(type)
                    || IsGenericDictionary(type))
                {
                    IsDictionary = true;
                    return;
                }
            }
            else
            {
                // Pair types that are not sequences are marked so that RetriveMember can reach
                // into their value half.
                if (typeof(DictionaryEntry) == type)
                {
                    SpecialType = SpecialTypeEnum.DictionaryEntry;
                    return;
                }
                if (IsGenericInterface(type, typeof(KeyValuePair<,>)))
                {
                    SpecialType = SpecialTypeEnum.KeyValuePair;
                    return;
                }
                // Anonymous, entity-object and raw types keep every flag at its default and are
                // written through their member list.
                if (IsAnonymousType(type))
                    return;
                if (typeof(IEntityObject).IsAssignableFrom(type))
                    return;

                if (IsRawType(type))
                    return;
            }
        }

        private bool IsRawType(Type type)
        {
            if (type == typeof(object))
                return true;
            if (type == typeof(IComparable))
                return true;

            return false;
        }
        /// <summary>
        /// Returns false for the data and entity kinds, whose columns come from a particular
        /// instance rather than from the type.
        /// </summary>
        private static bool IsCacheable(Type type)
        {
            if (typeof(DataTable).IsAssignableFrom(type))
                return false;
            if (typeof(DataView).IsAssignableFrom(type))
                return false;
            if (typeof(DataRow).IsAssignableFrom(type))
                return false;
            if (typeof(IEntityTable).IsAssignableFrom(type))
                return false;
            if (typeof(IEntityView).IsAssignableFrom(type))
                return false;

            return true;
        }


        /// <summary>
        /// Builds a new TypeMeta on every call. For data and entity kinds the constructor handles
        /// evalMembers itself. For other types, members are built afterwards only when evalMembers
        /// is true.
        /// </summary>
        internal static TypeMeta CreateTypeMeta(Type type, bool evalMembers = true)
        {
            if(!IsCacheable(type))
            {
                return new TypeMeta(type, evalMembers);
            }

            TypeMeta typeMeta = new TypeMeta(type, false);
            if (evalMembers && typeMeta.Members == null)
                typeMeta.InitMembers();

            return typeMeta;
        }

        /// <summary>
        /// Wraps a TypeMeta of the member's type that has no members yet. WriteRow or UpdateRow
        /// build those members later, when a value of that type is expanded.
        /// </summary>
        private static MemberMeta CreateMemberMeta(Type type)
        {
            TypeMeta typeMeta = null;
            if (!IsCacheable(type))
            {
                typeMeta = new TypeMeta(type, false);
            }
            else
            {
                typeMeta = new TypeMeta(type, false);
            }

            return new MemberMeta { TypeInfo = typeMeta };
        }
        /// <summary>
        /// Returns at once for primitives or when Members is already set, so repeated calls are
        /// harmless. Arrays and kinds that IsSpecialType reports get an empty list here, since
        /// their columns come from ElementType or from an instance.
        /// </summary>
        internal void InitMembers()
        {
            if (IsPrimitive)
                return;
            if (Members != null)
                return;

            List<MemberMeta> members = new List<MemberMeta>();

            if (!IsSpecialType() && !Type.IsArray)
            {
                try
                {
                    // Guards nesting on this thread. Past five levels it returns without assigning
                    // Members, leaving them null for a later call to build; the finally block
                    // still undoes the increment.
                    if (recursive++ > 5)
                        return;

                    // TypeAccessor
                    foreach (var memberAccessor in TypeAccessor.GetAccessor(Type).Members)
                    {
                        // Skips explicitly implemented interface members, whose names carry the
                        // interface name as a prefix.
                        if (memberAccessor.Name.Contains("IEntityObject."))
                            continue;

                        // Members marked DebuggerBrowsableState.Never are hidden, matching what
                        // the debugger would show.
                        DebuggerBrowsableAttribute memberBrowsable = memberAccessor.MemberInfo.GetAttribute<DebuggerBrowsableAttribute>(true);
                        if (memberBrowsable != null && memberBrowsable.State == DebuggerBrowsableState.Never)
                            continue;

                        var memberMeta = CreateMemberMeta(memberAccessor.Type);
                        memberMeta.MemberAccessor = memberAccessor;

                        memberMeta.DisplayName = memberAccessor.Name;

                        // A member without a setter is read-only. UpdateInstance and UpdateRow
                        // never assign read-only members.
                        memberMeta.IsReadOnly = !memberAccessor.HasSetter;

                        memberMeta.CheckReadOnly();
                        members.Add(memberMeta);
                    }
                }
                catch
                {
                    throw;
                }
                finally
                {
                    recursive--;
                }
            }

            Members = members.ToArray();
        }


        /// <summary>
        /// Fills Members from the instance for the typed-list, entity and data kinds and leaves
        /// other kinds unchanged. Each Init method returns once Members is non-empty, so only the
        /// first instance seen decides the columns.
        /// </summary>
        private void InitSpecialType(object instance)
        {
            switch (SpecialType)
            {
                case SpecialTypeEnum.TypedList:
                    InitTypedList(instance);
                    break;
                case SpecialTypeEnum.EntityTable:
                    InitEntityTable(instance);
                    break;
                case SpecialTypeEnum.EntityView:
                    InitEntityTable(instance);
                    break;
                case SpecialTypeEnum.DataTable:
                    InitDataTable(instance);
                    break;
                case SpecialTypeEnum.DataView:
                    InitDataTable(instance);
                    break;
                case SpecialTypeEnum.DataRow:
                    InitDataTable(instance);
                    break;
            }
        }
        /// <summary>
        /// Columns come from ITypedList.GetItemProperties(null), the list's own item properties.
        /// Values are later read through each PropertyDescriptor.
        /// </summary>
        private void InitTypedList(object instance)
        {
            if (Members.Length > 0)
                return;

            List<MemberMeta> members = new List<MemberMeta>();

            var propertyDescriptors = (instance as ITypedList).GetItemProperties(null);
            foreach(var memberDescriptor in propertyDescriptors.OfType<PropertyDescriptor>())
            {
                var memberMeta = CreateMemberMeta(memberDescriptor.PropertyType);

                memberMeta.DisplayName = memberDescriptor.Name;
                memberMeta.Descriptor = memberDescriptor;
                memberMeta.IsReadOnly = memberDescriptor.IsReadOnly;
                memberMeta.CheckReadOnly();

                members.Add(memberMeta);
            }

            Members = members.ToArray();
        }

        /// <summary>
        /// A view contributes the members of its underlying table. The DebuggerBrowsable check here
        /// reads attributes from the member's type.
        /// </summary>
        private void InitEntityTable(object instance)
        {
            if (Members.Length > 0)
                return;

            IEntityTable table = null;
            if (IsEntityTable())
                table = instance as IEntityTable;
            else
                table = (instance as IEntityView).Table;

            List<MemberMeta> members = new List<MemberMeta>();

            foreach (var memberInfo in table.Members)
            {
                if (memberInfo.MemberName.Contains("IEntityObject."))
                    continue;

                DebuggerBrowsableAttribute memberBrowsable = memberInfo.MemberType.GetAttributes<DebuggerBrowsableAttribute>(true)
                    .FirstOrDefault();
                if (memberBrowsable != null && memberBrowsable.State == DebuggerBrowsableState.Never)
                    continue;

                var memberMeta = CreateMemberMeta(memberInfo.MemberType);
                memberMeta.MemberInfo = memberInfo;

                memberMeta.DisplayName = memberInfo.MemberName;

                memberMeta.IsReadOnly = memberInfo.IsReadOnly;

                memberMeta.CheckReadOnly();
                members.Add(memberMeta);
            }

            Members = members.ToArray();
        }
        /// <summary>
        /// Columns come from the DataTable behind a table, view or row, in column order. Each
        /// member keeps its DataColumn so rows can be indexed by it.
        /// </summary>
        private void InitDataTable(object instance)
        {
            if (Members.Length > 0)
                return;

            DataTable table = null;
            if (IsDataTable())
                table = instance as DataTable;
            else if (SpecialType == SpecialTypeEnum.DataRow)
                table = (instance as DataRow).Table;
            else
                table = (instance as DataView).Table;

            List<MemberMeta> members = new List<MemberMeta>();

            var columns = table.Columns.OfType<DataColumn>();
            foreach (var column in columns)
            {
                var memberMeta = CreateMemberMeta(column.DataType);
                memberMeta.DataColumn = column;

                memberMeta.DisplayName = column.ColumnName;
                memberMeta.IsReadOnly = column.ReadOnly;

                memberMeta.CheckReadOnly();
                members.Add(memberMeta);
            }

            Members = members.ToArray();
        }
        /// <summary>
        /// Relies on SpecialTypeEnum ordering: every kind declared after KeyValuePair counts as
        /// special.
        /// </summary>
        private bool IsSpecialType()
        {
            return SpecialType > SpecialTypeEnum.KeyValuePair;
        }
        private bool IsDictionaryEntry()
        {
            return SpecialType == SpecialTypeEnum.DictionaryEntry ||
                SpecialType == SpecialTypeEnum.KeyValuePair;
        }


        /// <summary>
        /// Serializes this metadata as JSON to path, replacing any existing file. Special kinds
        /// must have Members set first, or it throws.
        /// </summary>
        internal void Write(string path)
        {
            if (IsSpecialType() && Members == null)
                throw new InvalidOperationException("Entity table TypeMeta's Members is not populated!");

            using FileStream file = File.Create(path);

            var jsonSerializer = new DataContractJsonSerializer(typeof(TypeMeta));
            jsonSerializer.WriteObject(file, this);
        }

        /// <summary>
        /// Emits the instance as CSV. A primitive is one single-cell record, an enumerable is one
        /// record per item, and any other object is one record with cells per member. When a
        /// member's getter throws, the exception message is written in its place and the row
        /// continues.
        /// </summary>
        internal void WriteInstance(object instance,
            CsvWriter writer, SerializeSettings settings)
        {
            InitSpecialType(instance);

            if (IsPrimitive)
            {
                writer.Write(instance);
                writer.EndRecord();
                return;
            }

            if (IsEnumerable)
            {
                WriteEnumerable(instance, writer, settings);
                return;
            }

            foreach (var member in Members)
            {
                try
                {
                    var value = member.GetValue(instance);
                    member.WriteMember(value, writer);
                }
                catch (Exception e)
                {
                    writer.Write(e.Message);
                }
            }
            writer.EndRecord();
        }

        /// <summary>
        /// Each branch writes one record per item and checks for cancellation and the write limit
        /// after each record is ended.
        /// </summary>
        private void WriteEnumerable(object instance, CsvWriter writer, SerializeSettings settings)
        {
            if (IsEntityTableOrView())
            {
                IList list = null;
                if (IsEntityTable())
                    list = (instance as IListSource).GetList();
                else
                    list = instance as IList;

                foreach (object o in list)
                {
                    foreach (var member in Members)
                    {
                        var mi = member.MemberInfo;
                        var value = mi.GetValue(o);

                        member.WriteMember(value, writer);

                    }
                    writer.EndRecord();

                    if (settings.WasCancellationRequested())
                        break;
                    if (settings.ReachMaxWrite())
                        break;
                }
            }
            else if (IsDataTableOrView())
            {
                DataView view = null;
                // A DataTable is read through its DefaultView, so rows follow that view's current
                // sort and filter.
                if (IsDataTable())
                    view = (instance as DataTable).DefaultView;
                else
                    view = instance as DataView;

                foreach (var row in view)
                {
                    var drv = (row as DataRowView).Row;
                    foreach (var member in Members)
                    {
                        var mi = member.DataColumn;
                        var value = drv[mi];
                        member.WriteMember(value, writer);
                    }
                    writer.EndRecord();

                    if (settings.WasCancellationRequested())
                        break;
                    if (settings.ReachMaxWrite())
                        break;
                }
            }
            else if (IsDictionary)
            {
                WriteDictionary(instance, writer, settings);
            }
            else
            {
                // ElementType comes from the first non-null item and is then used for every later
                // item. Null items before that point are written as the "(null)" text.
                TypeMeta itemType = ElementType;
                foreach (var item in instance as IEnumerable)
                {
                    if (itemType == null)
                        itemType = GetElementType(item);

                    if (itemType == null)
                        writer.Write(null_str);
                    else
                        itemType.WriteRow(item, writer);
                    writer.EndRecord();

                    if (settings.WasCancellationRequested())
                        break;
                    if (settings.ReachMaxWrite())
                        break;
                }
            }
        }

        /// <summary>
        /// Each record holds the key written as a member, then the value expanded into its own
        /// columns. Members 0 and 1 of the pair type are taken as key and value, so this relies on
        /// the accessor listing them in that order.
        /// </summary>
        private void WriteDictionary(object instance, CsvWriter writer, SerializeSettings settings)
        {
            TypeMeta keyValueType = ElementType;
            MemberMeta key = keyValueType == null ? null : keyValueType.Members[0];
            MemberMeta value = keyValueType == null ? null : keyValueType.Members[1];

            foreach (var item in instance as IEnumerable)
            {
                if(keyValueType == null)
                {
                    keyValueType = GetElementType(item);
                    key = keyValueType.Members[0];
                    value = keyValueType.Members[1];
                }

                key.WriteMember(key.GetValue(item), writer);
                value.TypeInfo.WriteRow(value.GetValue(item), writer);

                writer.EndRecord();

                if (settings.WasCancellationRequested())
                    break;
                if (settings.ReachMaxWrite())
                    break;
            }
        }

        /// <summary>
        /// Writes cells without ending the record; the caller ends it. A primitive, or a type with
        /// no members, is written as one cell.
        /// </summary>
        private void WriteRow(object row, CsvWriter writer)
        {
            InitMembers();

            if (IsPrimitive || Members.Length == 0)
            {
                writer.Write(row);
                return;
            }

            foreach (var member in Members)
            {
                try
                {
                    var value = member.GetValue(row);
                    member.WriteMember(value, writer);
                }
                catch (Exception e)
                {
                    // The exception message is written through the member's writer in place of its
                    // value.
                    member.WriteMember(e.Message, writer);
                }
            }
        }

        /// <summary>
        /// A null item cannot reveal its type, so null is returned and the caller tries again with
        /// the next item.
        /// </summary>
        private TypeMeta GetElementType(object instance)
        {
            if (instance == null)
                return null;

            return CreateElementType(instance.GetType());
        }

        /// <summary>
        /// Caches the first type it is given. Once ElementType is set, later types passed in are
        /// ignored and the existing metadata is returned with its members built.
        /// </summary>
        private TypeMeta CreateElementType(Type type)
        {
            if (ElementType == null)
                ElementType = CreateTypeMeta(type, false);

            if (ElementType.Members == null)
                ElementType.InitMembers();

            return ElementType;
        }


        #region Debugger Display Value

        /// <summary>
        /// Returns the first DebuggerDisplayAttribute found on the type, or null when there is
        /// none.
        /// </summary>
        internal static DebuggerDisplayAttribute GetDebuggerDisplayAttribute(Type type)
        {
            return type.GetCustomAttributes<DebuggerDisplayAttribute>().FirstOrDefault();
        }

        /// <summary>
        /// Captures the text between braces, e.g. "{Count}" yields "Count". The capture stops at
        /// the first closing brace.
        /// </summary>
        private static Regex PropertyRefRegex = new Regex("\\{([^\\}]+)\\}", RegexOptions.Compiled);


        /// <summary>
        /// With a DebuggerDisplay attribute, each {expression} is replaced by GetValue's text. For
        /// "Count = {Count}" and a long Count of 3 the result is "Count = 0x3", since longs are
        /// shown in hex. Without the attribute, the static ConvertToString formats the instance,
        /// and nq applies only on that path.
        /// </summary>
        public string ConvertToString(object instance, bool nq = true)
        {
            if (instance == null)
                return null_str;

            var type = instance.GetType();

            DebuggerDisplayAttribute displayAttr = GetDebuggerDisplayAttribute(type);
            if (displayAttr != null)
            {
                // DebuggerDisplay requesting to format the instance using the specified string
                // e.g. {GetDisplayString()} `System.Func<System.Object>`
                // e.g. {IsStarted} `true`
                string display = PropertyRefRegex.Replace(displayAttr.Value, m => GetValue(instance, m.Groups[1].Value));
                return display;
            }
            return ConvertToString(type, instance, nq);
        }

        /// <summary>
        /// True when a value can round-trip through a string: primitives, IConvertible types, or a
        /// TypeConverter able to convert both to and from string.
        /// </summary>
        internal static bool CanConvertToString(Type type, object instance = null)
        {
            if (IsPrimitiveType(type))
                return true;

            if(typeof(IConvertible).IsAssignableFrom(type))
            {
                return true;
            }

            TypeConverter converter = TypeDescriptor.GetConverter(type);
            if (converter != null)
                if (converter.CanConvertTo(typeof(string)) && converter.CanConvertFrom(typeof(string)))
                    return true;

            return false;
        }

        /// <summary>
        /// Strings are quoted unless nq is set, e.g. abc becomes "abc". IConvertible values use
        /// Convert.ToString with the current culture. For other values, a converter that is exactly
        /// the base TypeConverter falls back to the object's ToString, so its text is wrapped in
        /// braces to set it apart from text produced by a type-specific converter.
        /// </summary>
        internal static string ConvertToString(Type type, object instance, bool nq = true)
        {
            if (instance == null)
                return null_str;

            // Any long is shown as lowercase hex, e.g. 255 becomes 0xff. Negative values show
            // their two's-complement digits, so -1 becomes 0xffffffffffffffff.
            if (instance is long)
                return $"0x{(long)instance:x}";

            if (instance is string)
            {
                if (nq)
                {
                    return (string)instance;
                }
                return $"\"{(string)instance}\"";
            }

            if (type == null)
                type = instance.GetType();


            if (typeof(IConvertible).IsAssignableFrom(type))
            {
                return Convert.ToString(instance);
            }

            TypeConverter converter = TypeDescriptor.GetConverter(instance);
            if (converter != null)
                if(converter.CanConvertTo(typeof(string)))
                {
                    if(converter.GetType() == typeofTypeConverter)
                    {
                        return "{"
                            + converter.ConvertToInvariantString(instance)
                            + "}";
                    }
                    return converter.ConvertToInvariantString(instance);
                }
                   
            return Convert.ToString(instance);
        }
        #endregion

        #region Update

        /// <summary>
        /// Reads one record and assigns it onto the members in member order, starting at column 1
        /// because column 0 carries the position used by enumerables. Read-only members, empty
        /// cells and members whose type has no string conversion are left as they were. Returns
        /// false for primitives, which cannot be updated in place, or when no record is left.
        /// </summary>
        internal bool UpdateInstance(object instance, CsvReader reader, SerializeSettings settings)
        {
            InitSpecialType(instance);

            if (IsPrimitive)
                return false;

            if (IsEnumerable)
            {
                return UpdateEnumerable(instance, reader, settings);
            }

            if (!reader.ReadRecord())
                return false;

            int index = 1;
            foreach (var member in Members)
            {
                string s = reader.Values[index++];
                if (!member.IsReadOnly && TryConvertFromString(member.Type, s, out var val))
                    member.SetValue(instance, val);
            }

            return true;
        }

        /// <summary>
        /// Each record starts with the item's position in column 0, followed by member values from
        /// column 1. Table, view and indexable kinds jump straight to that position; other
        /// sequences are walked forward.
        /// </summary>
        private bool UpdateEnumerable(object instance, CsvReader reader, SerializeSettings settings)
        {
            if (IsEntityTableOrView())
            {
                IEntityView view = null;
                if (IsEntityTable())
                    view = (instance as IEntityTable).DefaultView;
                else
                    view = (instance as IEntityView);

                while (reader.ReadRecord())
                {
                    // The position indexes the entity table's default view, and values are written
                    // by member ordinal through that view.
                    int index = Convert.ToInt32(reader.Values[0]);

                    int mi = 1;
                    foreach (var member in Members)
                    {
                        string s = reader.Values[mi++];
                        if (!member.IsReadOnly && TryConvertFromString(member.MemberInfo.MemberType, s, out var val))
                            view.SetValue(index, member.MemberInfo.Ordinal, val);
                    }

                    if (settings.WasCancellationRequested())
                        break;
                }
            }

            else if (IsDataTableOrView())
            {
                DataView view = null;
                if (IsDataTable())
                    view = (instance as DataTable).DefaultView;
                else
                    view = instance as DataView;

                while (reader.ReadRecord())
                {
                    int index = Convert.ToInt32(reader.Values[0]);

                    int mi = 1;
                    foreach (var member in Members)
                    {
                        string s = reader.Values[mi++];
                        if (!member.IsReadOnly)
                        {
                            // For a table, the position indexes its DefaultView, the same view
                            // WriteEnumerable used when it emitted the rows.
                            DataRowView row = view[index];
                            if (TryConvertFromString(member.Type, s, out var val))
                                row.Row[member.DataColumn] = val;
                        }
                    }

                    if (settings.WasCancellationRequested())
                        break;
                }
            }
            else if (IsDictionary)
            {
                UpdateDictionary(instance, reader, settings);
            }
            else if (IsIndexable)
            {
                // Uses the runtime indexer through dynamic, so any type with an int indexer works
                // here.
                dynamic col = instance;
                var factory = ElementType;

                while (reader.ReadRecord())
                {
                    int index = Convert.ToInt32(reader.Values[0]);

                    dynamic item = col[index];

                    if (factory == null)
                        factory = GetElementType((object)item);

                    if (factory == null)
                    {
                        if (settings.WasCancellationRequested())
                            break;
                        continue;
                    }

                    // A primitive item is replaced whole from column 1. If the text does not
                    // convert, the raw string is assigned.
                    if (factory.IsPrimitive)
                    {
                        col[index] = ConvertFromString(
                            factory.Type, reader.Values[1]);
                    }
                    else
                    {
                        int mi = 1;
                        foreach (var member in factory.Members)
                        {
                            string s = reader.Values[mi++];
                            if (!member.IsReadOnly && TryConvertFromString(member.Type, s, out var val))
                                member.SetValue(item, val);
                        }
                        // A value-type item was boxed when read from the indexer, so the edited
                        // copy must be stored back or the change is lost.
                        if (factory.Type.IsValueType)
                            col[index] = item;
                    }

                    if (settings.WasCancellationRequested())
                        break;
                }
            }
            else
            {
                // Forward walk, so records must come in ascending position order. For records 2
                // then 5, item 2 is updated, the next record is read, and item 5 is updated. A
                // position already passed is never matched again, so the walk runs on without
                // applying it or any record after it.
                TypeMeta itemType = ElementType;

                if (!reader.ReadRecord())
                    return false;

                int index = Convert.ToInt32(reader.Values[0]);

                int pos = 0;

                foreach (var item in instance as IEnumerable)
                {
                    if (itemType == null)
                        itemType = GetElementType(item);

                    if (index == pos)
                    {
                        // Primitive items cannot be changed through an enumerator, so their record
                        // is consumed without effect.
                        if (!itemType.IsPrimitive)
                            itemType.UpdateRow(item, reader);

                        if (!reader.ReadRecord())
                            break;

                        index = Convert.ToInt32(reader.Values[0]);
                    }
                    pos++;

                    if (settings.WasCancellationRequested())
                        break;
                }
            }

            return true;
        }
        /// <summary>
        /// The same forward walk as for plain sequences, but only the value half of each entry is
        /// updated, through member 1 of the pair type. Keys and primitive values are not changed.
        /// </summary>
        private void UpdateDictionary(object instance, CsvReader reader, SerializeSettings settings)
        {
            TypeMeta keyValueType = ElementType;

            if (!reader.ReadRecord())
                return;

            int index = Convert.ToInt32(reader.Values[0]);

            int pos = 0;
            foreach (var item in instance as IEnumerable)
            {
                if(keyValueType == null)
                {
                    keyValueType = GetElementType(item);
                }

                if(index == pos)
                {
                    MemberMeta valueMeta = keyValueType.Members[1];
                    var value = valueMeta.TypeInfo;
                    if (!value.IsPrimitive)
                        value.UpdateRow(valueMeta.GetValue(item), reader);

                    if (!reader.ReadRecord())
                        return;

                    index = Convert.ToInt32(reader.Values[0]);
                }

                pos++;

                if (settings.WasCancellationRequested())
                    return;
            }
        }

        /// <summary>
        /// Assigns columns 1 onward to the members in order; the caller has already read the
        /// record. Members are built first for element types created without them.
        /// </summary>
        private void UpdateRow(object row, CsvReader reader)
        {
            InitMembers();

            int index = 1;
            foreach(var member in Members)
            {
                var value = member.GetValue(row);
                string s = reader.Values[index++];
                if (!member.IsReadOnly && TryConvertFromString(member.Type, s, out var val))
                    member.SetValue(row, val);
            }
        }
        #endregion

        #region Retrieve

        /// <summary>
        /// For enumerables, returns the item at position. Any other object is its own only item:
        /// position 0 gives the instance, and other positions give null but still return true.
        /// </summary>
        public bool Retrieve(object instance, int position, out object retval)
        {
            retval = null;
            InitSpecialType(instance);

            if (IsEnumerable)
                return RetrieveEnumerable(instance, position, ref retval);

            if(position == 0)
                retval = instance;
            return true;
        }

        /// <summary>
        /// For a DictionaryEntry or KeyValuePair, any member name other than Key is looked up on
        /// the entry's value rather than on the pair, after dropping a $ suffix. The value's
        /// metadata gets its members and special columns built before the lookup.
        /// </summary>
        public bool RetriveMember(object row, string member, out object retval)
        {
            retval = null;
            InitSpecialType(row);

            if (IsDictionaryEntry() && member != "Key")
            {
                // key$10 기본 보여주기 모드
                int indexMode = member.IndexOf('$');
                if (indexMode > 0)
                    member = member.Substring(0, indexMode);

                var valueMeta = Members[1];
                var value = valueMeta.GetValue(row);
                valueMeta.TypeInfo.InitMembers();
                valueMeta.TypeInfo.InitSpecialType(value);
                return valueMeta.TypeInfo.TryGetValue(value, member, out retval);
            }
            return TryGetValue(row, member, out retval);
        }

        /// <summary>
        /// Tables, views and indexable lists go straight to the position. A table resolves it
        /// through its default view and returns the underlying DataRow. Other sequences are walked
        /// and yield false when they are too short, e.g. position 2 in a two-item sequence.
        /// </summary>
        private bool RetrieveEnumerable(object instance, int position, ref object retval)
        {
            if (IsEntityTableOrView())
            {
                IEntityView view = null;
                if (IsEntityTable())
                    view = (instance as IEntityTable).DefaultView;
                else
                    view = instance as IEntityView;

                var row = view.GetRow(position);
                if (row == null)
                    return false;

                retval = row;
                return true;
            }
            else if (IsDataTableOrView())
            {
                DataView view = null;
                if (IsDataTable())
                    view = (instance as DataTable).DefaultView;
                else
                    view = instance as DataView;
                // Unlike the entity branch, an out-of-range position makes the DataView indexer
                // throw instead of returning false.
                var row = view[position];
                retval = row.Row;

                return true;
            }
            else if (IsDictionary)
            {
                return RetrieveDictionary(instance, position, ref retval);
            }
            else if (IsIndexable)
            {
                dynamic col = instance;
                var itemType = ElementType;

                var item = col[position];

                retval = item;

                return true;
            }
            else
            {
                int index = 0;
                foreach (var o in instance as IEnumerable)
                {
                    if(position == index)
                    {
                        retval = o;
                        return true;
                    }

                    // Stops as soon as the walk passes position, so at most position + 1 items are
                    // enumerated.
                    if (++index > position)
                        break;
                }

            }
            return false;
        }
        /// <summary>
        /// Walks the entries in order and returns the entry at position as the boxed pair object.
        /// Returns false if the dictionary is shorter.
        /// </summary>
        private bool RetrieveDictionary(object instance, int position, ref object retval)
        {
            TypeMeta elementType = ElementType;
            int index = 0;

            foreach (var o in instance as IEnumerable)
            {
                if (elementType == null)
                    elementType = GetElementType(o);

                if (position == index)
                {
                    retval = o;
                    return true;
                }

                if (++index > position)
                    break;
            }
            return false;
        }

        /// <summary>
        /// Finds the member whose DisplayName equals memberName and reads it through the getter
        /// matching the kind: entity member info, DataColumn (obj must then be a DataRow), property
        /// descriptor or type accessor. Returns false when members are not built, the name is
        /// unknown, or the kind has none of these getters, as with arrays.
        /// </summary>
        internal bool TryGetValue(object obj, string memberName, out object value)
        {
            value = null;
            if (Members == null)
                return false;

            MemberMeta member = Members.FirstOrDefault(x => x.DisplayName == memberName);
            if (member == null)
                return false;


            if (IsEntityTableOrView())
            {
                value = member.MemberInfo.GetValue(obj);
                return true;
            }
            if (IsDataTableOrView())
            {
                value = (obj as DataRow)[member.DataColumn];
                return true;
            }
            if (SpecialType == SpecialTypeEnum.TypedList)
            {
                value = member.Descriptor.GetValue(obj);
                return true;
            }
            if (!IsSpecialType() && !Type.IsArray)
            {
                value = member.MemberAccessor.GetValue(obj);
                return true;
            }

            return false;
        }


        private bool IsFailedProperty(string memberName)
        {
            return failedProps != null && failedProps.Contains(memberName);
        }
        private void AddFailedProperty(string memberName)
        {
            if (failedProps == null)
                failedProps = new HashSet<string>();

            failedProps.Add(memberName);
        }

        private object GetReflector(string memberName)
        {
            if (reflectors != null)
                if (reflectors.TryGetValue(memberName, out var c))
                    return c;

            return null;
        }
        private void AddReflector(string memberName, object caller)
        {
            if (reflectors == null)
                reflectors = new Dictionary<string, object>();
            reflectors[memberName] = caller;
        }

        /// <summary>
        /// Resolves one {expression} of a DebuggerDisplay string against obj. A trailing ",nq"
        /// turns off quoting, e.g. "Name,nq" prints the string bare. A name followed by parentheses
        /// calls that parameterless method through a cached compiled invoker. Otherwise the name is
        /// read from the member table or by reflection, and a dotted path is followed segment by
        /// segment. When the value cannot be resolved, obj's own text is returned instead.
        /// </summary>
        private string GetValue(object obj, string memberName)
        {
            // Strings are quoted unless the nq specifier is given.
            bool nq = false;
            int iComma = memberName.IndexOf(',');
            if (iComma > 0)
            {
                string formatter = memberName.Substring(iComma + 1).Trim();
                if (formatter == "nq") // no quote on string
                    nq = true;
                memberName = memberName.Substring(0, iComma).TrimEnd();
            }

            Type type = obj.GetType();
            int iMethod = memberName.IndexOf('(');
            try
            {
                if (iMethod > 0)
                {
                    // Only the text before '(' is kept, so arguments in the expression are ignored
                    // and a parameterless method is looked up.
                    memberName = memberName.Substring(0, iMethod);
                    if(!IsFailedProperty(memberName))
                    {
                        var caller = GetReflector(memberName) as Func<object, object[], object>;
                        if(caller == null)
                        {
                            MethodInfo method = type.GetMethodEx(memberName, Array.Empty<Type>());
                            if (method != null)
                            {
                                caller = ExpressionDelegate.CreateInvoker<object>(method);
                                AddReflector(memberName, caller);
                            }
                        }
                        
                        if(caller != null)
                        {
                            object value = caller(obj, Array.Empty<object>());
                            return ConvertToString(null, value, nq);
                        }
                        // No such parameterless method exists, so the name is recorded and later
                        // calls skip the lookup.
                        AddFailedProperty(memberName);
                    }
                    return ConvertToString(null, obj, nq);
                }

                if(IsFailedProperty(memberName))
                    return ConvertToString(null, obj, nq);

                if (TryGetValue(obj, memberName, type, out object retval))
                    return ConvertToString(null, retval, nq);

                // Each segment of the dotted path is read from the previous result. A null in the
                // middle yields the "(null)" text, and the value is used only if every segment
                // resolved, e.g. "Owner.Name" needs both Owner and Name.
                var memberNames = memberName.Split('.');
                if(memberNames.Length > 1)
                {
                    // child property path
                    object value_obj = obj;
                    Type curType = type;

                    foreach(var sub in memberNames)
                    {
                        if (TryGetValue(value_obj, sub, curType, out retval))
                        {
                            if (retval == null)
                                return null_str;

                            value_obj = retval;
                            curType = retval.GetType();
                        }
                        else
                            break;
                    }

                    // Holds only when the last segment succeeded. A failed segment leaves retval
                    // null, so the code falls through to formatting obj.
                    if (value_obj == retval)
                        return ConvertToString(null, value_obj, nq);
                }

            }
            catch
            {
                // Exceptions from getters or invokers mark the name as failed. By then memberName
                // may already have been cut at '('.
                AddFailedProperty(memberName);
            }

            return ConvertToString(null, obj, nq);
        }

        /// <summary>
        /// Uses the built member table when type is the described type. Otherwise, or if the table
        /// has no match, it reflects for the first instance field or property of that name, public
        /// or not.
        /// </summary>
        private bool TryGetValue(object obj, string memberName, Type type, out object retval)
        {
            if(type == Type && TryGetValue(obj, memberName, out retval))
                return true;

            MemberInfo memberInfo = type.GetMember(memberName, 
                MemberTypes.Field | MemberTypes.Property,
                BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).FirstOrDefault();
            retval = null;
            if (memberInfo == null)
                return false;
            if (memberInfo is FieldInfo fieldInfo)
            {
                retval = fieldInfo.GetValue(obj);
                return true;
            }
            if (memberInfo is PropertyInfo propInfo)
            {
                retval = propInfo.GetValue(obj, null);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Falls back to the raw string when no conversion applies.
        /// </summary>
        private static object ConvertFromString(Type type, string s)
        {
            if (TryConvertFromString(type, s, out var val))
                return val;
            return s;
        }
        /// <summary>
        /// Returns false for an empty cell so callers keep the current value. The literal "{null}"
        /// gives whatever DefaultValue.GetValue yields for the type. Strings are taken as is and
        /// enums are parsed with EnumConverter. IConvertible types are converted with the invariant
        /// culture, e.g. "3.5" to double gives 3.5, and other types go through a TypeConverter that
        /// converts both ways. Text that a converter rejects makes it throw rather than return
        /// false.
        /// </summary>
        private static bool TryConvertFromString(Type type, string s, out object ret)
        {
            if (String.IsNullOrEmpty(s))
            {
                ret = null;
                return false;
            }

            if (s == "{null}")
            {
                ret = DefaultValue.GetValue(type, null);
                return true;
            }

            if (type == typeofString)
            {
                ret = s;
                return true;
            }
            if (type.IsEnum)
            {
                var converter = new EnumConverter(type);
                ret = converter.ConvertFromInvariantString(s);
                return true;
            }
            if (typeof(IConvertible).IsAssignableFrom(type))
            {
                ret = ((IConvertible)s).ToType(type, CultureInfo.InvariantCulture);
                return true;
            }

            var typeConverter = TypeDescriptor.GetConverter(type);
            if (typeConverter != null)
            {
                if (typeConverter.CanConvertFrom(typeof(string)) &&
                    typeConverter.CanConvertTo(typeof(string)))
                {
                    ret = typeConverter.ConvertFromInvariantString(s);

                    return true;
                }
            }

            ret = null;
            return false;
        }
        #endregion

        #region type mapping
        /// <summary>
        /// Keyword or short names for common types, used by ToTypeReference; _revMap holds the same
        /// pairs reversed.
        /// </summary>
        private static Dictionary<Type, string> _typeMap;
        private static Dictionary<string, Type> _revMap;

        private static void InitTypes()
        {
            _typeMap = new Dictionary<Type, string>(20){ 
                {typeof(bool), "bool"},
                {typeof(sbyte), "sbyte"},
                {typeof(byte), "byte"},
                {typeof(char), "char"},
                {typeof(short), "short"},
                {typeof(ushort), "ushort"},
                {typeof(int), "int"},
                {typeof(uint), "uint"},
                {typeof(long), "long"},
                {typeof(ulong), "ulong"},
                {typeof(float), "float"},
                {typeof(double), "double"},
                {typeof(decimal), "decimal"},
                {typeof(string), "string"},
                {typeof(DateTime), "DateTime"},
                {typeof(DateTimeOffset), "DateTimeOffset"},
                {typeof(TimeSpan), "TimeSpan"},
                {typeof(Guid), "Guid"}
            };


            _revMap = new Dictionary<string, Type>(_typeMap.Count);
            foreach(var p in _typeMap)
            {
                _revMap.Add(p.Value, p.Key);
            }
        }
        /// <summary>
        /// Created on first use and then reused for every type name outside the map.
        /// </summary>
        private static System.CodeDom.Compiler.CodeDomProvider _csharpProvider = null;
        private static System.CodeDom.Compiler.CodeDomProvider GetCSharpProvider()
        {
            if(_csharpProvider == null)
            {
                _csharpProvider = System.CodeDom.Compiler.CodeDomProvider.CreateProvider("CSharp");
            }
            return _csharpProvider;
        }
        /// <summary>
        /// Returns the mapped name when the type is in the map, e.g. "int". Otherwise the C#
        /// CodeDom provider formats the type's full name as C# source text.
        /// </summary>
        internal static string ToTypeReference(Type type)
        {
            string reference;
            if (_typeMap.TryGetValue(type, out reference))
            {
                return reference;
            }

            var codeType = new System.CodeDom.CodeTypeReference(type.FullName);
            return GetCSharpProvider().GetTypeOutput(codeType);
        }
        #endregion

        #region Initialize known primitive types
        /// <summary>
        /// Runs before any TypeMeta is created or any static member is used, so ToTypeReference
        /// always finds the map filled.
        /// </summary>
        static TypeMeta()
        {
            InitTypes();
        }
        #endregion

        /// <summary>
        /// Reads inherited attributes too. With no attribute it falls back to Collapsed, the state
        /// the debugger uses by default.
        /// </summary>
        internal static DebuggerBrowsableState GetDebuggerBrowsableState(MemberInfo member)
        {
            DebuggerBrowsableAttribute dbAttr = member.GetCustomAttributes(true)
                .OfType<DebuggerBrowsableAttribute>().FirstOrDefault();
            if (dbAttr == null)
                return DebuggerBrowsableState.Collapsed;
            else
                return dbAttr.State;
        }

    }


}
