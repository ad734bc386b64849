using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;

namespace Alrizo.Data.EditableAdapters;

/// <summary>
/// type descriptor provider to customize meta data
/// </summary>
public sealed class EditableTypeDescriptionProvider : TypeDescriptionProvider
{
    /// <summary>
    /// type descriptor registry
    /// </summary>
    private static readonly ConcurrentDictionary<Type, EditableTypeDescriptor> registry
        = new ConcurrentDictionary<Type, EditableTypeDescriptor>();

    /// <summary>
    /// setting on the specified type
    /// </summary>
    public override object CreateInstance(IServiceProvider provider, Type objectType, Type[] argTypes, object[] args)
    {
        // Defers to the default creation. Only the descriptor lookup is customized here.
        return base.CreateInstance(provider, objectType, argTypes, args);
    }

    /// <summary>
    /// getting the type descriptor
    /// </summary>
    public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
    {
        // Keyed by type alone, with the instance ignored, so every object of a type shares one
        // descriptor.
        return registry.GetOrAdd(objectType, t => new EditableTypeDescriptor(t));
    }
}

/// <summary>
/// Exposes the properties collected in EditableTypeInfo to data binding.
/// </summary>
public sealed class EditableTypeDescriptor : CustomTypeDescriptor
{
    internal EditableTypeInfo TypeInfo { get; private set; }

    /// <summary>
    /// create an instance of a designated object type
    /// </summary>
    public EditableTypeDescriptor(Type objectType)
    {

        // otherwise use default type
        var viewType = objectType;
        var tableType = objectType;

        // looking back into the stack to get the view type if we have None
        for (var t = viewType.BaseType; t != null && t != typeof(object); t = t.BaseType)
        {
            // Bases are matched by name against EditableAdapter`1, starting from the nearest base.
            // If none matches, the table type stays the object type itself.
            if (t.Name == typeof(EditableAdapter<>).Name && t.GetGenericArguments().Length > 0)
            {
                tableType = t.GetGenericArguments()[0];
                break;
            }
        }

        // GetFor is keyed by the view type, so whichever runs first, this constructor or the
        // adapter's, fixes the target type used for it.
        this.TypeInfo = EditableTypeInfo.GetFor(viewType, tableType);
    }

    /// <summary>
    /// get all enumerable properties
    /// </summary>
    public override PropertyDescriptorCollection GetProperties()
    {
        // A new collection is built on each call from a copy of the cached list.
        return new PropertyDescriptorCollection(this.TypeInfo.PropertyDescriptors.ToArray());
    }

    /// <summary>
    /// get all enumerable properties matching by attributes
    /// </summary>
    public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
    {
        // get definitions for each descriptor
        var results = new List<PropertyDescriptor>();
        foreach (PropertyDescriptor property in this.GetProperties())
        {
            // check each descriptor
            var allow = true;
            foreach (var attribute in attributes)
            {
                if (!property.Attributes.Contains(attribute))
                {
                    allow = false;
                    break;
                }
            }

            // add items as required
            if (allow)
            {
                results.Add(property);
            }
        }
        return new PropertyDescriptorCollection(results.ToArray());
    }

}
