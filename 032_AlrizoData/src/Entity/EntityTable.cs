/*
 * Holds an in-memory table of entities of type T, gives each row an identity, and keeps hashed or
 * sorted indexes in step as rows are inserted, deleted or edited. Rows enter through InsertRow,
 * which assigns a RowID, checks the primary key when constraints are enforced, stores the row and
 * then pushes it into every referenced index. DeleteRow and the edit methods remove rows from the
 * indexes, and the edit methods reinsert them afterwards. Index loops run over a counted shadow
 * list so nested passes share one snapshot, and SuspendIndexEvents/RestoreIndexEvents must be
 * paired around bulk work. String keys compare through the table's culture and case flags, so
 * changing either resets the indexes. With change tracking on, a row gets a state entry on its
 * first property change and loses it once it returns to Unchanged or Detached.
 */
#pragma warning disable CS8600, CS8602, CS8603, CS8604, CS8618, CS8619, CS8625
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data.Common;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using System.Threading;
using LinqToDB;
using LinqToDB.Common;
using LinqToDB.Extensions;
using LinqToDB.Mapping;
using LinqToDB.Reflection;

namespace Alrizo.Data.Entity
{
    [Serializable]
    [PreferredClass]
    [DebuggerDisplay("{TableName,nq}, Count = {Rows.Count}")]
    public class EntityTable<T> : IEntityTable<T>, IEntityTable, IListSource, ISupportInitializeNotification, ISupportInitialize, IEntityChangeTracker
        where T : class
    {
        /// <summary>
        /// Shared empty key description: the constructor assigns it as primaryIndex, so PrimaryKey
        /// reads as an empty array until keys are set, and ParseSortString returns it for a null or
        /// empty sort string.
        /// </summary>
        internal static readonly IndexField[] zeroIndexField = Array.Empty<IndexField>();

        /// <summary>
        /// Flags for case-insensitive comparison; CaseSensitive reports true only when none of
        /// these bits are set in compareFlags.
        /// </summary>
        private const CompareOptions IgnoreCaseFlags = CompareOptions.IgnoreCase | CompareOptions.IgnoreKanaType | CompareOptions.IgnoreWidth;

        /// <summary>
        /// compare options
        /// </summary>
        private CompareOptions compareFlags;

        /// <summary>
        /// compare info for culture
        /// </summary>
        private CompareInfo? compareInfo;

        /// <summary>
        /// culture info
        /// </summary>
        private CultureInfo culture;

        /// <summary>
        /// Is culture user setted
        /// </summary>
        private bool cultureUserSet;

        /// <summary>
        /// Built lazily from Locale by FormatProvider; SetLocaleValue clears it so the next read
        /// picks up the new culture.
        /// </summary>
        private IFormatProvider? formatProvider;

        /// <summary>
        /// Listener list handed out by GetListeners; this class only creates it.
        /// </summary>
        private readonly List<EntityViewListener<T>> objectViewListeners;

        /// <summary>
        /// Created on first read of DefaultView and published with a compare-exchange, so
        /// concurrent readers end up sharing one instance.
        /// </summary>
        private EntityView<T>? defaultView;

        /// <summary>
        /// Backing value for EnforceConstraints; the getter reports false while
        /// suspendEnforceConstraints is set, whatever this field holds.
        /// </summary>
        private bool enforceConstraints;

        /// <summary>
        /// True between BeginLoadData and EndLoadData. Repeated BeginLoadData calls are ignored
        /// while it is set, and InsertRow skips its key check.
        /// </summary>
        private bool inDataLoad;

        /// <summary>
        /// Records whether the current load started on an empty table, which is the case where
        /// index events get suspended.
        /// </summary>
        private bool initialLoad;

        /// <summary>
        /// Built once by GetPropertyDescriptorCollection and cleared by Reset, because the member
        /// list changes with the entity type.
        /// </summary>
        private PropertyDescriptorCollection? propertyDescriptorCollectionCache;

        /// <summary>
        /// Never null once set through TableName, which maps null to an empty string; the
        /// constructor falls back to the entity type's name.
        /// </summary>
        private string tableName;

        /// <summary>
        /// primary key fields.
        /// </summary>
        internal IndexField[] primaryIndex;

        ///<summary>
        /// primary index
        ///</summary>
        internal Index<T>? primaryKey;

        /// <summary>
        /// Suspends constraints while e.g. loadin data
        /// </summary>
        internal bool suspendEnforceConstraints;

        /// <summary>
        /// init may be called multiple times, but should only be called once.
        /// </summary>
        internal bool fInitInProgress;

        /// <summary>
        /// table EntityMemberCollection type
        /// </summary>
        internal EntityMemberCollection? browsingMemberCollection;

        /// <summary>
        /// Suspends the events of all indexes to efficiently reduce processing for multiple clear.
        /// </summary>
        private int suspendIndexEvents;

        /// <summary>
        /// Shadow copy index so we can add & remove column index without modifying
        /// ourselves. This way we can avoid a clone of the entire array in ResetIndexes
        /// and keep the property lock to a minimum while this operation is running.
        /// </summary>
        private int shadowCount;

        /// <summary>
        /// Snapshot of the index list used by the loops in ApplyChangeAction, RecordChanged,
        /// ResetIndexes and RestoreIndexEvents. It is null when no such loop is running; otherwise
        /// it aliases indexes until ShadowIndexCopy replaces it with a private copy.
        /// </summary>
        private List<Index<T>> shadowIndexes;

        /// <summary>
        /// All indexes built over this table, including the primary key index; LiveIndexes prunes
        /// it before returning it.
        /// </summary>
        internal List<Index<T>> indexes;

        /// <summary>
        /// Taken for reading by GetIndex while it scans indexes for a matching description.
        /// </summary>
        internal readonly ReaderWriterLockSlim indexesLock;

        /// <summary>
        /// Next RowID handed out by InsertRow. It starts at 1 and stays above every RowID InsertRow
        /// has kept, because an explicit ID at or above it pushes it past that ID.
        /// </summary>
        internal long nextRowID;

        /// <summary>
        /// Ordered row storage exposed as Rows; Reset replaces it with a new empty collection.
        /// </summary>
        internal EntityCollection<T> recordManager;

        /// <summary>
        /// Stores RowIDs for rows that do not implement IEntityObject. It is null when they do,
        /// because such entities carry RowID and ChangeTracker themselves.
        /// </summary>
        internal NoneEntityMap<T>? noneEntityManager;

        /// <summary>
        /// Specialize Index that's used during load
        /// when the data being loading is already sorted.
        /// Set to null, for normal behavior.
        /// </summary>
        private Index<T>? loadIndex;

        /// <summary>
        /// delayed init table PrimaryKey
        /// </summary>
        private string[]? delayedSetPrimaryKey;

        /// <summary>
        /// Concrete type that NewEntity creates and whose members are scanned; it equals T unless
        /// Reset chose another type.
        /// </summary>
        private Type instanceType;
        /// <summary>
        /// Decides whether row identity and the owning tracker are read from the entity itself
        /// through IEntityObject or kept in noneEntityManager.
        /// </summary>
        internal bool isEntityObject;
        /// <summary>
        /// Change entries keyed by entity. ReportPropertyChanging creates them lazily, and they are
        /// discarded when tracking is turned off.
        /// </summary>
        private Dictionary<object, EntityStateEntry<T>>? stateEntries;
        /// <summary>
        /// Edit nesting depth per row, so only the outermost BeginEdit/EndEdit pair removes the row
        /// from the indexes and reinserts it.
        /// </summary>
        private Dictionary<object, int>? changingEntries;
        /// <summary>
        /// Set from the constructor's edit argument; when false, every tracking entry point returns
        /// early.
        /// </summary>
        private bool trackChanges;

        ///<summary>track editing object</summary>
        internal object? ChangingEntry;

        ///<summary>track editing member value</summary>
        internal object? ChangingOldValue;

        ///<summary>track editing member name</summary>
        internal string? ChangingMember;

        ///<summary>track editing original values</summary>
        internal bool SaveOriginalValues;

        #region EntityTable<T>

        /// <summary>
        /// InsertRow raises this after the row is stored but before ApplyChangeAction adds it to
        /// the indexes.
        /// </summary>
        public event EntityTableChangeEventHandler<T> OnEntityAdd;

        internal void FireEntityAdd(T entity)
        {
            OnEntityAdd?.Invoke(this, new EntityTableChangeEventArgs<T>(entity, EntityTableAction.Add));
        }

        ///<summary>
        /// Grant access to the class EntityTable<T>.
        ///</summary>
        /// <exclude/>
        public EntityCollection<T> Rows => this.recordManager;

        IEntityCollection<T> IEntityTable<T>.Rows => recordManager;

        /// <summary>
        /// Reads false while constraints are suspended. Setting true first runs EnableConstraints,
        /// which throws on duplicate primary keys before the field changes, so a failed switch
        /// leaves enforcement off. Setting false only stores the value.
        /// </summary>
        internal bool EnforceConstraints
        {
            get
            {
                if (this.SuspendEnforceConstraints)
                {
                    return false;
                }
                return enforceConstraints;
            }
            set
            {
                if (enforceConstraints != value)
                {
                    if (value)
                    {
                        EnableConstraints();
                    }
                    this.enforceConstraints = value;
                }
            }
        }

        /// <summary>
        /// Temporary override that makes EnforceConstraints read false without touching its stored
        /// value.
        /// </summary>
        internal bool SuspendEnforceConstraints
        {
            get
            {
                return suspendEnforceConstraints;
            }
            set
            {
                this.suspendEnforceConstraints = value;
            }
        }

        /// <summary>
        /// Grant access to the table name.
        /// </summary>
        /// <exclude/>
        [DefaultValue("")]
        [RefreshProperties(RefreshProperties.All)]
        public string TableName
        {
            get => tableName;
            // Null is stored as an empty string. The name is replaced only when it differs under a
            // case-sensitive comparison in the table's Locale.
            set
            {
                if (value == null)
                {
                    value = "";
                }
                if (string.Compare(tableName, value, false, Locale) != 0)
                {
                    tableName = value;
                }
            }
        }

        /// <summary>
        /// False tells data binding that GetList returns the rows themselves rather than a list of
        /// lists.
        /// </summary>
        bool IListSource.ContainsListCollection
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Grant access to the primary key of this table.
        ///
        /// The primary key identifies the unique rowid of "C" layer
        /// </summary>
        /// <exclude/>
        public string[] PrimaryKey
        {
            // Maps the key fields back to member names, giving an empty array when no key is
            // defined.
            get
            {
                if (null != primaryIndex)
                {
                    return GetMemberNames(primaryIndex);
                }
                return Array.Empty<string>();
            }
            set
            {
                // Between BeginInit and EndInit, a non-null value is only remembered; EndInit
                // applies it once initialisation is done.
                if (fInitInProgress && (null != value))
                {
                    delayedSetPrimaryKey = value;
                    return;
                }
                IndexField[]? newPrimaryIndex = null;
                if (null != value)
                {
                    // Only the leading run of non-empty names counts. ["Id", "", "Code"] gives a
                    // key on Id alone, and a null array, an empty array or one starting with a
                    // blank name clears the key.
                    int count = 0;
                    for (int i = 0; i < value.Length; ++i)
                    {
                        if (string.IsNullOrEmpty(value[i]))
                        {
                            break;
                        }
                        ++count;
                    }
                    if (0 < count)
                    {
                        List<IndexField> list = new List<IndexField>(count);
                        for (int i = 0; i < count; ++i)
                        {
                            // Key fields are always ascending; each name is looked up in the
                            // browsable members of the current entity type.
                            list.Add(new IndexField(browsingMemberCollection[value[i]], false));
                        }
                        newPrimaryIndex = list.ToArray();
                    }
                }
                if (newPrimaryIndex != primaryIndex)
                {
                    // Equals compares members position by position, so the same names in the same
                    // order count as no change and keep the existing index.
                    if (newPrimaryIndex == null || primaryIndex == null || !Equals(newPrimaryIndex, primaryIndex))
                    {
                        // The old hashtable index loses the reference taken below, and any load
                        // index pinned by BeginLoadData is released with it.
                        if (primaryKey != null)
                        {
                            primaryKey.RemoveRef();
                            primaryKey = null;
                            if (loadIndex != null)
                            {
                                loadIndex.RemoveRef();
                                loadIndex = null;
                            }
                        }
                        if (newPrimaryIndex != null)
                        {
                            // GetIndex may return an existing index or a new one that already
                            // carries one reference. The extra AddRef keeps it alive while it
                            // serves as the primary key.
                            primaryKey = GetIndex(newPrimaryIndex, null, IndexType.Hashtable);
                            primaryKey.AddRef();
                        }
                        primaryIndex = newPrimaryIndex;
                    }
                }
            }
        }

        public bool CaseSensitive
        {
            get
            {
                // Case-insensitive is the default, set in the constructor.
                return (compareFlags & IgnoreCaseFlags) == 0;
            }
            set
            {
                // A change resets every referenced index under the new flags and rechecks key
                // uniqueness.
                if (CaseSensitive != value)
                {
                    SetCaseSensitiveValue(value, true, true);
                }
            }
        }

        public CultureInfo Locale
        {
            get
            {
                return culture;
            }
            set
            {
                // A null value keeps the current culture but marks it as not user-chosen, so
                // ShouldSerializeLocale stops reporting it.
                bool cultureUser = true;
                if (value == null)
                {
                    cultureUser = false;
                    value = culture;
                }
                // Nothing is reset when the culture is the same object or compares equal.
                if ((Object?)culture != (Object)value && !culture.Equals(value))
                {
                    bool errorSetting = false;
                    bool exceptionSetting = false;

                    CultureInfo previousCulture = culture;
                    // The culture is first switched without touching the indexes, then again with
                    // an index reset and uniqueness check. If either step throws, the finally
                    // block switches back to the previous culture, resetting the indexes again,
                    // and the original exception propagates.
                    try
                    {
                        SetLocaleValue(value, true, false);
                        errorSetting = false;
                        SetLocaleValue(value, true, true);
                        errorSetting = true;
                    }
                    catch
                    {
                        exceptionSetting = true;
                        throw;
                    }
                    finally
                    {
                        if (!errorSetting)
                        {
                            try
                            {
                                SetLocaleValue(previousCulture, true, true);
                            }
                            catch (Exception e)
                            {
                                // A catchable failure while reverting is traced and dropped so it
                                // does not replace the exception that started the rollback; other
                                // failures propagate.
                                if (!EntityHelper.IsCatchableExceptionType(e))
                                {
                                    throw;
                                }
                                EntityHelper.TraceExceptionWithoutRethrow(e);
                            }

                            if (!exceptionSetting)
                            {
                                throw new InvalidOperationException("CannotChangeCaseLocale");
                            }
                        }
                    }
                    SetLocaleValue(value, true, true);
                }
                this.cultureUserSet = cultureUser;
            }
        }

        /// <summary>
        /// Before returning the list, releases its reference on each index whose RefCount is one or
        /// less, meaning nothing but this list uses it. The backward loop stays valid if RemoveRef
        /// takes the index out of the list. Pruning is skipped while index events are suspended, so
        /// bulk operations keep their indexes.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal List<Index<T>> LiveIndexes
        {
            get
            {
                if (!AreIndexEventsSuspended)
                {
                    for (int i = indexes.Count - 1; 0 <= i; --i)
                    {
                        Index<T> ndx = indexes[i];
                        if (ndx.RefCount <= 1)
                        { // remove indexes are only reference is in indexes array
                            ndx.RemoveRef();
                        }
                    }
                }
                return indexes;
            }
        }

        internal IFormatProvider FormatProvider
        {
            get
            {
                // Neutral cultures are replaced by the invariant culture, and the result is cached
                // until SetLocaleValue clears it.
                if (formatProvider == null)
                {
                    var ci = this.Locale;
                    // Specifying a neutral culture is much more performant.
                    if (ci.IsNeutralCulture)
                    {
                        ci = CultureInfo.InvariantCulture;
                    }
                    formatProvider = ci;
                }
                return formatProvider;
            }
        }

        #region update contraints
        /// <summary>
        /// Backing value for TrackInternal, which only reads and writes it.
        /// </summary>
        private bool trackInternal = true;
        #endregion

        /// <summary>
        /// Get the default view for this table.
        /// </summary>
        [Browsable(false)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public EntityView<T> DefaultView
        {
            get
            {
                // The compare-exchange installs the new view only if no other thread did first. It
                // returns the previous value, which is null exactly when this view won, and in
                // that case the field now holds it.
                EntityView<T>? view = this.defaultView;
                if (view == null)
                {
                    view = new EntityView<T>(this, true);
                    // Configured with an empty sort and no filter before being published.
                    view.SetIndex2("", null, true);
                    view = Interlocked.CompareExchange(ref defaultView, view, null);
                    if (view == null)
                    {
                        view = this.defaultView;
                    }
                }
                return view;
            }
        }

        IEntityView IEntityTable.DefaultView => DefaultView;

        IEntityView<T> IEntityTable<T>.DefaultView => DefaultView;

        /// <summary>
        /// Browse properties for Strong Type
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        internal EntityMemberCollection BrowsingMembers => browsingMemberCollection;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IEnumerable<IEntityMemberInfo> Members
        {
            get
            {
                // Enumerated lazily, so it reflects the member collection that is current when
                // iteration begins.
                foreach (EntityMember m in browsingMemberCollection)
                    yield return m;
            }
        }

        #endregion


        /// <summary>
        /// Cached from Locale; SetLocaleValue clears it so string comparisons follow a culture
        /// change.
        /// </summary>
        private CompareInfo CompareInfo
        {
            get
            {
                if (compareInfo == null)
                {
                    compareInfo = Locale.CompareInfo;
                }
                return compareInfo;
            }
        }

        /// <summary>
        /// If 0, then index events are NOT currently suspended
        /// </summary>
        internal bool AreIndexEventsSuspended => (0 < suspendIndexEvents);

        #region Constructors
        /// <summary>
        /// Order matters: the member collection must exist before SetPrimaryKeys, which looks key
        /// names up in it. Entities implementing IEntityObject carry their own RowID, and others
        /// get a NoneEntityMap. A null or empty name falls back to the type name, and edit turns
        /// change tracking on.
        /// </summary>
        public EntityTable(string tableName, bool edit)
        {
            var type = typeof(T);

            this.tableName = string.IsNullOrEmpty(tableName) ? type.Name : tableName;
            this.trackChanges = edit;
            this.isEntityObject = typeof(IEntityObject).IsAssignableFrom(type);

            this.compareFlags = IgnoreCaseFlags;
            this.primaryIndex = zeroIndexField;

            this.objectViewListeners = new List<EntityViewListener<T>>(2);
            this.indexesLock = new ReaderWriterLockSlim();
            this.nextRowID = 1;
            this.recordManager = new EntityCollection<T>(this);
            this.noneEntityManager = this.isEntityObject ? null : new NoneEntityMap<T>();
            this.culture = CultureInfo.CurrentCulture;
            this.indexes = new List<Index<T>>(2);
            this.instanceType = type;
            this.browsingMemberCollection = new EntityMemberCollection(PopulateBrowsableProperties(type));

            SetPrimaryKeys();
        }

        public EntityTable() : this(null, false) { }

        public EntityTable(string tableName) : this(tableName, false) { }
        #endregion

        /// <summary>
        /// Change the target entity type
        /// </summary>
        public void Reset(Type typeInfo)
        {
            // Allowed only while the table has no rows, so no stored entity keeps a RowID or
            // tracker from the old setup. The record collection, members, primary key and cached
            // descriptors are then rebuilt for typeInfo.
            if (typeInfo == null)
                throw new ArgumentNullException(nameof(typeInfo));
            if (Rows.Count > 0)
                throw new InvalidOperationException("The entity table is already initialzed.");
            if (!Reflections.IsSameOrParentOf(typeof(T), typeInfo))
                throw new InvalidOperationException("The type must be same or parent of " + typeof(T).FullName);
            this.isEntityObject = typeof(IEntityObject).IsAssignableFrom(typeInfo);
            this.recordManager = new EntityCollection<T>(this);
            this.noneEntityManager = this.isEntityObject ? null : new NoneEntityMap<T>();
            this.instanceType = typeInfo;
            this.browsingMemberCollection = new EntityMemberCollection(PopulateBrowsableProperties(typeInfo));
            SetPrimaryKeys();
            this.propertyDescriptorCollectionCache = null;
        }

        #region Functions
        /// <summary>
        /// Collects the members that LinqToDB's TypeAccessor exposes for the type, skipping those
        /// marked [Browsable(false)], inherited declarations included. A null type falls back to T.
        /// </summary>
        private IList<EntityMember> PopulateBrowsableProperties(Type type)
        {
            if (type == null)
                type = typeof(T);
            List<EntityMember> props = new List<EntityMember>();
            var ti = TypeAccessor.GetAccessor(type);
            foreach (var pi in ti.Members)
            {
                var attrBrowsable = pi.MemberInfo.GetAttribute<BrowsableAttribute>(true);
                if (attrBrowsable == null || attrBrowsable.Browsable)
                {
                    var m = new EntityMember(this, pi);
                    props.Add(m);
                }
            }
            return props;
        }

        /// <summary>
        /// Reads primary key columns from the default LinqToDB mapping of T and orders them by
        /// PrimaryKeyOrder; for example, Id with order 1 and Code with order 0 give the key [Code,
        /// Id]. Members without a mapped key column are skipped, and no key is set if none qualify.
        /// </summary>
        private void SetPrimaryKeys()
        {
            var type = typeof(T);
            var ed = MappingSchema.Default.GetEntityDescriptor(type);
            if (ed == null)
                return;
            List<Tuple<string, int>> pkeys = new List<Tuple<string, int>>();
            foreach (EntityMember m in browsingMemberCollection)
            {
                var cd = ed[m.MemberName];
                if (cd != null && cd.IsPrimaryKey)
                    pkeys.Add(Tuple.Create(m.MemberName, cd.PrimaryKeyOrder));
            }
            if (0 < pkeys.Count)
            {
                PrimaryKey = pkeys.OrderBy(x => x.Item2).Select(x => x.Item1).ToArray();
            }
        }

        /// <summary>
        /// Starts a phase in which PrimaryKey assignments are deferred; IsInitialized reports false
        /// until EndInit.
        /// </summary>
        public virtual void BeginInit()
        {
            this.fInitInProgress = true;
        }

        /// <summary>
        /// On an empty table, index events are suspended for the whole load. Otherwise the primary
        /// key index is pinned as loadIndex with an extra reference so pruning cannot drop it.
        /// Constraints are switched off either way, and EndLoadData switches them back on, which
        /// checks for duplicates.
        /// </summary>
        public void BeginLoadData()
        {
            if (!inDataLoad)
            {
                inDataLoad = true;
                loadIndex = null;
                initialLoad = (recordManager.Count == 0);
                if (initialLoad)
                {
                    SuspendIndexEvents();
                }
                else
                {
                    if (primaryKey != null)
                    { // keep the index nodes unallocated until endload
                        loadIndex = primaryKey;
                    }
                    if (loadIndex != null)
                    { // increment loadIndex ref count so it wont be remove from table
                        loadIndex.AddRef();
                    }
                }
                this.EnforceConstraints = false;
            }
        }

        public void Clear()
        {
            Clear(true);
        }

        /// <summary>
        /// Empties the row store, then resets every referenced index so none still refers to
        /// removed rows.
        /// </summary>
        internal void Clear(bool clearAll)
        {
            this.recordManager.Clear();
            ResetIndexes();
        }

        /// <summary>
        /// Identical references are equal, and null sorts before any string. Otherwise trailing
        /// ASCII and ideographic spaces are ignored and the rest is compared with the table's
        /// culture and case flags; with case-insensitive flags, "abc  " against "ABC" compares
        /// lengths 3 and 3 and returns 0. Non-null values must be strings.
        /// </summary>
        public int CompareString(object? obj1, object? obj2)
        {
            if (obj1 == obj2)
            {
                return 0;
            }
            if (obj1 == null)
            {
                return -1;
            }
            if (obj2 == null)
            {
                return 1;
            }
            string s1 = (string)obj1;
            string s2 = (string)obj2;
            int lcmp = s1.Length;
            int rcmp = s2.Length;
            while (0 < lcmp && (s1[lcmp - 1] == ' ' || s1[lcmp - 1] == '\u3000')) // Skip white space at the end
            {
                lcmp--;
            }
            while (0 < rcmp && (s2[rcmp - 1] == ' ' || s2[rcmp - 1] == '\u3000')) // Skip white space at the end
            {
                rcmp--;
            }
            return CompareInfo.Compare(s1, 0, lcmp, s2, 0, rcmp, compareFlags);
        }

        /// <summary>
        /// Returns whether the culture was applied; any call with userSet or resetIndexes set
        /// applies it even when unchanged. Cached comparison data is cleared first, so the index
        /// reset and the uniqueness check run under the new culture.
        /// </summary>
        internal bool SetLocaleValue(CultureInfo culture, bool userSet, bool resetIndexes)
        {
            if (userSet || resetIndexes || (!this.culture.Equals(culture)))
            {
                this.culture = culture;

                // invalidate cached comparison information - will be re-cached if/when needed
                this.compareInfo = null;
                this.formatProvider = null;

                if (resetIndexes)
                {
                    ResetIndexes();
                    CheckConstraint();
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// With userSet false, the flags change only when they differ. Case-sensitive means no
        /// compare options at all, so width and kana type also start to matter.
        /// </summary>
        internal bool SetCaseSensitiveValue(bool isCaseSensitive, bool userSet, bool resetIndexes)
        {
            if (userSet || (CaseSensitive != isCaseSensitive))
            {
                if (isCaseSensitive)
                {
                    compareFlags = CompareOptions.None;
                }
                else
                {
                    compareFlags = IgnoreCaseFlags;
                }

                if (resetIndexes)
                {
                    ResetIndexes();
                    CheckConstraint();
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// The primary key is checked for uniqueness only while constraints are enforced and a key
        /// exists.
        /// </summary>
        private void CheckConstraint()
        {
            if (EnforceConstraints)
            {
                if (primaryKey != null)
                {
                    primaryKey.CheckUnique();
                }
            }
        }

        /// <summary>
        /// Throws when a row with the same key values as item is already in the index; a null index
        /// means there is no key, and the check passes.
        /// </summary>
        private void CheckConstraint(Index<T> index, T item)
        {
            if ((index != null) && (index.IsKeyRecordInIndex(item)))
            {
                throw new InvalidOperationException($"unique key broken : {item.ToString()}");
            }
        }

        /// <summary>
        /// A missing or empty key has nothing to check. On duplicates it throws, leaving
        /// enforcement off.
        /// </summary>
        internal void EnableConstraints()
        {
            var error = false;
            if (primaryIndex != null && primaryIndex.Length != 0)
            {
                if (primaryKey.HasDuplicates)
                {
                    error = true;
                }
            }

            if (error)
            {
                this.EnforceConstraints = false;
                throw new InvalidOperationException("can't enforce constraints. duplicate keys exist.");
            }
        }

        /// <summary>
        /// Clears the flag first so the setter really runs, applies any PrimaryKey deferred since
        /// BeginInit, then raises Initialized.
        /// </summary>
        public virtual void EndInit()
        {
            this.fInitInProgress = false;

            if (delayedSetPrimaryKey != null)
            {
                PrimaryKey = delayedSetPrimaryKey;
                delayedSetPrimaryKey = null;
            }

            OnInitialized();
        }

        /// <summary>
        /// Releases the pinned load index and ends the suspension begun by an initial load. It then
        /// re-enables constraints, which throws if the loaded rows contain duplicate primary keys.
        /// </summary>
        public void EndLoadData()
        {
            if (inDataLoad)
            {
                if (loadIndex != null)
                {
                    loadIndex.RemoveRef();
                }
                loadIndex = null;
                inDataLoad = false;
                RestoreIndexEvents(false);
                this.EnforceConstraints = true; // will trigger index creation
            }
        }

        /// <summary>
        /// return
        /// </summary>
        internal T? FindByIndex(Index<T> ndx, object[] key)
        {
            // A null range means no match. Otherwise the row at the start of the range is
            // returned, so with duplicate keys only that first row is found.
            IndexRange range = ndx.FindRecords(key);
            if (range.IsNull)
            {
                return null;
            }

            return ndx.GetRowByNode(range.Position);
        }

        /// <summary>
        /// Looks the values up through the hashtable primary key index and throws when the table
        /// has no key.
        /// </summary>
        internal T? FindByPrimaryKey(object[] values)
        {
            if (primaryKey == null)
                throw new InvalidOperationException("Missing Key");
            return FindByIndex(primaryKey, values);
        }

        /// <summary>
        /// Reuses a matching binary-tree index over key, or builds a new one, for the lookup.
        /// </summary>
        private T? FindRow(IndexField[] key, object[] values)
        {
            var ndx = GetIndex(key, null, IndexType.BinaryTree);
            IndexRange range = ndx.FindRecords(values);
            if (range.IsNull)
            {
                return null;
            }
            return ndx.GetRowByNode(range.Position);
        }

        /// <summary>
        /// return a cached immutable index to assist in loading data with index column.
        /// </summary>
        internal Index<T> GetIndex(IndexField[] indexDesc)
        {
            return GetIndex(indexDesc, null, IndexType.BinaryTree);
        }

        /// <summary>
        /// search cached index for match index and return otherwise return a new index
        /// </summary>
        internal Index<T> GetIndex(IndexField[] indexDesc, IFilter<T>? rowFilter, IndexType indexType = IndexType.BinaryTree)
        {
            // Only the search runs under the read lock. A new index is built outside it and
            // arrives with one reference already taken.
            indexesLock.EnterReadLock();
            try
            {
                for (var i = 0; i < indexes.Count; ++i)
                {
                    var ndx = indexes[i];
                    if (ndx != null && ndx.Equal(indexDesc, rowFilter, indexType))
                    {
                        return ndx;
                    }
                }
            }
            finally
            {
                indexesLock.ExitReadLock();
            }
            var newIndex2 = new Index<T>(this, indexDesc, rowFilter, indexType);
            newIndex2.AddRef();
            return newIndex2;
        }

        internal Index<T> GetIndex(string sort, IFilter<T>? rowFilter, IndexType indexType = IndexType.BinaryTree)
        {
            // The sort string is parsed against the browsable members, so unknown or malformed
            // names throw before any index is looked up.
            var indexDesc = ParseSortString(sort);
            return GetIndex(indexDesc, rowFilter, indexType);
        }

        internal List<EntityViewListener<T>> GetListeners()
        {
            return objectViewListeners;
        }

        /// <summary>
        /// Reverses ParseSortString, without brackets: Name descending and Age ascending give "Name
        /// DESC, Age".
        /// </summary>
        internal string FormatSortString(IndexField[] indexDesc)
        {
            var sb = new StringBuilder();
            foreach (var field in indexDesc)
            {
                if (0 < sb.Length)
                {
                    sb.Append(", ");
                }
                sb.Append(field.Member.MemberName);
                if (field.IsDescending)
                {
                    sb.Append(" DESC");
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Built once from the browsable members and cached whatever attributes are passed; Reset
        /// clears the cache after the member list changes.
        /// </summary>
        internal PropertyDescriptorCollection GetPropertyDescriptorCollection(Attribute[] attributes)
        {
            if (propertyDescriptorCollectionCache == null)
            {
                int propCount = BrowsingMembers.Count;
                var list = new PropertyDescriptor[propCount];
                for (int i = 0; i < propCount; i++)
                {
                    list[i] = new EntityMemberDescriptor(BrowsingMembers[i]);
                }
                propertyDescriptorCollectionCache = new PropertyDescriptorCollection(list);
            }
            return propertyDescriptorCollectionCache;
        }

        /// <summary>
        /// Culture-aware search using the table's flags; CompareInfo.IndexOf returns -1 when s2
        /// does not occur in s1.
        /// </summary>
        internal int IndexOf(string s1, string s2)
        {
            return this.CompareInfo.IndexOf(s1, s2, this.compareFlags);
        }


        /// <summary>
        /// create Entity instance
        /// </summary>
        public T NewEntity()
        {
            // Creates instanceType, which may differ from T after Reset, through LinqToDB's
            // TypeAccessor.
            return (T)TypeAccessor.GetAccessor(instanceType).CreateInstance();
        }


        /// <summary>
        /// A proposedID of -1 takes the next free ID. A pos of -1 appends the row; any other value
        /// inserts it at that position.
        /// </summary>
        internal void InsertRow(T entity, long proposedID, int pos = -1, bool fireEvent = true)
        { // set entity RowID
            if (entity == null)
                throw new ArgumentNullException(nameof(entity));
            IEntityObject? impleEntity = null;
            if (isEntityObject)
            {
                impleEntity = entity as IEntityObject;
                if (impleEntity.ObjectState != EntityState.Detached && impleEntity.ChangeTracker != null)
                {
                    throw new InvalidOperationException("RowAlreadyInOtherCollection");
                }
                if (impleEntity.RowID != -1)
                {
                    throw new InvalidOperationException("RowAlreadyInTheCollection");
                }
            }
            if (proposedID == -1)
            {
                proposedID = this.nextRowID;
            }

            // Most entity backend databases will keep their own insert ordering, so the RowID of a Entity
            // should be respected and this behaviour preserved.
            bool incremented;
            // An explicit ID at or above the counter moves the counter past it: with nextRowID 5,
            // ID 10 sets it to 11, while ID 3 leaves it at 5.
            if (incremented = (this.nextRowID <= proposedID))
            {
                this.nextRowID = proposedID + 1;
            }

            try
            {
                if (isEntityObject)
                {
                    impleEntity.RowID = proposedID;
                    impleEntity.ChangeTracker = this;
                }
                else if (noneEntityManager != null)
                {
                    this.noneEntityManager.SetRowID(entity, proposedID);
                }

                // The key check is skipped during a data load; EndLoadData checks for duplicates
                // instead.
                if (EnforceConstraints && !inDataLoad)
                {
                    CheckConstraint(primaryKey, entity);
                }
            }
            catch
            {
                // reversing changes...
                if (incremented && (this.nextRowID == proposedID + 1))
                {
                    this.nextRowID = proposedID;
                }
                if (isEntityObject)
                {
                    impleEntity.RowID = -1;
                    impleEntity.ChangeTracker = null;
                }

                throw;
            }

            if (pos == -1)
            {
                this.Rows.ArrayAdd(entity);
            }
            else
            {
                this.Rows.ArrayInsert(entity, pos);
            }

            FireEntityAdd(entity);

            // Adds the row to every index that still has references.
            ApplyChangeAction(entity, 1);
        }

        /// <summary>
        /// Lets any tracked state entry record the deletion first. It then detaches an
        /// IEntityObject by resetting its RowID to -1 so it can be inserted again, removes the row
        /// from storage and finally from every referenced index.
        /// </summary>
        internal void DeleteRow(T entity)
        {
            var entry = GetStateEntry(entity);
            if (entry != null)
            {
                entry.Delete(this);
            }
            if (isEntityObject)
            {
                var impleEntity = entity as IEntityObject;
                impleEntity.RowID = -1;
                impleEntity.ChangeTracker = null;
            }
            recordManager.ArrayRemove(entity);

            ApplyChangeAction(entity, -1);
        }

        /// <summary>
        /// A positive action inserts the entity into each referenced index and a negative one
        /// removes it; indexes with no references are passed over. The shadow list keeps the loop
        /// stable if the index list changes meanwhile.
        /// </summary>
        private void ApplyChangeAction(T entity, int action)
        {
            SetShadowIndexes();
            try
            {
                var indexCount = shadowIndexes.Count;
                for (var i = 0; i < indexCount; i++)
                {
                    var index = shadowIndexes[i];
                    if (0 < index.RefCount)
                    {
                        if (action < 0)
                        {
                            index.RemoveRecordFromIndex(entity);
                        }
                        else
                        {
                            index.InsertRecordToIndex(entity);
                        }
                    }
                }
            }
            finally
            {
                RestoreShadowIndexes();
            }
        }

        /// <summary>
        /// convert a sort string into an array of column + isDescending flag
        /// </summary>
        internal IndexField[] ParseSortString(string sortString)
        {
            // Each comma-separated part may end in ASC or DESC, in any case, and may wrap the name
            // in brackets: "Name DESC, [Age]" gives Name descending and Age ascending. The length
            // checks require at least one character before the suffix. A missing closing bracket
            // or an unknown name throws.
            var indexDesc = zeroIndexField;
            if ((null != sortString) && (0 < sortString.Length))
            {
                string[] split = sortString.Split(',');
                indexDesc = new IndexField[split.Length];
                for (var i = 0; i < split.Length; i++)
                {
                    var name = split[i].Trim();

                    var len = name.Length;
                    var descending = false;
                    if ((5 <= len) && (0 == string.Compare(name, len - 4, " ASC", 0, 4, StringComparison.OrdinalIgnoreCase)))
                    {
                        name = name.Substring(0, len - 4).Trim();
                    }
                    else if ((6 <= len) && (0 == string.Compare(name, len - 5, " DESC", 0, 5, StringComparison.OrdinalIgnoreCase)))
                    {
                        descending = true;
                        name = name.Substring(0, len - 5).Trim();
                    }

                    if (name.StartsWith("[", StringComparison.Ordinal))
                    {
                        if (!name.EndsWith("]", StringComparison.Ordinal))
                        {
                            throw new ArgumentException($"InvalidSortString : {split[i]}");
                        }
                        name = name.Substring(1, name.Length - 2);
                    }
                    var browsingMember = BrowsingMembers[name];
                    if (browsingMember == null)
                    {
                        throw new ArgumentException($"ColumnOutOfRange : {split[i]}");
                    }

                    indexDesc[i] = new IndexField(browsingMember, descending);
                }
            }
            return indexDesc;
        }

        /// <summary>
        /// Lets each referenced index react to the changed record.
        /// </summary>
        internal void RecordChanged(T record)
        {
            SetShadowIndexes();
            try
            {
                var indexCount = shadowIndexes.Count;
                for (var i = 0; i < indexCount; ++i)
                {
                    var index = shadowIndexes[i];
                    if (0 < index.RefCount)
                    {
                        index.RecordChanged(record);
                    }
                }
            }
            finally
            {
                RestoreShadowIndexes();
            }
        }

        /// <summary>
        /// oldNode and newNode are positional: entry i belongs to index i in the shadow list, as
        /// produced by RemoveRecordFromIndexes and InsertRecordToIndexes over the same index list.
        /// </summary>
        internal void RecordChanged(int[] oldNode, int[] newNode)
        {
            SetShadowIndexes();
            try
            {
                var indexCount = shadowIndexes.Count;
                for (var i = 0; i < indexCount; ++i)
                {
                    var index = shadowIndexes[i];
                    if (0 < index.RefCount)
                    {
                        index.RecordChanged(oldNode[i], newNode[i]);
                    }
                }
            }
            finally
            {
                RestoreShadowIndexes();
            }
        }

        /// <summary>
        /// Reading LiveIndexes prunes unreferenced indexes first. The returned array holds, for
        /// each index position, the node that index assigned to the entity.
        /// </summary>
        internal int[] InsertRecordToIndexes(T entity)
        {
            var index = LiveIndexes.Count;
            var nodes = new int[index];
            while (0 <= --index)
            {
                nodes[index] = indexes[index].InsertRecordToIndex(entity);
            }
            return nodes;
        }

        /// <summary>
        /// Mirror of InsertRecordToIndexes, returning for each index the node the row was removed
        /// from.
        /// </summary>
        internal int[] RemoveRecordFromIndexes(T row)
        {
            var index = LiveIndexes.Count;
            var nodes = new int[index];
            while (0 <= --index)
            {
                nodes[index] = indexes[index].RemoveRecordFromIndex(row);
            }
            return nodes;
        }

        /// <summary>
        /// An unchanged value does nothing. Otherwise the row leaves every index before the value
        /// changes and rejoins afterwards, so sorted positions reflect the new value.
        /// </summary>
        internal void SilentlySetValue(T entity, EntityMember em, object? newValue)
        {
            if (!em.CompareValueTo(entity, newValue!, true))
            {
                RemoveRecordFromIndexes(entity);
                em.SetValue(entity, newValue);
                InsertRecordToIndexes(entity);
            }
        }

        /// <summary>
        /// Calls Reset on each referenced index. The callers are Clear and the culture and case
        /// setters, whose changes invalidate existing contents or ordering.
        /// </summary>
        internal void ResetIndexes()
        {
            SetShadowIndexes();
            try
            {
                var indexCount = shadowIndexes.Count;
                for (var i = 0; i < indexCount; i++)
                {
                    var index = shadowIndexes[i];
                    if (0 < index.RefCount)
                    {
                        index.Reset();
                    }
                }
            }
            finally
            {
                RestoreShadowIndexes();
            }
        }

        /// <summary>
        /// Only the call that brings the suspension count to zero does any work, so nested
        /// Suspend/Restore pairs act once. Every index, referenced or not, is then reset or told to
        /// fire its reset event. A catchable failure does not stop the loop, and the first one is
        /// rethrown once all indexes are handled. With no suspension active the call does nothing.
        /// </summary>
        internal void RestoreIndexEvents(bool forceReset)
        {
            if (0 < suspendIndexEvents)
            {
                --suspendIndexEvents;
                if (suspendIndexEvents == 0)
                {
                    Exception? exception = null;
                    SetShadowIndexes();
                    try
                    {
                        var indexCount = shadowIndexes.Count;
                        for (var i = 0; i < indexCount; ++i)
                        {
                            var index = shadowIndexes[i];
                            try
                            {
                                if (forceReset)
                                {
                                    index.Reset();
                                }
                                else
                                {
                                    index.FireResetEvent();
                                }
                            }
                            catch (Exception e)
                            {
                                if (!EntityHelper.IsCatchableExceptionType(e))
                                {
                                    throw;
                                }
                                EntityHelper.TraceExceptionWithoutRethrow(e);
                                if (exception == null)
                                { // throw first exception
                                    exception = e;
                                }
                            }
                        }
                        if (exception != null)
                        {
                            throw exception;
                        }
                    }
                    finally
                    {
                        RestoreShadowIndexes();
                    }
                }
            }
        }

        /// <summary>
        /// Ends one nested use of the shadow list; the last one drops it so the next pass takes a
        /// fresh snapshot. Each call must pair with a SetShadowIndexes.
        /// </summary>
        private void RestoreShadowIndexes()
        {
            --shadowCount;
            if (shadowCount == 0)
            {
                shadowIndexes = null;
            }
        }

        /// <summary>
        /// The outermost pass snapshots LiveIndexes, which also prunes unreferenced indexes; nested
        /// passes reuse the snapshot and only raise the count.
        /// </summary>
        private void SetShadowIndexes()
        {
            if (shadowIndexes == null)
            {
                shadowIndexes = LiveIndexes;
                shadowCount = 1;
            }
            else
            {
                shadowCount++;
            }
        }

        /// <summary>
        /// While the shadow list still aliases indexes, changes to indexes would show up in a
        /// running loop, so a private copy is taken the first time one is needed.
        /// </summary>
        internal void ShadowIndexCopy()
        {
            if (shadowIndexes == indexes)
            { // All existing indexes get mutated, so we need a copy of the array for our own use.
                shadowIndexes = new List<Index<T>>(indexes);
            }
        }

        /// <summary>
        /// Suspends the events of all indexes to efficiently reduce processing for multiple clear.
        /// </summary>
        internal void SuspendIndexEvents()
        {
            // Counted, so each call needs a matching RestoreIndexEvents.
            ++suspendIndexEvents;
        }


        /// <summary>
        /// Data binding sees the default view, not the raw rows.
        /// </summary>
        IList IListSource.GetList()
        {
            return this.DefaultView;
        }

        public override string ToString()
        {
            return TableName;
        }

        /// <summary>
        /// Member names in key order; fields on Code then Id give ["Code", "Id"].
        /// </summary>
        internal static string[] GetMemberNames(IndexField[] indexFields)
        {
            var fields = new List<String>(indexFields.Length);
            for (var i = 0; i < indexFields.Length; ++i)
            {
                fields.Add(indexFields[i].Member.MemberName);
            }
            return fields.ToArray();
        }
        /// <summary>
        /// Compares members in order and ignores sort direction, so a key on Id ascending equals
        /// one on Id descending.
        /// </summary>
        internal static bool Equals(IndexField[] x, IndexField[] y)
        {
            if (x.Length != y.Length)
            {
                return false;
            }
            for (var i = 0; i < x.Length; ++i)
            {
                if (x[i].Member != y[i].Member)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// False between BeginInit and EndInit.
        /// </summary>
        [Browsable(false)]
        public bool IsInitialized => !fInitInProgress;

        private void OnInitialized()
        {
            Initialized?.Invoke(this, EventArgs.Empty);
        }


        public event EventHandler? Initialized;

        /// <summary>
        /// Moves every row of the given table into the current table.
        /// </summary>
        /// <remarks>
        /// The source table must be different than the current instance.
        /// </remarks>
        public void ImportTable(IEntityTable<T> src)
        {
            // ImportRow removes each row from the source, so the source's Rows are copied before
            // they are enumerated.
            if (src == this)
                throw new ArgumentException("source table are same this");
            // Nothing happens for an empty source. Otherwise index events stay suspended across
            // all imports, and every index is force-reset once at the end instead of being updated
            // row by row.
            int count = src.Rows.Count;
            if (count > 0)
            {
                SuspendIndexEvents();
                try
                {
                    foreach (var row in src.Rows.ToArray())
                        ImportRow(row);
                }
                finally
                {
                    RestoreIndexEvents(true);
                }
            }
        }

        /// <summary>
        /// Adds the given row to the current table, removing it from the table that holds it.
        /// </summary>
        /// <exception cref="ArgumentException"/>
        public void ImportRow(T entity)
        {
            // Only IEntityObject rows reveal their owning table. A row tracked by another
            // EntityTable<T> is removed from it first, a row already in this table is rejected,
            // and any other row is simply added.
            if (isEntityObject && (entity as IEntityObject).ChangeTracker is EntityTable<T> tp)
            {
                if (tp == this)
                    throw new ArgumentException("entity already in table");
                tp.Rows.Remove(entity);
            }
            Rows.Add(entity);
        }

        /// <summary>
        /// These ShouldSerialize and Reset methods follow the designer naming convention that
        /// property descriptors pick up. Case sensitivity is written only when it differs from the
        /// case-insensitive default, Locale only when a user chose it, and PrimaryKey only when one
        /// exists.
        /// </summary>
        private bool ShouldSerializeCaseSensitive()
        {
            return CaseSensitive;
        }

        private bool ShouldSerializeLocale()
        {
            return this.cultureUserSet;
        }

        private bool ShouldSerializePrimaryKey()
        {
            return this.primaryKey != null;
        }

        private void ResetPrimaryKey()
        {
            this.PrimaryKey = null;
        }

        /// <summary>
        /// Restores the case-insensitive default and resets the indexes.
        /// </summary>
        private void ResetCaseSensitive()
        {
            SetCaseSensitiveValue(false, true, true);
        }

        /// <summary>
        /// Position-based access through the non-generic interface.
        /// </summary>
        object IEntityTable.GetRow(int index)
        {
            return recordManager[index];
        }

        /// <summary>
        /// col is a position in the browsable member list, not a member name.
        /// </summary>
        void IEntityTable.SetValue(int row, int col, object? value)
        {
            var entity = Rows[row];
            BrowsingMembers[col].SetValue(entity, value);
        }

        #endregion

        #region update constraints

        /// <summary>
        /// ditable internal. default is true.
        /// </summary>
        public bool TrackInternal
        {
            get => trackInternal;
            set => trackInternal = value;
        }

        /// <summary>
        /// Turning tracking off discards all recorded state entries, so turning it back on starts
        /// with every row Unchanged.
        /// </summary>
        public bool TrackChanges
        {
            get => trackChanges;
            set
            {
                if (trackChanges != value)
                {
                    if (trackChanges)
                    {
                        stateEntries = null;
                    }
                    trackChanges = value;
                }
            }
        }

        /// <summary>
        /// Updates an entry only if ReportPropertyChanging already created one for the target.
        /// </summary>
        void IEntityChangeTracker.ReportPropertyChanged(object target, string memberName)
        {
            if (!trackChanges)
                return;
            var entry = GetStateEntry(target);
            if (entry != null)
                entry.EntityValueChanged(this, memberName);
        }

        /// <summary>
        /// The first change to an untracked row creates its entry, so unchanged rows need no
        /// storage; the dictionary itself is also created on demand.
        /// </summary>
        void IEntityChangeTracker.ReportPropertyChanging(object target, string memberName)
        {
            if (!trackChanges)
                return;
            if (stateEntries == null)
                stateEntries = new Dictionary<object, EntityStateEntry<T>>();
            T entity = (T)target;
            if (!stateEntries.TryGetValue(target, out var entry))
            {
                entry = new EntityStateEntry<T>(entity, false);
                stateEntries[target] = entry;
            }
            entry.EntityValueChanging(this, memberName);
        }

        /// <summary>
        /// Rows without an entry, and every row while tracking is off, read as Unchanged.
        /// </summary>
        EntityState IEntityChangeTracker.GetObjectState(object target)
        {
            if (!trackChanges)
                return EntityState.Unchanged;
            var entry = GetStateEntry(target);
            if (entry == null)
                return EntityState.Unchanged;
            return entry.State;
        }

        internal EntityStateEntry<T>? GetStateEntry(object target)
        {
            if (!trackChanges)
                return null;
            if (stateEntries == null)
                return null;
            stateEntries.TryGetValue(target, out var entry);
            return entry;
        }

        /// <summary>
        /// A return to Detached or Unchanged drops the entry from the dictionary and resets it;
        /// other transitions leave it in place.
        /// </summary>
        internal void ChangeState(EntityStateEntry<T> entry, EntityState oldState, EntityState newState)
        {
            if (newState == EntityState.Detached || newState == EntityState.Unchanged)
            {
                if (stateEntries != null)
                    stateEntries.Remove(entry.Entity);
                entry.Reset();
            }
        }

        void IEntityChangeTracker.BeginEdit(object target)
        {
            BeginEdit((T)target);
        }

        void IEntityChangeTracker.EndEdit(object target)
        {
            EndEdit((T)target);
        }

        void IEntityChangeTracker.CancelEdit(object target)
        {
            CancelEdit((T)target);
        }

        /// <summary>
        /// An IEntityObject row that belongs to another tracker is ignored. Edits nest: the first
        /// call takes the row out of the indexes and raises OnBeginEdit, and later calls only raise
        /// the depth, so two calls leave a count of 2.
        /// </summary>
        public void BeginEdit(T row)
        {
            if (isEntityObject && (row as IEntityObject).ChangeTracker != this)
                return;
            if (this.changingEntries == null)
                this.changingEntries = new Dictionary<object, int>();
            this.changingEntries.TryGetValue(row, out var c);
            this.changingEntries[row] = ++c;
            if (c > 1)
                return;
            RemoveRecordFromIndexes(row);
            RaiseOnBeginEdit(row);
        }

        //
        // Summary:
        //     Decrements the edit nesting count of a row.
        //
        // Returns:
        //     true when the outermost edit of the row ends.
        private bool IsReallyEndEdit(T row)
        {
            if (this.changingEntries == null)
                this.changingEntries = new Dictionary<object, int>();
            this.changingEntries.TryGetValue(row, out var c);
            c--;
            // A row with no edit in progress gives -1 and is left alone. With depth 2, the first
            // end stores 1 and returns false, and the second removes the entry and returns true.
            if (c < 0)
            {
                return false;
            }
            if (c > 0)
            {
                this.changingEntries[row] = c;
                return false;
            }
            this.changingEntries.Remove(row);
            return true;
        }

        /// <summary>
        /// The row rejoins the indexes only when the outermost edit ends, so keys changed during
        /// the edit are indexed under their new values.
        /// </summary>
        public void EndEdit(T row)
        {
            if (isEntityObject && (row as IEntityObject).ChangeTracker != this)
                return;
            if (IsReallyEndEdit(row))
            {
                InsertRecordToIndexes(row);
                RaiseOnEndEdit(row);
            }
        }

        /// <summary>
        /// Ends an edit level the same way EndEdit does; reinsertion uses whatever values the row
        /// holds at that point.
        /// </summary>
        public void CancelEdit(T row)
        {
            if (isEntityObject && (row as IEntityObject).ChangeTracker != this)
                return;
            if (IsReallyEndEdit(row))
            {
                InsertRecordToIndexes(row);
                RaiseOnEndEdit(row);
            }
        }

        /// <summary>
        /// Occurs when the table begin to edit a row.(CALL: EntityObject SetMemberValue only)
        /// </summary>
        public event EntityEventHandler? OnBeginEdit;

        /// <summary>
        /// Occurs when the table end to edit a row.(CALL: EntityObject SetMemberValue only)
        /// </summary>
        public event EntityEventHandler? OnEndEdit;


        private void RaiseOnBeginEdit(T entity) => OnBeginEdit?.Invoke(this, new EntityEventArgs(entity));
        private void RaiseOnEndEdit(T entity) => OnEndEdit?.Invoke(this, new EntityEventArgs(entity));

        /// <summary>
        /// Forgets all change entries and edit depths without touching rows or indexes.
        /// </summary>
        internal void ResetChanges()
        {
            stateEntries?.Clear();
            changingEntries?.Clear();
        }

        /// <summary>
        /// A row without a state entry has nothing to accept.
        /// </summary>
        internal void AcceptChanges(T row)
        {
            EntityStateEntry<T>? entry = GetStateEntry(row);
            if (entry != null)
            {
                entry.AcceptChanges(this);
            }
        }

        internal void RejectChanges(T row)
        {
            EntityStateEntry<T>? entry = GetStateEntry(row);
            if (entry != null)
            {
                entry.RejectChanges(this);
            }
        }

        /// <summary>
        /// Entries that are not Unchanged are first copied to a list. Accepting may remove entries
        /// from stateEntries, as ChangeState does, which would break enumeration of the dictionary.
        /// Index events stay suspended for the batch and are restored even if one row fails.
        /// </summary>
        public void AcceptChanges()
        {
            if (stateEntries == null || stateEntries.Count == 0)
                return;

            List<EntityStateEntry<T>> entries = new List<EntityStateEntry<T>>(stateEntries.Count);

            foreach (var entry in stateEntries.Values)
                if (entry.State != EntityState.Unchanged)
                    entries.Add(entry);

            SuspendIndexEvents();
            try
            {
                foreach (EntityStateEntry<T> entry in entries)
                    AcceptChanges((T)entry.Entity);
                return;
            }
            finally
            {
                RestoreIndexEvents(false);
            }
        }

        /// <summary>
        /// Uses the same snapshot approach as AcceptChanges, but rejects rows with index events
        /// left active.
        /// </summary>
        public void RejectChanges()
        {
            if (stateEntries == null || stateEntries.Count == 0)
                return;

            List<EntityStateEntry<T>> entries = new List<EntityStateEntry<T>>(stateEntries.Count);

            foreach (var entry in stateEntries.Values)
                if (entry.State != EntityState.Unchanged)
                    entries.Add(entry);
            foreach (EntityStateEntry<T> entry in entries)
                RejectChanges((T)entry.Entity);
        }
        #endregion update constraints
    }
}
#pragma warning restore CS8600, CS8602, CS8603, CS8604, CS8618, CS8619, CS8625
