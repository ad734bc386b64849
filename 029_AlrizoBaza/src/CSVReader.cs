using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Alrizo.Baza
{
    /// <summary>
    /// Reads a CSV file line by line (the structure import). Fields are split at Separator; a field
    /// in double quotes may hold separators, line breaks and doubled quotes ("").
    /// </summary>
    public class CSVReader : IDisposable
    {
        private TextReader reader;

        public CSVReader(string fileName, Encoding encoding)
        {
            reader = new StreamReader(fileName, encoding ?? Encoding.Default);
        }

        public CSVReader(TextReader textReader)
        {
            reader = textReader ?? throw new ArgumentNullException(nameof(textReader));
        }

        /// <summary>
        /// The field separator; ';' unless set.
        /// </summary>
        public char Separator { get; set; } = ';';

        /// <summary>
        /// The fields of the next line, or null at the end of the file. An empty line gives one
        /// empty field.
        /// </summary>
        public string[] GetCSVLine()
        {
            if (reader == null)
                throw new ObjectDisposedException(nameof(CSVReader));
            string line = reader.ReadLine();
            if (line == null) return null;

            List<string> fields = new List<string>();
            StringBuilder field = new StringBuilder();
            bool inQuotes = false;
            while (true)
            {
                for (int i = 0; i < line.Length; i++)
                {
                    char c = line[i];
                    if (inQuotes)
                    {
                        if (c == '"')
                        {
                            if (i + 1 < line.Length && line[i + 1] == '"')
                            {
                                field.Append('"');
                                i++;
                            }
                            else
                            {
                                inQuotes = false;
                            }
                        }
                        else
                        {
                            field.Append(c);
                        }
                    }
                    else if (c == '"' && field.Length == 0)
                    {
                        inQuotes = true;
                    }
                    else if (c == Separator)
                    {
                        fields.Add(field.ToString());
                        field.Clear();
                    }
                    else
                    {
                        field.Append(c);
                    }
                }
                // A quoted field left open continues on the next line.
                if (!inQuotes) break;
                string next = reader.ReadLine();
                if (next == null) break;
                field.Append(Environment.NewLine);
                line = next;
            }
            fields.Add(field.ToString());
            return fields.ToArray();
        }

        public void Dispose()
        {
            if (reader != null)
            {
                reader.Dispose();
                reader = null;
            }
        }
    }
}
