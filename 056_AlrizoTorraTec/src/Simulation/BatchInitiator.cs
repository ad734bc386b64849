using System;
using System.Collections.Generic;
using System.Linq;

using System.Runtime.CompilerServices;

using Alrizo.Simulation.Engine;
using Alrizo.Simulation.EnterpriseLibrary;

using Alrizo.Task.Execution;
using Alrizo.DataActions;

namespace Alrizo.TorraTec.Simulation
{
    /// <summary>
    /// 배치 진입 초기화 클래스
    /// </summary>
    [FEComponent("Entity","InputBatchInit")]
    public class BatchInitiator : IModelController
    {
        //배치 릴리스 타임 분리
        private Dictionary<object, DateTime> _availableTimes;
        /// <summary>
        /// Release time shared by every batch reserved without a key; it is set on the first
        /// null-key lookup and then advanced by each keyless Reserve.
        /// </summary>
        private DateTime? _nullAvailableTime;

        System.Type IModelController.ControllerType => typeof(BatchInitiator);

        public bool SortLots { get; set; }

        public AoFactory Factory { get; private set; } = null;

        #region Controller Init

        /// <summary>
        /// Factory must be assigned before Configure runs, because overrides of Configure may read
        /// it.
        /// </summary>
        private void Init(AoFactory factory)
        {
            Factory = factory;
            Configure();
        }

        public void Run(AoFactory factory)
        {
            Init(factory);
            // Instancing is lazy when written as an iterator, so lots are only created when ToList
            // runs below.
            var lots = Instancing();
            if (lots == null)
                return;
            
            var list = lots.ToList();
            if (list.Count == 0)
                return;    

            // List.Sort is not stable, so a comparer that returns 0 for every pair does not
            // guarantee the creation order is kept.
            if (this.SortLots)
                list.Sort(CompareLot);  //등록 순서는 Lot 생성 순서

            OnBeginReserve(list);
            DoReserve(list);
            OnEndReserve(list);
        }

        #endregion
        #region 일자별 진입

        /// <summary>
        /// Returns the next free release time for the key; an unseen key or a missing map falls
        /// back to the factory's current time.
        /// </summary>
        protected virtual System.DateTime GetReleasedTime(object key)
        {
            var now = Factory.NowDT;
            if (key == null)
            {
                if (!_nullAvailableTime.HasValue)
                    _nullAvailableTime = now;

                return _nullAvailableTime.Value;
            }

            if (_availableTimes == null)
                return now;

            if (!_availableTimes.TryGetValue(key, out var time))
                time = now;

            return time;
        }

        /// <summary>
        /// Stamps hb with releaseTime and returns the slot for the next batch under the same key.
        /// For example, a takt of 60 s and a batch count of 5 move the next slot 300 s later. The
        /// stored time is next, so the following GetReleasedTime call for the same key returns it.
        /// </summary>
        protected virtual System.DateTime Reserve(
            IHandlingBatch hb, DateTime releaseTime, int tactTimeSec, object key = null)
        {
            var next = releaseTime;
            // A takt of zero or less gives no spacing, so every batch under the key gets the same
            // release time.
            if (tactTimeSec > 0)    //단위시간 당 투입이 있으면, 양만큼 초 증가
                next += TimeSpan.FromSeconds(tactTimeSec * hb.Count);

            if (key != null)
            {
                if (_availableTimes == null)
                    _availableTimes = new Dictionary<object, DateTime>();

                _availableTimes[key] = next;
            }
            else
            {
                _nullAvailableTime = next;
            }

            hb.ReleaseTime = releaseTime;
            Reserve(hb);
            return next;
        }

        #endregion
        /// <summary>
        /// Batches whose release time is unset (MinValue or MaxValue) or earlier than the
        /// simulation clock are only warned about and never enter BatchRelease.
        /// </summary>
        public void Reserve(IHandlingBatch hb)
        {
            var time = hb.ReleaseTime;
            if (time == DateTime.MinValue || time == DateTime.MaxValue)
            {
                ModelContext.Current.ErrorLister.Write(ErrorType.Warning, Strings.CAT_SIM_INIT,
                    string.Format(Strings.WARN_INVALID_RELEASETIME, hb.Sample.LotID, DateUtility.ToDisplayString(time, false)));
                return;
            }

            Time inputTime = (Time)time;
            if (inputTime < Factory.Now)
            {
                ModelContext.Current.ErrorLister.Write(ErrorType.Warning, Strings.CAT_SIM_INIT,
                    string.Format(Strings.WARN_INVALID_RELEASETIME, hb.Sample.LotID, DateUtility.ToDisplayString(time, false)));
                return;
            }

            Factory.BatchRelease.AddEntity(inputTime, hb);
        }

        #region Override
        protected virtual void Configure()
        {
            //중간에 끼어들 수 있는 부분 (Configure)
        }

        [FEAction("Instancing")]
        protected virtual IEnumerable<ILot> Instancing()
        {
            yield break;
        }

        /// <summary>
        /// 투입되는 LOT 순서 정렬에 사용한다.
        /// </summary>
        [FEAction("CompareLot")]
        protected virtual int CompareLot(ILot x, ILot y)
        {
            //기본적으로 Lot 생성 순서(주문 순서)를 따름
            return 0;
        }

        [FEAction("OnBeginReserve")]
        protected virtual void OnBeginReserve(List<ILot> lots)
        {
        }

        [FEAction("DoReserve")]
        protected virtual void DoReserve(List<ILot> lots)
        {
        }

        /// <summary>
        /// Hook bound inside DoReserve; index is passed by ref so the handler can move through the
        /// list.
        /// </summary>
        [FEAction("ReserveOne", DependentTo = "DoReserve", DependentType = FEDependencyType.InnerWith)]
        public virtual void ReserveOne(List<ILot> lots, ref int index)
        {
        }

        [FEAction("OnEndReserve")]
        protected virtual void OnEndReserve(List<ILot> lots)
        {
        }

        #endregion
    }
}
