/*
 * Wraps an expression's source text, together with a target name, and evaluates it. The text is
 * parsed on first use, and the parsed node is cached until Text changes to a different value. Eval
 * runs either against an analysis context, after pointing the parser's shared Scenario at that
 * context's scenario, or against a fresh context built from a dictionary of variable values.
 * GetEvalTarget treats the parsed node as a table function and scans a DataTable for the row its
 * criteria select. Compact serialization saves only the name and text, Clone copies only those
 * two, and a string type converter creates an Expression from a string.
 */
using Alrizo.ObjectExpressions;
using Alrizo.Serialization.Compact;
using Alrizo.Task.Analyzer.Expressions;
using Alrizo.Task.Model;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;

namespace Alrizo.Task.Analyzer
{
    [Serializable]
    [TypeConverter(typeof(ExpressionTypeConverter))]
    public class Expression : IExpression, ICompactSerialization, ICloneable
    {
        /// <summary>
        /// Shared static instance whose TargetName is "-" and whose text is unset.
        /// </summary>
        public static Expression Empty = new Expression("-");

        /// <summary>
        /// Result of GetEvalTarget: the column to change, its type, and the values computed by the
        /// expression, together with the selected row's current value and primary key.
        /// </summary>
        public class TargetResult
        {
            public TargetResult()
            {
            }
            public string TargetColumn { get; set; }
            public Type TargetType { get; set; }
            public object Values { get; set; }
            public object TargetInitialValue { get; set; }
            public Dictionary<string, object> TargetPrimaryKey { get; set; }
        }

        public Expression()
        {
        }
        public Expression(string targetName)
        {
            this.TargetName = targetName;
        }

        public string TargetName { get; set; }

        string text;
        public virtual string Text
        {
            get
            {
                return text;
            }
            set
            {
                // Clearing the node only on a real change keeps the cached parse when the same
                // text is assigned again.
                if (this.text != value)
                {
                    this.text = value;
                    node = null;
                }
            }
        }

        ExpressionNode node;


        public virtual ExpressionResult Eval(IAnalysisContext context)
        {
            // AnalysisExpressionParser.Scenario is static, so this switches it for every
            // Expression before parsing or evaluating against this context.
            if (AnalysisExpressionParser.Scenario == null || AnalysisExpressionParser.Scenario != context.Scenario)
            {
                AnalysisExpressionParser.Scenario = context.Scenario;
            }

            if (node == null)
            {
                node = AnalysisExpressionParser.Parse(this.text);
            }
            // Plain results are wrapped so callers always get an ExpressionResult.
            object result = node.Eval(null, context);
            if (result is ExpressionResult)
            {
                return (ExpressionResult)result;
            }
            return new ExpressionResult(result);
        }

        /// <summary>
        /// Requires the parsed node to be a TableFunctionNode with at least four arguments:
        /// argument 1 is the row criteria, 2 yields the target column name and 3 yields the values.
        /// The item table is required, since its columns and rows are read. Each row is bound to
        /// the variable "a" and tested, and every matching row overwrites the primary key entries
        /// and the initial value, so the last matching row wins. Rows whose cells are all null or
        /// DBNull are skipped.
        /// </summary>
        public virtual TargetResult GetEvalTarget(Dictionary<string, object> ctxDic, DataTable item = null)
        {
            if (node == null)
            {
                node = AnalysisExpressionParser.Parse(this.text);
            }

            AnalysisContext ctx = new AnalysisContext();
            if (ctxDic != null)
            {
                foreach (var item1 in ctxDic)
                {
                    ctx.SetValue(item1.Key, item1.Value);
                }
            }

            TargetResult ret = new TargetResult();

            ret.TargetColumn = ((TableFunctionNode)node).Arguments[2].Eval(null, ctx).ToString();
            ret.Values = ((TableFunctionNode)node).Arguments[3].Eval(null, ctx);
            ret.TargetType = (item.Columns[ret.TargetColumn].DataType);
            ret.TargetPrimaryKey = new Dictionary<string, object>();

            var criteriaNode = ((TableFunctionNode)node).Arguments[1];
            foreach (System.Data.DataRow iRow in item.Rows.OfType<System.Data.DataRow>())
            {
                if (iRow.ItemArray.All(x => x == null || x == DBNull.Value))
                    continue;
                ctx.SetValue("a", iRow);
                var isTarget = (bool)criteriaNode.Eval(null, ctx);
                if (isTarget)
                {
                    foreach (DataColumn pk in item.PrimaryKey)
                    {
                        ret.TargetPrimaryKey[pk.ColumnName] = iRow[pk.ColumnName];
                    }
                    ret.TargetInitialValue = iRow[ret.TargetColumn];
                }
            }
            return ret;
        }

        public virtual ExpressionResult Eval(Dictionary<string, object> ctxDic)
        {
            if (node == null)
            {
                node = AnalysisExpressionParser.Parse(this.text);
            }
        
            // Uses a plain ExpressionContext and leaves the parser's Scenario untouched, unlike
            // the context-based Eval.
            var ctx = new ExpressionContext();
            if (ctxDic != null)
            {
                foreach (var item in ctxDic)
                {
                    ctx.SetValue(item.Key, item.Value);
                }
            }

            object result = node.Eval(null, ctx);
            if (result is ExpressionResult)
            {
                return (ExpressionResult)result;
            }
            return new ExpressionResult(result);
        }

        public void Deserialize(DeserializationArchive archive)
        {
            // The version is read only to advance the archive.
            archive.ReadVersion();
            this.TargetName = archive.ReadString();
            // Setting Text through the property clears any cached parse.
            this.Text = archive.ReadString();
        }

        public void Serialize(SerializationArchive archive)
        {
            archive.WriteVersion(1, 0, 0, 0);
            archive.Write(this.TargetName ?? string.Empty);
            archive.Write(this.Text ?? string.Empty);
        }

        public object Clone()
        {
            // The parsed node is not copied, so the clone parses its text on first evaluation.
            return new Expression(this.TargetName) { Text = this.Text };
        }
    }

    class ExpressionTypeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            string str = value as string;
            if (string.IsNullOrEmpty(str) == false)
            {
                // The string becomes the TargetName through the constructor, and Text stays null.
                // An empty or null string falls back to the base converter.
                return new Expression(str);
            }
            return base.ConvertFrom(context, culture, value);
        }
    }
}
