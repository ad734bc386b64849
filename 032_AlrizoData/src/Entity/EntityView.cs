/*
 * Presents an EntityTable<T> as a filtered, sorted list that Windows Forms style data binding can
 * use, with rows read through an Index<T>. Setting Sort, RowFilter, RowPredicate or SortComparison
 * all go through SetIndex and SetIndex2 into UpdateIndex, which gets an index from the table (or
 * builds one from a comparison), moves the EntityViewListener onto it and raises a Reset. Events
 * from the index come back through IndexListChanged and leave as ListChanged. BeginInit and
 * EndInit hold back sort and filter changes so that only one rebuild happens, and AddNew keeps a
 * single uncommitted entity until EndNew, CancelNew or the next AddNew. Key lookups use the
 * index's own key search, or comparerKeyRow when a sortExpressionBuilder is present and a
 * comparison sets the order.
 */
using Alrizo.Collections;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Text;

namespace Alrizo.Data.Entity
{
    /// <summary>
    /// T is limited to reference types, so a null addNewRow can mean that no AddNew is pending, and
    /// a null from the index can mean that no row was found.
    /// </summary>
    [Serializable]
    [PreferredClass]
    [DebuggerDisplay("{Table.TableName,nq}, Sort = {Sort}")]
    public class EntityView<T> : IEntityView<T>, IEntityView, IDisposable, IBindingListView, ITypedList, ISupportInitializeNotification, ICancelAddNew where T : class
    {
        /// <summary>
        /// The three permission flags start true. Their setters raise a Reset ListChanged only when
        /// the value really changes.
        /// </summary>
        private bool allowDelete = true;
        private bool allowEdit = true;
        private bool allowNew = true;
        /// <summary>
        /// When non-null, UpdateIndex builds a private Index&lt;T&gt; from this comparison instead
        /// of asking the table for one. The Sort setter and ApplyDefaultSort both set it back to
        /// null.
        /// </summary>
        private Comparison<T> comparison;
        /// <summary>
        /// Passed to every index this view builds. FindAny accepts only the trie kinds. The first
        /// public constructor and the internal locked constructor leave it at the enum's default
        /// value.
        /// </summary>
        private readonly IndexType indexType;
        private bool applyDefaultSort;
        /// <summary>
        /// Together with delayedSort, holds a value set between BeginInit and EndInit. A null here
        /// means nothing was set during initialization.
        /// </summary>
        private string delayedRowFilter;
        private string delayedSort;
        private readonly EntityViewListener<T> evListener;
        /// <summary>
        /// While true, SetIndex2 only stores the sort and filter and skips the rebuild. This lets
        /// EndInit apply both delayed values and then rebuild once.
        /// </summary>
        private bool fEndInitInProgress;
        /// <summary>
        /// Extra indexes for IBindingList.AddIndex, keyed by member name and created on first use.
        /// SetIndex2 releases them and drops the cache whenever the sort or filter changes.
        /// </summary>
        private Dictionary<string, Index<T>> findIndexes;
        private bool fInitInProgress;
        /// <summary>
        /// The index the view reads its rows from. It stays null until the first UpdateIndex and
        /// becomes null again after Close.
        /// </summary>
        private Index<T> index;
        /// <summary>
        /// Only the internal two-argument constructor can set this to true; every other constructor
        /// sets it to false.
        /// </summary>
        private readonly bool locked;
        /// <summary>
        /// UpdateIndex compares open with shouldOpen. A difference, or a forced call, triggers a
        /// rebuild or the release of the index.
        /// </summary>
        private bool open;
        /// <summary>
        /// Holds either a FilterExpression&lt;T&gt; built from a string or a
        /// PredicateFilter&lt;T&gt; wrapping a delegate. RowFilter and RowPredicate tell the two
        /// apart by type.
        /// </summary>
        private IFilter<T> rowFilter;
        private readonly EntityTable<T> table;
        private bool shouldOpen = true;
        private string sort = "";
        /// <summary>
        /// The entity created by AddNew. It has not yet been committed through FinishAddNew and is
        /// not yet counted by the index.
        /// </summary>
        private T addNewRow;
        /// <summary>
        /// Compares a search key with a row. It is used only for lookups when a
        /// sortExpressionBuilder is present and SortComparison sets the order.
        /// </summary>
        internal Func<object, T, int> comparerKeyRow;
        /// <summary>
        /// A non-null value switches on IsLinqMode. It also supplies the number of sort keys and
        /// the hash function used by comparison-built indexes.
        /// </summary>
        internal readonly SortExpressionBuilder<T> sortExpressionBuilder;


        #region Events

        /// <summary>
        /// Raised once at the end of EndInit, after the delayed sort and filter have been applied.
        /// </summary>
        public event EventHandler Initialized;

        #endregion

        #region events

        /// <summary>
        /// Raised only through OnListChanged, which traces and swallows handler exceptions that
        /// EntityHelper classifies as catchable.
        /// </summary>
        public event ListChangedEventHandler ListChanged;

        #endregion

        #region Properties

        #region public

        public EntityTable<T> Table
        {
            get
            {
                return table;
            }
        }

        IEntityTable IEntityView.Table { get { return Table; } }
        IEntityTable<T> IEntityView<T>.Table { get { return Table; } }

        #endregion

        #endregion

        #region Constructors

        #region public

        /// <summary>
        /// The chained constructor sets the fields and registers metadata events but builds no
        /// index. SetIndex2 then sets an empty sort and no filter, and forces the first index
        /// build. Because shouldOpen starts true, this also opens the view.
        /// </summary>
        public EntityView(EntityTable<T> table)
            : this(table, false)
        {
            SetIndex2("", null, true);
        }
      

        /// <summary>
        /// Builds no index. Index stays null until something later calls SetIndex, SetIndex2 or
        /// UpdateIndex.
        /// </summary>
        internal EntityView(EntityTable<T> table, bool locked)
        {
            this.table = table ?? throw new ArgumentNullException("table");
            evListener = new EntityViewListener<T>(this);
            this.locked = locked;
            evListener.RegisterMetaDataEvents(this.table);
        }

        /// <summary>
        /// The comparison is stored before SetIndex2 runs, so the first UpdateIndex already builds
        /// a comparison-ordered index instead of asking the table for one sorted by string.
        /// </summary>
        public EntityView(EntityTable<T> table, Predicate<T> predicate, Comparison<T> comparison, IndexType indexType = IndexType.BinaryTree)
        {
            this.table = table ?? throw new ArgumentNullException("table");
            this.indexType = indexType;
            evListener = new EntityViewListener<T>(this);
            locked = false;
            this.comparison = comparison;
            evListener.RegisterMetaDataEvents(this.table);
            // A null predicate means no filter at all, rather than a filter that accepts every
            // row.
            SetIndex2("", predicate != null ? new PredicateFilter<T>(predicate) : null, true);
        }

        #region Constructors

        /// <summary>
        /// Null sort and filter strings are treated as empty. The filter is still wrapped in a
        /// FilterExpression&lt;T&gt;, so RowFilter later returns its expression instead of falling
        /// back to "".
        /// </summary>
        public EntityView(EntityTable<T> table, string rowFilter, string sort, IndexType indexType = IndexType.BinaryTree)
        {
            this.table = table ?? throw new ArgumentNullException("table");
            this.indexType = indexType;
            evListener = new EntityViewListener<T>(this);
            locked = false;

            evListener.RegisterMetaDataEvents(this.table);

            if (sort == null)
                sort = "";

            if (rowFilter == null)
                rowFilter = "";

            FilterExpression<T> filter = new FilterExpression<T>(table, rowFilter);

            SetIndex(sort, filter);
        }

        #endregion


        #endregion

        #region internal


        /// <summary>
        /// The chained public constructor builds and opens the index before this runs. A null
        /// builder is replaced by a new one, so a view made here is always in Linq mode.
        /// </summary>
        internal EntityView(EntityTable<T> table, SortExpressionBuilder<T> sortExpressionBuilder)
            : this(table)
        {
            this.sortExpressionBuilder = sortExpressionBuilder ?? new SortExpressionBuilder<T>();
        }


        /// <summary>
        /// The chained constructor builds the comparison index before these fields are set. The
        /// hash delegate in UpdateIndex reads sortExpressionBuilder through this each time it is
        /// called, so it sees the value assigned here. A null builder here leaves IsLinqMode false.
        /// </summary>
        internal EntityView(EntityTable<T> table, Func<T, bool> predicate_func, Predicate<T> predicate_system, Comparison<T> comparison, Func<object, T, int> comparerKeyRow, SortExpressionBuilder<T> sortExpressionBuilder)
            : this(table, predicate_system, comparison, IndexType.BinaryTree)
        {
            this.sortExpressionBuilder = sortExpressionBuilder;
            this.comparerKeyRow = comparerKeyRow;
        }
        #endregion

        #endregion

        #region Accessors

        #region public

        public bool AllowDelete
        {
            get
            {
                return allowDelete;
            }
            set
            {
                if (allowDelete != value)
                {
                    allowDelete = value;
                    OnListChanged(EntityHelper.ResetEventArgs);
                }
            }
        }

        public bool AllowEdit
        {
            get
            {
                return allowEdit;
            }
            set
            {
                if (allowEdit != value)
                {
                    allowEdit = value;
                    OnListChanged(EntityHelper.ResetEventArgs);
                }
            }
        }

        public bool AllowNew
        {
            get
            {
                return allowNew;
            }
            set
            {
                if (allowNew != value)
                {
                    allowNew = value;
                    OnListChanged(EntityHelper.ResetEventArgs);
                }
            }
        }

        /// <summary>
        /// Clears any comparison, so the forced rebuild takes its order from the Sort string. With
        /// no explicit sort, that string can now be the table's primary key.
        /// </summary>
        public bool ApplyDefaultSort
        {
            get
            {
                return applyDefaultSort;
            }
            set
            {
                if (applyDefaultSort != value)
                {
                    comparison = null;
                    applyDefaultSort = value;
                    UpdateIndex(true);
                    OnListChanged(EntityHelper.ResetEventArgs);
                }
            }
        }

        /// <summary>
        /// Reads the current index directly, so it needs an index to exist.
        /// </summary>
        public int Count
        {
            get
            {
                return index.RecordCount;
            }
        }

        /// <summary>
        /// Like Count, but returns 0 instead of reading RecordCount when there is no index.
        /// </summary>
        private int CountFromIndex
        {
            get
            {
                if (index == null)
                    return 0;

                return index.RecordCount;
            }
        }

        [Browsable(false)]
        public bool IsInitialized
        {
            get
            {
                return !fInitInProgress;
            }
        }

        [Browsable(false)]
        protected bool IsOpen
        {
            get
            {
                return open;
            }
        }

        /// <summary>
        /// GetRow only rejects positions at or beyond Count. Other positions are handed to the
        /// index as they are.
        /// </summary>
        public T this[int recordIndex]
        {
            get
            {
                return GetRow(recordIndex);
            }
        }

        #region Row

        /// <summary>
        /// Returns null while a predicate filter is active, the stored expression for a string
        /// filter, and "" when there is no filter.
        /// </summary>
        public virtual string RowFilter
        {
            get
            {
                if (RowPredicate != null)
                    return null;

                FilterExpression<T> filter = rowFilter as FilterExpression<T>;

                if (filter != null)
                    return filter.Expression;

                return "";
            }
            set
            {
                // Clearing the predicate first drops any predicate filter through SetIndex, so the
                // comparison below runs against a string filter or no filter at all.
                RowPredicate = null;
                if (value == null)
                    value = "";

                if (fInitInProgress)
                {
                    delayedRowFilter = value;
                }
                else
                {
                    CultureInfo locale = table.Locale;
                    // A null rowFilter forces a rebuild even for "". Otherwise the comparison is
                    // case sensitive under the table locale: "Age > 5" followed by "age > 5"
                    // rebuilds, while the same text twice does not.
                    if (rowFilter == null || (String.Compare(RowFilter, value, false, locale) != 0))
                    {
                        FilterExpression<T> filter = new FilterExpression<T>(table, value);

                        SetIndex(sort, filter);
                    }
                }
            }
        }

        /// <summary>
        /// Read through the virtual GetFilter, so a subclass that overrides GetFilter also changes
        /// what this returns.
        /// </summary>
        internal Predicate<T> RowPredicate
        {
            get
            {
                PredicateFilter<T> filter = GetFilter() as PredicateFilter<T>;

                if (filter == null)
                    return null;

                return filter.Predicate;
            }
            set
            {
                // Delegate equality decides whether anything changes. Assigning null while a
                // string filter is active finds RowPredicate already null, so the string filter is
                // kept.
                if (RowPredicate != value)
                {
                    // Passes the Sort property rather than the field, so under ApplyDefaultSort
                    // the formatted primary key string becomes the stored sort.
                    SetIndex(Sort, value != null ? new PredicateFilter<T>(value) : null);
                }
            }
        }

        #endregion

        #region Sort

        [DefaultValue("")]
        public string Sort
        {
            get
            {
                // Falls back to the table's primary index only when no explicit sort is set,
                // ApplyDefaultSort is on, and the table has a primary index.
                if (sort.Length == 0 && applyDefaultSort && table.primaryIndex.Length != 0)
                    return table.FormatSortString(table.primaryIndex);

                return sort;
            }
            set
            {
                if (value == null)
                    value = "";

                if (fInitInProgress)
                {
                    delayedSort = value;
                }
                else
                {
                    CultureInfo locale = table.Locale;
                    // A rebuild happens when the text differs under the table locale or when a
                    // comparison is active. Assigning the current string again therefore still
                    // replaces a comparison order.
                    if ((String.Compare(sort, value, false, locale) != 0) || comparison != null)
                    {
                        // The table parses the string before any field changes. The parse result
                        // is not used.
                        CheckSort(value);
                        comparison = null;
                        SetIndex(value, rowFilter);
                    }
                }
            }
        }

        /// <summary>
        /// A new comparison empties the sort string but keeps the filter. UpdateIndex then builds
        /// the index from this comparison.
        /// </summary>
        internal Comparison<T> SortComparison
        {
            get
            {
                return comparison;
            }
            set
            {
                if (comparison != value)
                {
                    comparison = value;
                    SetIndex("", rowFilter);
                }
            }
        }


        #endregion

        #endregion

        #region internal

        internal bool IsLinqMode
        {
            get
            {
                return sortExpressionBuilder != null;
            }
        }


        #endregion

        #region Explicit

        bool ICollection.IsSynchronized
        {
            get
            {
                return false;
            }
        }

        object ICollection.SyncRoot
        {
            get
            {
                return this;
            }
        }

        bool IList.IsFixedSize
        {
            get
            {
                return false;
            }
        }

        bool IList.IsReadOnly
        {
            get
            {
                return false;
            }
        }

        object IList.this[int recordIndex]
        {
            get
            {
                return this[recordIndex];
            }
            // Rows can only be replaced through the entity members, not through the list indexer.
            set { throw new NotSupportedException(); }
        }


        #region IBindingList
        bool IBindingList.AllowEdit
        {
            get
            {
                return AllowEdit;
            }
        }

        bool IBindingList.AllowNew
        {
            get
            {
                return AllowNew;
            }
        }

        bool IBindingList.AllowRemove
        {
            get
            {
                return AllowDelete;
            }
        }

        bool IBindingList.IsSorted
        {
            get
            {
                // Counts as sorted when a comparison is set, or when the Sort string, including a
                // default primary key sort, is non-empty.
                return SortComparison != null || Sort.Length != 0;
            }
        }

        ListSortDirection IBindingList.SortDirection
        {
            get
            {
                // Reports Descending only for a single descending field. A multi-field sort always
                // reports Ascending here.
                if (index.IndexFields.Length == 1 && index.IndexFields[0].IsDescending)
                    return ListSortDirection.Descending;

                return ListSortDirection.Ascending;
            }
        }

        PropertyDescriptor IBindingList.SortProperty
        {
            get
            {
                // When the order comes from a comparison there is no single property to report, so
                // this returns null.
                if (IsLinqMode && SortComparison != null)
                    return null;

                return GetSortProperty();
            }
        }

        bool IBindingList.SupportsChangeNotification
        {
            get
            {
                return true;
            }
        }

        bool IBindingList.SupportsSearching
        {
            get
            {
                return true;
            }
        }

        bool IBindingList.SupportsSorting
        {
            get
            {
                return true;
            }
        }

        #endregion

        #region IBindingListView
        string IBindingListView.Filter
        {
            get
            {
                return RowFilter;
            }
            set
            {
                RowFilter = value;
            }
        }

        ListSortDescriptionCollection IBindingListView.SortDescriptions
        {
            get
            {
                // A comparison order cannot be described as members and directions, so an empty
                // collection is returned.
                if (IsLinqMode && SortComparison != null)
                    return new ListSortDescriptionCollection();

                return GetSortDescriptions();
            }
        }

        bool IBindingListView.SupportsAdvancedSorting
        {
            get
            {
                return true;
            }
        }

        bool IBindingListView.SupportsFiltering
        {
            get
            {
                return true;
            }
        }
        #endregion

        #endregion

        #endregion

        #region Methods

        #region public

        /// <summary>
        /// The view must be open and AllowNew must be true. A row still pending from an earlier
        /// AddNew is committed first.
        /// </summary>
        public virtual T AddNew()
        {
            CheckOpen();
            if (!AllowNew)
                throw new InvalidOperationException("AddNew NotAllow");

            if (addNewRow != null)
                FinishAddNew(true);

            // The new entity is not added to the table here. It stays in addNewRow until
            // FinishAddNew.
            addNewRow = table.NewEntity();

            // The pending row is not in the index, so Count is the position just past the last
            // row, where binding clients expect the new item.
            OnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, Count));
            return addNewRow;
        }

        /// <summary>
        /// On success, a plain object or a detached entity object is added to the table's rows,
        /// while an attached entity object only has its edit ended. On failure, the edit is
        /// cancelled and ItemDeleted is raised at Count.
        /// </summary>
        internal void FinishAddNew(bool success)
        {
            T row = addNewRow;

            // This does nothing when no AddNew is pending, so EndNew or CancelNew without a
            // preceding AddNew is ignored.
            if (row == null)
                return;

            if (success)
            {
                if (!table.isEntityObject || EntityState.Detached == (((row as IEntityObject)).ObjectState))
                {
                    table.Rows.Add(row);
                }
                else
                {
                    (row as IEditableObject).EndEdit();
                }
            }

            if (row == addNewRow)
            {
                // addNewRow is cleared before CancelEdit and the event. A nested IndexListChanged
                // triggered by them then finds nothing pending and cannot run FinishAddNew a
                // second time.
                addNewRow = null;
                if (!success)
                {
                    (row as IEditableObject).CancelEdit();
                    OnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, Count));
                }
            }
        }

        /// <summary>
        /// Only sets the flag. From now on the Sort and RowFilter setters store into the delayed
        /// fields instead of rebuilding.
        /// </summary>
        public void BeginInit()
        {
            fInitInProgress = true;
        }

        /// <summary>
        /// fInitInProgress is cleared first so that the setters below act. fEndInitInProgress stays
        /// true while they run, so SetIndex2 only stores their values.
        /// </summary>
        public void EndInit()
        {
            fInitInProgress = false;
            fEndInitInProgress = true;

            if (delayedSort != null)
            {
                Sort = delayedSort;
                delayedSort = null;
            }

            if (delayedRowFilter != null)
            {
                RowFilter = delayedRowFilter;
                delayedRowFilter = null;
            }

            fEndInitInProgress = false;
            // The single rebuild for the whole initialization. It uses the Sort property, so a
            // default primary key sort is taken into account.
            SetIndex(Sort, rowFilter);
            OnInitialized();
        }

        private void CheckOpen()
        {
            if (!IsOpen)
                throw new InvalidOperationException("NotOpen");
        }

        private void CheckSort(string sort)
        {
            if (sort.Length != 0)
                table.ParseSortString(sort);
        }

        /// <summary>
        /// Setting shouldOpen to false makes the unforced UpdateIndex release the index, detach the
        /// list listener and raise a Reset. Then the metadata listener is removed.
        /// </summary>
        protected void Close()
        {
            shouldOpen = false;
            UpdateIndex();
            evListener.UnregisterMetaDataEvents();
        }

        /// <summary>
        /// Writes rows in view order, starting at the given array position. Nothing is written when
        /// there is no index.
        /// </summary>
        public void CopyTo(Array array, int index)
        {
            if (null != this.index)
            {
                IEnumerator<T> e = this.index.GetEnumerator();
                while (e.MoveNext())
                {
                    array.SetValue(e.Current, index);
                    index++;
                }
            }
        }

        private void CopyTo(T[] array, int index)
        {
            if (null != this.index)
            {
                IEnumerator<T> e = this.index.GetEnumerator();
                while (e.MoveNext())
                {
                    array[index] = e.Current;
                    index++;
                }
            }
        }

        /// <summary>
        /// For example, a property named Name gives "[Name]" when ascending and "[Name] DESC" when
        /// descending.
        /// </summary>
        private string CreateSortString(PropertyDescriptor property, ListSortDirection direction)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('[');
            builder.Append(property.Name);
            builder.Append(']');

            if (ListSortDirection.Descending == direction)
                builder.Append(" DESC");

            return builder.ToString();
        }

        /// <summary>
        /// A null row returns at once, before the open and AllowDelete checks. Otherwise the table
        /// deletes the row.
        /// </summary>
        public void Delete(T row)
        {
            if (row != null)
            {
                CheckOpen();
                if (!AllowDelete)
                    throw new InvalidOperationException("CanNotDelete");

                table.DeleteRow(row);
            }
        }

        /// <summary>
        /// Converts the view position to a row through GetRow, so a position at or beyond Count
        /// throws.
        /// </summary>
        public void Delete(int index)
        {
            Delete(GetRow(index));
        }

        /// <summary>
        /// Dispose(false) does nothing, so the finalizer does not unregister any listeners.
        /// </summary>
        ~EntityView()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        /// <summary>
        /// Only an explicit Dispose closes the view, detaching both listeners and releasing the
        /// index.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Close();
            }
        }

        public virtual bool Equals(EntityView<T> view)
        {
            // Tables are compared by reference, filter and sort strings case-insensitively, and
            // comparisons and predicates by delegate equality. For example, sorts "[Name]" and
            // "[name]" on the same table with equal counts and flags are equal.
            return ((view != null) && (Table == view.Table) && (Count == view.Count) && (String.Compare(RowFilter, view.RowFilter, StringComparison.OrdinalIgnoreCase) == 0) && (String.Compare(Sort, view.Sort, StringComparison.OrdinalIgnoreCase) == 0) && (SortComparison == view.SortComparison) && (RowPredicate == view.RowPredicate) && (AllowDelete == view.AllowDelete) && (AllowNew == view.AllowNew) && (AllowEdit == view.AllowEdit));
        }

        bool IEntityView<T>.Equals(IEntityView<T> view)
        {
            return Equals(view as EntityView<T>);
        }

        public int Find(object[] key)
        {
            return FindByKey(key);
        }

        public int Find(object key)
        {
            return FindByKey(key);
        }


        /// <summary>
        /// Checks nothing outside Linq mode. In Linq mode there must be a comparison or a sort
        /// string. With a comparison, the key count must equal the builder's count: a builder count
        /// of 2 with a one-element key throws.
        /// </summary>
        private void CheckSort(object[] key)
        {
            if (!IsLinqMode)
                return;

            if (SortComparison == null && string.IsNullOrEmpty(Sort))
                throw new InvalidOperationException("SortComparison null");

            if (SortComparison != null && key.Length != sortExpressionBuilder.Count)
                throw new InvalidOperationException("EntityView invalid number of sort keys " + sortExpressionBuilder.Count);
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Built-in.")]
        internal virtual int FindByKey(object[] key)
        {
            if (!index.SupportsIndexing)
                throw new NotSupportedException("indexing");

            CheckSort(key);

            // Without a comparison the index's own key search is used. Otherwise comparerKeyRow
            // walks the comparison-ordered index.
            if (!IsLinqMode || SortComparison == null)
                return index.FindRecordByKey(key);


            ComparisonSelector<object, T> comparison = new ComparisonSelector<object, T>(comparerKeyRow);

            IndexRange range = FindRecords(comparison, key);
            if (range.Count == 0)
                return -1;

            // The range gives a node position, which is turned into a position in the view's
            // order.
            return index.GetIndexByNode(range.Position);
        }

        /// <summary>
        /// Only available on trie index kinds. Every other index type throws, even if it supports
        /// key search. wildcardKey is passed to the index unchanged.
        /// </summary>
        public IEnumerable<T> FindAny(string key, bool wildcardKey = true)
        {
            if (!index.SupportsIndexing)
                throw new NotSupportedException("indexing");

            IEnumerable<T> range;
            switch (indexType)
            {
                case IndexType.Trie:
                case IndexType.Trie2:
                case IndexType.NTrie:
                case IndexType.NTrie2:
                    range = index.FindAny(key, wildcardKey);
                    break;
                default:
                    throw new NotSupportedException("index type must be one of trie, none-wildcard) trie");
            }

            return range;
        }

        /// <summary>
        /// Unlike the array overload, a non-empty Sort string in Linq mode takes the index key
        /// search even when a comparison is set. The comparison path accepts only a builder with
        /// exactly one sort key.
        /// </summary>
        internal virtual int FindByKey(object key)
        {
            if (!index.SupportsIndexing)
                throw new NotSupportedException("indexing");

            if (!IsLinqMode || !string.IsNullOrEmpty(Sort))
                return index.FindRecordByKey(key);

            if (SortComparison == null)
                throw new InvalidOperationException("SortComparison null");

            if (sortExpressionBuilder.Count != 1)
                throw new InvalidOperationException("EntityView invalid number of sort keys " + sortExpressionBuilder.Count);

            ComparisonSelector<object, T> comparison = new ComparisonSelector<object, T>(comparerKeyRow);

            IndexRange range = FindRecords(comparison, new object[] { key });

            if (range.Count == 0)
                return -1;

            return index.GetIndexByNode(range.Position);
        }

        /// <summary>
        /// The hash delegate reads sortExpressionBuilder when called. Both callers reach this only
        /// in Linq mode, where the builder is set.
        /// </summary>
        internal IndexRange FindRecords<TKey, TRow>(ComparisonSelector<TKey, TRow> comparison, TKey key)
            where TRow : T
        {
            return index.FindRecords(comparison, key, (a) => this.sortExpressionBuilder.GetHashCode(a));
        }

        public IEnumerable<T> FindRows(params object[] keys)
        {
            return FindRowsByKey(keys);
        }

        public IEnumerable<T> GetUniqueValues()
        {
            return index.GetUniqueValues();
        }

        public IEnumerable<T> FindRows(T sample)
        {
            // The index pulls its key values out of the sample, so only the members the index is
            // sorted on matter.
            object[] values = index.GetKeys(sample);
            return FindRowsByKey(values);
        }

        /// <summary>
        /// Returns every row in the matching range, using the same key-count checks and comparison
        /// choice as FindByKey.
        /// </summary>
        internal virtual IEnumerable<T> FindRowsByKey(object[] key)
        {
            CheckSort(key);

            if (!IsLinqMode || SortComparison == null)
            {
                IndexRange range = index.FindRecords(key);
                return GetDataRowViewFromRange(range);
            }

            ComparisonSelector<object, T> comparison = new ComparisonSelector<object, T>(comparerKeyRow);
            IndexRange rangNew = FindRecords(comparison, key);
            return GetDataRowViewFromRange(rangNew);
        }

        internal IEnumerable<T> GetDataRowViewFromRange(IndexRange range)
        {
            // A null range means no match and gives an empty sequence instead of asking the index.
            if (range.IsNull)
                return Array.Empty<T>();

            return index.GetRows(range);
        }

        /// <summary>
        /// As an iterator, this reads index only when enumeration begins. A view without an index
        /// yields nothing.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            if (index != null)
            {
                IEnumerator<T> e = index.GetEnumerator();
                while (e.MoveNext())
                    yield return e.Current;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Every index build and find index goes through this virtual method, so an override
        /// changes which rows all of them see.
        /// </summary>
        internal virtual IFilter<T> GetFilter()
        {
            return rowFilter;
        }

        /// <summary>
        /// With keepIndex, returns the cached index for the member, or asks the table for a binary
        /// tree index over the current filter, caches it and adds a reference. Without keepIndex, a
        /// cached index is removed from the cache and loses one reference, plus one more if its
        /// count is then 1. An uncached member returns null.
        /// </summary>
        internal Index<T> GetFindIndex(string column, bool keepIndex)
        {
            if (findIndexes == null)
                findIndexes = new Dictionary<string, Index<T>>();

            Index<T> findIndex;
            if (findIndexes.TryGetValue(column, out findIndex))
            {
                if (!keepIndex)
                {
                    findIndexes.Remove(column);
                    findIndex.RemoveRef();
                    if (findIndex.RefCount == 1)
                    {
                        findIndex.RemoveRef();
                    }
                }
                return findIndex;
            }
            else if (keepIndex)
            {
                findIndex = table.GetIndex(column, GetFilter(), IndexType.BinaryTree);
                findIndexes[column] = findIndex;
                findIndex.AddRef();
            }

            return findIndex;
        }

        /// <summary>
        /// Only the upper bound is checked here. For example, with Count 3, index 3 throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        internal T GetRow(int index)
        {
            if (Count <= index)
                throw new ArgumentOutOfRangeException("index");

            return this.index.GetRow(index);
        }

        /// <summary>
        /// Gives one description per index field, in field order, with each field's direction. With
        /// no index or no fields the collection is empty.
        /// </summary>
        internal ListSortDescriptionCollection GetSortDescriptions()
        {
            ListSortDescription[] list = Array.Empty<ListSortDescription>();

            if (index != null && index.IndexFields.Length != 0)
            {
                list = new ListSortDescription[index.IndexFields.Length];
                for (int i = 0; i < index.IndexFields.Length; i++)
                {
                    EntityMemberDescriptor desc = new EntityMemberDescriptor(index.IndexFields[i].Member);

                    if (index.IndexFields[i].IsDescending)
                        list[i] = new ListSortDescription(desc, ListSortDirection.Descending);

                    else
                        list[i] = new ListSortDescription(desc, ListSortDirection.Ascending);
                }
            }
            return new ListSortDescriptionCollection(list);
        }

        /// <summary>
        /// Only a single-field index has a sort property. With zero or several fields this returns
        /// null.
        /// </summary>
        internal PropertyDescriptor GetSortProperty()
        {
            if (index != null && index.IndexFields.Length == 1)
            {
                return new EntityMemberDescriptor(index.IndexFields[0].Member);
            }
            return null;
        }

        /// <summary>
        /// Non-Reset events are passed on before the pending add check, and a Reset after it. So
        /// when the index has become empty, listeners see the pending row cancelled with
        /// ItemDeleted before the Reset.
        /// </summary>
        protected internal virtual void IndexListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType != ListChangedType.Reset)
                OnListChanged(e);

            if (addNewRow != null && index.RecordCount == 0)
                FinishAddNew(false);

            if (e.ListChangedType == ListChangedType.Reset)
                OnListChanged(e);
        }

        /// <summary>
        /// Returns -1 for a null row or a missing index. Otherwise the index decides the position.
        /// </summary>
        internal int IndexOf(T row)
        {
            if (row != null && index != null)
                return index.GetIndex(row);

            return -1;
        }

        private void OnInitialized()
        {
            Initialized?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// A handler's exception is traced and swallowed only when EntityHelper classifies it as
        /// catchable. Any other exception is rethrown to the code that raised the change.
        /// </summary>
        protected virtual void OnListChanged(ListChangedEventArgs e)
        {
            try
            {
                if (ListChanged != null)
                    ListChanged(this, e);
            }
            catch (Exception x)
            {
                if (!EntityHelper.IsCatchableExceptionType(x))
                    throw;

                Trace.WriteLine(x);
            }
        }

        /// <summary>
        /// Sets shouldOpen to true, so the unforced UpdateIndex builds an index if the view was
        /// closed. Metadata events are then registered again.
        /// </summary>
        protected void Open()
        {
            shouldOpen = true;
            UpdateIndex();
            evListener.RegisterMetaDataEvents(table);
        }

        /// <summary>
        /// Does nothing while the view is closed, since there is no index to reset.
        /// </summary>
        protected void Reset()
        {
            if (IsOpen)
            {
                index.Reset();
            }
        }

        /// <summary>
        /// Only the sort string is cleared. An active comparison stays and still sets the order
        /// after the rebuild.
        /// </summary>
        private void ResetSort()
        {
            sort = "";
            SetIndex(sort, rowFilter);
        }

        /// <summary>
        /// A linear scan comparing values position by position with object.Equals, for the first
        /// objectArray.Length entries. For example, [1, "a"] matches an earlier [1, "a"]. This
        /// makes distinct ToTable quadratic in the number of rows.
        /// </summary>
        private bool RowExist(List<object[]> arraylist, object[] objectArray)
        {
            for (int k = 0; k < arraylist.Count; k++)
            {
                object[] intArray = arraylist[k];
                bool found = true;
                for (int j = 0; j < objectArray.Length; j++)
                {
                    found &= object.Equals(intArray[j], objectArray[j]);
                }
                if (found)
                    return true;
            }
            return false;
        }

        internal virtual void SetIndex(string newSort, IFilter<T> newRowFilter)
        {
            // Always rebuilds with a Reset event. The virtual method lets a subclass take part in
            // every sort or filter change made through the setters.
            SetIndex2(newSort, newRowFilter, true);
        }

        internal void SetIndex2(string newSort, IFilter<T> newRowFilter, bool fireEvent)
        {
            // Both values are stored first, so during EndInit they take effect at the final
            // rebuild even though nothing else happens here.
            sort = newSort;
            rowFilter = newRowFilter;

            if (!fEndInitInProgress)
            {
                // The rebuild is always forced. fireEvent only decides whether a changed index
                // raises a Reset.
                if (fireEvent)
                    UpdateIndex(true);

                else
                    UpdateIndex(true, false);

                if (findIndexes != null)
                {
                    // Find indexes were built over the old filter, so each one gives up its
                    // reference and the cache is emptied. The next AddIndex builds them again.
                    Dictionary<string, Index<T>> oldFindIndexes = findIndexes;
                    findIndexes = null;

                    foreach (KeyValuePair<string, Index<T>> kvp in oldFindIndexes)
                    {
                        kvp.Value.RemoveRef();
                    }
                }
            }
        }

        /// <summary>
        /// The designer reads this to decide whether to write Sort out.
        /// </summary>
        private bool ShouldSerializeSort()
        {
            return (sort != null);
        }

        /// <summary>
        /// Rows are added through AddNew, not IList.Add.
        /// </summary>
        int IList.Add(object value)
        {
            throw new NotSupportedException("Cant Add");
        }

        void IList.Clear()
        {
            throw new NotSupportedException("Cant Clear");
        }

        bool IList.Contains(object value)
        {
            // The cast throws for a non-null value that is not a T.
            return (0 <= IndexOf((T)value));
        }

        int IList.IndexOf(object value)
        {
            return IndexOf((T)value);
        }

        void IList.Insert(int index, object value)
        {
            throw new NotSupportedException("Cant Insert");
        }

        void IList.Remove(object value)
        {
            // A row that is not in the view throws ArgumentException. Otherwise deletion goes
            // through Delete, which needs the view open and AllowDelete set.
            int index = IndexOf((T)value);
            if (0 > index)
                throw new ArgumentException(null, "value");

            (this as IList).RemoveAt(index);
        }

        void IList.RemoveAt(int index)
        {
            Delete(index);
        }

        void IBindingList.AddIndex(PropertyDescriptor property)
        {
            // Builds and caches a find index for the member. IBindingList.Find can then reuse it
            // instead of building a temporary one.
            GetFindIndex(property.Name, true);
        }

        object IBindingList.AddNew()
        {
            return AddNew();
        }

        void IBindingList.ApplySort(PropertyDescriptor property, ListSortDirection direction)
        {
            // Goes through the Sort setter, so the string is checked by the table and any
            // comparison order is dropped.
            Sort = CreateSortString(property, direction);
        }

        int IBindingList.Find(PropertyDescriptor property, object key)
        {
            // Returns -1 here, where the key-based Find methods throw, when the view's index
            // cannot search by key.
            if (!index.SupportsIndexing)
                return -1;

            if (property != null)
            {
                // find prop is different than current sort prop
                bool removeFindIndex = false;
                Index<T> findIndex = null;
                try
                {
                    // Uses the cached find index if AddIndex created one. Otherwise it builds a
                    // temporary binary tree index over the current filter and marks it for
                    // release.
                    if ((findIndexes == null) || !findIndexes.TryGetValue(property.Name, out findIndex))
                    {
                        removeFindIndex = true;
                        findIndex = table.GetIndex(property.Name, GetFilter(), IndexType.BinaryTree);
                        findIndex.AddRef();
                    }
                    IndexRange range = findIndex.FindRecords(key);

                    if (!range.IsNull)
                    {
                        // The match is found in the find index but reported as a position in the
                        // view's own order.
                        return index.GetIndex(findIndex.GetRowByNode(range.Position));
                    }
                }
                finally
                {
                    // Only a temporary index is released. A cached one keeps its reference until
                    // RemoveIndex or the next sort or filter change.
                    if (removeFindIndex && (findIndex != null))
                    {
                        findIndex.RemoveRef();
                        if (findIndex.RefCount == 1)
                        {
                            findIndex.RemoveRef();
                        }
                    }
                }
            }
            return -1;
        }

        void IBindingList.RemoveIndex(PropertyDescriptor property)
        {
            // Drops the cached find index for the member and releases its reference. A member with
            // no cached index is ignored.
            GetFindIndex(property.Name, false);
        }

        void IBindingList.RemoveSort()
        {
            Sort = string.Empty;
            // The Sort setter has already cleared the comparison, so this only matters if no
            // setter call happened above.
            SortComparison = null;
        }


        /// <summary>
        /// Builds one comma-separated sort string. For example, Name ascending and Age descending
        /// give "[Name],[Age] DESC". An empty collection gives "", which clears the sort.
        /// </summary>
        void IBindingListView.ApplySort(ListSortDescriptionCollection sorts)
        {
            if (sorts == null)
                throw new ArgumentNullException("sorts");

            bool separator = false;
            var sortStringBuilder = new StringBuilder();

            foreach (ListSortDescription sortDescription in sorts)
            {
                if (sortDescription == null)
                    throw new ArgumentNullException("sorts");

                PropertyDescriptor sortPropertyDescriptor = sortDescription.PropertyDescriptor;
                if (sortPropertyDescriptor == null)
                    throw new ArgumentNullException(null, "propertyDescriptor");

                // Every property must name one of the table's browsing members, otherwise the
                // whole sort is rejected before Sort changes.
                if (!table.BrowsingMembers.Contains(sortPropertyDescriptor.Name))
                    throw new ArgumentException("ColumnToSortIsOutOfRange(propertyDescriptor.Name)");

                ListSortDirection sortDirection = sortDescription.SortDirection;
                if (separator)
                    sortStringBuilder.Append(',');

                sortStringBuilder.Append(CreateSortString(sortPropertyDescriptor, sortDirection));

                if (!separator)
                    separator = true;
            }

            Sort = sortStringBuilder.ToString();
        }

        void IBindingListView.RemoveFilter()
        {
            // Going through RowFilter also removes any predicate filter.
            RowFilter = "";
        }


        PropertyDescriptorCollection ITypedList.GetItemProperties(PropertyDescriptor[] listAccessors)
        {
            // Only the top-level list exposes the table's property descriptors. Nested accessors
            // get an empty collection.
            if (listAccessors == null || listAccessors.Length == 0)
            {
                return table.GetPropertyDescriptorCollection(null);
            }
            return new PropertyDescriptorCollection(null);
        }

        string ITypedList.GetListName(PropertyDescriptor[] listAccessors)
        {
            if (listAccessors == null || listAccessors.Length == 0)
            {
                return table.TableName;
            }
            return string.Empty;
        }


        public DataTable ToTable()
        {
            return ToTable(null, false, Array.Empty<string>());
        }

        public DataTable ToTable(string tableName)
        {
            return ToTable(tableName, false, Array.Empty<string>());
        }

        public DataTable ToTable(bool distinct, params string[] columnNames)
        {
            return ToTable(null, distinct, columnNames);
        }

        /// <summary>
        /// With no column names, every browsing member is copied in member order. Each name must
        /// resolve to a browsing member, and each DataTable column takes that member's type. Rows
        /// are copied in view order.
        /// </summary>
        public DataTable ToTable(string tableName, bool distinct, params string[] columnNames)
        {
            if (columnNames == null)
                throw new ArgumentNullException("columnNames");

            // This local DataTable hides the table field, so the entity table is reached through
            // this.Table below.
            DataTable table = new DataTable(tableName);

            if (columnNames.Length == 0)
            {
                columnNames = new string[Table.BrowsingMembers.Count];
                for (int k = 0; k < columnNames.Length; k++)
                {
                    columnNames[k] = Table.BrowsingMembers[k].MemberName;
                }
            }

            EntityMember[] entityMembers = new EntityMember[columnNames.Length];

            for (int i = 0; i < columnNames.Length; i++)
            {
                EntityMember col = this.Table.BrowsingMembers[columnNames[i]];
                if (col == null)
                    throw new InvalidOperationException("ColumnNotInTheUnderlyingTable(columnNames[i], this.Table.TableName)");

                table.Columns.Add(col.MemberName, col.MemberType);

                entityMembers[i] = col;
            }

            List<object[]> addedRows = new List<object[]>();

            foreach (T row in this)
            {
                object[] cells = new object[columnNames.Length];
                for (int k = 0; k < entityMembers.Length; k++)
                {
                    cells[k] = entityMembers[k].GetValue(row);
                }

                if (distinct)
                {
                    // With distinct, a row whose values equal an earlier copied row is skipped,
                    // and the first occurrence is kept.
                    if (RowExist(addedRows, cells))
                        continue;

                    addedRows.Add(cells);
                }

                table.Rows.Add(cells);
            }

            return table;
        }

        #endregion


        /// <summary>
        /// An unforced call only acts when the open state has changed since the last update.
        /// </summary>
        protected void UpdateIndex()
        {
            UpdateIndex(false);
        }

        protected virtual void UpdateIndex(bool force)
        {
            UpdateIndex(force, true);
        }

        internal void UpdateIndex(bool force, bool fireEvent)
        {
            if ((open != shouldOpen) || force)
            {
                open = shouldOpen;
                Index<T> newIndex = null;
                if (open)
                {
                    // A comparison index is created here and referenced by this view. Otherwise
                    // the table returns an index for the Sort string and filter. A closed view
                    // ends up with a null index.
                    if (SortComparison != null)
                    {
                        newIndex = new Index<T>(this.table, SortComparison, (k) => this.sortExpressionBuilder.GetHashCode(k), this.GetFilter(), indexType);
                        newIndex.AddRef();
                    }
                    else
                        newIndex = table.GetIndex(this.Sort, GetFilter(), indexType);
                }

                // The listener moves and a Reset is raised only when the index object changes. If
                // a forced rebuild gets the same index back from the table, no event is raised.
                if (index != newIndex)
                {
                    if (index != null)
                        evListener.UnregisterListChangedEvent();

                    index = newIndex;
                    if (index != null)
                        evListener.RegisterListChangedEvent(index);

                    if (fireEvent)
                        OnListChanged(EntityHelper.ResetEventArgs);
                }
            }
        }
        #endregion

        #region ICancelAddNew Members

        /// <summary>
        /// Both methods ignore the position and act on the one pending row, if any.
        /// </summary>
        void ICancelAddNew.CancelNew(int itemIndex)
        {
            FinishAddNew(false);
        }

        void ICancelAddNew.EndNew(int itemIndex)
        {
            FinishAddNew(true);
        }

        #endregion

        #region Notification Methods

        /// <summary>
        /// Member additions and removals become property descriptor events, and a refresh becomes
        /// PropertyDescriptorChanged. Any other action leaves args null, and OnListChanged is still
        /// called with it.
        /// </summary>
        protected internal virtual void ColumnCollectionChanged(object sender, CollectionChangeEventArgs e)
        {
            ListChangedEventArgs args = null;
            if (e.Action == CollectionChangeAction.Add)
            {
                args = new ListChangedEventArgs(ListChangedType.PropertyDescriptorAdded, new EntityMemberDescriptor((EntityMember)e.Element));
            }

            else if (e.Action == CollectionChangeAction.Refresh)
            {
                args = new ListChangedEventArgs(ListChangedType.PropertyDescriptorChanged, null);
            }

            else if (e.Action == CollectionChangeAction.Remove)
            {
                args = new ListChangedEventArgs(ListChangedType.PropertyDescriptorDeleted, new EntityMemberDescriptor((EntityMember)e.Element));
            }

            OnListChanged(args);
        }

        #endregion

        #region IEntityView Members

        object IEntityView.GetRow(int index)
        {
            return this[index];
        }

        /// <summary>
        /// The row is found by view position and the member by its position among the table's
        /// browsing members. The value is then written through that member.
        /// </summary>
        void IEntityView.SetValue(int row, int col, object value)
        {
            T _row = this[row];
            EntityMember member = this.Table.BrowsingMembers[col];
            member.SetValue(_row, value);
        }

        #endregion
    }
}
