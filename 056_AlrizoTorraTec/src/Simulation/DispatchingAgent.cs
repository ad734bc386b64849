/*
 * Routes simulated entities from this agent to per-equipment dispatching queues, and hands one
 * entity back whenever an equipment input port asks for work. An entity comes in through
 * EnterEntity, which may send it to hold, to the bucketer or into a lot group. It then goes
 * through EnterEntityBase into the three-argument EnterEntity, which pushes it onto the queue of
 * each available loadable equipment and records those outputs in _dict and in the FIFO _fifo. On a
 * pull, GetEntity runs OnSelect's chain of availability, reservation, filter and dispatcher over a
 * copy of the queue, and Remove then takes each selection out of every queue holding it. Entities
 * that arrive before the engine's Started event wait in _wips, and Up and Down move queued
 * entities when equipment goes up or down.
 */
#region

using Alrizo.DataActions;
using Alrizo.Extensions;
using Alrizo.Simulation.Engine;
using Alrizo.Simulation.EnterpriseLibrary;
using Alrizo.Task.Execution;
using Alrizo.Data.Entity;
using Alrizo.TorraTec.DataModel;
using Alrizo.Text;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;

#endregion

namespace Alrizo.TorraTec.Simulation
{
    /// <summary>
    /// Keeps four shared structures: the waiting list _fifo, the entity-to-outputs map _dict, the
    /// port-to-output map _mappings and the keyed lot groups. The three-argument EnterEntity adds
    /// an entity to _dict and _fifo together, Remove takes it out of both together, and
    /// RebuildQueues clears both before re-entering.
    /// </summary>
    [FEBaseClass(Mandatory = false, Root = "Simulation", IsTypeBinding = true, Description = "DESC_FEBASE_DISPATCHINGAGENT")]
    public class DispatchingAgent : AoDispatch, IEntityTrackable
    {
        #region Constructor

        /// <summary>
        /// Creates the FIFO first; the public constructor chains here, so _fifo exists before any
        /// other setup runs.
        /// </summary>
        protected DispatchingAgent(Coordinator co)
            : base(co)
        {
            _fifo = new SearchQueueEx<ISimEntity>(this);
        }

        /// <summary>
        /// Attaches the agent to its factory, takes the control singletons that every hook below
        /// delegates to, and defaults NewType to BatchEntity for ForceBatching.
        /// </summary>
        public DispatchingAgent(string key, AoFactory ao)
            : this(ao.Engine)
        {
            ao.AddChild(this);
            loadableControl = QueueControl.Instance;
            filterControl = DispatchFilterControl.Instance;
            dispatchControl = DispatchControl.Instance;
            routeControl = EntityControl.Instance;
            eqpDownControl = EqpDownControl.Instance;
            context = new DispatchContext();

            Factory = ao;
            DispatchingKey = key;
            NewType = typeof(BatchEntity);
            // engine_Started unsubscribes itself on its first call, so the flush of entities
            // parked before start runs only once.
            Engine.Started += engine_Started;

            // The holder must exist before any entity can be held, because AddHold and GetHolds
            // use _holder directly.
            CreateHolder();
        }

        #endregion

        #region Property

        /// <summary>
        /// Static, so one setting covers every agent. When it is set, GetEntity returns nothing for
        /// equipment marked DispatchSkippable until that equipment's ForceAwake time has been
        /// reached.
        /// </summary>
        public static bool EnableSkippable;

        /// <summary>
        /// Only writes a debug line, and only when skipping is off and the pulling equipment is
        /// marked skippable.
        /// </summary>
        public static bool TraceSkippable;

        /// <summary>
        /// When set, Register gives each DispatchingInfo a Queue2, EnterEntity also queues through
        /// GetLoadableList2 with Enqueue2, and GetEntity retries over Queue plus Queue2. GetEntity
        /// reads Queue2.Count under this flag, so set it before equipment registers.
        /// </summary>
        public bool UseSecondQueue { get; set; }

        /// <summary>
        /// True only during the second OnSelect pass over Queue plus Queue2; GetEntity resets it to
        /// false before each first pass.
        /// </summary>
        public bool SecondStage { get; protected set; } = false;

        /// <summary>
        /// Set Only BatchEntity Type
        /// </summary>
        public Type NewType { get; set; }

        /// <summary>
        /// When set, GetEntity wraps the selected batches in a new NewType container, unless
        /// exactly one was selected and it already has that exact type.
        /// </summary>
        public bool ForceBatching { get; set; } = false;

        public AoFactory Factory { get; private set; }

        public string DispatchingKey { get; private set; }

        /// <summary>
        /// Keyed by Target.Key, or by ResID when the key was empty at registration.
        /// </summary>
        public Dictionary<string, AoEquipment> Equipments => _equipments;

        public SearchQueueEx<ISimEntity> FifoQueue => _fifo;

        #endregion

        #region Public Method
        /// <summary>
        /// Returns null for an unknown key instead of throwing.
        /// </summary>
        public AoEquipment GetEquipment(string key)
        {
            if (_equipments.TryGetValue(key, out var result))
            {
                return result;
            }
            return null;
        }

        /// <summary>
        /// Lazy; skips equipment registered through RegisterEquipment whose DispatchingData has not
        /// yet been set by Register.
        /// </summary>
        public IEnumerable<DispatchingInfo> GetDestinations()
        {
            foreach (var item in _equipments.Values)
                if (item.DispatchingData != null)
                    yield return item.DispatchingData;
        }

        /// <summary>
        /// Returns null both for an unknown key and for equipment without dispatching data.
        /// </summary>
        public DispatchingInfo GetDestination(string key)
        {
            var aeqp = GetEquipment(key);
            if (aeqp != null)
            {
                return aeqp.DispatchingData;
            }
            return null;
        }

        /// <summary>
        /// Reaches only the first queue of destinations that have dispatching data; Queue2 and
        /// buffers are untouched.
        /// </summary>
        public void SetStatsEnabled(bool value)
        {
            foreach (var di in GetDestinations())
            {
                di.Queue.StatsEnabled = value;
            }
        }

        /// <summary>
        /// Same reach as SetStatsEnabled: the first queue of each destination that has dispatching
        /// data.
        /// </summary>
        public void ResetStats()
        {
            foreach (var di in GetDestinations())
            {
                di.Queue.ResetStats();
            }
        }

        /// <summary>
        /// With split on, a batch holding more than one lot is entered as its separate lots;
        /// a single-lot batch, or any batch with split off, enters whole.
        /// </summary>
        public void Add(IHandlingBatch hb, bool split = true)
        {
            // The batch is dropped silently when the agent can't accept it or is blocked. With
            // split on, a batch of 3 lots makes three DoEnter calls, so Count rises by 3.
            if (CanEnter() == false || IsBlocked())
            {
                return;
            }

            if (split == false)
            {
                DoEnter(hb);
                return;
            }

            if (hb.Count > 1)
            {
                foreach (ILot item in hb)
                {
                    DoEnter(item);
                }
            }
            else
            {
                DoEnter(hb);
            }
        }

        /// <summary>
        /// Count is raised before the base-class OnEntityIn sees the entity, so the count already
        /// includes it during entry.
        /// </summary>
        private void DoEnter(ISimEntity entity)
        {
            Count++;
            Entity = entity;
            OnEntityIn();
        }

        /// <summary>
        /// Called for each selection in GetEntity and by ReEnter. Interception returns early with
        /// the entity untouched. Otherwise the entity is resolved to the unit that actually sits in
        /// the queues, which is the entity itself or its lot group. That unit is pulled from every
        /// queue it was pushed to, then from the parked-follower lists.
        /// </summary>
        public virtual ISimEntity Remove(ISimEntity entity)
        {
            if (InterceptRemove(entity as IHandlingBatch))
            {
                return entity;
            }

            ISimEntity lotGroup;
            var key = GetLotGroupKey(entity);
            var ret = true;
            ISimEntity removed = null;

            // RemoveLotGroup yields the group only when the entity is the group itself or its
            // removal emptied the group. Example: a group of 2 lots loses one, so ret is true,
            // lotGroup is null and removed stays null.
            if (key != null)
            {
                ret = RemoveLotGroup(key, entity, out lotGroup);
                if (ret)
                {
                    removed = lotGroup;
                }
            }
            else
            {
                removed = entity;
            }

            // Only units recorded in _dict are in queues. Each output drops the unit, and for a
            // BatchEntity each output is also marked successful. Count falls once per unit.
            if (removed != null)
            {
                if (_dict.TryGetValue(removed, out var outputs))
                {
                    var isBatchEntity = removed is BatchEntity;

                    foreach (var output in outputs)
                    {
                        output.Remove(removed);
                        if (isBatchEntity)
                        {
                            output.Success();
                        }
                    }

                    _dict.Remove(removed);
                    _fifo.Remove(removed);
                    Count--;
                }
            }
            else if (ret)
            {
                Count--;
            }

            // Recomputes the following step. If the entity was parked under that step waiting for
            // equipment, it is unparked, and an emptied list is dropped so Up does not find a
            // stale key.
            var isFollowing = Factory.JobChangeManger.GetLoadableEqpList(entity as IHandlingBatch, out var followingStep);
            if (followingStep != null && destNotFoundFollowing.TryGetValue(followingStep, out var followers))
            {
                followers.Remove(entity);
                if(followers.Count == 0)
                {
                    destNotFoundFollowing.Remove(followingStep);
                }
            }

            return entity;
        }

        /// <summary>
        /// FE.New.Op에서 DispatchingInfo를 Set하기 위해 사용.
        /// </summary>
        public virtual void AddLoadable(ISimEntity entity, AoEquipment aeqp)
        {
            // The output list is created on first use. Up calls this after enqueueing on newly
            // available equipment, so the removal in Remove reaches that queue too.
            if (!EntityMap.TryGetValue(entity, out var outputs))
            {
                EntityMap[entity] = outputs = new List<DispatchingInfo>();
            }

            outputs.Add(aeqp.DispatchingData);
        }

        /// <summary>
        /// Scans from the end and stops at the first match, so only one entry for this equipment is
        /// removed. The queue itself is not touched; Down has already cleared it.
        /// </summary>
        public virtual void RemoveLoadable(ISimEntity entity, AoEquipment aeqp)
        {
            if (EntityMap.TryGetValue(entity, out var outputs))
            {
                for (int i = outputs.Count - 1; i >= 0; i--)
                {
                    if (outputs[i].Source == aeqp)
                    {
                        outputs.RemoveAt(i);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Pulls the entity out of every destination queue except eqp's and drops those entries
        /// from its output list. Iterating backwards keeps the indexes valid across RemoveAt.
        /// </summary>
        public virtual void RemoveExcept(ISimEntity entity, ActiveObject eqp)
        {
            if (EntityMap.TryGetValue(entity, out var outputs))
            {
                for (int i = outputs.Count - 1; i >= 0; i--)
                {
                    var output = outputs[i];
                    if (output.Source != eqp)
                    {
                        output.Remove(entity);
                        outputs.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>
        /// The candidates are copied first, because ReEnter removes from and adds to EntityFifo
        /// while the loop runs. With a null predicate, every waiting entity is re-entered.
        /// </summary>
        public virtual void RebuildQueues(Predicate<ISimEntity> predicate = null)
        {
            List<ISimEntity> cached = new List<ISimEntity>();
            if (predicate == null)
            {
                cached.AddRange(EntityFifo);
            }
            else
            {
                foreach (var entity in EntityFifo)
                {
                    if (predicate(entity))
                    {
                        cached.Add(entity);
                    }
                }
            }
            foreach (var entity in cached)
            {
                ReEnter(entity);
            }
        }

        /// <summary>
        /// Removes the entity, undoes its pegging and refreshes the job-change and profile state.
        /// With check it goes back through the full EnterEntityMore path (dispatch-in hooks,
        /// interception, pegging, bucketing); without it, it goes straight to EnterEntityBase.
        /// </summary>
        public void ReEnter(ISimEntity entity, bool check = false)
        {
            Remove(entity);

            if (StepPlanManager.Current != null)
            {
                StepPlanManager.Current.RollbackPegging(entity);
            }

            var hb = entity as IHandlingBatch;
            Factory.JobChangeManger.UpdateLot(hb);
            Factory.ProfileManager.UpdateLot(hb);
            if (check)
            {
                EnterEntityMore(entity);
            }
            else
            {
                EnterEntityBase(entity);
            }
        }
        #endregion

        #region Protected Method

        /// <summary>
        /// Destination queues start after the base start, and only those with dispatching data.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();

            foreach (var output in GetDestinations())
            {
                output.Queue.Start();
            }
        }

        protected override string GetRegKey()
        {
            return DispatchingKey;
        }

        /// <summary>
        /// Default accepts every equipment; an override can make EnterEntity skip a destination,
        /// which can send the entity to OnNotFoundDestination.
        /// </summary>
        protected virtual bool IsAvailable(ActiveObject srcObject)
        {
            return true;
        }

        /// <summary>
        /// NewType needs a parameterless constructor. A creation failure and a cast failure each
        /// surface as InvalidOperationException, with the inner exception text built into the
        /// message.
        /// </summary>
        private ISimEntity InstantiateContainer()
        {
            ISimEntity entity = null;
            object instance = null;
            try
            {
                instance = Activator.CreateInstance(NewType);
            }
            catch (Exception e)
            {
                throw new InvalidOperationException(
                    String.Format(Strings.EXCEPTION_CANNOT_CREATE_INSTANCE, NewType.ToString(), e.ToString()));
            }

            try
            {
                entity = (ISimEntity)instance;
            }
            catch (Exception e)
            {
                throw new InvalidOperationException(
                    string.Format(Strings.EXCEPTION_CANNOT_CAST_TO_ENTITY, e.ToString()));
            }

            return entity;
        }

        /// <summary>
        /// Stamps ForceAwake with the current time on each destination of the entity. GetEntity's
        /// check ForceAwake &lt;= now then lets skippable equipment dispatch on its next pull.
        /// Second-queue destinations are stamped only when there is no following step, the same
        /// rule EnterEntity uses.
        /// </summary>
        public void ForceAwake(ISimEntity entity)
        {
            var hb = entity as IHandlingBatch;

            var destinations = GetLoadableList(hb, out var followingStep);
            Time now = Now;
            try
            {
                if (destinations != null && destinations.Count > 0)
                {
                    foreach (var eqp in destinations)
                    {
                        var output = GetDestination(eqp);
                        if (output != null)
                        {
                            output.Source.ForceAwake = now;
                        }
                    }
                }

                if (UseSecondQueue && followingStep == null)
                {
                    destinations = GetLoadableList2(hb);
                    if (destinations != null && destinations.Count > 0)
                    {
                        foreach (var eqp in destinations)
                        {
                            var output = GetDestination(eqp);
                            if (output != null)
                            {
                                output.Source.ForceAwake = now;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Signature of the Select handler: given the source object and the candidate batches, it
        /// returns the chosen batches.
        /// </summary>
        public delegate IHandlingBatch[] DispatchHandler(object sender,  IList<IHandlingBatch> queue);

        /// <summary>
        /// destCount counts every candidate equipment key and outputCount only the queues actually
        /// joined. Example: 3 keys where one is unknown and one is unavailable give destCount 3 and
        /// outputCount 1.
        /// </summary>
        protected virtual void EnterEntity(ISimEntity entity, bool addFirst, bool fireEvent)
        {
            int destCount = 0;
            int outputCount = 0;

            var hb = entity as IHandlingBatch;
            var eqpList = GetLoadableList(hb, out var followingStep);
            try
            {
                // A set, so equipment reached through both lists appears once in _dict even though
                // the entity was pushed to both of its queues.
                HashSet<DispatchingInfo> pushed = new HashSet<DispatchingInfo>();
                if (eqpList != null && eqpList.Count > 0)
                {
                    destCount = eqpList.Count;
                    foreach (var item in eqpList)
                    {
                        var output = GetDestination(item);

                        if (output != null && IsAvailable(output.Source))
                        {
                            output.Enqueue(entity, addFirst);
                            pushed.Add(output);
                            outputCount++;
                        }
                    }
                }

                if (UseSecondQueue && followingStep == null)
                {
                    eqpList = GetLoadableList2(hb);
                    if (eqpList != null && eqpList.Count > 0)
                    {
                        destCount = destCount + eqpList.Count;
                        foreach (var item in eqpList)
                        {
                            var output = GetDestination(item);

                            if (output != null && IsAvailable(output.Source))
                            {
                                output.Enqueue2(entity, addFirst);
                                pushed.Add(output);
                                outputCount++;
                            }
                        }
                    }
                }

                // No queue took the entity. Without a following step, OnNotFoundDestination runs
                // and the entity is not recorded at all. With one, it is parked under that step
                // for Up and then recorded with an empty output list, so it stays in _fifo.
                if (outputCount == 0)
                {
                    if (followingStep == null)
                    {
                        OnNotFoundDestination(hb, destCount);
                        return;
                    }
                    else
                    {
                        if (destNotFoundFollowing.TryGetValue(followingStep, out var queue) == false)
                        {
                            destNotFoundFollowing[followingStep] = queue = new List<ISimEntity>();
                        }

                        if (queue.Contains(entity) == false)
                        {
                            queue.Add(entity);
                        }
                    }
                }

                // Dictionary.Add throws on a duplicate entity; EnterEntityBase's
                // FifoQueue.Contains check runs first to report that case.
                var outputs = new List<DispatchingInfo>(pushed);
                _dict.Add(entity, outputs);
                _fifo.Enqueue(entity);

                // fireEvent is false while LockFireEvent is in force; UnlockFireEvent notifies the
                // waiting ports later.
                if (fireEvent)
                {
                    HaveEntity(outputs);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Creates one DispatchingInfo per registered port and links it to the equipment and to
        /// _mappings, which is how GetEntity and GetEntityCount find it. Adding the same port twice
        /// throws.
        /// </summary>
        public override void Register(string regKey, ActiveObject regObject, DispatchInPort inPort)
        {
            var eqp = regObject as AoEquipment;
            var info = new DispatchingInfo(eqp, inPort);
            if (UseSecondQueue)
            {
                info.CreateQueue2();
            }

            eqp.DispatchingData = info;
            _mappings.Add(inPort, info);
            OnRegister(regKey, regObject, inPort);
        }
        /// <summary>
        /// Extension point called after the mapping is stored; empty by default.
        /// </summary>
        protected virtual void OnRegister(string key, ActiveObject src, DispatchInPort port)
        {
        }

        /// <summary>
        /// The _mappings indexer throws for a port that was never registered. The method returns
        /// null when the equipment is unavailable or nothing is buffered or queued, and marks the
        /// agent modified only when an entity is handed out.
        /// </summary>
        public override ISimEntity GetEntity(DispatchInPort inPort)
        {
            ISimEntity entity = null;

            var output = _mappings[inPort];
            if (output.Source.IsAvailable == false)
            {
                return null;
            }

            if ((output.Buffered != null && output.Buffered.Count > 0) ||
                output.Queue.Count > 0 ||
                (UseSecondQueue && output.Queue2.Count > 0)
            )
            {
                entity = GetEntity(output);
                if (entity != null)
                {
                    SetModified();
                }
            }
            return entity;
        }

        /// <summary>
        /// Counts the entity and enters it through the hold and bucket path, without the CanEnter
        /// and IsBlocked check that Add applies.
        /// </summary>
        public void Take(IHandlingBatch hb)
        {
            Count++;
            EnterEntity(hb);
        }

        /// <summary>
        /// One tuple per registered port; only the first queue's size statistics are reported.
        /// </summary>
        public IEnumerable<Tuple<AoEquipment, Statistics>> GetQueueLengthStats()
        {
            foreach (var input in _mappings.Values)
            {
                yield return new Tuple<AoEquipment, Statistics>(input.Source, input.Queue.StatsSize);
            }
        }

        /// <summary>
        /// Sums the first queue, the second queue and the buffer, so 4 queued, 2 in Queue2 and 1
        /// buffered give 7. An unknown port gives 0.
        /// </summary>
        public override int GetEntityCount(DispatchInPort inPort)
        {
            if (_mappings.TryGetValue(inPort, out var output))
            {
                return output.Queue.Count +
                    (output.Queue2 != null ? output.Queue2.Count : 0) +
                    (output.Buffered != null ? output.Buffered.Count : 0);
            }

            return 0;
        }

        /// <summary>
        /// Unlike the port overload, buffered entities are left out, and Queue2 is counted only
        /// when q2 is requested.
        /// </summary>
        public int GetEntityCount(string key, bool q2)
        {
            var output = GetDestination(key);
            if (output != null)
            {
                return output.Queue.Count + ((q2 && output.Queue2 != null) ? output.Queue2.Count : 0);
            }
            return 0;
        }

        /// <summary>
        /// Wakes each listed output's input port so its equipment will pull.
        /// </summary>
        protected void HaveEntity(List<DispatchingInfo> outputs)
        {
            foreach (var output in outputs)
            {
                output.Port.EntityIsReady();
            }
        }

        protected void HaveEntity(string key)
        {
            var output = GetDestination(key);
            if (output == null)
            {
                return;
            }

            output.Port.EntityIsReady();
        }

        /// <summary>
        /// Buffered entities left over from an earlier multi-batch selection are returned first,
        /// without running selection. After the skippable check, ForceAwake is cleared, so one
        /// stamp covers only one pass.
        /// </summary>
        protected virtual ISimEntity GetEntity(DispatchingInfo output)
        {
            if (output.Buffered != null && output.Buffered.Count > 0)
            {
                return output.Buffered.Dequeue();
            }

            var now = Now;
            var eqp = output.Source;

            var isForceAwake = eqp.ForceAwake <= now;
            if (EnableSkippable && eqp.DispatchSkippable && !isForceAwake)
            {
                return null;
            }
            eqp.ForceAwake = null;

            // Selection runs on a copy of Queue. Lot groups in it are replaced by their Clone, so
            // the content sorting inside OnSelect works on the clones.
            var list = new List<IHandlingBatch>();
            list.AddRangeCast<ISimEntity, IHandlingBatch>(output.Queue);
            SecondStage = false;

            list = CloneLotGroup(list);
            var (sels, isSelected) = OnSelect(eqp, list);

            // The first pass chose nothing, so when second queues are in use the selection runs
            // again over Queue and Queue2 together, with SecondStage set.
            if (sels == null || sels.Length == 0)
            {
                if (UseSecondQueue && output.Queue2.Count > 0)
                {
                    list.Clear();
                    list.AddRangeCast<ISimEntity, IHandlingBatch>(output.Queue);
                    list.AddRangeCast<ISimEntity, IHandlingBatch>(output.Queue2);
                    SecondStage = true;
                    (sels, isSelected) = OnSelect(eqp, list);
                }


                // Still nothing. The output is marked failed only when a selection actually ran,
                // not when the equipment was unavailable or dispatching was prevented.
                if (sels == null || sels.Length == 0)
                {
                    if (isSelected)
                    {
                        output.Fail(now);
                    }
                    return null;
                }
            }

            if (EnableSkippable == false && TraceSkippable && eqp.DispatchSkippable)
            {
                Debug.WriteLine($"{Name}: in agent: {Now}");
            }
            // Each selection leaves every queue it sits in before it is handed out, so another
            // equipment can't pick it again.
            foreach (var item in sels)
            {
                Remove(item);
            }

            output.Success();
            // Example: three lots are selected, so a new NewType container holds all three. A
            // single selection that already has type NewType passes through as is.
            if (ForceBatching)
            {
                if (sels.Length == 1 && NewType != null && sels[0].GetType() == NewType)
                {
                    Entity = sels[0];
                }
                else
                {
                    Entity = InstantiateContainer();

                    for (int i = 0; i < sels.Length; i++)
                    {
                        Entity.Contents.Add(sels[i]);
                    }
                }
            }
            else
            {
                // Without batching, the first selection goes out now and the rest wait in this
                // output's buffer. Example: with [A, B, C], A is returned and B and C come back on
                // the next two pulls, before any new selection.
                Entity = sels[0];
                if (sels.Length > 1)
                {
                    foreach (var item in sels)
                    {
                        if (item != Entity)
                        {
                            AddToBuffer(output, item);
                        }
                    }
                }
            }

            OnExit();
            return Entity;
        }

        protected Dictionary<ISimEntity, List<DispatchingInfo>> EntityMap => _dict;
        protected SearchQueueEx<ISimEntity> EntityFifo => _fifo;

        /// <summary>
        /// Snapshots the FIFO order, rebuilds each destination queue and clears both maps, then
        /// re-enters every entity through the full EnterEntity path. Clearing first keeps
        /// EnterEntityBase's duplicate check from firing. inRebuild keeps the entities' state times
        /// and is reset even when an entry throws.
        /// </summary>
        public void RebuildQueues()
        {
            var temp = new List<ISimEntity>(EntityFifo);
            foreach (var output in GetDestinations())
            {
                output.RebuildQueue(UseSecondQueue);
            }

            EntityMap.Clear();
            EntityFifo.Clear();
            inRebuild = true;
            try
            {
                foreach (var entity in temp)
                {
                    EnterEntity(entity);
                }
            }
            finally
            {
                inRebuild = false;
            }
        }

        /// <summary>
        /// While true, EnterEntity leaves CurrentState, StateTime and DispatchInTime as they were.
        /// </summary>
        private bool inRebuild = false;
        /// <summary>
        /// Used only through CallSelect, when the source in OnSelect is not an AoEquipment.
        /// </summary>
        public DispatchHandler Select;
        private Dictionary<string, AoEquipment> _equipments = new Dictionary<string, AoEquipment>();
        /// <summary>
        /// One entry per registered input port; GetEntity(inPort) looks up its queue here.
        /// </summary>
        private Dictionary<Port, DispatchingInfo> _mappings = new Dictionary<Port, DispatchingInfo>();
        /// <summary>
        /// Maps each queued unit, whether an entity or a lot group, to the outputs it was pushed
        /// to. Remove and RemoveExcept use it to reach every copy, and CheckLotGroup uses it to
        /// tell whether a group is already queued.
        /// </summary>
        private Dictionary<ISimEntity, List<DispatchingInfo>> _dict = new Dictionary<ISimEntity, List<DispatchingInfo>>();
        /// <summary>
        /// Keyed by the value from GetLotGroupKey. A group lives here until RemoveLotGroup empties
        /// it or removes it directly.
        /// </summary>
        private Dictionary<object, LotGroup<ILot, Step>> _lotGroups = new Dictionary<object, LotGroup<ILot, Step>>();

        /// <summary>
        /// An empty Target.Key is replaced by ResID and written back, so later lookups use the same
        /// key. A duplicate key throws, and the agent's output is connected to the equipment's
        /// input.
        /// </summary>
        internal void RegisterEquipment(AoEquipment equipment)
        {
            var key = equipment.Target.Key;
            if (String.IsNullOrEmpty(key))
            {
                //!ALTERNATIVE PATH, if no special cases
                equipment.Target.Key = key = equipment.Target.ResID;
            }
            _equipments.Add(key, equipment);
            equipment.DispatchingAgent = this;
            Output.Connect(equipment.Input);
        }

        /// <summary>
        /// Returns false only for an unknown equipment key.
        /// </summary>
        public bool AddToBuffer(string eqpID, ISimEntity entity)
        {
            var info = GetDestination(eqpID);
            if (info == null)
            {
                return false;
            }

            return AddToBuffer(info, entity);
        }

        /// <summary>
        /// The buffer is created on first use, and GetEntity drains it before running any
        /// selection.
        /// </summary>
        internal bool AddToBuffer(DispatchingInfo info, ISimEntity entity)
        {
            if (info.Buffered == null)
            {
                info.CreateBuffered();
            }

            info.Buffered.Enqueue(entity);
            return true;
        }

        /// <summary>
        /// Marks the batch as held with the current time, reports it to the monitor and hands it to
        /// the waiter. The waiter releases it after GetHoldTime through OnHoldExit.
        /// </summary>
        public void AddHold(ISimEntity entity)
        {
            var hb = entity as IHandlingBatch;

            hb.CurrentState = EntityState.HOLD;
            hb.StateTime = NowDT;

            Factory.Monitor.HoldIn(hb);
            _holder.Add(entity);
        }

        /// <summary>
        /// NoOuput stops the waiter from forwarding entities itself; OnHoldExit re-enters them into
        /// the agent instead.
        /// </summary>
        private void CreateHolder()
        {
            _holder = new AoWaiter(this);
            _holder.NoOuput = true;
            _holder.WaitTime += GetHoldTime;
            _holder.Exit += OnHoldExit;
        }

        /// <summary>
        /// After the hold time the batch is reported out of hold, passed to the control, and sent
        /// back through OnEntityIn as a fresh arrival.
        /// </summary>
        protected virtual void OnHoldExit(object sender)
        {
            var hb = _holder.Entity as IHandlingBatch;

            Factory.Monitor.HoldOut(hb);

            var control = QueueControl.Instance;
            control.OnHoldExit(this, hb);

            Entity = hb;
            OnEntityIn();
        }

        /// <summary>
        /// The waiter asks for the time of the entity it is currently holding.
        /// </summary>
        protected virtual Time GetHoldTime(object sender)
        {
            var hb = _holder.Entity as IHandlingBatch;
            return GetHoldTime(hb);
        }

        /// <summary>
        /// Until UnlockFireEvent, newly entered entities are queued without notifying any port.
        /// </summary>
        public void LockFireEvent()
        {
            _fireEvent = false;
        }

        /// <summary>
        /// Activates every equipment's in-buffer, then notifies one output per EqpID whose
        /// equipment is available and whose first queue is not empty. The dictionary keeps an
        /// equipment with several outputs from being notified twice.
        /// </summary>
        public void UnlockFireEvent()
        {
            _fireEvent = true;

            Dictionary<string, DispatchingInfo> dict = new Dictionary<string, DispatchingInfo>();
            foreach (var output in GetDestinations())
            {
                if (output.Queue.Count > 0)
                {
                    var eqp = output.Source;
                    if (eqp.IsAvailable && (dict.ContainsKey(eqp.EqpID) == false))
                    {
                        dict.Add(eqp.EqpID, output);
                    }
                }
            }

            var outputs = new List<DispatchingInfo>(dict.Values);
            foreach (var item in Equipments.Values)
            {
                item.ActivateInBuffer();
            }
            HaveEntity(outputs);
        }

        /// <summary>
        /// _started is set before the flush so that IsPrestarted lets the parked entities through.
        /// They re-enter at EnterEntityBase because they already passed the earlier entry steps,
        /// and a lock set before start is lifted here.
        /// </summary>
        private void engine_Started(object sender, EventArgs e)
        {
            Engine.Started -= engine_Started;
            _started = true;

            if (_wips != null)
            {
                foreach (var entity in _wips)
                {
                    EnterEntityBase(entity);
                }
                _wips = null;
            }

            if (_fireEvent == false)
            {
                UnlockFireEvent();
            }
        }

        /// <summary>
        /// Before engine start, the entity is parked in _wips and the caller stops; engine_Started
        /// enters it later.
        /// </summary>
        private bool IsPrestarted(ISimEntity entity)
        {
            if (_started == false)
            {
                if (_wips == null)
                {
                    _wips = new List<ISimEntity>();
                }
                _wips.Add(entity);
                return true;
            }
            return false;
        }
        #endregion
        #region Private Field

        private SearchQueueEx<ISimEntity> _fifo;
        private QueueControl loadableControl;
        private DispatchControl dispatchControl;
        private DispatchFilterControl filterControl;
        private EntityControl routeControl;
        private EqpDownControl eqpDownControl;
        private DispatchContext context;
        private List<ISimEntity> _wips;
        private bool _started = false;
        private bool _fireEvent = true;
        private AoWaiter _holder;
        private Time _holdTime = Time.Zero;
        #endregion

        #region <<응용 G&O>>

        /// <summary>
        /// Key: JobChangeManager.GetLoadableEqpList에서 새 step에 대하여 발견한 현재 가동가능설비가 없는 경우 Step을 key로 Following LOT을 기록
        /// Value: 설비가 다운난 경우 skip step인 경우 가동가능설비를 찾지 못했을 때 등록했던 로트를 다시 등록한다.
        /// </summary>
        Dictionary<WorkStep, List<ISimEntity>> destNotFoundFollowing = new Dictionary<WorkStep, List<ISimEntity>>();
        #endregion

        #region Equipment Up/Down

        /// <summary>
        /// When aref is given, its first queue replaces waits as the source. Each entity not
        /// already in aeqp's queue is added there and records aeqp as loadable. Entities parked
        /// under wstep are then moved to aeqp as well, and the parked list is dropped.
        /// </summary>
        public virtual void Up(AoEquipment aeqp, AoEquipment aref, ICollection<ISimEntity> waits, WorkStep wstep)
        {
            var output = aeqp.DispatchingData;
            if (aref != null)
            {
                waits = aref.DispatchingData.Queue;
            }

            if (waits != null)
            {
                foreach (var entity in waits)
                {
                    if (output.Queue.Contains(entity) == false)
                    {
                        output.Enqueue(entity, false);
                    }
                    AddLoadable(entity, aeqp);
                }

                // The port is notified only for the waits. For the parked followers the equipment
                // is marked modified instead.
                if (waits.Count > 0)
                {
                    HaveEntity(new List<DispatchingInfo>() { output });
                }
            }

            if (destNotFoundFollowing.TryGetValue(wstep, out var followers))
            {
                foreach (var entity in followers)
                {
                    if (output.Queue.Contains(entity) == false)
                    {
                        output.Enqueue(entity, false);
                    }
                    AddLoadable(entity, aeqp);
                }

                destNotFoundFollowing.Remove(wstep);
                aeqp.SetModified();
            }
        }

        /// <summary>
        /// Snapshots the first queue, clears both queues, marks the output successful and removes
        /// aeqp from each entity's output list. The entities stay in _dict and _fifo, and the
        /// returned snapshot can be passed on to Up for another equipment.
        /// </summary>
        public virtual ICollection<ISimEntity> Down(AoEquipment aeqp)
        {
            var output = aeqp.DispatchingData;
            var list = output.Queue.ToList();

            output.Queue.Clear();
            output.Queue2?.Clear();
            output.Success();

            foreach (var entity in list)
            {
                RemoveLoadable(entity, aeqp);
            }

            return list;
        }

        /// <summary>
        /// Extension point checked in EnterEntityBase before lot grouping; the default blocks
        /// nothing.
        /// </summary>
        protected virtual bool IsBlockedByInAgent(ISimEntity entity)
        {
            return false;
        }

        /// <summary>
        /// Yields nothing until the holder exists, then reads held entities by index.
        /// </summary>
        public IEnumerable<ISimEntity> GetHolds()
        {
            if (_holder == null)
            {
                yield break;
            }

            for (int i = 0; i < _holder.Count; i++)
            {
                yield return _holder.Get(i);
            }
        }

        /// <summary>
        /// Returns an array copy, so callers can iterate while the FIFO changes.
        /// </summary>
        public IEnumerable<ISimEntity> GetWaitings()
        {
            return ((ICollection<ISimEntity>)_fifo).ToArray();
        }

        #endregion

        #region IEntityTrackable

        /// <summary>
        /// Only the hold tag is listed, although GetWips also answers the two waiting tags.
        /// </summary>
        IEnumerable<string> IEntityTrackable.Tags
        {
            get
            {
                yield return "Agent.Holds";
            }
        }

        /// <summary>
        /// Both waiting tags return the same FIFO snapshot; any other tag gives an empty sequence.
        /// </summary>
        IEnumerable<ISimEntity> IEntityTrackable.GetWips(string tag)
        {
            switch (tag)
            {
                case "Agent.Holds":
                    return GetHolds();

                case "Agent.Waiting":
                case "Agent.Waiting2":
                    return GetWaitings();

                default:
                    return Array.Empty<ISimEntity>();
            }
        }

        #endregion

        #region Dispatching

        protected virtual bool InterceptIn(IHandlingBatch hb)
        {
            return loadableControl.InterceptIn(this, hb);
        }

        protected virtual bool InterceptRemove(IHandlingBatch hb)
        {
            return dispatchControl.InterceptRemove(this, hb);
        }

        protected virtual void WriteDispatchLog(EqpDispatchInfo info)
        {
            dispatchControl.WriteDispatchLog(this, info);
        }

        /// <summary>
        /// Held batches leave here. Outside a rebuild, a batch is stamped WAIT with the current
        /// time as its state and dispatch-in time. The managers and monitor are updated before the
        /// remaining entry steps.
        /// </summary>
        protected override void EnterEntity(ISimEntity entity)
        {
            var hb = entity as IHandlingBatch;
            if (IsHold(hb))
            {
                AddHold(hb);
                return;
            }

            if (inRebuild == false)
            {
                var now = NowDT;
                hb.CurrentState = EntityState.WAIT;
                hb.StateTime = now;
                hb.DispatchInTime = now;
            }

            Factory.JobChangeManger.UpdateLot(hb);
            Factory.ProfileManager.UpdateLot(hb);
            Factory.Monitor.DispatchIn(hb);

            EnterEntityMore(hb);
        }

        /// <summary>
        /// The hard cast throws for an entity that is not an IHandlingBatch. The order is:
        /// dispatch-in hooks, interception, pegging, then bucket diversion, and only then queueing.
        /// </summary>
        public void EnterEntityMore(ISimEntity entity)
        {
            var hb = (IHandlingBatch)entity;
            OnDispatchIn(hb);

            if (InterceptIn(hb))
            {
                return;
            }

            PrePegging(hb);

            if (IsBucketProcessing(hb))
            {
                Factory.AddToBucketer(hb);
                return;
            }

            EnterEntityBase(hb);
        }

        /// <summary>
        /// Parks entities before engine start. An entity already in the FIFO raises an exception
        /// inside the try, so FactoryEvents can decide whether to rethrow; if the exception is
        /// swallowed, the entity is ignored.
        /// </summary>
        internal void EnterEntityBase(ISimEntity entity)
        {
            if (IsPrestarted(entity))
            {
                return;
            }

            if (FifoQueue.Contains(entity))
            {
                try
                {
                    throw ExceptionUtils.GetInvalidOperationException(ExceptionType.EntityAlreadyInQueue, (AoEquipment)null, entity, NowDT);
                }
                catch (Exception e)
                {
                    bool rethrow = true;
                    FactoryEvents.Instance.OnException(e, ref rethrow);
                    if (rethrow)
                    {
                        throw;
                    }
                    return;
                }
            }

            if (IsBlockedByInAgent(entity))
            {
                return;
            }

            // Null means the entity joined a lot group that is already queued and its ports were
            // woken instead, so nothing new is enqueued.
            entity = CheckLotGroup(entity);
            if (entity == null)
            {
                return;
            }

            EnterEntity(entity, false, _fireEvent);
        }

        public Type GetLotBatchType()
        {
            return dispatchControl.GetLotBatchType();
        }

        /// <summary>
        /// Returns null when no handler is attached, which GetEntity treats as nothing selected.
        /// </summary>
        protected IHandlingBatch[] CallSelect(ActiveObject srcObject, IList<IHandlingBatch> wips)
        {
            if (Select == null)
            {
                return null;
            }

            return Select(srcObject, wips);
        }

        /// <summary>
        /// The flag tells GetEntity whether a selection was attempted. It is false for unavailable
        /// or prevented equipment, which is then not marked failed. A reservation wins outright and
        /// skips filtering, dispatching and logging. The dispatch log starts from the unfiltered
        /// candidates, and the context is reset on both exits after filtering.
        /// </summary>
        protected virtual (IHandlingBatch[], bool) OnSelect(ActiveObject srcObject, IList<IHandlingBatch> wips)
        {
            var aeqp = srcObject as AoEquipment;
            if (aeqp == null)
            {
                return (CallSelect(srcObject, wips), true);
            }

            if (aeqp.IsAvailable == false)
            {
                return (null, false);
            }

            if (filterControl.IsPreventDispatching(aeqp, wips, aeqp.GetWaitDownTime()))
            {
                return (null, false);
            }

            var reserved = CheckReservation(aeqp);
            if (reserved != null)
            {
                return (reserved, true);
            }

            if (IsWriteDispatchLog(aeqp))
            {
                aeqp.EqpDispatchInfo.Initialize(NowDT, wips);
            }

            wips = RetryLotGroup(aeqp, wips);
            SortLotGroupContents(aeqp, wips, context);
            wips = DoFilter(aeqp, wips);

            if (wips == null || wips.Count == 0)
            {
                context.Reset();
                return (null, true);
            }

            UpdateContext(aeqp, wips);
            CheckBatchingType(aeqp);

            var sels = DoSelect(aeqp, wips);
            if (sels != null && sels.Length > 0)
            {
                OnDispatched(aeqp, sels);
            }

            UpdateSecondResourceWaits(aeqp, sels);

            if (IsWriteDispatchLog(aeqp))
            {
                WriteDispatchLog(aeqp.EqpDispatchInfo);
            }

            context.Reset();
            return (sels, true);
        }

        protected virtual bool IsWriteDispatchLog(AoEquipment aeqp)
        {
            return dispatchControl.IsWriteDispatchLog(aeqp);
        }

        protected virtual void UpdateContext(AoEquipment aeqp, IList<IHandlingBatch> list)
        {
            dispatchControl.UpdateContext(context, aeqp, list);
        }

        protected virtual void OnDispatchIn(IHandlingBatch hb)
        {
            routeControl.OnDispatchIn(this, hb);
            loadableControl.OnDispatchIn(this, hb);
        }

        /// <summary>
        /// After a successful pick, the equipment's tool and crew wait lists are cleared. After an
        /// empty pick, the equipment registers as waiting with each tool and crew in those lists.
        /// </summary>
        protected virtual void UpdateSecondResourceWaits(AoEquipment aeqp, IList<ISimEntity> list)
        {
            if (list != null && list.Count > 0)
            {
                aeqp.WaitToolSettings.Clear();
                aeqp.WaitSetupCrews.Clear();
                return;
            }

            aeqp.WaitToolSettings.ForEach(tool => tool.RegisterWaits(aeqp));
            aeqp.WaitSetupCrews.ForEach(crew => crew.RegisterWait(aeqp));
        }

        /// <summary>
        /// The monitor's wait is cancelled around pegging and dispatch-in is recorded again, so the
        /// monitor reflects the pegged state.
        /// </summary>
        protected virtual void PrePegging(IHandlingBatch hb)
        {
            if (StepPlanManager.Current != null)
            {
                Factory.Monitor.CancelWait(hb);
                StepPlanManager.Current.Pegging(hb, false);
                Factory.Monitor.DispatchIn(hb);
            }
        }

        protected virtual bool IsHold(IHandlingBatch hb)
        {
            return loadableControl.IsHold(this, hb);
        }

        protected virtual bool IsBucketProcessing(IHandlingBatch hb)
        {
            return loadableControl.IsBucketProcessing(this, hb);
        }

        protected virtual Time GetHoldTime(IHandlingBatch hb)
        {
            return loadableControl.GetHoldTime(this, hb);
        }

        /// <summary>
        /// A following step found by the job-change manager decides the list, and that list is used
        /// unfiltered. Otherwise the route list passes through the loadable filter.
        /// </summary>
        protected virtual ICollection<string> GetLoadableList(IHandlingBatch hb, out WorkStep isFollowing)
        {
            var list = Factory.JobChangeManger.GetLoadableEqpList(hb, out isFollowing);
            if (isFollowing != null)
            {
                return list;
            }

            list = GetLoadableEqpList(hb);
            return loadableControl.FilterLoadableEqpList(this, list, hb);
        }

        protected virtual IList<string> GetLoadableList2(IHandlingBatch hb)
        {
            return routeControl.GetLoadableEqpList2(this, hb);
        }

        protected virtual IList<string> GetLoadableEqpList(IHandlingBatch hb)
        {
            return routeControl.GetLoadableEqpList(this, hb);
        }

        public virtual void OnNotFoundDestination(IHandlingBatch hb, int destCount)
        {
            loadableControl.OnNotFoundDestination(this, hb, destCount);
        }

        protected virtual void CheckBatchingType(AoEquipment aeqp)
        {
            dispatchControl.CheckBatchingType(this, aeqp);
        }

        protected virtual IHandlingBatch[] CheckReservation(AoEquipment aeqp)
        {
            return filterControl.CheckReservation(this, aeqp);
        }

        protected virtual IList<IHandlingBatch> DoFilter(AoEquipment eqp, IList<IHandlingBatch> wips)
        {
            wips = Factory.EntityFilterMgr.Filter(eqp, wips, context);
            return wips;
        }

        /// <summary>
        /// The control is told about the dispatch before the equipment's dispatcher picks from the
        /// filtered candidates.
        /// </summary>
        protected virtual IHandlingBatch[] DoSelect(AoEquipment aeqp, IList<IHandlingBatch> wips)
        {
            var dispatcher = aeqp.Dispatcher;
            dispatchControl.OnDispatch(this, aeqp, wips, dispatcher);
            return dispatcher.Select(aeqp, wips, context);
        }

        /// <summary>
        /// Order: drop the equipment's old second-resource waits, reserve tools and crews for the
        /// picks, report them to the monitor, run both control callbacks, then confirm pegging.
        /// </summary>
        protected virtual void OnDispatched(AoEquipment aeqp, IHandlingBatch[] sels)
        {
            ClearWaitSecondResourceInfo(aeqp);
            ReserveToolSettings(aeqp, sels);
            ReserveSetupCrews(aeqp, sels);
            MonitorDispatched(sels);

            dispatchControl.OnDispatched(this, aeqp, sels);
            routeControl.OnDispatched(this, aeqp, sels);

            if (StepPlanManager.Current != null)
            {
                StepPlanManager.Current.ConfirmPegging(sels);
            }
        }

        private void MonitorDispatched(ISimEntity[] entities)
        {
            foreach (var entity in entities)
            {
                Factory.Monitor.DispatchOut(entity);
            }
        }

        /// <summary>
        /// Every batch with tool settings gets its tool attached, but only the first such batch
        /// reserves the machine side. With batches [X, Y], both attach and only X reserves.
        /// </summary>
        public void ReserveToolSettings(AoEquipment aeqp, params IHandlingBatch[] batches)
        {
            var control = ToolControl.Instance;
            bool reserved = false;
            foreach (var hb in batches)
            {
                if (hb != null && hb.ToolSettings != null)
                {
                    control.AttachTool(hb);
                    if (reserved == false)
                    {
                        hb.ToolSettings.ReserveMachineSide(aeqp);
                        reserved = true;
                    }
                }
            }
        }

        /// <summary>
        /// Pop takes the crew map prepared under "SETUP" out of the context. Each batch whose
        /// Sample has a crew reserves it with the equipment's required crew count and setup-based
        /// crew time. ReservedSetupCrew ends up as the last matching crew.
        /// </summary>
        public void ReserveSetupCrews(AoEquipment aeqp, params IHandlingBatch[] batches)
        {
            var crews = context.Pop<Dictionary<ILot, SecondResource>>("SETUP", null);
            if (crews == null)
            {
                return;
            }

            foreach (var hb in batches)
            {
                if (hb != null && crews.TryGetValue(hb.Sample, out var crew))
                {
                    int crewCount = aeqp.GetRequiredSetupCrews();
                    Time setupTime = aeqp.FindSetupTime(hb);
                    Time crewTime = aeqp.FindSetupCrewTime(aeqp, hb, crew, crewCount, setupTime);
                    crew.Reserve(aeqp, crewCount, crewTime);
                    aeqp.ReservedSetupCrew = crew;
                }
            }
        }

        /// <summary>
        /// Unregisters the equipment from each crew and tool it was waiting on before emptying both
        /// lists, so no resource keeps a stale wait.
        /// </summary>
        public void ClearWaitSecondResourceInfo(AoEquipment aeqp)
        {
            foreach (var crew in aeqp.WaitSetupCrews)
            {
                crew.UnRegisterWait(aeqp);
            }

            foreach (var tool in aeqp.WaitToolSettings)
            {
                tool.UnRegisterWaits(aeqp);
            }

            aeqp.WaitToolSettings.Clear();
            aeqp.WaitSetupCrews.Clear();
        }

        #endregion

        #region Lot Group

        /// <summary>
        /// Key and entity are not used; each call returns a new empty group.
        /// </summary>
        protected LotGroup<ILot, Step> CreateLotGroup(object key, ISimEntity entity)
        {
            return new LotGroup<ILot, Step>();
        }

        internal object GetLotGroupKey(ISimEntity entity)
        {
            return loadableControl.GetLotGroupKey(this, entity as IHandlingBatch);
        }

        /// <summary>
        /// Gets or creates the group for the key and adds the entity; entities that share a key end
        /// up in one group.
        /// </summary>
        internal LotGroup<ILot, Step> AddLotGroup(object key, ISimEntity entity)
        {
            if (_lotGroups.TryGetValue(key, out var lotGroup) == false)
            {
                lotGroup = CreateLotGroup(key, entity);
                _lotGroups.Add(key, lotGroup);
            }

            lotGroup.Add(entity as IHandlingBatch);
            return lotGroup;
        }

        /// <summary>
        /// Example: lots A and B share a key. A creates group G, and G is returned and queued as
        /// one unit. B joins G, G is found in the map, every output of G gets B as an awaker, the
        /// ports are woken and null is returned.
        /// </summary>
        internal ISimEntity CheckLotGroup(ISimEntity entity)
        {
            if (entity == null)
            {
                return null;
            }

            var key = GetLotGroupKey(entity);
            if (key == null)
            {
                return entity;
            }

            var lotGroup = AddLotGroup(key, entity);
            if (EntityMap.TryGetValue(lotGroup, out var outputs))
            {
                outputs.ForEach(x => x.AddAwaker(entity));
                HaveEntity(outputs);
                return null;
            }

            return lotGroup;
        }

        /// <summary>
        /// Passing the group itself drops its key and returns it. Passing a member removes it, and
        /// the group is returned only once it is empty. Returns false when there is no key or no
        /// group for the key.
        /// </summary>
        public bool RemoveLotGroup(object key, ISimEntity entity, out ISimEntity lotGroup)
        {
            lotGroup = null;
            if (entity is LotGroup<ILot, Step>)
            {
                if (key != null)
                {
                    _lotGroups.Remove(key);
                }
                lotGroup = entity;
                return true;
            }

            if (key == null)
            {
                return false;
            }

            if (_lotGroups.TryGetValue(key, out var group) == false)
            {
                return false;
            }

            group.Remove(entity as IHandlingBatch);
            if (group.HasContents == false)
            {
                _lotGroups.Remove(key);
                lotGroup = group;
            }

            return true;
        }

        /// <summary>
        /// Only the list and its lot groups are replaced, by Clone; other batches are the same
        /// objects as in the queue.
        /// </summary>
        protected virtual List<IHandlingBatch> CloneLotGroup(IList<IHandlingBatch> wips)
        {
            if (wips == null)
            {
                return null;
            }

            var list = new List<IHandlingBatch>(wips);
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] is LotGroup<ILot, Step> lotGroup)
                {
                    list[i] = (IHandlingBatch)lotGroup.Clone();
                }
            }

            return list;
        }

        private IList<IHandlingBatch> RetryLotGroup(AoEquipment aeqp, IList<IHandlingBatch> wips)
        {
            return dispatchControl.RetryLotGroup(aeqp, wips);
        }

        /// <summary>
        /// One scratch list is reused for each group. Each group's contents are replaced with the
        /// order returned by the control, using the equipment's dispatcher as a DispatcherBase.
        /// </summary>
        private void SortLotGroupContents(AoEquipment aeqp, IList<IHandlingBatch> wips, IDispatchContext ctx)
        {
            if (wips == null)
            {
                return;
            }

            var contents = new List<IHandlingBatch>(32);
            foreach (var lotGroup in wips.OfType<LotGroup<ILot, Step>>())
            {
                contents.Clear();
                contents.AddRange(lotGroup.Contents.Cast<IHandlingBatch>());

                var dispatcher = aeqp.Dispatcher as DispatcherBase;
                var sorted = dispatchControl.SortLotGroupContents(dispatcher, contents, ctx);

                lotGroup.Contents.Clear();
                lotGroup.AddRange(sorted);
            }
        }

        #endregion
    }
}
