using System.Collections.Generic;

namespace Alrizo.TorraTec.Cbsim
{
    /// <summary>
    /// Orders batches by the control's CompareBatch.
    /// </summary>
    public class BatchDefaultComparer : IComparer<ICbsBatch>
    {
        private CbsControl control;
        private CbsCompareInfo info;

        public BatchDefaultComparer(CbsControl control, CbsCompareInfo info)
        {
            this.control = control;
            this.info = info;
        }

        public int Compare(ICbsBatch x, ICbsBatch y)
        {
            return control.CompareBatch(info, x, y);
        }
    }

    /// <summary>
    /// Orders buckets by the control's CompareBucket.
    /// </summary>
    public class BucketDefaultComparer : IComparer<CbsBucket>
    {
        private CbsControl control;
        private CbsCompareInfo info;

        public BucketDefaultComparer(CbsControl control, CbsCompareInfo info)
        {
            this.control = control;
            this.info = info;
        }

        public int Compare(CbsBucket x, CbsBucket y)
        {
            return control.CompareBucket(info, x, y);
        }
    }

    /// <summary>
    /// Orders the bucket steps of a line by the control's CompareBucketStep.
    /// </summary>
    public class BucketStepDefaultComparer : IComparer<CbsBucketStep>
    {
        private CbsControl control;

        public BucketStepDefaultComparer(CbsControl control)
        {
            this.control = control;
        }

        public int Compare(CbsBucketStep x, CbsBucketStep y)
        {
            return control.CompareBucketStep(x, y);
        }
    }

    /// <summary>
    /// Orders the batches inside a batch group by the batch control's CompareBatchGroupIn.
    /// </summary>
    public class BatchGroupInDefaultComparer : IComparer<ICbsBatch>
    {
        private CbsBatchControl control;
        private CbsBatchGroup batchGroup;

        public BatchGroupInDefaultComparer(CbsBatchControl control, CbsBatchGroup batchGroup)
        {
            this.control = control;
            this.batchGroup = batchGroup;
        }

        public int Compare(ICbsBatch x, ICbsBatch y)
        {
            return control.CompareBatchGroupIn(batchGroup, x, y);
        }
    }
}
