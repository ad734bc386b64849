/*
 * Allocates the batches waiting at one bucket step to that step's buckets for one planning
 * horizon, from the solver's current time to the end of one bucket cycle. The constructor copies
 * the step's buckets and keeps the batches that CbsControl releases. Allocate then runs either a
 * batch-first walk (Alloc, Do), which offers each batch in order to the buckets, or a bucket-first
 * walk (AllocBfs, Bfs), which lets the first usable bucket pick from its own batch list. Both
 * walks end in Do(bucket, batch, ref qty), which handles reservations, setup, capacity, constraint
 * moves and grouped batches. CbsControl hooks can veto, resize, split or reorder at each step. In
 * the batch-first walk, removals and regroups requested during allocation are deferred and applied
 * between batches, and Split can follow Allocate on the returned instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alrizo.Extensions;
using Alrizo.Simulation.Engine;
using Alrizo.Task.Execution;
using Alrizo.TorraTec.Simulation;
using Alrizo.TorraTec.DataModel;
 
namespace Alrizo.TorraTec.Cbsim
{
    public sealed class CbsAllocator
    {
        private CbsLine line;
        private CbsBucketStep group;
        private CbsControl control;
        private CbsBatchControl batchControl;
        private CbsBucketControl bucketControl;
        private CbsConstraintManager cm;
        /// <summary>
        /// Length of one bucket cycle from nowDt. nextDt is nowDt plus this, and batches whose
        /// LastStepTime is at or after nextDt are not allocated in this run.
        /// </summary>
        private Time horizon;
        private List<ICbsBatch> batches;
        private List<CbsBucket> buckets;
        /// <summary>
        /// Per-plan cache of buckets, built by GetLoadables. The cached lists are handed out
        /// directly, so callers may sort or shorten them in place.
        /// </summary>
        private Dictionary<CbsPlan, List<CbsBucket>> loadables = new Dictionary<CbsPlan, List<CbsBucket>>();
        /// <summary>
        /// Groups known to this allocator, by group key. Created only when the step adds batches by
        /// group; otherwise it stays null.
        /// </summary>
        private Dictionary<string, CbsBatchGroup> batchGroups;
        private bool groupAddingBatch; // CbsBatchGroup 여부
        public Alrizo.TorraTec.Cbsim.CbsSolver Solver { get { return line.Solver; } }
        private double MinimumAllocationQuantity { get { return Alrizo.TorraTec.Cbsim.CbsConfiguration.Instance.MinimumAllocationQuantity; } }
        private bool UseOnlyInteger { get { return Alrizo.TorraTec.Cbsim.CbsConfiguration.Instance.UseOnlyInteger; } }
        public CbsLine Line { get { return line; } }
        public CbsBucketStep BucketStep { get { return group; } }
        public Dictionary<string, CbsBatchGroup> BatchGroups { get { return batchGroups; } }
        public List<ICbsBatch> Batches { get { return batches; } }
        /// <summary>
        /// Group keys queued through Regroup(CbsBatchGroup) and processed between batches in Do().
        /// </summary>
        public List<string> RegroupKeys { get { return regroupKeys; } }
        /// <summary>
        /// True only while Regroup() re-adds the contents of a dissolved group, and readable by
        /// code reached through AddBatch during that re-add.
        /// </summary>
        public bool IsRegrouping { get; private set; }
        public List<CbsBucket> Buckets { get { return buckets; } }
        public CbsWeightEvaluator WeightEval { get { return weightEval; } }
        public CbsAllocateContext AllocateContext { get { return allocateContext; } }
        public DateTime NowDt { get { return this.nowDt; } }
        /// <summary>
        /// Number of batch-first passes run by Allocate; it stays 0 on the bucket-first path.
        /// </summary>
        public int AllocCount { get; private set; }
        #region 생성자
        // 함수 인스턴스 생성자
        public CbsAllocator(CbsLine line, CbsBucketStep group)
        {
            this.line = line;
            this.group = group;
            // BucketFirstSelection picks the bucket-first path in Allocate and changes how
            // AddBatch_ stores new batches.
            this.focusingBucket = group.BucketFirstSelection;
            this.compareInfo = new CbsCompareInfo(this);

            this.groupAddingBatch = group.GroupAddingBatch;
            if (groupAddingBatch)
                this.batchGroups = new Dictionary<string, CbsBatchGroup>();
            this.control = CbsControl.Instance;
            this.batchControl = CbsBatchControl.Instance;
            this.bucketControl = CbsBucketControl.Instance;
            this.cm = line.Solver.ConstraintManager;

            // Example: with nowDt 08:00 and a one-hour cycle, nextDt is 09:00. batchMinTime starts
            // there and is later lowered to the earliest arrival seen.
            this.nowDt = line.Solver.NowDT;
            this.horizon = CbsControl.GetBucketCycleTime(this.nowDt);
            this.nextDt = this.nowDt + (TimeSpan)this.horizon;
            this.batchMinTime = this.nextDt;

            allocations = new HashSet<Tuple<ICbsBatch, CbsStep>>();
            buckets = group.Buckets.ToList();
            // Buckets are copied into a list this allocator can shrink without touching the step,
            // and their allocation state is reset first.
            buckets.ForEach(b => b.ResetAllocation());

            // A preset enables weight-based ordering: batches are scored by the evaluator with the
            // dispatch context, and the comparer depends on the selection type. Other selection
            // types leave batchComparer null, so GetBatchComparer falls back to
            // BatchDefaultComparer.
            if (this.group.Preset != null)
            {
                var preset = this.group.Preset;
                dispatchContext = CreateDispatchContext();
                weightEval = new CbsWeightEvaluator(null, preset);

                switch (this.group.SelectionType)
                {
                    case SelectionType.WeightSorted:
                        this.batchComparer = new WeightPriorityComparer(this.WeightEval, preset.FactorList.ToList());
                        break;
                    case SelectionType.WeightSum:
                        this.batchComparer = new WeightSumComparer(this.WeightEval);
                        break;
                }
            }

            // PrepareAllocation runs before the batch list is taken. The step's batches are then
            // kept only where CanAllocation accepts them for the horizon ending at nextDt.
            control.PrepareAllocation(this);
            this.batches = group.Batches.Where(b => CanRelease(b, nextDt)).ToList();

            // In group mode each group in the kept list is registered under its key and has its
            // allocation state reset; plain batches are left as they are.
            if (this.groupAddingBatch)
            {
                foreach (var item in this.batches)
                {
                    if(item is CbsBatchGroup)
                    {
                        var batchGroup = item as CbsBatchGroup;
                        batchGroups.Add(batchGroup.GroupKey, batchGroup);
                        batchGroup.ResetAllocation();
                    }
                }
            }

            this.allocateContext = new CbsAllocateContext();
            this.regroupKeys = new List<string>();
            // InitAllocation is the last step, after the comparers, batch list, allocate context
            // and regroup list all exist.
            control.InitAllocation(this);
        }
        #endregion

        /// <summary>
        /// Delegates to CbsControl.CanAllocation with the horizon end nextDt.
        /// </summary>
        private bool CanRelease(ICbsBatch batch, DateTime fence)
        {
            return control.CanAllocation(this, batch, nextDt);
        }

        #region 원천 allocator 기능
        /// <summary>
        /// Bucket-first mode handles reservations inside AllocBfs. Batch-first mode resumes every
        /// bucket reservation once, then repeats Alloc while CbsControl.IsReAllocation asks for
        /// another pass, checking the model's cancellation token before each pass. The shared
        /// allocate context is reset at the end, and the allocator itself is returned so calls can
        /// be chained.
        /// </summary>
        public CbsAllocator Allocate()
        {
            if (this.focusingBucket)
                AllocBfs();
            else
            {
                ProcessReserveInfo();

                bool isReAlloc = true;
                while (isReAlloc)
                {
                    ModelContext.Current.CancellationToken.ThrowIfCancellationRequested();

                    AllocCount++;
                    Alloc();
                    isReAlloc = control.IsReAllocation(this);
                }
            }

            allocateContext.Reset();
            return this;
        }

        /// <summary>
        /// Runs only when CbsControl enables post-allocation splitting. For each remaining batch,
        /// the control may return a different batch with positive quantity, which is added to the
        /// step. In group mode, the group's leading contents with no quantity left are first moved
        /// on and removed from the step and the group. Any batch left at or below the minimum
        /// quantity is then moved on.
        /// </summary>
        public CbsAllocator Split()
        {
            if (control.ShouldSplitBatchAfterAllocation() == false)
                return this;

            for (int i = 0; i < batches.Count; i++)
            {
                var batch = batches[i];
                var split = control.SplitBatchAfterAllocation(batch);
                if (split != null && split != batch && split.CurrentQty > 0)
                {
                    if (this.groupAddingBatch)
                    {
                        var batchGroup = batch as CbsBatchGroup;
                        // j never advances: each exhausted first content is removed, shifting the
                        // next one to index 0. The loop stops at the first content that still has
                        // quantity, or when the group is empty.
                        for (int j = 0; j < batch.Count; )
                        {
                            var contents = batchGroup.Contents[j];
                            if (contents.CurrentQty > 0)
                                break;
                            MoveNext(contents);
                            group.RemoveBatch(contents);                           
                            batchGroup.Remove(contents);
                        }

                    }
                    group.AddBatch(split);
                }

                if(batch.CurrentQty <= CbsConfiguration.Instance.MinimumAllocationQuantity)
                    MoveNext(batch);
            }

            return this;
        }

        /// <summary>
        /// Sorts group contents, buckets and batches once per pass, then calls Do() repeatedly;
        /// each call walks the batch list. Fix advances idle buckets after every call that
        /// allocated something. The loop ends when a call allocates nothing or no batches remain.
        /// </summary>
        private void Alloc()
        {
            SortBatchesInGroup();
            SortBuckets();
            SortBatches();
            control.BeforeAllocation(this);

            while (batches.Count > 0)
            {
                if (Do() == false)
                    break;
                Fix();
            }

            control.AfterAllocation(this);
        }

        /// <summary>
        /// Distributes batches into their buckets' lists before reservations are resumed. It then
        /// calls Bfs, which makes one allocation per call, until Bfs finds nothing or no buckets
        /// remain.
        /// </summary>
        private void AllocBfs()
        {
            ArrangeBatches();
            control.BeforeAllocation(this);
            ProcessReserveInfo();

            while (buckets.Count > 0)
            {
                ModelContext.Current.CancellationToken.ThrowIfCancellationRequested();
                if (Bfs() == false)
                    break;

                Fix();
            }

            control.AfterAllocation(this);
        }

        /// <summary>
        /// Moves every bucket whose clock is behind batchMinTime up to it, since batchMinTime is
        /// the earliest arrival or move time recorded. Example: nowDt 08:00 with batches arriving
        /// at 08:20 and 08:40 gives batchMinTime 08:20, so a bucket at 08:00 is used to 08:20.
        /// </summary>
        private void Fix()
        {
            foreach (var bucket in buckets)
            {
                if (bucket.CurrentTime < this.batchMinTime)
                    bucket.UseTo(batchMinTime);
            }
        }

        /// <summary>
        /// Asks CbsControl to split the remainder of a partly allocated batch. Returns true only
        /// when the control produced a different batch with positive quantity.
        /// </summary>
        private bool SplitBatchDuringAllocation(CbsBucket bucket, ICbsBatch released, ICbsBatch batch)
        {
            ICbsBatch splited = control.SplitBatchDuringAllocation(released, batch);
            if (splited != null && splited != released && splited.CurrentQty > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Applies when excess capacity is allowed and a partly allocated item still has more than
        /// the minimum quantity. The bucket is marked full: usage absorbs the remaining capacity
        /// and the clock is set to its end. The rest is then reserved on it with no setup time.
        /// With ReserveBatchGroup, the whole batch is reserved for its quantity minus allocQty (100
        /// minus 60 reserves 40). Otherwise only the item is reserved, with its remaining quantity,
        /// and it is also listed in the step's ReserveBatches.
        /// </summary>
        private bool ReserveBatchDuringAllocation(CbsBucket bucket, ICbsBatch released, ICbsBatch batch, double allocQty)
        {
            if (released.CurrentQty > MinimumAllocationQuantity
                && BucketStep.ExcessCapacityUse)
            {
                var taredAllocation = BucketStep.ReserveBatchGroup;

                bucket.Usage += bucket.Remain;
                bucket.CurrentTime = bucket.EndTime;

                var reserved = taredAllocation ? batch : released;
                var reservedQty = taredAllocation ? batch.CurrentQty - allocQty : released.CurrentQty;

                Reserve(bucket, reserved, reservedQty, TimeSpan.Zero);
                control.ReserveBatchDuringAllocation(reserved, bucket);
                RemoveBatchInAllocator(reserved);

                if (!taredAllocation && !this.group.ReserveBatches.Contains(reserved))
                    this.group.ReserveBatches.Add(reserved);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Walks the batch list once in order, trying each batch against the buckets, and returns
        /// true if any batch got an allocation. Whenever an entry is removed, j is decremented so
        /// the next batch is not skipped. Setting j to -1 restarts the walk at the first batch
        /// after the loop increment.
        /// </summary>
        private bool Do()
        {
            bool result = false;
            for (int j = 0; j < batches.Count && buckets.Count > 0; j++)
            {
                try
                {
                    bool ok = false;
                    var batch = batches[j];

                    double qty = batch.CurrentQty;
                    // Used-up batches leave the allocator, and a plain batch is also moved on to
                    // its next step.
                    if (qty <= MinimumAllocationQuantity)
                    {
                        RemoveBatchInAllocator(batch);
                        j--;

                        if (batch is CbsBatch)
                            MoveNext(batch);
                        continue;
                    }

                    DateTime probTime = batch.LastStepTime;
                    // Batches arriving at or after the horizon end are dropped from this run
                    // without being moved.
                    if (probTime >= nextDt)
                    {
                        RemoveBatchInAllocator(batch);
                        j--;
                        continue;
                    }

                    // Lowering batchMinTime to the earliest arrival limits how far Fix advances
                    // the buckets.
                    if (this.batchMinTime > probTime)
                        this.batchMinTime = probTime;

                    if (control.FilterBatch(this, batch))
                    {
                        RemoveBatchInAllocator(batch);
                        j--;
                        continue;
                    }

                    if (Do(batch, ref qty))
                        result = ok = true;

                    // A plain batch used up here is removed and handed to InterceptOnExit, and the
                    // batches it returns are moved on. A group is not removed here; the index
                    // steps back when the group's quantity is used up, matching Do(bucket, batch,
                    // ref qty), which removes a group once it has no contents.
                    if (qty <= MinimumAllocationQuantity)
                    {
                        if (batch is CbsBatch)
                        {
                            RemoveBatchInAllocator(batch);
                            j--;

                            var intercepted = control.InterceptOnExit(group, batch as CbsBatch);
                            if (intercepted != null)
                                foreach (var child in intercepted)
                                    MoveNext(child);
                        }
                        else if (batch.CurrentQty <= MinimumAllocationQuantity)
                            j--;
                    }

                    if (ok)
                    {
                        // The control can ask for a full re-sort after a successful allocation,
                        // after which the walk restarts at the first batch.
                        if (control.ShouldSortBatchAfterAllocation(this, batch))
                        {
                            SortBatches();
                            j = -1;
                        }
                    }
                    else
                    {
                        // On failure the control can end the whole pass; otherwise the next batch
                        // is tried.
                        if (control.StopTheAllocationStepAtFail(this, batch))
                            break;
                    }
                }
                finally
                {
                    // Deferred removals and regroups are applied between batches, never while one
                    // is being allocated, and either one restarts the walk. Because of the
                    // short-circuit, queued regroups wait for a later finally whenever removals
                    // were applied this time.
                    if (RemoveBatches() || Regroup())
                        j = -1;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the buckets whose Loadables contain the batch's plan, computed once per plan
        /// from the current bucket list and cached. The cached list itself is returned, so sorting
        /// or removing in SortBuckets(batch) and Do(batch, ref qty) changes it for later batches of
        /// the same plan.
        /// </summary>
        private List<CbsBucket> GetLoadables(ICbsBatch batch)
        {
            var key = batch.Plan;
            List<CbsBucket> result;
            if (this.loadables.TryGetValue(key, out result))
                return result;

            result = new List<CbsBucket>(buckets.Count);
            foreach (var b in buckets)
            {
                if (b.Loadables.Contains(key))
                    result.Add(b);
            }

            this.loadables[key] = result;
            return result;
        }

        /// <summary>
        /// Without a per-batch request, the shared, already-sorted bucket list is used as is.
        /// Otherwise the plan's loadable buckets are filtered by the control and sorted with the
        /// batch recorded in the shared compare info.
        /// </summary>
        private List<CbsBucket> SortBuckets(ICbsBatch batch)
        {
            List<CbsBucket> result = this.buckets;
            if (control.RequiresSortedBucketByBatch(batch))
            {
                result = GetLoadables(batch);
                result = control.FilterBucketByBatch(batch, result);
                if (result.Count > 1)
                    result.Sort(GetBucketComparer(batch));
            }

            return result;
        }

        /// <summary>
        /// Offers the batch to each candidate bucket in order until its quantity reaches zero, and
        /// returns true if any bucket allocated. Buckets that cannot operate at nowDt are dropped.
        /// If a bucket refuses a batch that has a reserved bucket, the other buckets are not tried.
        /// </summary>
        private bool Do(ICbsBatch batch, ref double qty)
        {
            var buckets = SortBuckets(batch);

            bool result = false;
            for (int bi = 0; bi < buckets.Count; bi++)
            {
                if (buckets.Count == 0)
                    break;

                var bucket = buckets[bi];

                if (!bucket.CanOperation(nowDt))
                {
                    buckets.RemoveAt(bi--);
                    // When the candidate list is the plan's cached list, the bucket must also
                    // leave the allocator's own list.
                    if (buckets != this.buckets)
                        this.buckets.Remove(bucket);
                    continue;
                }

                if (Do(bucket, batch, ref qty) == false)
                {
                    if (batch.ReservedBucket != null)
                        break;

                    continue;
                }

                result = true;
                if (qty <= 0)
                    break;
            }

            return result;
        }

        /// <summary>
        /// Empty batches are ignored, and a group moves each of its contents on individually.
        /// </summary>
        private void MoveNext(ICbsBatch batch)
        {
            if (batch.Count==0)
                return;

            if (batch is CbsBatch)
            {
                MoveNext_(batch as CbsBatch);
                return;
            }

            batch.Apply((t, _) => MoveNext_(t));
        }

        /// <summary>
        /// With MoveNextImmediately, the line routes the batch now; if it comes back to this same
        /// step, it is re-added here so it can be allocated again in this run. Otherwise it is
        /// queued on the step through AddNext.
        /// </summary>
        private void MoveNext_(CbsBatch batch)
        {
            if (this.group.MoveNextImmediately)
            {
                var nextStep = line.MoveNext(this.group, batch);
                if (nextStep != null && nextStep == this.group)
                {
                    AddBatchInAllocator(batch, this.group.SortMNIAddingBatch);
                }
            }
            else
                group.AddNext(batch);
        }

        /// <summary>
        /// Registers the batch with both the step and this allocator.
        /// </summary>
        public void AddBatch(ICbsBatch batch, bool sort = true)
        {
            group.AddBatch(batch);
            AddBatchInAllocator(batch, sort);
        }
        
        private List<ICbsBatch> removeBatches;
        /// <summary>
        /// Queues a removal instead of changing the batch list while Do() may be iterating it.
        /// RemoveBatches applies the queue between batches.
        /// </summary>
        public void RemoveBatch(ICbsBatch batch)
        {
            if (removeBatches == null)
                removeBatches = new List<ICbsBatch>();

            removeBatches.Add(batch);
        }

        /// <summary>
        /// In group mode, a plain batch joins the group named by its group key, taken from this
        /// allocator's groups or else from the step's. A group taken from the step is registered
        /// and inserted into the batch list, and the group's allocation state is reset after each
        /// addition. An incoming group is appended unsorted and registered; Dictionary.Add throws
        /// if its key is already registered.
        /// </summary>
        public void AddBatchInAllocator(ICbsBatch batch, bool sort)
        {
            if (this.groupAddingBatch)
            {
                CbsBatchGroup batchGroup = null;
                if (batch is CbsBatch)
                {
                    var groupKey = CbsBatchControl.Instance.GetBatchGroupKey(batch);
                    var wasAddGroup = false;
                    if (!this.batchGroups.TryGetValue(groupKey, out batchGroup))
                    {
                        if(this.group.BatchGroups.TryGetValue(groupKey, out batchGroup))
                        {
                            wasAddGroup = true;
                            this.batchGroups[groupKey] = batchGroup;
                        }                        
                    }

                    batchGroup.Add(batch);
                    if(wasAddGroup)
                        AddBatch_(batchGroup, sort);                    
                    batchGroup.ResetAllocation();
                }
                else
                {
                    batchGroup = batch as CbsBatchGroup;
                    this.batches.Add(batchGroup);
                    this.batchGroups.Add(batchGroup.GroupKey, batchGroup);
                }
            }
            else
            {
                AddBatch_(batch, sort);
            }
        }

        /// <summary>
        /// In bucket-first mode, the batch is appended and added to every bucket that loads its
        /// plan, where Bfs sorts it later. Otherwise it is scored by the weight evaluator when one
        /// exists and placed through AddSort with the batch comparer, or simply appended when sort
        /// is false.
        /// </summary>
        private void AddBatch_(ICbsBatch batch, bool sort = true)
        {
            if (this.focusingBucket == true)
            {
                this.batches.Add(batch);
                var loadables = GetLoadables(batch);
                foreach (var loadable in loadables)
                    loadable.AddBatch(batch);
            }
            else
            {
                if (sort)
                {
                    if (weightEval != null)
                        weightEval.EvaluateOne(batch, dispatchContext);

                    this.batches.AddSort(batch, GetBatchComparer());
                }
                else
                    this.batches.Add(batch);
            }
        }

        /// <summary>
        /// In group mode, a plain batch is looked up through InGroupKey and removed from its group,
        /// and an unknown key is ignored. A group left empty is dropped from the groups and the
        /// batch list; otherwise its allocation state is reset.
        /// </summary>
        public void RemoveBatchInAllocator(ICbsBatch batch)
        {
            if (this.groupAddingBatch)
            {
                CbsBatchGroup batchGroup = null;
                if (batch is CbsBatch)
                {
                    var groupKey = batch.InGroupKey;
                    if (!this.batchGroups.TryGetValue(groupKey, out batchGroup))
                        return;

                    batchGroup.Remove(batch);

                    if (!batchGroup.HasContents)
                    {
                        batchGroups.Remove(batchGroup.GroupKey);
                        this.batches.Remove(batchGroup);
                    }
                    else
                    {
                        batchGroup.ResetAllocation();
                    }
                }
                else
                {
                    batchGroup = batch as CbsBatchGroup;
                    this.batches.Remove(batchGroup);
                    batchGroups.Remove(batchGroup.GroupKey);
                }
            }
            else this.batches.Remove(batch);
        }

        /// <summary>
        /// Applies queued removals to the allocator and the step and notifies CbsBatchControl.
        /// Returns true if anything was removed, so Do() restarts its walk.
        /// </summary>
        private bool RemoveBatches()
        {
            if (removeBatches.IsNullOrEmpty())
                return false;

            foreach (var batch in removeBatches)
            {
                RemoveBatchInAllocator(batch);
                this.group.RemoveBatch(batch);
                CbsBatchControl.Instance.OnBatchRemoved(batch);
            }

            removeBatches.Clear();
            return true;
        }

        private List<string> regroupKeys;
        
        /// <summary>
        /// 할당중 재그룹핑이 필요한 경우 호출합니다.
        /// </summary>
        public void Regroup(CbsBatchGroup batchGroup)
        {
            // Ignored outside group mode, and each key is queued once.
            if (!this.groupAddingBatch) return;

            if (!regroupKeys.Contains(batchGroup.GroupKey))
                regroupKeys.Add(batchGroup.GroupKey);
        }

        /// <summary>
        /// For each queued key still registered, every content is taken out of the group and the
        /// step, and the group is dropped. The contents are then re-added through AddBatch, so each
        /// is placed by its current group key and sorted again. The local named group shadows the
        /// step field, which is reached as this.group. Returns true whenever keys were queued, even
        /// if none was still registered.
        /// </summary>
        private bool Regroup()
        {
            if (regroupKeys.IsNullOrEmpty())
                return false;

            foreach (var regroupKey in regroupKeys) 
            {
                CbsBatchGroup group;
                if (!batchGroups.TryGetValue(regroupKey, out group))
                    continue;
                
                List<ICbsBatch> removeBatches = new List<ICbsBatch>(group.Contents);
                foreach (var batch in removeBatches)
                {
                    group.Remove(batch);
                    this.group.RemoveBatch(batch);
                }
                RemoveBatchInAllocator(group);

                IsRegrouping = true;
                foreach (var batch in removeBatches)
                    this.AddBatch(batch, true);
                IsRegrouping = false;
            }
            regroupKeys.Clear();

            return true;
        }

        /// <summary>
        /// Sorts each group's contents with the group's own comparer, so GetAllocateBatches takes
        /// contents in that order.
        /// </summary>
        private void SortBatchesInGroup()
        {
            if(this.groupAddingBatch)
            {
                foreach (var batch in Batches)
                {
                    if (batch is CbsBatchGroup)
                    {
                        var batchGroup = batch as CbsBatchGroup;
                        if (batchGroup.Contents.Count > 1)
                            ParallelAlgorithms.Sort(batchGroup.Contents, batchGroup.Comparer, 4096);
                    }
                }
            }

        }

        /// <summary>
        /// With a weight evaluator, the list is replaced by what Evaluate returns for the dispatch
        /// context and comparer; without one, it is sorted in place.
        /// </summary>
        private void SortBatches()
        {
            IComparer<ICbsBatch> comparer = GetBatchComparer();
            if (weightEval != null)
                this.batches = weightEval.Evaluate(batches, dispatchContext, comparer) as List<ICbsBatch>;
            else
                ParallelAlgorithms.Sort(this.batches, comparer, 4096);
        }

        /// <summary>
        /// Gives every bucket a batch list and adds each batch to the list of every bucket loading
        /// its plan, so one batch can sit in several bucket lists at once.
        /// </summary>
        private void ArrangeBatches()
        {
            foreach (var bucket in buckets)
            {
                if (bucket.Batches == null)
                    bucket.Batches = new List<ICbsBatch>();
            }

            foreach (var batch in batches)
            {
                var loadables = GetLoadables(batch);
                foreach (var loadable in loadables)
                    loadable.AddBatch(batch);
            }
        }

        /// <summary>
        /// GetBucketComparer() with no batch clears the selected batch in compareInfo, so this
        /// order does not depend on any one batch.
        /// </summary>
        private void SortBuckets()
        {
            buckets.Sort(GetBucketComparer());
        }

        /// <summary>
        /// Records a bucket already tried without success within one Bfs call; SelectBucket skips
        /// it.
        /// </summary>
        private void AddExcept(CbsBucket bucket)
        {
            if (excepts == null)
                excepts = new HashSet<CbsBucket>();

            excepts.Add(bucket);
        }

        private void ClearExcept()
        {
            if (excepts != null)
                excepts.Clear();
        }

        /// <summary>
        /// Returns the first bucket in list order that is not excluded. A bucket with an empty
        /// batch list, or one that cannot operate at nowDt, is removed from the allocator for the
        /// rest of the run, and the search repeats. Returns null when every remaining bucket is
        /// excluded or none is left.
        /// </summary>
        private CbsBucket SelectBucket()
        {
            while (buckets.Count > 0)
            {
                CbsBucket result = null;
                foreach (var b in buckets)
                {
                    if (excepts != null && excepts.Contains(b))
                        continue;

                    result = b;
                    break;
                }

                if (result == null)
                    break;

                if (result.Batches.Count == 0)
                    buckets.Remove(result);
                else if (result.CanOperation(nowDt) == false)
                    buckets.Remove(result);
                else
                    return result;
            }

            return null;
        }

        /// <summary>
        /// compareInfo is shared with the comparers, which read the selected batch and bucket from
        /// it.
        /// </summary>
        private void SetSelection(CbsBucket bucket, ICbsBatch batch)
        {
            compareInfo.SelectedBatch = batch;
            compareInfo.SelectedBucket = bucket;
        }
       
        /// <summary>
        /// Returns the preset comparer set in the constructor, or creates BatchDefaultComparer once
        /// and keeps it.
        /// </summary>
        private IComparer<ICbsBatch> GetBatchComparer(CbsBucket bucket = null)
        {
            if(batchComparer == null)
            {
                var control = CbsControl.Instance;
                batchComparer = new BatchDefaultComparer(control, this.compareInfo);
            }
            return batchComparer;
        }

        /// <summary>
        /// Records the batch in compareInfo before returning the cached comparer, so each sort sees
        /// the batch it is sorting for.
        /// </summary>
        private IComparer<CbsBucket> GetBucketComparer(ICbsBatch batch = null)
        {
            SetSelection(null, batch);

            if (bucketComparer == null)
            {
                bucketComparer = new BucketDefaultComparer(this.control, this.compareInfo);
            }
            return bucketComparer;
        }

        /// <summary>
        /// Sorts one bucket's batch list; with a weight evaluator, the evaluated result replaces
        /// the bucket's list.
        /// </summary>
        private List<ICbsBatch> SortBatches(CbsBucket bucket)
        {
            var batches = bucket.Batches;
            var comparer = GetBatchComparer(bucket);

            if (weightEval != null)
                batches = bucket.Batches = weightEval.Evaluate(batches, dispatchContext, comparer) as List<ICbsBatch>;
            else
                ParallelAlgorithms.Sort(batches, comparer, 4096);
            return batches;
        }

        /// <summary>
        /// When set, it is added with AddBatch after a successful allocation in Bfs or
        /// ProcessReserveInfo, then cleared.
        /// </summary>
        private ICbsBatch newInsertBatch;

        /// <summary>
        /// Makes at most one allocation per call: the selected bucket tries its batches in sorted
        /// order and stops at the first that allocates. If none fits, the bucket is excluded and
        /// the next is selected. Returns false when no bucket remains to select. Exclusions are
        /// cleared only after a success, and a false return ends AllocBfs.
        /// </summary>
        private bool Bfs()
        {
            bool result = false;
            while (true)
            {
                var bucket = SelectBucket();
                if (bucket == null)
                    return false;

                List<ICbsBatch> batches = SortBatches(bucket);

                for (int bi = 0; bi < batches.Count; bi++)
                {
                    if (batches.Count == 0)
                        break;
                    var batch = batches[bi];

                    double qty = batch.CurrentQty;
                    if (qty <= 0)
                    {
                        // A used-up batch leaves only this bucket's list here, and plain batches
                        // are also moved on.
                        batches.RemoveAt(bi--);
                        if (batch is CbsBatch)
                            MoveNext(batch);
                        continue;
                    }

                    DateTime probTime = batch.LastStepTime;
                    // Batches arriving at or after the horizon end are skipped but stay in the
                    // list.
                    if (probTime >= nextDt)
                        continue;

                    if (this.batchMinTime > probTime)
                        this.batchMinTime = probTime;

                    if (Do(bucket, batch, ref qty))
                    {
                        result = true;
                        // A plain batch used up by this allocation is removed from every bucket
                        // list holding it before it is moved on.
                        if (qty <= 0 && batch is CbsBatch)
                        {
                            batches.RemoveAt(bi--);
                            foreach (var loadable in GetLoadables(batch))
                                loadable.Batches.Remove(batch);
                            MoveNext(batch);
                        }

                        if (newInsertBatch != null)
                        {
                            AddBatch(newInsertBatch, true);
                            newInsertBatch = null;
                        }

                        break;
                    }
                }

                if (result)
                    break;

                AddExcept(bucket);
            }
            ClearExcept();

            return result;
        }

        /// <summary>
        /// Tries one allocation of the batch on one bucket and returns true if any item received
        /// more than the minimum quantity. qty is lowered by what was allocated. The batch carries
        /// an AllocationContext throughout, cleared in finally. Steps run in order: eligibility,
        /// setup timing, capacity, constraint move check, control adjustment and setup. Allocation
        /// of plain batches, bundles or group contents comes last.
        /// </summary>
        private bool Do(CbsBucket bucket, ICbsBatch batch, ref double qty)
        {
            AllocationContext context = null;
            var targetGroup = groupAddingBatch ? batch as CbsBatchGroup : null;
            try
            {
                // While a bucket holds a reservation, CanAllocate and PreAllocable are not
                // consulted.
                if (bucket.ReserveInfo == null)
                {
                    if (bucket.CanAllocate(batch, this.nowDt) == false)
                        return false;

                    if (!control.PreAllocable(this, bucket, batch, this.nowDt))
                        return false;
                }

                var now = nowDt;

                bucket.UseTo(now);
                context = new AllocationContext(this, batch, bucket);
                batch.Context = context;

                // 물량추가방식 일괄배차일 경우, 적재가능한 Batch 목록을 구합니다.
                if (targetGroup != null)
                {
                    // For a group in group mode, the control supplies bundle information and the
                    // contents loadable now; with no loadable content, the allocation fails.
                    context.CurrentBundleInfo = control.GetBundleInfo(this, bucket, batch, now);

                    context.CurrentAllocableBatchList =
                        control.GetLoadableBatches(this, bucket, batch as CbsBatchGroup, now).ToList();

                    // 적재가능 배치 없을 경우 배차 불가능
                    if (context.CurrentAllocableBatchList.Count() == 0)
                        return false;
                }


                // Work starts no earlier than the bucket's clock. It also waits for the batch's
                // arrival, or, with bundle information, for the latest arrival among the loadable
                // contents.
                var targetTime = batch.LastStepTime;
                if(targetGroup != null)
                {
                    if (context.CurrentBundleInfo != null)
                        targetTime = context.CurrentAllocableBatchList.Max(x => x.LastStepTime);
                }

                var availTime = bucket.CurrentTime > targetTime ? bucket.CurrentTime : targetTime;
                var setupEndTime = availTime;

                bool allocWithSetup = false;

                // A reservation supplies its remaining setup time, counted from the bucket's
                // clock. Otherwise the control decides whether setup is needed and may move
                // setupEndTime. Setup never ends before availTime.
                if (bucket.ReserveInfo != null)
                {
                    allocWithSetup = bucket.ReserveInfo.RemainSetupTime > TimeSpan.Zero;
                    context.SetupStartTime = bucket.CurrentTime;
                    setupEndTime = bucket.CurrentTime + bucket.ReserveInfo.RemainSetupTime;
                }
                else
                    allocWithSetup = control.NeedsTobeSetup(this, bucket, batch, now, ref setupEndTime);

                if (setupEndTime < availTime)
                    setupEndTime = availTime;

                context.SetupEndTime = setupEndTime;
                // A setup reaching the bucket's end fails here unless ApplySetupReserve is on; in
                // that case DoSetup reserves the remaining setup instead.
                if (setupEndTime >= bucket.EndTime && BucketStep.ApplySetupReserve == false)
                    return false;

                context.Usage = control.GetCapacityUsage(batch, bucket);
                // Capacity limit for the requested quantity at the per-unit usage. Example: 12.3
                // becomes 13 when only integers are used, and any result below the minimum fails.
                var q = bucket.AllocableQty(batch, qty, context.Usage, availTime: availTime);
                if (UseOnlyInteger)
                    q = Math.Ceiling(q);
                if (q < MinimumAllocationQuantity)
                    return false;
                context.FlowTime = control.GetFlowTime(batch, bucket, q);
                context.BucketAllocableQty = q;

                DateTime? moveTime = null;
                DateTime? limit = null;
                var moveImpedance = default(IEnumerable<ICbsConstraint>);
                // The constraint manager can refuse or shrink the move and report the earliest
                // move time and a limit. On refusal, batchMinTime is lowered to that move time so
                // Fix does not advance buckets past it.
                if (!cm.CanMove(batch, ref q, now, bucket, ref moveTime, ref limit, ref moveImpedance)
                    || q <= MinimumAllocationQuantity)
                {
                    if (moveTime.HasValue && this.batchMinTime > moveTime.Value)
                        batchMinTime = moveTime.Value;
                    return false;
                }

                // The control may resize the quantity, but without excess capacity use it can only
                // be reduced. Example: q 40 with an adjusted 50 stays 40 unless ExcessCapacityUse
                // is on.
                var bucketAllocQ = control.AdjustAllocateQty(this, bucket, batch, now, q, context.Usage, limit); ;
                if (UseOnlyInteger)
                    bucketAllocQ = Math.Ceiling(bucketAllocQ);
                if (!BucketStep.ExcessCapacityUse && q < bucketAllocQ)
                    bucketAllocQ = q;

                q = bucketAllocQ;
                if (q <= MinimumAllocationQuantity)
                    return false;

                if (control.PostAllocate(this, bucket, batch, now, q, context.Usage) == false)
                    return false;

                // When a non-working period starts before the bucket's end, the bucket control
                // adjusts availTime around it.
                if (bucket.Calendar.GetNextNonWorkingTime(availTime, BatchSplitOption.Split) < bucket.EndTime)
                {
                    bucketControl.AdjustNonWorkingTimesDuringAllocation(bucket, batch, bucket.Calendar.GetNextNonWorkingTimeSections(nowDt), ref availTime);
                }

                // Any reservation is consumed here. DoSetup may create a new one when the setup
                // again runs past the bucket's end, and this attempt then fails.
                bucket.ClearReserveInfo();
                if (allocWithSetup && DoSetup(bucket, batch, q, batch.Context.SetupStartTime, setupEndTime) == false)
                    return false;

                // If setup ends inside non-working time, the bucket clock jumps to the next
                // working time.
                var setupEndTimeToWorkingTime = bucket.Calendar.GetNextWorkingTime(setupEndTime, BatchSplitOption.Split);
                if (setupEndTimeToWorkingTime > setupEndTime)
                    bucket.UseTo(setupEndTimeToWorkingTime);

                var allocated = false;
                List<ICbsBatch> removeGroupContents = new List<ICbsBatch>();
                // Bundle branch: allocable contents are gathered in order until their quantities
                // cover q. All share one start, the latest arrival among them or the bucket clock,
                // and one completion, that start plus the bundle's process time. The last gathered
                // batch is flagged in Allocate. Example: q 100 with contents 30, 50, 40 gathers
                // all three, which receive 30, 50 and 20.
                if (targetGroup != null && context.CurrentBundleInfo != null)
                {
                    var targetQty = q;

                    availTime = bucket.CurrentTime;

                    var GroupJustAllocableBatches = new List<ICbsBatch>();
                    var maxDueDate = availTime;
                    var jumpUpSize = 0.0;
                    foreach (var cbsBatch in context.CurrentAllocableBatchList)
                    {
                        GroupJustAllocableBatches.Add(cbsBatch);
                        if (cbsBatch.LastStepTime > maxDueDate)
                            maxDueDate = cbsBatch.LastStepTime;
                        jumpUpSize += cbsBatch.CurrentQty;

                        if (jumpUpSize >= targetQty)
                            break;
                    }

                    var completed = maxDueDate.Add(context.CurrentBundleInfo.ProcessTime);

                    var loop = 0;
                    foreach (ICbsBatch eachAllocableBatch in GroupJustAllocableBatches)
                    {
                        loop++;
                        foreach (var item in GetAllocateBatches(eachAllocableBatch, targetQty))
                        {
                            item.Context = context;
                            var batchAllocQty = Math.Min(item.CurrentQty, targetQty);
                            var allocatedQty = bucket.Allocate(item, maxDueDate, completed, batchAllocQty, context.Usage, loop == GroupJustAllocableBatches.Count);

                            qty -= allocatedQty;
                            targetQty -= allocatedQty;

                            if (allocatedQty > MinimumAllocationQuantity)
                                allocated = true;

                            control.OnBatchAllocated(item, bucket);

                            cm.AddMove(item, allocatedQty, now, bucket, moveImpedance);
                            item.CurrentQty -= allocatedQty;

                            // A content with quantity left is offered to the control for
                            // splitting; a used-up one is collected for removal after the loops.
                            if (item.CurrentQty > MinimumAllocationQuantity)
                            {
                                SplitBatchDuringAllocation(bucket, item, batch);
                            }

                            if (batch is CbsBatchGroup && item.CurrentQty <= MinimumAllocationQuantity)
                            {
                                removeGroupContents.Add(item);
                            }

                            if (targetQty <= MinimumAllocationQuantity)
                                break;
                        }
                    }
                }
                else
                {
                    // Plain branch: each candidate is expanded into items by GetAllocateBatches,
                    // and each item is allocated in turn until the target is used up. The
                    // candidates are the loadable contents for a group without bundle information,
                    // otherwise the batch itself.
                    var targetQty = q;
                    CbsBatch bucketPriorityBatch = null;
                    foreach (var cbsBatch in targetGroup != null ? context.CurrentAllocableBatchList : new[] { batch }.ToList()) 
                    {
                        foreach (var item in GetAllocateBatches(cbsBatch, targetQty))
                        {
                            item.Context = context;

                            // Given the previously allocated item, the batch control can stop
                            // filling the group; the whole remaining quantity is then treated as
                            // done.
                            if (batch is CbsBatchGroup && batchControl.IsStopAllocateGroupIn(bucket, batch as CbsBatchGroup, bucketPriorityBatch, item, targetQty))
                            {
                                qty = 0;
                                break;
                            }

                            availTime = bucket.CurrentTime;
                            // If the item arrives after the bucket's clock, the bucket idles until
                            // the first working time at or after the arrival.
                            if (item.LastStepTime > bucket.CurrentTime)
                            {
                                var lastStepTime = bucket.Calendar.GetNextWorkingTime(item.LastStepTime, BatchSplitOption.Split);
                                bucket.UseTo(lastStepTime);
                                availTime = lastStepTime;
                            }

                            var nonWorkingTime = bucket.Calendar.GetNextNonWorkingTime(availTime, BatchSplitOption.Split);

                            var canAlloc = item.CurrentQty < targetQty ? item.CurrentQty : targetQty;
                            // A finite bucket allocates only what fits before its next non-working
                            // time, divided by the per-unit usage, with 0 counting as 1. Example:
                            // 120 capacity units before the break at usage 2 allows 60, so an item
                            // of 80 with target 100 gets 60.
                            if (!bucket.IsInfinite)
                            {
                                var availableCapacity = bucket.CalculateCapacity(nonWorkingTime) / (context.Usage > 0 ? context.Usage : 1);
                                if (UseOnlyInteger)
                                    availableCapacity = Math.Ceiling(availableCapacity);
                                canAlloc = availableCapacity < canAlloc ? availableCapacity : canAlloc;
                            }
                            if (canAlloc <= MinimumAllocationQuantity)
                                break;

                            var allocatedQty = bucket.Allocate(item, canAlloc, context.Usage, context.FlowTime);
                            qty -= allocatedQty;
                            targetQty -= allocatedQty;

                            if (allocatedQty > MinimumAllocationQuantity)
                                allocated = true;

                            control.OnBatchAllocated(item, bucket);

                            cm.AddMove(item, allocatedQty, now, bucket, moveImpedance);

                            bucketPriorityBatch = item;

                            item.CurrentQty -= allocatedQty;
                            var isLeft = item.CurrentQty > MinimumAllocationQuantity;

                            var disabled = false;
                            var reserved = false;
                            // Without excess capacity use, an item's leftover is split off through
                            // the control. With it, the leftover is reserved on the now-full
                            // bucket, and qty drops by the reserved part, or to 0 when the whole
                            // group is reserved.
                            if (isLeft)
                            {
                                if (BucketStep.ExcessCapacityUse == false)
                                {
                                    SplitBatchDuringAllocation(bucket, item, batch);
                                }
                                else
                                {
                                    reserved = ReserveBatchDuringAllocation(bucket, item, batch, allocatedQty);
                                    if (reserved)
                                    {
                                        if (BucketStep.ReserveBatchGroup)
                                            qty = 0;
                                        else
                                            qty -= item.CurrentQty;
                                    }
                                }
                            }

                            // The group's own quantity is reduced only when an item is used up,
                            // and that item is collected for removal.
                            if (batch is CbsBatchGroup && item.CurrentQty <= MinimumAllocationQuantity)
                            {
                                (batch as CbsBatchGroup).CurrentQty -= allocatedQty;

                                removeGroupContents.Add(item);
                            }

                            if (reserved || disabled || targetQty <= MinimumAllocationQuantity)
                                break;
                        }
                    }
                }

                // Rounding small remainders to 0 lets callers treat qty <= 0 as finished.
                if (qty <= MinimumAllocationQuantity)
                    qty = 0;

                // Used-up contents are removed only now, after GetAllocateBatches has stopped
                // indexing into the group. An emptied group leaves the allocator and the step.
                // Each removed content goes through InterceptOnExit, and the returned batches are
                // moved on.
                if(batch is CbsBatchGroup && removeGroupContents.Count > 0)
                {
                    var b = batch as CbsBatchGroup;
                    foreach(var rc in removeGroupContents)
                    {
                        b.Remove(rc);                        
                        if (b.HasContents == false)
                        {
                            RemoveBatchInAllocator(b);
                            this.group.RemoveBatch(b);
                        }
                        var intercepted = control.InterceptOnExit(this.group, rc as CbsBatch);
                        if (intercepted != null)
                            foreach (var child in intercepted)
                                MoveNext(child);
                    }
                    b.ResetAllocation();
                }

                return allocated;
            }
            catch
            {
                throw;
            }
            finally
            {
                batch.Context = null;
            }
        }

        /// <summary>
        /// A plain batch yields itself. A group yields its contents in order until the quantities
        /// read so far cover qty. Each quantity is read before its item is yielded, so the caller's
        /// allocation does not move the stopping point. Example: qty 50 with contents 20, 20, 30
        /// yields all three, stopping at the third because 30 covers the remaining 10.
        /// </summary>
        private IEnumerable<CbsBatch> GetAllocateBatches(ICbsBatch batch, double qty)
        {
            if (batch is CbsBatch)
            {
                yield return batch as CbsBatch;
                yield break;
            }

            var batchGroup = batch as CbsBatchGroup;
            for (int j = batch.Count, i = 0; i < j; i++)
            {
                var item = batchGroup.Contents[i] as CbsBatch;
                var itemQty = item.CurrentQty;
                yield return item;

                if (itemQty >= qty)
                    break;

                qty -= itemQty;
            }
        }

        /// <summary>
        /// Bucket에서 용량 설정 잔여 정보를 지정합니다.
        /// </summary>
        private void Reserve(CbsBucket bucket, ICbsBatch batch, double qty, TimeSpan remainSetupTime)
        {
            // Uses the usage from the batch's current allocation context, or from a fresh context
            // for this bucket when none is attached.
            ICbsBatch reservedBatch = batch;
            var context = batch.Context ?? new AllocationContext(this, batch, bucket);
            var usage = context.Usage;

            bucket.Reserve(reservedBatch, qty, remainSetupTime, usage);
        }

        /// <summary>
        /// Returns true when allocation may go on after setup. Returns false when the setup was cut
        /// at the bucket's end and carried as a reservation. Unless zero-length setup is allowed, a
        /// bucket already at or past the setup end needs no setup; this is checked again after
        /// overlapping non-working time pushes the end out.
        /// </summary>
        private bool DoSetup(CbsBucket bucket, ICbsBatch batch, double qty, DateTime setupStartTime, DateTime setupEndTime)
        {
            var allowZeroSetupTime = this.group.AllowZeroSetupTime;
            if (allowZeroSetupTime == false)
            {
                if (bucket.CurrentTime >= setupEndTime) // == => >= 예약의 RemainSetupTime 0인 경우를 Allocation 처리 하도록 변경함
                    return true;
            }

            if (bucket.Calendar.HasOverlappedNonWorkingTime(bucket.CurrentTime, setupEndTime))
            {
                var nonWorkingSections = bucket.Calendar.GetNextNonWorkingTimeSections(bucket.CurrentTime);
                bucketControl.AdjustNonWorkingTimesDuringAllocation(bucket, batch, nonWorkingSections, ref setupEndTime);
            }

            if (allowZeroSetupTime == false)
            {
                if (bucket.CurrentTime >= setupEndTime) // == => >= 예약의 RemainSetupTime 0인 경우를 Allocation 처리 하도록 변경함
                    return true;
            }

            {
                var startTime = setupStartTime;
                var endTime_1 = setupEndTime;
                // A setup running past the bucket's end is logged only up to that end. The rest
                // becomes a reservation with the remaining setup time, the bucket is marked full,
                // and the batch is queued for removal. Example: bucket end 10:00 and setup 09:40
                // to 10:15 logs 09:40 to 10:00 and reserves 15 minutes.
                var reservedChangeover = setupEndTime >= bucket.EndTime;

                if (reservedChangeover)
                {
                    endTime_1 = bucket.EndTime;
                }

                bucket.UseTo(endTime_1);

                bucketControl.WriteSetupLog(bucket, batch, startTime, endTime_1);

                if (reservedChangeover)
                {
                    var remainSetupTime = setupEndTime - bucket.EndTime;
                    bucket.Usage = bucket.Usage + bucket.Remain;
                    bucket.CurrentTime = bucket.EndTime;

                    Reserve(bucket, batch, qty, remainSetupTime);
                    this.RemoveBatch(batch);

                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Resumes every bucket reservation by allocating the reserved batch and quantity on that
        /// bucket, with eligibility checks skipped because the bucket holds a reservation. A plain
        /// batch used up this way goes through InterceptOnExit, and the returned batches are moved
        /// on. A group has its allocation state reset whether or not anything was allocated.
        /// </summary>
        private void ProcessReserveInfo()
        {
            foreach (var bucket in buckets)
            {
                if (bucket.ReserveInfo != null)
                {
                    var reserve = bucket.ReserveInfo;

                    var batch = reserve.Batch;
                    var qty = reserve.Qty;

                    var allocated = Do(bucket, batch, ref qty);

                    if (allocated && batch.CurrentQty <= MinimumAllocationQuantity && batch is CbsBatch)
                    {
                        var intercepted = control.InterceptOnExit(group, batch as CbsBatch);
                        if (intercepted != null)
                            foreach (var child in intercepted)
                                MoveNext(child);
                    }

                    if (batch is CbsBatchGroup)
                        (batch as CbsBatchGroup).ResetAllocation();

                    if (allocated && this.newInsertBatch != null)
                    {
                        AddBatch(this.newInsertBatch, true);
                        this.newInsertBatch = null;
                    }
                }
            }
        }

        private CbsCompareInfo compareInfo;
        private HashSet<CbsBucket> excepts;
        private IComparer<ICbsBatch> batchComparer;
        private IComparer<CbsBucket> bucketComparer;
        #endregion

        #region DispatchContext
        /// <summary>
        /// Creates the DispatchContext type registered with TypeRegistry, or the base
        /// DispatchContext when none is registered.
        /// </summary>
        private DispatchContext CreateDispatchContext()
        {
            var type = TypeRegistry.Resolve<DispatchContext>();
            if (type == null)
                return new DispatchContext();

            return Activator.CreateInstance(type) as DispatchContext;
        }

        private DateTime nowDt;
        /// <summary>
        /// End of the horizon: nowDt plus one bucket cycle.
        /// </summary>
        private DateTime nextDt;
        /// <summary>
        /// Earliest batch arrival or blocked move time seen. It starts at nextDt, is only ever
        /// lowered, and Fix advances buckets up to it.
        /// </summary>
        private DateTime batchMinTime;
        private DispatchContext dispatchContext;
        private CbsWeightEvaluator weightEval;
        private CbsAllocateContext allocateContext;
        private bool focusingBucket;
        private ISet<Tuple<ICbsBatch, CbsStep>> allocations;
        #endregion
    }
}
