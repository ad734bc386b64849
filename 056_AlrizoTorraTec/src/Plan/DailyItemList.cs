using System.Text;
using Alrizo.Collections;
using Alrizo.Extensions;
using Alrizo.Text;

namespace Alrizo.TorraTec.Plan;

/// <summary>
/// Keeps items sorted by the comparer, or by TItem's own IComparable when none is given, so binary
/// search and the early breaks in Sum, Cut and Subtract hold. Without allowMultiple, an item that
/// compares equal to an existing one is folded into it by quantity.
/// </summary>
public class DailyItemList<TItem> : IList<TItem>
    where TItem : DailyItem, new()
{
    private List<TItem> _list;
    private IComparer<TItem> _comparer;
    private bool _allowMultiple;


    #region 생성자, 초기화

    public DailyItemList()
        : this(allowMultiple: false)
    {
    }

    public DailyItemList(bool allowMultiple)
    {
        _allowMultiple = allowMultiple;
    }


    public DailyItemList(IComparer<TItem> comparer)
        : this(comparer, allowMultiple: false)
    {
    }

    public DailyItemList(IComparer<TItem> comparer, bool allowMultiple)
    {
        _comparer = comparer;
        _allowMultiple = allowMultiple;
    }
    #endregion

    protected List<TItem> InnerList
    {
        get
        {
            // The backing list is created lazily on first access, so an unused instance holds no
            // list.
            _list ??= new List<TItem>();

            return _list;
        }
    }

    #region  Interface Members

    #region IList<TValue>
    public TItem this[DateTime key]
    {
        get
        {
            // Lookup builds a probe item with only Date and DateOrg set, so the comparer must
            // order on those fields for this indexer to find anything.
            var itemToFind = new TItem { Date = key, DateOrg = key };
            var index = IndexOf(itemToFind);

            // A negative index from BinarySearch means no match, so null is returned rather than
            // an exception being thrown.
            if (index >= 0)
                return this[index];
            else
                return null;
        }
    }

    public int IndexOf(TItem item)
    {
        if (_comparer != null)
            return InnerList.BinarySearch(item, _comparer);
        else
            return InnerList.BinarySearch(item);
    }

    public void Insert(int index, TItem item)
    {
        // Positional insert is refused because it could break the sort order that binary search
        // depends on.
        throw new NotSupportedException("Insert Method disabled");
    }

    public void RemoveAt(int index)
    {
        InnerList.RemoveAt(index);
    }

    public TItem this[int index]
    {
        get { return InnerList[index]; }
        // Replacing an item by index could also break the order, so the setter throws.
        set { throw new NotSupportedException("default setter disabled"); }
    }
    # endregion

    #region ICollection<TValue> Members

    void ICollection<TItem>.Add(TItem item)
    {
        Add(item);
    }

    public void Clear()
    {
        InnerList.Clear();
    }

    public bool Contains(TItem item)
    {
        return IndexOf(item) >= 0;
    }

    public void CopyTo(TItem[] array, int arrayIndex)
    {
        InnerList.CopyTo(array, arrayIndex);
    }

    public int Count
    {
        get { return InnerList.Count; }
    }

    public bool IsReadOnly
    {
        get { return false; }
    }

    public bool Remove(TItem item)
    {
        var index = IndexOf(item);
        if (index >= 0)
        {
            RemoveAt(index);
            return true;
        }
        else
            return false;
    }
    #endregion

    #region IEnumerable<TValue> Members

    public IEnumerator<TItem> GetEnumerator()
    {
        return InnerList.GetEnumerator();
    }

    #endregion

    #region IEnumerable Members
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    #endregion

    #region ICollection Members
    public TItem Add(TItem item)
    {
        int index;
        // BinarySearch returns the match index, or the bitwise complement of the insertion point
        // when there is no match.
        if (_comparer != null)
            index = InnerList.BinarySearch(item, _comparer);
        else
            index = InnerList.BinarySearch(item);

        // With allowMultiple, an equal item is inserted next to the existing match. Otherwise it
        // is inserted only when no match exists.
        if (_allowMultiple || index < 0)
        {
            if (index < 0) index = ~index;
            InnerList.Insert(index, item);
        }
        else
            this[index].Quantity += ((DailyItem)item).Quantity;

        return this[index];
    }
    #endregion

    #endregion

    #region Public Methods

    /// <summary>
    /// 일자, 수량 기준으로 Item을 생성하고 DailyItemList에 추가한다
    /// 이미 해당 Date를 Key로 Item이 존재할 경우 새로운 Item을 생성하지 않고 수량만 증가
    /// </summary>
    /// <param name="key">Item의 Date</param>
    /// <param name="quantity">Item의 수량</param>
    /// <returns>생성된 Item</returns>
    public TItem Add(DateTime key, double quantity)
    {
        // Add(key) returns the existing item for that date when one exists, so adding the quantity
        // here accumulates. For example, 5 then 3 on the same date gives 8.
        var newItem = Add(key);
        newItem.Quantity += quantity;
        return newItem;
    }

    /// <summary>
    /// 일자 기준으로 Item을 생성하고 DailyItemList에 추가한다
    /// 이미 해당 Date를 key로 Item이 존재할 경우 새로운 Item을 생성하지 않고 수량만 증가
    /// </summary>
    /// <param name="key">Item의 Date</param>
    /// <returns>생성된 Item</returns>
    public TItem Add(DateTime key)
    {
        var newItem = new TItem { Date = key, DateOrg = key };
        return Add(newItem);
    }

    /// <summary>
    /// 일자, 수량, Tag 정보 기준으로 Item을 생성하고 DailyItemList에 추가한다
    /// 이미 해당 Date를 Key로 Item이 존재할 경우 새로운 Item을 생성하지 않고 수량만 증가
    /// </summary>
    /// <param name="key">Item의 Date</param>
    /// <param name="quantity">Item의 수량</param>
    /// <param name="tag">Item의 Tag 정보</param>
    /// <returns>생성된 Item</returns>
    public TItem Add(DateTime key, double quantity, object tag)
    {
        // Unlike Add(key, quantity), this merges through Add(TItem), so a duplicate date keeps the
        // existing item's Tag, not this tag.
        var newItem = new TItem { Date = key, DateOrg = key, Quantity = quantity, Tag = tag };
        return Add(newItem);
    }

    /// <summary>
    /// Collection<TItem>의 Items 참조
    /// </summary>
    /// <param name="collection">참조할 Collection<TItem></param>
    public void AddRange(IEnumerable<TItem> collection)
    {
        foreach (var item in collection)
            Add(item);
    }

    /// <summary>
    /// 0인 Element를 모두 삭제한다
    /// </summary>
    public void RemoveZero()
    {
        // Iterating backwards keeps the indices still to be visited valid after each RemoveAt.
        for (var x = Count - 1; x >= 0; x--)
        {
            if (this[x].Quantity == 0)
                RemoveAt(x);
        }
    }

    #region Merge/ Exists
    /// <summary>
    /// 지정된 수량 미만인 첫번째 DailyItem의 수량을 두번째 DailyItem에 합산하고
    /// 첫번째 DailyItem을 삭제한다
    /// </summary>
    /// <param name="minQty">합산할 비교 수량</param>
    public void MergeIfLessThan(double minQty)
    {
        // This needs at least two items, since the first item's quantity is moved into the second.
        if (Count > 1)
        {
            var first = (DailyItem)this[0];
            if (first.Quantity < minQty)
            {
                this[1].Quantity += first.Quantity;
                RemoveAt(0);
            }
        }
    }

    /// <summary>
    /// DailyItemList에 Element가 존재하는지를 검사합니다
    /// </summary>
    public bool Exists()
    {
        return Exists(0);
    }

    /// <summary>
    /// DailyItemList에 Element가 size 보다 크게 존재하는지를 검사합니다
    /// </summary>
    public bool Exists(double size)
    {
        // Stops as soon as the running total exceeds size. With the default of 0, any positive
        // quantity makes this true, but zero or negative items alone do not.
        var sum = 0.0;
        if (Count > 0)
        {
            foreach (DailyItem item in this)
            {
                sum += item.Quantity;
                if (sum > size) return true;
            }
        }
        return false;
    }
    #endregion
    /// <summary>
    /// 주어진 일자 이후의 첫번째 DailyItem을 찾는다
    /// </summary>
    /// <param name="from">검색 시작일자</param>
    /// <returns>찾는 DailyItem, 주어진 일자 이후의 DailyItme이 없으면 Null을 리턴한다</returns>
    public DailyItem GetFirst(DateTime from)
    {
        // This is a linear scan that relies on the list being date-ordered, so the first match is
        // the earliest date at or after from.
        foreach (DailyItem item in InnerList)
        {
            if (item.Date >= from)
                return item;
        }
        return null;
    }

    /// <summary>
    /// Date와 Tag를 기준으로 SubInventory대상일자의 수량을 SubInventory한다
    /// </summary>
    /// <param name="to">SubInventory 대상 액션의 Date</param>
    /// <param name="qty">SubInventory대상 수량</param>
    /// <param name="includesTo">SubInventory연산이 To포함 시점까지 진행되어야 하지 여부</param>
    /// <returns>SubInventory하고 남은 수량</returns>
    public double SubtractTo(DateTime to, double qty, bool includesTo, object tag)
    {
        for (int i = 0; i < Count; i++)
        {
            // Consumes quantity from the earliest items first, FIFO. The return value is the part
            // of qty that could not be covered.
            if (qty <= 0) break;
            var dailyItem = (DailyItem)this[i];

            // Items with a different tag are skipped but do not stop the scan. A null tag matches
            // only what Tools.ObjEquals treats as equal to null.
            if (!Tools.ObjEquals(tag, dailyItem.Tag))
                continue;

            // Date order lets the loop stop at the first item past to, or at to itself when
            // includesTo is false.
            if (dailyItem.Date > to ||
                (includesTo == false && dailyItem.Date == to))
                break;

            if (dailyItem.Quantity > qty)
            {
                dailyItem.Quantity -= qty;
                qty = 0.0;
            }
            else
            {
                qty -= dailyItem.Quantity;
                dailyItem.Quantity = 0.0;
            }

            // Items that reach zero are removed. The i-- makes the next pass read the item that
            // moved into this slot.
            if (dailyItem.Quantity <= 0.0)
                RemoveAt(i--);
        }

        return qty;
    }

    /// <summary>
    /// Date와 Tag를 기준으로 SubInventory대상일자의 수량을 SubInventory한다
    /// </summary>
    /// <param name="to">SubInventory 대상 액션의 Date</param>
    /// <param name="qty">SubInventory대상 수량</param>
    /// <param name="includesTo">SubInventory연산이 To포함 시점까지 진행되어야 하지 여부</param>
    /// <returns>SubInventory하고 남은 수량</returns>
    public double SubtractTo(DateTime to, double qty, bool includesTo)
    {
        return SubtractTo(to, qty, includesTo, null);
    }

    /// <summary>
    /// Date와 Tag를 기준으로 SubInventory대상일자의 수량을 SubInventory한다
    /// </summary>
    /// <param name="from">SubInventory 대상 액션의 Date</param>
    /// <param name="to">SubInventory 대상 액션의 Date</param>
    /// <param name="qty">SubInventory대상 수량</param>
    /// <param name="includesTo">SubInventory연산이 To포함 시점까지 진행되어야 하지 여부</param>
    /// <returns>SubInventory하고 남은 수량</returns>
    public double Subtract(DateTime from, DateTime to, double qty, bool includesTo, object tag)
    {
        for (int i = 0; i < Count; i++)
        {
            if (qty <= 0) break;
            var dailyItem = (DailyItem)this[i];

            // Items before from are skipped rather than searched for, so the cost is linear in the
            // list length.
            if (dailyItem.Date < from) continue;
            if (!Tools.ObjEquals(tag, dailyItem.Tag)) continue;
            if (dailyItem.Date > to) break;

            if (!includesTo && dailyItem.Date == to) break;

            if (dailyItem.Quantity > qty)
            {
                dailyItem.Quantity -= qty;
                qty = 0.0;
            }
            else
            {
                qty -= dailyItem.Quantity;
                dailyItem.Quantity = 0.0;
            }

            if (dailyItem.Quantity <= 0.0)
                RemoveAt(i--);
        }

        return qty;
    }

    /// <summary>
    /// Date와 Tag를 기준으로 SubInventory대상일자의 수량을 SubInventory한다
    /// </summary>
    /// <param name="from">SubInventory 대상 액션의 Date</param>
    /// <param name="to">SubInventory 대상 액션의 Date</param>
    /// <param name="qty">SubInventory대상 수량</param>
    /// <param name="includesTo">SubInventory연산이 To포함 시점까지 진행되어야 하지 여부</param>
    /// <returns>SubInventory하고 남은 수량</returns>
    public double Subtract(DateTime from, DateTime to, double qty, bool includesTo)
    {
        return Subtract(from, to, qty, includesTo, null);
    }

    /// <summary>
    /// 지속적으로 처음부터 qty만큼 수량을 SubInventory한다
    /// </summary>
    /// <param name="qty">SubInventory대상 수량</param>
    public void Subtract(double qty)
    {
        Subtract(0, qty);
    }

    /// <summary>
    /// 지속적으로 from 일자부터 qty만큼 수량을 SubInventory한다.
    /// </summary>
    /// <param name="from">SubInventory의 시작일자</param>
    /// <param name="qty">SubInventory대상 수량</param>
    public void Subtract(DateTime from, double qty)
    {
        Subtract(from, qty, null);
    }

    /// <summary>
    /// 지속적으로 from 일자부터 qty만큼 수량을 SubInventory한다.
    /// </summary>
    /// <param name="from">SubInventory의 시작일자</param>
    /// <param name="qty">SubInventory대상 수량</param>
    public void Subtract(DateTime from, double qty, IComparable tag)
    {
        if (qty <= 0) return;

        // Finds the first index on or after from. That index is the start point for the FIFO
        // subtraction.
        var index = 0;
        for (; index < Count; index++)
        {
            if (this[index].Date >= from)
                break;
        }

        Subtract(index, qty, tag);
    }

    public double Subtract(int index, double qty)
    {
        return Subtract(index, qty, null);
    }

    public double Subtract(int index, double qty, IComparable tag)
    {
        // Unlike the dated overloads, this runs to the end of the list with no upper date bound.
        for (int i = index; i < Count; i++)
        {
            if (qty <= 0) break;
            var dailyItem = (DailyItem)this[i];

            if (!Tools.ObjEquals(tag, dailyItem.Tag))
                continue;

            if (dailyItem.Quantity > qty)
            {
                dailyItem.Quantity -= qty;
                qty = 0.0;
            }
            else
            {
                qty -= dailyItem.Quantity;
                dailyItem.Quantity = 0.0;
            }

            if (dailyItem.Quantity <= 0.0)
                RemoveAt(i--);
        }

        return qty;
    }

    public void SubtractReverse(double qty)
    {
        if (qty <= 0) return;

        // Consumes from the latest items backwards, LIFO, until qty is used up or the list is
        // empty. Any remainder is discarded.
        while (Count > 0 && qty > 0)
        {
            var index = Count - 1;
            var dailyItem = (DailyItem)this[index];

            if (dailyItem.Quantity > qty)
            {
                dailyItem.Quantity -= qty;
                qty = 0.0;
            }
            else
            {
                qty -= dailyItem.Quantity;
                dailyItem.Quantity = 0.0;
            }

            if (dailyItem.Quantity <= 0.0)
                RemoveAt(index);
        }
    }

    /// <summary>
    /// DailyItemList의 Element의 수량을 입력된 수량으로 나눈다
    /// </summary>
    /// <param name="scalar">Value의 수량을 나눌 수량</param>
    public void Divide(double scalar)
    {
        for (int i = 0; i < Count; i++)
        {
            var dailyItem = (DailyItem)this[i];
            // Only positive quantities are scaled, so zero and negative items keep their values. A
            // scalar of 0 makes positive quantities infinite.
            if (dailyItem.Quantity > 0)
                dailyItem.Quantity /= scalar;
        }
    }

    /// <summary>
    /// DailyItemList의 Element의 수량을 입력된 수량으로 곱한다
    /// </summary>
    /// <param name="scalar">Value의 수량에 곱할 수량</param>
    public void Multiply(double scalar)
    {
        for (int i = 0; i < Count; i++)
        {
            var dailyItem = (DailyItem)this[i];
            if (dailyItem.Quantity > 0)
                dailyItem.Quantity *= scalar;
        }
    }

    /// <summary>
    /// 누적의 중앙을 -shift
    /// </summary>
    public void Shift(double leadtime)
    {
        // Moves Date earlier by leadtime hours and leaves DateOrg unchanged. For example, a
        // leadtime of 24 moves an item dated on the 10th to the 9th.
        AddHours(-leadtime, withOrg: false);
    }

    public void Shift(double leadtime, DailyItemList<TItem> result)
    {
        for (int i = 0; i < Count; i++)
        {
            // Works on clones, so this list is not modified. result merges duplicates according to
            // its own allowMultiple setting.
            TItem item = (TItem)this[i].Clone();
            item.Date = item.Date.AddHours(-leadtime);
            result.Add(item);
        }
    }

    public void AddHours(double hours, bool withOrg)
    {
        for (int i = 0; i < Count; i++)
        {
            var item = this[i];
            // Every item is shifted by the same amount, so the sort order holds and no re-sort is
            // needed.
            item.Date = item.Date.AddHours(hours);

            if (withOrg)
                item.DateOrg = item.DateOrg.AddHours(hours);
        }
    }

    /// <summary>
    /// 기준일자 이전의 DailyItem을 모두 삭제한다
    /// </summary>
    /// <param name="basis">기준일자</param>
    public void Cut(DateTime basis)
    {
        Cut(basis, true);
    }

    /// <summary>
    /// 기준일자 이전의 DailyQuantites을 모두 삭제한다
    /// </summary>
    /// <param name="basis">기준일자</param>
    public void Cut(DateTime basis, bool includeEq)
    {
        Cut(basis, includeEq, null);
    }

    /// <summary>
    /// 기준일자 이전의 DailyQuantites을 모두 삭제한다
    /// </summary>
    /// <param name="basis">기준일자</param>
    public void Cut(DateTime basis, bool includeEq, IComparable tag)
    {
        // Items are removed from the front in date order until the first tagged item at or after
        // basis. Items with other tags are left in place.
        for (int i = 0; i < Count; i++)
        {
            var dailyItem = (DailyItem)this[i];

            if (Tools.ObjEquals(tag, dailyItem.Tag))
            {
                if (dailyItem.Date < basis || (includeEq && dailyItem.Date == basis))
                    RemoveAt(i--);
                else
                    break;
            }
        }
    }
    #endregion

    #region Calculate Support Functions

    /// <summary>
    /// DailyItemList의 Element의 수량을 입력된 수량으로 나누어 입력된 results에 저장한다
    /// </summary>
    /// <param name="scalar">Element의 수량을 나눌 수량</param>
    /// <param name="results">실제 계산결과를 저장할 DailyItemList</param>
    public void Divide(double scalar, DailyItemList<TItem> results)
    {
        for (int i = 0; i < Count; i++)
        {
            // Items with non-positive quantity are left out of results entirely, not copied
            // unchanged.
            TItem item = (TItem)((DailyItem)this[i]).Clone();
            if (item.Quantity > 0)
            {
                item.Quantity = item.Quantity / scalar;

                results.Add(item);
            }
        }
    }
    #endregion

    #region 누적계산 지원 함수들
    /// <summary>
    /// 일별 수량을 입력된 리스트에 누적으로 채운다
    /// </summary>
    /// <param name="startDt">Work는 그 이전 Shift기준시점</param>
    /// <param name="dailyQtys">ResultList(Count은 Board의 실제범위를 넘지 않는 범위)</param>
    public void CumulateIn(DateTime startDt, double[] dailyQtys)
    {
        CumulateIn(startDt, dailyQtys, skipBacklog: true);
    }

    /// <summary>
    /// 일별 수량을 입력된 리스트에 누적으로 채운다
    /// </summary>
    /// <param name="startDt">Work는 그 이전 Shift기준시점</param>
    /// <param name="dailyQtys">ResultList(Count은 Board의 실제범위를 넘지 않는 범위)</param>
    /// <param name="skipBacklog">누적시 DailyItem의 Date가 StartDt보다 작을때 해당 DailyItem을 무시할지 여부, 일반적으로 Supply는true, Demand false로 셋팅한다.</param>
    public void CumulateIn(DateTime startDt, double[] dailyQtys, bool skipBacklog)
    {
        foreach (DailyItem item in this)
        {
            var dt = item.Date;

            // When skipBacklog is false, items dated before startDt are clamped into bucket 0
            // instead of being dropped.
            if (skipBacklog && dt < startDt)
                continue;

            // TimeSpan.Days truncates toward zero. For example, an item 1.5 days after startDt
            // goes into bucket 1, and one 0.5 days before it goes into bucket 0.
            var fromBasis = (dt - startDt).Days;
            if (fromBasis < 0)
                fromBasis = 0;

            if (fromBasis >= 0 && fromBasis < dailyQtys.Length)
                dailyQtys[fromBasis] += item.Quantity;
        }
    }

    /// <summary>
    /// Shift별 수량을 입력된 리스트에 누적으로 채운다
    /// </summary>
    /// <param name="startDt">Work는 그 이전 Shift기준시점</param>
    /// <param name="shiftQtys">ResultList(Count은 Board의 실제범위를 넘지 않는 범위)</param>
    public void CumulateShift(DateTime startDt, double[] shiftQtys)
    {
        CumulateShift(startDt, shiftQtys, skipBacklog: true);
    }

    /// <summary>
    /// Shift별 수량을 입력된 리스트에 누적으로 채운다
    /// </summary>
    /// <param name="startDt">Work는 그 이전 Shift기준시점</param>
    /// <param name="shiftQtys">ResultList(Count은 Board의 실제범위를 넘지 않는 범위)</param>
    /// <param name="skipBacklog">누적시 DailyItem의 Date가 StartDt보다 작을때 해당 DailyItem을 무시할지 여부, 일반적으로 Supply는true, Demand false로 셋팅한다.</param>
    public void CumulateShift(DateTime startDt, double[] shiftQtys, bool skipBacklog)
    {
        var shiftsPerDay = ShopCalendar.ShiftCount;

        foreach (DailyItem item in this)
        {
            var dt = item.Date;

            if (skipBacklog && dt < startDt)
                continue;

            // ClassifyShift is used as 1-based, so the bucket index is days × shifts per day +
            // shift − 1. For example, with 3 shifts, day 2 shift 1 gives bucket 6.
            var fromBasis = ((dt - startDt).Days * shiftsPerDay) + ShopCalendar.ClassifyShift(item.Date) - 1;
            if (fromBasis < 0)
                fromBasis = 0;

            // Items past the end of the array are dropped. Negative indices were already clamped
            // to 0.
            if (fromBasis < shiftQtys.Length)
                shiftQtys[fromBasis] += item.Quantity;
        }
    }

    /// <summary>
    /// 일별 수량을 입력된 리스트에 누적으로 채운다
    /// </summary>
    /// <param name="startDt">Work는 그 이전 Shift기준시점</param>
    /// <param name="dailyQtys">ResultList(Count은 Board의 실제범위를 넘지 않는 범위)</param>
    public void CumulateOut(DateTime startDt, double[] dailyQtys)
    {
        CumulateOut(startDt, dailyQtys, skipBacklog: true);
    }

    /// <summary>
    /// 일별 수량을 입력된 리스트에 누적 Out으로 채운다
    /// </summary>
    /// <param name="startDt">Work는 그 이전 Shift기준시점</param>
    /// <param name="dailyQtys">ResultList(Count은 Board의 실제범위를 넘지 않는 범위)</param>
    /// <param name="skipBacklog">누적시 DailyItem의 Date가 StartDt보다 작을때 해당 DailyItem을 무시할지 여부, 일반적으로 Supply는true, Demand false로 셋팅한다.</param>
    public void CumulateOut(DateTime startDt, double[] dailyQtys, bool skipBacklog)
    {
        var startTOD = startDt.TimeOfDay;
        foreach (DailyItem item in this)
        {
            var dt = item.Date;

            // Here an item at exactly startDt is also treated as backlog, which differs from
            // CumulateIn's strict less-than.
            if (skipBacklog && dt <= startDt)
                continue;

            var diff = (dt - startDt).Days;
            if (dt.TimeOfDay == startTOD) // Action이 정확히 시작시간에 발생할 경우 Backlog으로 간주하지만 Dispose는 Issue로 간주하기 때문에 빼준다.
                diff -= 1;

            if (diff < 0) diff = 0;

            if (diff < dailyQtys.Length)
                dailyQtys[diff] += item.Quantity;
        }
    }

    /// <summary>
    /// 일별 수량을 입력된 리스트에 누적 End으로 채운다
    /// </summary>
    /// <param name="dailyQtys">ResultList(Count은 Board의 실제범위를 넘지 않는 범위)</param>
    public void CumulateEnd(DateTime endDT, double[] dailyQtys)
    {
        CumulateEnd(endDT, dailyQtys, false);
    }

    /// <summary>
    /// 일별 수량을 입력된 리스트에 누적 End으로 채운다
    /// </summary>
    /// <param name="dailyQtys">ResultList(Count은 Board의 실제범위를 넘지 않는 범위)</param>
    public void CumulateEnd(DateTime endDT, double[] dailyQtys, bool skipBacklog)
    {
        // Anything at or before one day before endDT is accumulated into bucket 0.
        var preEndDT = endDT.AddDays(-1);
        var timeOfDay = endDT.TimeOfDay;
        var splitEndDT = ShopCalendar.SplitDateEnd(endDT);

        foreach (DailyItem item in this)
        {
            var dt = item.Date;

            if (skipBacklog && dt <= preEndDT)
                continue;

            if (dt <= preEndDT)
            {
                dailyQtys[0] += item.Quantity;
            }
            else
            {
                var itemSplitEndDT = ShopCalendar.SplitDateEnd(dt);
                var prevDT = itemSplitEndDT + timeOfDay;

                // index is at least 1 here, so index - 1 is a valid bucket.
                var index = (itemSplitEndDT - splitEndDT).Days + 1;
                if (index < dailyQtys.Length)
                {
                    double preHours;
                    // preHours is the part of the 24-hour window that falls before the item's
                    // time. The quantity is split in proportion to it. For example, 6 hours gives
                    // 25% into index - 1 and 75% into index.
                    if (prevDT < dt)
                        preHours = (24 - (dt - prevDT).TotalHours);
                    else
                        preHours = ((prevDT - dt).TotalHours);

                    var preQty = item.Quantity * preHours / 24.0;

                    try
                    {
                        dailyQtys[index - 1] += preQty;
                        dailyQtys[index] += (item.Quantity - preQty);
                    }
                    catch
                    {
                        throw;
                    }
                }
            }
        }
    }
    #endregion

    #region Sum
    /// <summary>
    /// DailyItemList의 Value를 모두 더하여 반환한다
    /// </summary>
    public double Sum()
    {
        return Sum(null);
    }

    /// <summary>
    /// DailyItemList의 Value를 Tag에 해당하는 것들만 더하여 반환한다
    /// </summary>
    public double Sum(IComparable tag)
    {
        var result = 0.0;
        if (Count > 0)
        {
            foreach (DailyItem item in this)
            {
                if (tag == null || tag.CompareTo(item.Tag) == 0)
                    result += item.Quantity;
            }
        }
        return result;
    }

    /// <summary>
    /// DailyItemList의 Value를 중에서 to 이전 이어야 더하여 반환한다
    /// </summary>
    public double Sum(DateTime to)
    {
        return Sum(to, true);
    }

    /// <summary>
    /// DailyItemList의 Value를 중에서 to 이전 이어야 더하여 반환한다
    /// </summary>
    public double Sum(DateTime to, bool includeTo)
    {
        return Sum(to, includeTo, null);
    }

    /// <summary>
    /// DailyItemList의 Value를 중에서 to 이전 이어야 더하여 반환한다
    /// </summary>
    public double Sum(DateTime to, bool includeTo, object tag)
    {
        var result = 0.0;
        if (Count > 0)
        {
            foreach (DailyItem item in this)
            {
                if (!Tools.ObjEquals(tag, item.Tag)) continue;

                if (item.Date < to || (includeTo && item.Date == to))
                    result += item.Quantity;
                else
                    break;
            }
        }
        return result;
    }

    /// <summary>
    /// DailyItemList의 Value를 fr부터 to에 해당 하는 Value를 더하여 반환한다
    /// </summary>
    public double Sum(DateTime fr, DateTime to)
    {
        return Sum(fr, to, true);
    }

    /// <summary>
    /// DailyItemList의 Value를 fr부터 to에 해당 하는 Value를 더하여 반환한다
    /// </summary>
    public double Sum(DateTime fr, DateTime to, bool includeTo)
    {
        var result = 0.0;
        foreach (DailyItem item in this)
        {
            if (item.Date < fr) continue;
            if (item.Date > to) break;
            if (!includeTo && item.Date == to) break;

            result += item.Quantity;
        }
        return result;
    }

    /// <summary>
    /// DailyItemList의 Value를 fr부터 to에 해당 하는 Value를 더하여 반환한다
    /// </summary>
    public double Sum(DateTime fr, DateTime to, bool includeTo, object tag)
    {
        var result = 0.0;
        foreach (DailyItem item in this)
        {
            if (!Tools.ObjEquals(tag, item.Tag)) continue;
            if (item.Date < fr) continue;
            if (item.Date > to) break;
            if (!includeTo && item.Date == to) break;

            result += item.Quantity;
        }
        return result;
    }
    #endregion

    #region Clone, Copy
    public void CopyTo(DailyItemList<TItem> results)
    {
        foreach (TItem item in InnerList)
            results.Add((TItem)item.Clone());
    }

    public DailyItemList<TItem> Clone()
    {
        // The clone keeps this list's comparer and allowMultiple, so same-date items from a
        // multi list stay separate on copy.
        var result = new DailyItemList<TItem>(_comparer, _allowMultiple);
        CopyTo(result);
        return result;
    }
    #endregion

    public string Print()
    {
        var sb = new StringBuilder();
        foreach (TItem item in this)
        {
            item.Print(sb);
            sb.Append(Environment.NewLine);
        }

        return sb.ToString();
    }
}
