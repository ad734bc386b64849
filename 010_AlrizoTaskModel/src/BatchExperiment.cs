/*
 * Runs an experiment once for each combination of its batch arguments' values, and stores those
 * arguments with the base experiment data. Both Run overloads first have every BatchArgumentInfo
 * build its value array. They then multiply the non-empty array lengths into a run count and loop
 * that many times. On each pass they call UpdateArgs on selected arguments against one working
 * dictionary and pass it to the single-run Run inherited from Experiment, labelling the result
 * with the arguments' current values in parentheses. Serialize and Deserialize must keep the same
 * order: base data, version, argument list.
 */
using Alrizo.Common;
using Alrizo.Serialization.Compact;
using Alrizo.Task.Framework;
using System;
using System.Collections.Generic;

namespace Alrizo.Task.Model
{
    /// <summary>
    /// 描述批量试验的调度方式批量仿真的试验
    /// </summary>
    [Serializable]
    public class BatchExperiment : Experiment
    {
        /// <summary>
        /// Version written after the base data; Deserialize reads a version back but does not
        /// compare it.
        /// </summary>
        private static int SerialVersion = Versioning.BuildVersion(1, 0, 0, 0);

        /// <summary>
        /// 批量试验参数
        /// </summary>
        private List<BatchArgumentInfo> batchArgs;

        /// <summary>
        /// 反序列化
        /// </summary>
        /// <param name="archive"></param>
        protected override void Deserialize(DeserializationArchive archive)
        {
            // Base data is read first because Serialize writes it first, and reading must follow
            // the exact write order.
            base.Deserialize(archive);

            archive.ReadVersion();

            batchArgs = archive.ReadCompacts<BatchArgumentInfo, List<BatchArgumentInfo>>();
        }

        /// <summary>
        /// 序列化
        /// </summary>
        /// <param name="archive"></param>
        protected override void Serialize(SerializationArchive archive)
        {
            base.Serialize(archive);
            archive.Write(SerialVersion);
            archive.WriteCompacts(batchArgs);
        }

        private BatchExperiment() { }

        /// <summary>
        /// 初始化批量任务
        /// </summary>
        /// <param name="engine"></param>
        /// <param name="name"></param>
        public BatchExperiment(ModelEngine engine, string name) : base(engine, name) { }

        /// <summary>
        /// 批量试验参数
        /// </summary>
        public List<BatchArgumentInfo> BatchArgs
        {
            get
            {
                // Creating the list lazily means the getter never returns null, so callers can add
                // arguments without a null check.
                if (batchArgs == null)
                {
                    batchArgs = new List<BatchArgumentInfo>();
                }
                return batchArgs;
            }
        }

        /// <summary>
        /// 克隆
        /// </summary>
        /// <param name="other"></param>
        public override void Assign(Experiment other)
        {
            base.Assign(other);

            // When other is not a BatchExperiment, only the base fields are copied and this
            // experiment's batch arguments are left as they were.
            if (other is BatchExperiment)
            {
                if (batchArgs != null)
                {
                    batchArgs.Clear();
                }

                BatchExperiment otherBatch = other as BatchExperiment;
                if (otherBatch.batchArgs != null && otherBatch.batchArgs.Count > 0)
                {
                    foreach (var item in otherBatch.batchArgs)
                    {
                        // Adds clones rather than the other experiment's own objects; BatchArgs
                        // creates the list here if it was null.
                        BatchArgs.Add(item.Clone());
                    }
                }
            }
        }

        /// <summary>
        /// 运行批量仿真试验
        /// </summary>
        /// <param name="taskService"></param>
        /// <param name="monitor"></param>
        /// <param name="taskIsolation"></param>
        /// <param name="withLinkModels"></param>
        /// <returns></returns>
        public override ExperimentResult[] Run(ITaskService taskService, IProgressMonitor monitor, TaskIsolation taskIsolation, bool withLinkModels, IDictionary<string, object> exArgs, bool updateModel = false)
        {
            // True when there are no batch arguments; count then stays 1, giving one run with an
            // empty result name.
            var normalRun = batchArgs == null || batchArgs.Count == 0;
            List<ExperimentResult> expResults = new List<ExperimentResult>();

            int count = 1;
            ////构造试验参数
            if (!normalRun)
            {
                foreach (var batchArg in batchArgs)
                {
                    // Every argument builds its values before the counting loop below, because the
                    // count is read from the Arguments arrays.
                    batchArg.BuildArguments(this);
                }
                foreach (var batchArg in batchArgs)
                {
                    if (batchArg.Arguments != null && batchArg.Arguments.Length != 0)
                    {
                        // Count is the product of the non-empty lengths; lengths 2 and 3 give 6.
                        // Null or empty arrays are skipped, so they neither add runs nor zero the
                        // count.
                        count *= batchArg.Arguments.Length;
                    }
                }
            }

            // One working dictionary is shared by every run, so a value written by UpdateArgs
            // stays in place until that argument is updated again.
            IDictionary<string, object> exArgsCopy = InitArguments(CopyArguments(), exArgs);
            //批量试验
            for (int i = 0; i < count; i++)
            {
                string resultName = string.Empty;
                if (!normalRun)
                {
                    Dictionary<string, object> currUpdateInfos = new Dictionary<string, object>();
                    // Stride is the product of the lengths of earlier non-empty arguments. With
                    // lengths 2 and 3, the first argument has stride 1 and is updated on every
                    // pass; the second has stride 2 and is updated at i = 0, 2 and 4.
                    int stride = 1;
                    //更新当前试验参数
                    foreach (var batchArg in batchArgs)
                    {
                        if (batchArg.Arguments != null && batchArg.Arguments.Length != 0)
                        {
                            // Each non-empty batch argument advances only when all earlier ones
                            // have gone through their values, so every combination gets one run.
                            if (i % stride == 0)
                            {
                                batchArg.UpdateArgs(exArgsCopy);
                            }
                            stride *= batchArg.Arguments.Length;
                            // Every non-empty argument records its current value whether or not it
                            // was updated on this pass, so the name covers the whole combination.
                            SetCurrUpdateInfo(currUpdateInfos, batchArg);
                        }
                    }
                    // If every argument had an empty array, nothing is recorded and the name is
                    // "()".
                    resultName = GetResultName(currUpdateInfos);
                }

                //运行次试验
                ExperimentResult expResult = Run(taskService, monitor, exArgsCopy, taskIsolation, withLinkModels, resultName);
                expResults.Add(expResult);

            }
            return expResults.ToArray();
        }

        /// <summary>
        /// 运行批量仿真试验
        /// </summary>
        /// <param name="taskService"></param>
        /// <param name="monitor"></param>
        /// <param name="taskIsolation"></param>
        /// <param name="withLinkModels"></param>
        /// <returns></returns>
        public override ExperimentResult[] Run(ITaskService taskService, IProgressMonitor monitor, TaskIsolation taskIsolation, bool withLinkModels)
        {
            var normalRun = batchArgs == null || batchArgs.Count == 0;
            List<ExperimentResult> expResults = new List<ExperimentResult>();

            int count = 1;
            //构造试验参数
            if (!normalRun)
            {
                foreach (var batchArg in batchArgs)
                {
                    batchArg.BuildArguments(this);
                }
                foreach (var batchArg in batchArgs)
                {
                    if (batchArg.Arguments != null && batchArg.Arguments.Length != 0)
                    {
                        count *= batchArg.Arguments.Length;
                    }
                }
            }
            // Copies Arguments into a new dictionary with case-insensitive keys, so batch updates
            // change the copy rather than the experiment's own Arguments; the copy is reused
            // across all passes.
            Dictionary<string, object> expArgs = new Dictionary<string, object>(Arguments, StringComparer.CurrentCultureIgnoreCase);
            //批量试验
            for (int i = 0; i < count; i++)
            {
                string resultName = string.Empty;
                if (!normalRun)
                {
                    Dictionary<string, object> currUpdateInfos = new Dictionary<string, object>();
                    int stride = 1;
                    //更新当前试验参数
                    foreach (var batchArg in batchArgs)
                    {
                        if (batchArg.Arguments != null && batchArg.Arguments.Length != 0)
                        {
                            // Same stride rule as the other overload: an argument is updated only
                            // when i is a multiple of the product of earlier non-empty lengths.
                            if (i % stride == 0)
                            {
                                batchArg.UpdateArgs(expArgs);
                            }
                            stride *= batchArg.Arguments.Length;
                            SetCurrUpdateInfo(currUpdateInfos, batchArg);
                        }
                    }

                    resultName = GetResultName(currUpdateInfos);
                }

                //运行次试验
                ExperimentResult expResult = Run(taskService, monitor, expArgs, taskIsolation, withLinkModels, resultName);
                expResults.Add(expResult);

            }
            return expResults.ToArray();
        }


        /// <summary>
        /// 获取结果名称
        /// </summary>
        /// <param name="infos"></param>
        /// <returns></returns>
        private string GetResultName(Dictionary<string, object> infos)
        {
            // Example: values " 1 " and "a" give "(1, a)".
            return "(" + CreateResultName(infos) + ")";
        }

        private string CreateResultName(Dictionary<string, object> infos)
        {
            string result = string.Empty;
            foreach (var item in infos.Values)
            {
                // Values are joined, trimmed, in the dictionary's enumeration order. While the
                // result is still empty, a value is placed without a separator, so a value that
                // trims to nothing leaves no comma.
                if (string.IsNullOrEmpty(result))
                {
                    result = item.ToString().Trim();
                }
                else
                {
                    result = result + ", " + item.ToString().Trim();
                }
            }
            return result;
        }

        /// <summary>
        /// 记录当前试验参数
        /// </summary>
        /// <param name="infos"></param>
        /// <param name="updateInfo"></param>
        private void SetCurrUpdateInfo(Dictionary<string, object> infos, BatchArgumentInfo updateInfo)
        {
            // Add throws ArgumentException if two batch arguments share a Name.
            infos.Add(updateInfo.Name, updateInfo.CurrUpdateValue);
        }
    }
}
