/*
 * Type-checks parsed analysis expressions against function signatures and the current scenario's
 * named components. Validate walks the expression tree recursively: it resolves each function node
 * to a FunctionDefinition, matches its children against the ParameterType list from
 * GetParameterTypes using GuessType, and records the columns of every table argument so nested
 * expressions can refer to them. GetComponentType lazily builds, from
 * AnalysisExpressionParser.Scenario, one shared map from tuple keys to component types and a
 * second map saying which collection each table key belongs to. GetColumnTypes reads schemas
 * through that second map, and passing reset as true to Validate makes the next GetComponentType
 * call rebuild both maps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Alrizo.Enterprise;
using Alrizo.ObjectExpressions;
using Alrizo.Task.Execution;
using Alrizo.Task.Execution.Design;
using Alrizo.Task.Framework;
using Alrizo.Task.Model;

namespace Alrizo.Task.Analyzer.Expressions
{
    public static partial class Functions
    {
        /// <summary>
        /// Cached map from a tuple of name segments to the type of the scenario component it names;
        /// null until the first GetComponentType call, and set back to null by Validate when reset
        /// is true, which forces a rebuild.
        /// </summary>
        static Dictionary<IComparable, ParameterType> componentTypes;
        /// <summary>
        /// Filled together with componentTypes, for table keys only, recording which scenario
        /// collection holds each table so GetColumnTypes can fetch its schema; it is not cleared on
        /// reset but replaced on the next rebuild.
        /// </summary>
        static Dictionary<IComparable, TableType> tableTypes;
        /// <summary>
        /// Column types visible to the function being validated, keyed by (table prefix letter,
        /// column name); GetComponentType falls back to it after componentTypes, and Validate
        /// replaces it with a new dictionary for every function node.
        /// </summary>
        static Dictionary<IComparable, ParameterType> columnTypes;

        /// <summary>
        /// These four accessors return the registries of the four function families unchanged;
        /// Validate and GetFunctionDefinition use the global one directly and reach the others
        /// through their own classes.
        /// </summary>
        public static Dictionary<string, FunctionDefinition> GetAllGlobalFunctions()
        {
            return GlobalFunctions.GetAllFunctions();
        }
        public static Dictionary<string, FunctionDefinition> GetAllTableFunctions()
        {
            return TableFunctions.GetAllFunctions();
        }
        public static Dictionary<string, FunctionDefinition> GetAllArgumentFunctions()
        {
            return ArgumentFunctions.GetAllFunctions();
        }
        public static Dictionary<string, FunctionDefinition> GetAllScriptFuntions()
        {
            return ScriptFunctions.GetAllFunctions();
        }

        /// <summary>
        /// Guards only the lazy build of componentTypes and tableTypes inside GetComponentType; the
        /// reset in Validate, the writes to columnTypes and the lookups after the build all happen
        /// outside it.
        /// </summary>
        private static object lockObject = new object();

        /// <summary>
        /// Returns true when the node and its descendants type-check and false when a family
        /// validator rejects a node. It throws InvalidExpressionException for unknown functions,
        /// wrong argument counts, mismatched argument types or nodes whose type cannot be guessed.
        /// parentColumnTypes carries the table columns visible from the enclosing function so a
        /// nested condition can resolve them.
        /// </summary>
        internal static bool Validate(ExpressionNode node, bool reset, Dictionary<IComparable, ParameterType> parentColumnTypes = null)
        {
            // Clearing the cache makes the next GetComponentType call rebuild every component type
            // from the current scenario; recursive calls pass false so the cache is not rebuilt
            // while one tree is walked.
            if (reset)
                componentTypes = null;

            // Only function nodes have a signature to check; every other node goes to the final
            // else branch.
            if (node is FunctionNodeBase)
            {
                // A new dictionary per function node, seeded with the inherited columns, so tables
                // registered for this node do not modify the parent's dictionary; entries added
                // below overwrite inherited ones with the same key.
                columnTypes = new Dictionary<IComparable, ParameterType>();
                if (parentColumnTypes != null)
                {
                    foreach (var kvp in parentColumnTypes)
                        columnTypes.Add(kvp.Key, kvp.Value);
                }

                var functionNode = node as FunctionNodeBase;
                FunctionDefinition funcDef = null;
                // Script, argument and table functions are checked by their own family validators
                // and leave funcDef null, so their definition is looked up afterwards by
                // GetFunctionDefinition; any other name must exist among the global functions.
                if (functionNode is ScriptFunctionNode)
                {
                    if (new ScriptFunctions().Validate(functionNode) == false)
                        return false;
                }
                else if (functionNode is ArgumentFunctionNode)
                {
                    if (new ArgumentFunctions().Validate(functionNode) == false)
                        return false;
                }
                else if (functionNode is TableFunctionNode)
                {
                    if (new TableFunctions().Validate(functionNode) == false)
                        return false;
                }
                else if (GetAllGlobalFunctions().TryGetValue(functionNode.Name, out funcDef) == false)
                {
                    throw new InvalidExpressionException("Invalid function '{0}'", functionNode.Name);
                }
                else
                {
                    // The count is enforced only when no parameter is a list type, since a list
                    // parameter such as the single STRINGS of Concat takes any number of
                    // arguments. A node with no argument list counts as zero arguments.
                    var argCount = functionNode.Arguments != null ? functionNode.Arguments.Count : 0;
                    if (GetParameterTypes(funcDef).All(x => x.IsListType() == false) && funcDef.Arguments.Length != argCount)
                    {
                        throw InvalidExpressionException.ArgMismatch(funcDef.Arguments.Length, functionNode.Name);
                    }
                }

                // Only the three family branches arrive here with a null funcDef; the throw below
                // covers a node its validator accepted but whose name has no definition in that
                // family's registry.
                if (funcDef == null)
                    funcDef = GetFunctionDefinition(functionNode);

                if (funcDef == null)
                    throw new InvalidExpressionException("Invalid function '{0}'", functionNode.Name);

                var paramTypes = GetParameterTypes(funcDef);
                if (paramTypes.Length > 0)
                {
                    // i walks the child nodes and j the parameter types; they move independently
                    // because OBJECT parameters take no child and list parameters can take
                    // several. The loop stops when either runs out, so surplus children or
                    // parameters are not checked here.
                    var childNodes = functionNode.GetChildNodes().ToArray();
                    var tableCount = 0;
                    for (int i = 0, j = 0; j < paramTypes.Length && i < childNodes.Length; j++)
                    {
                        var paramType = paramTypes[j];
                        // An OBJECT parameter is skipped without consuming a child, so the next
                        // parameter type is compared with that same child; children in OBJECT
                        // positions are still validated by the recursion below.
                        if (paramType == ParameterType.OBJECT)
                            continue;

                        var childNode = childNodes[i++];
                        // NONE means GuessType could not determine the child's type, which is an
                        // error whatever parameter was expected.
                        var type = GuessType(childNode);
                        if (type == ParameterType.NONE)
                            throw new InvalidExpressionException("Invalid expression '{0}'", childNode.ToString());
                        if (paramType != type)
                        {
                            // Accepted without an exact match: a STRING where a COLUMN or PATH is
                            // expected, and a list child whose element type equals the expected
                            // parameter.
                            if (!(paramType == ParameterType.COLUMN && type == ParameterType.STRING) && !(paramType == ParameterType.OBJECT) && !(paramType == ParameterType.PATH && type == ParameterType.STRING) && !(type.IsListType() && type.GetElementType() == paramType) )
                            {
                                // For a list parameter a fitting child keeps j on the same
                                // parameter, and a child that does not fit is offered to the next
                                // parameter. Example for Join, typed STRING then STRINGS, with
                                // three string children: child 0 matches STRING at j 0; child 1
                                // meets STRINGS, its element type STRING matches, j is stepped
                                // back, and child 2 is taken by STRINGS the same way until the
                                // children run out.
                                if (paramType.IsListType())
                                {
                                    var eleType = paramType.GetElementType();
                                    if (eleType == ParameterType.OBJECT || eleType == type)
                                    {
                                        // The loop's j++ cancels this decrement, so the same list
                                        // parameter is used for the next child.
                                        j--;
                                        continue;
                                    }
                                    else
                                    {
                                        // The loop's j++ then moves on while i stays put, so the
                                        // same child is retried against the next parameter; if
                                        // none remains the loop ends with this child unchecked
                                        // here.
                                        i--;
                                        continue;
                                    }
                                }
                                // A non-list parameter with an incompatible child is a thrown
                                // error rather than a false return.
                                throw InvalidExpressionException.TypeMismatch(childNode.ToString());
                            }
                        }

                        // Each TABLE argument gets a letter by its position among table arguments,
                        // 'a' for the first and 'b' for the second, and its columns become visible
                        // to nested expressions under (letter, column name). For
                        // UpdateTableFromTable the first table's columns land under ('a', name)
                        // and the second's under ('b', name), overwriting any inherited entry with
                        // the same key.
                        if (type == ParameterType.TABLE)
                        {
                            var prefix = ((char)('a' + tableCount)).ToString();
                            foreach (var kvp in GetColumnTypes(childNode))
                            {
                                columnTypes[Tuple.Create(prefix, kvp.Key)] = kvp.Value;
                            }
                            tableCount++;
                        }
                    }
                }

                // Children are then validated recursively with this node's column map, which
                // already includes the table columns just registered.
                var children = node.GetChildNodes();
                if (children != null)
                {
                    foreach (var child in children)
                    {
                        // The first null child ends the walk; children after it are not validated.
                        if (child == null)
                            break;
                        if (Validate(child, false, columnTypes) == false)
                            return false;
                    }
                }
            }
            else if (GuessType(node) == ParameterType.NONE)
                throw new InvalidExpressionException("Invalid expression '{0}'", node.ToString());

            return true;
        }

        /// <summary>
        /// Returns column name to ParameterType for the table a node refers to, or an empty map
        /// when the key is unknown or its category yields no schema. A table function node is
        /// resolved through its first child, so nested table functions reduce to the underlying
        /// table reference.
        /// </summary>
        static Dictionary<string, ParameterType> GetColumnTypes(ExpressionNode tableNode)
        {
            if (tableNode is TableFunctionNode)
                return GetColumnTypes(tableNode.GetChildNodes().First());
            // Drops the first 11 characters of the node text, removes every ')' and splits the
            // rest on '.', giving segments that line up with the tuple keys built in
            // GetComponentType. If the remaining text is PrevRun.Inputs.Orders, the key is the
            // three-item tuple PrevRun, Inputs, Orders and the table name is Orders.
            var parameters = tableNode.ToString().Substring(11).Replace(")", string.Empty).Split('.');
            var paramTuple = ArrayToTuple(parameters);
            var tableName = parameters.Last();
            var dict = new Dictionary<string, ParameterType>();
            // tableTypes is filled only by GetComponentType, so this lookup depends on that cache
            // having been built for the current scenario.
            if (tableTypes.TryGetValue(paramTuple, out var type))
            {
                // The schema always comes from the scenario's current collection for that category
                // by bare table name, whatever prefix the key carried, so PrevRun and BaseRun
                // references see the same columns as the plain reference.
                var scenario = AnalysisExpressionParser.Scenario;
                System.Data.DataTable table = null;
                switch (type)
                {
                    case TableType.Input: table = scenario.BaseModel.Inputs.GetItem(tableName).Schema; break;
                    case TableType.Output: table = scenario.BaseModel.Outputs.GetItem(tableName).Schema; break;
                    case TableType.CustomRunOutput: table = scenario.CustomRunOutputs.GetItem(tableName).Schema; break;
                    case TableType.CustomExecutionOutput: table = scenario.CustomExecutionOutputs.GetItem(tableName).Schema; break;
                    default: break;
                }

                if (table != null)
                {
                    foreach (System.Data.DataColumn column in table.Columns)
                    {
                        // Columns whose CLR type has no specific ParameterType are recorded as
                        // OBJECT rather than skipped.
                        var paramType = GetParameterType(column.DataType);
                        dict[column.ColumnName] = paramType;
                    }
                }
            }
            return dict;
        }

        /// <summary>
        /// Maps a CLR type by its TypeCode: bool becomes CONDITION, char and string become STRING,
        /// every integral and floating type plus decimal becomes NUMBER, DateTime becomes DATETIME,
        /// and anything else, including DBNull, nullable and class types, becomes OBJECT. An enum
        /// reports the TypeCode of its underlying integer, so an enum column maps to NUMBER.
        /// </summary>
        static ParameterType GetParameterType(Type type)
        {
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean: return ParameterType.CONDITION;
                case TypeCode.Char:
                case TypeCode.String: return ParameterType.STRING;
                case TypeCode.DateTime: return ParameterType.DATETIME;
                case TypeCode.SByte:
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    return ParameterType.NUMBER;
                default:
                    return ParameterType.OBJECT;
            }
        }

        /// <summary>
        /// Builds a tuple whose arity equals the segment count so that, by Tuple's structural
        /// equality, it matches keys created with Tuple.Create in GetComponentType. Past seven
        /// segments the rest is converted recursively into the eighth item. Split always returns at
        /// least one element, so GetColumnTypes never passes an empty array here.
        /// </summary>
        static IComparable ArrayToTuple(string[] arr)
        {
            if (arr.Length == 1)
                return Tuple.Create(arr[0]);
            else if (arr.Length == 2)
                return Tuple.Create(arr[0], arr[1]);
            else if (arr.Length == 3)
                return Tuple.Create(arr[0], arr[1], arr[2]);
            else if (arr.Length == 4)
                return Tuple.Create(arr[0], arr[1], arr[2], arr[3]);
            else if (arr.Length == 5)
                return Tuple.Create(arr[0], arr[1], arr[2], arr[3], arr[4]);
            else if (arr.Length == 6)
                return Tuple.Create(arr[0], arr[1], arr[2], arr[3], arr[4], arr[5]);
            else if (arr.Length == 7)
                return Tuple.Create(arr[0], arr[1], arr[2], arr[3], arr[4], arr[5], arr[6]);
            else
                return Tuple.Create(arr[0], arr[1], arr[2], arr[3], arr[4], arr[5], arr[6], ArrayToTuple(arr.Skip(7).ToArray()));
        }

        /// <summary>
        /// Tells which scenario collection a table key belongs to; GetColumnTypes switches on it to
        /// choose where the schema is read.
        /// </summary>
        enum TableType { Input, Output, CustomRunOutput, CustomExecutionOutput }

        /// <summary>
        /// Returns the type of the component named by a tuple key, building both caches from
        /// AnalysisExpressionParser.Scenario on first use after a reset. The fixed component map is
        /// consulted first, then the columns registered by the latest Validate step; a null or
        /// unknown key yields NONE.
        /// </summary>
        internal static ParameterType GetComponentType(IComparable key)
        {
            lock (lockObject)
            {
                // Both maps are rebuilt together only while componentTypes is null, so changes to
                // the scenario are seen only after Validate runs with reset set to true.
                if (componentTypes == null)
                {
                    var scenario = AnalysisExpressionParser.Scenario;
                    componentTypes = new Dictionary<IComparable, ParameterType>();
                    tableTypes = new Dictionary<IComparable, TableType>();

                    // Run metadata keys. Key text is matched exactly and case-sensitively.
                    componentTypes.Add(Tuple.Create("RunIndex"), ParameterType.NUMBER);
                    componentTypes.Add(Tuple.Create("PrevRun", "RunIndex"), ParameterType.NUMBER);
                    componentTypes.Add(Tuple.Create("LoopIndex"), ParameterType.NUMBER);
                    componentTypes.Add(Tuple.Create("PrevRun", "LoopIndex"), ParameterType.NUMBER);
                    // Unlike RunIndex and LoopIndex, the two time keys also exist in a BaseRun
                    // form.
                    componentTypes.Add(Tuple.Create("StartTime"), ParameterType.DATETIME);
                    componentTypes.Add(Tuple.Create("PrevRun", "StartTime"), ParameterType.DATETIME);
                    componentTypes.Add(Tuple.Create("BaseRun", "StartTime"), ParameterType.DATETIME);
                    componentTypes.Add(Tuple.Create("EndTime"), ParameterType.DATETIME);
                    componentTypes.Add(Tuple.Create("PrevRun", "EndTime"), ParameterType.DATETIME);
                    componentTypes.Add(Tuple.Create("BaseRun", "EndTime"), ParameterType.DATETIME);

                    // Each input table is registered in both maps under four keys: plain and with
                    // the Default, PrevRun and BaseRun prefixes. Dictionary.Add throws
                    // ArgumentException if two items produce the same key, so item names must be
                    // distinct within each collection.
                    foreach (var item in scenario.BaseModel.Inputs.GetItemList())
                    {
                        componentTypes.Add(Tuple.Create("Inputs", item), ParameterType.TABLE);
                        componentTypes.Add(Tuple.Create("Default", "Inputs", item), ParameterType.TABLE);
                        componentTypes.Add(Tuple.Create("PrevRun", "Inputs", item), ParameterType.TABLE);
                        componentTypes.Add(Tuple.Create("BaseRun", "Inputs", item), ParameterType.TABLE);
                        tableTypes.Add(Tuple.Create("Inputs", item), TableType.Input);
                        tableTypes.Add(Tuple.Create("Default", "Inputs", item), TableType.Input);
                        tableTypes.Add(Tuple.Create("PrevRun", "Inputs", item), TableType.Input);
                        tableTypes.Add(Tuple.Create("BaseRun", "Inputs", item), TableType.Input);
                    }

                    // Arguments whose TypeEnum has no case below keep NONE and are not registered,
                    // so lookups for them return NONE. Keys use the name after
                    // GetValidIdentifier(false), so two arguments that normalise to the same
                    // identifier would collide on Add.
                    foreach (var item in scenario.BaseModel.Arguments.Values)
                    {
                        var type = ParameterType.NONE;
                        switch (item.TypeEnum)
                        {
                            case ArgumentType.Boolean: type = ParameterType.CONDITION; break;
                            case ArgumentType.Int32:
                            case ArgumentType.Int64:
                            case ArgumentType.Double:
                            case ArgumentType.Decimal:
                                type = ParameterType.NUMBER; break;
                            case ArgumentType.Object: type = ParameterType.OBJECT; break;
                            case ArgumentType.DateTime:
                            case ArgumentType.DateTimeOffset:
                                type = ParameterType.DATETIME; break;
                            case ArgumentType.String: type = ParameterType.STRING; break;
                        }
                        if (type != ParameterType.NONE)
                        {
                            componentTypes.Add(Tuple.Create("InArgs", item.Name.GetValidIdentifier(false)), type);
                            componentTypes.Add(Tuple.Create("Default", "InArgs", item.Name.GetValidIdentifier(false)), type);
                            componentTypes.Add(Tuple.Create("BaseRun", "InArgs", item.Name.GetValidIdentifier(false)), type);
                            componentTypes.Add(Tuple.Create("PrevRun", "InArgs", item.Name.GetValidIdentifier(false)), type);
                        }
                    }

                    // Factors and KPIs are registered as NUMBER under the plain, PrevRun and
                    // BaseRun forms only; unlike inputs, outputs and arguments they have no
                    // Default-prefixed key.
                    foreach (var factor in scenario.Factors.GetItemList())
                    {
                        componentTypes.Add(Tuple.Create("Factors", factor), ParameterType.NUMBER);
                        componentTypes.Add(Tuple.Create("PrevRun", "Factors", factor), ParameterType.NUMBER);
                        componentTypes.Add(Tuple.Create("BaseRun", "Factors", factor), ParameterType.NUMBER);
                    }

                    // Outputs mirror inputs: four keys each, in both maps, all marked as Output
                    // tables.
                    foreach (var item in scenario.BaseModel.Outputs.GetItemList())
                    {
                        componentTypes.Add(Tuple.Create("Outputs", item), ParameterType.TABLE);
                        componentTypes.Add(Tuple.Create("Default", "Outputs", item), ParameterType.TABLE);
                        componentTypes.Add(Tuple.Create("BaseRun", "Outputs", item), ParameterType.TABLE);
                        componentTypes.Add(Tuple.Create("PrevRun", "Outputs", item), ParameterType.TABLE);
                        tableTypes.Add(Tuple.Create("Outputs", item), TableType.Output);
                        tableTypes.Add(Tuple.Create("Default", "Outputs", item), TableType.Output);
                        tableTypes.Add(Tuple.Create("BaseRun", "Outputs", item), TableType.Output);
                        tableTypes.Add(Tuple.Create("PrevRun", "Outputs", item), TableType.Output);
                    }

                    // Custom run and execution outputs get only the plain, BaseRun and PrevRun
                    // forms, so a Default-prefixed reference to them is not a known component.
                    foreach (var item in scenario.CustomRunOutputs.GetItemList())
                    {
                        componentTypes.Add(Tuple.Create("CustomRunOutputs", item), ParameterType.TABLE);
                        componentTypes.Add(Tuple.Create("BaseRun", "CustomRunOutputs", item), ParameterType.TABLE);
                        componentTypes.Add(Tuple.Create("PrevRun", "CustomRunOutputs", item), ParameterType.TABLE);
                        tableTypes.Add(Tuple.Create("CustomRunOutputs", item), TableType.CustomRunOutput);
                        tableTypes.Add(Tuple.Create("BaseRun", "CustomRunOutputs", item), TableType.CustomRunOutput);
                        tableTypes.Add(Tuple.Create("PrevRun", "CustomRunOutputs", item), TableType.CustomRunOutput);
                    }

                    foreach (var item in scenario.CustomExecutionOutputs.GetItemList())
                    {
                        componentTypes.Add(Tuple.Create("CustomExecutionOutputs", item), ParameterType.TABLE);
                        componentTypes.Add(Tuple.Create("BaseRun", "CustomExecutionOutputs", item), ParameterType.TABLE);
                        componentTypes.Add(Tuple.Create("PrevRun", "CustomExecutionOutputs", item), ParameterType.TABLE);
                        tableTypes.Add(Tuple.Create("CustomExecutionOutputs", item), TableType.CustomExecutionOutput);
                        tableTypes.Add(Tuple.Create("BaseRun", "CustomExecutionOutputs", item), TableType.CustomExecutionOutput);
                        tableTypes.Add(Tuple.Create("PrevRun", "CustomExecutionOutputs", item), TableType.CustomExecutionOutput);
                    }

                    foreach (var item in scenario.KPIs.GetItemList())
                    {
                        componentTypes.Add(Tuple.Create("Kpis", item), ParameterType.NUMBER);
                        componentTypes.Add(Tuple.Create("BaseRun", "Kpis", item), ParameterType.NUMBER);
                        componentTypes.Add(Tuple.Create("PrevRun", "Kpis", item), ParameterType.NUMBER);
                    }
                }
            }
            
            // These lookups run outside the lock, once the cache is known to exist.
            if (key == null)
                return ParameterType.NONE;
            if (componentTypes.TryGetValue(key, out var result))
                return result;
            // columnTypes is the map left by the latest Validate step for a function node; a
            // column key such as ('a', name) resolves only if that map contains it.
            if (columnTypes != null && columnTypes.TryGetValue(key, out result))
                return result;
            return ParameterType.NONE;
        }

        /// <summary>
        /// Resolves a node by family with the same dispatch order as Validate; for a global
        /// function an unregistered name leaves the result null.
        /// </summary>
        internal static FunctionDefinition GetFunctionDefinition(FunctionNodeBase node)
        {
            FunctionDefinition funcDef = null;
            if (node is ScriptFunctionNode)
                funcDef = ScriptFunctions.GetFunction(node.Name);
            else if (node is ArgumentFunctionNode)
                funcDef = ArgumentFunctions.GetFunction(node.Name);
            else if (node is TableFunctionNode)
                funcDef = TableFunctions.GetFunction(node.Name);
            else
                Functions.GetAllGlobalFunctions().TryGetValue(node.Name, out funcDef);
            return funcDef;
        }

        /// <summary>
        /// Returns a new array each call giving the expected type of every argument position. The
        /// first matching rule wins: explicit names, then the Table Aggregation category, then
        /// Math, then names that parse as a FunctionKind, then one OBJECT per declared argument,
        /// else an empty array. A list type such as STRINGS or OBJECTS in the result makes Validate
        /// skip the argument count check.
        /// </summary>
        public static ParameterType[] GetParameterTypes(this FunctionDefinition func)
        {
            switch (func.Name)
            {
                // Explicit names are checked before category or FunctionKind, so these signatures
                // override any other mapping for the same name.
                case "UpdateTableFromTable": return new ParameterType[]
                {
                    ParameterType.TABLE,
                    ParameterType.CONDITION,
                    ParameterType.COLUMN,
                    ParameterType.TABLE,
                    ParameterType.CONDITION,
                    ParameterType.COLUMN
                };
                case "UpdateTableFromValue": return new ParameterType[]
                {
                    ParameterType.TABLE,
                    ParameterType.CONDITION,
                    ParameterType.COLUMN,
                    ParameterType.OBJECT
                };
                case "DeleteTable": return new ParameterType[]
                {
                    ParameterType.TABLE,
                    ParameterType.CONDITION
                };
                case "SelectTable": return new ParameterType[]
                {
                    ParameterType.TABLE,
                    ParameterType.CONDITION,
                    ParameterType.STRINGS
                };
                case "UpdataArgument": return new ParameterType[]
                {
                    ParameterType.ARGUMENT,
                    ParameterType.OBJECT
                };
                case "Range": return new ParameterType[]
                {
                    ParameterType.NUMBER,
                    ParameterType.NUMBER,
                    ParameterType.NUMBER
                };
                case "List": return new ParameterType[]
                {
                    ParameterType.OBJECTS
                };
                case "Repeat": return new ParameterType[]
                {
                    ParameterType.OBJECT,
                    ParameterType.NUMBER
                };
                case "ContainsValue": return new ParameterType[]
                {
                    ParameterType.TABLE,
                    ParameterType.CONDITION,
                    ParameterType.COLUMN,
                    ParameterType.OBJECT
                };
                // Validate also accepts a STRING argument for this PATH parameter.
                case "RunScript": return new ParameterType[] { ParameterType.PATH };
                default:
                    break;
            }
            // Every aggregation except LeafNumber expects TABLE, CONDITION and COLUMN; LeafNumber
            // has no COLUMN position.
            if (func.Category == "Table Aggregation")
            {
                if (func.Name == "LeafNumber")
                {
                    return new ParameterType[]
                    {
                        ParameterType.TABLE,
                        ParameterType.CONDITION
                    };
                }
                return new ParameterType[]
                {
                    ParameterType.TABLE,
                    ParameterType.CONDITION,
                    ParameterType.COLUMN
                };
            }

            // Math functions take as many NUMBER arguments as the definition declares, so a
            // definition with two arguments yields NUMBER, NUMBER.
            if (func.Category == "Math")
            {
                var arr = new ParameterType[func.Arguments.Length];
                for (int i = 0; i < arr.Length; i++)
                    arr[i] = ParameterType.NUMBER;
                return arr;
            }

            // Enum.TryParse without the ignoreCase flag is case-sensitive, so only names spelled
            // exactly like a FunctionKind member reach this switch; kinds without a case fall
            // through to the generic fallback.
            if (Enum.TryParse<FunctionKind>(func.Name, out var kind))
            {
                switch (kind)
                {
                    case FunctionKind.IsNullOrEmpty:
                    case FunctionKind.Tolower:
                    case FunctionKind.Length:
                    case FunctionKind.ToUpper:
                    case FunctionKind.Trim:
                    case FunctionKind.CountChar:
                    case FunctionKind.MD5:
                        return new ParameterType[]
                        {
                            ParameterType.STRING
                        };
                    case FunctionKind.IsNumber:
                        return new ParameterType[]
                        {
                            ParameterType.OBJECT
                        };
                    case FunctionKind.FormatNumber:
                    case FunctionKind.ToShortNumber:
                        return new ParameterType[]
                        {
                            ParameterType.NUMBER
                        };
                    case FunctionKind.IsEqual:
                    case FunctionKind.Equal:
                    case FunctionKind.NotEqual:
                        return new ParameterType[]
                        {
                            ParameterType.STRING,
                            ParameterType.STRING
                        };
                    case FunctionKind.Left:
                    case FunctionKind.Substring:
                    case FunctionKind.Right:
                        return new ParameterType[]
                        {
                            ParameterType.STRING,
                            ParameterType.NUMBER,
                            ParameterType.STRING
                        };
                    case FunctionKind.Replace:
                        return new ParameterType[]
                        {
                            ParameterType.STRING,
                            ParameterType.STRING,
                            ParameterType.STRING
                        };
                    case FunctionKind.Pad:
                    case FunctionKind.StrCmp:
                        return new ParameterType[]
                        {
                            ParameterType.STRING,
                            ParameterType.NUMBER,
                            ParameterType.NUMBER
                        };
                    case FunctionKind.IndexOf:
                        return new ParameterType[]
                        {
                            ParameterType.STRING,
                            ParameterType.STRING,
                            ParameterType.NUMBER,
                            ParameterType.NUMBER
                        };
                    case FunctionKind.Concat:
                        return new ParameterType[]
                        {
                            ParameterType.STRINGS
                        };
                    case FunctionKind.Join:
                        return new ParameterType[]
                        {
                            ParameterType.STRING,
                            ParameterType.STRINGS
                        };
                    case FunctionKind.Split:
                        return new ParameterType[]
                        {
                            ParameterType.STRING,
                            ParameterType.STRING,
                            ParameterType.NUMBER
                        };
                    case FunctionKind.IsLeapYear:
                    case FunctionKind.IsWeekend:
                    case FunctionKind.IsWeekday:
                    case FunctionKind.IsMonday:
                    case FunctionKind.IsTuesday:
                    case FunctionKind.IsWednesday:
                    case FunctionKind.IsThursday:
                    case FunctionKind.IsFriday:
                    case FunctionKind.IsSaturday:
                    case FunctionKind.IsSunday:
                    case FunctionKind.IsFirstDayOfMonth:
                    case FunctionKind.IsLastDayOfMonth:
                    case FunctionKind.IsToday:
                    case FunctionKind.GetDate:
                    case FunctionKind.GetYear:
                    case FunctionKind.GetMonth:
                    case FunctionKind.GetWeekOfYear:
                    case FunctionKind.GetDayOfWeek:
                    case FunctionKind.GetDayOfMonth:
                    case FunctionKind.GetDayOfYear:
                    case FunctionKind.GetHour:
                    case FunctionKind.GetMinute:
                    case FunctionKind.GetSecond:
                    case FunctionKind.GetMillisecond:
                        return new ParameterType[]
                        {
                            ParameterType.DATETIME
                        };
                    case FunctionKind.DateAdd:
                    case FunctionKind.MonthAdd:
                    case FunctionKind.YearAdd:
                    case FunctionKind.HourAdd:
                    case FunctionKind.MinuteAdd:
                    case FunctionKind.SecondAdd:
                    case FunctionKind.MillisecondAdd:
                    case FunctionKind.WeekAdd:
                    case FunctionKind.TicksAdd:
                        return new ParameterType[]
                        {
                            ParameterType.DATETIME,
                            ParameterType.NUMBER
                        };
                    case FunctionKind.DateDiff:
                    case FunctionKind.MonthDiff:
                    case FunctionKind.WeekDiff:
                    case FunctionKind.YearDiff:
                    case FunctionKind.HourDiff:
                    case FunctionKind.MinuteDiff:
                    case FunctionKind.SecondDiff:
                    case FunctionKind.MillisecondDiff:
                    case FunctionKind.TicksDiff:
                    case FunctionKind.IsBigger:
                    case FunctionKind.IsBiggerOrEqual:
                    case FunctionKind.IsSmaller:
                    case FunctionKind.IsSmallerOrEqual:
                        return new ParameterType[]
                        {
                            ParameterType.DATETIME,
                            ParameterType.DATETIME
                        };
                    case FunctionKind.BooleanIf:
                        return new ParameterType[]
                        {
                            ParameterType.CONDITION,
                            ParameterType.OBJECT,
                            ParameterType.OBJECT
                        };
                    // OBJECTS lets Sum take any number of arguments; a Sum definition in the Table
                    // Aggregation category would get the earlier table signature instead.
                    case FunctionKind.Sum:
                        return new ParameterType[]
                        {
                            ParameterType.OBJECTS
                        };
                    case FunctionKind.Contains2:
                        return new ParameterType[]
                        {
                            ParameterType.OBJECT,
                            ParameterType.OBJECTS
                        };
                    default:
                        break;
                }
            }
            // Fallback: every declared argument becomes OBJECT, a position Validate skips without
            // type-checking.
            if (func.Arguments.Length != 0)
            {
                var arr = new ParameterType[func.Arguments.Length];
                for (int i = 0; i < arr.Length; i++)
                    arr[i] = ParameterType.OBJECT;
                return arr;
            }
            return new ParameterType[0];
        }

        /// <summary>
        /// Maps a definition to the type its call produces. Category is checked first, so every
        /// function in Local Date and Time or Math returns DATETIME or NUMBER whatever its name;
        /// then the FunctionKind mapping, then explicit names, then OBJECT for any non-void
        /// declared return type and NONE for void or a missing one.
        /// </summary>
        public static ParameterType GetReturnType(this FunctionDefinition func)
        {
            switch (func.Category)
            {
                case "Local Date and Time": return ParameterType.DATETIME;
                case "Math": return ParameterType.NUMBER;
                default:
                    break;
            }

            // Names that parse to a FunctionKind with no case here, such as Sum, continue to the
            // name switch below, which returns NUMBER for Sum.
            if (Enum.TryParse<FunctionKind>(func.Name, out var kind))
            {
                switch (kind)
                {
                    case FunctionKind.IsNumber:
                    case FunctionKind.IsNullOrEmpty:
                    case FunctionKind.IsEqual:
                    case FunctionKind.Equal:
                    case FunctionKind.NotEqual:
                    case FunctionKind.IsLeapYear:
                    case FunctionKind.IsWeekend:
                    case FunctionKind.IsWeekday:
                    case FunctionKind.IsMonday:
                    case FunctionKind.IsTuesday:
                    case FunctionKind.IsWednesday:
                    case FunctionKind.IsThursday:
                    case FunctionKind.IsFriday:
                    case FunctionKind.IsSaturday:
                    case FunctionKind.IsSunday:
                    case FunctionKind.IsFirstDayOfMonth:
                    case FunctionKind.IsLastDayOfMonth:
                    case FunctionKind.IsToday:
                    case FunctionKind.IsExistInTable:
                        return ParameterType.CONDITION;

                    case FunctionKind.Tolower:
                    case FunctionKind.ToUpper:
                    case FunctionKind.Left:
                    case FunctionKind.Right:
                    case FunctionKind.Substring:
                    case FunctionKind.Trim:
                    case FunctionKind.Replace:
                    case FunctionKind.Pad:
                    case FunctionKind.StrCmp:
                    case FunctionKind.Split:
                    case FunctionKind.MD5:
                    case FunctionKind.Concat:
                    case FunctionKind.Join:
                    case FunctionKind.FormatNumber:
                    case FunctionKind.ToShortNumber:
                    case FunctionKind.DateToWid:
                        return ParameterType.STRING;

                    case FunctionKind.Length:
                    case FunctionKind.CountChar:
                    case FunctionKind.IndexOf:
                    case FunctionKind.DateDiff:
                    case FunctionKind.MonthDiff:
                    case FunctionKind.WeekDiff:
                    case FunctionKind.YearDiff:
                    case FunctionKind.HourDiff:
                    case FunctionKind.MinuteDiff:
                    case FunctionKind.SecondDiff:
                    case FunctionKind.MillisecondDiff:
                    case FunctionKind.TicksDiff:
                    case FunctionKind.IsBigger:
                    case FunctionKind.IsBiggerOrEqual:
                    case FunctionKind.IsSmaller:
                    case FunctionKind.IsSmallerOrEqual:
                    case FunctionKind.GetYear:
                    case FunctionKind.GetMonth:
                    case FunctionKind.GetWeekOfYear:
                    case FunctionKind.GetDayOfWeek:
                    case FunctionKind.GetDayOfMonth:
                    case FunctionKind.GetDayOfYear:
                    case FunctionKind.GetHour:
                    case FunctionKind.GetMinute:
                    case FunctionKind.GetSecond:
                    case FunctionKind.GetMillisecond:
                    case FunctionKind.Average:
                    case FunctionKind.DaysInMonth:
                        return ParameterType.NUMBER;

                    case FunctionKind.Now:
                    case FunctionKind.Today:
                    case FunctionKind.UtcNow:
                    case FunctionKind.GetDate:
                    case FunctionKind.DateAdd:
                    case FunctionKind.MonthAdd:
                    case FunctionKind.YearAdd:
                    case FunctionKind.HourAdd:
                    case FunctionKind.MinuteAdd:
                    case FunctionKind.SecondAdd:
                    case FunctionKind.MillisecondAdd:
                    case FunctionKind.WeekAdd:
                    case FunctionKind.TicksAdd:
                    case FunctionKind.WidToDate:
                        return ParameterType.DATETIME;

                    default:
                        break;
                }
            }

            // Names handled only here are the table-changing functions, the list builders and the
            // aggregation names; they are compared exactly and case-sensitively.
            switch (func.Name)
            {
                case "UpdateTableFromTable":
                case "UpdateTableFromValue":
                case "DeleteTable":
                case "SelectTable":
                    return ParameterType.TABLE;
                case "UpdataArgument":
                    return ParameterType.NUMBER;
                case "Range":
                    return ParameterType.NUMBERS;
                case "List":
                case "Repeat":
                    return ParameterType.OBJECTS;
                case "ContainsValue":
                    return ParameterType.CONDITION;
                case "RunScript":
                    return ParameterType.OBJECT;
                case "Count":
                case "CountDistinct":
                case "LeafNumber":
                case "Sum":
                    return ParameterType.NUMBER;
                case "First":
                case "Last":
                    return ParameterType.OBJECT;
                case "Min":
                case "Max":
                case "Avg":
                case "Sum2":
                case "StDev":
                case "StDevP":
                case "VarP":
                case "Var":
                    return ParameterType.NUMBER;
                default:
                    break;
            }
            // For anything not matched above, the CLR return type is used only to tell void from a
            // value; every non-void type becomes OBJECT.
            if (func.ReturnType == null || func.ReturnType == typeof(void))
                return ParameterType.NONE;

            return ParameterType.OBJECT;
        }
    }
}
