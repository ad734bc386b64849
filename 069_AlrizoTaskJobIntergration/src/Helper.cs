/*
 * Translates task definitions between the task framework and the job scheduler, and supplies the
 * working directory that paths are resolved against. ConvertToJobTypeInfo turns each extended
 * property of a TargetDefinition into an ArgumentInfo. It uses the definition's type map of text
 * type names to pick an ArgumentType and, for file, dir and enum names, a range.
 * ConvertToTargetDefinition goes the other way: it parses each argument's text value into a typed
 * value and rebuilds the type map. Because of this, a file, dir or enum argument keeps its kind
 * and range through a round trip. Type names are matched without regard to case.
 */
using Alrizo.Common;
using Alrizo.JobScheduler;
using Alrizo.Task.Framework;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Alrizo.Task.JobIntergration
{
    /// <summary>
    /// Helper
    /// </summary>
    internal static class Helper
    {
        /// <summary>
        /// 取得模型的引數資訊
        /// </summary>
        public const string GET_MODEL = "get-model";

        /// <summary>
        /// 取得情境的引數資訊
        /// </summary>
        public const string GET_SCENARIO = "get-scenario";

        /// <summary>
        /// 隔離區域
        /// </summary>
        public const string Key_Isolation = "#isolation";

        /// <summary>
        /// 模型
        /// </summary>
        public const string Key_Model = "#model";

        /// <summary>
        /// 情境
        /// </summary>
        public const string Key_Scenario = "#scenario";

        /// <summary>
        /// 工作目錄
        /// </summary>
        public const string Cfg_WorkingDirectory = "workingDirectory";

        /// <summary>
        /// Passed as the first constructor argument of every ArgumentInfo that
        /// ConvertToArgumentInfo builds.
        /// </summary>
        private const string Key_ExtendedProperties = "z - extendedProperties";

        /// <summary>
        /// Type-name prefixes recognised by ConvertToArgumentInfo and written back by
        /// ConvertToExtendedProperty; each may be followed by ":range".
        /// </summary>
        private const string Key_FileArgumentType = "file";

        private const string Key_DirArgumentType = "dir";

        private const string Key_EnumARgumentType = "enum";

        /// <summary>
        /// 取得工作目錄
        /// </summary>
        /// <returns></returns>
        public static string GetWorkingDirectory()
        {
            // The setting counts as absent when it is missing or empty, and then the application's
            // base directory is used instead.
            var dir = ConfigManager.GetAppSettings(Cfg_WorkingDirectory, "");
            if (string.IsNullOrEmpty(dir))
                return AppDomain.CurrentDomain.BaseDirectory;

            return dir;
        }

        public static Alrizo.JobScheduler.JobTypeInfo ConvertToJobTypeInfo(this Alrizo.Task.Framework.TargetDefinition td)
        {
            // Arguments are added in the order the extended properties enumerate. The type map is
            // fetched again for every property.
            var info = new Alrizo.JobScheduler.JobTypeInfo(td.Guid.ToString(), td.Title, td.Category, td.Type, td.Description);
            foreach (var kp in td.ExtendedProperties)
            {
                var pt = ConvertToArgumentInfo(kp, td.GetTypeMap());
                info.Arguments.Add(pt);
            }

            return info;
        }

        private static Alrizo.JobScheduler.ArgumentInfo ConvertToArgumentInfo(this KeyValuePair<string, object> prop, System.Collections.Generic.IDictionary<string, string> typeMap)
        {
            // Strips the type key and returns what follows the colon. Examples: "file:*.txt" gives
            // "*.txt", and "file" alone gives an empty string. "filex" starts with the key but has
            // no colon, so it throws ArgumentOutOfRangeException, which leaves the whole
            // conversion.
            string ParseRange(string fullText, string trimText)
            {
                if (!fullText.StartsWith(trimText, StringComparison.InvariantCultureIgnoreCase))
                    return fullText;

                var typename = fullText.Substring(trimText.Length);
                if (string.IsNullOrEmpty(typename))
                    return string.Empty;

                if (typename.StartsWith(":"))
                    return typename.Substring(1);

                throw new ArgumentOutOfRangeException("invalid type name: " + fullText);
            }

            // A property with no type map, no entry, or an unrecognised type name stays Text with
            // an empty range.
            var type = ArgumentType.Text;
            var range = string.Empty;
            if (typeMap != null && typeMap.TryGetValue(prop.Key, out var typeName))
            {
                // "date" and "datetime" both map to DateTime. As a result, an argument that
                // ConvertToExtendedProperty writes as "date" comes back as DateTime, not Date.
                switch (typeName.ToLower())
                {
                    case "int":
                    case "long":
                        type = ArgumentType.IntegerNumber;
                        break;
                    case "float":
                    case "single":
                        type = ArgumentType.RealNumber;
                        break;
                    case "double":
                        type = ArgumentType.DoubleNumber;
                        break;
                    case "date":
                    case "datetime":
                        type = ArgumentType.DateTime;
                        break;
                    case "time":
                        type = ArgumentType.Time;
                        break;
                    case "bool":
                    case "boolean":
                        type = ArgumentType.TrueFalse;
                        break;
                    case "password":
                        type = ArgumentType.Password;
                        break;
                    default:
                        // Matched by prefix, so "file", "file:*.txt" and even "directory" fall
                        // into these branches. "directory" then reaches ParseRange with "ectory"
                        // left over and throws.
                        if (typeName.ToLower().StartsWith(Key_FileArgumentType))
                        {
                            type = ArgumentType.FileName;
                            range = ParseRange(typeName, Key_FileArgumentType);
                        }
                        else if (typeName.ToLower().StartsWith(Key_DirArgumentType))
                        {
                            type = ArgumentType.DirectoryName;
                            // Removes every occurrence of the literal text "workingDirectory",
                            // ignoring case, and then any leading backslashes. For example,
                            // "dir:workingDirectory\Data" yields the range "Data".
                            range = System.Text.RegularExpressions.Regex.Replace(ParseRange(typeName, Key_DirArgumentType), System.Text.RegularExpressions.Regex.Escape(Cfg_WorkingDirectory), string.Empty, System.Text.RegularExpressions.RegexOptions.IgnoreCase).TrimStart('\\');
                        }
                        else if (typeName.ToLower().StartsWith(Key_EnumARgumentType))
                        {
                            type = ArgumentType.EnumString;
                            // "[]" is an empty array of names. It stays in place when no enum spec
                            // is given, when the spec has no comma, or when the lookup below
                            // fails.
                            range = "[]";
                            var rtype = ParseRange(typeName, Key_EnumARgumentType);
                            if (!string.IsNullOrEmpty(rtype))
                            {
                                // The spec reads "Full.Type.Name,AssemblyName". Only the assembly
                                // part is trimmed; the type part is compared to each type's
                                // FullName in lower case.
                                var splits = rtype.Split(',');
                                if (splits.Length > 1)
                                {
                                    try
                                    {
                                        // An assembly already loaded under that simple name is
                                        // preferred. Otherwise "<name>.dll" is loaded from the
                                        // entry assembly's directory.
                                        var assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(x => x.GetName().Name == splits[1].Trim());
                                        var path = System.IO.Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
                                        if (assembly == null)
                                        {
                                            assembly = Assembly.LoadFrom(System.IO.Path.Combine(path, splits[1].Trim() + ".dll"));
                                        }

                                        var t = assembly.GetTypes().Where(t => t.FullName.ToLower() == splits[0].ToLower()).FirstOrDefault();
                                        // The enum's names become a quoted, comma-separated list;
                                        // for names Red and Green the range is ["Red","Green"]. A
                                        // missing type, a non-enum type or any load failure leaves
                                        // "[]", because the empty catch swallows the exception.
                                        range = (t == null) ? "[]" : "[\"" + string.Join("\",\"", System.Enum.GetNames(t)) + "\"]";
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                        }
                        break;
                }
            }

            // The property key is used both as the argument's name and as the next field. A null
            // value becomes an empty string; anything else goes through ToString.
            return new ArgumentInfo(Key_ExtendedProperties, prop.Key, prop.Key, type, prop.Value != null ? prop.Value.ToString() : string.Empty, range, string.Empty);
        }

        /// <summary>
        /// Guid.Parse throws when the job's Guid text is not a GUID. Assembly and type names are
        /// read from jinfo.Type, so that type must be set.
        /// </summary>
        public static Alrizo.Task.Framework.TargetDefinition ConvertToTargetDefinition(this Alrizo.JobScheduler.JobTypeInfo jinfo)
        {
            var td = new Alrizo.Task.Framework.TargetDefinition
            {
                Guid = Guid.Parse(jinfo.Guid),
                Title = jinfo.Name,
                Category = jinfo.Category,
                Description = jinfo.Description,
                AssemblyName = jinfo.Type.Assembly.GetName().Name,
                TypeName = jinfo.Type.FullName
            };
            // Filled while the arguments are converted and attached to the definition only after
            // the loop.
            var typeMap = new System.Collections.Generic.Dictionary<string, string>();
            foreach (var arg in jinfo.Arguments)
            {
                // The pair is added through the key/value collection interface of
                // ExtendedProperties.
                var ext = ConvertToExtendedProperty(arg, typeMap);
                ((ICollection<KeyValuePair<string, object>>)td.ExtendedProperties).Add(ext);
            }

            td.SetTypeMap(typeMap);
            return td;
        }

        private static KeyValuePair<string, object> ConvertToExtendedProperty(this ArgumentInfo ainfo, IDictionary<string, string> typeMap)
        {
            object value = null;
            var typeName = string.Empty;
            switch (ainfo.Type)
            {
                case ArgumentType.IntegerNumber:
                    // The text is always parsed as a long and narrowed to int when it fits. "42"
                    // gives int 42 with type name "int", while "3000000000" stays a long and
                    // records "long". An empty value gives null and "int". Text that does not
                    // parse throws FormatException.
                    if (!string.IsNullOrEmpty(ainfo.Value)) value = long.Parse(ainfo.Value) is var l && l >= int.MinValue && l <= int.MaxValue ? (object)(int)l : l;
                    typeName = value is long ? "long" : "int";
                    break;
                case ArgumentType.RealNumber:
                    // Parsing uses the current culture, as do the other Parse calls below.
                    if (!string.IsNullOrEmpty(ainfo.Value)) value = float.Parse(ainfo.Value);
                    typeName = "float";
                    break;
                case ArgumentType.DoubleNumber:
                    if (!string.IsNullOrEmpty(ainfo.Value)) value = double.Parse(ainfo.Value);
                    typeName = "double";
                    break;
                case ArgumentType.DateTime:
                    if (!string.IsNullOrEmpty(ainfo.Value)) value = System.DateTime.Parse(ainfo.Value);
                    typeName = "datetime";
                    break;
                case ArgumentType.Date:
                    if (!string.IsNullOrEmpty(ainfo.Value)) value = System.DateTime.Parse(ainfo.Value);
                    typeName = "date";
                    break;
                case ArgumentType.Time:
                    if (!string.IsNullOrEmpty(ainfo.Value)) value = System.TimeSpan.Parse(ainfo.Value);
                    typeName = "time";
                    break;
                case ArgumentType.TrueFalse:
                    if (!string.IsNullOrEmpty(ainfo.Value)) value = bool.Parse(ainfo.Value);
                    typeName = "boolean";
                    break;
                case ArgumentType.FileName:
                case ArgumentType.DirectoryName:
                case ArgumentType.EnumString:
                    {
                        if (!string.IsNullOrEmpty(ainfo.Value)) value = ainfo.Value;
                        // The "file", "dir" or "enum" key, plus ":range" when present, forms the type
                        // name that ConvertToArgumentInfo parses back.
                        typeName = ainfo.Type == ArgumentType.FileName ? Key_FileArgumentType : ainfo.Type == ArgumentType.DirectoryName ? Key_DirArgumentType : Key_EnumARgumentType;
                        // For example, a FileName argument with range "*.txt" records
                        // "file:*.txt".
                        if (!string.IsNullOrEmpty(ainfo.Range)) typeName = typeName + ":" + ainfo.Range;
                    }
                    break;
                default:
                    // Text, Password and any other type keep the raw string and record no type
                    // name. ConvertToArgumentInfo therefore reads them back as Text.
                    if (!string.IsNullOrEmpty(ainfo.Value)) value = ainfo.Value;
                    break;
            }

            // Dictionary.Add throws ArgumentException when two arguments share a name.
            if (!string.IsNullOrEmpty(typeName))
                typeMap.Add(ainfo.Name, typeName);

            // An empty value is stored as null, not as an empty string.
            return new KeyValuePair<string, object>(ainfo.Name, value);
        }
    }
}
