using System;
using System.Collections.Generic;

namespace Alrizo.Task.Analyzer
{
    public partial class ArgumentLevelsEditInfo
    {
        /// <summary>
        /// An argument level is applied through GetValue; as for ArgumentEditInfo and TableLevelsEditInfo, Text and Eval
        /// do not apply and throw NotSupportedException.
        /// </summary>
        string ILevelsEditInfo.Text { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }

        Expressions.ExpressionResult ILevelsEditInfo.Eval(IAnalysisContext context)
        {
            throw new NotSupportedException();
        }

        Expressions.ExpressionResult ILevelsEditInfo.Eval(Dictionary<string, object> ctxDic)
        {
            throw new NotSupportedException();
        }
    }
}
