using System.ComponentModel;
using System.Collections;
using System.Reflection;

namespace Alrizo.Task.Execution.Design.PropertyEditing
{
    /// <summary>
    /// Offers a property's own ValueList as a drop-down in the property grid. Any case it cannot
    /// resolve falls back to the StringConverter result.
    /// </summary>
    public class PropertySpecificationValuesListTypeConverter : StringConverter
    {
        /// <summary>
        /// Retrieves a collection containing a set of standard values
        /// for the data type this validator is designed for. This will return null if the data type
        /// does not support a standard set of values.
        /// </summary>
        /// <param name="context"></param>
        /// <returns>
        /// A TypeConverter.StandardValuesCollection containing a standard set of valid values,
        /// or null if the data type does not support a standard set of values.
        /// </returns>
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            if (context == null || context.PropertyDescriptor == null || context.PropertyDescriptor.ComponentType == null)
            {
                return base.GetStandardValues(context);
            }
            // Only properties exposed on PropertySpecification get the list. Other components keep
            // the default behavior.
            if (context.PropertyDescriptor.ComponentType != typeof(PropertySpecification))
            {
                return base.GetStandardValues(context);
            }
            PropertySpecificationDescriptor descriptor = context.PropertyDescriptor as PropertySpecificationDescriptor;

            // When the descriptor is a wrapper, the first inner descriptor is read through an
            // indexer named "Item" at index 0. Any reflection failure falls back to the default.
            if (descriptor == null)
            {
                PropertyInfo propInfo = context.PropertyDescriptor.GetType().GetProperty("Item");
                if (propInfo == null)
                {
                    return base.GetStandardValues(context);
                }
                try
                {
                    descriptor = propInfo.GetValue(context.PropertyDescriptor, new object[] { 0 }) as PropertySpecificationDescriptor;
                    if (descriptor == null)
                    {
                        return base.GetStandardValues(context);
                    }
                }
                catch
                {
                    return base.GetStandardValues(context);
                }
            }

            var propertySpec = descriptor.Specification;
            // An empty list counts as no list, so the default result is used rather than an empty
            // collection.
            if (propertySpec == null || propertySpec.ValueList == null || propertySpec.ValueList.Count <= 0)
            {
                return base.GetStandardValues(context);
            }

            // The cast requires ValueList to implement non-generic ICollection. The list object
            // itself is handed to the grid.
            return new StandardValuesCollection((ICollection)propertySpec.ValueList);
        }

        /// <summary>
        /// Determines if the list of standard values returned from GetStandardValues
        /// is an exclusive list.
        /// </summary>
        /// <param name="context"></param>
        /// <returns>
        /// true if the TypeConverter.StandardValuesCollection returned from GetStandardValues
        /// is an exhaustive list of possible values; false if other values are possible.
        /// </returns>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // Exclusive means the grid accepts only entries from the list, so free text cannot be
            // typed in.
            return GetStandardValues(context) != null;
        }

        /// <summary>
        /// Determines if this object supports a standard set of values that can be picked
        /// from a list.
        /// </summary>
        /// <param name="context"></param>
        /// <returns>
        /// true if the TypeConverter.GetStandardValues method should be called to find a common
        /// set of values the object supports; otherwise, false.
        /// </returns>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return GetStandardValues(context) != null;
        }
    }
}
