/*
 * Builds a designer-serialization manager that maps objects to XML elements and back within one
 * session, together with the provider that picks a serializer for each type, the context object
 * that serializers push onto the context stack, and the shared constants and interfaces they rely
 * on. Creating a session sets the in-session flag, and that flag gates most of the lookup methods.
 * While writing, serializers call CreateElement, SetElement and GetDefName/GenerateId to name the
 * elements they emit, and each namespace declaration goes onto Document.Root once. While reading,
 * ReadNamespaces registers prefixes and BuildDefintionMappings indexes named elements, so
 * GetReference can turn a name back into an already created instance. Disposing the session clears
 * the per-session maps, counters and extender bindings.
 */
using Alrizo.Encryption;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;

namespace Alrizo.XmlSerialization
{
    /// <summary>
    /// Three of the constructors add a fixed message. The parameterless and inner-exception forms
    /// use the full default text. The string form puts the short default text in front of the
    /// message, so "Cannot resolve type 'X'" becomes "An error has occurred during xml
    /// serialization. Cannot resolve type 'X'". The message-plus-inner form keeps the message
    /// unchanged.
    /// </summary>
    [Serializable]
    public class XmlSerializationExcepion : Exception
    {
        public XmlSerializationExcepion() : base(defaultMessage) { }

        public XmlSerializationExcepion(Exception innerException) : base(defaultMessage, innerException) { }

        public XmlSerializationExcepion(string message) : base(defaultMessageShort + message) { }

        public XmlSerializationExcepion(string message, Exception innerException) : base(message, innerException) { }

        /// <summary>
        /// Runtime-serialization constructor that goes with the [Serializable] attribute, so the
        /// exception can be rebuilt from SerializationInfo.
        /// </summary>
        protected XmlSerializationExcepion(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        private const string defaultMessage = "An error has occurred during xml serialization. Xml serialization not done. Check the InnerException for more information.";
        private const string defaultMessageShort = "An error has occurred during xml serialization. ";
    }

    public static class XmlSerializationKeys
    {
        internal const ushort GZIP_MAGIC = 0x8b1f;
        /// <summary>
        /// The empty string is the key under which the default assembly's namespace is registered,
        /// unregistered and resolved in the type resolver (see DefaultAssembly and GetType).
        /// </summary>
        internal const string DefaultNamespacePrefix = "";

        public const string DefinitionPrefix = "def";
        public const string ReferencePreifx = "ref";
        public const string NullValue = "";
        public const string NullElement = "null";

        /// <summary>
        /// A definition-name attribute value that starts with this text names another attribute on
        /// the same element, and that attribute holds the real name. For example "$attr:Name" is
        /// read as the value of the element's Name attribute in GetDefName(XElement, string).
        /// </summary>
        public const string AttrPrefix = "$attr:";

        /// <summary>
        /// Plain namespace names, so XDefName is the attribute {definitions}name, and XRefName and
        /// XRefMember sit under {references}.
        /// </summary>
        public static readonly XNamespace XDefinitionNs = "definitions";
        public static readonly XNamespace XReferenceNs = "references";

        public static readonly XName XDefName = XDefinitionNs + "name";
        public static readonly XName XRefName = XReferenceNs + "name";
        public static readonly XName XRefMember = XReferenceNs + "member";

        /// <summary>
        /// True only for "ref" or "def". ReadNamespaces uses it to skip xmlns declarations with
        /// those prefixes when registering namespaces.
        /// </summary>
        public static bool IsPredefinedXmlPrefix(string name)
        {
            return name == ReferencePreifx || name == DefinitionPrefix;
        }
    }

    public class XmlSerializationManager : DesignerSerializationManager
    {
        //Class and Instance Definitions
        private LinkedList<object> instances = new LinkedList<object>();
        //Id counters
        private Hashtable idMap = new Hashtable();

        //Written namespace declarations
        private readonly ISet<XName> writtenXmlns = new HashSet<XName>();
        /// <summary>
        /// AddXmlName writes namespace declarations to Document.Root, so a document with a root
        /// element must be set before CreateElement or TypeToString is called.
        /// </summary>
        public XDocument Document { get; internal set; }

        //Metadata
        private bool _inSession;
        private bool _endsSupportInitSession = true;
        /// <summary>
        /// Stays null until DefaultAssembly is first assigned a different value. Methods that call
        /// it directly (ResolveName, GetPrefix) need it set.
        /// </summary>
        private ITypeResolver typeResolver;
        private Assembly defaultAssembly;

        //Serialization Internals
        private Hashtable serMap = new Hashtable();
        /// <summary>
        /// Reverse of the object-to-element map: it holds each element recorded by SetElement, and
        /// GetInstance and GetReference read it to find the object built for a definition element.
        /// </summary>
        private Dictionary<XElement, object> elementToObj = new Dictionary<XElement, object>();
        /// <summary>
        /// Contexts returned by PopSerializerContext are kept here and reused by
        /// PushSerializerContext, so contexts are not allocated again for each property.
        /// </summary>
        private Stack<XmlSerializerContext> serContextPool = new Stack<XmlSerializerContext>();

        //Serialization Internals (extenders)
        private List<ExtenderPropertyBinding> extendedProperties;
        /// <summary>
        /// Definition name to element, filled by BuildDefintionMappings and AddDefinition and read
        /// by GetDefinition. Created lazily and dropped by CleanInternals.
        /// </summary>
        private Dictionary<string, XElement> definitionMap;
        private ISet<XElement> definitions;

        //Serialization Internals (xml naming)
        private string keyPrefix;
        private string lastPrefix;
        /// <summary>
        /// Saves the enclosing key prefix for each nested StartWrite on a prefixed type, so
        /// EndWrite can restore it. lastPrefix is the fallback used if the stack is empty.
        /// </summary>
        private Stack<string> prefixStack = new Stack<string>();

        //internal 
        private IServiceProvider _serviceProvider;       
        /// <summary>
        /// Optional hook called by ResolveType(string, string) after the type name is decoded. It
        /// may rewrite the namespace and local name before any resolver lookup.
        /// </summary>
        public IXmlElementDecoder ElementDecoder { get; set; }

        public XmlSerializationManager()
        {
            // Without a service provider the private ComponentContainer is used, and
            // CleanInternals disposes it at the end of each session.
            this.Container = new ComponentContainer();
            // Mono's DesignerSerializationManager does not create the provider named by the
            // DefaultSerializationProvider attribute of ObjectXmlSerializer, so it is added here.
            ((IDesignerSerializationManager)this).AddSerializationProvider(new XmlSerializationProvider());
        }
        /// <summary>
        /// Uses the provider's IContainer service when it has one, and otherwise the private
        /// ComponentContainer. The provider is kept because CreateInstance only bypasses the base
        /// class when no provider was given.
        /// </summary>
        public XmlSerializationManager(IServiceProvider provider) : base(provider)
        {
            _serviceProvider = provider;
            var c = provider == null ? null : provider.GetService(typeof(IContainer)) as IContainer;
            this.Container = c == null ? new ComponentContainer() : c;
            ((IDesignerSerializationManager)this).AddSerializationProvider(new XmlSerializationProvider());
        }

        /// <summary>
        /// Same ContextStack as the base manager's. PushSerializerContext, PopSerializerContext and
        /// PeekSerializerContext work on it.
        /// </summary>
        public ContextStack Context { get { return ((IDesignerSerializationManager)this).Context; } }

        /// <summary>
        /// Should center all logic regarding the type resolution
        /// </summary>
        public ITypeResolver TypeResolver
        {
            get
            {
                return this.typeResolver;
            }
        }

        public Assembly DefaultAssembly
        {
            get
            {
                return this.defaultAssembly;
            }

            // Assigning the current value does nothing. Otherwise an existing resolver that is not
            // a TypeResolver is wrapped in a new TypeResolver built from it. The old assembly's
            // default-namespace and assembly registrations are removed, and the new assembly is
            // registered under its FullName as the default namespace. Assigning null only removes
            // the old registrations.
            set
            {
                if (this.defaultAssembly == value)
                    return;

                if ((this.typeResolver as TypeResolver) == null)
                    this.typeResolver = new TypeResolver(this.typeResolver);

                TypeResolver tr = this.typeResolver as TypeResolver;

                // Removing the old registrations first leaves one assembly bound to the empty
                // default prefix.
                if (this.defaultAssembly != null)
                {
                    tr.UnregisterNamespace(XmlSerializationKeys.DefaultNamespacePrefix);
                    tr.UnregisterAssembly(this.defaultAssembly, this.defaultAssembly.FullName);
                }

                this.defaultAssembly = value;
                if (this.defaultAssembly == null)
                    return;

                tr.RegisterDefaultNamespace(this.defaultAssembly.FullName);
                tr.RegisterAssembly(this.defaultAssembly, this.defaultAssembly.FullName);
            }
        }

        // used by serializer if nested, who's responsible. F.ex. an extension method needs to be after BeginInit has been called,
        internal bool EndsSupportInitalizeSession
        {
            get { return this._endsSupportInitSession; }
            set { this._endsSupportInitSession = value; }
        }

        internal IList<ExtenderPropertyBinding> ExtendedProperties
        {
            get
            {
                // The list is created lazily on first access inside a session. Outside a session
                // the getter throws instead.
                if (!this._inSession)
                    throw new InvalidOperationException("This method cannot be called outside of a serialization session.");

                if (this.extendedProperties == null)
                    this.extendedProperties = new List<ExtenderPropertyBinding>();

                return this.extendedProperties;
            }
        }

        /// <summary>
        /// True only for the private container created by the constructors. CleanInternals relies
        /// on this so it never disposes a container supplied by the service provider.
        /// </summary>
        internal bool IsDefaultContainer { get { return this.Container is ComponentContainer; } }

        /// <summary>
        /// Returns the live list itself: every value kept by SetElement, in the order recorded,
        /// with repeats if a value was recorded twice.
        /// </summary>
        internal LinkedList<object> SerializedValues
        {
            get
            {
                return instances;
            }
        }
        /// <summary>
        /// Only types marked with XmlDefKeyPrefixAttribute change the key prefix. The named
        /// property's value is added to the prefix: with no prefix, value "Main" gives "Main_", and
        /// a nested "Sub" then gives "Main__Sub_". The property value must not be null, because
        /// ToString is called on it. Each call must be paired with EndWrite on the same object so
        /// the prefix stack stays balanced.
        /// </summary>
        internal void StartWrite(object obj)
        {
            Type type = obj.GetType();
            object[] attributes = type.GetCustomAttributes(typeof(XmlDefKeyPrefixAttribute), true);
            if (attributes != null && attributes.Length != 0)
            {
                // The push happens even when the named property is missing, so EndWrite's
                // unconditional pop for the same type still matches.
                prefixStack.Push(keyPrefix);
                string propertyName = (attributes[0] as XmlDefKeyPrefixAttribute).Name;
                PropertyInfo propertyInfo = type.GetProperty(propertyName);
                if (propertyInfo != null)
                {
                    var value = ReflectionHelpers.GetPropertyValue(obj, propertyInfo);
                    lastPrefix = keyPrefix;
                    if (string.IsNullOrEmpty(keyPrefix))
                        keyPrefix = value.ToString() + "_";
                    else
                        keyPrefix = keyPrefix + "_" + value.ToString() + "_";
                }
            }
        }
        /// <summary>
        /// Restores the prefix that was active before the matching StartWrite. It checks the same
        /// attribute, so unmarked types leave the prefix alone.
        /// </summary>
        internal void EndWrite(object value)
        {
            object[] attributes = value.GetType().GetCustomAttributes(typeof(XmlDefKeyPrefixAttribute), true);
            if (attributes != null && attributes.Length != 0)
            {
                keyPrefix = prefixStack.Count > 0 ? prefixStack.Pop() : lastPrefix;
            }
        }

        //Internal instance handling
        internal void SetElement(object value, XElement element)
        {
            SetElement(value, element, null);
        }

        /// <summary>
        /// Null values are ignored. When keep is not given, only non-primitive types are recorded,
        /// so primitives are never looked up by reference. A recorded value goes into both maps and
        /// is appended to the instance list. Recording the same value again overwrites the map
        /// entries and adds a second list entry.
        /// </summary>
        internal void SetElement(object value, XElement element, bool? keep)
        {
            if (!this._inSession)
                throw new InvalidOperationException("This method cannot be called outside of a serialization session.");

            if (value == null)
                return;

            if (!keep.HasValue)
            {
                Type type = value.GetType();
                keep = !TypeHelper.IsPrimitiveType(type);
            }

            if (keep.Value)
            {
                serMap[value] = element;
                elementToObj[element] = value;
                instances.AddLast(value);
            }
        }

        /// <summary>
        /// Maps an element back to the object that SetElement recorded for it. Returns false for
        /// elements not recorded in this session.
        /// </summary>
        internal bool GetInstance(XElement element, out object value)
        {
            if (!this._inSession)
                throw new InvalidOperationException("This method cannot be called outside of a serialization session.");

            if (elementToObj.TryGetValue(element, out value))
                return true;

            return false;
        }

        /// <summary>
        /// The Hashtable indexer returns null for a value never recorded, so callers get null
        /// rather than an exception. A null value throws, because Hashtable rejects null keys.
        /// </summary>
        public XElement GetElement(object value)
        {
            if (!this._inSession)
                throw new InvalidOperationException("This method cannot be called outside of a serialization session.");

            return (XElement)serMap[value];
        }

        /// <summary>
        /// Get the name of the definition for a specified value, if it has been written
        /// </summary>
        /// <param name="value">the value to get the definition name for</param>
        /// <param name="createAttribute">true to generate one if not written</param>
        /// <returns>A string containing the definition name</returns>
        public string GetDefName(object value, bool createAttribute)
        {
            // If the element already has a definition-name attribute, its value is returned, with
            // any "$attr:" reference followed. Otherwise, when createAttribute is true, a new id
            // is generated and the attribute is set to GenerateId's attrValue if present, else to
            // the id itself. The id is returned either way. Unrecorded values give null.
            var element = GetElement(value);
            if (element != null)
            {
                XAttribute attribute = element.Attribute(XmlSerializationKeys.XDefName);
                if (attribute != null)
                    return this.GetDefName(element, attribute.Value);
                else if (attribute == null && createAttribute)
                {
                    string definition;
                    string id = GenerateId(value, out definition);
                    element.SetAttributeValue(XmlSerializationKeys.XDefName, definition ?? id);
                    return id;
                }
            }

            return null;
        }

        /// <summary>
        /// The first request for a key stores and returns the base value (0 or 1), and later
        /// requests increment and return the stored value. With zeroBase false, key "Button" yields
        /// 1, 2, 3. With zeroBase true it yields 0, 1, 2. Counters live in idMap until
        /// CleanInternals clears it.
        /// </summary>
        private int GetCount(string key, bool zeroBase)
        {
            int val = zeroBase ? 0 : 1;
            if (idMap[key] == null)
            {
                idMap[key] = val;
            }
            else
            {
                val = (int)(idMap[key]);
                idMap[key] = ++val;
            }
            return val;
        }
        /// <summary>
        /// For a type marked with XmlDefKeyAttribute, the id comes from the named property's value.
        /// With no prefix, the first "btn" returns "btn", and attrValue is "$attr:Name", so the
        /// definition attribute points at the existing attribute instead of copying the text. A
        /// second "btn" returns "btn1" with attrValue null. Otherwise the lowercase type name plus
        /// a 1-based counter is used: "button1", "button2". Both branches share idMap, so a key
        /// value equal to a type name shares its counter.
        /// </summary>
        public string GenerateId(object obj, out string attrValue)
        {
            attrValue = null;
            var type = obj.GetType();
            object[] attributes = type.GetCustomAttributes(typeof(XmlDefKeyAttribute), true);
            if (attributes != null && attributes.Length != 0)
            {
                string propertyName = (attributes[0] as XmlDefKeyAttribute).Name;
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyInfo propertyInfo = type.GetProperty(propertyName);
                    if (propertyInfo != null)
                    {
                        var value = ReflectionHelpers.GetPropertyValue(obj, propertyInfo);
                        attrValue = "$attr:" + propertyInfo.Name;
                        var key = value.ToString();
                        if (!string.IsNullOrEmpty(this.keyPrefix))
                        {
                            key = this.keyPrefix + key;
                            // With a prefix the id no longer equals the raw property value, so it
                            // cannot be read back through the property's attribute and must be
                            // written literally.
                            attrValue = null;
                        }
                        int count = GetCount(key, true);
                        if (count == 0)
                        {
                            return key;
                        }
                        else
                        {
                            // A counted id such as "btn1" differs from the property value, so the
                            // attribute indirection is dropped here too.
                            attrValue = null;
                            return key + count.ToString();
                        }
                    }
                }
            }
            string name = type.Name;
            return name.ToLower() + GetCount(name, false).ToString();
        }

        /// <summary>
        /// Records a target object and the node carrying an extender-provided property. Serializers
        /// read the list back through ExtendedProperties.
        /// </summary>
        public void AddExtenderProvidedProperty(object target, XObject propertyNode)
        {
            if (!this._inSession)
                throw new InvalidOperationException("This method cannot be called outside of a serialization session.");

            if (this.extendedProperties == null)
                this.extendedProperties = new List<ExtenderPropertyBinding>();

            this.extendedProperties.Add(new ExtenderPropertyBinding(target, propertyNode));
        }

        internal bool IsDefinition(XElement element)
        {
            // Elements are only marked through AddDefinition(XElement). With no marks yet the
            // answer is false.
            return definitions == null ? false : definitions.Contains(element);
        }

        internal void RemoveDefinition(XElement element)
        {
            if (definitions != null)
                definitions.Remove(element);
        }

        internal void AddDefinition(XElement element)
        {
            if (definitions == null)
                definitions = new HashSet<XElement>();
            definitions.Add(element);
        }

        /// <summary>
        /// Follows the "$attr:" indirection. "$attr:Id" returns the value of the element's Id
        /// attribute, which must exist. Any other name is returned as given.
        /// </summary>
        internal string GetDefName(XElement element, string defName)
        {
            if (defName.StartsWith(XmlSerializationKeys.AttrPrefix))
                defName = element.Attribute(defName.Substring(XmlSerializationKeys.AttrPrefix.Length)).Value;


            return defName;
        }

        /// <summary>
        /// Walks the element and all its descendants depth-first, indexing each element that has a
        /// definition-name attribute under its resolved name. If two elements share a name, the one
        /// visited later replaces the earlier.
        /// </summary>
        internal void BuildDefintionMappings(XElement element)
        {
            XAttribute attribute = element.Attribute(XmlSerializationKeys.XDefName);
            if (attribute != null)
            {
                var name = GetDefName(element, attribute.Value);
                AddDefinition(name, element);
            }

            foreach (var e in element.Elements())
            {
                BuildDefintionMappings(e);
            }
        }
        internal void AddDefinition(string name, XElement element)
        {
            if (this.definitionMap == null)
                definitionMap = new Dictionary<string, XElement>();

            // The indexer assignment replaces an existing entry instead of throwing on duplicate
            // names.
            this.definitionMap[name] = element;
        }

        internal XElement GetDefinition(string name)
        {
            XElement element;
            if (this.definitionMap != null && this.definitionMap.TryGetValue(name, out element))
                return element;
            return null;
        }

        /// <summary>
        /// Two-step lookup: name to definition element, then element to the instance built from it.
        /// Returns null if either step fails, and throws outside a session because GetInstance
        /// does.
        /// </summary>
        public object GetReference(string refName)
        {
            XElement element = GetDefinition(refName);
            if (element == null) return null;
            object value;
            if (GetInstance(element, out value))
                return value;
            return null;
        }

        /// <summary>
        /// Resets the per-session bookkeeping so the next session starts counters and namespace
        /// declarations afresh. The container is disposed only when it is the private one, which
        /// detaches the sites of its components.
        /// </summary>
        private void CleanInternals()
        {
            this.instances.Clear();
            this.serMap.Clear();
            this.idMap.Clear();
            this.writtenXmlns.Clear();
            if (this.extendedProperties != null)
                this.extendedProperties = null;
            if (definitionMap != null)
                this.definitionMap = null;
            if (this.Container != null && this.IsDefaultContainer)
                this.Container.Dispose();
        }

        public T GetSerializer<T>(PropertyDescriptor descriptor)
        {
            return (T)GetSerializer(descriptor, typeof(T));
        }
        /// <summary>
        /// A property-level PropertyDesignerSerializerAttribute whose base type is
        /// ObjectXmlSerializer wins, and a new serializer of its SerializerType is created.
        /// Properties of type Type use the string serializer. Otherwise customType, or else the
        /// property type, goes through the base manager's provider lookup, which includes
        /// XmlSerializationProvider. With no descriptor and no customType the result is null.
        /// </summary>
        public object GetSerializer(PropertyDescriptor descriptor, Type customType)
        {
            ObjectXmlSerializer serializer = null;
            if (descriptor != null)
            {
                // Property-level
                PropertyDesignerSerializerAttribute serializerAttributeForProperty = (PropertyDesignerSerializerAttribute)descriptor.Attributes[typeof(PropertyDesignerSerializerAttribute)];
                if (serializerAttributeForProperty != null && serializerAttributeForProperty.BaseSerializerType == typeof(ObjectXmlSerializer))
                {
                    serializer = (ObjectXmlSerializer)Activator.CreateInstance(serializerAttributeForProperty.SerializerType);
                }
                else if (descriptor.PropertyType == typeof(Type))
                {
                    return XmlSerializationProvider.stringSerializer;
                }
            }
            if (serializer == null)
            {
                Type type = null;
                if (customType != null)
                    type = customType;
                else if (descriptor != null)
                    type = descriptor.PropertyType;

                //Type-level (non-generic)
                try
                {
                    if (type != null)
                        serializer = (ObjectXmlSerializer)GetSerializer(type, typeof(ObjectXmlSerializer));
                }
                catch
                {
                    throw;
                }
            }
            return serializer;
        }

        /// <summary>
        /// Strips everything from the first "[]", resolves the element type in the default
        /// namespace, then applies one array rank for each "[]". For "Foo[][]" the first index is
        /// 3, so "Foo" resolves, becomes Foo[], the next "[]" at 5 gives Foo[][], and the next
        /// search returns -1. If the resolver is missing or fails, the full name goes to the base
        /// lookup.
        /// </summary>
        protected override Type GetType(string typeName)
        {
            string elementTypeName = typeName;
            var index = typeName.IndexOf("[]", 0);
            if (index > 0)
                elementTypeName = elementTypeName.Substring(0, index);
            Type type;
            if (typeResolver == null || !typeResolver.ResolveType(XmlSerializationKeys.DefaultNamespacePrefix, elementTypeName, out type))
                return base.GetType(typeName);
            if (index != -1)
            {
                type = type.MakeArrayType();
                while (index < typeName.Length)
                {
                    index = typeName.IndexOf("[]", index + 1);
                    if (index == -1)
                        break;
                    type = type.MakeArrayType();
                }
            }
            return type;
        }

        public void ReportError(object errorInformation)
        {
            ((IDesignerSerializationManager)this).ReportError(errorInformation);
        }

        protected override void OnSessionCreated(EventArgs e)
        {
            // Turns on the guard used by the lookup and registration methods, which throw
            // InvalidOperationException while it is off.
            this._inSession = true;
            base.OnSessionCreated(e);
        }

        protected override void OnSessionDisposed(EventArgs e)
        {
            // The flag is cleared before CleanInternals, so no guarded method can be used while
            // the maps are being emptied.
            this._inSession = false;
            this.CleanInternals();
            base.OnSessionDisposed(e);
        }

        /// <summary>
        /// Removes the default assembly's registrations and the per-session state. The type
        /// resolver itself stays in place.
        /// </summary>
        public void Reset()
        {
            this.DefaultAssembly = null;
            this.CleanInternals();
        }

        // ------------------------------------------------------ SERIALIZER ----------------------------------------------------------
        internal void WriteNamespaces(XElement rootElement)
        {
            //the document is as good as built
            //we can detect xmlns from assembly information
            if (typeResolver != null)
            {
                //We need to get root namespaces + resolver namespaces
                var namespaces = typeResolver.GetNamespaces();
                // Declares xmlns:prefix on the root for each non-empty namespace whose prefix is
                // non-empty. Namespaces with an empty prefix are not declared here.
                foreach (string o in namespaces)
                {
                    if (!string.IsNullOrEmpty(o))
                    {
                        string prefix;
                        this.typeResolver.GetPrefix(o, out prefix);
                        if (!string.IsNullOrEmpty(prefix))
                            rootElement.SetAttributeValue(XNamespace.Xmlns + prefix, o);
                    }
                }
            }
        }

        // ------------------------------------------------------ DESERIALIZER ----------------------------------------------------------

        internal void ReadNamespaces(XElement rootElement)
        {
            // Registers every xmlns prefix on the root except the reserved "def" and "ref" ones.
            // Each declared value is first reduced to its assembly part by GetAssemblyFromXmlns.
            foreach (XAttribute att in rootElement.Attributes())
            {
                if (att.Name.Namespace == XNamespace.Xmlns && !XmlSerializationKeys.IsPredefinedXmlPrefix(att.LocalName()))
                {
                    if (typeResolver != null)
                    {
                        string xmlValue = att.LocalName();
                        string xmlns = GetAssemblyFromXmlns(att.Value);
                        //Ignore reserved prefixes
                        (typeResolver as TypeResolver).RegisterNamespace(xmlns, xmlValue);
                    }

                }
            }
        }

        /// <summary>
        /// Without a comma, or with only a trailing comma, the value is returned unchanged. With up
        /// to three commas the whole string is returned trimmed. With more, the leading namespace
        /// is dropped: "A.B, Lib, Version=x, Culture=y, PublicKeyToken=z" has four commas and
        /// becomes "Lib, Version=x, Culture=y, PublicKeyToken=z".
        /// </summary>
        private string GetAssemblyFromXmlns(string xmlns)
        {
            //can be up to 5
            //namespace, assembly, version, culture, token

            int index = xmlns.IndexOf(',');
            if (index == -1 || index == xmlns.Length - 1)
                return xmlns;
            int count = CountOf(xmlns, ',');
            //if less than or equals than three it's just namespace - assembly - version
            if (count <= 3)
            {
                return xmlns.Trim();
            }
            return xmlns.Substring(index + 1).Trim();
        }

        /// <summary>
        /// Counts occurrences by repeated IndexOf starting one past the last hit. "a,b,c" gives 2.
        /// </summary>
        private int CountOf(string str, char chr)
        {
            int count = 0;
            int pos = -1;
            while ((pos = str.IndexOf(chr, pos + 1)) > -1)
                count++;
            return count;
        }

        /// <summary>
        /// Declares a type's namespace on the root at most once per session, as the default xmlns
        /// when its prefix is empty and as xmlns:prefix otherwise. writtenXmlns records which
        /// attribute names are already set, so a second namespace with the same prefix is not
        /// declared again.
        /// </summary>
        private string AddXmlName(TypeName typeName)
        {
            var prefix = GetPrefix(typeName.Namespace);
            XName xmlName = string.IsNullOrEmpty(prefix) ? XName.Get("xmlns") : XNamespace.Xmlns + prefix;
            if (!writtenXmlns.Contains(xmlName))
            {
                Document.Root.SetAttributeValue(xmlName, typeName.Namespace);
                writtenXmlns.Add(xmlName);
            }
            return prefix;
        }
        internal string TypeToString(Type type, XElement container)
        {
            TypeName typeName = ResolveName(type);
            // Yields "prefix:Name". An empty prefix gives ":Name".
            return AddXmlName(typeName) + ":" + typeName.Name;
        }

        /// <summary>
        /// The element name uses the resolved namespace and the encoded type name. Because
        /// AddXmlName has declared that namespace on the root, LINQ to XML writes the element with
        /// the matching prefix.
        /// </summary>
        public XElement CreateElement(Type type, XElement container)
        {
            TypeName typeName = ResolveName(type);
            var prefix = AddXmlName(typeName);
            return new XElement(XNamespace.Get(typeName.Namespace) + XmlHelper.EncodeTypeName(typeName.Name));
        }

        public XElement CreateElement(object value, XElement container)
        {
            // Null is rejected here because ResolveName needs the runtime type.
            if (value == null)
                throw new ArgumentNullException(nameof(value), container.LineInfo());
            TypeName typeName = ResolveName(value);
            var prefix = AddXmlName(typeName);
            return new XElement(XNamespace.Get(typeName.Namespace) + XmlHelper.EncodeTypeName(typeName.Name));
        }

        public ITypeResolver GetTypeResolver(string defaultNs)
        {
            if (this.typeResolver == null)
                return null;
            return this.typeResolver.GetResolver(defaultNs);
        }

        private Type ResolveTypeCore(string ns, string name)
        {
            Type type;
            // Returns null when no resolver is set or it does not know the name, which lets
            // ResolveType fall back to GetType.
            if (this.typeResolver == null || typeResolver.ResolveType(ns, name, out type) == false)
                return null;
            return type;
        }

        /// <summary>
        /// Resolve type from element name (namespace + name)
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public Type ResolveType(XElement element)
        {
            // The element's namespace URI and local name are passed as they are. Decoding and
            // fallbacks happen in ResolveType(string, string).
            var elementName = element.Name;
            string ns = elementName.NamespaceName, localName = elementName.LocalName;
            return ResolveType(ns, localName);
        }

        /// <summary>
        /// With a TypeResolver the prefix is first mapped to its registered namespace. Otherwise
        /// the prefix itself is used as the namespace.
        /// </summary>
        internal Type ResolveTypePrefix(string prefix, string localName)
        {
            var t = this.typeResolver as TypeResolver;
            if (t != null)
            {
                prefix = t.GetNamespace(prefix);
            }
            return ResolveType(prefix, localName);
        }
        /// <summary>
        /// Decodes the name, lets ElementDecoder rewrite it, then asks the resolver. On failure,
        /// the default assembly's namespace falls back to GetType(localName), which itself tries
        /// the default prefix. Any other namespace is joined with a dot, so "My.Controls" and
        /// "Button" become "My.Controls.Button".
        /// </summary>
        internal Type ResolveType(string ns, string localName)
        {
            localName = XmlHelper.DecodeTypeName(localName);
            this.ElementDecoder?.Decode(ref ns, ref localName);
            Type type = ResolveTypeCore(ns, localName);
            if (type == null)
            {
                if (this.DefaultAssembly != null && ns.Equals(this.DefaultAssembly.FullName))
                {
                    type = GetType(localName);
                }
                else
                {
                    type = GetType(ns + "." + localName);
                }
            }
            return type;
        }

        public TypeName ResolveName(object o)
        {
            if (o == null)
                throw new ArgumentNullException(nameof(o));
            return ResolveName(o.GetType());
        }

        /// <summary>
        /// Turns a failed resolver lookup into an XmlSerializationExcepion that names the type, so
        /// callers never receive a null TypeName.
        /// </summary>
        public TypeName ResolveName(Type type)
        {
            TypeName typeName;
            if (!TryResolveName(type, out typeName))
                throw new XmlSerializationExcepion(string.Format("Cannot resolve type '{0}'", type));
            return typeName;
        }

        /// <summary>
        /// Requires a type resolver, and throws XmlSerializationExcepion when the namespace has no
        /// registered prefix.
        /// </summary>
        public string GetPrefix(string ns)
        {
            string prefix;
            if (!typeResolver.GetPrefix(ns, out prefix))
                throw new XmlSerializationExcepion(string.Format("Cannot resolve prefix '{0}'", ns));
            return prefix;
        }

        private bool TryResolveName(Type type, out TypeName typeName)
        {
            return typeResolver.ResolveName(type, out typeName);
        }

        /// <summary>
        /// Reuses a pooled context when one is available, resetting all three fields, and pushes it
        /// onto the ContextStack. Each call must be matched by PopSerializerContext, or the stack
        /// and pool get out of step.
        /// </summary>
        public XmlSerializerContext PushSerializerContext(PropertyDescriptor descriptor, object instance, XmlSerializationScopes scope = XmlSerializationScopes.Full)
        {
            XmlSerializerContext ctx = null;
            if (serContextPool.Count == 0)
            {
                ctx = new XmlSerializerContext(descriptor, instance, scope);
            }
            else
            {
                ctx = (XmlSerializerContext)serContextPool.Pop();
                ctx.Instance = instance;
                ctx.PropertyDescriptor = descriptor;
                ctx.Scope = scope;
            }
            this.Context.Push(ctx);
            return ctx;
        }

        public void PopSerializerContext()
        {
            // The top of the context stack must be an XmlSerializerContext, or the cast throws.
            var ctx = (XmlSerializerContext)this.Context.Pop();
            // References are cleared so a pooled context does not keep the serialized object and
            // descriptor alive. Scope is overwritten on the next push.
            ctx.Instance = null;
            ctx.PropertyDescriptor = null;
            serContextPool.Push(ctx);
        }

        public XmlSerializerContext PeekSerializerContext()
        {
            // The ContextStack type indexer returns the nearest XmlSerializerContext from the top,
            // or null when none is on the stack.
            return this.Context[typeof(XmlSerializerContext)] as XmlSerializerContext;
        }



        protected override object CreateInstance(Type type, ICollection arguments, string name, bool addToContainer)
        {
            // Without a service provider and constructor arguments, Activator is called with
            // nonPublic true, so types with non-public parameterless constructors can be built.
            // Every other case goes to the base implementation.
            if (_serviceProvider == null && arguments == null)
            {
                return Activator.CreateInstance(type, true);
            }
            return base.CreateInstance(type, arguments, name, addToContainer);
        }

        /// <summary>
        /// Minimal IContainer used when no container service is supplied. Adding a component gives
        /// it an ExtenderSite, and names are kept in a table keyed by component.
        /// </summary>
        private class ComponentContainer : IContainer
        {
            private HashSet<IComponent> contents = new HashSet<IComponent>();
            private Hashtable names = new Hashtable();

            /// <summary>
            /// Detaching each site before clearing leaves no component pointing back at this
            /// container.
            /// </summary>
            public void Dispose()
            {
                this.names.Clear();

                foreach (IComponent comp in this.contents)
                    comp.Site = null;

                this.contents.Clear();
            }

            void IContainer.Add(IComponent component)
            {
                ExtenderSite site = new ExtenderSite(component, this);
                component.Site = site;
                this.contents.Add(component);
            }

            void IContainer.Add(IComponent component, string name)
            {
                if (this.names.Contains(name))
                    throw new ArgumentException("A component with the same name has already been added to this container.");

                // Named adds record the name, then go through the unnamed Add, so every component
                // gets a site the same way.
                this.names.Add(component, name);
                (this as IContainer).Add(component);
            }

            void IContainer.Remove(IComponent component)
            {
                this.contents.Remove(component);
                this.names.Remove(component);
                component.Site = null;
            }

            ComponentCollection IContainer.Components
            {
                get
                {
                    // Returns a snapshot array, so later adds or removes do not change a
                    // collection already handed out.
                    IComponent[] comps = new IComponent[this.contents.Count];
                    contents.CopyTo(comps, 0);
                    return new ComponentCollection(comps);
                }
            }
        }

        /// <summary>
        /// Site given to components in the private container. It reports design mode, has no name
        /// and ignores name changes. It offers itself as IExtenderListService only when it has an
        /// extender provider array. ComponentContainer builds it without one, so those lookups go
        /// to an empty ServiceContainer.
        /// </summary>
        private class ExtenderSite : ISite, IServiceProvider, IExtenderListService
        {
            private ServiceContainer serviceContainer = new ServiceContainer();
            private IComponent component;
            private IContainer container;
            private IExtenderProvider[] providers;

            public ExtenderSite(IComponent component, IContainer container) : this(component, container, null) { }

            public ExtenderSite(IComponent component, IContainer container, IExtenderProvider[] providers)
            {
                this.component = component;
                this.providers = providers;
                this.container = container;
            }

            IComponent ISite.Component
            {
                get { return this.component; }
            }

            IContainer ISite.Container
            {
                get { return this.container; }
            }

            bool ISite.DesignMode
            {
                get { return true; }
            }

            string ISite.Name
            {
                get { return null; }
                set { }
            }

            public object GetService(Type serviceType)
            {
                if (serviceType == typeof(IExtenderListService) && this.providers != null)
                    return this;

                return this.serviceContainer.GetService(serviceType);
            }

            IExtenderProvider[] IExtenderListService.GetExtenderProviders()
            {
                return this.providers;
            }
        }
    }

    internal class XmlSerializationProvider : IDesignerSerializationProvider
    {
        /// <summary>
        /// Shared, stateless-by-use instances returned to every manager, so serializers are not
        /// created per call.
        /// </summary>
        internal readonly static ObjectXmlSerializer defaultSerializer = new ObjectXmlSerializer();
        internal readonly static ArrayXmlSerializer arraySerializer = new ArrayXmlSerializer();
        internal readonly static CollectionXmlSerializer listSerializer = new CollectionXmlSerializer();
        internal readonly static DictionaryXmlSerializer dictionarySerializer = new DictionaryXmlSerializer();
        internal readonly static StringXmlSerializer stringSerializer = new StringXmlSerializer();
        /// <summary>
        /// Process-wide registry consulted before any type-based rule. It matches exact types only,
        /// and Register replaces an existing entry.
        /// </summary>
        internal static Dictionary<Type, ObjectXmlSerializer> _internalSerializers = new Dictionary<Type, ObjectXmlSerializer>();

        internal static void Register(Type type, ObjectXmlSerializer serializer)
        {
            _internalSerializers[type] = serializer;
        }

        /// <summary>
        /// A serializer already chosen, or a null type, is returned unchanged. Otherwise the order
        /// is: registered exact type, string-convertible types, one-dimensional arrays,
        /// dictionaries, collections, then the default object serializer. Dictionaries are tested
        /// before collections, so a type that meets both tests gets the dictionary serializer.
        /// </summary>
        public virtual object GetSerializer(IDesignerSerializationManager manager, object currentSerializer, Type objectType, Type serializerType)
        {
            //Check currentSerializer
            if (currentSerializer != null || objectType == null)
                return currentSerializer;

            ObjectXmlSerializer serializer;
            if (_internalSerializers.TryGetValue(objectType, out serializer))
                return serializer;

            if (XmlHelper.IsStringConvertible(objectType))
                return stringSerializer;
            // Multi-dimensional arrays fail the rank check and fall through to the later rules.
            if (objectType.IsArray && objectType.GetArrayRank() == 1)
                return arraySerializer;
            if (TypeHelper.IsDictionaryType(objectType))
                return dictionarySerializer;
            if (TypeHelper.IsCollectionType(objectType))
                return listSerializer;

            return defaultSerializer;
        }
    }

    /// <summary>
    /// Context pushed by PushSerializerContext and passed to serializers as an
    /// ITypeDescriptorContext. It carries the instance, the property being handled and the scope
    /// flags. It offers no container or services, and answers false to OnComponentChanging.
    /// </summary>
    public class XmlSerializerContext : ITypeDescriptorContext
    {
        internal XmlSerializerContext(PropertyDescriptor descriptor, object instance, XmlSerializationScopes scope)
        {
            PropertyDescriptor = descriptor;
            Scope = scope;
            Instance = instance;
        }

        public object Instance { get; internal set; }

        public PropertyDescriptor PropertyDescriptor { get; internal set; }

        internal XmlSerializationScopes Scope { get; set; }
        /// <summary>
        /// Both flags test single bits, so Full (3) enables class and property output, while
        /// Properties (1) enables only properties.
        /// </summary>
        public bool SerializeClass => (this.Scope & XmlSerializationScopes.Declaration) != 0;
        public bool SerializeProperties => (this.Scope & XmlSerializationScopes.Properties) != 0;

        IContainer ITypeDescriptorContext.Container { get { return null; } }

        void ITypeDescriptorContext.OnComponentChanged()
        {
        }

        bool ITypeDescriptorContext.OnComponentChanging()
        {
            return false;
        }

        object IServiceProvider.GetService(Type serviceType)
        {
            return null;
        }
    }
}
namespace Alrizo.XmlSerialization
{
    internal interface IAssemblyNameFixer
    {
        string Fix(string assemblyName);
    }

    public interface ISerializeTest
    {
        bool ShouldSerialize();
    }

    /// <summary>
    /// Contract the manager relies on: GetNamespaces and GetPrefix feed namespace declarations,
    /// ResolveType maps a namespace and name to a type when reading, ResolveName maps a type to a
    /// namespace and name when writing, and GetResolver backs GetTypeResolver.
    /// </summary>
    public interface ITypeResolver
    {
        IEnumerable<string> GetNamespaces();
        bool GetPrefix(string ns, out string prefix);
        ITypeResolver GetResolver(string defaultNamespace);
        bool ResolveName(Type type, out TypeName typeName);
        bool ResolveType(string ns, string name, out Type type);
    }

    /// <summary>
    /// Called once per ResolveType(string, string) with both values by reference, so an
    /// implementation can change the namespace, the name, or both before resolution.
    /// </summary>
    public interface IXmlElementDecoder
    {
        void Decode(ref string ns, ref string localName);
    }

    /// <summary>
    /// Flag values combine bitwise, and Full is the union of Properties and Declaration.
    /// </summary>
    [Flags]
    public enum XmlSerializationScopes
    {
        None = 0,
        Properties = 1,
        Declaration = 2,
        Full = Properties | Declaration
    }
}
