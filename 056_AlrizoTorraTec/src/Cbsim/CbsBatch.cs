/*
 * Models one production batch as it moves through the steps of its plan's route in the simulation.
 * The first MoveNext takes the first step. Each later call asks CbsBatchControl for the next step,
 * based on the last recorded plan, and marks the batch finished when no next step exists. Process
 * records each job as a CbsLoadInfo in a lazily created plan list. After each move, OnMoveNext
 * syncs CurrentQty, raises LastStepTime from the trailing plan entries and trims the list to the
 * configured maximum. The batch also acts as a one-item ICbsBatch, so a CbsBatchGroup can hold it
 * as a leaf alongside nested groups.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;

using Alrizo.Simulation.Engine;
using Alrizo.Task.Execution;
using Alrizo.DataActions;
using Alrizo.TorraTec.DataModel;

#endregion

namespace Alrizo.TorraTec.Cbsim
{
    [FEBaseClass(Root = "Cbs", Mandatory = true, Description = "Cbs batch")]
    public class CbsBatch : ICbsBatch, ISimEntity, IEnumerable<ICbsBatch>, System.Collections.IEnumerable, ICloneable
    {
        private Route _route;
        private string _id;
        private bool _isFinished;
        private bool _isStarted;
        /// <summary>
        /// Stays null until the first MoveNext, which is how MoveNext tells the first move from
        /// later ones.
        /// </summary>
        private CbsStep _currentStep;
        /// <summary>
        /// Created on demand by PlanList; LastPlan and CheckPlanListCount depend on entries being
        /// kept in recording order.
        /// </summary>
        private IList<CbsLoadInfo> _plans;

        /// <summary>
        /// batch key는 batch id 로 사용한다.
        /// </summary>
        public string Key
        {
            // The key is the LotID, so it is backed by _id, which SplitRemain overwrites on the
            // new batch.
            get { return LotID; }
        }

        public CbsPlan Plan { get; set; }
        public double Qty { get; set; }
        /// <summary>
        /// Reads through Plan; the constructor rejects a null plan, but the public setter can still
        /// replace it.
        /// </summary>
        public DateTime DueDate { get { return this.Plan.DueDate; } }
        public int Priority { get; set; }

        public DateTime LastStepTime { get; set; }
        public double CurrentQty { get; set; }

        public CbsStep InitialStep { get; set; }

        public WeightInfo WeightInfo { get; set; }

        public CbsBucket ReservedBucket { get; set; }

        /// <summary>
        /// The key of batch group (CbsBatchGroup.Key) where the batch is contained.
        /// </summary>
        public string InGroupKey { get; internal set; }

        public AllocationContext Context { get; set; }

        /// <summary>
        /// A quantity of zero is accepted and CurrentQty starts at 0. The route is taken from the
        /// plan once here and is not refreshed if Plan changes later.
        /// </summary>
        public CbsBatch(CbsPlan plan, double qty)
        {
            if (plan == null)
                throw new ArgumentNullException("plan");

            if (qty < 0)
                throw new ArgumentOutOfRangeException("qty");

            Plan = plan;
            Qty = qty;
            Route = Plan.Route;

            WeightInfo = new WeightInfo();
        }

        /// <summary>
        /// Batch를 Split 하는데 현재 수량을 넘어는 수량을 분할하여 새로운 배치를 생성한다.
        /// </summary>
        /// <param name="batchID">the ID of new Batch</param>
        /// <returns></returns>
        public CbsBatch SplitRemain(string batchID)
        {
            // Clone runs DeepCopy, so the new batch keeps the route, current step and flags.
            // Example: Qty 100 and CurrentQty 30 give a new batch with Qty 30, CurrentQty 30, an
            // empty plan history and ID batchID, while this batch keeps Qty 70 and CurrentQty 0
            // along with its full plan history.
            var aBatch = Clone() as CbsBatch;

            double nRemain = Qty - CurrentQty;

            aBatch.Qty = CurrentQty;
            aBatch.CurrentQty = aBatch.Qty;
            aBatch._plans = null;
            aBatch._id = batchID;

            Qty = nRemain;
            CurrentQty = 0;
            return aBatch;
        }

        #region ICbsBatch

        protected virtual void OnMoveNext(DateTime now)
        {
            // UpdateLastStepTime runs before CheckPlanListCount, so end times in entries that the
            // trim is about to drop are still counted.
            CurrentQty = Qty; // Lot의 경우 Qty와 CurrentQty는 항상 동일하다. (MO는 동일하지 않을 수 있다)

            UpdateLastStepTime();

            CheckPlanListCount();
        }

        int ICbsBatch.Count
        {
            get { return 1; }
        }

        CbsBatch ICbsBatch.Sample
        {
            get { return this; }
        }

        /// <summary>
        /// A single batch passes null as the containing group; CbsBatchGroup.Apply passes itself
        /// instead.
        /// </summary>
        void ICbsBatch.Apply(Action<CbsBatch, ICbsBatch> action)
        {
            if (action != null)
                action(this, null);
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
            get { return null; /* Lot is not Container (in the terms of ISimEntity) */ }
        }
        bool ISimEntity.HasContents
        {
            get { return false; /* Lot is not Container (in the terms of ISimEntity) */ }
        }

        int ISimEntity.NumOfUnits
        {
            get { return 1; }
        }

        #endregion

        /// <summary>
        /// The copy shares the same plan list and WeightInfo objects, so a Process on either copy
        /// shows up in both.
        /// </summary>
        public CbsBatch ShallowCopy()
        {
            return MemberwiseClone() as CbsBatch;
        }

        /// <summary>
        /// The plan list is new, but it holds the same CbsLoadInfo objects. WeightInfo starts fresh
        /// rather than copying the old values. Route, current step and flags are shared by the
        /// memberwise copy.
        /// </summary>
        public virtual CbsBatch DeepCopy()
        {
            var aBatch = MemberwiseClone() as CbsBatch;
            aBatch.WeightInfo = new WeightInfo();
            aBatch._plans = new List<CbsLoadInfo>();
            foreach (var item in PlanList)
            {
                aBatch._plans.Add(item);
            }

            return aBatch;
        }

        public virtual object Clone()
        {
            return DeepCopy();
        }

        #region IEnumerable<ICbsBatch> 구현

        /// <summary>
        /// Yields only itself, which lets CbsBatchGroup enumeration treat a batch as a leaf.
        /// </summary>
        IEnumerator<ICbsBatch> IEnumerable<ICbsBatch>.GetEnumerator()
        {
            yield return this;
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            yield return this;
        }

        #endregion

        #region 비JIT필드

        public virtual Route Route
        {
            get { return _route; }
            set { _route = value; }
        }

        public virtual string LotID
        {
            get { return _id; }
            set { _id = value; }
        }

        public StepCollection Steps
        {
            get
            {
                // Returns null when no route is set, rather than failing on RootActivity.
                if (Route == null)
                    return null;

                return Route.RootActivity.Steps;
            }
        }

        public IList<CbsLoadInfo> Plans
        {
            get { return PlanList; }
        }

        protected IList<CbsLoadInfo> PlanList
        {
            get
            {
                if (_plans == null)
                    _plans = new List<CbsLoadInfo>();
                return _plans;
            }
        }

        /// <summary>
        /// Lot의 첫번째 Step에 도착하는지 여부를 판단한다.
        /// </summary>
        public virtual bool IsStarted
        {
            get { return _isStarted; }
        }

        /// <summary>
        /// 생산완료 여부를 판단한다.
        /// </summary>
        public virtual bool IsFinished
        {
            get { return _isFinished; }
        }

        /// <summary>
        /// 현재 스텝
        /// </summary>
        public CbsStep CurrentStep
        {
            get { return _currentStep; }
        }

        /// <summary>
        /// StepID로 접근하는 현재 스텝
        /// </summary>
        public string CurrentStepID
        {
            get
            {
                if (CurrentStep != null)
                    return CurrentStep.StepID;

                return null;
            }
        }

        /// <summary>
        /// 마지막 Plan
        /// </summary>
        public CbsLoadInfo LastPlan
        {
            // Unlike PlanList, this does not create the list, so it stays null for a batch that
            // has recorded nothing.
            get
            {
                if (_plans == null)
                    return null;
                if (_plans.Count <= 0)
                    return null;

                return _plans.Last();
            }
        }

        #endregion

        #region 작업 진행 관련 유틸리티

        public virtual DateTime ReleaseTime { set; get; }

        /// <summary>
        /// 스케쥴링하려는 Lot이 도착형인 경우에 해당로트의 첫 StepID를 이용하여 Activity Step를 설정한다.
        /// QueueIn를 호출하면 첫 step으로 이동하므로, Bank에 Lot를 진입시키는대 필요하다.
        /// </summary>
        /// <returns></returns>
        public virtual CbsStep MoveFirst(DateTime now)
        {
            // Moves only while no job has been recorded; once Process has added a plan, the
            // current step is returned unchanged.
            if (Plans.Count == 0)
                return MoveNext(now);

            return CurrentStep;
        }

        /// <summary>
        /// Activity Step에서 다음 Activity Step을 설정한다
        /// (일반적으로 CurrentStepNo의 다음 스텝을 의미하나, 특별히 CurrentStepNo에서 다음 특정 스텝으로 플로우가 변경 (skip, rework 등)되는 경우를 허용 )
        /// </summary>
        /// <param name="now">이동하는 시각</param>
        /// <returns>이동후의 Step</returns>
        public virtual CbsStep MoveNext(DateTime now)
        {
            // A finished batch stays on its last step and is not processed again.
            if (_isFinished)
                return CurrentStep;

            if (_currentStep == null)
            {
                _currentStep = GetFirstStep();
            }
            else
            {
                // If the next step is null, the batch is marked finished and keeps its final step.
                // OnMoveNext is then skipped, so CurrentQty and LastStepTime are not refreshed on
                // that move.
                var nextStep = GetNextStep(_currentStep, now);
                if (nextStep == null)
                {
                    _isFinished = true;
                }
                _currentStep = (nextStep != null) ? nextStep : _currentStep; // 최종 step
            }

            if (!_isFinished)
                OnMoveNext(now);

            return CurrentStep;
        }

        public virtual CbsStep GetFirstStep()
        {
            // InitialStep, when set, overrides the first step of the route.
            if (InitialStep != null)
                return InitialStep;

            return (CbsStep)Steps.FirstOrDefault();
        }

        /// <summary>
        /// 다음 단계 step을 반환한다.
        /// </summary>
        public virtual CbsStep GetNextStep(CbsStep current)
        {
            // The step after current is chosen by CbsBatchControl, using the most recent load info
            // as context.
            return CbsBatchControl.Instance.GetNextStep(this, LastPlan, current);
        }

        public virtual CbsStep GetNextStep(CbsStep cstep, DateTime now)
        {
            // The base version ignores now; overrides can take the time into account.
            return GetNextStep(cstep);
        }

        /// <summary>
        /// Lot을 Activity Step, Eqp(설비)로 Operation를 Job List에 기록한다.
        /// </summary>
        /// <param name="startTime">Job Start Time</param>
        /// <param name="endTime">Job End Time</param>
        /// <param name="eqp">Target Eqp</param>
        /// <param name="qty">Produced Lot Size</param>
        public virtual CbsLoadInfo Process(DateTime startTime, DateTime endTime, CbsResource eqp, double qty, double usage)
        {
            // If no load info can be built, an error is logged and nothing is recorded. The first
            // recorded job is the only place _isStarted is set.
            CbsLoadInfo info = CreateLoadInfo(CurrentStep);
            if (info == null)
            {
                ModelContext.Current.ErrorLister.Write(ErrorType.Error, Strings.CAT_SIM_BOP,
                    string.Format(Strings.ERROR_CURRENTPLAN_IS_NULL, LotID, startTime));

                return null;
            }

            if (Plans.Count == 0)
            {
                _isStarted = true;
            }

            info.Process(startTime, endTime, eqp, qty, usage);
            PlanList.Add(info);
            return info;
        }

        #region Update Last Step Time

        /// <summary>
        /// Raises LastStepTime to the latest EndTime among the last plan and the entries just
        /// before it that share its step; it never lowers the value. Example: plans S1 ending 8:00,
        /// S2 ending 9:00 and S2 ending 9:30 give 9:30. The scan stops at S1.
        /// </summary>
        public void UpdateLastStepTime()
        {
            var info = LastPlan;
            if (info == null)
                return;

            if (LastStepTime < info.EndTime)
                LastStepTime = info.EndTime;

            // Starts from the entry just before the last one and walks back while the step stays
            // the same.
            int n = PlanList.Count - 2; // new step & re-queue
            for (int i = n; i >= 0; i--)
            {
                var planItem = PlanList[i];
                if (planItem.Step != info.Step)
                    break;

                if (LastStepTime < planItem.EndTime)
                    LastStepTime = planItem.EndTime;
            }
        }

        #endregion

        /// <summary>
        /// Reset Plans List by new List and current Status.
        /// </summary>
        protected virtual void ResetPlans()
        {
            // Replaces the list instead of clearing it in place, so a ShallowCopy that still holds
            // the old list keeps its entries.
            _plans = null;
            PlanList.Clear();
        }

        protected virtual CbsLoadInfo CreateLoadInfo(CbsStep step)
        {
            return CbsLoadInfo.Create(this, step);
        }
        #endregion

        #region Memory Optimization Task
        private void CheckPlanListCount()
        {
            // A limit of zero or less turns trimming off.
            var maxCount = CbsConfiguration.Instance.MaxBatchPlanListCount;
            if (maxCount > 0)
            {
                var planList = this.PlanList;
                if (planList.Count > maxCount)
                {
                    // The limit shrinks, but not below 2, while the entries at positions
                    // maxCount-2 and maxCount-1 share a step. Example: a limit of 3 with steps
                    // A,B,B,C lowers the limit to 2.
                    while (maxCount > 2 && planList[maxCount - 2].Step == planList[maxCount - 1].Step)
                        maxCount--;

                    if (maxCount > 0)
                    {
                        while (planList.Count > maxCount)
                        {
                            // Entry 0 is always kept and removal starts at index 1. In the example
                            // above, A,B,B,C is trimmed to A,C; with distinct steps A,B,C,D, it
                            // becomes A,C,D.
                            int index = maxCount == 1 ? 0 : 1;
                            planList.RemoveAt(index);
                        }
                    }
                }
            }
        }
        #endregion

        #region ICbsEntity 
        /// <summary>
        /// Always returns this batch alone, after one MoveNext.
        /// </summary>
        public virtual CbsBatch[] StepChange(DateTime now)
        {
            MoveNext(now);
            return new CbsBatch[] { this };
        }


        #endregion
    }
}
