using Alrizo.Data;
using Alrizo.Extensions;
using Alrizo.Serialization;
using Alrizo.Task.Analyzer.Expressions;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;

namespace Alrizo.Task.Analyzer
{
    [Serializable]
    public class FileExpression : Expression
    {
        #region Constants

        private const String Pattern = "{file:%}";
        private const string ConditionLineDelimiter = "@";
        private const string DefaultCondition = "default";
        private const string RunIndexCondition = "run";
        private const string LoopIndexCondition = "loop";
        private const string EventTypeCondition = "event";
        private const char ConditionSeparator = ',';
        private const char KeyValueSeparator = '=';

        #endregion

        #region Fields
        private string path;
        private List<VariableSet> sets;
        #endregion

        #region Properties

        public override string Text
        {
            get { return GetExpressionText(path); }
            set
            {
                path = ParseExpressionText(value);
                base.Text = value;
            }
        }

        #endregion

        #region Constructors

        public FileExpression(string targetName)
            : base(targetName)
        {

        }
        #endregion

        #region Methods

        /// <summary>
        /// 컨텍스트에 정의된 각 옵션(run/loop/event)에 따라 파일 내 지정된 변수 값을 반환한다.
        /// </summary>
        /// <param name="context">분석에 필요한 옵션 정보을 담고 있는 <see cref="AnalysisContext"/> 타입의 객체</param>
        /// <returns>반환 타입이 object 인 변수 값 (결과를 얻지 못하는 경우 <c>null</c>)</returns>
        public override ExpressionResult Eval(IAnalysisContext context)
        {
            AnalysisContext ctx = context as AnalysisContext;

            if (this.sets == null)
            {
                InitializeSet(ctx);
            }

            if (this.sets == null)
                return null;
            
            int runIndex = ctx.RunIndex;
            int loopIndex = ctx.LoopIndex;
            EventType eventType = ctx.EventType;

            foreach (VariableSet set in this.sets)
            {
                if (set.IsMatch(runIndex, loopIndex, eventType))
                {
                    object val;
                    if (set.TryGetValue(TargetName, out val))
                    {
                        if (val is ExpressionResult)
                            return val as ExpressionResult;
                        else
                            return new ExpressionResult(val);
                    }
                    else
                        return null;
                }
            }
            return null;
        }

        private void InitializeSet(AnalysisContext ctx)
        {
            this.sets = new List<VariableSet>();

            string path = this.path;
            if (!Path.IsPathRooted(path))
            {
                path = Path.Combine(ctx.Scenario.Directory, path);
            }

            if (!File.Exists(path))
                return;

            string[] lines = File.ReadAllLines(path);
            VariableSet set = null;

            for (int ixLine = 0; ixLine < lines.Length; ixLine++)
            {
                string line = lines[ixLine];
                string txtLine = line.Trim();
                if (txtLine.Equals(DefaultCondition, StringComparison.InvariantCultureIgnoreCase))
                {
                    this.sets.Add(set = new VariableSet());
                }

                if (txtLine.StartsWith(ConditionLineDelimiter)) // 조건 라인인 경우; 조건 설정
                {
                    set = this.ParseCondition(txtLine);
                    if (set != null)
                        this.sets.Add(set);
                    continue;
                }
                
                if (ixLine == 0 && set == null)
                    this.sets.Add(set = new VariableSet());

                this.ParseVariable(line, set, ctx);
            }
        }

        private VariableSet ParseCondition(string line)
        {
            VariableSet set = new VariableSet();
            bool isValid = false;
            foreach (var item in line.Substring(1).Split(ConditionSeparator))
            {
                string[] tokens = item.Split(KeyValueSeparator);
                if (tokens.Length == 2)
                {
                    string key = tokens[0].Trim();
                    string value = tokens[1].Trim();
                    switch (key)
                    {
                        case RunIndexCondition:    // run 의 경우 숫자 값만 읽는다.
                            int intVal;
                            if (!int.TryParse(value, out intVal))
                                continue;
                            set.RunIndex = intVal;
                            isValid = true;
                            break;
                        case LoopIndexCondition:    // loop 의 경우 숫자 값만 읽는다.
                            int n;
                            if (!int.TryParse(value, out n))
                                continue;
                            set.LoopIndex = n;
                            isValid = true;
                            break;

                        case EventTypeCondition:    // evnet 는 EventType 열거형 값으로 읽는다.(단어 오류는 처리하지 않는다.)
                            EventType et;
                            if (Enum.TryParse(value, out et))
                            {
                                set.EventType = et;
                                isValid = true;
                            }
                            break;
                        default:
                            continue;
                    }

                }
            }

            return isValid ? set : null;
        }
        private void ParseVariable(string line, VariableSet set, AnalysisContext ctx)
        {
            if (set == null)
                return;

            string[] tokens = line.Split(KeyValueSeparator);
            if (tokens.Length != 2)
                return;

            string key = tokens[0].Trim();
            string value = tokens[1].Trim();

            if (set.ContainsKey(key))
                return;

            IConfigurationVariable iconfigVar;
            if (!ctx.Scenario.ConfigurationVariables.TryGetValue(key, out iconfigVar))
                return;

            Type dataType = DataTypeMapper.ParseDataType(iconfigVar.Type);
            if (dataType == null)
                return;

            try
            {
                object convertedVal = Convert.ChangeType(value, dataType);
                set[key] = convertedVal;
            }
            catch
            {
            }
        }

        /// <summary>
        /// 지정된 파일 경로에 대한 파일 경로 표현식 텍스트를 반환한다.
        /// </summary>
        /// <param name="path">파일 경로</param>
        /// <returns>파일 경로에 대한 파일 경로 표현식 텍스트</returns>
        public static string GetExpressionText(string path)
        {
            return Pattern.Replace("%", path);
        }

        /// <summary>
        /// 지정된 파일 경로 표현식 텍스트에서 파일 경로 부분을 반환한다.
        /// </summary>
        /// <param name="text">파일 경로 표현식 텍스트</param>
        /// <returns>파일 경로</returns>
        /// <exception cref="System.FormatException">형식이 잘못된 경우</exception>
        public static string ParseExpressionText(string text)
        {
            string str = text.Trim();
            int ixLast = str.IndexOf(':');
            if (ixLast < 0)
                throw new FormatException("invalid format");
            if (!str.EndsWith("}"))
                throw new FormatException("invalid format");

            str = str.Substring(ixLast + 1, str.Length - ixLast - 2);
            return str;
        }

        
        /// <summary>
        /// 지정된 문자열이 파일 드라이버에 대한 표현식 형태의 패턴인지 여부를 반환한다.
        /// </summary>
        /// <param name="text">표현식 검사를 수행할 대상 문자열</param>
        /// <returns>표현식 형태의 패턴인 경우 <c>true</c>, 그렇지 않으면 <c>false</c></returns>
        public static bool IsFileEpxressionFormat(string text)
        {
            return text.SLike(Pattern, true);
        }
        #endregion

        private class VariableSet : Dictionary<string, object>
        {
            #region Properties

            /// <summary>
            /// 실행 번호를 얻거나 설정한다.
            /// </summary>
            public int RunIndex { get; set; }
            /// <summary>
            /// 반복 번호를 얻거나 설정한다.
            /// </summary>
            public int LoopIndex { get; set; }
            /// <summary>
            /// 이벤트 타입을 얻거나 설정한다.
            /// </summary>
            public EventType EventType { get; set; }

            #endregion
            #region Constructors

            /// <summary>
            /// <see cref="VariableSet"/>의 새 인스턴스를 초기화한다.
            /// </summary>
            public VariableSet()
                : base()
            {
                this.RunIndex = -1;
                this.LoopIndex = -1;
                this.EventType = EventType.None;
            }
            #endregion

            #region Methods

            /// <summary>
            /// 지정된 선택 변수가 모두 유효한 경우 <see cref="VariableSet"/> 객체의 매치 여부를 반환한다.
            /// </summary>
            /// <param name="runIndex">실행 번호</param>
            /// <param name="loopIndex">반복 번호</param>
            /// <param name="eventType">이벤트 타입</param>
            /// <returns>매치하는 경우 <c>true</c> 그렇지 않으면 <c>false</c></returns>
            public bool IsMatch(int runIndex, int loopIndex, EventType eventType = EventType.None)
            {
                if (this.RunIndex >= 0 && runIndex != this.RunIndex)
                    return false;
                if (this.LoopIndex >= 0 && loopIndex != this.LoopIndex)
                    return false;
                if (this.EventType != EventType.None && eventType != this.EventType)
                    return false;
                return true;
            }
            #endregion
        }
    }


}
