using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Alrizo.Common;
using Alrizo.Task.Framework;

namespace Alrizo.Task.Analyzer
{
    /// <summary>
    /// Runs an execution of a scenario: the base model run (unless skipped), then one run per
    /// combination of the enabled factor levels. Each run gets its model and inputs, runs its
    /// model, and has its custom run outputs and KPIs evaluated. Configuration variables are
    /// evaluated at each event. DynamicScenarioExecutor runs in loops on top of this.
    /// </summary>
    public class ScenarioExecutor : IScenarioExecutor
    {
        protected IAnalysisContext context;
        protected IInputGenerator inputGenerator;
        protected List<IRun> runs;

        private volatile bool stopRequested;
        private int generatedRuns;
        private readonly List<IRun> runningRuns = new List<IRun>();

        public ScenarioExecutor()
        {
        }

        public ITaskExecutionContext TaskContext { get; set; }

        public IAnalysisContext Context => context;

        public IInputGenerator InputGenerator => inputGenerator;

        public List<IRun> Runs => runs;

        /// <summary>
        /// The current values of the scenario's configuration variables, by name.
        /// </summary>
        public Dictionary<string, object> ConfigurationValues { get; } = new Dictionary<string, object>();

        public virtual IRun[] Execute(ITaskExecutionContext tctx, ITaskService taskService, IProgressMonitor monitor, TaskIsolation taskIsolation, IExecution execution)
        {
            this.TaskContext = tctx;
            this.context = CreateAnalysisContext(execution, monitor, tctx?.Arguments);
            IExecutionOption option = execution.Option;

            inputGenerator = new InputGenerator(this);
            runs = new List<IRun>();

            monitor?.Info(string.Format("Starting '{0}' ...{1}", execution, DateTime.Now));

            execution.SetState(ExecutionState.Initializing);
            OnInitialized();
            EvaluateConfigurationVariables(context, EventType.OnInitialize);
            execution.SetState(ExecutionState.Initialized);

            bool terminate = false;
            if (option.BaseModelRunType != BaseModelRunType.Skip)
            {
                execution.SetState(ExecutionState.CreatingBaseRun);
                var baseRun = CreateRun(execution, true);
                baseRun.SetState(RunState.Created);
                execution.SetState(ExecutionState.CreatedBaseRun);

                execution.SetState(ExecutionState.ExecutingBaseRun);
                Execute(taskService, monitor, taskIsolation, execution, new List<IRun> { baseRun }, context, false, out terminate);
                runs.Add(baseRun);
                execution.SetState(ExecutionState.ExecutedBaseRun);
            }

            if (!terminate)
            {
                var count = ((AnalysisContext)context).CalculatedRunCount - (option.BaseModelRunType != BaseModelRunType.Skip ? 1 : 0);
                execution.SetState(ExecutionState.CreatingRuns);
                var runsToExecute = new List<IRun>();
                for (int i = 0; i < count; i++)
                {
                    var run = CreateRun(execution, false);
                    run.SetState(RunState.Created);
                    runsToExecute.Add(run);
                }
                execution.SetState(ExecutionState.CreatedRuns);

                execution.SetState(ExecutionState.ExecutingRuns);
                if (option.ThreadCount > 1)
                    ExecuteInThread(taskService, monitor, taskIsolation, execution, runsToExecute, option.ThreadCount, context, true, out terminate);
                else
                    Execute(taskService, monitor, taskIsolation, execution, runsToExecute, context, true, out terminate);
                runs.AddRange(runsToExecute);
                execution.SetState(ExecutionState.ExecutedRuns);
            }

            execution.SetState(ExecutionState.Finalizing);
            OnEndExecution(execution);
            execution.SetState(ExecutionState.Finalized);

            EvaluateConfigurationVariables(context, EventType.OnDone);
            OnDone();

            execution.SetState(ExecutionState.Idle);
            monitor?.Info(string.Format("Done '{0}' ...{1}", execution, DateTime.Now));

            return runs.OrderBy(x => x.Index).ToArray();
        }

        protected virtual IAnalysisContext CreateAnalysisContext(IExecution execution, IProgressMonitor monitor, IDictionary<string, object> args)
        {
            return new AnalysisContext(this, execution, monitor, args);
        }

        /// <summary>
        /// The base run works on the base model itself with RunDirectly, on a copy otherwise.
        /// </summary>
        protected virtual IRun CreateRun(IExecution execution, bool isBaseModel)
        {
            if (isBaseModel)
                return execution.CreateBaseRun(execution.Option.BaseModelRunType != BaseModelRunType.RunDirectly);
            return execution.CreateRun();
        }

        /// <summary>
        /// Prepares and runs the runs one after the other. With checkEndCondition the execution's
        /// end condition is checked after each run; when it holds, or a stop was asked for, the
        /// remaining runs are left out and terminate is set.
        /// </summary>
        protected void Execute(ITaskService taskService, IProgressMonitor monitor, TaskIsolation taskIsolation, IExecution execution, List<IRun> runsToExecute, IAnalysisContext context, bool checkEndCondition, out bool terminate)
        {
            terminate = false;
            foreach (var run in runsToExecute)
            {
                if (stopRequested || ((AnalysisContext)context).Token.IsCancellationRequested)
                {
                    run.SetState(RunState.Aborted);
                    terminate = true;
                    continue;
                }
                PrepareRun(run, context);
                ExecuteRun(taskService, monitor, taskIsolation, run, context);
                if (checkEndCondition && HasEndCondition(context) && context.IsDone())
                {
                    terminate = true;
                    stopRequested = true;
                }
            }
        }

        /// <summary>
        /// Prepares the runs one after the other (inputs are generated in order), then runs them on
        /// up to threadCount threads, each with its own copy of the context.
        /// </summary>
        protected void ExecuteInThread(ITaskService taskService, IProgressMonitor monitor, TaskIsolation taskIsolation, IExecution execution, List<IRun> runsToExecute, int threadCount, IAnalysisContext context, bool checkEndCondition, out bool terminate)
        {
            foreach (var run in runsToExecute)
            {
                PrepareRun(run, context);
                run.SetState(RunState.WaitingThread);
            }

            var done = false;
            var parallel = new ParallelOptions { MaxDegreeOfParallelism = threadCount };
            Parallel.ForEach(runsToExecute, parallel, (run, state) =>
            {
                if (stopRequested || ((AnalysisContext)context).Token.IsCancellationRequested)
                {
                    run.SetState(RunState.Aborted);
                    done = true;
                    state.Stop();
                    return;
                }
                var runContext = ((AnalysisContext)context).Clone();
                ExecuteRun(taskService, monitor, taskIsolation, run, runContext);
                if (checkEndCondition && HasEndCondition(runContext) && runContext.IsDone())
                {
                    done = true;
                    stopRequested = true;
                    state.Stop();
                }
            });
            terminate = done;
        }

        /// <summary>
        /// An execution without an end condition text (the empty expression) runs all its runs.
        /// </summary>
        private static bool HasEndCondition(IAnalysisContext context)
        {
            var condition = context.Option.EndCondition;
            return condition != null && !ReferenceEquals(condition, Expression.Empty)
                && !(condition is Expression expression && string.IsNullOrWhiteSpace(expression.Text));
        }

        private void PrepareRun(IRun run, IAnalysisContext context)
        {
            context.ErrorLog = null;
            // The run's model is copied first; the context publishes the run's values (its
            // arguments among them) from that model.
            run.SetState(RunState.PreparingModel);
            inputGenerator.PrepareModel(context, run);
            run.SetState(RunState.PreparedModel);
            ((AnalysisContext)context).SetCurrentRun(run);

            run.SetState(RunState.GeneratingInput);
            GenerateInput(inputGenerator, run, context);
            run.SetState(RunState.GeneratedInput);
            // What the model's copy and the input generation logged (a level that the argument's
            // type does not take) stays on the run, so it ends in Error.
            run.ErrorLog = context.ErrorLog;
        }

        /// <summary>
        /// Runs the run's model, then evaluates the custom run outputs and the KPIs on it. A
        /// failure is kept in the run's error log and ends the run in the Error state.
        /// </summary>
        private void ExecuteRun(ITaskService taskService, IProgressMonitor monitor, TaskIsolation taskIsolation, IRun run, IAnalysisContext context)
        {
            var actx = (AnalysisContext)context;
            actx.SetCurrentRun(run);
            lock (runningRuns)
                runningRuns.Add(run);
            try
            {
                EvaluateConfigurationVariables(context, EventType.BeforeRun);
                context.ErrorLog = null;
                run.Execute(taskService, monitor, taskIsolation, context);
                run.EndTime = DateTime.Now;
                if (!string.IsNullOrEmpty(context.ErrorLog))
                    run.ErrorLog = context.ErrorLog;
                actx.SetCurrentRun(run);

                run.SetState(RunState.CollectingRunOutputs);
                foreach (var output in context.Scenario.CustomRunOutputs.OrderBy(x => x.Sequence))
                {
                    var table = output.EvaluateOnEnd(context);
                    if (table != null)
                    {
                        using (var accessor = run.LocalAccessorFor(output.Name, DataStorageType.CustomRunOutput))
                            accessor.Save(table);
                    }
                }
                run.SetState(RunState.CollectedRunOutputs);

                run.SetState(RunState.EvaluatingKpis);
                foreach (var kpi in context.Scenario.KPIs.OrderBy(x => x.Sequence))
                    run.KPIs[kpi.Name] = kpi.Evaluate(context);
                run.SetState(RunState.EvaluatedKpis);

                EvaluateConfigurationVariables(context, EventType.AfterRun);
                run.IsSuccess = string.IsNullOrEmpty(run.ErrorLog);
                run.SetState(run.IsSuccess ? RunState.Done : RunState.Error);
            }
            catch (Exception ex)
            {
                run.ErrorLog = ex.ToString();
                run.IsSuccess = false;
                run.SetState(RunState.Error);
                monitor?.Info(string.Format("Run '{0}' failed: {1}", run, ex.Message));
            }
            finally
            {
                lock (runningRuns)
                    runningRuns.Remove(run);
            }
        }

        /// <summary>
        /// Generates the run's inputs: the level of each enabled factor that the run takes is noted
        /// in its factors, the inputs are written, and the generator moves on to the next
        /// combination. A factor whose level is a list of values (an argument or target factor)
        /// takes the value of the run's place: each value comes once for every combination of the
        /// generators' level sets.
        /// </summary>
        protected virtual void GenerateInput(IInputGenerator generator, IRun run, IAnalysisContext context)
        {
            if (!run.IsBaseModel)
            {
                int place = generatedRuns++;
                foreach (var factor in generator.Factors)
                    place /= factor.Factor.FactorLevels.Count;
                foreach (var factor in generator.Factors)
                {
                    var levels = factor.CurrentFactorLevels;
                    if (levels is Levels list && list.LevelsList.Count > 0)
                    {
                        run.Factors[factor.Factor.Name] = list.LevelsList[place % list.LevelsList.Count];
                        place /= list.LevelsList.Count;
                    }
                    else
                        run.Factors[factor.Factor.Name] = levels is SetLevels set ? set.Name : levels?.ToString();
                }
            }
            generator.Generate(context, run, true, !run.IsBaseModel);
        }

        /// <summary>
        /// Evaluates the configuration variables' expressions of the event and keeps their values.
        /// </summary>
        protected void EvaluateConfigurationVariables(IAnalysisContext context, EventType eventType)
        {
            var actx = context as AnalysisContext;
            if (actx != null)
                actx.EventType = eventType;
            foreach (var variable in context.Scenario.ConfigurationVariables.Values.OfType<ConfigurationVariable>())
            {
                IExpression expression;
                switch (eventType)
                {
                    case EventType.OnInitialize: expression = variable.InitialExpression; break;
                    case EventType.BeforeRun: expression = variable.BeforeRunExpression; break;
                    case EventType.AfterRun: expression = variable.AfterRunExpression; break;
                    case EventType.BeforeLoop: expression = variable.BeforeLoopExpression; break;
                    case EventType.AfterLoop: expression = variable.AfterLoopExpression; break;
                    default: expression = null; break;
                }
                if (expression == null || ReferenceEquals(expression, Expression.Empty))
                    continue;
                lock (ConfigurationValues)
                    ConfigurationValues[variable.Name] = expression.Eval(context)?.Value;
            }
            actx?.ResetExpressionValues();
        }

        protected virtual void OnInitialized()
        {
        }

        protected virtual void OnBeginLoop(List<IRun> runs, IAnalysisContext context)
        {
        }

        protected virtual void OnEndLoop(List<IRun> runs, IAnalysisContext context)
        {
        }

        /// <summary>
        /// The execution's own outputs (DefaultReport among them) are evaluated over its runs and
        /// kept in its CustomExecutionOutputs.
        /// </summary>
        protected virtual void OnEndExecution(IExecution execution)
        {
            execution.RecalculateExpression(ComponentType.CustomExecutionOutputs, execution.Scenario.CustomExecutionOutputs.GetItemList().ToList());
        }

        protected virtual void OnDone()
        {
        }

        /// <summary>
        /// No further run starts, and the running runs are asked to stop.
        /// </summary>
        public virtual void StopGracefully()
        {
            stopRequested = true;
            lock (runningRuns)
            {
                foreach (var run in runningRuns.OfType<Run>())
                    run.StopInternal();
            }
        }

        public virtual TargetDefinition[] GetTargetDefinitions()
        {
            var model = context?.Scenario?.BaseModel;
            return model?.TargetDefinition == null ? new TargetDefinition[0] : new[] { model.TargetDefinition };
        }
    }
}
