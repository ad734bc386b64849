using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace Alrizo.XmlSerialization
{
    internal class ArrayXmlSerializer : ObjectXmlSerializer
    {
        public override object Deserialize(XmlSerializationManager manager, object instance, XElement element)
        {
            if (element.IsNullElement())
                return null;

            // find the type from the Type attribute or from the property we are currently serializing
            Type type;
            var serializationContext = manager.PeekSerializerContext();
            var targetProperty = serializationContext != null ? 
                serializationContext.PropertyDescriptor : null;
            if (targetProperty != null)
            {
                type = targetProperty.PropertyType; // EI.PropertyType is an Array type! 
            }
            else
            {
                type = manager.ResolveType(element);
                if (type == null)
                    throw new ArgumentException("Cannot resolve type :" + element.LineInfo());
            }


            ArrayList ar = new ArrayList();

            Type arrayType = type.GetElementType();

            if (!arrayType.IsArray && arrayType.IsPrimitive)
            {
                string[] strs = element.Value.Length == 0 ? new string[0] : element.Value.Split(',');
                var cnv = TypeDescriptor.GetConverter(arrayType);
                for (int i = 0; i < strs.Length; i++)
                    ar.Add(cnv.ConvertFrom(null, System.Globalization.CultureInfo.InvariantCulture, strs[i]));
            }
            else
            {
                // add a new serializer context, this is where we actually push all of our serialization scope properties for
                // the target object
                manager.PushSerializerContext(null, instance, XmlSerializationScopes.Full);

                foreach (var item in element.Elements())
                {
                    object o;
                    if (DeserializeValue(manager, item, out o))
                    {
                        ar.Add(o);
                    }
                }
                manager.PopSerializerContext();
            }

            // lets create an instance of typed array!
            if (instance == null)
            {
                instance = Array.CreateInstance(type.GetElementType(), ar.Count);
            }

            var si = instance as ISupportInitialize;
            if (si != null)
                si.BeginInit();

            // finally copy gathered values into our final result
            Array typedArray = (Array)instance;
            ar.CopyTo(typedArray);

            if (si != null)
                si.EndInit();
            return instance;
        }

        public override void Serialize(XmlSerializationManager manager, object instance, XElement parent)
        {
            if (instance == null)
            {
                parent.AddNullElement();
                return;
            }
            Type type = instance.GetType();
            if (!type.IsArray)
                throw new InvalidOperationException("ArrayXmlSerializer invoked on : " + type);

            var elementType = type.GetElementType();

            // find the type from the Type attribute or from the property we are currently serializing
            var serializationContext = manager.PeekSerializerContext();
            var targetProperty = serializationContext != null ?
                serializationContext.PropertyDescriptor : null;


            XElement elt = null;
            if (serializationContext == null)
                elt = parent;

            if (serializationContext != null)
            {
                XElement tmpElt = null;
                // create current enclosing element for this property, where we will stored all the properties of this object.
                if (targetProperty != null)
                {
                    tmpElt = parent.AddElement( XmlConvert.EncodeLocalName(targetProperty.Name));
                    elt = tmpElt;
                }

                // if we need to serialize class information and not coming
                // from NameProperty case, create a class element to store inner data.
                if (serializationContext.SerializeClass)
                {
                    elt = manager.CreateElement(type, tmpElt ?? parent);
                    (tmpElt ?? parent).Add(elt);
                }
            }

            if (elt == null)
                throw new ArgumentException("Cannot find an XElement to create for object: " + instance);

            var array = (Array)instance;
            if (array.Rank == 1)
            {
                if (!elementType.IsArray && elementType.IsPrimitive)
                {
                    var tc = TypeDescriptor.GetConverter(elementType);
                    int count = 0;

                    StringBuilder str = new StringBuilder();
                    foreach (var o in array)
                    {
                        string s = (string)(tc.ConvertTo(null, System.Globalization.CultureInfo.InvariantCulture, o, typeof(string)));
                        if (++count > 1)
                            str.Append(",");
                        str.Append(s);
                    }
                    elt.AddText(str.ToString());
                    return;
                }

                // add a new serializer context, this is where we actually push all of our serialization scope properties for
                // the target object
                manager.PushSerializerContext(null, instance, XmlSerializationScopes.Full);
                foreach (var o in array)
                {
                    SerializeValue(manager, o, elt);
                }
                manager.PopSerializerContext();
            }
        }
    }

}
