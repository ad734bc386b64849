using System;
using Alrizo.Data.Entity.Properties;

namespace Alrizo.Data.Validation
{
	public class UriValidationRule : ValidationRule
	{
		public override void Validate(ValidationContext validationContext)
		{
			if (validationContext == null)
			{
				throw new ArgumentNullException("validationContext");
			}

			if (validationContext.Value != null)
			{
				var value = validationContext.Value.ToString();
				// With IsRequired set, an empty string adds an error; in every case a non-empty
				// string that fails to parse as UriType does. A null
				// Value never adds an error.
				if ((IsRequired && string.IsNullOrEmpty(value)) || (!string.IsNullOrEmpty(value) && !Uri.TryCreate(value, UriType, out _)))
				{
					// Message is a format string whose {0} receives the member name.
					validationContext.AddError(string.Format(Message, validationContext.TargetName), this);
				}
			}
		}


		public override string DefaultMessage => Resources.Validation_InvalidUri;

		public bool IsRequired { get; set; }

		public UriKind UriType { get; set; }
	}
}
