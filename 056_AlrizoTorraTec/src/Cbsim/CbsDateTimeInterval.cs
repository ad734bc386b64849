using System;
using Alrizo.TorraTec.TimeLibrary;

namespace Alrizo.TorraTec.Cbsim
{
    /// <summary>
    /// A non-working interval of a bucket calendar that says whether a batch may be split over it.
    /// </summary>
    [Serializable]
    public class CbsDateTimeInterval : DateTimeInterval
    {
        public CbsDateTimeInterval(DateTime start, DateTime end, BatchSplitOption batchSplitOption)
            : base(start, end)
        {
            this.BatchSplitOption = batchSplitOption;
        }

        public BatchSplitOption BatchSplitOption { get; set; }
    }
}
