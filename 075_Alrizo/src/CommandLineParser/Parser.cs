/*
 * Turns a command-line argument array into either a loose map of names to values or an options
 * object whose public properties carry OptionAttribute. Both entry points run ParseArguments,
 * which sorts each token into one of four kinds: an option entry, a value for the last positional
 * option, a loose word, or an @file whose contents LexFileArguments splits into tokens that are
 * then parsed recursively. Parse then shows help or version when asked, gives loose words to the
 * default option, and matches option names to properties. It converts values through
 * SetPropertyValue and Convert, and falls back to printing help when a required option is missing
 * or anything throws. Help text is built by reflection and aligned into columns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

namespace CommandLineParser
{
    static class Parser
    {
        /// <summary>
        /// Characters that end an option name in named mode; the rest of the token after the first
        /// of them is the value, so "-dir:out" and "-level+3" both split right after the name.
        /// </summary>
        static char[] _subpartTokens = new char[] { ':', '+', '-' };
        /// <summary>
        /// Compared to parsed option names. Named mode lowercases names, so "--VERSION" matches
        /// there; positional mode keeps the case, so only the exact lowercase spelling matches.
        /// </summary>
        static string Version => "Version".ToLower();
        static string Help => "Help".ToLower();

        /// <summary>
        /// Reads the process arguments, dropping the first entry, which is the executable path.
        /// </summary>
        public static ArgMap ParseArg<TOptions>(ArgInputMethod inputMethod = ArgInputMethod.Positional)
        {
            return ParseArg(Environment.GetCommandLineArgs().Skip(1).ToArray(), inputMethod);
        }
        public static ArgMap ParseArg(string[] args, ArgInputMethod inputMethod = ArgInputMethod.Named)
        {
            ArgMap result = null;
            try
            {
                var options = new SortedDictionary<string, CommandObject>();
                var notOptions = new List<string>();
                ParseArguments(args, inputMethod == ArgInputMethod.Positional, null, options, notOptions);
                var arr = options.Values.ToArray();
                // An option that collected several values holds a List<string>, which is copied to
                // an array. Otherwise the single string is stored, or null for a positional option
                // that got no value.
                result = new ArgMap(notOptions.ToArray(), options.ToDictionary(x => x.Key, x => x.Value.Arg is List<string> ? (x.Value.Arg as List<string>).ToArray() : (x.Value.Arg as string) as object));
            }
            catch (Exception)
            {
                return null;
            }

            return result;
        }


        public static TOptions Parse<TOptions>(ArgInputMethod inputMethod = ArgInputMethod.Positional) where TOptions : class
        {
            return Parse<TOptions>(Environment.GetCommandLineArgs().Skip(1).ToArray(), inputMethod);
        }

        static Type string_type = typeof(string);
        static Type enum_type = typeof(Enum);
        /// <summary>
        /// Creates TOptions with its parameterless constructor before parsing, so defaults set
        /// there survive for options that are not given. Returns null whenever help or version was
        /// shown, a required option is missing, or anything threw.
        /// </summary>
        public static TOptions Parse<TOptions>(string[] args, ArgInputMethod inputMethod = ArgInputMethod.Positional , bool allowEmpty = false) where TOptions : class
        {
            var type = typeof(TOptions);
            var result = Activator.CreateInstance(type);
            try
            {
                var options = new SortedDictionary<string, CommandObject>();
                var notOptions = new List<string>();
                ParseArguments(args, inputMethod == ArgInputMethod.Positional, null, options, notOptions);

                var arr = options.Values.ToArray();
                // Help wins over version: "-h -v" prints only help. With no options at all, help
                // and no loose words, help is shown unless allowEmpty is set.
                if (arr.Length == 0 && notOptions.Count == 0 && !allowEmpty || arr.Any(x => x.Command == Help || x.Command == "h"))
                {
                    ShowHelp(type, inputMethod);
                    return default(TOptions);
                }

                if (arr.Any(x => x.Command == Version || x.Command == "v"))
                {
                    ShowVersion();
                    return default(TOptions);
                }

                if (arr.Length == 0 && notOptions.Count == 0 && allowEmpty)
                    return (TOptions)result;

                var properties = type.GetProperties(BindingFlags.Public | BindingFlags.Instance);
                var arrS = properties.Where(x => x.GetCustomAttributes().Any(y => y is OptionAttribute)).ToArray();
                var sets = arrS.Where(x => x.GetCustomAttributes().Any(y => y is OptionAttribute t && t.IsFlag == false)).ToArray();
                var flags = arrS.Where(x => x.GetCustomAttributes().Any(y => y is OptionAttribute t && t.IsFlag == true)).ToArray();

                Dictionary<string, bool> requiredCheck = new Dictionary<string, bool>();

                // Loose words go to the property marked IsDefault: one word is passed as a string,
                // several as the whole list. Every other attributed property, including the
                // default one when there are no loose words, is recorded with its required flag,
                // keyed by short name plus long name.
                foreach (var pp in arrS)
                {
                    var x = pp.GetCustomAttribute<OptionAttribute>();
                    if (x.IsDefault == true && notOptions.Count > 0)
                        SetPropertyValue<TOptions>(result, pp, notOptions.Count == 1 ? notOptions[0] : notOptions);
                    else
                        requiredCheck.Add(x.ShortName + x.LongName, x.IsRequired);
                }

                // Each parsed option is matched by long or short name, first against value options
                // and then against flags. Both loops stop at the first match, options naming no
                // property are ignored, and a match clears the required mark.
                foreach (var command in arr)
                {
                    foreach (var pp in sets)
                    {
                        var x = pp.GetCustomAttribute<OptionAttribute>();
                        if (x.LongName == command.Command || x.ShortName == command.Command)
                        {
                            SetPropertyValue<TOptions>(result, pp, command.Arg);
                            requiredCheck[(x.ShortName + x.LongName)] = false;
                            break;
                        }
                    }

                    foreach (var pp in flags)
                    {
                        var x = pp.GetCustomAttribute<OptionAttribute>();
                        if (x.LongName == command.Command || x.ShortName == command.Command)
                        {
                            // A flag is set to true whatever value came with it, so
                            // "-verbose:false" in named mode still turns it on.
                            pp.SetValue(result, true);
                            requiredCheck[x.ShortName + x.LongName] = false;
                            break;
                        }
                    }
                }

                // Any entry still true is a required option that was neither matched by name nor
                // filled from loose words.
                if (requiredCheck.Any(req => req.Value))
                {
                    Console.WriteLine("Missing requied argument.");
                    Console.WriteLine();
                    ShowHelp(type, inputMethod);
                    return default(TOptions);
                }
            }
            catch (Exception e)
            {
                // Conversion failures, reflection errors and unreadable @files all end here: the
                // exception is printed, then help, and null is returned.
                Console.WriteLine(e);
                Console.WriteLine();
                ShowHelp(type, inputMethod);
                return default(TOptions);
            }

            return (TOptions)result;
        }



        /// <summary>
        /// Walks the tokens in order. In positional mode an option token starts a new entry that
        /// becomes `last`, and every following plain token is added to it until the next option:
        /// "-in a b -out c" gives in=[a,b] and out=c. In named mode the value is inside the token
        /// and `last` stays null, so plain tokens become loose words.
        /// </summary>
        static void ParseArguments(string[] args, bool positioned, CommandObject last, SortedDictionary<string, CommandObject> options, List<string> notOptions)
        {
            foreach (var arg in args)
            {
                if (string.IsNullOrEmpty(arg))
                    continue;

                switch (arg[0])
                {
                    // A leading slash marks an option only on Windows. Elsewhere the break falls
                    // through to the plain-value handling below, so an absolute path such as
                    // /tmp/x is kept as a value.
                    case '/':
                        if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                        {
                            goto case '-';
                        }

                        break;
                    case '-':



                        if (positioned)
                        {
                            // Only the leading one or two dashes are removed and the name keeps
                            // its case. A repeated option replaces the earlier entry and its
                            // values.
                            last = new CommandObject() { Command = arg.StartsWith("--") ? arg.Substring(2) : arg.Substring(1) };
                            options[last.Command] = last;
                        }
                        else
                        {
                            ParseArgument(arg, options);
                        }

                        continue;
                    case '@':
                        {
                            // The file's tokens are parsed with the current `last`. Because `last`
                            // is passed by value, an option opened inside the file does not
                            // collect words that follow the @ token; those still go to the option
                            // before it.
                            var arS = LexFileArguments(arg.Substring(1));
                            if (arS != null)
                                ParseArguments(arS, positioned, last, options, notOptions);
                        }

                        continue;
                }

                if (last != null)
                {
                    last.SetArg(arg);
                }
                else
                {
                    notOptions.Add(arg);
                }
            }
        }

        /// <summary>
        /// One parsed option. Arg starts null, holds a string after one value, and holds a
        /// List&lt;string&gt; once a second value arrives.
        /// </summary>
        class CommandObject
        {
            public string Command;
            public object Arg;

            /// <summary>
            /// Repeated values are dropped: "a", "b", "a" gives [a, b]. A second value equal to the
            /// first still turns Arg into a one-item list [a].
            /// </summary>
            public void SetArg(string value)
            {
                if (Arg == null)
                {
                    Arg = value;
                }
                else
                {
                    var v = Arg as List<string> ?? new List<string>() { Arg as string };
                    Arg = v;
                    if (!v.Contains(value))
                        v.Add(value);
                }
            }
        }

        /// <summary>
        /// Splits one named-mode token at the first ':', '+' or '-' after the leading dashes.
        /// "-dir:out" gives name "dir" and value "out". "-m" has no separator and gets an empty
        /// string, so even a bare flag has a non-null Arg. Names are lowercased; values are not.
        /// </summary>
        static void ParseArgument(string arg, IDictionary<string, CommandObject> options)
        {
            var nameStartAt = arg.StartsWith("--") ? 2 : 1;
            var optionEndAt = arg.IndexOfAny(_subpartTokens, nameStartAt);

            var name = arg.Substring(nameStartAt, optionEndAt == -1 ? arg.Length - nameStartAt : optionEndAt - nameStartAt).ToLower();
            var value = optionEndAt == -1
                ? string.Empty
                : arg.Substring(optionEndAt + 1);

            if (!options.TryGetValue(name, out CommandObject command))
            {
                options[name] = new CommandObject() { Command = name, Arg = value };
            }
            else
            {
                command.SetArg(value);
            }
        }

        /// <summary>
        /// Reads the whole file while allowing other writers, then splits it. Whitespace separates
        /// arguments outside double quotes, and a # at the start of an argument skips to the end of
        /// the line. Backslashes are literal except before a quote: 2n backslashes give n and
        /// toggle quoting, 2n+1 give n plus a literal quote. For example, the text a\\"b c" becomes
        /// the single argument a\b c.
        /// </summary>
        static string[] LexFileArguments(string fileName)
        {
            string buffer = null;

            try
            {

                using (var rdr = new FileStream(fileName, FileMode.Open,
                     FileAccess.Read, FileShare.ReadWrite))
                {
                    buffer = new StreamReader(rdr).ReadToEnd();
                }
            }
            catch (Exception ex)
            {
                // Wraps any open or read failure in one exception that Parse and ParseArg catch.
                throw new Exception(string.Format(
                     "Can't open command line argument file '{0}' :", fileName), ex);
            }

            List<string> arguments = new List<string>();
            StringBuilder arg = new StringBuilder();

            bool inQuotes = false;
            int index = 0;

            try
            {
                // The loop has no exit of its own: reading past the end of the buffer throws
                // IndexOutOfRangeException, which the catch below treats as end of input.
                while (true)
                {
                    // skip whitespace
                    while (char.IsWhiteSpace(buffer[index])) index++;

                    // # - comment to end of line
                    if (buffer[index] == '#')
                    {
                        index++;
                        while (buffer[index] != '\n') index++;
                        continue;
                    }

                    // do one argument
                    do
                    {
                        if (buffer[index] == '\\')
                        {
                            int cSlashes = 1;
                            index++;
                            while (index < buffer.Length && buffer[index] == '\\')
                            {
                                cSlashes++;
                                index++;
                            }

                            if (index == buffer.Length || buffer[index] != '"')
                                arg.Append('\\', cSlashes);
                            else
                            {
                                arg.Append('\\', cSlashes >> 1);
                                if ((cSlashes & 1) != 0)
                                    arg.Append('"');
                                else
                                    inQuotes = !inQuotes;
                                index++;
                            }
                        }
                        else if (buffer[index] == '"')
                        {
                            inQuotes = !inQuotes;
                            index++;
                        }
                        else
                        {
                            arg.Append(buffer[index]);
                            index++;
                        }
                    } while (!char.IsWhiteSpace(buffer[index]) || inQuotes);
                    arguments.Add(arg.ToString());
                    arg.Length = 0;
                }
            }
            catch (IndexOutOfRangeException)
            {
                // thrown by buffer[index] when index == buffer.Length
                if (inQuotes)
                {
                    throw new ApplicationException(
                        "Unbalanced '\"' in command line argument file '" + fileName + "'");
                }
                else if (arg.Length > 0)
                {
                    // A last argument with no trailing whitespace is still in the builder when the
                    // end is reached, so it is added here. A bare "" at the very end leaves the
                    // builder empty and adds nothing.
                    arguments.Add(arg.ToString());
                }
            }

            return arguments.ToArray();
        }

        /// <summary>
        /// Prints the product version from the entry assembly's file version resource.
        /// </summary>
        static void ShowVersion()
        {
            var i = FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly().Location);
            Console.WriteLine("Version{0}", i.ProductVersion);
        }

        public static void ShowHelp<TOptions>(ArgInputMethod inputMethod = ArgInputMethod.Positional) => ShowHelp(typeof(TOptions), inputMethod);

        /// <summary>
        /// Prints the entry assembly's full name and a heading, then the aligned option lines from
        /// MakeHelp.
        /// </summary>
        public static void ShowHelp(Type type, ArgInputMethod inputMethod = ArgInputMethod.Positional)
        {
            Console.WriteLine(Assembly.GetEntryAssembly().FullName + ":");
            Console.WriteLine("");
            Console.WriteLine("Available Arguments.");
            foreach (var l in MakeHelp(type, inputMethod))
            {
                Console.WriteLine(l);
            }
        }

        /// <summary>
        /// Builds one line per option. The default option comes first as &lt;arg&gt;, then the
        /// fixed version line, then value options with an argument hint, then flags. Each line puts
        /// a tab before its description so Beatify can line the descriptions up in one column.
        /// </summary>
        static IEnumerable<string> MakeHelp(Type type, ArgInputMethod inputMethod)
        {
            var lines = new List<string>();
            // Named mode shows a value attached with a colon, as in -name:<arg>; positional mode
            // shows it as a separate word.
            var argHint = inputMethod == ArgInputMethod.Positional ? "<arg>" : ":<arg>";
            var properties = type.GetProperties(BindingFlags.Public | BindingFlags.Instance);
            var sprBase = properties.Where(x => x.GetCustomAttributes().Any(y => y is OptionAttribute t && !t.IsFlag));
            var flags = properties.Where(x => x.GetCustomAttributes().Any(y => y is OptionAttribute t && t.IsFlag));
            var def = sprBase.Where(x => x.GetCustomAttributes().Any(y => (y as OptionAttribute) is OptionAttribute t && t.IsDefault)).FirstOrDefault();

            if (def != default(PropertyInfo))
            {
                var attr = def.GetCustomAttribute<OptionAttribute>();
                lines.Add("<arg>" + " \t" + attr.Description + (attr.IsRequired ? " (required)" : ""));
            }

            lines.Add("-" + "v" + "," + "--" + "version" + " \t" + "Show version");

            foreach (var pp in sprBase)
            {
                if (pp == def) continue;
                var attr = pp.GetCustomAttribute<OptionAttribute>();
                var line = string.Empty;
                if (!string.IsNullOrEmpty(attr.ShortName) && !string.IsNullOrEmpty(attr.LongName))
                    line = $"-{attr.ShortName},--{attr.LongName} {argHint}\t{attr.Description}";
                else if (!string.IsNullOrEmpty(attr.ShortName))
                    line = $"-{attr.ShortName} {argHint}\t{attr.Description}";
                else if (!string.IsNullOrEmpty(attr.LongName))
                    line = $"--{attr.LongName} {argHint}\t{attr.Description}";
                if (attr.IsRequired)
                    line += " (required)";
                lines.Add(line);
            }

            foreach (var pp in flags)
            {
                var attr = pp.GetCustomAttribute<OptionAttribute>();
                var line = string.Empty;
                if (!string.IsNullOrEmpty(attr.ShortName) && !string.IsNullOrEmpty(attr.LongName))
                    line = $"-{attr.ShortName},--{attr.LongName}" + "\t" + attr.Description;
                else if (!string.IsNullOrEmpty(attr.ShortName))
                    line = "-" + attr.ShortName + "\t" + attr.Description;
                else if (!string.IsNullOrEmpty(attr.LongName))
                    line = "--" + attr.LongName + "\t" + attr.Description;

                if (attr.IsRequired)
                    line += " (required)";
                lines.Add(line);
            }


            Beatify(lines);
            return lines;
        }

        /// <summary>
        /// Pads tab-separated lines into aligned columns, in place. Each column is widened to its
        /// longest entry plus one space, so "-v,--version \tShow version" and "-o
        /// &lt;arg&gt;\tOutput" get descriptions that start at the same position. Lines with no tab
        /// are left as they are, and the last column is padded too, leaving trailing spaces.
        /// </summary>
        static void Beatify(List<string> lines)
        {
            int maximum = 0;
            for (int i = 0; i < lines.Count; i++)
            {
                var cnt = lines[i].Count(c => c == '\t');
                if (cnt > maximum) maximum = cnt;
            }

            // One width slot per column; the number of columns is the highest tab count plus one.
            int[] max_length = new int[maximum + 1];
            for (int i = 0; i < lines.Count; i++)
            {
                string[] token = lines[i].Split('\t');
                if (token.Length == 1) continue;
                for (int index = 0; index < token.Length; ++index)
                {
                    var c = token[index].Length;
                    if (c > max_length[index]) max_length[index] = c;
                }
            }

            var builder = new StringBuilder();
            for (int i = 0; i < lines.Count; i++)
            {
                string[] token = lines[i].Split('\t');
                if (token.Length == 1) continue;
                builder.Clear();
                for (int index = 0; index < token.Length; ++index)
                {
                    var c = token[index].Length;
                    var t = max_length[index] - c + 1;
                    builder.Append(token[index] + new string(' ', t));
                }

                lines[i] = builder.ToString();
            }
        }

        /// <summary>
        /// Assigns a parsed value to a property. A collected list fills an array property element
        /// by element, or gives only its first item to a scalar property. A single string is not an
        /// IEnumerable&lt;string&gt;, so it takes the second branch. A null value, as from a
        /// positional option with no following word, sets a bool property to true.
        /// </summary>
        internal static void SetPropertyValue<TOptions>(object result, PropertyInfo prop, object value) where TOptions : class
        {
            var sq = value as IEnumerable<string>;
            if (sq != null)
            {
                if (!prop.PropertyType.IsArray)
                    prop.SetValue(result, Convert(sq.First(), prop.PropertyType));
                else
                {
                    prop.SetValue(result, sq.Select(x => Convert(x, prop.PropertyType.GetElementType())).ToArray());
                }
            }
            else
            {
                if (value == null && prop.PropertyType == typeof(bool))
                    prop.SetValue(result, true);
                else
                    prop.SetValue(result, Convert(value, prop.PropertyType));
            }
        }
        /// <summary>
        /// Tries, in order: returning a value already of the target type, and returning null for a
        /// string target. For primitive targets it gives zero when the value is null, or uses
        /// Convert.ChangeType. Then it tries the type's TypeConverter, and finally a
        /// case-insensitive Enum.Parse or a public static Parse(string) found by reflection. If
        /// none applies the result is null. For example, "42" to int goes through ChangeType, while
        /// a name to an enum type is handled by the enum's TypeConverter.
        /// </summary>
        private static object Convert(object value, Type returnType)
        {
            object result = null;

            if (value != null && value.GetType() == returnType) return value;

            if (value == null && returnType == string_type) return null;

            if (returnType.IsPrimitive)
            {
                if (value == null) return Activator.CreateInstance(returnType);

                if (value is IConvertible)
                    return System.Convert.ChangeType(value, returnType);
            }

            var converter = TypeDescriptor.GetConverter(returnType);
            var valueType = value.GetType();
            if (converter != null && converter.CanConvertFrom(valueType))
            {
                result = converter.ConvertFrom(value);
            }
            else
            {
                if (valueType == string_type)
                {
                    if (returnType == enum_type)
                    {
                        result = Enum.Parse(returnType, (string)value, true);
                    }
                    else
                    {
                        MethodInfo m = returnType.GetMethod("Parse", new Type[] { string_type });
                        if (m != null)
                            result = m.Invoke(null, new object[] { value });
                    }
                }
            }
            return result;
        }
    }
}
