using System.Collections.Generic;

namespace Alrizo.RuleFlow
{
    /// <summary>
    /// 스테이지 비율 제어를 위한 클래스 입니다.
    /// 예를 들어 90%는 A로, 10%는 B 로 전환하고자 하는 경우 A와 B에 해당하는 Stage 조건으로 0.9, 0.1을 지정합니다.
    /// 조건에 지정된 비율에 맞게 target이 A와 B에 90%, 10% 비율로 분배됩니다.
    /// </summary>
    public abstract class RatioStageSelector : IStageSelector
    {
        /// <summary>
        /// IStageSelector 인스턴스를 생성합니다.
        /// </summary>
        protected RatioStageSelector()
        {
        }

        /// <summary>
        /// 주어진 Target에 비율을 적용합니다.
        /// </summary>
        public abstract IStageTarget ApplyRatio(IStageTarget target, float ratio);

        /// <summary>
        /// 값 비율에 따라 목표 값을 분배 후 지정된 스테이지에 결과를 할당합니다.
        /// </summary>
        public IEnumerable<IStageTargetGroup> Select(IStageTargetGroup target, IDictionary<string, ITransition> candidate)
        {
            // Yields one clone per candidate, so one group fans out into as many groups as there
            // are transitions.
            if (candidate.Count == 0)
                yield break;

            foreach (var t in candidate.Values)
            {
                var stage = t.Stage;
                float ratio;
                // A null condition throws here; a non-numeric one falls back to 1, e.g. conditions
                // "0.9" and "x" give 0.9 and 1.
                if (!float.TryParse(t.Condition.ToString(), out ratio))
                    ratio = 1f;
                var targetGroup = target.Clone();
                targetGroup.CurrentStage = stage;

                // The clone's targets are copied out and its list cleared, so it holds only the
                // ratio-applied copies (a group whose TargetList is a copy keeps its own as well).
                var targets = new List<IStageTarget>(targetGroup.TargetList);
                targetGroup.TargetList.Clear();
                foreach (var tt in targets)
                {
                    var newTarget = ApplyRatio(tt, ratio);
                    targetGroup.AddTarget(newTarget);
                }
                yield return targetGroup;
            }
        }
    }
}
