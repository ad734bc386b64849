/*
 * Bundles batches and nested groups into one simulation entity that is kept sorted by a comparer.
 * Per-batch values such as plan, step, flags and times come from the first member (Sample); Qty
 * and ResetAllocation instead sum across all batches. InitializePreset picks the comparer and
 * weight evaluator that Add uses to score and binary-insert each new member, so it must run before
 * members are added. Enumeration flattens nested groups down to their batches, while Count,
 * Contents, First and Last see only direct members. A group cannot move along steps itself, and
 * Create builds whatever subtype TypeRegistry resolves.
 */
#region Using directives

using System;
using Alrizo.Collections;
using Alrizo.TorraTec.Simulation;
using Alrizo.Simulation.Engine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Alrizo.Task.Execution;
using Alrizo.TorraTec.DataModel;

#endregion

namespace Alrizo.TorraTec.Cbsim
{
    [FEBaseClass(Root = "Cbs", IsTypeBinding = true, Description = "Cbs batch grouping class")]
    public class CbsBatchGroup : ISimEntity, ICbsBatch, IEnumerable<ICbsBatch>, IEnumerable, ICloneable
    {
        /// <summary>
        /// Set only when InitializePreset finds a preset. Add then uses it to score each member
        /// before inserting it.
        /// </summary>
        private CbsWeightEvaluator weightEval;
        /// <summary>
        /// Null until InitializePreset runs. It decides where Add inserts each member in Contents.
        /// </summary>
        private IComparer<ICbsBatch> comparer;

        private List<ICbsBatch> _contents;
        /// <summary>
        /// Created lazily as an ISimEntity view over Contents. DeepCopy clears it so the copy does
        /// not wrap the original list.
        /// </summary>
        private CovariantListAdapter<ISimEntity, ICbsBatch> _contentsAdapter;

        public IComparer<ICbsBatch> Comparer
        {
            get { return comparer; }
        }

        /// <summary>
        /// ICbsBatch
        /// </summary>
        public string Key
        {
            get { return GroupKey; }
        }
        public string GroupKey { get; set; }

        /// <summary>
        /// ICbsBatch
        /// </summary>
        public CbsPlan Plan
        {
            get
            {
                // All Sample-based properties return a default on an empty group. Most of them also assume
                // that the first member is a CbsBatch, because Sample is null when the first
                // member is a nested group.
                if (First == null)
                    return null;

                return Sample.Plan;
            }
        }
        /// <summary>
        /// ICbsBatch
        /// </summary>
        public DateTime DueDate
        {
            get
            {
                if (First == null)
                    return DateTime.MinValue;

                return Sample.DueDate;
            }
        }

        /// <summary>
        /// Group의 First Entity가 Batch인 경우 Batch를 반환한다.
        /// Group에 포함된 Batch 중 Step 정보 등을 조회하기 위한 용도로 사용됨
        /// </summary>
        public CbsBatch Sample
        {
            get { return First as CbsBatch; }
        }

        public CbsStep CurrentStep
        {
            get
            {
                if (Sample == null)
                    return null;

                return Sample.CurrentStep;
            }
        }

        public string CurrentStepID
        {
            get
            {
                if (CurrentStep == null)
                    return null;

                // When First is a nested group, Sample is null and this returns null, like the
                // explicit ICbsBatch.CurrentStep.
                return CurrentStep.StepID;
            }
        }

        /// <summary>
        /// 해당 그룹에 속하는 Lot의 합을 구한다.
        /// 없는 경우 0
        /// </summary>
        public double Qty
        {
            get
            {
                double qty = 0;

                // Direct batches add their own Qty. Any other member is enumerated, so a nested
                // group adds the Qty of every batch it flattens to.
                if (First != null)
                {
                    foreach (var batch in Contents)
                    {
                        if (batch is CbsBatch)
                        {
                            qty += batch.Qty;
                        }
                        else
                        {
                            foreach (var child in batch as IEnumerable<ICbsBatch>)
                            {
                                qty += child.Qty;
                            }
                        }
                    }
                }

                return qty;
            }
            // The quantity is always derived from the members, so it cannot be assigned.
            set { throw new InvalidOperationException(); }
        }

        /// <summary>
        /// Not kept in sync automatically; ResetAllocation recomputes it.
        /// </summary>
        public double CurrentQty { get; set; }

        /// <summary>
        /// 해당 그룹에 속하는 lot의 수
        /// 없는 경우 0
        /// </summary>
        public int Count
        {
            get
            {
                if (First == null)
                    return 0;

                // Counts only direct members, so a nested group counts as one.
                return Contents.Count;
            }
        }

        /// <summary>
        /// 해당 그룹중에 lot이 시작된 적이 있는지 확인한다.
        /// </summary>
        public bool IsStarted
        {
            get
            {
                if (First == null)
                    return false;

                // Reflects only the first member; an empty group reports false.
                return Sample.IsStarted;
            }
        }

        /// <summary>
        /// 해당 그룹중에 모든 lot이 완료되었는지 확인한다.
        /// </summary>
        public bool IsFinished
        {
            get
            {
                if (First == null)
                    return false;

                return Sample.IsFinished;
            }
        }

        /// <summary>
        /// 마지막 lot plan
        /// </summary>
        public CbsLoadInfo LastPlan
        {
            get
            {
                if (First == null)
                    return null;

                return Sample.LastPlan;
            }
        }

        public virtual DateTime LastStepTime
        {
            get
            {
                if (First == null)
                    return DateTime.MinValue;

                return Sample.LastStepTime;
            }
            set
            {
                // Writes go only to the first member, and are dropped when the group is empty.
                if (First != null)
                    Sample.LastStepTime = value;
            }
        }

        public virtual DateTime ReleaseTime
        {
            get
            {
                if (First == null)
                    return DateTime.MinValue;

                return Sample.ReleaseTime;
            }
            set
            {
                if (First != null)
                    Sample.ReleaseTime = value;
            }
        }

        public WeightInfo WeightInfo
        {
            get
            {
                if (First == null)
                    return null;

                return Sample.WeightInfo;
            }
        }

        public WeightPreset Preset { get; private set; }

        public CbsBucket ReservedBucket { get; set; }

        /// <summary>
        /// The key of batch group (CbsBatchGroup.Key) where the batch is contained.
        /// </summary>
        public string InGroupKey { get; internal set; }

        public AllocationContext Context { get; set; }

        #region constructors and generators
        public CbsBatchGroup(string groupKey)
        {
            GroupKey = groupKey;
        }

        internal static Type GetCbsBatchGroupType()
        {
            // A registered subtype takes precedence over the base class.
            var type = TypeRegistry.Resolve<CbsBatchGroup>();
            if (type == null)
                return typeof(CbsBatchGroup);

            return type;
        }

        public static CbsBatchGroup Create(string groupKey)
        {
            var type = GetCbsBatchGroupType();
            // Activator needs the resolved type to have a constructor taking the group key. The as
            // cast returns null if that type does not derive from CbsBatchGroup.
            return Activator.CreateInstance(type, groupKey) as CbsBatchGroup;
        }

        #endregion

        public override string ToString()
        {
            return string.Format("CbsBatchGroup ({0}) : {1} ", Count, Sample);
        }

        #region ICbsBatch
        public CbsStep MoveFirst(DateTime now)
        {
            throw new InvalidOperationException();
        }

        public CbsStep MoveNext(DateTime now)
        {
            throw new InvalidOperationException();
        }

        public void Apply(Action<CbsBatch, ICbsBatch> action)
        {
            // Member batches receive this group as the second argument. Nested groups recurse, so
            // each batch is paired with its innermost group.
            if (First == null)
                return;

            foreach (var hb in Contents)
            {
                if (hb is CbsBatch)
                {
                    action(hb as CbsBatch, this);
                }
                else
                {
                    hb.Apply(action);
                }
            }
        }

        public void InitializePreset(IEnumerable<ICbsBatch> samples)
        {
            var instance = CbsBatchControl.Instance;

            // Both the preset and the selection type come from CbsBatchControl, based on the group
            // and the sample members.
            Preset = instance.GetGroupInPreset(this, samples); // must be!
            if (Preset != null)
            {
                weightEval = new CbsWeightEvaluator(null, Preset);
                var selectionType = instance.GetGroupInSelectionType(this, samples);

                if (selectionType == SelectionType.WeightSum)
                {
                    comparer = new WeightSumComparer(weightEval);
                }
                else if (selectionType == SelectionType.WeightSorted)
                {
                    comparer = new WeightPriorityComparer(weightEval, Preset.FactorList.ToList());
                }
            }

            // Because a comparer is replaced only on a matching selection type, and the default is
            // used only when it is still null, a comparer already present is kept otherwise.
            // DeepCopy relies on this, since the copy starts with the original's comparer.
            if (comparer == null)
            {
                comparer = new BatchGroupInDefaultComparer(instance, this);
            }
        }

        public CbsBatchGroup ShallowCopy()
        {
            return MemberwiseClone() as CbsBatchGroup;
        }

        public virtual CbsBatchGroup DeepCopy()
        {
            // The memberwise copy keeps the original comparer and weight evaluator.
            // Members are re-added through Add before InitializePreset runs.
            var aBGroup = MemberwiseClone() as CbsBatchGroup;
            aBGroup._contents = new List<ICbsBatch>();
            aBGroup._contentsAdapter = null;
            if (First != null)
            {
                foreach (var item in Contents)
                {
                    aBGroup.Add(item);
                }
            }
            aBGroup.InitializePreset(aBGroup.Contents);

            return aBGroup;
        }

        public void ResetAllocation()
        {
            // Rebuilds CurrentQty as the sum of member CurrentQty values, flattening nested groups
            // the same way Qty does.
            CurrentQty = 0;
            if (!HasContents)
                return;

            foreach (var item in Contents)
            {
                if (item is CbsBatch)
                {
                    CurrentQty += item.CurrentQty;
                }
                else
                {
                    foreach (var child in item as IEnumerable<ICbsBatch>)
                    {
                        CurrentQty += child.CurrentQty;
                    }
                }
            }
        }
        #endregion ICbsBatch

        #region IEnumerator<T> - Enumerable will flatten the lowest level of nested group.

        public IEnumerator<ICbsBatch> GetEnumerator()
        {
            // An empty group yields nothing, without creating the list.
            if (Count == 0)
                yield break;

            foreach (var hb in Contents)
            {
                if (hb is CbsBatch)
                    yield return (CbsBatch)hb;
                else
                {
                    // A nested group is enumerated through its own GetEnumerator, so batches at
                    // any nesting depth come out in member order.
                    foreach (var child in hb as IEnumerable<ICbsBatch>)
                    {
                        yield return child;
                    }
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        #endregion

        #region ICloneable
        object ICloneable.Clone()
        {
            return DeepCopy();
        }
        #endregion

        #region ISimEntity
        int ISimEntity.Priority
        {
            get { return 0; }
        }

        IList<ISimResource> ISimEntity.Resources
        {
            get { return null; }
        }

        bool ISimEntity.HasResources
        {
            get { return false; }
        }

        IList<ISimEntity> ISimEntity.Contents
        {
            get
            {
                if (_contentsAdapter == null)
                    _contentsAdapter = new CovariantListAdapter<ISimEntity, ICbsBatch>(Contents);
                return _contentsAdapter;
            }
        }

        bool ISimEntity.HasContents
        {
            get { return HasContents; }
        }

        int ISimEntity.NumOfUnits
        {
            get { return 1; }
        }
        #endregion

        #region 비JIT 커스텀 코드 (FedFlow 에서 반영되지 않음
        CbsBatch ICbsBatch.Sample
        {
            get
            {
                // Unlike the public Sample, this delegates to the first member's own Sample, so it
                // reaches the first batch inside nested groups.
                var contents = First;
                if (contents != null)
                    return contents.Sample;

                return null;
            }
        }

        CbsStep ICbsBatch.CurrentStep
        {
            get
            {
                CbsBatch item = Sample;
                if (item != null)
                    return item.CurrentStep;

                return null;
            }
        }

        CbsStep ICbsBatch.MoveFirst(DateTime now)
        {
            throw new InvalidOperationException();
        }
        #endregion 비JIT 커스텀 코드

        #region Contents/Queue에 등록 unload

        public void Add(ICbsBatch cb)
        {
            // Duplicates are ignored, so a member appears at most once.
            if (Contents.Contains(cb))
                return;

            if (weightEval != null)
            {
                IDispatchContext ctx = new DispatchContext();
                // Weights are scored before insertion so the comparer can rank the new member by
                // them.
                weightEval.EvaluateOne(cb, ctx);
            }

            // A negative BinarySearch result is the bitwise complement of the insertion point.
            // Example: if cb ranks between members 0 and 1, the search returns -2, ~(-2) is 1, and
            // cb goes in at index 1, keeping the list sorted.
            int idx = Contents.ToList().BinarySearch(cb, comparer);
            if (idx < 0) idx = ~idx;
            Contents.Insert(idx, cb);
        }

        public void AddRange(IList<ICbsBatch> list)
        {
            if (list == null)
                return;

            foreach (var item in list)
            {
                Add(item);
            }
        }

        public bool Remove(ICbsBatch hb)
        {
            // An empty group returns false without touching the list.
            if (!HasContents)
                return false;
            return _contents.Remove(hb);
        }

        public void SetInGroupKey(ICbsBatch hb, string inGroupKey = null)
        {
            // Other ICbsBatch types are left alone; the default null clears the key.
            if (hb is CbsBatch)
                (hb as CbsBatch).InGroupKey = inGroupKey;
            else if (hb is CbsBatchGroup)
                (hb as CbsBatchGroup).InGroupKey = inGroupKey;
        }
        #endregion

        #region ISimEntity

        /// <summary>
        /// Enumerable 하지 않은 특성 
        /// </summary>
        public IList<ICbsBatch> Contents
        {
            get { return _contents ?? (_contents = new List<ICbsBatch>()); }
            // A value that is not a List<ICbsBatch> leaves the field null, and the getter then
            // starts a new empty list.
            internal set { _contents = value as List<ICbsBatch>; }
        }

        public bool HasContents
        {
            get { return Contents.Count > 0; }
        }

        /// <summary>
        /// 컨테이너의 첫번째 BOP Content
        /// 컨텐츠가 없는 경우 null
        /// </summary>
        /// <returns>BOP Content</returns>
        public ICbsBatch First
        {
            get
            {
                if (!HasContents)
                    return null;
                return Contents[0];
            }
        }

        /// <summary>
        /// 컨테이너의 마지막 BOP Content
        /// 컨텐츠가 없는 경우 null
        /// </summary>
        /// <returns>BOP Content</returns>
        public ICbsBatch Last
        {
            get
            {
                if (!HasContents)
                    return null;
                return Contents[Contents.Count - 1];
            }
        }

        #endregion
    }
}
