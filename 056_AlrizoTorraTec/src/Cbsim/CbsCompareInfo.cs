namespace Alrizo.TorraTec.Cbsim
{
    /// <summary>
    /// What the allocator is choosing for when it orders batches or buckets: the batch (or bucket)
    /// already selected, for the control's CompareBatch and CompareBucket.
    /// </summary>
    public class CbsCompareInfo
    {
        public CbsCompareInfo(CbsAllocator allocator)
        {
            this.Allocator = allocator;
        }

        public CbsAllocator Allocator { get; private set; }

        public ICbsBatch SelectedBatch { get; set; }

        public CbsBucket SelectedBucket { get; set; }
    }
}
