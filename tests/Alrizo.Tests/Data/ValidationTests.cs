using Alrizo.Data.Validation;
using Xunit;

namespace Alrizo.Tests.Data
{
	public class ValidationTests
	{
		public class Contact
		{
			[ValidateEmailAddress]
			public string Email { get; set; }

			[ValidateEmailAddress(false)]
			public string Backup { get; set; }
		}

		public class Order
		{
			[ValidateComparison(ComparisonOperator.GreaterThan, 10)]
			public int Quantity { get; set; }
		}

		public class Measure
		{
			[ValidateRange(1, 10)]
			public double Weight { get; set; }
		}

		[Fact]
		public void GreaterThanRuleRejectsASmallerValue()
		{
			Assert.False(Validator.IsValid(new Order { Quantity = 5 }, "Quantity"));
			Assert.True(Validator.IsValid(new Order { Quantity = 15 }, "Quantity"));
		}

		[Fact]
		public void WholeObjectValidationChecksEachMembersOwnValue()
		{
			var valid = Validator.InitContext(null, new Contact { Email = "ann@example.com" }, null, null);
			Validator.Validate(valid);
			Assert.False(valid.HasErrors);

			var invalid = Validator.InitContext(null, new Contact { Email = "ann.example.com" }, null, null);
			Validator.Validate(invalid);
			Assert.Equal("Email", Assert.Single(invalid.Errors).PropertyName);
		}

		[Fact]
		public void RangeWithIntegerBoundsChecksADoubleValue()
		{
			Assert.True(Validator.IsValid(new Measure { Weight = 2.5 }, "Weight"));
			Assert.False(Validator.IsValid(new Measure { Weight = 12.5 }, "Weight"));
		}

		[Fact]
		public void EmailRuleRejectsABadAddress()
		{
			Assert.False(Validator.IsValid(new Contact { Email = "ann.example.com" }, "Email"));
			Assert.True(Validator.IsValid(new Contact { Email = "ann@example.com" }, "Email"));
		}

		[Fact]
		public void MissingAddressFailsOnlyWhenRequired()
		{
			Assert.False(Validator.IsValid(new Contact { Email = null }, "Email"));
			Assert.True(Validator.IsValid(new Contact { Email = "ann@example.com", Backup = null }, "Backup"));
		}
	}
}
