namespace Alrizo.Data.Validation
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Represents the property validation attribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
    public sealed class ValidateExpressionPropertyAttribute : ValidationAttribute
    {
        /// <summary>
        /// The true argument marks this rule as the per-property variant, while the class attribute
        /// passes false. Add appends expressions to this single rule instance.
        /// </summary>
        private readonly ExpressionValidationRule rule = new(true);

        // Methods
        /// <summary>
        /// Adds the specified expression.
        /// </summary>
        /// <param name="expression">The expression.</param>
        /// <returns>Validation.ValidateExpressionPropertyAttribute.</returns>
        public ValidateExpressionPropertyAttribute Add(string expression)
        {
            rule.Add(expression);
            // Returns this so that Add calls can be chained.
            return this;
        }

        // Properties
        /// <summary>
        /// Number of expression.
        /// </summary>
        public int ExpressionCount => rule.ExpressionCount;

        /// <summary>
        /// Gets the expressions.
        /// </summary>
        /// <value>The expressions.</value>
        public IEnumerable<string> Expressions
        {
            get
            {
                return rule.Expressions;
            }
        }

        /// <summary>
        /// Gets the validation rule.
        /// </summary>
        /// <value>The validation rule.</value>
        public override ValidationRule ValidationRule
        {
            get
            {
                return rule;
            }
        }
    }
}
