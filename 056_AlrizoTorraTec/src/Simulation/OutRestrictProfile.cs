/*
 * Represents a quantity over time as a curve made of line pieces, sorted by time. Each piece
 * starts at a point and keeps its slope until the next piece starts. The curve can be capped by a
 * time limit and a quantity limit. Each added segment goes into a full list and, after clipping to
 * the limits, into a restricted list. Queries and profile arithmetic read the restricted list,
 * which OnChangeData rebuilds from the full list, adding a start piece at time zero or a flat end
 * piece at a limit where needed. Shift, Scale, Plus, Subtract and the merges start from an empty
 * copy carrying the limits and fill it with newly computed segments.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Alrizo.TorraTec.Simulation
{
    /// <summary>
    /// Both segment lists stay sorted by X with at most one segment per X. A null limit means
    /// unset, and MaxQty or MaxTime then reports float.MaxValue.
    /// </summary>
    [DebuggerDisplay("MaxTime : {_maxTime}/MaxQty : {_maxQty}")]
    public class OutProfile
    {
        /// <summary>
        /// Unclipped segments as added. The restricted list is derived from it, so end boundary
        /// pieces, which go only into _restrictSegments, are dropped and recreated on every
        /// rebuild.
        /// </summary>
        private List<OutSegment> _allSegments = new List<OutSegment>();
        /// <summary>
        /// Clipped view used by every query. Segments starting after the time limit are left out,
        /// and any starting above the quantity limit are moved down onto it.
        /// </summary>
        private List<OutSegment> _restrictSegments = new List<OutSegment>();

        private float? _maxQty;
        private float? _maxTime;

        public float MaxQty => (_maxQty.HasValue ? _maxQty.Value : float.MaxValue);
        public float MaxTime => (_maxTime.HasValue ? _maxTime.Value : float.MaxValue);

        /// <summary>
        /// Both properties return a new list on each call, but it holds the same segment objects,
        /// so reordering the returned list leaves the profile alone while UpdateQty on an element
        /// changes it.
        /// </summary>
        public List<OutSegment> AllSegments => _allSegments.ToList();

        public List<OutSegment> RestrictSegments => _restrictSegments.ToList();

        /// <summary>
        /// First and Last read the restricted list as it stands, without rebuilding it, and give
        /// null when it is empty.
        /// </summary>
        public OutSegment First => _restrictSegments.Count > 0 ? _restrictSegments[0] : null;

        public OutSegment Last
        {
            get
            {
                int count = _restrictSegments.Count;
                return count > 0 ? _restrictSegments[count - 1] : null;
            }
        }

        /// <summary>
        /// Marks that the restricted list must be rebuilt. Clone copies its value.
        /// </summary>
        bool _isChange = false;

        #region Create, Clear.

        public OutProfile() { }

        public OutProfile(float? maxTime, float? maxQty)
        {
            _maxTime = maxTime;
            _maxQty = maxQty;
        }

        #endregion
        /// <summary>
        /// After the full list is emptied, the rebuild leaves only the (0, 0, 0) start piece plus
        /// any end boundary the limits call for.
        /// </summary>
        private void Clear()
        {
            _isChange = true;
            _allSegments.Clear();
            OnSetCurrentSegments();
        }

        /// <summary>
        /// List.Remove matches by reference here, because OutSegment does not override Equals. The
        /// restricted list is then rebuilt.
        /// </summary>
        public void Remove(OutSegment seg)
        {
            _isChange = true;
            _allSegments.Remove(seg);
            OnSetCurrentSegments();
        }

        #region Insert Boundary.

        /// <summary>
        /// Order matters: the restricted list is refilled first, the start boundary then inspects
        /// its first element, and the end boundary is computed from the last element after
        /// clipping.
        /// </summary>
        private void OnSetCurrentSegments()
        {
            if (!_isChange) { return; }
            _isChange = true;

            InsertRestictSegments();
            InsertFirstBoundary();
            InsertLastBoundary();
        }

        private void InsertRestictSegments()
        {
            _restrictSegments.Clear();

            foreach (var segment in _allSegments) { AddCurrent(segment); }
        }

        /// <summary>
        /// An empty list, or one whose first piece starts after zero, gets a (0, 0, 0) piece. It
        /// goes through AddSegment, so it is also stored in the full list and survives later
        /// rebuilds.
        /// </summary>
        private void InsertFirstBoundary()
        {
            if (HasZeroPointAxisX) { return; }
            InsertStartBoundary();
        }


        /// <summary>
        /// False drops a segment that starts after the time limit. A segment starting above the
        /// quantity limit is replaced by one starting at the limit, keeping its slope only if it is
        /// falling: with limit 15, (2, 20, 3) becomes (2, 15, 0) and (2, 20, -3) becomes (2, 15,
        /// -3). Segments starting within the limits pass unchanged even if they later rise past the
        /// cap.
        /// </summary>
        private bool CheckRestrictBoundary(OutSegment segment, out OutSegment restict)
        {
            restict = segment;

            if (_maxTime != null) { if (segment.X > _maxTime) { return false; } }
            if (_maxQty != null)
            {
                if (segment.Y > _maxQty)
                {
                    var slope = segment.Slope > 0 ? 0 : segment.Slope;
                    restict = new OutSegment((float)segment.X, (float)_maxQty, slope);
                    return true;
                }
            }

            return true;
        }

        /// <summary>
        /// Caps the tail after the last restricted segment. With a time limit, a flat piece is
        /// added at maxTime with the last segment's quantity there, unless a quantity limit exists
        /// and that quantity exceeds it; for example, last (2, 10, 5) with maxTime 4 and no
        /// quantity limit adds (4, 20, 0). Otherwise, with a quantity limit and a non-falling last
        /// segment, a flat piece is added where the segment reaches the limit, unless that time is
        /// past maxTime; last (2, 10, 5) with maxQty 15 adds (3, 15, 0).
        /// </summary>
        private void InsertLastBoundary()
        {
            if (_restrictSegments.Count == 0) { return; }
            if (_maxTime == null && _maxQty == null) { return; }

            var lastSegment = _restrictSegments.Last();
            if (_maxTime != null)
            {
                var maxTime = (float)_maxTime;
                var qty = lastSegment.GetQty(maxTime);
                bool isInvalid = true;
                if (_maxQty != null)
                {
                    var maxQty = (float)_maxQty;
                    if (qty > maxQty) { isInvalid = false; }
                }

                if (isInvalid)
                {// TimeLimit Slope : 0, X : maxTime, Y : qty
                    AddCurrent(new OutSegment(maxTime, qty, 0));
                    return;
                }
            }

            if (_maxQty != null)
            {
                var maxQty = (float)_maxQty;
                var firstOverTime = lastSegment.GetFirstOverTime(maxQty);
                bool isInvalid = lastSegment.Slope >= 0;
                if (_maxTime != null)
                {
                    var maxTime = (float)_maxTime;
                    if (firstOverTime > maxTime) { isInvalid = false; }
                }

                if (isInvalid)
                {
                    var qty = lastSegment.GetQty(firstOverTime);
                    AddCurrent(new OutSegment((float)firstOverTime, qty, 0));
                }
            }

        }


        #endregion

        /// <summary>
        /// The rebuild runs from the unclipped full list, so segments clipped under narrower limits
        /// come back when the limits widen.
        /// </summary>
        public void SetMax(float? maxTime, float? maxQty)
        {
            _maxTime = maxTime;
            _maxQty = maxQty;
            _isChange = true;
            OnSetCurrentSegments();
        }

        #region Get Qty.
        /// <summary>
        /// Clamps a query time into [0, maxTime]: -1 gives 0, and 12 with maxTime 10 gives 10. With
        /// no time limit only the lower bound applies.
        /// </summary>
        public float GetBoundaryTime(float time)
        {
            if (time < 0) { return 0; }
            return _maxTime != null ? (_maxTime > time ? time : (float)_maxTime) : time;
        }

        /// <summary>
        /// Caps from above only; negative quantities pass through unchanged.
        /// </summary>
        public float SafeGetQty(float qty)
        {
            return _maxQty != null ? (_maxQty > qty ? qty : (float)_maxQty) : qty;
        }

        /// <summary>
        /// Both limits are inclusive, and an unset limit accepts any value.
        /// </summary>
        internal bool CheckPointRestrictRange(OutPt2D point)
        {
            if (!CheckLimitTimeValue(point.X)) { return false; }
            if (!CheckLimitQtyValue(point.Y)) { return false; }
            return true;
        }

        internal bool CheckLimitTimeValue(float x)
        {
            if (_maxTime == null) { return true; }
            if (!((float)_maxTime >= x)) { return false; }
            return true;
        }

        internal bool CheckLimitQtyValue(float y)
        {
            if (_maxQty == null) { return true; }
            if (!((float)_maxQty >= y)) { return false; }
            return true;
        }

        #endregion

        /// <summary>
        /// Writes this profile's limits, moved by the shift, into prof. The time limit is floored
        /// at 0; the quantity limit is floored only when positive is true. Unset limits stay unset.
        /// </summary>
        private void ShiftMax(OutProfile prof, float shiftX, float shiftY, bool positive)
        {
            var maxTime = _maxTime;
            var maxQty = _maxQty;

            if (_maxTime != null)
            {
                maxTime = _maxTime + shiftX;
                if (maxTime < 0) { maxTime = 0; }
            }

            if (maxQty != null)
            {
                maxQty = _maxQty + shiftY;
                if (positive && maxQty < 0) { maxQty = 0; }
            }

            prof.SetMax(maxTime, maxQty);
        }

        /// <summary>
        /// The source is rebuilt first so its boundary pieces are shifted along with the rest. The
        /// copy is rebuilt at the end so its own boundaries are recomputed against the shifted
        /// limits.
        /// </summary>
        public OutProfile Shift(float shiftX, float shiftY, bool positive = false)
        {
            OnChangeData();
            var ret = Clone();


            #region Header에 따라 변경.
            ShiftMax(ret, shiftX, shiftY, positive);

            foreach (var seg in _restrictSegments)
            {
                var newSeg = seg.Shift(shiftX, shiftY, positive);
                ret.AddSegment(newSeg);
            }
            #endregion

            ret.OnChangeData();
            return ret;
        }

        public float GetQty(float time, bool isEnd = false)
        {
            return GetQty(time, out _, isEnd);
        }

        /// <summary>
        /// Clamps the time, takes the covering segment, evaluates its line and caps the result at
        /// maxQty. Slope is the covering segment's slope, or 0 when there is none. Example: (0, 0,
        /// 2), (5, 10, 0) with maxTime 4 keeps (0, 0, 2) and gains an end piece (4, 8, 0), so
        /// GetQty(7) gives 8 with slope 0.
        /// </summary>
        public float GetQty(float time, out float slope, bool isEnd = false)
        {
            OnChangeData();

            slope = 0;
            float boundary = GetBoundaryTime(time);
            var segment = FindSegment(boundary, isEnd);
            if (segment == null) { return 0; }

            slope = segment.Slope;
            return SafeGetQty(segment.GetQty(boundary));
        }

        private OutSegment FindSegment(float time, bool isEnd = false)
        {
            return FindSegment(time, out _, isEnd);
        }

        /// <summary>
        /// Returns the segment whose span holds the clamped time, and its successor in next. With
        /// pieces at X 0, 5 and 10, time 7 returns the X 5 piece with next at 10. Any time before 5
        /// returns the first piece, and any time at or past 10 returns the last piece with next
        /// null. With isEnd, a piece starting exactly at the time comes back with next null instead
        /// of its successor. A lone piece is returned for any time.
        /// </summary>
        private OutSegment FindSegment(float time, out OutSegment next, bool isEnd = false)
        {
            OnChangeData();
            var count = _restrictSegments.Count;
            var boundary = GetBoundaryTime(time);
            next = null;
            if (count == 0) { return null; }
            if (count == 1) { return _restrictSegments[0]; }

            for (int idx = 1; idx < count; idx++)
            {
                var segment = _restrictSegments[idx];
                if (segment.X > boundary)
                {
                    next = segment;
                    return _restrictSegments[idx - 1];
                }

                if (idx == count - 1 || (isEnd && (segment.X == boundary)))
                {
                    return segment;
                }
            }

            return null;
        }

        /// <summary>
        /// Start times of the restricted segments, in ascending order, read after a rebuild.
        /// </summary>
        public List<float> GetTimePoints()
        {
            OnChangeData();
            var ret = new List<float>();
            foreach (var segment in _restrictSegments)
            {
                ret.Add(segment.X);
            }
            return ret;
        }
        /// <summary>
        /// Finds the first segment whose span reaches qty and solves its line for the time. A
        /// rising piece matches qty in [start, end), a falling one qty in (end, start], and a flat
        /// one only on exact equality. If none matches, the last piece is used, unless it falls,
        /// which gives -1. Example: with (0, 0, 2), (5, 10, 0), qty 6 gives 3; qty 10 misses the
        /// first piece because its end is excluded, and the flat last piece returns its X, 5.
        /// </summary>
        public float GetFirstOverTime(float qty)
        {
            OnChangeData();
            OutSegment selector = null;
            int count = _restrictSegments.Count - 1;
            for (int idx = 0; idx < count; idx++)
            {
                var current = _restrictSegments[idx];
                var next = _restrictSegments[idx + 1];

                current.GetMinMaxQty(next.X, out var currentMaxQty, out var currentMinQty);

                if (current.Slope == 0)
                {
                    if (currentMinQty != qty) { continue; }
                }
                else if (current.Slope > 0)
                {
                    if (currentMinQty > qty) { continue; }
                    else if (currentMaxQty <= qty) { continue; }
                }
                else
                {
                    if (currentMinQty >= qty || currentMaxQty < qty) { continue; }
                }

                selector = current;
                break;
            }

            if (selector == null)
            {
                var current = _restrictSegments[count];
                if (current.Slope < 0) { return -1; }
                selector = current;
            }

            return selector.GetTime(qty);
        }

        #region Make Restrict.

        /// <summary>
        /// Each segment except the last takes the slope of the chord to the next start point, so
        /// the curve has no jumps; the last piece keeps its own slope. Example: (0, 0, 1), (5, 20,
        /// 0) becomes (0, 0, 4), (5, 20, 0).
        /// </summary>
        public OutProfile MakeContinuous()
        {
            OnChangeData();
            var ret = new OutProfile();
            ret.SetMax(this._maxTime, this._maxQty);

            var count = _restrictSegments.Count - 1;
            for (int idx = 0; idx < count; idx++)
            {
                var current = _restrictSegments[idx];
                var next = _restrictSegments[idx + 1];
                var slope = current.GetSlope(next);
                var newSeg = current.Clone(slope);
                ret.AddSegment(newSeg);
            }

            var last = _restrictSegments[count];
            ret.AddSegment(last.Clone());
            return ret;
        }

        /// <summary>
        /// A segment whose slope is not above its successor's starts or continues a run. When a
        /// drop in slope follows, the run is replaced by one segment from the run's first point
        /// straight to the next point, and the pieces inside the run are left out. Example: (0, 0,
        /// 1), (2, 2, 3), (4, 8, 2), (6, 12, 0) gives (0, 0, 2), (4, 8, 2), (6, 12, 0).
        /// </summary>
        public OutProfile MakeConvex()
        {
            OnChangeData();
            var ret = new OutProfile();
            ret.SetMax(this._maxTime, this._maxQty);
            var list = new List<OutSegment>(_restrictSegments);
            bool isDup = false;
            OutSegment current = null;
            while (list.Count > 1)
            {
                var cur = list[0];
                var next = list[1];
                list.RemoveAt(0);

                #region 기울기로 분기.
                if (cur.Slope > next.Slope)
                {
                    var point = cur;
                    if (isDup)
                    {
                        point = current.Clone(current.GetSlope(next));
                    }

                    isDup = false;
                    ret.AddSegment(point.Clone());
                    continue;
                }
                if (!isDup)
                {
                    isDup = true;
                    current = cur;
                }
                #endregion
            }


            // The final segment is added as the same object, not as a copy.
            ret.AddSegment(list[0]);
            return ret;

        }

        /// <summary>
        /// Any existing segment at the same X is removed first, because CompareTo compares X only.
        /// The new one then goes where BinarySearch points, using the complement when it is not
        /// found, which keeps the list sorted.
        /// </summary>
        private void AddSegmentList(List<OutSegment> list, OutSegment segment)
        {
            var remove = list.Find(x => x.X == segment.X);
            if (remove != null) { list.Remove(remove); }

            int index = list.BinarySearch(segment);
            if (index < 0)
            {
                index = ~index;
            }
            list.Insert(index, segment);
        }

        /// <summary>
        /// Query and arithmetic methods call this first so they read an up-to-date restricted list.
        /// </summary>
        internal void OnChangeData()
        {
            OnSetCurrentSegments();
        }

        #endregion


        #region Add Segment
        public void AddSegment(float x, float y, float slope)
        {
            AddSegment(new OutSegment(x, y, slope));
        }

        /// <summary>
        /// The segment enters the full list as given and the restricted list already clipped.
        /// Boundary pieces are recomputed at the next rebuild.
        /// </summary>
        public void AddSegment(OutSegment seg)
        {
            OnChange();

            AddSegmentList(_allSegments, seg);
            AddCurrent(seg);
        }

        private void AddCurrent(OutSegment seg)
        {
            if (!CheckRestrictBoundary(seg, out var restrict)) { return; }
            AddSegmentList(_restrictSegments, restrict);
        }

        /// <summary>
        /// A null list is ignored. Segments sharing an X leave only the later one.
        /// </summary>
        public void AddRangeSegement(IList<OutSegment> segments)
        {
            if (segments == null) { return; }
            foreach (var segment in segments)
            {
                AddSegment(segment);
            }
        }

        #endregion

        /// <summary>
        /// Multiplies each restricted segment's Y and slope by scale and keeps its X, so (2, 5, 1)
        /// scaled by 3 is (2, 15, 3). The limits are copied unscaled, so scaled pieces starting
        /// above maxQty are clipped as they are added.
        /// </summary>
        public OutProfile Scale(float scale)
        {
            OnChangeData();
            var ret = Clone();
            foreach (var segment in _restrictSegments)
            {
                ret.AddSegment(segment.Scale(scale));
            }
            return ret;
        }

        /// <summary>
        /// False on an empty restricted list, which is how an empty profile receives its start
        /// piece.
        /// </summary>
        internal bool HasZeroPointAxisX => First != null ? (First.X == 0) : false;

        internal void InsertStartBoundary()
        {
            if (HasZeroPointAxisX) { return; }
            AddSegment(0, 0, 0);
        }

        /// <summary>
        /// Samples both profiles at every breakpoint of either, each clamped by its own limits, and
        /// adds quantities and slopes. The result carries this profile's limits. Example: (0, 0, 1)
        /// plus (0, 5, 0), (3, 5, 2) gives (0, 5, 1), (3, 8, 3).
        /// </summary>
        public OutProfile Plus(OutProfile other)
        {
            OnChangeData();
            var ret = Clone();
            var times = DistinctTimes(other);
            foreach (var time in times)
            {
                var qty = GetQty(time, out var mySlope);
                var otherQty = other.GetQty(time, out var otherSlope);
                ret.AddSegment(new OutSegment(time, qty + otherQty, mySlope + otherSlope));
            }

            return ret;
        }
        /// <summary>
        /// Processes the sorted breakpoints as a queue and writes the differences of quantity and
        /// slope at each. With positive set, a difference of zero or less is written as quantity 0
        /// and slope 0. When the covering segments cross inside both spans and limits, the crossing
        /// time is queued in order, so the result breaks where the difference changes sign.
        /// Example: (0, 10, -1) minus (0, 0, 1) writes (0, 10, -2) and queues 5, then writes (5, 0,
        /// 0) with positive or (5, 0, -2) without.
        /// </summary>
        public OutProfile Subtract(OutProfile other, bool positive = false)
        {
            OnChangeData();
            var ret = Clone();
            var times = DistinctTimes(other);
            OutSegment myItem = null;
            while (times.Count > 0)
            {
                var time = times[0];
                times.RemoveAt(0);

                var qty = GetQty(time, out var mySlope);
                var otherQty = other.GetQty(time, out var otherSlope);
                var reQty = qty - otherQty;

                var myResultQty = reQty <= 0 && positive ? 0 : reQty;
                var mySlopeQty = reQty <= 0 && positive ? 0 : mySlope - otherSlope;

                myItem = new OutSegment(time, myResultQty, mySlopeQty);
                ret.AddSegment(new OutSegment(time, myResultQty, mySlopeQty));

                if (TryGetCrossPoint(other, time, out var cross))
                {
                    // A crossing at the current time would add no new breakpoint, so it is not
                    // queued.
                    if (myItem.X != cross.X)
                    {
                        int index = times.BinarySearch(cross.X);
                        if (index < 0) { index = ~index; }
                        times.Insert(index, cross.X);
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Union of both profiles' breakpoints, without duplicates, in ascending order.
        /// </summary>
        internal List<float> DistinctTimes(OutProfile other)
        {
            OnChangeData();
            var list = new List<float>();
            list.AddRange(GetTimePoints());
            list.AddRange(other.GetTimePoints());

            var set = list.Distinct().ToList();
            set.Sort();

            return set;
        }

        /// <summary>
        /// A crossing counts only if both segments exist, their slopes differ, and its X lies
        /// inside each segment's span, from its start to its successor's start inclusive. A last
        /// segment has no upper bound.
        /// </summary>
        private OutPt2D GetAvailablePoint(OutSegment my, OutSegment myNext, OutSegment other, OutSegment otherNext)
        {
            if (my == null || other == null) { return null; }

            // 교점 구하기.
            if (!my.TryGetCrossPoint(other, out var cross)) { return null; }

            // 해당 교점이 Segment 대상 내의 교점인지 확인.
            if (!my.CheckPointRange(cross.X, myNext)) { return null; }
            if (!other.CheckPointRange(cross.X, otherNext)) { return null; }

            return cross;
        }

        /// <summary>
        /// Cross keeps the computed point even when a limit check returns false.
        /// </summary>
        internal bool TryGetCrossPoint(OutProfile other, float time, out OutPt2D cross, bool isEnd = false)
        {
            OnChangeData();

            cross = null;
            if (other == null) { return false; }

            // 시간대별 Segment.
            var mySeg = FindSegment(time, out var myNext, isEnd);
            var otherSeg = other.FindSegment(time, out var otherNext, isEnd);

            // 교점 포인트 
            cross = GetAvailablePoint(mySeg, myNext, otherSeg, otherNext);

            // Cross Point 가 없음.
            if (cross == null) { return false; }

            // MaxTime, MaxQty 추가.
            if (!CheckPointRestrictRange(cross)) { return false; }
            if (!other.CheckPointRestrictRange(cross)) { return false; }

            return true;
        }

        #region Minmax
        public OutProfile MinMerge(OutProfile other)
        {
            return Merge(other, false);
        }

        /// <summary>
        /// Builds the pointwise lower envelope (max false) or upper envelope (max true). At each
        /// queued time it keeps whichever covering segment is lower or higher there, with ties
        /// settled by slope. It writes a piece with that segment's quantity and slope and queues
        /// the crossing time if it is not already queued. Example, max of (0, 0, 2) and (0, 4, 0):
        /// time 0 takes (0, 4, 0) and queues 2. At 2 both are 4 and the steeper wins, giving (0, 4,
        /// 0), (2, 4, 2).
        /// </summary>
        private OutProfile Merge(OutProfile other, bool max)
        {
            OnChangeData();
            var ret = Clone();
            var times = DistinctTimes(other);

            OutPt2D cross = null;

            OutSegment beforeResult = null;
            OutSegment result = null;
            while (times.Count > 0)
            {
                int index = 0;
                float time = times[index];

                // Make Segment
                var my = this.FindSegment(time, false);
                var target = other.FindSegment(time, false);

                // Sub Func
                var isCross = TryGetCrossPoint(other, time, out cross);

                result = my.Compare(target, time, max);

                // Add Segment
                if ((beforeResult == null) || (!beforeResult.IsIncludeSegment(result)))
                {
                    ret.AddSegment(new OutSegment(time, result.GetQty(time), result.Slope));

                    if (isCross)
                    {
                        var tempTime = cross.X;
                        if (!times.Contains(tempTime))
                        {
                            int insertIndex = times.BinarySearch(tempTime);
                            if (insertIndex < 0) { insertIndex = ~insertIndex; }
                            times.Insert(insertIndex, tempTime);
                        }
                    }
                }

                // Removed by value rather than by position, because a crossing earlier than the
                // current time can be inserted ahead of it.
                times.Remove(time);
            }

            return ret;
        }

        public OutProfile MaxMerge(OutProfile other)
        {
            return Merge(other, true);
        }

        /// <summary>
        /// MemberwiseClone copies the limits and the change flag. Both lists are then replaced by
        /// empty ones, so the copy starts with no segments and callers fill it.
        /// </summary>
        public OutProfile Clone()
        {
            var ret = (OutProfile)MemberwiseClone();
            ret._allSegments = new List<OutSegment>();
            ret._restrictSegments = new List<OutSegment>();
            return ret;
        }
        #endregion

        #region LogData
        /// <summary>
        /// Prints the limits that are set, then the restricted segments on one line ending with a
        /// newline.
        /// </summary>
        internal void WriteLog()
        {
            OnChangeData();
            if (_maxTime != null) { Console.WriteLine($"Max Time : {_maxTime}"); }
            if (_maxQty != null) { Console.WriteLine($"MaxQty : {_maxQty}"); }

            var count = _restrictSegments.Count;
            for (int i = 0; i < count; i++)
            {
                Console.Write(_restrictSegments[i]);
                if (i > 0 && i < count - 1) { Console.Write(", "); }
                if (i == count - 1) { Console.Write("\n"); }
            }
        }
        #endregion

        /// <summary>
        /// Checks the breakpoints of both profiles in ascending order and returns the first valid
        /// crossing of the segments covering a breakpoint, or null.
        /// </summary>
        public OutPt2D GetFirstCrossPoint(OutProfile other)
        {
            OnChangeData();
            var times = DistinctTimes(other);

            for (int index = 0; index < times.Count; index++)
            {
                var time = times[index];
                if (TryGetCrossPoint(other, time, out var cross, false)) { return cross; }
            }

            return null;
        }

        private void OnChange()
        {
            _isChange = true;
        }

        #region Add Lot
        /// <summary>
        /// Quantity one batch contributes, by default its UnitQty. Subclasses can override it.
        /// </summary>
        public virtual float GetLotQty(IHandlingBatch hb) { return hb.UnitQty; }

        /// <summary>
        /// Raises the curve at time by the sum of the lot quantities and keeps the current slope.
        /// The new piece replaces any piece at that exact X. The quantity read there is capped at
        /// maxQty before the lots are added. Example: quantity 10 at time 3 with lots of 2 and 3
        /// adds a piece at (3, 15).
        /// </summary>
        public virtual void AddLotList(float time, IList<IHandlingBatch> list)
        {
            var qty = GetQty(time, out var mySlope);
            float addQty = 0;
            foreach (var item in list) { addQty += GetLotQty(item); }
            AddSegment(new OutSegment(time, qty + addQty, mySlope));
        }
        #endregion


    }

    /// <summary>
    /// Mutable point ordered by X, then by Y. IsSamePt compares both coordinates exactly.
    /// </summary>
    [DebuggerDisplay("{X},{Y}")]
    public class OutPt2D : IComparable<OutPt2D>
    {
        public float X { get; private set; }
        public float Y { get; private set; }

        public OutPt2D(float x, float y)
        {
            X = x;
            Y = y;
        }

        public void UpdateX(float x)
        {
            X = x;
        }

        public void UpdateY(float y)
        {
            Y = y;
        }

        public bool IsSamePt(OutPt2D pt)
        {
            if (pt.X != X) { return false; }
            if (pt.Y != Y) { return false; }
            return true;
        }


        public int CompareTo(OutPt2D other)
        {
            int ret = X.CompareTo(other.X);
            if (ret == 0)
            {
                ret = Y.CompareTo(other.Y);
            }

            return ret;
        }
    }

    /// <summary>
    /// One piece of a profile: a start point and a slope that holds from X until the next piece's
    /// X. CompareTo uses X alone.
    /// </summary>
    [DebuggerDisplay("({X}, {Y}, {Slope})")]
    public class OutSegment : IComparable<OutSegment>
    {
        public OutPt2D Point => _point;

        public float X => _point.X;
        public float Y => _point.Y;

        public float Slope { get; private set; }
        private OutPt2D _point;

        /// <summary>
        /// A start before time zero is moved to X 0 along the line: (-2, 1, 3) becomes (0, 7, 3).
        /// </summary>
        public OutSegment(float x, float y, float slope)
        {
            var pointX = SafeAdjustPointX(x, out var gap);
            var pointY = SafeAdjustPointY(y, slope, gap);
            _point = new OutPt2D(pointX, pointY);
            Slope = slope;
        }


        #region Safe Data Check Methods.

        private float SafeAdjustPointX(float point, out float gap)
        {
            gap = 0;
            if (point > 0) { return point; }
            gap = 0 - point;
            return 0;
        }

        private float SafeAdjustPointY(float point, float slope, float gap)
        {
            float adjust = gap * slope;
            return point + adjust;
        }


        private float SafeAxisRange(float point, out float adjust, bool positive = false)
        {
            adjust = 0;
            if (!positive) { return point; }
            adjust = point < 0 ? 0 - point : 0;
            return point < 0 ? 0 : point;
        }


        #endregion



        /// <summary>
        /// Evaluates the line at any time, including before X or past the next piece, so callers
        /// must pick the covering segment first.
        /// </summary>
        public float GetQty(float time)
        {
            return Y + ((time - X) * Slope);
        }

        /// <summary>
        /// Inverse of GetQty: (2, 10, 5) reaches 20 at 4. A flat segment returns its own X whatever
        /// qty is asked.
        /// </summary>
        public float GetTime(float qty)
        {
            if (Slope == 0) { return X; }
            return ((qty - Y) / Slope) + X;
        }

        /// <summary>
        /// A flat or falling slope takes the value at time as the minimum and the value at X as the
        /// maximum.
        /// </summary>
        public bool GetMinMaxQty(float time, out float maxQty, out float minQty)
        {
            if (Slope > 0)
            {
                minQty = GetQty(X);
                maxQty = GetQty(time);
            }
            else
            {
                minQty = GetQty(time);
                maxQty = GetQty(X);
            }

            return true;
        }

        public float GetFirstOverTime(float quantity)
        {
            if (Slope == 0)
            {
                return X;
            }

            return ((quantity - Y) / Slope) + X;
        }


        /// <summary>
        /// Two segments at the same X compare as equal, which is why AddSegmentList removes the old
        /// one before inserting.
        /// </summary>
        public int CompareTo(OutSegment other)
        {
            int diff = 0;
            if (diff == 0) { diff = X.CompareTo(other.X); }

            return diff;
        }

        public OutSegment Scale(float scale)
        {
            return new OutSegment(X, Y * scale, Slope * scale);
        }

        /// <summary>
        /// If the shifted start is above zero, or the line is flat, X just moves by shiftX.
        /// Otherwise X moves on to where the shifted line reaches zero: (2, 1, 2) shifted by (0,
        /// -3) starts at 3.
        /// </summary>
        private float GetAdjustPositiveXPoint(float shiftX, float shiftY)
        {
            // 시점에서 값이 0보다 큰 경우.
            if (Y + shiftY > 0) { return X + shiftX; }

            // 기울기가 0인 경우.
            if (Slope == 0) { return X + shiftX; }

            return X + shiftX + ((0 - ( Y + shiftY)) / Slope);
        }

        /// <summary>
        /// Without positive, the point moves by the shift and a negative X is pulled to 0 along the
        /// line. With positive, the start X comes from GetAdjustPositiveXPoint, and its Y is the
        /// shifted line's value there, rounded to two decimals and floored at 0, so (2, 1, 2) by
        /// (0, -3) becomes (3, 0, 2).
        /// </summary>
        public OutSegment Shift(float shiftX, float shiftY, bool positive = false)
        {
            float pointX = 0;
            float pointY = 0;
            if (!positive)
            {// X 값이 음수인 경우 (Y = Slope * X + Y) 형태로 양수 보정.
                pointX = SafeAdjustPointX(X + shiftX, out var gap);
                pointY = SafeAdjustPointY(Y + shiftY, Slope, gap);
            }
            else
            {// 양수로 보정.
                pointX = GetAdjustPositiveXPoint(shiftX, shiftY);
                pointY = (float)Math.Round(Slope * ((pointX - X) - shiftX) + Y + shiftY, 2);
                if (pointY < 0 & positive) { pointY = 0; }
            }

            return new OutSegment(pointX, pointY, Slope);
        }

        /// <summary>
        /// Inclusive at both ends: x from X up to next.X. A null next leaves the top open.
        /// </summary>
        public bool CheckPointRange(float x, OutSegment next)
        {
            if (x < X) { return false; }
            if (next != null) { if (next.X < x) { return false; } }
            return true;
        }

        public OutSegment ChangeSlope(float slope)
        {
            var ret = Clone();
            ret.Slope = slope;
            return ret;
        }

        /// <summary>
        /// Slope of the chord from this start point to seg's, so (0, 0) to (5, 20) gives 4. Returns
        /// 0 when both share an X.
        /// </summary>
        public float GetSlope(OutSegment seg)
        {
            if ((seg.X - X) == 0) { return 0; }
            return (seg.Y - Y) / (seg.X - X);

        }

        #region Clone
        /// <summary>
        /// The copy gets its own point, so UpdateQty on the copy leaves the original unchanged.
        /// </summary>
        internal OutSegment Clone()
        {
            var ret = (OutSegment)MemberwiseClone();
            ret._point = new OutPt2D(this.X, this.Y);
            return ret;
        }

        internal OutSegment Clone(float slope)
        {
            var clone = Clone();
            clone.Slope = slope;
            return clone;
        }
        #endregion

        /// <summary>
        /// Equal slopes mean parallel or identical lines and report no point. The crossing is not
        /// checked against either segment's span. Example: (0, 0, 2) and (0, 4, 0) meet at (2, 4).
        /// </summary>
        internal bool TryGetCrossPoint(OutSegment other, out OutPt2D point)
        {
            point = null;
            if (Slope == other.Slope) { return false; }

            /* 방정식
                y = f(x), y = g(x)
                첫 교점을 (0, b), (0, d) 라고 본다.
                f(x) = a*(x-0) + b
                g(x) = c*(x-0) + d

                교점 방정식 : b + ax = d + cx (x는 시간),
                   => a = -0x + b, c = -ox + d,
                
                x = (d-b) / (a - c) (x는 시간),

                교점 값 구하기 y = f(x), y = g(x)
                => y = a((d-b) / (a - c)) + b
            */

            var a = this.Slope * -1 * this.X + this.Y;
            var b = other.Slope * -1 * other.X + other.Y;
            var x = (float)(b - a) / (this.Slope - other.Slope);
            var y = this.Slope * ((b - a) / (this.Slope - other.Slope)) + a;
            point = new OutPt2D(x, y);
            return true;
        }

        /// <summary>
        /// Changes Y in place without setting any profile's change flag.
        /// </summary>
        public void UpdateQty(float qty)
        {
            _point.UpdateY(qty);
        }

        public OutSegment Compare(OutSegment other, float current, bool upper)
        {
            if (upper)
            {
                return CompareUpper(other, current);
            }

            return CompareLower(other, current);
        }

        /// <summary>
        /// The higher value at now wins. On a tie, this is kept only with a strictly steeper slope;
        /// otherwise other is returned.
        /// </summary>
        private OutSegment CompareUpper(OutSegment other, float now)
        {
            var myQty = GetQty(now);
            var otherQty = other.GetQty(now);

            if (myQty > otherQty)
            {
                return this;
            }
            else if(myQty == otherQty)
            {
                if (Slope > other.Slope)
                {
                    return this;
                }
            }

            return other;
        }

        /// <summary>
        /// The lower value at now wins. On a tie, the smaller slope wins, and equal slopes keep
        /// this.
        /// </summary>
        private OutSegment CompareLower(OutSegment other, float now)
        {
            var myQty = GetQty(now);
            var otherQty = other.GetQty(now);

            if (myQty > otherQty) { return other; }
            else if (myQty == otherQty)
            {
                if (Slope > other.Slope) { return other; }
                return this;
            }

            return this;
        }


        public override string ToString()
        {
            return $"({X},{Y},{Slope})";
        }

        /// <summary>
        /// Min, Max Merge 로 인한 불필요 Segment 제거 하기 위해.
        /// </summary>
        public bool IsIncludeSegment(OutSegment other)
        {
            if (other == null) { return false; }
            // Equals is not overridden by OutSegment, so this is a reference check.
            if (Equals(other)) { return true; }
            // Otherwise true when other has the same slope and start quantity and starts no
            // earlier than this one.
            return (Slope == other.Slope) && (Y == other.Y) && (X <= other.X);
        }
    }

}
