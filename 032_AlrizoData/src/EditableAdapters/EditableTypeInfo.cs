using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using LinqToDB.Reflection;
using Alrizo.Data.Entity;

namespace Alrizo.Data.EditableAdapters;

/// <summary>
/// type bubble type info
/// </summary>
internal class EditableTypeInfo
{
    #region properties

    /// <summary>
    /// dictionary of type info
    /// </summary>
    private static readonly ConcurrentDictionary<Type, EditableTypeInfo> _contexts = new ConcurrentDictionary<Type, EditableTypeInfo>();

    /// <summary>
    /// accessor to the underlying type
    /// </summary>
    TypeAccessor accessor;

    /// <summary>
    /// list of property descriptors available to this object
    /// </summary>
    readonly List<PropertyDescriptor> properties = new List<PropertyDescriptor>();

    /// <summary>
    /// list of property descriptors available to this object
    /// </summary>
    public List<PropertyDescriptor> PropertyDescriptors => this.properties;

    /// <summary>
    /// get a property accessor on the underlyibng entity
    /// </summary>
    public MemberAccessor GetProperty(string propertyName)
    {
        // Looks the name up in the target type's accessor, not the wrapper's.
        return this.accessor[propertyName];
    }
    #endregion // properties

    #region methods

    /// <summary>
    /// get the type info for a designated wrapper/target pair
    /// </summary>
    internal static EditableTypeInfo GetFor(Type wrapper, Type target)
    {
        // The target type is used only when the entry is first created. Later calls for the same
        // wrapper get the cached info, whatever target they pass.
        return _contexts.GetOrAdd(wrapper, t => CreateTypeInfo(t, target));
    }

    /// <summary>
    /// create a new type info definition for a designated object type
    /// </summary>
    private static EditableTypeInfo CreateTypeInfo(Type wrapper, Type target)
    {
        // get type accessor for the target type and create type lookup
        var rtn = new EditableTypeInfo();
        // The target accessor is kept for name lookups through GetProperty.
        var ta = TypeAccessor.GetAccessor(target);
        rtn.accessor = ta;

        // get type accessor for the component and store for quick lookup internally
        TypeAccessor tb = null;

        // ensure we exclude field by the same name
        var excludedFields = new System.Collections.Generic.HashSet<string>();

        // override browsable attribute behavior
        foreach (var item in wrapper.GetProperties())
        {

            // check if the browsable attribute has been set to false
            if (false == item.GetCustomAttributes(true).Where(
                a => a is BrowsableAttribute x && false == x.Browsable).Any())
            {
                // lazy load the type accessor for performance compatibility
                tb ??= TypeAccessor.GetAccessor(wrapper);

                // add editable property descriptor for base property
                excludedFields.Add(item.Name);
                // Wrapper properties are listed before target properties. Same-named target
                // properties are left out, so the wrapper's version wins.
                var member = tb[item.Name];
                rtn.properties.Add(new MemberPropertyDescriptor(member));
            }
        }

        // convert all properties
        foreach (var item in target.GetProperties())
        {
            // Only browsable wrapper properties hide target ones. A Browsable(false) wrapper
            // property with a matching name leaves the target property listed.
            if (!excludedFields.Contains(item.Name))
            {
                // The component type is the property's declaring type, which may be a base class
                // of the target.
                var descriptor = new EditablePropertyDescriptor(ta[item.Name], item.DeclaringType);
                rtn.properties.Add(descriptor);
            }
        }

        return rtn;
    }

    #endregion // methods
}
