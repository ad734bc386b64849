using Alrizo.Data.Entity.Properties;

using System;
using System.Globalization;

namespace Alrizo.Data.Validation
{
    /// <summary>Comparison attribute.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
    public sealed class ValidateComparisonAttribute : ValidationAttribute
    {
        private readonly ComparisonValidationRule rule;

        /// <summary>Initializes a new instance of <see cref="ValidateComparisonAttribute" />.</summary>
        public ValidateComparisonAttribute()
        {
        }

        /// <summary>Initializes a new instance of <see cref="ValidateComparisonAttribute" />.</summary>
        /// <param name="comparisonOperator">Specifies the type of comparison performed.</param>
        /// <param name="comparable">Specifies the value to comparison.</param>
        public ValidateComparisonAttribute(ComparisonOperator comparisonOperator, object comparable)
        {
            // Values that do not implement IComparable become null here, and the rule constructor
            // then throws ArgumentNullException.
            rule = new ComparisonValidationRule(comparisonOperator, comparable as IComparable);
            // Stored separately so the operator can be read back from the attribute without going
            // through the rule.
            ComparisonOperator = comparisonOperator;
        }

        /// <summary>Gets the operation type.</summary>
        public ComparisonOperator ComparisonOperator { get; }

        /// <summary>Gets the comparative value.</summary>
        public object Value => rule.Value;

        /// <inheritdoc />
        public override ValidationRule ValidationRule => rule;
    }

    /// <summary>Compares a value between other.</summary>
    public sealed class ComparisonValidationRule : ValidationRule
    {
        private readonly IComparable comparable;
        private readonly Predicate<object> comparison;
        private readonly string message;

        /// <summary>Initializes a new instance of <see cref="ComparisonValidationRule" />.</summary>
        /// <param name="comparisonOperator">Specifies the type of comparison performed.</param>
        /// <param name="comparable">Specifies the value to comparison.</param>
        public ComparisonValidationRule(ComparisonOperator comparisonOperator, IComparable comparable)
        {
            // A null comparand is rejected at once, because every comparison calls CompareTo on
            // it.
            if (comparable is null)
                throw new ArgumentNullException(nameof(comparable));

            this.comparable = comparable;

            // The message and predicate are picked together so the error text always matches the
            // test that failed.
            switch (comparisonOperator)
            {
                case ComparisonOperator.EqualTo:
                    message = Resources.Validation_MustBeEqualTo;
                    comparison = a => Compare(a) == 0;
                    break;
                case ComparisonOperator.NotEqualTo:
                    message = Resources.Validation_MustNotBeEqualTo;
                    comparison = a => Compare(a) != 0;
                    break;
                case ComparisonOperator.GreaterThan:
                    message = Resources.Validation_MustBeGreaterThan;
                    comparison = a => Compare(a) > 0;
                    break;
                case ComparisonOperator.GreaterThanOrEqualTo:
                    message = Resources.Validation_MustBeGreaterThanOrEqualTo;
                    comparison = a => Compare(a) >= 0;
                    break;
                case ComparisonOperator.LessThan:
                    message = Resources.Validation_MustBeLessThan;
                    comparison = a => Compare(a) < 0;
                    break;
                case ComparisonOperator.LessThanOrEqualTo:
                    message = Resources.Validation_MustBeLessThanOrEqualTo;
                    comparison = a => Compare(a) <= 0;
                    break;
            }
        }

        /// <summary>
        /// The stored comparand is converted to the runtime type of the value first, so an int
        /// limit compared with a decimal property becomes a decimal before CompareTo, which would
        /// otherwise throw for mixed types.
        /// </summary>
        private int Compare(object obj)
        {
            // When the value is null no conversion is done, and CompareTo receives null.
            var comparable = this.comparable;
            if (obj is not null)
                comparable = (IComparable)Convert.ChangeType(this.comparable, obj.GetType(), CultureInfo.InvariantCulture);

            // The sign is reversed so it gives the value relative to the stored comparand.
            return -Math.Sign(comparable.CompareTo(obj));
        }

        /// <inheritdoc />
        public override void Validate(ValidationContext validationContext)
        {
            if (validationContext is null)
                throw new ArgumentNullException(nameof(validationContext));

            // The comparand is passed as the second format argument, so messages may use {0} for
            // the name and {1} for the limit.
            if (!comparison(validationContext.Value))
                validationContext.AddError(string.Format(Message, validationContext.TargetName, comparable), this);
        }

        /// <inheritdoc />
        public override string DefaultMessage => message;

        /// <summary>Gets the comparative value.</summary>
        public object Value => comparable;
    }
}
