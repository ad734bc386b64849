/*
 * Maps CLR types to short serialized names and back, so Json.NET type names read like "alias:Name"
 * instead of assembly-qualified names. Registration runs first: each registered assembly's
 * NamespaceAliasAttribute entries give namespace-to-alias pairs, and its exported types are
 * indexed both by type and by lowercased namespace plus name. When writing, BindToName builds
 * names with alias prefixes, nullable "?" suffixes, array brackets and nested "[[...], [...]]"
 * generic argument lists. When reading, BindToType parses such a name into a ParsedTypeInfo tree
 * and rebuilds the type from the registries. Any type that gets no short name, and any name that
 * arrives with an assembly, goes to the parent binder or Binders.Fallback.
 */
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Newtonsoft.Json
{
    /// <summary>
    /// Serialization binder with support for serializing types from multiple namespace.
    /// </summary>
    public class NamespaceAliasSerializationBinder : ISerializationBinder
    {
        /// <summary>
        /// Alias prefix to its namespace and assembly; used when reading names. The default
        /// namespace is stored under the empty prefix.
        /// </summary>
        private readonly Dictionary<string, ClrNamespace> prefixNamespaceMap = new Dictionary<string, ClrNamespace>();
        /// <summary>
        /// Lowercased namespace to alias prefix; used when writing names. Keys are lowercased, so
        /// namespace matching ignores case.
        /// </summary>
        private readonly Dictionary<string, string> namespacePrefixMap = new Dictionary<string, string>();

        /// <summary>
        /// Lowercased namespace, then lowercased simple name, to the registered type, so reading
        /// "a:foo" finds a type named Foo.
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, Type>> nameTypeMap = new Dictionary<string, Dictionary<string, Type>>();
        /// <summary>
        /// Type to the namespace and name it was registered under. RegisterType fills this together
        /// with nameTypeMap, so a type is in both maps or in neither.
        /// </summary>
        private readonly Dictionary<Type, TypeName> typeNameMap = new Dictionary<Type, TypeName>();

        /// <summary>
        /// Set by SetDefaultNamespace and read by Fix; while it stays null, Fix returns its input
        /// unchanged.
        /// </summary>
        private AssemblyName defaultAssemblyName;
        private string defaultAssemblyPrefix;
        /// <summary>
        /// Chosen over Binders.Fallback whenever it is non-null.
        /// </summary>
        private readonly ISerializationBinder _parentBinder = null;

        /// <summary>
        /// An unregistered prefix is taken as a literal namespace with no assembly, so
        /// "Some.Ns:Foo" looks up namespace "Some.Ns".
        /// </summary>
        private ClrNamespace GetNamespace(string prefix)
        {
            ClrNamespace namespaceInfo;
            if (prefixNamespaceMap.TryGetValue(prefix, out namespaceInfo))
                return namespaceInfo;
            else
                return new ClrNamespace(prefix, null);
        }

        /// <summary>
        /// A null or empty namespace always succeeds and yields itself as the prefix. Other
        /// namespaces succeed only if an alias was registered for them, matched without regard to
        /// case.
        /// </summary>
        private bool GetPrefix(string ns, out string prefix)
        {
            if (string.IsNullOrEmpty(ns))
            {
                prefix = ns;
                return true;
            }
            string lns = ns.ToLowerInvariant();
            if (namespacePrefixMap.TryGetValue(lns, out prefix))
                return true;
            prefix = null;
            return false;
        }

        private string Fix(string @namespace)
        {
            if (defaultAssemblyName == null)
                return @namespace;

            if (string.IsNullOrEmpty(@namespace))
                return defaultAssemblyName.FullName;

            if (!@namespace.StartsWith(defaultAssemblyPrefix))
                return @namespace;

            AssemblyName v = new AssemblyName(@namespace);
            if (v.Version != defaultAssemblyName.Version)
            {
                string n = v.Name;
                v = (AssemblyName)defaultAssemblyName.Clone();
                v.Name = n;
            }
            return v.ToString();
        }

        /// <summary>
        /// Resolves one non-generic or open generic name. A non-null prefix, including the empty
        /// default prefix, searches the registry first and then reflection on the namespace's
        /// assembly. A null prefix means the name had no colon at all.
        /// </summary>
        private Type TryResolveCore(string prefix, string typeName, string assemblyName)
        {
            if (prefix != null)
            {
                ClrNamespace clrNamespace = GetNamespace(prefix);
                if (clrNamespace != null)
                {
                    Type type;
                    Dictionary<string, Type> typeMap;
                    // Lookup ignores case; a generic name must already carry its backtick arity,
                    // such as "pair`2", because registration stored Type.Name.
                    if (nameTypeMap.TryGetValue(clrNamespace.Namespace.ToLowerInvariant(), out typeMap) && typeMap != null && typeMap.TryGetValue(typeName.ToLowerInvariant(), out type))
                        return type;

                    // Reflection lookup with the exact namespace and name, used for types that are
                    // not exported or were registered under a different case.
                    return System.Reflection.Assembly.Load(clrNamespace.Assembly).GetType(clrNamespace.Namespace + "." + typeName);
                }
            }
            // A bare name with no prefix and no assembly is what TryResolveCore(Type) writes for
            // System types, so "Int32" becomes System.Int32.
            if (string.IsNullOrEmpty(prefix) && string.IsNullOrEmpty(assemblyName))
            {
                return Type.GetType("System." + typeName);
            }
            return Binders.Fallback.BindToType(assemblyName, typeName);
        }

        private Type TryResolve(string typeName)
        {
            ParsedTypeInfo x = new ParsedTypeInfo(typeName, this);
            return x.CreateType(this);
        }

        /// <summary>
        /// Gives "prefix:Name" for registered types whose namespace has an alias. Under the empty
        /// default prefix this is ":Name". It returns null when no short form applies, and the
        /// callers then defer to the parent binder.
        /// </summary>
        private string TryResolveCore(Type serializedType)
        {
            TypeName typeName;
            string prefix;
            if (typeNameMap.TryGetValue(serializedType, out typeName) && GetPrefix(typeName.Namespace, out prefix))
                return prefix + ":" + typeName.Name;
            // System types are written by simple name only, for example "String", and the
            // bare-name branch of the string overload reads them back.
            if (serializedType.Namespace == "System")
                return serializedType.Name;
            return null;
        }

        /// <summary>
        /// Full name plus the simple assembly name, without version, for example "Other.Ns.X,
        /// OtherLib". The parser splits this at the first top-level comma.
        /// </summary>
        private string GetShortAssemblyQualifiedName(Type type)
        {
            return type.FullName + ", " + type.Assembly.GetName().Name;
        }

        /// <summary>
        /// Builds the written name. By-ref types are reduced to their element type first. Nullable
        /// and array types are only one level deep, because their element goes through
        /// TryResolveCore, so a nullable or array of a generic gets no short name.
        /// </summary>
        private string TryResolve(Type serializedType)
        {
            if (serializedType.IsByRef)
                serializedType = serializedType.GetElementType();

            string typeName;
            // Nullable<T> is written as T's short name with "?", for example "a:Point?".
            if (serializedType.IsValueType && Nullable.GetUnderlyingType(serializedType) != null)
            {
                typeName = TryResolveCore(Nullable.GetUnderlyingType(serializedType));
                if (typeName == null)
                    return typeName;
                return typeName + "?";
            }

            // The bracket holds rank minus one commas: rank 1 gives "[]" and rank 3 gives "[,,]".
            // The parser counts the commas back.
            if (serializedType.IsArray)
            {
                typeName = TryResolveCore(serializedType.GetElementType());
                if (typeName == null)
                    return typeName;
                return typeName + "[" + new string(',', serializedType.GetArrayRank() - 1) + "]";
            }

            string prefix;
            // A generic type needs only an aliased namespace, not its own registration. For
            // example, Pair<int, Foo> with prefix "m" and Foo unaliased becomes "m:Pair[[Int32],
            // [Some.Ns.Foo, Lib]]".
            if (serializedType.IsGenericType && GetPrefix(serializedType.Namespace, out prefix))
            {
                typeName = serializedType.Name;
                int i = typeName.IndexOf('`');
                // Strips the "`2" arity; CreateType adds it back from the argument count.
                if (i > 0)
                    typeName = typeName.Remove(i);
                typeName += "[[";

                Type[] ga = serializedType.GetGenericArguments();
                for (int idx = 0; idx < ga.Length; idx++)
                {
                    // Arguments recurse through the full overload, so nested generics, nullables
                    // and arrays are allowed here.
                    string s = TryResolve(ga[idx]);
                    if (s == null)
                        s = GetShortAssemblyQualifiedName(ga[idx]);
                    typeName += idx == 0 ? s : "], [" + s;
                }

                typeName += "]]";
                return prefix + ":" + typeName;
            }
            return TryResolveCore(serializedType);
        }

        private static JsonSerializationException CreateTypeRegisteredException(Type type, TypeName existingTypeName)
        {
            return new JsonSerializationException(string.Format("Type '{0}' already registered with name '{1}'", type, existingTypeName));
        }

        /// <summary>
        /// A later call for the same namespace or the same prefix overwrites the earlier entry.
        /// </summary>
        private void RegisterAssembly(string @namespace, string prefix, Assembly assembly)
        {
            string lns = @namespace.ToLowerInvariant();
            namespacePrefixMap[lns] = prefix;

            prefixNamespaceMap[prefix] = new ClrNamespace(@namespace, assembly);
        }

        /// <summary>
        /// With throwOnError false, both a second registration of the same type and a name that
        /// collides without regard to case in the same namespace are skipped. For example, exported
        /// types Foo and foo in one namespace keep only the first one seen.
        /// </summary>
        private void RegisterType(Type type, string @namespace, string name, bool throwOnError)
        {
            if (@namespace == null)
                @namespace = string.Empty;

            TypeName existingType;
            if (typeNameMap.TryGetValue(type, out existingType))
            {
                if (throwOnError)
                    throw CreateTypeRegisteredException(type, existingType);
                return;
            }

            string lns = @namespace.ToLowerInvariant();
            string ln = name.ToLowerInvariant();

            Dictionary<string, Type> typeMap;
            if (!nameTypeMap.TryGetValue(lns, out typeMap))
                nameTypeMap[lns] = typeMap = new Dictionary<string, Type>();

            TypeName newTypeName = new TypeName(@namespace, name);
            Type alreadyRegisteredType;
            // On a name collision, the exception names the type already registered and the new
            // name, not the type being added.
            if (typeMap.TryGetValue(ln, out alreadyRegisteredType))
            {
                if (throwOnError)
                    throw CreateTypeRegisteredException(alreadyRegisteredType, newTypeName);
                return;
            }
            // The maps are added to only after both duplicate checks pass, which keeps them
            // consistent with each other.
            typeMap.Add(ln, type);

            typeNameMap.Add(type, newTypeName);
        }

        /// <summary>
        /// Sets the default namespace for resolved types.
        /// </summary>
        /// <param name="assembly">The default assembly where resolved types are defined</param>
        /// <param name="namespace">The default namespace with which to resolve types</param>
        public void SetDefaultNamespace(Assembly assembly, string @namespace)
        {
            // The prefix is the simple name up to the first dot, so "MyApp.Models" gives "MyApp".
            // A name with no dot, or one starting with a dot, is used whole.
            defaultAssemblyName = assembly.GetName();
            int li = defaultAssemblyName.Name.IndexOf('.');
            defaultAssemblyPrefix = li > 0 ? defaultAssemblyName.Name.Substring(0, li) : defaultAssemblyName.Name;
            // Gives the namespace the empty prefix before the assembly's own attributes are read.
            // An attribute that also declares an empty alias replaces it.
            RegisterAssembly(@namespace, String.Empty, assembly);
            RegisterAssembly(assembly);
        }

        /// <summary>
        /// Registers an assembly for type serialization and resolution.
        /// </summary>
        /// <typeparam name="T"/>The type in the assmebly to register</typeparam>
        public void RegisterAssembly<T>()
        {
            RegisterAssembly(typeof(T));
        }

        /// <summary>
        /// Registers an assembly for type serialization and resolution.
        /// </summary>
        /// <param name="hookType"/>A type within the assembly to register</param>
        public void RegisterAssembly(Type hookType)
        {
            RegisterAssembly(hookType.GetTypeInfo());
        }

        /// <summary>
        /// Registers an assembly for type serialization and resolution.
        /// </summary>
        /// <param name="hookType"/>A type within the assembly to register</param>
        public void RegisterAssembly(TypeInfo hookType)
        {
            RegisterAssembly(hookType.Assembly);
        }

        /// <summary>
        /// Registers an assembly for type serialization and resolution.
        /// </summary>
        /// <param name="assembly"/>The assembly to register</param>
        public void RegisterAssembly(Assembly assembly)
        {
            // Attributes without an Assembly value alias namespaces of this assembly. Those with a
            // value name another assembly, whose exported types are also registered.
            var namespaceAliasAttributes = assembly.GetCustomAttributes<NamespaceAliasAttribute>();

            RegisterAssembly(assembly, namespaceAliasAttributes.Where(a => string.IsNullOrEmpty(a.Assembly)));

            var namespaceAliasByAssemblyAttributes = namespaceAliasAttributes.Where(a => !string.IsNullOrEmpty(a.Assembly)).ToLookup(x => x.Assembly);

            string assemblyVersionPostfix = "";

            foreach (var namespaceAliasAttributeGroup in namespaceAliasByAssemblyAttributes)
            {
                // The postfix is computed once, lazily. It is everything from the first comma of
                // this assembly's full name, that is the version, culture and key token.
                if (string.IsNullOrEmpty(assemblyVersionPostfix))
                {
                    string fullname = assembly.FullName;
                    assemblyVersionPostfix = fullname.Substring(fullname.IndexOf(','));
                }

                Assembly nsAssembly = Assembly.Load(new AssemblyName(namespaceAliasAttributeGroup.Key.Contains(",") ? namespaceAliasAttributeGroup.Key : namespaceAliasAttributeGroup.Key + assemblyVersionPostfix));
                if (nsAssembly != null)
                {
                    RegisterAssembly(nsAssembly, namespaceAliasAttributeGroup);
                }
            }
        }

        private void RegisterAssembly(Assembly assembly, IEnumerable<NamespaceAliasAttribute> aliasAttributes)
        {
            foreach (NamespaceAliasAttribute attribute in aliasAttributes)
            {
                RegisterAssembly(attribute.Namespace, attribute.Alias, assembly);
            }

            // Every exported type is registered, aliased or not, with errors suppressed, so
            // registering an assembly twice leaves the maps unchanged.
            foreach (Type type in assembly.GetExportedTypes())
            {
                RegisterType(type, type.Namespace, type.Name, false);
            }

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NamespaceAliasSerializationBinder"/> class.
        /// </summary>
        /// <param name="parentBinder"><see cref="ISerializationBinder"/> to use for type resolution when type is not found in any registered assembly. default value is null</param>
        public NamespaceAliasSerializationBinder(ISerializationBinder parentBinder = null)
        {
            this._parentBinder = parentBinder;
        }
        #region ISerializationBinder Members

        /// <summary>
        /// When implemented by a class, controls the binding of a serialized object to a type.
        /// </summary>
        /// <param name="assemblyName">Specifies the <see cref="T:System.Reflection.Assembly" /> name of the serialized object.</param>
        /// <param name="typeName">Specifies the <see cref="T:System.Type" /> name of the serialized object.</param>
        /// <returns>The type of the object the formatter creates a new instance of.</returns>
        public Type BindToType(string assemblyName, string typeName)
        {
            // The binder's own parsing runs only when no assembly name is given, which is the case
            // for every name BindToName writes itself. Any other input, or a null result, goes to
            // the parent or fallback binder.
            Type serializedType = string.IsNullOrEmpty(assemblyName) ? TryResolve(typeName) : null;
            return serializedType ?? (_parentBinder ?? Binders.Fallback).BindToType(assemblyName, typeName);
        }

        /// <summary>
        /// When implemented by a class, controls the binding of a serialized object to a type.
        /// </summary>
        /// <param name="serializedType">The type of the object the formatter creates a new instance of.</param>
        /// <param name="assemblyName">Specifies the <see cref="T:System.Reflection.Assembly" /> name of the serialized object.</param>
        /// <param name="typeName">Specifies the <see cref="T:System.Type" /> name of the serialized object.</param>
        public void BindToName(Type serializedType, out string assemblyName, out string typeName)
        {
            // Short names are written without an assembly, which sends them back through the
            // parsing path in BindToType.
            assemblyName = null;

            string tn = TryResolve(serializedType);
            if (tn != null)
            {
                typeName = tn;
                return;
            }

            (_parentBinder ?? Binders.Fallback).BindToName(serializedType, out assemblyName, out typeName);
        }
        #endregion


        /// <summary>
        /// Tree form of one parsed name: optional prefix, simple name, optional assembly, nullable
        /// flag, array rank and generic arguments, each argument parsed recursively.
        /// </summary>
        private class ParsedTypeInfo
        {
            public bool IsNullable;
            public int ArrayRank;
            public List<ParsedTypeInfo> GenericParameters;
            public string Prefix;
            public string TypeName;
            public string Assembly;

            public bool IsArray { get { return ArrayRank > 0; } }
            public bool IsGeneric { get { return GenericParameters != null && GenericParameters.Count > 0; } }

            public ParsedTypeInfo(string name, NamespaceAliasSerializationBinder binder)
            {
                // Only the first colon splits off the prefix, so colons inside generic arguments
                // stay with the argument text. A leading colon gives the empty default prefix.
                int li = name.IndexOf(':');
                if (li >= 0)
                {
                    this.Prefix = li > 0 ? name.Substring(0, li) : string.Empty;
                    name = name.Substring(li + 1);
                }

                int ia = 0; // assembly index
                int bi = 0; // index where last [ block starts
                int ai = 0; // array dimensions
                Block rootBlock = new Block();
                int level = 0; // bracket level, starts from 0, nested block level starts from 1
                Block b = rootBlock;
                // Scans brackets and builds a Block tree. Depth 1 is the generic argument list or
                // array bracket, and depth 2 holds each single argument.
                for (int i = 0; i < name.Length; i++)
                {
                    char ch = name[i];
                    if (ch == '[')
                    {
                        // The first top-level bracket marks where the simple name ends; the name
                        // is truncated there after the loop.
                        if (level == 0)
                            bi = i;

                        // An empty pair "[]" is skipped without opening a block and sets rank 1
                        // only at top level.
                        if (name[i + 1] == ']')
                        {
                            i++;
                            if (level == 0)
                                ai = 1;
                            continue;
                        }

                        level++;
                        Block nb = new Block();
                        nb.Start = i + 1;
                        nb.Level = level;
                        nb.ParentBlock = b;
                        b.InnerBlocks.Add(nb);
                        b = nb;
                        continue;
                    }

                    if (ch == ']')
                    {
                        b.End = i - 1;
                        string blockContent = name.Substring(b.Start, i - b.Start);
                        // Content without letters is an array bracket such as "[,,]". At depth 1
                        // the commas give the rank: two commas give rank 3.
                        if (!blockContent.Any(char.IsLetter))
                        {
                            if (level == 1)
                                ai = blockContent.Count(x => x == ',') + 1;
                        }
                        else if (blockContent[0] != '[') // nested block
                        {
                            // Content starting with a letter is a single type, parsed recursively.
                            // Content starting with '[' is the outer argument list, which is
                            // handled through its children.
                            b.TypeInfo = new ParsedTypeInfo(blockContent, binder);
                            if (level == 2) // generic parameter
                            {
                                if (GenericParameters == null)
                                    GenericParameters = new List<ParsedTypeInfo>();
                                GenericParameters.Add(b.TypeInfo);
                            }
                        }

                        b = b.ParentBlock;
                        level--;
                        continue;
                    }

                    // A comma outside all brackets starts the assembly part, so commas between
                    // generic arguments don't end the type name.
                    if (level == 0 && ch == ',')
                    {
                        ia = i;
                        break; // rest of the string is assembly name (skip it)
                    }
                }

                this.ArrayRank = ai;

                if (ia == 0)
                {
                    this.TypeName = name;
                }
                else
                {
                    this.TypeName = name.Substring(0, ia);
                    // Skips the comma and the single space that GetShortAssemblyQualifiedName
                    // writes after it.
                    this.Assembly = name.Substring(ia + 2);
                }

                // The "?" is checked on the text before the brackets are cut off.
                if (this.TypeName.EndsWith("?"))
                {
                    IsNullable = true;
                    this.TypeName = this.TypeName.Remove(this.TypeName.Length - 1);
                }

                if (bi > 0)
                    this.TypeName = this.TypeName.Substring(0, bi);
            }

            /// <summary>
            /// Rebuilds the type from the inside out: the base or open generic type, then its
            /// arguments, then the Nullable wrapper, then the array.
            /// </summary>
            public Type CreateType(NamespaceAliasSerializationBinder binder)
            {
                Type type = null;
                if (IsGeneric)
                {
                    string tn = TypeName;
                    // Restores the arity stripped when writing, so "Pair" with two arguments is
                    // looked up as "Pair`2".
                    if (!tn.Contains('`')) {
                        tn += "`" + GenericParameters.Count.ToString();
                    }
                
                    type = binder.TryResolveCore(Prefix, tn, Assembly);
                    type = type.MakeGenericType(GenericParameters.Select(t => t.CreateType(binder)).ToArray());
                }
                else
                    type = binder.TryResolveCore(Prefix, TypeName, Assembly);

                if (IsNullable)
                    type = typeof(Nullable<>).MakeGenericType(type);

                if (!IsArray)
                    return type;

                // MakeArrayType() is needed for rank 1 because MakeArrayType(1) creates a
                // multidimensional rank-1 array type, not a T[] vector.
                if (ArrayRank == 1)
                    return type.MakeArrayType();

                return type.MakeArrayType(ArrayRank);
            }
        }

        /// <summary>
        /// One bracketed span of a name being parsed. Start is the index just after '[', and
        /// ParentBlock is used to climb back out when ']' closes the span.
        /// </summary>
        private class Block
        {
            public int Start;
            public int End;
            public int Level;
            public List<Block> InnerBlocks = new List<Block>();
            public Block ParentBlock;
            public ParsedTypeInfo TypeInfo;
        }
    }
}
