using System;
using System.Collections.Generic;

namespace Alrizo.RuleFlow
{
    /// <summary>
    /// Engine에 추가할 Flow를 정의할 수 있는 방법으로 빌더 패턴을 이용하여 Flow를 구성합니다.
    /// 빌더 패턴이란 하나의 객체를 목적에 맞게 조립하는 방식인데 String이 생성되는 과정을 떠올리면 됩니다.
    /// String의 생성은 내부는 캐릭터 리스트로 구성되어 있지만 String내용을 캐릭터 리스트로  구성되어 있음을 노출없이 
    /// 문자열을 가지고 String을 생성하는 것처럼 FlowBuilder도 유사한 방식으로 Flow을 생성합니다.
    /// 상세한 메서드 설명 및 Flow 작성 예제는 <see cref="IFlowBuilder"/>을 참조하세요.
    /// </summary>
    public class FlowBuilder : IFlowBuilder
    {
        /// <summary>
        /// FlowBuilder가 빌드하는 Flow와 연관된 Engine을 리턴합니다.
        /// </summary>
        public IEngine Engine
        {
            get { return _engine; }
        }

        /// <summary>
        /// 빌드할 Flow에 추가된 Stage 목록을 리턴합니다.
        /// </summary>
        internal Dictionary<string, IStageBuilder> Stages
        {
            get { return _stages; }
        }

        /// <summary>
        /// 실제 Flow 인스턴스를 리턴합니다. 
        /// 상속을 받아서 Builder를 제작할 때 Flow에 구현된 다른 멤버를 확장해야 할 때 사용합니다.
        /// </summary>
        protected Flow Flow
        {
            get { return _flow; }
        }

        /// <summary>
        /// Defaults handed to every stage created by CreateStage(stageID); they stay null until
        /// set.
        /// </summary>
        internal IStageSelector ChildStageSelector { get; set; }
        internal IStageSelector NextStageSelector { get; set; }

        private Flow _flow;
        private IEngine _engine;
        private Dictionary<string, IStageBuilder> _stages;

        /// <summary>
        /// 기본 생성자 입니다.
        /// </summary>
        protected internal FlowBuilder(IEngine engine, IStageSelector firstSelector, IStageSelector childSelector, IStageSelector nextSelector, IStageTargetGroupMerger merger, IStageTargetGroupMerger mergerInStage)
            : this(engine)
        {
            // The setters reject null selectors, so this constructor needs all three selectors;
            // the mergers may be null.
            SetFirstStageSelector(firstSelector);
            SetChildStageSelector(childSelector);
            SetNextStageSelector(nextSelector);
            SetTargetMerger(merger);
            SetTargetMergerInStage(mergerInStage);
        }

        protected internal FlowBuilder(IEngine engine)
        {
            _engine = engine;
            // CreateFlow is virtual and runs before _stages exists, so an override must not touch
            // _stages.
            _flow = CreateFlow();
            _stages = new Dictionary<string, IStageBuilder>();
        }

        /// <summary>
        /// 상속을 통해 FlowBuilder 확장시 사용합니다.
        /// </summary>
        protected internal FlowBuilder(IEngine engine, Flow flow)
        {
            _engine = engine;
            _flow = flow;
            // Copies the existing flow's selector back onto itself; the stage builder map starts
            // empty, so SetNextStage and SetChild link the existing flow's stages by ID.
            SetFirstStageSelector(flow.FirstSelector);
            _stages = new Dictionary<string, IStageBuilder>();
        }

        /// <summary>
        /// Flow가 저장될 실제 인스턴스를 생성합니다. 
        /// 상속을 받아서 customize된 builder를 작성했을 때, if, set/getter 등의 쉬운 확장을 위해 CreateFlow를 재정의합니다.
        /// </summary>
        protected internal virtual Flow CreateFlow()
        {
            return new Flow(_engine);
        }

        /// <summary>
        /// Flow가 추가될 때 호출되는 FlowManager의 인터페이스가 FlowKey를 리턴하기 때문에 이름을 정합니다.
        /// </summary>
        /// <param name="name">Flow 이름을 지정합니다.</param>
        /// <returns>Builder 캐스케이드를 위해 IFlowBuilder 타입으로 리턴합니다.</returns>
        public IFlowBuilder SetName(string name)
        {
            if (String.IsNullOrEmpty(name))
                throw new ArgumentNullException(String.Format(Strings.EXCEPTION_ARG_NULL, "FlowBuilder.SetName", "name"));
            _flow.Name = name;
            return this;
        }

        /// <summary>
        /// flow에 임의의 pair(tag)를 추가합니다.
        /// </summary>
        /// <param name="tag">tag value</param>
        /// <returns>Builder cascade</returns>
        public IFlowBuilder SetTag(object tag)
        {
            _flow.Tag = tag;
            return this;
        }

        public IFlowBuilder SetTargetComparer(IComparer<IStageTargetGroup> comparer)
        {
            if (comparer == null)
                throw new ArgumentNullException(String.Format(Strings.EXCEPTION_ARG_NULL, "FlowBuilder.SetTargetComparer", "comparer"));
            _flow.SetTargetComparer(comparer);
            return this;
        }

        /// <summary>
        /// 처음으로 시작할 Stage를 선택할 Predicate를 지정합니다.
        /// </summary>
        public IFlowBuilder SetFirstStageSelector(IStageSelector selector)
        {
            if (selector == null)
                throw new ArgumentNullException(String.Format(Strings.EXCEPTION_ARG_NULL, "FlowBuilder.SetFirstStageSelector", "selector"));
            _flow.FirstSelector = selector;
            return this;
        }

        /// <summary>
        /// SetChild() 을 호출시 child Flow에 대한 Predicate의 기본값을 지정합니다.
        /// </summary>
        public IFlowBuilder SetChildStageSelector(IStageSelector selector)
        {
            if (selector == null)
                throw new ArgumentNullException(String.Format(Strings.EXCEPTION_ARG_NULL, "FlowBuilder.SetChildStageSelector", "selector"));
            ChildStageSelector = selector;
            return this;
        }

        /// <summary>
        /// SetNextStage를 호출시 기본 Predicate 값을 지정합니다. 
        /// </summary>
        public IFlowBuilder SetNextStageSelector(IStageSelector selector)
        {
            if (selector == null)
                throw new ArgumentNullException(String.Format(Strings.EXCEPTION_ARG_NULL, "FlowBuilder.SetNextStageSelector", "selector"));
            NextStageSelector = selector;
            return this;
        }

        public IFlowBuilder SetTargetMerger(IStageTargetGroupMerger merger)
        {
            _flow.TargetMerger = merger;
            return this;
        }

        public IFlowBuilder SetTargetMergerInStage(IStageTargetGroupMerger merger)
        {
            _flow.TargetMergerInStage = merger;
            return this;
        }

        #region Build

        public IFlow Build()
        {
            // Returns the same Flow each time; further builder calls keep changing an already
            // built flow.
            Validate();
            return _flow;
        }

        private void Validate()
        {
            if (String.IsNullOrEmpty(_flow.Name))
                throw new InvalidOperationException(Strings.EXCEPTION_FLOW_IS_NOT_SPECIFIED);

            // A name alone is not enough; at least one stage must have been added through AddStage
            // or AddFirstStage.
            if (_flow.StageCount == 0)
                throw new InvalidOperationException(String.Format(Strings.EXCEPTION_NO_STAGE, "no stages"));
        }

        #endregion

        /// <summary>
        /// Flow에 원하는 IStage를 IStage 인터페이스로 삽입.
        /// IStage를 상속하여 캡슐화한 Builder 혹은 Factory 메서드가 필요할 때 호출하여 사용합니다.
        /// </summary>
        /// <param name="stageID">IStage Unique Id</param>
        /// <param name="availableToMerge">병합가능 여부</param>
        /// <returns>생성된 Stage를 IStageBuilder으로 리턴합니다.</returns>
        public IStageBuilder CreateStage(string stageID, bool availableToMerge = true)
        {
            // Passes the builder defaults, which may still be null if no selector was set.
            return CreateStage(stageID, ChildStageSelector, NextStageSelector, availableToMerge);
        }

        public IStageBuilder CreateStage(string stageID, IStageSelector childSelector, IStageSelector nextSelector, bool availableToMerge = true)
        {
            if (String.IsNullOrEmpty(stageID))
                throw new ArgumentNullException(String.Format(Strings.EXCEPTION_ARG_NULL, "FlowBuilder.CreateStage", "stageID"));

            IStageBuilder sb;
            // Only builders still pending in _stages are caught; an ID added as a built IStage
            // also blocks reuse because its entry stays with a null value.
            if (_stages.TryGetValue(stageID, out sb))
                throw new InvalidOperationException(
                    String.Format(Strings.EXCEPTION_STAGE_ALREADY_BUILDING, stageID + " already building")
                    );

            sb = CreateStage();
            sb.SetStageID(stageID);
            sb.SetChildSelector(childSelector);
            sb.SetNextSelector(nextSelector);
            sb.SetAvailableToMerge(availableToMerge);
            // Registered as a builder only; the stage does not join the flow until
            // AddStage(IStageBuilder) builds and adds it.
            Add(stageID, sb);
            return sb;
        }

        /// <summary>
        /// Stage를 생성하고 객체 초기화를 필요시 호출됩니다. Stage를 구현을 통해 확장시 호출하여 기능을 변경할 수 있습니다.
        /// </summary>
        protected virtual IStageBuilder CreateStage()
        {
            return new StageBuilder(Engine, _flow);
        }

        private void Add(string stageID, IStageBuilder sb)
        {
            _stages.Add(stageID, sb);
        }

        /// <summary>
        /// 시작 Stage 추가. AddStage(IStage)와 다르게 Flow의 첫 Stage로 인식, 
        /// 예를 들어 수신 받은 tuple과 매칭되는 Stage가 여럿이고, 아직 실행되지 않은 경우 어떤 Stage를 처음으로 실행할 것인지를 알수 없습니다.
        /// 먼저 실행되어야 하는 스테이지가 존재하는 경우 Stage 객체를 생성합니다.
        /// </summary>
        /// <param name="stage">시작 Stage 또는 첫 Stage 입니다.</param>
        /// <param name="condition">스테이지에 설정할 조건값입니다.</param>
        /// <returns>Builder cascade</returns>
        public IFlowBuilder AddFirstStage(IStage stage, object condition = null)
        {
            if (stage == null)
                throw new ArgumentNullException(String.Format(Strings.EXCEPTION_ARG_NULL, "FlowBuilder.AddFirstStage", "stage"));
            // The null entry marks the ID as taken so CreateStage rejects it and
            // SetNextStage/SetChild see a non-empty map.
            _stages[stage.StageID] = null; // IStage가 들어오면 IStageBuilder가 null 처리합니다.
            // Also added to the full stage list, so a first stage can be found by GetStage.
            _flow.AddFirstStage(stage.StageID, new Transition(stage, condition));
            return this;
        }

        /// <summary>
        /// Stage를 추가합니다.
        /// </summary>
        /// <param name="stage">Predicate 등록시 StageID 를 꼭 확인하세요.</param>
        public IFlowBuilder AddStage(IStageBuilder stage)
        {
            if (stage == null)
                throw new ArgumentNullException(String.Format(Strings.EXCEPTION_ARG_NULL, "FlowBuilder.AddStage", "stage"));
            // Build is called here, so each builder should be added once; a second call builds and
            // overwrites the stage.
            return AddStage(stage.Build());
        }

        /// <summary>
        /// Stage를 추가합니다.
        /// </summary>
        /// <param name="stage">Predicate 등록시 StageID 를 꼭 확인하세요.</param>
        public IFlowBuilder AddStage(IStage stage)
        {
            if (stage == null)
                throw new ArgumentNullException(String.Format(Strings.EXCEPTION_ARG_NULL, "FlowBuilder.AddStage", "stage"));
            _stages[stage.StageID] = null; // IStage가 들어오면 IStageBuilder가 null 처리합니다.
            _flow.AddStage(stage.StageID, stage);
            return this;
        }

        /// <summary>
        /// currentID 스테이지의 다음 스테이지로 nextID 스테이지를 연결합니다.
        /// </summary>
        public IFlowBuilder SetNextStage(string currentID, string nextID, object condition = null)
        {
            // Returns silently rather than throwing when nothing was registered in this builder
            // and the flow has no stages.
            if (_stages == null || (_stages.Count == 0 && _flow.StageCount == 0))
                return this;

            if (String.IsNullOrEmpty(currentID))
                throw new ArgumentNullException(String.Format(Strings.EXCEPTION_ARG_NULL, "FlowBuilder.SetNextStage", "currentID"));
            if (String.IsNullOrEmpty(nextID))
                throw new ArgumentNullException(String.Format(Strings.EXCEPTION_ARG_NULL, "FlowBuilder.SetNextStage", "nextID"));

            // Both stages must already be in the flow; links are made after AddStage, not after
            // CreateStage alone.
            var currentStage = _flow.GetStage(currentID);
            var nextStage = _flow.GetStage(nextID);
            if (currentStage == null)
                throw new ArgumentException(Strings.EXCEPTION_ARG_CANNOT_BE_FOUND, "current stage");
            if (nextStage == null)
                throw new ArgumentException(Strings.EXCEPTION_ARG_CANNOT_BE_FOUND, "next stage");

            SetNextStage(currentStage, nextStage, condition);
            return this;
        }

        public IFlowBuilder SetNextStage(IStage current, IStage next, object condition)
        {
            if (current == null)
                throw new ArgumentNullException(String.Format(Strings.EXCEPTION_ARG_NULL, "FlowBuilder.SetNextStage", "current"));
            if (next == null)
                throw new ArgumentNullException(String.Format(Strings.EXCEPTION_ARG_NULL, "FlowBuilder.SetNextStage", "next"));

            // A Stage takes the link through AddNext; any other IStage takes it in its own NextList.
            var curr = current as Stage;
            if (curr != null)
                curr.AddNext(next.StageID, new Transition(next, condition));
            else
                current.NextList[next.StageID] = new Transition(next, condition);
            return this;
        }

        /// <summary>
        /// 지정한 Flow의 처음으로 시작하는 Stage(들)를 stageID의 child로 지정합니다.
        /// </summary>
        /// <param name="stageID">Stage ID를 지정합니다.</param>
        /// <param name="child">child Flow를 빌드할 IFlowBuilder 객체를 지정합니다.</param>
        /// <param name="condition">Flow의 condition을 지정합니다.</param>
        public IFlowBuilder SetChild(string stageID, IFlowBuilder child, object condition = null)
        {
            if (child == null)
                throw new ArgumentNullException(String.Format(Strings.EXCEPTION_ARG_NULL, "FlowBuilder.SetChlid", "child"));
            // Builds the child first, so an unnamed or empty child flow throws here before any
            // link is made.
            return SetChild(stageID, child.Build(), condition);
        }

        /// <summary>
        /// 지정한 Flow의 처음으로 시작하는 Stage들(들)를 stageID의 child로 지정합니다.
        /// </summary>
        /// <param name="stageID">Stage ID를 지정합니다.</param>
        /// <param name="child">FlowBuilder로 빌드된 IFlow 객체를 지정합니다.</param>
        /// <param name="condition">Flow의 condition을 지정합니다.</param>
        public IFlowBuilder SetChild(string stageID, IFlow child, object condition = null)
        {
            // As with SetNextStage, an empty builder ignores the call without error.
            if (_stages == null || (_stages.Count == 0 && _flow.StageCount == 0))
                return this;

            if (String.IsNullOrEmpty(stageID))
                throw new ArgumentNullException(String.Format(Strings.EXCEPTION_ARG_NULL, "FlowBuilder.SetChild", "stageID"));
            var current = _flow.GetStage(stageID);
            if (current == null)
                throw new ArgumentException(Strings.EXCEPTION_ARG_CANNOT_BE_FOUND, "current stage");
            SetChild(current, child, condition);
            return this;
        }

        /// <summary>
        /// 지정한 Flow의 처음으로 시작하는 Stage(들)를 stage의 child로 지정합니다.
        /// </summary>
        /// <param name="stage">Child를 연결할 IStage를 지정합니다.</param>
        /// <param name="child">child Flow를 빌드할 IFlowBuilder 객체를 지정합니다.</param>
        /// <param name="condition">Flow의 condition을 지정합니다.</param>
        public IFlowBuilder SetChild(IStage stage, IFlowBuilder child, object condition = null)
        {
            if (child == null)
                throw new ArgumentNullException(String.Format(Strings.EXCEPTION_ARG_NULL, "FlowBuilder.SetChlid", "child"));
            return SetChild(stage, child.Build(), condition);
        }

        /// <summary>
        /// 지정한 Flow의 처음으로 시작하는 Stage(들)를 stage의 child로 지정합니다.
        /// </summary>
        /// <param name="stage">Child를 연결할 IStage를 지정합니다.</param>
        /// <param name="child">IFlow Interface를 지정합니다.</param>
        /// <param name="condition">Flow의 condition을 지정합니다.</param>
        public IFlowBuilder SetChild(IStage stage, IFlow child, object condition = null)
        {
            if (stage == null)
                throw new ArgumentNullException(String.Format(Strings.EXCEPTION_ARG_NULL, "FlowBuilder.SetChlid", "stage"));
            if (child == null)
                throw new ArgumentNullException(String.Format(Strings.EXCEPTION_ARG_NULL, "FlowBuilder.SetChlid", "child"));
            var current = stage as Stage;
            // Every first stage of the child becomes a child transition of this stage, keyed by
            // its ID, so equal IDs overwrite; a stage that is not a Stage takes it in its own
            // ChildList.
            foreach (var s in child.FirstList)
            {
                var first = s.Stage as Stage;
                var childID = s.Stage.StageID;
                if (current != null)
                    current.AddChild(childID, new Transition(s.Stage, condition));
                else
                    stage.ChildList[childID] = new Transition(s.Stage, condition);
                // Parent is overwritten, so a child flow linked under two stages keeps only the
                // last parent; a first stage that is not a Stage keeps its own.
                if (first != null)
                    first.Parent = stage;
            }
            return this;
        }

    }
}
