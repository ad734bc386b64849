using System.IO;
using System.Linq;
using System.Xml.Linq;
using Alrizo.Serialization.Binary;
using Alrizo.XmlSerialization;

namespace Alrizo.Task.Execution.Design
{
	/// <summary>XML serializer that can hold objects as compact binary data</summary>
	internal class CompactBinaryXmlSerializer : ObjectXmlSerializer
	{
		/// <summary>Record whether it is readable binary</summary>
		private bool isBinary = false;

		/// <summary>Read an object from binary data</summary>
		protected virtual object ReadFromBinary(byte[] data)
		{
			using var stream = new MemoryStream(data);
			return BinaryConvert.DeserializeObject(stream);
		}

		/// <summary>Write an object to binary data</summary>
		protected virtual byte[] WriteToBinary(object obj)
		{
			using var stream = new MemoryStream();
			BinaryConvert.SerializeObject(stream, obj);
			return stream.ToArray();
		}

		/// <summary>Deserialize instance properties</summary>
		protected override void DeserializeProperties(XmlSerializationManager manager, object instance, XElement serInfo)
		{
			if (!this.isBinary)
			{
				base.DeserializeProperties(manager, instance, serInfo);
				return;
			}
		}

		/// <summary>Serialize instance properties</summary>
		protected override void SerializeProperties(XmlSerializationManager manager, object value, XElement serInfo, System.ComponentModel.PropertyDescriptorCollection properties)
		{
			if (!this.isBinary)
			{
				base.SerializeProperties(manager, value, serInfo, properties);
				return;
			}
		}

		/// <summary>Create instance [instance not fully initialized, cannot be cast]</summary>
		protected override object CreateInstance(System.ComponentModel.Design.Serialization.IDesignerSerializationManager manager, System.Type objectType, string name, XElement serInfo)
		{
			object instance = null;

			// Determine if it is a readable binary

			var data = serInfo.Element("data");
			if (data != null)
			{
				// The flag is set on the serializer instance, and it makes property reading and
				// writing on that serializer do nothing until an element without data is read.
				isBinary = true;

				var firstText = data.Nodes().OfType<XText>().FirstOrDefault();
				// Only the first text node of the data element is decoded; FixBase64 runs on that
				// text before decoding.
				var source = firstText != null ? XmlHelper.FixBase64(firstText.Value) : "";
				if (source.Length > 0)
				{
					var value = new byte[source.Length];
					value = System.Convert.FromBase64String(source);

					instance = ReadFromBinary(value);

					if (name != null && instance != null)
					{
						manager.SetName(instance, name);
					}

					return instance;
				}
				else
				{
					// A data element that is present but empty is treated as an error, not as a
					// null object.
					throw new System.ArgumentException(Resources.EXCEPTION_CANNOT_CREATE_INSTANCE + serInfo + ".");
				}
			}

			// Without a data element the normal XML path creates the instance.
			isBinary = false;
			return base.CreateInstance(manager, objectType, name, serInfo);
		}
	}
}
