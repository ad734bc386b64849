/*
 * Holds the settings for one task execution run: which factor values are enabled, which inputs and
 * outputs to save, the log switches, the end condition, the thread and parallel counts, and the
 * chosen executor with its free-form options. It moves these settings between three forms. Assign
 * copies or merges from another option object or from a flat key/value dictionary, and
 * ToDictionary produces that same dictionary shape with matching keys. Serialize and Deserialize
 * write and read a versioned compact archive whose field order must stay in step between the two.
 * The collection properties create their backing objects lazily, so they are never null when read
 * through the properties, and ToString gives a readable summary.
 */
using Alrizo.ObjectExpressions;
using Alrizo.Serialization.Compact;
using Alrizo.Task.Execution;
using Alrizo.Task.Framework;
using Alrizo.Task.Model;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.ServiceModel;
using System.Text;

namespace Alrizo.Task.Analyzer
{
    /// <summary>
    /// The two enum types are declared as known types for WCF service serialization of the
    /// enum-typed properties.
    /// </summary>
    [ServiceKnownType(typeof(DataSaveType))]
    [ServiceKnownType(typeof(BaseModelRunType))]

    [Serializable]
    public class ExecutionOption : IExecutionOption, ICompactSerialization
    {
        /// <summary>
        /// Defaults are one thread, one parallel run, the "Batch Executor", and a non-null
        /// EndCondition with empty text. Assign from a dictionary writes a plain-string end
        /// condition into EndCondition.Text, and ToDictionary reads EndCondition.Text, so both rely
        /// on this object existing.
        /// </summary>
        public ExecutionOption()
        {
            ThreadCount = 1;
            ParallelRunCount = 1;
            CustomExecutor = "Batch Executor";
            ParallelSelectionCondition = string.Empty;
            EndCondition = new Expression("EndCondition") { Text = string.Empty };
        }
        public bool HasDesign { get; set; }
        public string DesignName { get; set; }
        public DataSaveType InputSaveType { get; set; }
        /// <summary>
        /// Created on first read, so callers can Add to it without a null check; the backing field
        /// stays null until then. The other list and dictionary properties below follow the same
        /// pattern.
        /// </summary>
        public List<string> InputSaveList
        {
            get
            {
                if (inputSaveList == null)
                {
                    inputSaveList = new List<string>();
                }
                return inputSaveList;
            }
        }
        List<string> inputSaveList;
        public DataSaveType OutputSaveType { get; set; }
        public List<string> OutputSaveList
        {
            get
            {
                if (outputSaveList == null)
                {
                    outputSaveList = new List<string>();
                }
                return outputSaveList;
            }
        }
        List<string> outputSaveList;
  public bool IgnoreKPIEvaluationException { get; set; }
        public bool WriteModelLog { get; set; }
        public bool WriteFactorLog { get; set; }
        public bool WriteKPILog { get; set; }
        public bool WriteRunLog { get; set; }

        public BaseModelRunType BaseModelRunType { get; set; }
        public IExpression EndCondition { get; set; }
        public int ThreadCount { get; set; }

        public int ParallelLoopCount { get; set; }

        public int ParallelRunCount { get; set; }
        public string ParallelSelectionCondition { get; set; }

        [Obsolete]
        public ListSortDirection ParallelSelectionOrder { get; set; }

        [Obsolete]
        public bool UseHostProgram { get; set; }

        public string CustomExecutor { get; set; }

        /// <summary>
        /// Options owned by the selected executor. In the dictionary form their keys carry an "@@"
        /// prefix, which is stripped when they are stored here.
        /// </summary>
        public Dictionary<string, object> CustomExecutionOptions
        {
            get
            {
                if (customExecutionOptions == null)
                {
                    customExecutionOptions = new Dictionary<string, object>();
                }
                return customExecutionOptions;
            }
        }
        Dictionary<string, object> customExecutionOptions;

        /// <summary>
        /// Names of the factor values enabled for the run. Unlike the save lists, a non-empty
        /// incoming list replaces this one in both Assign overloads.
        /// </summary>
        public List<string> EnabledFactorValueList
        {
            get
            {
                if (enabledFactorValueList == null)
                {
                    enabledFactorValueList = new List<string>();
                }
                return enabledFactorValueList;
            }
        }
        List<string> enabledFactorValueList;

        /// <summary>
        /// Catch-all bag. Dictionary keys with a "##" prefix, or with no recognized name, end up
        /// here.
        /// </summary>
        public PropertyDictionary ExtendedProperties
        {
            get
            {
                if (this.extendedProperties == null)
                {
                    this.extendedProperties = new PropertyDictionary();
                }
                return this.extendedProperties;
            }
        }
        PropertyDictionary extendedProperties;
        /// <summary>
        /// Copies another option into this one. Scalars are overwritten, and the save lists are
        /// merged: existing entries are kept and new ones are appended without duplicates. The
        /// enabled factor list is replaced only when the source has entries, and the two
        /// dictionaries are merged key by key with source values winning. A null source leaves this
        /// object unchanged.
        /// </summary>
        public void Assign(IExecutionOption option)
        {
            if (option == null)
            {
                return;
            }

            // An empty source list keeps the current enabled values. For example, current [a, b]
            // with source [] stays [a, b], while source [c] gives [c].
            if (option.EnabledFactorValueList.Any())
            {
                this.EnabledFactorValueList.Clear();
            }
            foreach (var str in option.EnabledFactorValueList)
            {
                if (EnabledFactorValueList.Contains(str) == false)
                {
                    // The Contains call through the property above has already created the backing
                    // field, so writing to the field directly does not meet null.
                    this.enabledFactorValueList.Add(str);
                }
            }
            this.InputSaveType = option.InputSaveType;
            // No Clear here: with current [x] and source [x, y], the result is [x, y].
            foreach (var str in option.InputSaveList)
            {
                if (InputSaveList.Contains(str) == false)
                {
                    InputSaveList.Add(str);
                }
            }
            this.OutputSaveType = option.OutputSaveType;
            foreach (var str in option.OutputSaveList)
            {
                if (OutputSaveList.Contains(str) == false)
                {
                    OutputSaveList.Add(str);
                }
            }
         
            this.WriteModelLog = option.WriteModelLog;
            this.WriteFactorLog = option.WriteFactorLog;
            this.WriteKPILog = option.WriteKPILog;
            this.WriteRunLog = option.WriteRunLog;
            this.BaseModelRunType = option.BaseModelRunType;
            // The condition is cloned rather than shared, so later edits to the source's end
            // condition text do not reach this object. A null source condition gives null here.
            this.EndCondition = (IExpression)((ICloneable)option.EndCondition)?.Clone();
            this.ThreadCount = option.ThreadCount;
            this.ParallelLoopCount = option.ParallelLoopCount;
            this.ParallelRunCount = option.ParallelRunCount;
            this.ParallelSelectionCondition = option.ParallelSelectionCondition;
            this.UseHostProgram = option.UseHostProgram;
            this.CustomExecutor = option.CustomExecutor;
            // Design settings are copied only when the executor just taken from the source is the
            // design executor. For any other executor, HasDesign and DesignName keep their current
            // values.
            if (this.CustomExecutor == "Design Executor")
            {
                this.HasDesign = option.HasDesign;
                this.DesignName = option.DesignName;
            }
          
            // Indexer assignment overwrites keys already present instead of throwing on
            // duplicates.
            foreach (KeyValuePair<string, object> pair in option.CustomExecutionOptions)
            {
                this.CustomExecutionOptions[pair.Key] = pair.Value;
            }
            
            foreach (KeyValuePair<string, object> pair in option.ExtendedProperties)
            {
                this.ExtendedProperties[pair.Key] = pair.Value;
            }
            this.IgnoreKPIEvaluationException = option.IgnoreKPIEvaluationException;
        }

        /// <summary>
        /// Reads settings from the flat dictionary that ToDictionary produces. Every recognized key
        /// is read with pop set to true, so it is removed from the working copy as it is read;
        /// whatever is left at the end is routed into CustomExecutionOptions or ExtendedProperties
        /// by prefix. Values may already be typed or may be strings that get converted. A key that
        /// is missing or fails to convert leaves its property unchanged.
        /// </summary>
        public void Assign(IDictionary<string, object> option)
        {
            // This is a working copy, so popping keys does not change the caller's dictionary.
            Dictionary<string, object> dic = new Dictionary<string, object>(option);

            {
                List<string> lst;
                if (TryGetListValue<string>(dic, "#enabled-factor-value-list", ';', true, out lst))
                {
                    // Same rule as the other Assign overload: the list is replaced only when the
                    // incoming list is non-empty.
                    if (lst != null && lst.Any())
                    {
                        this.EnabledFactorValueList.Clear();
                    }
                    foreach (var str in lst)
                    {
                        if (EnabledFactorValueList.Contains(str) == false)
                        {
                            this.EnabledFactorValueList.Add(str);
                        }
                    }
                }
            }
            {
                DataSaveType type;
                if (TryGetEnumValue<DataSaveType>(dic, "#input-save-type", true, out type))
                {
                    this.InputSaveType = type;
                }
                List<string> lst;
                // Merged into the current list and never cleared; "a;b" adds a and b if they are
                // absent.
                if (TryGetListValue<string>(dic, "#input-save-list", ';', true, out lst))
                {
                    foreach (var str in lst)
                    {
                        if (InputSaveList.Contains(str) == false)
                        {
                            InputSaveList.Add(str);
                        }
                    }
                }
            }
            {
                DataSaveType type;
                if (TryGetEnumValue<DataSaveType>(dic, "#output-save-type", true, out type))
                {
                    this.OutputSaveType = type;
                }
                List<string> lst;
                if (TryGetListValue<string>(dic, "#output-save-list", ';', true, out lst))
                {
                    foreach (var str in lst)
                    {
                        if (OutputSaveList.Contains(str) == false)
                        {
                            OutputSaveList.Add(str);
                        }
                    }
                }
            }
            {
                bool b;
                if (TryGetValue<bool>(dic, "#write-model-log", true, out b))
                {
                    this.WriteModelLog = b;
                }
            }
            {
                bool b;
                if (TryGetValue<bool>(dic, "#write-factor-log", true, out b))
                {
                    this.WriteFactorLog = b;
                }
            }
            {
                bool b;
                if (TryGetValue<bool>(dic, "#write-kpi-log", true, out b))
                {
                    this.WriteKPILog = b;
                }
            }
            {
                bool b;
                if (TryGetValue<bool>(dic, "#write-run-log", true, out b))
                {
                    this.WriteRunLog = b;
                }
            }
            {
                BaseModelRunType type;
                if (TryGetEnumValue<BaseModelRunType>(dic, "#base-model-run-type", true, out type))
                {
                    this.BaseModelRunType = type;
                }
            }
            {
                object obj;
                // TryGetValue<object> succeeds for any non-null value. An IExpression replaces
                // EndCondition. Anything else, such as a string, is written into the existing
                // EndCondition's Text, which also drops its cached parse.
                if (TryGetValue<object>(dic, "#end-condition", true, out obj))
                {
                    var expr = obj as IExpression;
                    if (expr != null)
                    {
                        this.EndCondition = expr;
                    }
                    else
                    {
                        string eStr = obj != null ? obj.ToString() : string.Empty;
                        this.EndCondition.Text = eStr;
                    }
                }
            }

            {
                int count;
                // These keys use underscores while most others use hyphens; they must match
                // ToDictionary character for character.
                if (TryGetValue<int>(dic, "#thread_count", true, out count))
                {
                    this.ThreadCount = count;
                }
            }
         
            {
                int cnt;
                if (TryGetValue<int>(dic, "#parallel_loop_count", true, out cnt))
                {
                    this.ParallelLoopCount = cnt;
                }
            }
            {
                int cnt;
                if (TryGetValue<int>(dic, "#parallel_run_count", true, out cnt))
                {
                    this.ParallelRunCount = cnt;
                }
            }
            {
                string expr;
                if (TryGetValue<string>(dic, "#parallel_selection_condition", true, out expr))
                {
                    this.ParallelSelectionCondition = expr;
                }
            }

            {
                bool b;
                if (TryGetValue<bool>(dic, "#use-host-program", true, out b))
                {
                    this.UseHostProgram = b;
                }
            }
            {
                string str;
                // This must be read before the design keys below, because the check that follows
                // uses the executor value taken from this same dictionary.
                if (TryGetValue<string>(dic, "#custom-executor", true, out str))
                {
                    this.CustomExecutor = str;
                }
            }

            // When the executor is not "Design Executor", "#has-design" and "#design-name" are
            // never popped. They fall through to the loop below and land in ExtendedProperties
            // under their full key names.
            if (this.CustomExecutor == "Design Executor")
            {
                bool b;
                if (TryGetValue<bool>(dic, "#has-design", true, out b))
                {
                    this.HasDesign = b;
                }

                string str;
                if (TryGetValue<string>(dic, "#design-name", true, out str))
                {
                    this.DesignName = str;
                }
            }
            {
                Dictionary<string, object> customOptions;
                // Only a real Dictionary<string, object> is accepted here. Any other value fails
                // the cast and the conversion and is dropped, since the key has already been
                // popped.
                if (TryGetValue<Dictionary<string, object>>(dic, "#custom-executor-options", true, out customOptions))
                {
                    foreach (KeyValuePair<string, object> pair in customOptions)
                    {
                        this.CustomExecutionOptions[pair.Key] = pair.Value;
                    }
                }
            }
          
            // Every key still present is either unrecognized or prefixed, and the routing mirrors
            // ToDictionary. For example, "@@Timeout" goes to CustomExecutionOptions["Timeout"],
            // "##Note" goes to ExtendedProperties["Note"], and "Other" goes to
            // ExtendedProperties["Other"].
            foreach (var pair in dic)
            {
                if (pair.Key.StartsWith("@@"))
                {
                    this.CustomExecutionOptions[pair.Key.Substring(2)] = pair.Value;
                }
                else if (pair.Key.StartsWith("##"))
                {
                    this.ExtendedProperties[pair.Key.Substring(2)] = pair.Value;
                }
                else
                {
                    this.ExtendedProperties[pair.Key] = pair.Value;
                }
            }
            {
                bool b;
                // The key includes a trailing space, matching the key that ToDictionary writes.
                if (TryGetValue<bool>(dic, "#ignore-kpi-evaluation-exception ", true, out b))
                {
                    this.IgnoreKPIEvaluationException = b;
                }
            }
        }

        /// <summary>
        /// Looks up the key and, when pop is true, removes it whether or not a value is found or
        /// converted. A value already of type T is returned as is. A string is converted with the
        /// IExpression type converter when T is IExpression, and with Convert.ChangeType otherwise;
        /// for example, "4" as int gives 4 and "true" as bool gives true. A missing key, a null
        /// value, a non-string of another type, or a failed conversion all return false with
        /// default(T), and conversion exceptions are swallowed.
        /// </summary>
        bool TryGetValue<T>(IDictionary<string, object> dic, string key, bool pop, out T result)
        {
            object value;
            dic.TryGetValue(key, out value);
            if (pop)
            {
                dic.Remove(key);
            }
            if (value is T)
            {
                result = (T)value;
                return true;
            }
            else if (value is string)
            {
                try
                {
                    var str = value.ToString();
                    if (typeof(T) == typeof(IExpression))
                    {
                        var tc = TypeDescriptor.GetConverter(typeof(T));
                        result = (T)tc.ConvertFromString(str);
                        return true;
                    }
                    else
                    {
                        result = (T)Convert.ChangeType(str, typeof(T));
                        return true;
                    }
                }
                catch { }
            }
            result = default(T);
            return false;
        }

        /// <summary>
        /// Same lookup and pop rules as TryGetValue, but strings go through Enum.TryParse, which
        /// accepts a member name such as "CUSTOM" or a numeric string. An unparseable string
        /// returns false with default(T).
        /// </summary>
        bool TryGetEnumValue<T>(IDictionary<string, object> dic, string key, bool pop, out T result) where T : struct
        {
            object value;
            dic.TryGetValue(key, out value);
            if (pop)
            {
                dic.Remove(key);
            }
            if (value is T)
            {
                result = (T)value;
                return true;
            }
            else if (value is string)
            {
                T res;
                if (Enum.TryParse<T>(value.ToString(), out res))
                {
                    result = res;
                    return true;
                }
            }
            result = default(T);
            return false;
        }

        /// <summary>
        /// Accepts either a ready List&lt;T&gt; or a separated string. For example, "a;b" with ';'
        /// gives ["a", "b"]. An empty string gives an empty list.
        /// </summary>
        bool TryGetListValue<T>(IDictionary<string, object> dic, string key, char separator, bool pop, out List<T> result)
        {
            object value;
            dic.TryGetValue(key, out value);
            if (pop)
            {
                dic.Remove(key);
            }
            // A List<T> value is returned as the same instance, not copied.
            if (value is List<T>)
            {
                result = (List<T>)value;
                return true;
            }
            else if (value is string)
            {
                string s = value.ToString();
                // Empty entries are not removed, so "a;;b" gives three items and the middle one is
                // empty.
                string[] a = s.Length == 0 ? new string[0] : s.Split(separator);
                List<T> lst = new List<T>();
                Type type = typeof(T);
                foreach (string str in a)
                {
                    // Conversion errors here are not caught, so an element that cannot become T
                    // throws out of the method instead of returning false.
                    object o = Convert.ChangeType(str, type);
                    lst.Add((T)o);
                }
                result = lst;
                return true;
            }
            result = null;
            return false;
        }

        /// <summary>
        /// Builds the flat dictionary that Assign(IDictionary) reads back. Every named setting gets
        /// a fixed key, lists are joined with ';', custom executor options get "@@"-prefixed keys,
        /// and extended properties get "##"-prefixed keys.
        /// </summary>
        public Dictionary<string, object> ToDictionary()
        {
            Dictionary<string, object> dic = new Dictionary<string, object>();

            void AddValue(string key, object value)
            {
                // Enum values are stored as their int values, so BaseModelRunType and the save
                // types come out as numbers rather than names. Other values are stored unchanged.
                object o = value != null && value.GetType().IsEnum ? (int)value : value;
                dic[key] = o;
            }

            AddValue("#enabled-factor-value-list", string.Join(";", this.EnabledFactorValueList));
            // The design keys are always written, but Assign reads them back only when
            // "#custom-executor" is "Design Executor".
            AddValue("#has-design", this.HasDesign);
            AddValue("#design-name", this.DesignName);
            AddValue("#input-save-type", this.InputSaveType);
            AddValue("#input-save-list", string.Join(";", this.InputSaveList));
            AddValue("#output-save-type", this.OutputSaveType);
            AddValue("#output-save-list", string.Join(";", this.OutputSaveList));
            AddValue("#write-model-log", WriteModelLog);
            AddValue("#write-factor-log", WriteFactorLog);
            AddValue("#write-kpi-log", WriteKPILog);
            AddValue("#write-run-log", WriteRunLog);
            AddValue("#base-model-run-type", this.BaseModelRunType);
            // Only the text is written, so reading it back gives a string that Assign stores into
            // the existing EndCondition's Text.
            AddValue("#end-condition", this.EndCondition.Text);
            AddValue("#thread_count", this.ThreadCount);
         
            AddValue("#parallel_loop_count", this.ParallelLoopCount);
            AddValue("#parallel_run_count", this.ParallelRunCount);
            AddValue("#parallel_selection_condition", ParallelSelectionCondition);
            AddValue("#use-host-program", UseHostProgram);
            AddValue("#custom-executor", this.CustomExecutor);
            if (CustomExecutionOptions != null)
            {
                foreach (KeyValuePair<string, object> pair in this.CustomExecutionOptions)
                {
                    AddValue("@@" + pair.Key, pair.Value);
                }
            }
            foreach (KeyValuePair<string, object> pair in this.ExtendedProperties)
            {
                AddValue("##" + pair.Key, pair.Value);
            }
            AddValue("#ignore-kpi-evaluation-exception ", IgnoreKPIEvaluationException);
            return dic;
        }

        /// <summary>
        /// Builds a multi-line summary with one "Name = value" per line, some parts of which are
        /// conditional. The save lists appear only when their save type is CUSTOM, the parallel
        /// settings only when ParallelLoopCount is above zero, and the executor options only when
        /// CustomExecutor is neither null nor empty. Extended properties and executor options are
        /// printed with their plain keys, without the dictionary-form prefixes.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine(string.Format("{0} = {1}", "EnabledFactorValueList", string.Join(";", this.EnabledFactorValueList)));
            sb.AppendLine(string.Format("{0} = {1}", "BaseModelRunType", this.BaseModelRunType));
            sb.AppendLine(string.Format("{0} = {1}", "EndCondition", this.EndCondition != null ? this.EndCondition.Text : string.Empty));
            sb.AppendLine(string.Format("{0} = {1}", "ThreadCount", ThreadCount));
            sb.AppendLine(string.Format("{0} = {1}", "UseHostProgram", UseHostProgram));
            sb.AppendLine(string.Format("{0} = {1}", "WriteModelLog", this.WriteModelLog));
            sb.AppendLine(string.Format("{0} = {1}", "WriteFactorLog", this.WriteFactorLog));
            sb.AppendLine(string.Format("{0} = {1}", "WriteKPILog", this.WriteKPILog));
            sb.AppendLine(string.Format("{0} = {1}", "WriteRunLog", this.WriteRunLog));

            sb.AppendLine(string.Format("{0} = {1}", "InputSaveType", this.InputSaveType));
            if (InputSaveType == DataSaveType.CUSTOM)
            {
                sb.AppendLine(string.Format("{0} = {1}", "InputSaveList", string.Join(";", this.InputSaveList)));
            }

            sb.AppendLine(string.Format("{0} = {1}", "OutputSaveType", this.OutputSaveType));
            if (OutputSaveType == DataSaveType.CUSTOM)
            {
                sb.AppendLine(string.Format("{0} = {1}", "OutputSaveList", string.Join(";", this.OutputSaveList)));
            }          
            if (this.ParallelLoopCount > 0)
            {
                sb.AppendLine(string.Format("{0} = {1}", "ParallelLoopCount", this.ParallelLoopCount));
                sb.AppendLine(string.Format("{0} = {1}", "ParallelRunCount", this.ParallelRunCount));
                sb.AppendLine(string.Format("{0} = {1}", "ParallelSelectionCondition", this.ParallelSelectionCondition));
            }

            foreach (var pair in this.ExtendedProperties)
            {
                sb.AppendLine(string.Format("{0} = {1}", pair.Key, pair.Value));
            }

            if (!string.IsNullOrEmpty(this.CustomExecutor))
            {
                sb.AppendLine(string.Format("{0} = {1}", "CustomExecutor", this.CustomExecutor));
           
                foreach (var item in this.CustomExecutionOptions)
                {
                    sb.AppendLine(string.Format("{0} = {1}", item.Key, item.Value));
                }
            }

            sb.AppendLine(string.Format("{0} = {1}", "IgnoreKPIEvaluationException", this.IgnoreKPIEvaluationException));
            return sb.ToString();
        }
        /// <summary>
        /// Reads fields in exactly the order Serialize writes them, skipping any field that the
        /// archive's version did not yet contain. Fields missing from older versions keep their
        /// defaults or current values, except the design fields, which are reset explicitly. The
        /// save lists and the enabled factor list are merged into the current lists, skipping empty
        /// and duplicate entries.
        /// </summary>
        public void Deserialize(DeserializationArchive archive)
        {
            int version = archive.ReadVersion();
            if (version >= Versioning.BuildVersion(1, 0, 0, 7))
            {
                HasDesign = archive.ReadBoolean();
                DesignName = archive.ReadString();
            }
            else
            {
                HasDesign = false;
                DesignName = string.Empty;
            }
            InputSaveType = (DataSaveType)archive.ReadInt32();
            string str = archive.ReadString();
            if (string.IsNullOrEmpty(str) == false)
            {
                string[] lst = str.Split(';');
                foreach (var s in lst)
                {
                    if (!string.IsNullOrEmpty(s) && !InputSaveList.Contains(s))
                    {
                        InputSaveList.Add(s);
                    }
                }
            }
            OutputSaveType = (DataSaveType)archive.ReadInt32();
            str = archive.ReadString();

            if (string.IsNullOrEmpty(str) == false)
            {
                string[] lst = str.Split(';');
                foreach (var s in lst)
                {
                    if (!string.IsNullOrEmpty(s) && !OutputSaveList.Contains(s))
                    {
                        OutputSaveList.Add(s);
                    }
                }
            }
            this.BaseModelRunType = (BaseModelRunType)archive.ReadInt32();
            string eStr = archive.ReadString();
            // A fresh Expression replaces the current one, so its parse cache starts empty.
            EndCondition = new Expression("EndCondition") { Text = eStr };

            WriteModelLog = archive.ReadBoolean();
            if (version >= Versioning.BuildVersion(1, 0, 0, 8))
            {
                WriteFactorLog = archive.ReadBoolean();
                WriteKPILog = archive.ReadBoolean();
                WriteRunLog = archive.ReadBoolean();
            }
            ThreadCount = archive.ReadInt32();
            ParallelLoopCount = archive.ReadInt32();
            ParallelRunCount = archive.ReadInt32();
            ParallelSelectionCondition = archive.ReadString();
            if (version < Versioning.BuildVersion(1, 0, 0, 3))
            {
                ParallelSelectionOrder = (ListSortDirection)archive.ReadInt32();
            }

            if (version >= Versioning.BuildVersion(1, 0, 0, 1))
            {
                UseHostProgram = archive.ReadBoolean();
                // If reading the executor or its options throws, both are set to null. The options
                // getter then recreates an empty dictionary on its next access.
                try
                {
                    CustomExecutor = archive.ReadString();
                    customExecutionOptions = (Dictionary<string, object>)archive.ReadDictionary<object>();
                }
                catch (Exception)
                {
                    CustomExecutor = null;
                    customExecutionOptions = null;
                }
            }
            if (version >= Versioning.BuildVersion(1, 0, 0, 2))
            {
                str = archive.ReadString();
                if (string.IsNullOrEmpty(str) == false)
                {
                    string[] lst = str.Split(';');
                    foreach (var s in lst)
                    {
                        if (!string.IsNullOrEmpty(s) && !EnabledFactorValueList.Contains(s))
                        {
                            EnabledFactorValueList.Add(s);
                        }
                    }
                }
            }

            if (version <= Versioning.BuildVersion(1, 0, 0, 3))
            {
                CustomExecutor = "Batch Executor";
            }

            if (version >= Versioning.BuildVersion(1, 0, 0, 5))
            {
                var dic = archive.ReadDictionary<object>();
                if (dic != null)
                {
                    foreach (KeyValuePair<string, object> pair in dic)
                    {
                        this.ExtendedProperties.Add(pair.Key, pair.Value);
                    }
                }
            }

            if (version >= Versioning.BuildVersion(1, 0, 0, 6))
            {
                this.IgnoreKPIEvaluationException = archive.ReadBoolean();
            }
        }

        public void Serialize(SerializationArchive archive)
        {
            archive.WriteVersion(1, 0, 0, 8);

            archive.Write(HasDesign);
            archive.Write(DesignName ?? string.Empty);
            archive.Write((int)InputSaveType);
            // Each list is written as one ';'-joined string. Deserialize splits on ';', so an
            // entry that contains ';' comes back as several entries.
            archive.Write(string.Join(";", InputSaveList) ?? string.Empty);
            archive.Write((int)OutputSaveType);
            archive.Write(string.Join(";", OutputSaveList) ?? string.Empty);
           
            archive.Write((int)BaseModelRunType);
            var a = EndCondition != null ? EndCondition.Text : string.Empty;
            archive.Write(a);
            archive.Write(WriteModelLog);
            archive.Write(WriteFactorLog);
            archive.Write(WriteKPILog);
            archive.Write(WriteRunLog);
            archive.Write(ThreadCount);
            archive.Write(ParallelLoopCount);
            archive.Write(ParallelRunCount);
            archive.Write(ParallelSelectionCondition ?? string.Empty);
            
            archive.Write(UseHostProgram);

            archive.Write(CustomExecutor ?? String.Empty);
            archive.WriteDictionary((IDictionary<string, object>)(CustomExecutionOptions));
            archive.Write(string.Join(";", EnabledFactorValueList) ?? string.Empty);

            archive.WriteDictionary((IDictionary<string, object>)(ExtendedProperties));

            archive.Write(IgnoreKPIEvaluationException);
        }
    }
}
