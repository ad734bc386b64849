/*
 * Runs a pegging flow as a sorted work queue. Incoming targets become first-stage inputs, which
 * are optionally merged and then sorted. Each pass removes the head input and runs its current
 * stage. The outputs are split, held back by align key, moved to the finished list when they have
 * no next stage, or inserted back into the queue in sorted order. When the queue empties, targets
 * released from align groups refill it. After the loop, held align groups join the finished list,
 * and every flow whose stage ran is told it is done.
 */
using Alrizo.RuleFlow;
using Alrizo.Task.Execution;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System;
using Alrizo.DataActions;

namespace Alrizo.TorraTec.Pegging
{
    /// <summary>
    /// Per-run state lives in fields that Execute overwrites at its start and Flush or Dispose
    /// later clears.
    /// </summary>
    internal class PegFlowExecuter : IFlowExecuter, IDisposable
    {
        private IEngine engine;

        private IList<IStageTargetGroup> _targetList;
        /// <summary>
        /// Work queue kept ordered by the flow comparer; index 0 is always the next input to run.
        /// </summary>
        private List<IStageTargetGroup> _stageInputList;
        /// <summary>
        /// Targets held back per align key until the run interface names that key for release.
        /// </summary>
        private Dictionary<object, List<PegPart>> _alignList;
        /// <summary>
        /// Distinct flow keys of every stage that ran, kept for Flush.
        /// </summary>
        private List<string> _flowKeyList;

        public IList<IStageTargetGroup> InputList { get { return _targetList; } }

        public IList<IStageTargetGroup> ScheduleList { get { return _stageInputList; } }

        /// <summary>
        /// Falls back to the default comparer when the engine supplies none.
        /// </summary>
        public IComparer<IStageTargetGroup> Comparer { get { return engine.TargetGroupComparer ?? Comparer<IStageTargetGroup>.Default; } }


        public PegFlowExecuter(IEngine engine)
        {
            this.engine = engine;
        }

        /// <summary>
        /// Peggingを実行する
        /// </summary>
        /// <param name="flow">実行するフロー</param>
        /// <param name="targetList">前工程までのターゲットのリスト</param>
        public IList<IStageTargetGroup> Execute(IFlow flow, IList<IStageTargetGroup> targetList)
        {
            // The begin and end hooks dereference pegFlow, so flow is expected to be a PegFlow.
            var pegFlow = flow as PegFlow;
            _targetList = targetList;
            _stageInputList = ScheduleFirstStage(flow, targetList);
            _alignList = new Dictionary<object, List<PegPart>>();
            var finishedList = new List<IStageTargetGroup>();
            _flowKeyList = new List<string>();
            // Merging runs before the empty check, so a merger that returns nothing also triggers
            // the warning.
            MergeByTargetMerger(flow);
            if (_stageInputList.Count == 0)
            {
                ModelContext.Current.ErrorLister.Write(ErrorType.Warning, Strings.CAT_PEG_RUN, Strings.WARN_NO_PEGGING_TARGET);
                return finishedList.Cast<IStageTargetGroup>().ToList();
            }

            // フローの実行前処理
            if (pegFlow.OnBeginFlowFunction != null)
            {
                pegFlow.OnBeginFlowFunction(pegFlow);
            }

            // 初段の入力をソートする
            _stageInputList.Sort(GetStageTargetGroupComparer(flow));

            // Peggingの実行回数の上限は ターゲット数 * engine preset回数 * 最大Pegging回数
            long executionLimit = GetExecutionLimit(flow as PegFlow);
            long executionCount = 0;

            while (_stageInputList.Count > 0)
            {
                if (executionCount >= executionLimit)
                {
                    // Hitting the limit returns early, skipping the align groups, the split, the
                    // end hook and Flush.
                    ModelContext.Current.ErrorLister.Write(ErrorType.Warning, Strings.CAT_PEG_RUN, Strings.WARN_PEGGING_OVER_FLOW);
                    return finishedList;
                }
                // The in-stage merge runs on every pass, before the head is chosen.
                MergeByTargetMergerInStage(flow);
                var stageInput = SelectInput();
                var currentStage = stageInput.CurrentStage;
                StoreFlowKey(currentStage);
                // A stage returning null is treated as producing no outputs.
                IEnumerable<IStageTargetGroup> executeTargets = stageInput.CurrentStage.Execute(stageInput) ?? Enumerable.Empty<IStageTargetGroup>();
                executeTargets = SplitTargetsInStage(flow, executeTargets);
                // Align filtering runs before the finished check, so an aligned target is held
                // even when it has no next stage. FilterFinished is lazy, so finished targets are
                // only collected while AddNewStateInputs enumerates them.
                var outputs = FilterAlign(flow, executeTargets);
                outputs = FilterFinished(outputs, finishedList);
                AddNewStateInputs(flow, outputs);
                // Released align groups are only fed back once the queue is fully drained.
                if (_stageInputList.Count == 0)
                {
                    var relaseTargetList = GetRelease(flow);
                    if (relaseTargetList != null)
                    {
                        _stageInputList.AddRange(relaseTargetList);
                    }
                }
                executionCount++;
            }
            // Groups never released still end up in the result; released ones were already removed
            // from the dictionary.
            foreach (var targetlist in _alignList.Values)
            {
                finishedList.AddRange(targetlist);
            }
            if (flow.TargetMerger != null)
            {
                SplitTargets(flow, finishedList);
            }
            // フローの実行後処理
            if (pegFlow.OnEndFlowFunction != null)
            {
                pegFlow.OnEndFlowFunction(pegFlow);
            }

            Flush(flow);
            // Forces a full garbage collection after every completed run.
            GC.Collect();
            return finishedList;
        }

        /// <summary>
        /// Iterator with a side effect: targets without a next stage are added to finishedList only
        /// as the result is enumerated.
        /// </summary>
        private IEnumerable<IStageTargetGroup> FilterFinished(IEnumerable<IStageTargetGroup> outputs, List<IStageTargetGroup> finishedList)
        {
            if (outputs == null)
            {
                yield break;
            }
            foreach (var target in outputs)
            {
                if (target.CurrentStage == null)
                {
                    finishedList.Add(target);
                }
                else
                {
                    yield return target;
                }
            }
        }

        private IComparer<IStageTargetGroup> GetStageTargetGroupComparer(IFlow flow)
        {
            return flow.TargetComparer ?? Comparer;
        }

        /// <summary>
        /// 初期入力に対してペギング先ターゲットのマージを行います
        /// </summary>
        private void MergeByTargetMerger(IFlow flow)
        {
            if (flow.TargetMerger == null)
            {
                return;
            }
            // ToList gives the queue its own list, which later sorting and insertion modify.
            var results = flow.TargetMerger.Merge(flow.Name, null, null, _stageInputList).ToList();
            _stageInputList = results;
        }

        /// <summary>
        /// 結果に対してペギング先ターゲットの分割を行います
        /// </summary>
        /// <param name="flow"></param>
        /// <param name="targetList"></param>
        private void SplitTargets(IFlow flow, List<IStageTargetGroup> targetList)
        {
            if (flow.TargetMerger == null)
            {
                return;
            }
            // The list is refilled in place, so the caller's finishedList reference sees the split
            // results.
            var results = flow.TargetMerger.Split(flow.Name, null, null, targetList);
            targetList.Clear();
            targetList.AddRange(results);
        }

        /// <summary>
        /// ペギング先ステージへ入る前にターゲットを結合します
        /// </summary>
        private void MergeByTargetMergerInStage(IFlow flow)
        {
            if (flow.TargetMergerInStage == null)
            {
                return;
            }
            // The merged result replaces the queue only when the count changes. For example, 5
            // inputs merged into 3 are re-sorted and kept, while 5 staying 5 leaves the original
            // queue untouched.
            var befor = _stageInputList.Count();
            var results = flow.TargetMergerInStage.Merge(flow.Name, null, null, _stageInputList);
            if (befor != results.Count())
            {
                // ペギング対象の入替があるので再ソートする
                results = results.OrderBy(x => x, GetStageTargetGroupComparer(flow));
                _stageInputList = results.ToList();
            }
        }

        /// <summary>
        /// ペギング先ステージで分割されたターゲットをそれぞれペギングするようにします
        /// </summary>
        private IEnumerable<IStageTargetGroup> SplitTargetsInStage(IFlow flow, IEnumerable<IStageTargetGroup> targetList)
        {
            if (flow.TargetMergerInStage == null)
            {
                return targetList;
            }
            // Materialized so the split runs once, not on each enumeration.
            var results = flow.TargetMergerInStage.Split(flow.Name, null, null, targetList);
            return results.ToList();
        }

        /// <summary>
        /// 前工程までのターゲットに対して、ペギングの初段ステージの入力を生成します
        /// </summary>
        private List<IStageTargetGroup> ScheduleFirstStage(IFlow flow, IList<IStageTargetGroup> targetList)
        {
            List<IStageTargetGroup> firstStageTargetList = new List<IStageTargetGroup>();
            foreach (var target in targetList)
            {
                // One target can yield several first-stage inputs, or none when null is returned.
                var splitTargets = flow.SelectFirst(target); // Peggingの初段のステージを取得
                if (splitTargets != null)
                {
                    foreach (var splitTarget in splitTargets)
                    {
                        // ステージが存在しない場合は排除する
                        if (splitTarget.CurrentStage != null)
                        {
                            firstStageTargetList.Add(splitTarget);
                        }
                    }
                }
            }
            return firstStageTargetList;
        }

        /// <summary>
        /// ステージから出力されたターゲットを各状態の入力として登録する
        /// </summary>
        /// <param name="newList"></param>
        private void AddNewStateInputs(IFlow flow, IEnumerable<IStageTargetGroup> newList)
        {
            foreach (var target in newList)
            {
                // Sorted insertion depends on the queue already being in comparer order. That
                // order comes from the initial Sort, the re-sort after merging, and these
                // insertions. For example, with keys [1,3,5] and a target of 4, BinarySearch
                // returns ~2. The complement gives 2, so the queue becomes [1,3,4,5].
                int index = _stageInputList.BinarySearch(target, GetStageTargetGroupComparer(flow));
                if (index < 0)
                {
                    // When an equal element is found, the new target is inserted at that element's
                    // index, ahead of it.
                    index = ~index;
                }
                _stageInputList.Insert(index, target);
            }
        }

        /// <summary>
        /// 入力を取得する
        /// </summary>
        /// <returns>PeggingStageInput</returns>
        private IStageTargetGroup SelectInput()
        {
            // Remove searches from the start, so it finds this item at index 0.
            var stageInput = _stageInputList[0];
            _stageInputList.Remove(stageInput);
            return stageInput;
        }

        /// <summary>
        /// アラインキーを持つターゲットの出力を抑止する。
        /// 抑止したターゲットは、アラインによる「同時に前に来るターゲット」として保持する
        /// </summary>
        /// <param name="outputs"></param>
        private IEnumerable<IStageTargetGroup> FilterAlign(IFlow flow, IEnumerable<IStageTargetGroup> outputs)
        {
            List<IStageTargetGroup> peggedResults = new List<IStageTargetGroup>();
            foreach (var target in outputs)
            {
                // A non-null align key diverts the target into its align group instead of the
                // output.
                var alignKey = PeggerModelRunInterface.Instance.GetAlignKey(flow.Name, target as PegPart);
                if (alignKey != null)
                {
                    if (!_alignList.TryGetValue(alignKey, out List<PegPart> list))
                    {
                        // The group list is created on first use of a key.
                        _alignList[alignKey] = list = new List<PegPart>();
                    }
                    list.Add(target as PegPart);
                }
                else
                {
                    peggedResults.Add(target);
                }
            }
            return peggedResults.AsEnumerable();
        }

        /// <summary>
        /// アラインから解放されたターゲットのリストを取得します
        /// </summary>
        private IEnumerable<IStageTargetGroup> GetRelease(IFlow flow)
        {
            List<IStageTargetGroup> relaseTargetList = new List<IStageTargetGroup>();
            // The interface sees the whole dictionary and picks the keys to release; keys it
            // returns that are not present are ignored.
            var alignReleaseKeyList = PeggerModelRunInterface.Instance.GetReleaseKey(flow.Name, _alignList);
            if (alignReleaseKeyList != null)
            {
                foreach (var alignKey in alignReleaseKeyList)
                {
                    if (_alignList.TryGetValue(alignKey, out List<PegPart> list))
                    {
                        relaseTargetList.AddRange(list);
                        // Removing the key keeps the group from being added again to the final
                        // result.
                        _alignList.Remove(alignKey);
                    }
                }
            }
            return relaseTargetList;
        }

        /// <summary>
        /// Peggingの実行回数の上限
        /// </summary>
        private long GetExecutionLimit(PegFlow flow)
        {
            var prop = Alrizo.TorraTec.DataModel.TorratecConfiguration.Instance;
            // -1 marks a missing or non-positive configured maximum.
            long maxCount = prop != null && prop.MaxPeggingCount > 0 ? prop.MaxPeggingCount : -1L;

            var peggingInterface = PeggerModelBuildInterface.Instance;

            // For example, 10 inputs with PresetCount 3 and MaxPeggingCount 100 give 3000 passes.
            // A maxCount of -1 makes the product negative, which means no limit.
            long executionLimit = _stageInputList.Count * engine.Rules.PresetCount * maxCount;
            if (executionLimit < 0)
            {
                return long.MaxValue;
            }
            return executionLimit;
        }

        /// <summary>
        /// フローキーをリストに保持します
        /// 保持したフローキーは終了時の完了処理に使用します
        /// </summary>
        /// <param name="stage"></param>
        private void StoreFlowKey(IStage stage)
        {
            var stageFlowkey = stage.Flow.FlowKey;
            // The linear check keeps each key once, in first-seen order.
            if (!_flowKeyList.Contains(stageFlowkey))
            {
                _flowKeyList.Add(stageFlowkey);
            }
        }

        /// <summary>
        /// Pegジョブの終了時に実行します
        /// </summary>
        public void Flush(IFlow flow)
        {
            // The executing flow is finished first, then every flow recorded during the run.
            flow.OnDone();

            foreach (var flowkey in _flowKeyList)
            {
                var endFlow = engine.Flows.GetFlow(flowkey);
                // Keys that no longer resolve to a flow in the engine are skipped.
                if (endFlow != null)
                {
                    endFlow.OnDone();
                }
            }
            // Clearing keeps a later Flush from calling OnDone again for the same keys.
            _flowKeyList.Clear();
        }

        #region IDisposable Support

        public void Dispose()
        {
            // Drops references to the engine and per-run lists, after which Execute cannot run on
            // this instance.
            engine = null;
            _targetList = null;
            _stageInputList = null;
            _alignList = null;
        }

        #endregion
    }
}
