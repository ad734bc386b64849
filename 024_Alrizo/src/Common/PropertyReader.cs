using System;
using System.Collections.Generic;
using System.IO;

namespace Alrizo.Common
{
    /// <summary>
    /// Reads "name=value" settings, one a line. Blank lines and lines starting with '#' are
    /// skipped; names and values are trimmed, and a later line overwrites an earlier one of the
    /// same name.
    /// </summary>
    public static class PropertyReader
    {
        public static Dictionary<string, object> Parse(string text)
        {
            var result = new Dictionary<string, object>();
            if (string.IsNullOrEmpty(text))
                return result;

            using (var reader = new StringReader(text))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    line = line.Trim();
                    if (line.Length == 0 || line[0] == '#')
                        continue;

                    int eq = line.IndexOf('=');
                    if (eq <= 0)
                        throw new FormatException($"'{line}' is not a name=value line.");

                    var name = line.Substring(0, eq).Trim();
                    var value = line.Substring(eq + 1).Trim();
                    result[name] = value;
                }
            }
            return result;
        }

        public static Dictionary<string, object> ParseFile(string fileName)
        {
            if (fileName == null)
                throw new ArgumentNullException(nameof(fileName));
            return Parse(File.ReadAllText(fileName));
        }
    }
}
