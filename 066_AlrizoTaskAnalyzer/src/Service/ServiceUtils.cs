using Alrizo.Data;
using Alrizo.Data.DataProvider.SQLite;
using Alrizo.DataActions;
using Alrizo.Logging;
using Alrizo.Task.Analyzer.Service.DataModel;
using Alrizo.Task.Model;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Alrizo.Task.Analyzer.Service
{
    /// <summary>
    /// Alrizo Studio Web Service utility operator class
    /// </summary>
    internal static class ServiceUtils
    {
        /// <summary>
        /// ModelInspector lock object
        /// </summary>
        private static object lockObject = new object();
        /// <summary>
        /// 모델 등록 여부
        /// </summary>
        private static bool ModelRegisterd = false;
        /// <summary>
        /// 웹 로거 추가 여부
        /// </summary>
        private static bool ErrorLoggerAdded = false;
        /// <summary>
        /// 웹 로거
        /// </summary>
        private static ILog webLogger = null;
        /// <summary>
        /// 웹 로거 getter
        /// </summary>
        private static ILog WebLogger { get { if (webLogger == null)webLogger = LogManager.GetLog("webService"); return webLogger; } }
        /// <summary>
        /// ModelInspector 잠금 방지 시도 여부
        /// </summary>
        private static bool tryUnlock = false;

        #region scenario
        /// <summary>
        /// 시나리오 정보를 추가한다.
        /// </summary>
        /// <param name="row">추가할 시나리오 정보</param>
        /// <returns>성공 시 1, 실패 시 0</returns>
        public static int AddScenario(ScenarioInfo row)
        {
            var args = CreateDefaultArguments();
            return SaveRows<ScenarioInfo>("SCENARIO", new[] { row }, args);
        }

        /// <summary>
        /// 전체 시나리오 목록을 구한다.
        /// </summary>
        /// <returns>전체 시나리오 목록</returns>
        public static IEnumerable<ScenarioInfo> GetScenarios()
        {
            var args = CreateDefaultArguments();
            return QueryAll<ScenarioInfo>("SCENARIO", args);
        }

        /// <summary>
        /// GUID 값으로 시나리오 정보 목록을 구한다.
        /// </summary>
        /// <param name="guid">GUID</param>
        /// <returns>시나리오 정보 목록</returns>
        public static ScenarioInfo GetScenario(string guid)
        {
            var args = CreateDefaultArguments();
            args["GUID"] = guid;
            return Query<ScenarioInfo>("SCENARIO", args).ToArray().FirstOrDefault();
        }

        /// <summary>
        /// 시나리오 정보를 변경한다.
        /// </summary>
        /// <param name="row">변경할 시나리오 정보</param>
        /// <returns>성공 시 1, 실패 시 0</returns>
        public static int UpdateScenario(ScenarioInfo row)
        {
            var args = CreateDefaultArguments();
            return UpdateRows<ScenarioInfo>("SCENARIO", new[] { row }, args);
        }

        /// <summary>
        /// 시나리오를 삭제한다.
        /// </summary>
        /// <param name="row">삭제될 시나리오 정보</param>
        /// <returns>성공 시 1, 실패 시 0</returns>
        public static int RemoveScenario(ScenarioInfo row)
        {
            var args = CreateDefaultArguments();
            args["GUID"] = row.GUID;
            return ExecuteRemoveDataAction("SCENARIO", args);
        }
        #endregion

        #region scenario schedule

        /// <summary>
        /// 시나리오 스케줄 정보를 추가한다.
        /// </summary>
        /// <param name="row">추가할 시나리오 스케줄 정보</param>
        /// <returns>성공 시 1, 실패 시 0</returns>
        public static int AddScenarioSchedule(ScenarioScheduleInfo row)
        {
            var args = CreateDefaultArguments();
            return SaveRows<ScenarioScheduleInfo>("SCENARIO_SCHEDULE", new[] { row }, args);
        }

        /// <summary>
        /// GUID, ExecutionName 값으로 시나리오 스케줄 정보 목록을 구한다.
        /// </summary>
        /// <param name="guid">GUID</param>
        /// <param name="executionName">ExecutionName</param>
        /// <returns>시나리오 스케줄 정보 목록</returns>
        public static IEnumerable<ScenarioScheduleInfo> GetScenarioSchedules(string guid, string executionName)
        {
            var args = CreateDefaultArguments();
            args["GUID"] = guid;
            args["EXECUTION_NAME"] = executionName;
            return Query<ScenarioScheduleInfo>("SCENARIO_SCHEDULE", args).ToArray();
        }

        /// <summary>
        /// GUID, ExecutionName, ScheduledTime 값으로 시나리오 스케줄 정보 목록을 구한다.
        /// </summary>
        /// <param name="guid">GUID</param>
        /// <param name="executionName">ExecutionName</param>
        /// <param name="scheduledTime">ScheduledTime</param>
        /// <returns>시나리오 스케줄 정보 목록</returns>
        public static ScenarioScheduleInfo GetScenarioSchedule(string guid, string executionName, DateTime scheduledTime)
        {
            var rows = GetScenarioSchedules(guid, executionName);
            foreach (var row in rows)
            {
                if (row.ScheduledTime == scheduledTime)
                    return row;
            }
            return null;
        }

        /// <summary>
        /// GUID 값으로 시나리오 스케줄 정보 목록을 구한다.
        /// </summary>
        /// <param name="guid">GUID</param>
        /// <returns>시나리오 스케줄 정보 목록</returns>
        public static IEnumerable<ScenarioScheduleInfo> GetScenarioSchedules(string guid)
        {
            var args = CreateDefaultArguments();
            args["GUID"] = guid;
            return QueryAll<ScenarioScheduleInfo>("SCENARIO_SCHEDULE", args).ToArray();
        }

        /// <summary>
        /// 시나리오 스케줄 정보를 삭제한다.
        /// </summary>
        /// <param name="guid">GUID</param>
        /// <param name="executionName">ExecutionName</param>
        /// <param name="scheduledTime">ScheduledTime</param>
        /// <returns>성공 시 1, 실패 시 0</returns>
        public static int RemoveScenarioSchedule(string guid, string executionName, DateTime scheduledTime)
        {
            var args = CreateDefaultArguments();
            args["GUID"] = guid;
            args["EXECUTION_NAME"] = executionName;
            args["SCHEDULED_TIME"] = scheduledTime;
            return ExecuteRemoveDataAction("SCENARIO_SCHEDULE", args);
        }

        /// <summary>
        /// 시나리오 스케줄 정보를 삭제한다.
        /// </summary>
        /// <param name="guid">GUID</param>
        /// <returns>성공 시 1, 실패 시 0</returns>
        public static int RemoveScenarioSchedules(string guid)
        {
            var args = CreateDefaultArguments();
            args["GUID"] = guid;
            return ExecuteRemoveAllDataAction("SCENARIO_SCHEDULE", args);
        }

        #endregion

        #region scenario update history

        /// <summary>
        /// 시나리오 변경 이력 정보를 추가한다.
        /// </summary>
        /// <param name="row">추가할 시나리오 변경 이력 정보</param>
        /// <returns>성공 시 1, 실패 시 0</returns>
        public static int AddScenarioUpdateHistory(ScenarioUpdateInfo row)
        {
            var args = CreateDefaultArguments();
            return SaveRows<ScenarioUpdateInfo>("SCENARIO_UPDATE_HISTORY", new[] { row }, args);
        }

        /// <summary>
        /// GUID 값으로 시나리오 변경 이력 정보 목록을 구한다.
        /// </summary>
        /// <param name="guid">GUID</param>
        /// <returns>시나리오 변경 이력 정보 목록</returns>
        public static IEnumerable<ScenarioUpdateInfo> GetScenarioUpdateHistory(string guid)
        {
            var args = CreateDefaultArguments();
            args["GUID"] = guid;
            return Query<ScenarioUpdateInfo>("SCENARIO_UPDATE_HISTORY", args).ToArray();
        }

        /// <summary>
        /// 시나리오 변경 이력 정보를 삭제한다.
        /// </summary>
        /// <param name="guid">GUID</param>
        /// <returns>성공 시 1, 실패 시 0</returns>
        public static int RemoveScenarioUpdateHistory(string guid)
        {
            var args = CreateDefaultArguments();
            args["GUID"] = guid;
            return ExecuteRemoveDataAction("SCENARIO_UPDATE_HISTORY", args);
        }

        #endregion

        #region scenario execution history
        /// <summary>
        /// 시나리오 수행 이력 정보를 추가한다.
        /// </summary>
        /// <param name="row">추가할 시나리오 수행 이력 정보</param>
        /// <returns>성공 시 1, 실패 시 0</returns>
        public static int AddScenarioExecutionHistory(ScenarioExecutionHistory row)
        {
            var args = CreateDefaultArguments();
            return SaveRows<ScenarioExecutionHistory>("SCENARIO_EXECUTION_HISTORY", new[] { row }, args);
        }

        /// <summary>
        /// 시나리오 수행 이력 정보를 변경한다.
        /// </summary>
        /// <param name="row">변경할 시나리오 수행 이력 정보</param>
        /// <returns>성공 시 1, 실패 시 0</returns>
        public static int UpdateScenarioExecutionHistory(ScenarioExecutionHistory row)
        {
            var args = CreateDefaultArguments();
            return UpdateRows<ScenarioExecutionHistory>("SCENARIO_EXECUTION_HISTORY", new[] { row }, args);
        }
        

        /// <summary>
        /// GUID, TriggerName, ScheduledTime 값을 이용하여 시나리오 수행 이력 정보를 구한다.
        /// </summary>
        /// <param name="guid">GUID</param>
        /// <param name="triggerName">TriggerName</param>
        /// <param name="scheduledTime">ScheduledTime</param>
        /// <returns>시나리오 수행 이력 정보</returns>
        public static ScenarioExecutionHistory GetScenarioExecutionHistory(string guid, string triggerName, DateTime scheduledTime)
        {
            var args = CreateDefaultArguments();
            args["GUID"] = guid;
            args["TRIGGER_NAME"] = triggerName;
            args["SCHEDULED_TIME"] = scheduledTime;
            return Query<ScenarioExecutionHistory>("SCENARIO_EXECUTION_HISTORY", args).FirstOrDefault();
        }

        /// <summary>
        /// GUID 값과 기간을 이용하여 시나리오 수행 이력 정보 목록을 구한다.
        /// </summary>
        /// <param name="guid">GUID</param>
        /// <param name="from">시작 시각</param>
        /// <param name="to">종료 시각</param>
        /// <returns>시나리오 수행 이력 정보 목록</returns>
        public static IEnumerable<ScenarioExecutionHistory> GetScenarioExecutionHistories(string guid, DateTime from, DateTime to)
        {
            // db에 From, To 쿼리를 이용하지 않기 위하여 Overloading 되지 않는 쿼리를 이용한다.
            var args = CreateDefaultArguments();
            args["GUID"] = guid;

            var rows = QueryAll<ScenarioExecutionHistory>("SCENARIO_EXECUTION_HISTORY", args).ToList();
            var list = new List<ScenarioExecutionHistory>();
            foreach (var row in rows)
            {
                if (row.ScheduledTime >= from && row.ScheduledTime <= to)
                {
                    list.Add(row);
                }
            }
            return list;
        }

        /// <summary>
        /// 시나리오 수행 이력 정보를 삭제한다.
        /// </summary>
        /// <param name="guid">GUID</param>
        /// <param name="triggerName">TriggerName</param>
        /// <param name="scheduledTime">ScheduledTime</param>
        /// <returns>성공 시 1, 실패 시 0</returns>
        public static int RemoveScenarioExecutionHistory(string guid, string triggerName, DateTime scheduledTime)
        {
            var args = CreateDefaultArguments();
            args["GUID"] = guid;
            args["TRIGGER_NAME"] = triggerName;
            args["SCHEDULED_TIME"] = scheduledTime;
            return ExecuteRemoveDataAction("SCENARIO_EXECUTION_HISTORY", args);
        }

        /// <summary>
        /// GUID 값을 이용하여 시나리오 수행 이력 정보를 삭제한다.
        /// </summary>
        /// <param name="guid">GUID</param>
        /// <returns>성공 시 1, 실패 시 0</returns>
        public static int RemoveScenarioExecutionHistories(string guid)
        {
            var args = CreateDefaultArguments();
            args["GUID"] = guid;
            return ExecuteRemoveAllDataAction("SCENARIO_EXECUTION_HISTORY", args);
        }

        #endregion

        #region scenario execution option

        /// <summary>
        /// 여러개의 시나리오 수행 옵션 이력 정보를 추가한다.
        /// </summary>
        /// <param name="rows">추가할 시나리오 수행 이력 정보 목록</param>
        /// <returns>성공 시 1, 실패 시 0</returns>
        public static int AddScenarioExecutionOptions(IEnumerable<ScenarioExecutionOption> rows)
        {
            var args = CreateDefaultArguments();
            return SaveRows<ScenarioExecutionOption>("SCENARIO_EXECUTION_OPTION", rows, args);
        }

        /// <summary>
        /// GUID, ScheduledTime 값을 이용하여 시나리오 수행 옵션 정보를 구한다.
        /// </summary>
        /// <param name="guid">GUID</param>
        /// <param name="scheduledTime">ScheduledTime</param>
        /// <returns>시나리오 수행 옵션 정보 목록</returns>
        public static IEnumerable<ScenarioExecutionOption> GetScenarioExecutionOptions(string guid, DateTime scheduledTime)
        {
            var args = CreateDefaultArguments();
            args["GUID"] = guid;
            args["SCHEDULED_TIME"] = scheduledTime;
            return Query<ScenarioExecutionOption>("SCENARIO_EXECUTION_OPTION", args);
        }

        /// <summary>
        /// GUID, TriggerName, ScheduledTime 값을 이용하여 시나리오 수행 옵션 정보를 삭제한다
        /// </summary>
        /// <param name="guid">GUID</param>
        /// <param name="triggerName">TriggerName</param>
        /// <param name="scheduledTime">ScheduledTime</param>
        /// <returns>성공시 1, 실패시 0</returns>
        public static int RemoveScenarioExectionOptions(string guid, string triggerName, DateTime scheduledTime)
        {
            var args = CreateDefaultArguments();
            args["GUID"] = guid;
            args["TRIGGER_NAME"] = triggerName;
            args["SCHEDULED_TIME"] = scheduledTime;
            return ExecuteRemoveDataAction("SCENARIO_EXECUTION_OPTION", args);
        }

        /// <summary>
        /// GUID 값를 이용하여 시나리오 수행 옵션 정보를 삭제한다
        /// </summary>
        /// <param name="guid">GUID</param>
        /// <returns>성공시 1, 실패시 0</returns>
        public static int RemoveScenarioExectionOptions(string guid)
        {
            var args = CreateDefaultArguments();
            args["GUID"] = guid;
            return ExecuteRemoveAllDataAction("SCENARIO_EXECUTION_OPTION", args);
        }

        #endregion

        #region scenario execution run history

        /// <summary>
        /// 여러개의 시나리오 수행 Run 이력 정보를 추가한다.
        /// </summary>
        /// <param name="rows">추가할 시나리오 수행 Run 이력 정보 목록</param>
        /// <returns>성공 시 1, 실패 시 0</returns>
        public static int AddScenarioExecutionRunHistory(IEnumerable<ScenarioExecutionRunHistory> rows)
        {
            var args = CreateDefaultArguments();
            return SaveRows<ScenarioExecutionRunHistory>("SCENARIO_EXECUTION_RUN_HISTORY", rows, args);
        }


        /// <summary>
        /// GUID, ScheduledTime 값을 이용하여 시나리오 수행 Run 이력 정보를 구한다.
        /// </summary>
        /// <param name="guid">GUID</param>
        /// <param name="scheduledTime">ScheduledTime</param>
        /// <returns>시나리오 수행 Run 이력 정보 목록</returns>
        public static IEnumerable<ScenarioExecutionRunHistory> GetScenarioExecutionRunHistories(string guid, DateTime scheduledTime)
        {
            var args = CreateDefaultArguments();
            args["GUID"] = guid;
            args["SCHEDULED_TIME"] = scheduledTime;
            return Query<ScenarioExecutionRunHistory>("SCENARIO_EXECUTION_RUN_HISTORY", args);
        }


        /// <summary>
        /// GUID, TriggerName, ScheduledTime 값을 이용하여 시나리오 수행 Run 이력 정보를 삭제한다
        /// </summary>
        /// <param name="guid">GUID</param>
        /// <param name="triggerName">TriggerName</param>
        /// <param name="scheduledTime">ScheduledTime</param>
        /// <returns>성공시 1/ 실패시 0</returns>
        public static int RemoveScenarioExecutionRunHistories(string guid, string triggerName, DateTime scheduledTime)
        {
            var args = CreateDefaultArguments();
            args["GUID"] = guid;
            args["TRIGGER_NAME"] = triggerName;
            args["SCHEDULED_TIME"] = scheduledTime;
            return ExecuteRemoveDataAction("SCENARIO_EXECUTION_RUN_HISTORY", args);
        }

        /// <summary>
        /// GUID값을 이용하여 시나리오 수행 Run 이력 정보를 삭제한다
        /// </summary>
        /// <param name="guid">GUID</param>
        /// <returns>성공시 1, 실패시 0</returns>
        public static int RemoveScenarioExecutionRunHistories(string guid)
        {
            var args = CreateDefaultArguments();
            args["GUID"] = guid;
            return ExecuteRemoveAllDataAction("SCENARIO_EXECUTION_RUN_HISTORY", args);
        }

        #endregion

        #region scenario execution report factor

        /// <summary>
        /// 여러개의 시나리오 수행 리포트 Factor 정보를 추가한다
        /// </summary>
        /// <param name="rows">추가할 시나리오 수행 리포트 Factor 정보 목록</param>
        /// <returns>성공시 1, 실패시 0</returns>
        public static int AddScenarioExecutionReportFactors(IEnumerable<ScenarioExecutionReportFactor> rows)
        {
            var args = CreateDefaultArguments();
            return SaveRows<ScenarioExecutionReportFactor>("SCENARIO_EXECUTION_REPORT_FACTOR", rows, args);
        }


        /// <summary>
        /// GUID, ScheduledTime 값으로 시나리오 수행 리포트 Factor 정보 목록을 구한다
        /// </summary>
        /// <param name="guid">GUID</param>
        /// <param name="scheduledTime">ScheduledTime</param>
        /// <returns>시나리오 수행 리포트 Factor 정보 목록</returns>
        public static IEnumerable<ScenarioExecutionReportFactor> GetScenarioExecutionReportFactors(string guid, DateTime scheduledTime)
        {
            var args = CreateDefaultArguments();
            args["GUID"] = guid;
            args["SCHEDULED_TIME"] = scheduledTime;
            return Query<ScenarioExecutionReportFactor>("SCENARIO_EXECUTION_REPORT_FACTOR", args);
        }

        /// <summary>
        /// GUID, TriggerName, ScheduledTime 값으로 시나리오 수행 리포트 Factor 정보를 삭제한다
        /// </summary>
        /// <param name="guid">GUID</param>
        /// <param name="triggerName">TriggerName</param>
        /// <param name="scheduledTime">ScheduledTime</param>
        /// <returns>성공시 1, 실패시 0</returns>
        public static int RemoveScenarioExecutionReportFactors(string guid, string triggerName, DateTime scheduledTime)
        {
            var args = CreateDefaultArguments();
            args["GUID"] = guid;
            args["TRIGGER_NAME"] = triggerName;
            args["SCHEDULED_TIME"] = scheduledTime;
            return ExecuteRemoveDataAction("SCENARIO_EXECUTION_REPORT_FACTOR", args);
        }

        /// <summary>
        /// GUID 값으로 Scenario 수행 리포트 Factor 정보를 삭제한다
        /// </summary>
        /// <param name="guid">GUID</param>
        /// <returns>성공시 1, 실패시 0</returns>
        public static int RemoveScenarioExecutionReportFactors(string guid)
        {
            var args = CreateDefaultArguments();
            args["GUID"] = guid;
            return ExecuteRemoveAllDataAction("SCENARIO_EXECUTION_REPORT_FACTOR", args);
        }

        #endregion

        #region scenario execution report kpi

        /// <summary>
        /// 여러개의 시나리오 수행 리포트 KPI 정보를 추가한다
        /// </summary>
        /// <param name="rows">추가할 시나리오 수행 KPI 정보 목록</param>
        /// <returns>성공시 1, 실패시 0</returns>
        public static int AddScenarioExecutionReportKPIs(IEnumerable<ScenarioExecutionReportKPI> rows)
        {
            var args = CreateDefaultArguments();
            return SaveRows<ScenarioExecutionReportKPI>("SCENARIO_EXECUTION_REPORT_KPI", rows, args);
        }


        /// <summary>
        /// GUID, ScheduledTime 값으로 시나리오 수행 리포트 KPI 정보 목록을 구한다
        /// </summary>
        /// <param name="guid">GUID</param>
        /// <param name="scheduledTime">ScheduledTime</param>
        /// <returns>시나리오 수행 리포트 KPI 정보 목록</returns>
        public static IEnumerable<ScenarioExecutionReportKPI> GetScenarioExecutionReportKPIs(string guid, DateTime scheduledTime)
        {
            var args = CreateDefaultArguments();
            args["GUID"] = guid;
            args["SCHEDULED_TIME"] = scheduledTime;
            return Query<ScenarioExecutionReportKPI>("SCENARIO_EXECUTION_REPORT_KPI", args);
        }

        /// <summary>
        /// GUID, TriggerName, ScheduledTime 값으로 시나리오 수행 리포트 KPI 정보를 삭제한다
        /// </summary>
        /// <param name="guid">GUID</param>
        /// <param name="triggerName">TriggerName</param>
        /// <param name="scheduledTime">ScheduledTime</param>
        /// <returns>성공시 1, 실패시 0</returns>
        public static int RemoveScenarioExecutionReportKPIs(string guid, string triggerName, DateTime scheduledTime)
        {
            var args = CreateDefaultArguments();
            args["GUID"] = guid;
            args["TRIGGER_NAME"] = triggerName;
            args["SCHEDULED_TIME"] = scheduledTime;
            return ExecuteRemoveDataAction("SCENARIO_EXECUTION_REPORT_KPI", args);
        }

        /// <summary>
        /// GUID 값으로 Scenario 수행 리포트 KPI 정보를 삭제한다
        /// </summary>
        /// <param name="guid">GUID</param>
        /// <returns>성공시 1, 실패시 0</returns>
        public static int RemoveScenarioExecutionReportKPIs(string guid)
        {
            var args = CreateDefaultArguments();
            args["GUID"] = guid;
            return ExecuteRemoveAllDataAction("SCENARIO_EXECUTION_REPORT_KPI", args);
        }

        #endregion

        #region scenario execution report ect value

        /// <summary>
        /// 여러개의 시나리오 수행 리포트 기타 입력값 정보를 저장한다
        /// </summary>
        /// <param name="rows">추가할 시나리오 수행 리포트 기타 입력값 정보 목록</param>
        /// <returns>성공시 1, 실패시 0</returns>
        public static int AddScenarioExecutionReportEtcValue(IEnumerable<ScenarioExecutionReportEtcValue> rows)
        {
            var args = CreateDefaultArguments();
            return SaveRows<ScenarioExecutionReportEtcValue>("SCENARIO_EXECUTION_REPORT_ETC_VALUE", rows, args);
        }

        /// <summary>
        /// GUID, ScheduledTime 값으로 시나리오 수행 리포트 기타 입력값 정보 목록을 구한다
        /// </summary>
        /// <param name="guid">GUID</param>
        /// <param name="scheduledTime">ScheduledTime</param>
        /// <returns>시나리오 수행 리포트 기타 입력값 정보 목록</returns>
        public static IEnumerable<ScenarioExecutionReportEtcValue> GetScenarioExecutionReportEtcValues(string guid, DateTime scheduledTime)
        {
            var args = CreateDefaultArguments();
            args["GUID"] = guid;
            args["SCHEDULED_TIME"] = scheduledTime;
            return Query<ScenarioExecutionReportEtcValue>("SCENARIO_EXECUTION_REPORT_ETC_VALUE", args);
        }

        /// <summary>
        /// GUID, TriggerName, ScheduledTime 값으로 시나리오 수행 리포트 기타 입력값 정보를 삭제한다
        /// </summary>
        /// <param name="guid">GUID</param>
        /// <param name="triggerName">TriggerName</param>
        /// <param name="scheduledTime">ScheduledTime</param>
        /// <returns>성공시 1, 실패시 0</returns>
        public static int RemoveScenarioExecutionReportEtcValues(string guid, string triggerName, DateTime scheduledTime)
        {
            var args = CreateDefaultArguments();
            args["GUID"] = guid;
            args["TRIGGER_NAME"] = triggerName;
            args["SCHEDULED_TIME"] = scheduledTime;
            return ExecuteRemoveDataAction("SCENARIO_EXECUTION_REPORT_ETC_VALUE", args);
        }

        /// <summary>
        /// GUID 값으로 Scenario 수행 리포트 기타 입력값 정보를 삭제한다
        /// </summary>
        /// <param name="guid">GUID</param>
        /// <returns>성공시 1, 실패시 0</returns>
        public static int RemoveScenarioExecutionReportEtcValues(string guid)
        {
            var args = CreateDefaultArguments();
            args["GUID"] = guid;
            return ExecuteRemoveAllDataAction("SCENARIO_EXECUTION_REPORT_ETC_VALUE", args);
        }

        #endregion

        #region private
        /// <summary>
        /// 모델 엔진에 설정할 기본 인자값을 구한다
        /// </summary>
        /// <returns>기본 인자값</returns>
        private static Dictionary<string, object> CreateDefaultArguments()
        {
            return new Dictionary<string, object>
            {
                { "#retryCount", 20 }
            };
        }

        /// <summary>
        /// SaveRows 행위를 한다
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="tableName"></param>
        /// <param name="source"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        private static int SaveRows<T>(string tableName, IEnumerable<T> source, Dictionary<string, object> args) where T : class
        {
            lock (lockObject)
            {
                if (!ModelRegisterd)
                {
                    var filePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Analyzer.vmodel");
                    if (File.Exists(filePath))
                        InputAccessHelper.RegisterModel("Analyzer", filePath);
                    else
                        InputAccessHelper.RegisterModel("Analyzer", "Analyzer.vmodel");
                    ModelRegisterd = true;
                    ExecutionConfig.AutoRetry = true;
                    ExecutionConfig.AutoRetryCount = 100;
                    ExecutionConfig.MaxRetryForLockedFile = 100;
                    InputAccessHelper.OnSaveError += TryUnlockDatabase;
                }
            }
            return InputAccessHelper.Save<T>("Analyzer", tableName, "Insert", source, args);
        }

        /// <summary>
        /// UpdateRows 행위를 한다
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="tableName"></param>
        /// <param name="source"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        private static int UpdateRows<T>(string tableName, IEnumerable<T> source, Dictionary<string, object> args = null) where T : class
        {
            lock (lockObject)
            {
                if (!ModelRegisterd)
                {
                    var filePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Analyzer.vmodel");
                    if (File.Exists(filePath))
                        InputAccessHelper.RegisterModel("Analyzer", filePath);
                    else
                        InputAccessHelper.RegisterModel("Analyzer", "Analyzer.vmodel");
                    ModelRegisterd = true;
                    ExecutionConfig.AutoRetry = true;
                    ExecutionConfig.AutoRetryCount = 100;
                    ExecutionConfig.MaxRetryForLockedFile = 100;
                    InputAccessHelper.OnSaveError += TryUnlockDatabase;
                }
            }

            return InputAccessHelper.Save<T>("Analyzer", tableName, "Update", source, args);
        }

        /// <summary>
        /// RemoveRows 행위를 한다
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="tableName"></param>
        /// <param name="source"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        private static int RemoveRows<T>(string tableName, IEnumerable<T> source, Dictionary<string, object> args = null) where T : class
        {
            lock (lockObject)
            {
                if (!ModelRegisterd)
                {
                    var filePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Analyzer.vmodel");
                    if (File.Exists(filePath))
                        InputAccessHelper.RegisterModel("Analyzer", filePath);
                    else
                        InputAccessHelper.RegisterModel("Analyzer", "Analyzer.vmodel");
                    ModelRegisterd = true;
                    ExecutionConfig.AutoRetry = true;
                    ExecutionConfig.AutoRetryCount = 100;
                    ExecutionConfig.MaxRetryForLockedFile = 100;
                    InputAccessHelper.OnSaveError += TryUnlockDatabase;
                }
            }

            return InputAccessHelper.Save<T>("Analyzer", tableName, "Remove", source, args);
        }

        /// <summary>
        /// QueryAll 행위를 한다
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="tableName"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        private static IEnumerable<T> QueryAll<T>(string tableName, Dictionary<string, object> args)
        {
            lock (lockObject)
            {
                if (!ModelRegisterd)
                {
                    var filePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Analyzer.vmodel");
                    if (File.Exists(filePath))
                        InputAccessHelper.RegisterModel("Analyzer", filePath);
                    else
                        InputAccessHelper.RegisterModel("Analyzer", "Analyzer.vmodel");
                    ModelRegisterd = true;
                    ExecutionConfig.AutoRetry = true;
                    ExecutionConfig.AutoRetryCount = 100;
                    ExecutionConfig.MaxRetryForLockedFile = 100;
                    InputAccessHelper.OnSaveError += TryUnlockDatabase;
                }
            }
            return InputAccessHelper.Query<T>("Analyzer", tableName, "SelectAll", args);
        }

        /// <summary>
        /// Query 행위를 한다
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="tableName"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        private static IEnumerable<T> Query<T>(string tableName, Dictionary<string, object> args)
        {
            lock (lockObject)
            {
                if (!ModelRegisterd)
                {
                    var filePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Analyzer.vmodel");
                    if (File.Exists(filePath))
                        InputAccessHelper.RegisterModel("Analyzer", filePath);
                    else
                        InputAccessHelper.RegisterModel("Analyzer", "Analyzer.vmodel");
                    ModelRegisterd = true;
                    ExecutionConfig.AutoRetry = true;
                    ExecutionConfig.AutoRetryCount = 100;
                    ExecutionConfig.MaxRetryForLockedFile = 100;
                    InputAccessHelper.OnSaveError += TryUnlockDatabase;
                }
            }
            return InputAccessHelper.Query<T>("Analyzer", tableName, "Select", args);
        }

        /// <summary>
        /// 삭제 행위를 수행한다
        /// </summary>
        /// <param name="tableName">테이블 이름</param>
        /// <param name="args">인자 목록</param>
        /// <returns>성공 시 1, 실패 시 0</returns>
        private static int ExecuteRemoveDataAction(string tableName, Dictionary<string, object> args)
        {
            return ExecuteDataAction(tableName, "Remove", args);
        }

        /// <summary>
        /// 모두 삭제 행위를 수행한다
        /// </summary>
        /// <param name="tableName">테이블 이름</param>
        /// <param name="args">인자 목록</param>
        /// <returns>성공 시 1, 실패 시 0</returns>
        private static int ExecuteRemoveAllDataAction(string tableName, Dictionary<string, object> args)
        {
            return ExecuteDataAction(tableName, "RemoveAll", args);
        }

        /// <summary>
        /// DataAction을 수행한다.
        /// </summary>
        /// <param name="tableName">테이블 이름</param>
        /// <param name="dataActionName">데이터 엑션 이름</param>
        /// <param name="args">인자 목록</param>
        /// <returns>성공 시 1, 실패 시 0</returns>
        private static int ExecuteDataAction(string tableName, string dataActionName, Dictionary<string, object> args)
        {
            lock (lockObject)
            {
                if (!ModelRegisterd)
                {
                    var filePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Analyzer.vmodel");
                    if (File.Exists(filePath))
                        InputAccessHelper.RegisterModel("Analyzer", filePath);
                    else
                        InputAccessHelper.RegisterModel("Analyzer", "Analyzer.vmodel");
                    ModelRegisterd = true;
                    ExecutionConfig.AutoRetry = true;
                    ExecutionConfig.AutoRetryCount = 100;
                    ExecutionConfig.MaxRetryForLockedFile = 100;
                    InputAccessHelper.OnSaveError += TryUnlockDatabase;
                }
            }

            return InputAccessHelper.Save("Analyzer", tableName, dataActionName, args);
        }

        /// <summary>
        /// 데이터베이스 잠금을 방지한다
        /// </summary>
        /// <param name="sender">전송자</param>
        /// <param name="args">이벤트 인자</param>
        /// <returns></returns>
        private static int TryUnlockDatabase(object sender, Alrizo.Task.Model.OnSaveErrorEventArgs args)
        {
            var detail = args.Exception;
            while (detail.InnerException != null)
                detail = detail.InnerException;

            if (detail == null || !(detail is AdoException))
            {
                WebLogger?.Error($@"Failed to execute query
{args.Exception.ToString()}");
                return 0;
            }

            if ((detail as AdoException).ErrorCode != (int)SQLiteErrorCode.SQLITE_BUSY)
            {
                WebLogger?.Error($@"Failed to execute query
{args.Exception.ToString()}");
                return 0;
            }
            lock (lockObject)
            {
                if (tryUnlock)
                    return 0;
                tryUnlock = true;
                InputAccessHelper.OnSaveError -= TryUnlockDatabase;
            }
            var engine = sender as ModelEngine;
            var datasourceName = engine.Inputs.GetItem(args.Key).ActiveAction.DataSource;
            var connectionString = engine.DataSources.GetDataSource(datasourceName).Items.First().ConnectionString;

            WebLogger?.Info("Trying to unlock local database");
            Exception exception = null;
            SQLiteTools.TryUnlock(connectionString, ref exception);
            int result = 0;
            if (exception != null)
            {
                WebLogger?.Info($@"Failed to unlock local database
{exception.ToString()}");
            }
            else
            {
                result = args.Action();
                if (result > 0)
                {
                    WebLogger?.Info("Finished to unlock local database");
                }
                else
                {
                    WebLogger?.Error($@"Failed to execute query after trying to unlock local database
{args.Exception.ToString()}");
                }
            }
            lock (lockObject)
            {
                InputAccessHelper.OnSaveError += TryUnlockDatabase;
                tryUnlock = false;
            }
            return result;
        }

        /// <summary>
        /// 고유 이름을 구한다
        /// </summary>
        /// <param name="baseName">베이스 이름</param>
        /// <param name="names">이름 목록</param>
        /// <returns>고유 이름</returns>
        internal static string GetUniqueName(string baseName, string[] names)
        {
            var name = baseName;
            var index = 0;
            while (names.Contains(name))
            {
                index++;
                name = $"{baseName}_{index}";
            }
            return name;
        }

        /// <summary>
        /// 웹 서비스 로그 내용을 작성한다
        /// </summary>
        /// <param name="args">Key, Value 쌍으로 이루어진 인자 목록</param>
        /// <returns>웹 서비스 로그 내용</returns>
        internal static string ToOperationInfo(params string[] args)
        {
            var info = new StringBuilder();
            for (var i = 0; i < args.Length; i += 2)
            {
                if (info.Length > 0)
                    info.Append(", ");
                if (i == args.Length - 1)
                    info.Append(args[i]);
                else
                    info.AppendFormat("{0}: {1}", args[i], args[i + 1]);
            }
            return info.ToString();
        }

        /// <summary>
        /// 시나리오 오퍼레이션을 구한다.
        /// </summary>
        /// <param name="guid">GUID</param>
        /// <returns>시나리오 오퍼레이션</returns>
        internal static string ToScenarioOperationInfo(string guid)
        {
            return ToOperationInfo("Guid", guid);
        }

        /// <summary>
        /// 시나리오 오퍼레이션을 구한다.
        /// </summary>
        /// <param name="scenarioName">시나리오 이름</param>
        /// <param name="guid">GUID</param>
        /// <returns>시나리오 오퍼레이션</returns>
        internal static string ToScenarioOperationInfo(string scenarioName, string guid)
        {
            return ToOperationInfo("ScenarioName", scenarioName, "Guid", guid);
        }

        #endregion
    }
}
