using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Alrizo.XmlSerialization
{
    public class CollectionXmlSerializer : ObjectXmlSerializer
    {
        protected override void DeserializeProperties(XmlSerializationManager manager, object instance, XElement element)
        {
            base.DeserializeProperties(manager, instance, element);

            // clear out the collection
            if (instance is IList)
            {
                (instance as IList).Clear();
            }
            else
            {
                // find a Clear method, and invoke it
                var Clear = instance.GetType().GetMethod("Clear", Type.EmptyTypes);
                if (Clear != null)
                    Clear.Invoke(instance, null);
            }

            // now collect back the items and Add/AddRange them one by one or as range.
            var values = new ArrayList();

            manager.PushSerializerContext(null, instance, XmlSerializationScopes.Full);
            foreach (var obj in element.Elements())
            {
                if (DeserializeValue(manager, obj, out object value))
                    values.Add(value);
            }
            manager.PopSerializerContext();

            MethodInfo AddRange = null;
            try
            {
                // determine the array type for the collection
                // if it has an Item[int] property, then we know the item / array type
                var Item_Int = instance.GetType().GetProperty("Item", new Type[] { typeof(int) });
                if (Item_Int != null)
                {
                    var itemType = Item_Int.PropertyType;
                    var arrayType = itemType.MakeArrayType();

                    // now find an AddRange method that has the same types
                    AddRange = instance.GetType().GetMethod("AddRange", new Type[] { arrayType });
                    if (AddRange != null)
                    {
                        // an array of the correct type, containing all collection items
                        Array arrayArg = values.ToArray(itemType); // we can do this since ArList has it!

                        if (AddRange.DeclaringType.IsGenericType)
                        {
                            // perform the normal reflection invoke
                            AddRange.Invoke(instance, new[] { arrayArg });
                        }
                        else
                        {
                            // use a faster invocation method
                            var invoker = ReflectionHelpers.GetMethodInvoker(AddRange);
                            invoker(instance, new[] { arrayArg });
                        }

                    }
                }
            }
            catch (Exception)
            {
                // something went wrong, so we will add them individually
                AddRange = null;
            }
            // either no range add, or some invocation error
            if (AddRange == null)
            {
                if (instance is IList)
                {
                    IList list = instance as IList;
                    foreach (object o in values)
                        list.Add(o);
                }
                else
                {
                    // OK, we didn't find an AddRange, so find an Add method instead
                    var Add = instance.GetType().GetMethod("Add", BindingFlags.Public | BindingFlags.Instance);
                    if (Add == null)
                        throw new InvalidOperationException("Type : " + instance.GetType() + " Cannot find any Add or AddRange public methods on type: " + instance.GetType() + ".");

                    // use a faster invocation method
                    var invoker = ReflectionHelpers.GetMethodInvoker(Add);
                    var args = new object[1];
                    // now invoke Add method, one for each item
                    foreach (var v in values)
                    {
                        args[0] = v;
                        invoker(instance, args);
                    }
                }
            }
        }

        protected override void SerializeProperties(XmlSerializationManager manager, object instance, XElement element, PropertyDescriptorCollection properties)
        {
            base.SerializeProperties(manager, instance, element, properties);

            // write out the collection
            // enumerate items, and serilize each one by one
            manager.PushSerializerContext(null, instance, XmlSerializationScopes.Full);
            foreach (var v in instance as IEnumerable)
            {
                // check if the object is serlializable, if not just skip it!
                if (IsSerializableItem(manager, v))
                    SerializeValue(manager, v, element);
            }
            manager.PopSerializerContext();
        }


        protected virtual bool IsSerializableItem(XmlSerializationManager manager, object item)
        {
            if (item is ISerializeTest serializeTest)
                return serializeTest.ShouldSerialize();

            if (item == null)
                return true;

            var shouldSerializeAsXmlItem = GetShouldSerializeAsXmlItemMethod(item.GetType());
            return shouldSerializeAsXmlItem == null || (bool)shouldSerializeAsXmlItem.Invoke(item, Array.Empty<object>());
        }

        private static ConcurrentDictionary<Type, MethodInfo> xmlShouldSerializeTests = new ConcurrentDictionary<Type, System.Reflection.MethodInfo>();

        private static MethodInfo GetShouldSerializeAsXmlItemMethod(Type type)
        {
            return xmlShouldSerializeTests.GetOrAdd(type, t =>
            {
                var methodInfo = t.GetMethod("ShouldSerializeAsXmlItem", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Array.Empty<Type>(), null);
                if (methodInfo != null && methodInfo.ReturnType == typeof(bool))
                    return methodInfo;
                return null;
            });
        }


    }
}
