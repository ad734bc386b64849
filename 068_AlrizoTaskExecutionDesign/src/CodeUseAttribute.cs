using System;
using System.Collections.Generic;
using System.Reflection;

namespace Alrizo.Task.Execution.Design
{
	/// <summary>This property of the highlighted instruction set uses Code as its content in UI, not complicated XML</summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class CodeUseAttribute : Attribute
	{
		/// <summary>Get all CodeUseAttribute attributes</summary>
		public static IEnumerable<PropertyInfo> GetProperties(Type type)
		{
			var atype = typeof(CodeUseAttribute);

			var properties = type.GetProperties();
			foreach (var p in properties)
			{
				// inherit is true, so the attribute is also found when it comes from a base
				// declaration.
				var attrs = Attribute.GetCustomAttributes(p, atype, true);
				if (attrs != null && attrs.Length > 0)
				{
					yield return p;
				}
			}
		}
	}
}
