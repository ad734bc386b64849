using System;
using System.Globalization;

using Alrizo.Data.Entity.Properties;

namespace Alrizo.Data.Validation
{
    /// <summary>Value-based evaluation to determine the maximum acceptable value.</summary>
    public class MaxValueValidationRule : ValidationRule
    {
        /// <summary>Initializes a new instance of <see cref="MaxValueValidationRule" />.</summary>
        public MaxValueValidationRule(IComparable maxValue) => MaxValue = maxValue;

        /// <inheritdoc />
        public override void Validate(ValidationContext validationContext)
        {
            if (validationContext == null)
                throw new ArgumentNullException(nameof(validationContext));

            if (validationContext.IsNull(validationContext)) return;

            // Compare yields the limit relative to the value, so a negative result means the value
            // is above the limit.
            var compare = Compare(validationContext.Value);
            if (compare < 0 || IsExclusive && compare == 0)
                validationContext.AddError(string.Format(Message, validationContext.TargetName, MaxValue), this);
        }

        private int Compare(object obj)
        {
            // The limit is converted to the value's runtime type so CompareTo sees matching types,
            // for example an int 10 compared to a decimal property becomes 10m.
            var value = MaxValue;
            if (obj is not null)
                value = (IComparable)Convert.ChangeType(MaxValue, obj.GetType(), CultureInfo.InvariantCulture);

            return value.CompareTo(obj);
        }

        /// <inheritdoc />
        public override string DefaultMessage => IsExclusive
            ? Resources.Validation_MustBeLessThanOrEqualTo
            : Resources.Validation_MustBeLessThan;

        /// <summary>Gets the defined maximum value.</summary>
        public IComparable MaxValue { get; internal set; }

        /// <summary>Gets or sets a value indicating whether the value defined in the Value cannot be included.</summary>
        public bool IsExclusive { get; set; }
    }
}
