/*
 * Supplies a GetWeekNumber criteria function for XPO. In memory, Evaluate parses the operand and
 * asks the Polish culture's calendar for the week number. For SQL Server queries, Format emits
 * equivalent T-SQL instead. GetMethodInfo and ResultType map the method to the function as an int.
 */
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using System;
using System.Globalization;
using System.Reflection;

namespace Alrizo.GUI.CustomFunctions
{
	/// This custom function operator demonstrates how to write in memory processing using the Evaluate method 
	/// as well as translation to the storage-specific data processing logic using the Format method.
	public class GetWeekNumberOperator : ICustomFunctionOperatorQueryable, ICustomFunctionOperatorFormattable
	{
		readonly Calendar _calendar;
		public GetWeekNumberOperator()
		{
			CultureInfo culture = new CultureInfo("pl-PL");
			_calendar = culture.Calendar;
		}
		public string Name
		{
			get { return "GetWeekNumber"; }
		}
		public object Evaluate(params object[] operands)
		{
			return GetWeekNumber(operands);
		}
		public object GetWeekNumber(params object[] operands)
		{
			// A missing or null operand yields null. Any other value is turned to text and parsed,
			// so non-date text throws.
			if (operands.Length > 0 && operands[0] != null)
			{
				DateTime? date = DateTime.Parse(operands[0].ToString());
				// With FirstDay and Monday, week 1 begins on January 1 and each later Monday
				// starts a new week.
				var weekNum = _calendar.GetWeekOfYear(date.Value,
					CalendarWeekRule.FirstDay, DayOfWeek.Monday);
				return weekNum;
			}
			return null;
		}
		
		public string Format(Type providerType, params string[] operands)
		{
			if (typeof(DevExpress.Xpo.DB.MSSqlConnectionProvider).IsAssignableFrom(providerType))
			{
				if (operands[0].Contains("DataPrzyjecia"))
				{
					// DATEDIFF(wk) counts Sunday boundaries. Shifting both dates back one day
					// makes Monday the boundary, matching Evaluate.
					return string.Format("(DATEDIFF(wk, DATEADD(dd, -1, DATEADD(yy, DATEDIFF(yy, 0, {0}), 0)), DATEADD(dd, -1, {0})) + 1)", operands[0]);
				}
				else
				{
					return string.Format("(DATEDIFF(wk, DATEADD(dd, -1, DATEADD(yy, DATEDIFF(yy, 0, {0}), 0)), DATEADD(dd, -1, {0})) + 1)", operands[0]);
				}
					
			}
			// Any provider other than SQL Server ends here.
			throw new NotSupportedException();
		}
		public MethodInfo GetMethodInfo()
		{
			return typeof(GetWeekNumberOperator).GetMethod(Name);
		}
		public Type ResultType(params Type[] operands)
		{
			return typeof(int);
		}
	}
}
