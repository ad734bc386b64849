using System;
using System.Globalization;
using Alrizo.Data.Entity.Properties;

namespace Alrizo.Data.Validation
{
    /// <summary>Value-based evaluation to determine the minimum acceptable value.</summary>
    public class MinValueValidationRule : ValidationRule
    {
        /// <summary>Initializes a new instance of <see cref="MinValueValidationRule" />.</summary>
        public MinValueValidationRule(IComparable minValue) => MinValue = minValue;

        /// <inheritdoc />
        public override void Validate(ValidationContext validationContext)
        {
            if (validationContext == null)
                throw new ArgumentNullException(nameof(validationContext));

            if (validationContext.IsNull(validationContext)) return;

            // Compare yields the limit relative to the value, so a positive result means the value
            // is below the limit.
            var compare = Compare(validationContext.Value);
            if (compare > 0 || IsExclusive && compare == 0)
                validationContext.AddError(string.Format(Message, validationContext.TargetName, MinValue, (IsExclusive ? "<=" : "<")), this);
        }

        private int Compare(object obj)
        {
            // The limit is converted to the value's runtime type before comparison, so an int
            // limit can be compared with a double property.
            var value = MinValue;
            if (obj is not null)
                value = (IComparable)Convert.ChangeType(MinValue, obj.GetType(), CultureInfo.InvariantCulture);

            return value.CompareTo(obj);
        }

        /// <inheritdoc />
        public override string DefaultMessage => IsExclusive
            ? Resources.Validation_MustBeGreaterThanOrEqualTo
            : Resources.Validation_MustBeGreaterThan;

        /// <summary>Gets the defined minimum value.</summary>
        public IComparable MinValue { get; internal set; }

        /// <summary>Gets or sets a value indicating whether the value defined in the Value cannot be included.</summary>
        public bool IsExclusive { get; set; }
    }
}
