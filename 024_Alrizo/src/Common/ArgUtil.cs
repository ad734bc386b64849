// Written from its callers (the SQL Server and Oracle provider extensions): reads a typed value
// out of a name/value argument dictionary such as PropertyReader.Parse gives.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

namespace Alrizo.Common
{
    public static class ArgUtil
    {
        /// <summary>
        /// The value of <paramref name="name"/> converted to T; a missing, null or empty value gives
        /// <paramref name="defaultValue"/>.
        /// </summary>
        public static T GetValue<T>(IDictionary<string, object> args, string name, T defaultValue)
        {
            if (args == null || !args.TryGetValue(name, out var value) || value == null || value is DBNull)
                return defaultValue;
            if (value is T t)
                return t;
            if (value is string s)
            {
                if (s.Length == 0)
                    return defaultValue;
                var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
                if (type.IsEnum)
                    return (T)Enum.Parse(type, s, true);
                return (T)TypeDescriptor.GetConverter(type).ConvertFromString(null, CultureInfo.InvariantCulture, s);
            }
            return (T)Convert.ChangeType(value, Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T), CultureInfo.InvariantCulture);
        }
    }
}
