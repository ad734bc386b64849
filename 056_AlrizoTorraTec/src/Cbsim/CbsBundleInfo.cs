using System;

namespace Alrizo.TorraTec.Cbsim
{
    /// <summary>
    /// A bundled load that the control gives for a batch group: its batches are loaded together and
    /// all finish ProcessTime after the latest of them arrives.
    /// </summary>
    public class CbsBundleInfo
    {
        public CbsBundleInfo(TimeSpan processTime)
        {
            this.ProcessTime = processTime;
        }

        public TimeSpan ProcessTime { get; set; }
    }
}
