using System;
using System.Collections.Generic;
using System.Linq;
using Alrizo.TorraTec.DataModel;

namespace Alrizo.TorraTec.Cbsim
{
    /// <summary>
    /// One step of a line: its buckets and the batches waiting for them. The allocator takes the
    /// waiting batches to the buckets each cycle; batches done with the step wait in Nexts until the
    /// line moves them on. With GroupAddingBatch the waiting batches are kept in CbsBatchGroup entries,
    /// one per group key of the batch control.
    /// </summary>
    public class CbsBucketStep
    {
        private List<ICbsBatch> batches = new List<ICbsBatch>();

        public CbsBucketStep(string name)
        {
            this.Name = name;
            this.Buckets = new List<CbsBucket>();
            this.Nexts = new List<CbsBatch>();
            this.ReserveBatches = new List<ICbsBatch>();
            this.BatchGroups = new Dictionary<string, CbsBatchGroup>();
        }

        public string Name { get; private set; }

        /// <summary>
        /// Lower values are allocated first in the default step order.
        /// </summary>
        public int Priority { get; set; }

        public List<CbsBucket> Buckets { get; private set; }

        public IEnumerable<ICbsBatch> Batches
        {
            get { return this.batches; }
        }

        public List<CbsBatch> Nexts { get; private set; }

        public List<ICbsBatch> ReserveBatches { get; private set; }

        public Dictionary<string, CbsBatchGroup> BatchGroups { get; private set; }

        public WeightPreset Preset { get; set; }

        public SelectionType SelectionType { get; set; }

        /// <summary>
        /// Each bucket picks its batches (bucket-first) instead of each batch picking buckets.
        /// </summary>
        public bool BucketFirstSelection { get; set; }

        public bool GroupAddingBatch { get; set; }

        /// <summary>
        /// A batch done with the step moves on at once instead of at the end of the allocation.
        /// </summary>
        public bool MoveNextImmediately { get; set; }

        /// <summary>
        /// With MoveNextImmediately, a batch coming back into this step joins the allocation in order.
        /// </summary>
        public bool SortMNIAddingBatch { get; set; }

        /// <summary>
        /// A leftover that does not fit fills the bucket and is reserved for its next cycle.
        /// </summary>
        public bool ExcessCapacityUse { get; set; }

        /// <summary>
        /// With ExcessCapacityUse, the whole outer batch (group) is reserved, not only the leftover.
        /// </summary>
        public bool ReserveBatchGroup { get; set; }

        /// <summary>
        /// A setup that runs past the end of the bucket is reserved for its next cycle.
        /// </summary>
        public bool ApplySetupReserve { get; set; }

        public bool AllowZeroSetupTime { get; set; }

        public virtual bool CanOperation(DateTime now)
        {
            return CbsControl.Instance.CanOperation(this, now);
        }

        public void AddBatch(ICbsBatch batch)
        {
            if (this.GroupAddingBatch && batch is CbsBatch)
            {
                var groupKey = CbsBatchControl.Instance.GetBatchGroupKey(batch);
                CbsBatchGroup batchGroup;
                if (!this.BatchGroups.TryGetValue(groupKey, out batchGroup))
                {
                    batchGroup = CbsBatchGroup.Create(groupKey);
                    batchGroup.InitializePreset(new[] { batch });
                    this.BatchGroups.Add(groupKey, batchGroup);
                    this.batches.Add(batchGroup);
                }

                batchGroup.SetInGroupKey(batch, groupKey);
                batchGroup.Add(batch);
                batchGroup.ResetAllocation();
                return;
            }

            var group = batch as CbsBatchGroup;
            if (group != null)
                this.BatchGroups[group.GroupKey] = group;

            if (!this.batches.Contains(batch))
                this.batches.Add(batch);
        }

        public void RemoveBatch(ICbsBatch batch)
        {
            CbsBatchGroup batchGroup;
            if (this.GroupAddingBatch && batch is CbsBatch
                && batch.InGroupKey != null && this.BatchGroups.TryGetValue(batch.InGroupKey, out batchGroup))
            {
                batchGroup.Remove(batch);
                if (batchGroup.HasContents)
                {
                    batchGroup.ResetAllocation();
                    return;
                }

                batch = batchGroup;
            }

            var group = batch as CbsBatchGroup;
            if (group != null && group.GroupKey != null && this.BatchGroups.TryGetValue(group.GroupKey, out batchGroup) && batchGroup == group)
                this.BatchGroups.Remove(group.GroupKey);

            this.batches.Remove(batch);
        }

        public void AddNext(CbsBatch batch)
        {
            if (!this.Nexts.Contains(batch))
                this.Nexts.Add(batch);
        }

        /// <summary>
        /// Adds the buckets to the lists of the groups that plans name as loadable: a bucket belongs
        /// to its resource's group, or to this step when the resource names none.
        /// </summary>
        public void Grouping(Dictionary<string, List<CbsBucket>> groups)
        {
            foreach (var bucket in this.Buckets)
            {
                var key = string.IsNullOrEmpty(bucket.Target.Group) ? this.Name : bucket.Target.Group;
                List<CbsBucket> list;
                if (!groups.TryGetValue(key, out list))
                    groups.Add(key, list = new List<CbsBucket>());

                list.Add(bucket);
            }
        }

        public override string ToString()
        {
            return this.Name;
        }
    }
}
