using System;
using System.Globalization;

using Alrizo.Data.Entity.Properties;

namespace Alrizo.Data.Validation
{
    /// <summary>Range rule.</summary>
    public class RangeValidationRule : ValidationRule
    {
        /// <summary>Initializes a new instance of <see cref="RangeValidationRule" />.</summary>
        protected RangeValidationRule()
        {
        }

        /// <summary>Initializes a new instance of <see cref="RangeValidationRule" />.</summary>
        public RangeValidationRule(IComparable low, IComparable high)
        {
            if (low is null)
                throw new ArgumentNullException(nameof(low));

            if (high is null)
                throw new ArgumentNullException(nameof(high));

            Low = low;
            High = high;
        }

        /// <inheritdoc />
        public override void Validate(ValidationContext validationContext)
        {
            if (validationContext is null)
                throw new ArgumentNullException(nameof(validationContext));

            // Values that are null or not IComparable pass without a check.
            IComparable comparable = validationContext.Value as IComparable;
            if (comparable != null)
            {
                IComparable min = Low;
                IComparable max = High;
                // Numeric values need bounds of their own type, since CompareTo throws for a boxed
                // argument of another numeric type; for decimal a range of 1 to 10 becomes 1m to 10m.
                Type valueType = comparable.GetType();
                TypeCode typeCode = Type.GetTypeCode(valueType);
                if (!valueType.IsEnum && typeCode >= TypeCode.SByte && typeCode <= TypeCode.Decimal)
                {
                    min = (IComparable)Convert.ChangeType(Low, valueType, CultureInfo.InvariantCulture);
                    max = (IComparable)Convert.ChangeType(High, valueType, CultureInfo.InvariantCulture);
                }

                // Both bounds are inclusive; with 1 and 10, both 1 and 10 pass.
                if (comparable.CompareTo(min) < 0 || comparable.CompareTo(max) > 0)
                    validationContext.AddError(string.Format(Message, validationContext.TargetName, Low, High), this);
            }
        }

        /// <inheritdoc />
        public override string DefaultMessage => Resources.Validation_MustBeBetween;

        /// <summary>Gets the defined maximum value.</summary>
        public IComparable High { get; internal set; }

        /// <summary>Gets the defined minimum value.</summary>
        public IComparable Low { get; internal set; }
    }
}
