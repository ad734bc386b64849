using Alrizo.Data;
using Alrizo.Extensions;
using Alrizo.Serialization;
using Alrizo.Task.Analyzer.Expressions;
using System;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Alrizo.Task.Analyzer
{
    [Serializable]
    public class InterfaceExpression : Expression
    {
        #region Constants

        private const String Pattern = "{interface:%}";
        private const char AssemblySeparator = '/';
        #endregion
        #region Fields
        private string className;
        private string path;
        private IConfigurationVariableUpdater updater; 
        #endregion
        #region Properties

        public override string Text
        {
            get { return GetExpressionText(this.path, this.className); }
            set 
            {
                Tuple<string, string> info = ParseExpressionText(value);
                this.path = info.Item1;
                this.className = info.Item2;
                base.Text = value;
            }
        }
        #endregion
        #region Constructors
        
        public InterfaceExpression(string targetName)
            : base(targetName)
        {

        } 
        #endregion

        #region Methods

        /// <summary>
        /// 컨텍스트에 정의된 각 옵션(run/loop/event)에 따라 제어 인터페이스를 통해 지정된 변수 값을 반환한다.
        /// </summary>
        /// <param name="context">분석에 필요한 옵션 정보을 담고 있는 <see cref="AnalysisContext"/> 타입의 객체</param>
        /// <returns>반환 타입이 object 인 변수 값 (결과를 얻지 못하는 경우 <c>null</c>)</returns>
        public override ExpressionResult Eval(IAnalysisContext context)
        {
            AnalysisContext ctx = context as AnalysisContext;

            if (this.updater == null)
            {
                InitializeUpdater(ctx);
            }

            if (this.updater == null)
                return null;

            object val = updater.GetValue(this.TargetName, ctx.RunIndex, ctx.LoopIndex, ctx.EventType, ctx);
            if (val is ExpressionResult)
                return val as ExpressionResult;
            else
                return new ExpressionResult(val);
        }

        private void InitializeUpdater(AnalysisContext ctx)
        {
            Assembly assem = null;
            try
            {
                string path = this.path;
                if (!Path.IsPathRooted(path))
                {
                    path = Path.Combine(ctx.Scenario.Directory, path);
                }
                if (File.Exists(path))
                    assem = Assembly.LoadFile(path);

                if (assem != null)
                {
                    Type[] types = assem.GetTypes();
                    foreach (Type type in types)
                    {
                        if (IsUpdaterClass(type) && (type.Name == this.className || type.FullName == this.className))
                        {
                            this.updater = (IConfigurationVariableUpdater)Activator.CreateInstance(type);
                            break;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        //
        // 요약:
        //     지정한 유형이 ConfigManager.IConfigurationVariableUpdater 를 구현하는지 확인한다.
        //
        // 매개 변수:
        //   type:
        //     확인할 유형입니다.
        //
        // 반환 값:
        //     지정한 유형이 ConfigManager.IConfigurationVariableUpdater 를 구현하는 경우 true.
        public static bool IsUpdaterClass(Type type)
        {
            if (type.IsAbstract)
                return false;
            if (!type.IsClass)
                return false;
            return type.GetInterfaces().Contains(typeof(IConfigurationVariableUpdater));
        }

        /// <summary>
        /// 지정된 어셈블리 경로 및 클래스 이름에 해당하는 표현식 텍스트를 반환한다.
        /// </summary>
        /// <param name="path">어셈블리 파일 경로</param>
        /// <param name="className">클래스 이름</param>
        /// <returns>표현식 텍스트</returns>
        public static string GetExpressionText(string path, string className)
        {
            string str = className + "/" + path;
            return Pattern.Replace("%", str);
        }
        /// <summary>
        /// 지정된 표현식 텍스트에서 어셈블리 경로 및 클래스 이름 정보를 분리한다.
        /// </summary>
        /// <param name="text">표현식 텍스트</param>
        /// <returns>어셈블리 경로와 클래스 이름으로 구성된 튜플</returns>
        /// <exception cref="System.FormatException">형식이 잘못된 경우</exception>
        public static Tuple<string, string> ParseExpressionText(string text)
        {
            string str = text.Trim();
            int ixLast = str.IndexOf(':');
            if (ixLast < 0)
                throw new FormatException("invalid format");
            if (!str.EndsWith("}"))
                throw new FormatException("invalid format");

            str = str.Substring(ixLast + 1, str.Length - ixLast - 2);
            string[] tokens = str.Split(AssemblySeparator);

            return Tuple.Create(tokens[1], tokens[0]);
        }

        /// <summary>
        /// 지정된 문자열이 인터페이스에 대한 표현식 형태의 패턴인지 여부를 반환한다.
        /// </summary>
        /// <param name="text">표현식 검사를 수행할 대상 문자열</param>
        /// <returns>표현식 형태의 패턴인 경우 <c>true</c>, 그렇지 않으면 <c>false</c></returns>
        public static bool IsInterfaceExpressionFormat(string text)
        {
            return text.SLike(Pattern, true);
        }
        #endregion
    }
}
