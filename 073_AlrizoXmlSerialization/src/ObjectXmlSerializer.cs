using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Alrizo.XmlSerialization
{
	/// <summary>
	/// Serializer for any type of Objects.
	/// Depends on PropertyDescriptor.
	/// </summary>
	[DefaultSerializationProvider(typeof(XmlSerializationProvider))]
	public class ObjectXmlSerializer
	{
		// cache the expensive GetProperties call
		[ThreadStatic]
		private static Dictionary<Type, ReflectPropertyDescriptor[]> extendedProperties = new Dictionary<Type, ReflectPropertyDescriptor[]>();

		protected virtual PropertyDescriptorCollection GetProperties(object value)
		{
			return TypeDescriptor.GetProperties(value, true);
		}

		protected internal ObjectXmlSerializer()
		{
		}


		/// <summary>
		/// Deserialize extended properties and set them to the object
		/// </summary>
		/// <param name="manager">Serialization manager</param>
		/// <param name="obj">root object</param>
		public void DeserializeExtender(XmlSerializationManager manager, object obj)
		{
			// Extended property may use the value of other component.
			// So this method should be called AFTER the all components are deserialized.

			foreach (ExtenderPropertyBinding binding in manager.ExtendedProperties)
			{
				XElement extendedInfo = null;
				string extenderName = null;
				string propName = null;

				XObject node = binding.Node;

				if (node is XAttribute attr)
				{
					string extenderPropName = attr.LocalName();
					int index = extenderPropName.IndexOf('.');
					if (index == -1)
					{
						continue;
					}

					extenderName = extenderPropName.Substring(0, index);
					propName = extenderPropName.Substring(index + 1);
					extendedInfo = attr.Parent;
				}
				else if (node is XElement element && binding.Extendee is IComponent)
				{
					string extenderPropName = element.LocalName();
					int index = extenderPropName.IndexOf('.');
					if (index == -1)
					{
						continue;
					}

					extenderName = extenderPropName.Substring(0, index);
					propName = extenderPropName.Substring(index + 1);
					extendedInfo = element.Elements().FirstOrDefault();
				}

				if (!string.IsNullOrEmpty(extenderName)
					&& !string.IsNullOrEmpty(propName)
					&& extendedInfo != null)
				{
					IExtenderProvider extender = (IExtenderProvider)manager.GetReference(extenderName);
					if (extender == null)
					{
						throw new InvalidOperationException("Unresolved reference: " + extenderName + ", " + node.LineInfo());
					}

					if (extender != null)
					{
						IComponent extendee = (IComponent)binding.Extendee;
						PropertyDescriptor pdesc = GetExtendedProperty(extender, extenderName, extendee, propName);

						if (pdesc != null)
						{
							manager.PushSerializerContext(pdesc, extendee, XmlSerializationScopes.Full);

							try
							{
								ObjectXmlSerializer serializer = (ObjectXmlSerializer)manager.GetSerializer(pdesc.PropertyType, typeof(ObjectXmlSerializer));
								if (serializer == null)
								{
									throw new ArgumentException("Cannot find a serializer for type: " + pdesc.PropertyType + ", " + node.LineInfo());
								}

								object value = serializer.Deserialize(manager, null, extendedInfo);
								if (value != null)
								{
									pdesc.SetValue(extendee, value);
								}
							}
							finally
							{
								manager.PopSerializerContext();
							}
						}
						else
						{
							Trace.TraceWarning("Cannot find PropertyDescriptor for extended property: " + extenderName + "." + propName + ", " + node.LineInfo());
						}
					}
				}
			}
		}

		/// <summary>
		/// Serialize extended properties and add extended properties to object reference.
		/// </summary>
		/// <param name="manager">Serialization manager</param>
		/// <param name="root">Only if root is IComponent and it is not sited, properties are serialized</param>
		public void SerializeExtender(XmlSerializationManager manager, object root)
		{
			IComponent component = root as IComponent;
			if (component == null || component.Site != null)
			{
				return;
			}

			LinkedList<object> serializedValues = manager.SerializedValues;
			IExtenderProvider[] extenders = GetExtenderProviders(serializedValues);

			if (extenders.Length == 0)
			{
				return;
			}

			foreach (object value in serializedValues)
			{
				PropertyDescriptorCollection properties = GetExtendedProperties(extenders, value);

				if (properties == null || properties.Count == 0)
				{
					continue;
				}

				manager.PushSerializerContext(null, value, XmlSerializationScopes.Properties);
				try
				{
					XElement element = manager.GetElement((object)value);

					// Getting ObjectXmlSerializer for the object's real type.
					// Cannot find the serializer via GetSerializer(properties.ComponentType) -- it may be an ExtendedProperty 
					ObjectXmlSerializer serializer = (ObjectXmlSerializer)manager.GetSerializer(value.GetType(), typeof(ObjectXmlSerializer));
					if (serializer == null)
					{
						throw new ArgumentException("Cannot find a serializer for type: " + value.GetType());
					}
					serializer.SerializeProperties(manager, value, element, properties);
				}
				finally
				{
					manager.PopSerializerContext();
				}
			}
		}

		#region Extended Property Utilities
		/// <summary>
		/// Get the properties which provided by specified extender
		/// </summary>
		/// <param name="extender"></param>
		/// <returns></returns>
		internal static PropertyDescriptor[] GetExtendedProperties(IExtenderProvider extender)
		{
			if (extender == null)
			{
				throw new ArgumentNullException("extender");
			}

			Type extenderType = extender.GetType();

			if (extendedProperties == null)
			{
				extendedProperties = new Dictionary<Type, ReflectPropertyDescriptor[]>();
			}

			if (!extendedProperties.TryGetValue(extenderType, out ReflectPropertyDescriptor[] properties))
			{
				AttributeCollection attributes = TypeDescriptor.GetAttributes(extenderType);
				List<ReflectPropertyDescriptor> propList = new List<ReflectPropertyDescriptor>();

				foreach (Attribute a in attributes)
				{
					ProvidePropertyAttribute ppattr = a as ProvidePropertyAttribute;
					if (ppattr != null)
					{
						// if a type with this name can be found..
						Type receiverType = TypeHelper.GetType(ppattr.ReceiverTypeName);
						if (receiverType != null)
						{
							// found a match, now look up the extender methods
							MethodInfo getMethod = extenderType.GetMethod("Get" + ppattr.PropertyName, new Type[] { receiverType });
							if (getMethod != null && !getMethod.IsStatic && getMethod.IsPublic)
							{
								MethodInfo setMethod = extenderType.GetMethod("Set" + ppattr.PropertyName, new Type[] { receiverType, getMethod.ReturnType });
								if (setMethod != null)
								{
									if ((setMethod.IsStatic) || (!setMethod.IsPublic))
									{
										// Set the value to null, but keep going, making this extender property read-only
										setMethod = null;
									}
								}
								propList.Add(new ReflectPropertyDescriptor(extenderType, ppattr.PropertyName, getMethod.ReturnType, receiverType, getMethod, setMethod, null));
							}
						}
					}
				}

				properties = new ReflectPropertyDescriptor[propList.Count];
				propList.CopyTo(properties, 0);
				extendedProperties[extenderType] = properties;
			}

			if (properties == null || properties.Length == 0)
			{
				return new PropertyDescriptor[0];
			}

			// make a virtual property for each one of these
			Attribute[] runtimeFilter = null;
			PropertyDescriptor[] props = new PropertyDescriptor[properties.Length];

			// Apply filtering attributes for design time objects.  We look to see if this provider actually has a component
			// that is hosted by sited.
			IComponent extenderComponent = extender as IComponent;
			if (extenderComponent == null || extenderComponent.Site == null)
			{
				runtimeFilter = new Attribute[] { DesignOnlyAttribute.Yes };
			}

			for (int idx = 0; idx < properties.Length; idx++)
			{
				ReflectPropertyDescriptor prop = properties[idx];
				props[idx] = new ExtendedPropertyDescriptor(prop, prop.ExtenderGetReceiverType(), extender, runtimeFilter);
			}

			return props;
		}


		/// <summary>
		/// Gets the extended properties of the object.
		/// Properties will be merged for each extender provider.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		private static PropertyDescriptorCollection GetExtendedProperties(ICollection<IExtenderProvider> extenders, object value)
		{
			Type valueType = value.GetType();

			// Get the extender providers for this object
			IExtenderProvider[] extendersForObject = GetExtenders(extenders, value);

			if (extendersForObject.Length == 0)
			{
				return PropertyDescriptorCollection.Empty;
			}

			List<PropertyDescriptor> propList = null;

			for (int j = 0; j < extendersForObject.Length; j++)
			{
				PropertyDescriptor[] extendedProperties = GetExtendedProperties(extendersForObject[j]);
				if (propList == null)
				{
					//using the # of extended properties times the # of extenders as a capacity for the PropertyDescriptorCollection.
					//Might end up being less because the properties might end up filtering out some properties...
					propList = new List<PropertyDescriptor>(extendedProperties.Length * extendersForObject.Length);
				}

				foreach (ExtendedPropertyDescriptor prop in extendedProperties)
				{
					if (prop != null)
					{
						Type receiverType = prop.ReceiverType;
						if (receiverType != null && receiverType.IsAssignableFrom(valueType))
						{
							propList.Add(prop);
						}
					}
				}
			}

			if (propList == null)
			{
				return PropertyDescriptorCollection.Empty;
			}

			return new PropertyDescriptorCollection(propList.ToArray(), true);
		}

		/// <summary>
		/// Gets the set of providers which should extend this object.
		/// </summary>
		/// <param name="providers"></param>
		private static IExtenderProvider[] GetExtenders(ICollection<IExtenderProvider> providers, object instance)
		{
			List<IExtenderProvider> list = new List<IExtenderProvider>();
			foreach (IExtenderProvider provider in providers)
			{
				if (provider.CanExtend(instance))
				{
					list.Add(provider);
				}
			}

			return list.ToArray();
		}

		/// <summary>
		/// Sorts out providers from a collection of values
		/// </summary>
		private static IExtenderProvider[] GetExtenderProviders(ICollection values)
		{
			List<IExtenderProvider> extenderProviders = new List<IExtenderProvider>();
			foreach (object value in values)
			{
				if (value is IExtenderProvider)
				{
					extenderProviders.Add(value as IExtenderProvider);
				}
			}
			return extenderProviders.ToArray();
		}

		/// <summary>
		/// Get the specified extended property from extender provider.
		/// (by extenderName, extendeeName = extendee.Site.Name, propertyName)
		/// </summary>
		private PropertyDescriptor GetExtendedProperty(IExtenderProvider extender, string extenderName, IComponent extendee, string propertyName)
		{
			if (extender == null)
			{
				throw new InvalidOperationException("Unresolved reference: " + extenderName);
			}

			PropertyDescriptor foundDescriptor = null;

			// get all of the extended properties from the extender
			foreach (PropertyDescriptor pdesc in GetExtendedProperties(extender))
			{
				if (pdesc.Name.Equals(propertyName) && pdesc.ComponentType.IsAssignableFrom(extender.GetType()))
				{
					foundDescriptor = pdesc;
					break;
				}
			}

			if (foundDescriptor != null)
			{
				// Construct a PropertyDescriptor which includes the extendername as a prefix
				return new PrefixPropertyDescriptor(foundDescriptor, extenderName);
			}
			return null;
		}
		#endregion

		#region Deserialization Methods
		protected bool DeserializeValue(XmlSerializationManager manager, XElement element, out object item)
		{
			item = null;
			if (element.IsNullElement())
			{
				return true;
			}

			Type t = manager.ResolveType(element);
			if (t == null)
			{
				throw new ArgumentException("Cannot resolve type : " + element.Name);
			}

			ObjectXmlSerializer serializer = (ObjectXmlSerializer)manager.GetSerializer((PropertyDescriptor)null, t);
			if (serializer != null)
			{
				item = serializer.Deserialize(manager, null, element);
				return true;
			}
			return false;
		}

		public virtual object Deserialize(XmlSerializationManager manager, object instance, XElement element)
		{
			try
			{
				if (manager == null)
				{
					throw new ArgumentNullException("manager");
				}
				if (element.IsNullElement())
				{
					return null;
				}

				XmlSerializerContext context = manager.PeekSerializerContext();
				if (context != null)
				{
					PropertyDescriptor pdesc = context.PropertyDescriptor;
				}

				if (context != null && context.SerializeClass)
				{
					instance = DeserializeDeclaration(manager, element);
				}

				if (instance != null && context != null && context.SerializeProperties)
				{
					DeserializePropertiesInternal(manager, instance, element);
				}
				return instance;
			}
			catch (Exception ex)
			{
				throw new Exception("element reading error : " + element.LineInfo(), ex);
			}
		}

		internal object DeserializePropertiesInternal(XmlSerializationManager manager, object instance, XElement element)
		{
			if (instance == null)
			{
				return instance;
			}

			ISupportInitialize iSupportInitialize = null;

			//   Objects should not set ISupportInitialize twice (the value reference should not use ISupportInitialize).
			if (element.Attribute(XmlSerializationKeys.XRefName) == null) {
				iSupportInitialize = instance as ISupportInitialize;
				iSupportInitialize?.BeginInit();
			}

			object[] attributes = instance.GetType().GetCustomAttributes(typeof(ContentPropertyAttribute), true);
			if (attributes != null && attributes.Length > 0)
			{
				DeserializeContentProperty(manager, instance, element, ((ContentPropertyAttribute)attributes[0]).Name);
			}
			else
			{
				DeserializeProperties(manager, instance, element);
			}

			if (iSupportInitialize != null && manager.EndsSupportInitalizeSession)
			{
				iSupportInitialize.EndInit();
			}
			return instance;
		}

		protected virtual object DeserializeDeclaration(XmlSerializationManager manager, XElement element)
		{
			if (manager.GetInstance(element, out object instance))
			{
				// if this object has already been deserialized, return it.
				return instance;
			}

			// the value may refer a reference element (ignoring default value)
			XAttribute refAttr = element.Attribute(XmlSerializationKeys.XRefName);
			if (refAttr != null)
			{
				instance = manager.GetReference(refAttr.Value);

				if (instance == null)
				{
					if (string.IsNullOrEmpty(refAttr.Value))
					{
						throw new ArgumentException("The element '" + element.ToString() + "' has empty reference attribute.");
					}

					throw new InvalidOperationException("The reference element '" + refAttr.Value + "' not found");
				}
				return instance;
			}

			XmlSerializerContext context = manager.PeekSerializerContext();
			if (context != null)
			{
				PropertyDescriptor pdesc = context.PropertyDescriptor;
			}

			Type type = manager.ResolveType(element);

			if (type == null)
			{
				throw new ArgumentException("Cannot resolve type :" + element.Name);
			}
			// A generic type is written without its type arguments: the property it is read for closes it.
			Type propertyType = context?.PropertyDescriptor?.PropertyType;
			if (type.IsGenericTypeDefinition && propertyType != null && propertyType.IsGenericType && propertyType.GetGenericTypeDefinition() == type)
			{
				type = propertyType;
			}

			string name = null;
			// if this type is a referencing a member type.
			XAttribute memberAttr = element.Attribute(XmlSerializationKeys.XRefMember);

			if (memberAttr != null)
			{
				string memberName = memberAttr.Value;
				FieldInfo field = type.GetField(memberName);
				if (field == null)
				{
					throw new InvalidOperationException(
						string.Format("Cannot resolve member {0} of Type {1}", memberName, type));
				}
				return field.GetValue(null);
			}
			else if (XmlHelper.TryConvertFromString(type, element.Value, out instance, context))
			{
				return instance;
			}

			if (typeof(IComponent).IsAssignableFrom(type))
			{
				XAttribute nameAttr = element.Attribute("Name");
				if (nameAttr != null)
				{
					name = nameAttr.Value;
					INameCreationService nameCreator = (INameCreationService)
						((IServiceProvider)manager).GetService(typeof(INameCreationService));

					if (nameCreator == null || !nameCreator.IsValidName(name))
					{
						name = null;
					}
				}
			}

			instance = CreateInstance(manager, type, name, element);

			if (instance == null)
			{
				throw new ArgumentException("Cannot create instance of type " + type);
			}
			manager.SetElement(instance, element);
			return instance;
		}

		protected virtual void DeserializeProperties(XmlSerializationManager manager, object instance, XElement serInfo)
		{
			// first set the attribute properties 
			IComponent comp = instance as IComponent;
			PropertyDescriptorCollection pdc = GetProperties(instance);

			bool serializeSite = comp != null && comp.Site != null && !manager.IsDefaultContainer;

			foreach (XAttribute attr in serInfo.Attributes()) {
				if (attr.NamspaceName().Length > 0)
				{
					continue;
				}

				string propName = attr.LocalName();

				PropertyDescriptor pd = pdc[propName];
				if (pd == null)
				{
					if (instance is IComponent && propName.IndexOf(".") != -1)
					{
						// We have an attribute with a ".", despite of what you may have read elsewhere, we are very strictly sticking to the
						// extender provider pattern.  But some designer serializers, such as CommandSet, will call us and write attributes
						// that are backwards compatible with the old serialization scheme.  It does this because it wants to provide the
						// extended properties of itself, but normally extended properties are only pushed onto an object by its site.
						// Normally we always defer this to the extended property's component, but for backwards compatibility, we need to
						// delay extended property application till after all of the objects in the document are deserializd.
						manager.AddExtenderProvidedProperty(instance, attr);
					}
					continue;
				}

				// "SerializationVisibility.Content" will be ignored. (for compatibility with WinForms)
				// Do not support "attribute-content".

				if (string.IsNullOrEmpty(attr.Value))
				{
					if (!pd.IsReadOnly && pd.PropertyType != typeof(string) && (!pd.PropertyType.IsValueType || Nullable.GetUnderlyingType(pd.PropertyType) != null))
					{
						ReflectionHelpers.SetPropertyValue(instance, pd, null);
					}
					continue;
				}

				bool readOnly = pd.IsReadOnly;
				manager.PushSerializerContext(pd, instance, XmlSerializationScopes.Declaration);
				ObjectXmlSerializer serializer = (ObjectXmlSerializer)manager.GetSerializer(pd, null);

				if (serializer != null)
				{
					object value = serializer.Deserialize(manager, null, serInfo);

					// It is to workaround the name of site setting problem.
					// If this component has been added to a container, it cannot set the name
					// to the site back. Workaround by setting this value before the site is
					// set.
					if (comp != null && comp.Site != null
						&& pd.Name.Equals("Name") && !manager.IsDefaultContainer)
					{
						manager.PopSerializerContext();
						continue;
					}
					else if (value != null && !readOnly)
					{
						ReflectionHelpers.SetPropertyValue(instance, pd, value);
					}
				}
				manager.PopSerializerContext();
			}    // foreach on attributes

			// Now read the elements


			foreach (XElement element in serInfo.Elements())
			{
				string name = element.LocalName();
				PropertyDescriptor pdesc = pdc[name];
				if (pdesc == null)
				{
					if (name.IndexOf(".") > 0)
					{
						manager.AddExtenderProvidedProperty(instance, element);
					}
					continue;
				}

				object outValue = null;

				bool found = false;
				bool readOnly = pdesc.IsReadOnly;

				// Now check to see if this is a reference to a previously created object.


				// the value may refer a reference element (ignoring default value)
				XAttribute refAttr = element.Attribute(XmlSerializationKeys.XRefName);
				if (refAttr != null)
				{
					outValue = manager.GetReference(refAttr.Value);
				}
				// if there is no previously created object, create a new one.
				else
				{
					DesignerSerializationVisibilityAttribute vis =
						(DesignerSerializationVisibilityAttribute)pdesc.Attributes[typeof(DesignerSerializationVisibilityAttribute)];

					if (vis != null && vis.Visibility == DesignerSerializationVisibility.Content)
					{
						outValue = ReflectionHelpers.GetPropertyValue(instance, pdesc);
						found = true;

						manager.PushSerializerContext(pdesc, instance, XmlSerializationScopes.Properties);
						ObjectXmlSerializer serializer = (ObjectXmlSerializer)manager.GetSerializer(pdesc, null);
						if (serializer != null)
						{
							DesignerHelper.RaiseComponentChanging(instance as IComponent, pdesc.Name);
							outValue = serializer.Deserialize(manager, outValue, element);
							DesignerHelper.RaiseComponentChanged(instance as IComponent, pdesc.Name);
						}
						manager.PopSerializerContext();
					}
					else
					{
						XElement val = System.Linq.Enumerable.FirstOrDefault(element.Elements());
						if (val == null && System.Linq.Enumerable.OfType<XText>(element.Nodes()).FirstOrDefault() != null)
						{
							manager.PushSerializerContext(pdesc, instance, XmlSerializationScopes.Declaration);
							ObjectXmlSerializer serializer = (ObjectXmlSerializer)manager.GetSerializer(pdesc, null);

							if (serializer != null) {
								if (!IsNullXText(element, serializer)) {
									outValue = serializer.Deserialize(manager, outValue, element);
								}
							}
							manager.PopSerializerContext();
						}
						else if (!val.IsNullElement())
						{
							Type t = manager.ResolveType(val);
							if (t == null)
							{
								throw new ArgumentException("Cannot resolve type " + val.Name);
							}

							manager.PushSerializerContext(pdesc, instance, XmlSerializationScopes.Full);
							ObjectXmlSerializer serializer = (ObjectXmlSerializer)manager.GetSerializer(pdesc, t);

							if (serializer != null)
							{
								outValue = serializer.Deserialize(manager, outValue, val);
							}
							manager.PopSerializerContext();
						}
					}
				}

				if (serializeSite && !readOnly && "Name".Equals(pdesc.Name))
				{
					serializeSite = false;
					continue;
				}

				// Now set the property.  Don't set the member directly, because we want the overhead of the property
				// descriptor to make use of SerializationVisibilty content.
				if (!found && !readOnly)
				{
					ReflectionHelpers.SetPropertyValue(instance, pdesc, outValue);
				}
			}    // foreach on elements
		}

		bool IsNullXText(XElement xelm, ObjectXmlSerializer serializer)
		{
			if ((object)XmlSerializationProvider.defaultSerializer == (object)serializer)
				{
				if (string.IsNullOrEmpty(((XText)xelm.FirstNode).Value.Trim())) {
					return true;
				}
			}
			return false;
		}

		// here is no modifecation of contents markup (i.e. do not support attribut-content)
		private void DeserializeContentProperty(XmlSerializationManager manager, object instance, XElement serInfo, string name)
		{
			IComponent comp = instance as IComponent;
			PropertyDescriptorCollection pdc = GetProperties(instance);

			bool serializeSite = comp != null && comp.Site != null && !manager.IsDefaultContainer;

			XElement element = serInfo.Elements().FirstOrDefault();
			if (element == null)
			{
				return;
			}

			PropertyDescriptor pdesc = pdc[name];
			if (pdesc == null)
			{
				return;
			}

			object outValue = null;
			bool stop = false;
			bool readOnly = pdesc.IsReadOnly;

			// Now check to see if this is a reference to a previously created object.

			// the value may refer a reference element (ignoring default value)
			XAttribute refAttr = element.Attribute(XmlSerializationKeys.XRefName);
			if (refAttr != null)
			{
				outValue = manager.GetReference(refAttr.Value);
			}
			// if there is no previously created object, create a new one.
			else
			{
				DesignerSerializationVisibilityAttribute vis =
					(DesignerSerializationVisibilityAttribute)pdesc.Attributes[typeof(DesignerSerializationVisibilityAttribute)];

				if (vis != null && vis.Visibility == DesignerSerializationVisibility.Content)
				{
					outValue = ReflectionHelpers.GetPropertyValue(instance, pdesc);
					stop = true;

					manager.PushSerializerContext(pdesc, instance, XmlSerializationScopes.Properties);
					ObjectXmlSerializer serializer = (ObjectXmlSerializer)manager.GetSerializer(pdesc, null);
					if (serializer != null)
					{
						DesignerHelper.RaiseComponentChanging(instance as IComponent, pdesc.Name);
						outValue = serializer.Deserialize(manager, outValue, element);
						DesignerHelper.RaiseComponentChanged(instance as IComponent, pdesc.Name);
					}
					manager.PopSerializerContext();
				}
				else if (element != null)
				{
					Type t = manager.ResolveType(element);
					if (t == null)
					{
						throw new ArgumentException("Cannot resolve type " + element.Name);
					}

					manager.PushSerializerContext(pdesc, instance, XmlSerializationScopes.Full);
					ObjectXmlSerializer serializer = (ObjectXmlSerializer)manager.GetSerializer(pdesc, t);

					if (serializer != null)
					{
						outValue = serializer.Deserialize(manager, outValue, element);
					}
					manager.PopSerializerContext();
				}
			}

			if (serializeSite && !readOnly && "Name".Equals(pdesc.Name))
			{
				serializeSite = false;
				return;
			}

			// Now set the property.  Don't set the member directly, because we want the overhead of the property
			// descriptor to make use of SerializationVisibilty content.
			if (!stop && !readOnly)
			{
				ReflectionHelpers.SetPropertyValue(instance, pdesc, outValue);
			}
		}

		/// <summary>
		/// Creates an instance of the specified type.  By default, this
		/// will use the IDesignerSerializationManager to create an instance of
		/// the object if it can find it; otherwise, it just creates an instance
		/// of the object using Activator.
		/// </summary>
		/// <param name="manager">The serialization manager.</param>
		/// <param name="objectType">The type of object to create.</param>
		/// <param name="name">The name of the object to create, if known.</param>
		/// <param name="serInfo"></param>
		protected virtual object CreateInstance(IDesignerSerializationManager manager, Type objectType, string name, XElement serInfo)
		{
			void Eat(Exception ex)
			{
				// Eat individual exceptions.
			}

			object instance = null;

			if (instance == null)
			{
				try
				{
					instance = manager.CreateInstance(objectType, null, name, true);
				}
				catch (Exception e)
				{
					Eat(e);
					try
					{
						instance = Activator.CreateInstance(objectType, true);
					}
					catch
					{
						throw;
					}
				}
			}

			return instance;
		}
		#endregion

		#region Serialization Methods
		protected void SerializeValue(XmlSerializationManager manager, object value, XElement element)
		{
			if (value == null)
			{
				element.AddNullElement();
				return;
			}

			ObjectXmlSerializer serializer = (ObjectXmlSerializer)manager.GetSerializer((PropertyDescriptor)null, value.GetType());

			if (serializer != null)
			{
				serializer.Serialize(manager, value, element);
			}
		}

		public virtual void Serialize(XmlSerializationManager manager, object instance, XElement parent)
		{
			if (manager == null)
			{
				throw new ArgumentNullException("manager");
			}

			XmlSerializerContext context = manager.PeekSerializerContext();
			PropertyDescriptor pdesc = context?.PropertyDescriptor;

			if (instance == null)
			{
				SerializeNullInstance(manager, pdesc, parent);
				return;
			}

			if (!ShouldSerialize(instance, manager, pdesc))
			{
				return;
			}


			XElement typeElem = null;
			XElement memberElem = null;
			XElement newparent = parent;

			bool serClass = context != null && context.SerializeClass;
			bool serProperty = context != null && context.SerializeProperties;

			XElement defElement = manager.GetElement(instance);
			bool writeDef = manager.IsDefinition(defElement);

			// If this is a member of a collection, it implies that it is already serialized
			// and will not be serialized here.

			if (defElement != null
				&& serProperty
				&& pdesc != null
				&& !writeDef)
			{
				serClass = false;
			}

			if (serClass)
			{
				if (writeDef)
				{
					manager.RemoveDefinition(defElement);
					newparent = defElement;
					typeElem = defElement;
				}
				else
				{
					// if this type can be serialized easily (i.e. using ToString())
					bool isIndividual = false;
					bool isStaticField = false;
					string valueString = null;

					FieldInfo fieldInfo = ReflectionHelpers.GetStaticField(instance.GetType(), instance);

					if (fieldInfo != null)
					{
						isStaticField = true;
					}
					else if (XmlHelper.TryConvertToString(instance, out valueString, context))
					{
						isIndividual = true;
					}

					if (defElement == null)
					{
						manager.StartWrite(instance);
					}

					typeElem = SerializeDeclaration(manager, instance, parent, defElement);

					if (isIndividual)
					{
						typeElem.AddText(valueString);
						serProperty = false;
					}
					else
					{
						if (defElement != null)
						{
							serProperty = false;
						}
						else
						{
							newparent = typeElem;

							if (isStaticField)
							{
								typeElem.SetAttributeValue(XmlSerializationKeys.XRefMember, fieldInfo.Name);
								serProperty = false;
							}
						}
					}
				}
			}

			if (pdesc != null)
			{
				memberElem = parent.AddElement(pdesc.Name);
				if (newparent == parent)
				{
					newparent = memberElem;
				}

				if (typeElem != null)
				{
					memberElem.Add(typeElem);
				}
			}
			else
			{
				parent.Add(typeElem);
			}

			if (serProperty)
			{
				if (memberElem != null && defElement != null && !writeDef)
				{
					MakeRefDefRelationship(manager, defElement, memberElem, instance);
				}
				else
				{
					PropertyDescriptorCollection props = GetProperties(instance);

					if (props != null && props.Count > 0)
					{
						object[] attributes = instance.GetType().GetCustomAttributes(typeof(ContentPropertyAttribute), true);
						if (attributes != null && attributes.Length > 0)
						{
							PropertyDescriptor pdesc2 = props[((ContentPropertyAttribute)attributes[0]).Name];
							if (pdesc2 != null)
							{
								SerializeContentProperty(manager, instance, newparent, pdesc2);
							}
						}
						else
						{
							SerializeProperties(manager, instance, newparent, props);
						}
					}
				}
			}

			if (serClass && defElement == null)
			{
				manager.EndWrite(instance);
			}
		}

		internal void SerializePropertiesInternal(XmlSerializationManager manager, object instance, XElement parent)
		{
			if (instance != null)
			{
				manager.StartWrite(instance);
				manager.SetElement(instance, parent);

				PropertyDescriptorCollection props = GetProperties(instance);
				SerializeProperties(manager, instance, parent, props);
				manager.EndWrite(instance);
			}
		}

		protected virtual XElement SerializeDeclaration(XmlSerializationManager manager, object instance, XElement parent, XElement defElement)
		{
			XElement declInfo = manager.CreateElement(instance, parent);

			if (defElement != null)
			{
				MakeRefDefRelationship(manager, defElement, declInfo, instance);
			}
			else
			{
				manager.SetElement(instance, declInfo);
			}
			return declInfo;
		}

		private string WriteDefKeyProperty(XmlSerializationManager manager, object value, XElement serInfo, PropertyDescriptorCollection properties)
		{
			object[] attrs = value.GetType().GetCustomAttributes(typeof(XmlDefKeyAttribute), true);
			if (attrs != null && attrs.Length > 0)
			{
				string name = ((XmlDefKeyAttribute)attrs[0]).Name;
				if (!string.IsNullOrEmpty(name))
				{
					PropertyDescriptor pd = properties[name];
					if (pd != null)
					{
						if (name != null && IsPropertySerializable(pd) && pd.ShouldSerializeValue(value))
						{
							SerializeProperty(manager, value, serInfo, pd);
						}
						return name;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Serialize all properties of value to serInfo
		/// </summary>
		/// <param name="manager"></param>
		/// <param name="value"></param>
		/// <param name="serInfo"></param>
		/// <param name="properties"></param>
		protected virtual void SerializeProperties(XmlSerializationManager manager, object value, XElement serInfo, PropertyDescriptorCollection properties)
		{
			if (properties == null || properties.Count == 0)
			{
				return;
			}

			string defKeyProp = WriteDefKeyProperty(manager, value, serInfo, properties);

			int c = properties.Count;

			for (int i = 0; i < c; i++)
			{
				PropertyDescriptor pd = properties[i];
				if (defKeyProp != null && defKeyProp == pd.Name)
				{
					continue;
				}

				if (IsPropertySerializable(pd) && pd.ShouldSerializeValue(value))
				{
					SerializeProperty(manager, value, serInfo, pd);
				}
			}// for
		}

		private void SerializeContentProperty(XmlSerializationManager manager, object instance, XElement serInfo, PropertyDescriptor pdesc)
		{
			bool saveContents = false;
			bool readOnly = pdesc.IsReadOnly;

			if (IsHidden(pdesc))
			{
				return;
			}

			if (pdesc.SerializationVisibility == DesignerSerializationVisibility.Visible && readOnly)
			{
				return;
			}

			// we always serialize objects of type DesignerSerializationVisibility.Content -
			// that's the whole point.  But we also serialize non-readonly
			// types since we need to instantiate those objects.  That we
			// skip value types is an optimization.

			if (pdesc.SerializationVisibility == DesignerSerializationVisibility.Content)
			{
				saveContents = true;
			}

			if (saveContents || !readOnly)
			{
				object value = ReflectionHelpers.GetPropertyValue(instance, pdesc);
				if (value == null)
				{
					return;
				}

				manager.PushSerializerContext(null, instance, saveContents ? XmlSerializationScopes.Properties : XmlSerializationScopes.Full);

				ObjectXmlSerializer serializer = (ObjectXmlSerializer)manager.GetSerializer(pdesc, value.GetType());
				if (serializer != null)
				{
					serializer.Serialize(manager, value, serInfo);
				}
				manager.PopSerializerContext();
			}
		}

		protected virtual void SerializeProperty(XmlSerializationManager manager, object instance, XElement serInfo, PropertyDescriptor pdesc)
		{
			bool saveContents = false;
			bool readOnly = pdesc.IsReadOnly;

			if (IsHidden(pdesc))
			{
				return;
			}

			if (pdesc.SerializationVisibility == DesignerSerializationVisibility.Visible && readOnly)
			{
				return;
			}

			// we always serialize objects of type DesignerSerializationVisibility.Content -
			// that's the whole point.  But we also serialize non-readonly
			// types since we need to instantiate those objects.  That we
			// skip value types is an optimization.

			if (pdesc.SerializationVisibility == DesignerSerializationVisibility.Content)
			{
				saveContents = true;
			}

			string extenderProviderName = GetExtenderProviderName(manager, instance, pdesc);

			if (saveContents || !readOnly)
			{
				if (extenderProviderName != null)
				{
					// We need to delegate this extended property to the extender provider.
					pdesc = new PrefixPropertyDescriptor(pdesc, extenderProviderName);
				}

				object value = ReflectionHelpers.GetPropertyValue(instance, pdesc);
				if (value == null)
				{
					if (saveContents)
					{
						// if saveContents is true, the collection has contents.
						// if saveContents is false, do not save the X-element for the property of null value like (Font == null).
						return;
					}

					//Need to save null value of a property.
					serInfo.SetAttributeValue(pdesc.Name, "");
					return;
				}

				manager.PushSerializerContext(pdesc, instance, saveContents ? XmlSerializationScopes.Properties : XmlSerializationScopes.Full);

				ObjectXmlSerializer serializer = (ObjectXmlSerializer)manager.GetSerializer(pdesc, value.GetType());
				if (serializer != null)
				{
					serializer.Serialize(manager, value, serInfo);
				}
				manager.PopSerializerContext();
			}
		}

		protected void SerializeNullInstance(XmlSerializationManager manager, PropertyDescriptor pdesc, XElement parent)
		{
			if (pdesc != null)
			{
				parent.SetAttributeValue(pdesc.Name, "");
			}
			else
			{
				parent.AddNullElement();
			}
		}

		/// <summary>
		/// By default, this will return true if the attribute is not in System.ComponentModel.DesignerSerializationVisibility.Hidden
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="manager"></param>
		/// <param name="descriptor"></param>
		/// <returns></returns>
		protected virtual bool ShouldSerialize(object instance, XmlSerializationManager manager, PropertyDescriptor descriptor)
		{
			Type type = instance.GetType();

			// Value types and strings cannot decide whether they can be serialized
			if (type.IsValueType || type == typeof(string))
			{
				return true;
			}

			if (descriptor != null && descriptor.SerializationVisibility == DesignerSerializationVisibility.Content)
			{
				// HACK: don't serialize empty arrays
				if (type.IsArray && (instance as dynamic).Length == 0)
				{
					return false;
				}
				// HACK: don't serialize empty collections
				if (TypeHelper.IsCollectionType(type) && (instance as dynamic).Count == 0)
				{
					return false;
				}

				return true;
			}

			if (HasDefaultConstructor(type))
			{
				return true;
			}

			// if the type has a public static field that is instance, save as that.
			FieldInfo fieldInfo = ReflectionHelpers.GetStaticField(type, instance);
			if (fieldInfo != null)
			{
				return true;
			}

			return false;
		}

		private bool HasDefaultConstructor(Type type)
		{
			ConstructorInfo[] ctors = type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy);
			if (ctors != null && ctors.Length > 0)
			{
				return ctors.FirstOrDefault(x => x.GetParameters().Length == 0) != null;
			}
			return false;
		}

		private string GetExtenderProviderName(XmlSerializationManager manager, object value, PropertyDescriptor pdesc)
		{
			if (!(value is IComponent component))
			{
				return null;
			}

			IExtenderProvider provider = null;

			if (pdesc is ExtendedPropertyDescriptor extendedPropDesc)
			{
				provider = extendedPropDesc.Provider;
			}
			else
			{
				ExtenderProvidedPropertyAttribute eppa = (ExtenderProvidedPropertyAttribute)pdesc.Attributes[typeof(ExtenderProvidedPropertyAttribute)];
				if (eppa != null && eppa.Provider != null)
				{
					provider = eppa.Provider;
				}
			}

			if (provider == null)
			{
				return null;
			}

			string def = null;


			if (manager.GetElement(provider) != null)
			{
				def = manager.GetDefName(provider, true);
			}
			return def;
		}
		#endregion

		#region Definition/Reference
		private void MakeRefDefRelationship(XmlSerializationManager manager, XElement defInfo, XElement serInfo, object value)
		{
			string defName;

			XAttribute defAttr = defInfo.Attribute(XmlSerializationKeys.XDefName);

			// if there is valid "xdef" attribute, simply use then
			if (defAttr != null)
			{
				defName = manager.GetDefName(defInfo, defAttr.Value);
			}
			else
			{
				// generate
				string local;
				defName = manager.GenerateId(value, out local);
				defInfo.SetAttributeValue(XmlSerializationKeys.XDefName, local ?? defName);
			}

			serInfo.SetAttributeValue(XmlSerializationKeys.XRefName, defName);
		}

		private static bool IsHidden(PropertyDescriptor property)
		{
			return property.SerializationVisibility == DesignerSerializationVisibility.Hidden ||
				property.Attributes[typeof(XmlHiddenAttribute)] != null;
		}

		private static bool IsObsolete(PropertyDescriptor property)
		{
			return property.Attributes[typeof(ObsoleteAttribute)] != null;
		}

		private static bool IsPropertySerializable(PropertyDescriptor property)
		{
			return !IsHidden(property) &&
				   !IsObsolete(property) &&
				   (!property.IsReadOnly ||
					property.SerializationVisibility == DesignerSerializationVisibility.Content);
		}

		#endregion
	}
}
