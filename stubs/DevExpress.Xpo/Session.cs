// Stand-in for XPO's Session, UnitOfWork and NestedUnitOfWork (DevExpress.Xpo). A session keeps one instance per
// stored object (identity map), reads and writes the rows of its data layer's store (in memory, or a SQL Server
// database: see DataLayer.cs), gives keys on save, keeps association collections in step, honours deletes
// (aggregated children go too, other children are unlinked) and optimistic locking, saves the loaded aggregated
// children with their owner; raw SQL goes to the store.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.Data.Filtering.Helpers;
using DevExpress.Xpo.DB;
using DevExpress.Xpo.DB.Exceptions;
using DevExpress.Xpo.Helpers;
using DevExpress.Xpo.Metadata;

namespace DevExpress.Xpo
{
    public enum OptimisticLockingReadBehavior { Default, Ignore, ReloadObject, ThrowException, Mixed, MergeCollisionIgnore, MergeCollisionThrowException, MergeCollisionReload }

    public enum PersistentCriteriaEvaluationBehavior { BeforeTransaction, InTransaction }

    public enum IdentityMapBehavior { Default, Weak, Strong }

    public class Session : Component, ISessionProvider
    {
        /// <summary>As in XPO: the session of XpoDefault.</summary>
        public static Session DefaultSession => XpoDefault.Session;

        /// <summary>When true, a reference to an object that is not in the store loads as null instead of failing.</summary>
        public static bool GlobalSuppressExceptionOnReferredObjectAbsentInDataStore { get; set; }

        IDataLayer dataLayer;
        readonly Dictionary<string, Dictionary<object, PersistentBase>> identity = new Dictionary<string, Dictionary<object, PersistentBase>>();
        readonly Dictionary<PersistentBase, long> loadedVersions = new Dictionary<PersistentBase, long>();
        // the stored values each object was loaded with or last written as: what "changed" is measured against
        readonly Dictionary<PersistentBase, Dictionary<string, object>> loadedValues = new Dictionary<PersistentBase, Dictionary<string, object>>();
        readonly List<PersistentBase> newObjects = new List<PersistentBase>();
        readonly List<PersistentBase> toSave = new List<PersistentBase>();
        readonly List<PersistentBase> toDelete = new List<PersistentBase>();
        readonly Dictionary<PersistentBase, Dictionary<string, XPBaseCollection>> associationCollections = new Dictionary<PersistentBase, Dictionary<string, XPBaseCollection>>();
        int loadingDepth;
        bool explicitTransaction;

        public Session() { }
        public Session(IContainer container) { container?.Add(this); }
        public Session(IDataLayer layer, params IDisposable[] disposeOnDisconnect) { dataLayer = layer; }

        public IDataLayer DataLayer
        {
            get { return dataLayer ?? (dataLayer = XpoDefault.DataLayer); }
            set { dataLayer = value; }
        }

        public XPDictionary Dictionary => DataLayer.Dictionary;
        public string ConnectionString { get; set; }
        public bool IsConnected => true;
        public AutoCreateOption AutoCreateOption => DataLayer.AutoCreateOption;
        public OptimisticLockingReadBehavior OptimisticLockingReadBehavior { get; set; }
        public LockingOption LockingOption { get; set; } = LockingOption.Optimistic;
        public IdentityMapBehavior IdentityMapBehavior { get; set; }
        public bool TrackPropertiesModifications { get; set; }
        public bool CaseSensitive { get; set; }
        public bool IsObjectsLoading => loadingDepth > 0;
        public bool IsObjectsSaving { get; private set; }
        public virtual bool InTransaction => explicitTransaction;
        Session ISessionProvider.Session => this;

        internal InMemoryDataStore Store => (InMemoryDataStore)DataLayer.ConnectionProvider;
        internal EvaluatorContextDescriptor EvaluatorDescriptor { get; } = new XpoEvaluatorDescriptor();

        public void Connect() { }
        public void Disconnect() { }

        public XPClassInfo GetClassInfo(Type classType) { return Dictionary.GetClassInfo(classType); }
        public XPClassInfo GetClassInfo(object theObject) { return Dictionary.GetClassInfo(theObject); }
        public XPClassInfo GetClassInfo<T>() { return Dictionary.GetClassInfo(typeof(T)); }

        // ----- object life -----

        internal void RegisterNewObject(PersistentBase obj)
        {
            lock (newObjects) newObjects.Add(obj);
        }

        internal virtual void MarkChanged(PersistentBase obj) { }

        public bool IsNewObject(object theObject)
        {
            var pb = (PersistentBase)theObject;
            lock (loadedVersions) return !loadedVersions.ContainsKey(pb);
        }

        public bool IsObjectToSave(object theObject) { lock (toSave) return toSave.Contains((PersistentBase)theObject) || newObjects.Contains((PersistentBase)theObject); }
        public bool IsObjectToDelete(object theObject) { lock (toDelete) return toDelete.Contains((PersistentBase)theObject); }
        public bool IsObjectMarkedDeleted(object theObject) { return ((PersistentBase)theObject).IsDeleted; }

        public ICollection GetObjectsToSave() { lock (toSave) return toSave.Union(newObjects).Where(o => !o.IsDeleted).ToList(); }
        public ICollection GetObjectsToDelete() { lock (toDelete) return toDelete.ToList(); }

        public object GetKeyValue(object theObject)
        {
            if (theObject == null) return null;
            var key = GetClassInfo(theObject).KeyProperty;
            return key?.GetValue(theObject);
        }

        // ----- reading -----

        public object GetObjectByKey(XPClassInfo classInfo, object id)
        {
            if (id == null) return null;
            var root = classInfo.RootClass;
            id = NormalizeKey(root, id);
            var cached = FindLoaded(root, id);
            if (cached != null) return cached.IsDeleted || !cached.ClassInfo.IsAssignableTo(classInfo) ? null : cached;
            var row = Store.FindRow(root, id);
            if (row == null) return null;
            var obj = Materialize(root, id, row);
            return obj.ClassInfo.IsAssignableTo(classInfo) ? obj : null;
        }

        public object GetObjectByKey(XPClassInfo classInfo, object id, bool alwaysGetFromDb)
        {
            var obj = GetObjectByKey(classInfo, id);
            if (alwaysGetFromDb && obj != null) Reload(obj);
            return obj;
        }

        public object GetObjectByKey(Type classType, object id) { return GetObjectByKey(GetClassInfo(classType), id); }
        public object GetObjectByKey(Type classType, object id, bool alwaysGetFromDb) { return GetObjectByKey(GetClassInfo(classType), id, alwaysGetFromDb); }
        public T GetObjectByKey<T>(object id) { return (T)GetObjectByKey(typeof(T), id); }
        public T GetObjectByKey<T>(object id, bool alwaysGetFromDb) { return (T)GetObjectByKey(typeof(T), id, alwaysGetFromDb); }

        /// <summary>The object only if this session has already loaded it.</summary>
        public object GetLoadedObjectByKey(XPClassInfo classInfo, object id)
        {
            if (id == null) return null;
            var root = classInfo.RootClass;
            var obj = FindLoaded(root, NormalizeKey(root, id));
            return obj != null && obj.ClassInfo.IsAssignableTo(classInfo) ? obj : null;
        }

        public object GetLoadedObjectByKey(Type classType, object id) { return GetLoadedObjectByKey(GetClassInfo(classType), id); }
        public T GetLoadedObjectByKey<T>(object id) { return (T)GetLoadedObjectByKey(typeof(T), id); }

        public object FindObject(XPClassInfo classInfo, CriteriaOperator criteria) { return FindObject(PersistentCriteriaEvaluationBehavior.BeforeTransaction, classInfo, criteria, false); }
        public object FindObject(XPClassInfo classInfo, CriteriaOperator criteria, bool selectDeleted) { return FindObject(PersistentCriteriaEvaluationBehavior.BeforeTransaction, classInfo, criteria, selectDeleted); }
        public object FindObject(PersistentCriteriaEvaluationBehavior behavior, XPClassInfo classInfo, CriteriaOperator criteria, bool selectDeleted)
        {
            return GetObjects(classInfo, criteria, null, 0, 1, selectDeleted, false, behavior == PersistentCriteriaEvaluationBehavior.InTransaction).Cast<object>().FirstOrDefault();
        }
        public object FindObject(Type classType, CriteriaOperator criteria) { return FindObject(GetClassInfo(classType), criteria); }
        public object FindObject(Type classType, CriteriaOperator criteria, bool selectDeleted) { return FindObject(GetClassInfo(classType), criteria, selectDeleted); }
        public object FindObject(PersistentCriteriaEvaluationBehavior behavior, Type classType, CriteriaOperator criteria) { return FindObject(behavior, GetClassInfo(classType), criteria, false); }
        public T FindObject<T>(CriteriaOperator criteria) { return (T)FindObject(typeof(T), criteria); }
        public T FindObject<T>(CriteriaOperator criteria, bool selectDeleted) { return (T)FindObject(typeof(T), criteria, selectDeleted); }
        public T FindObject<T>(PersistentCriteriaEvaluationBehavior behavior, CriteriaOperator criteria) { return (T)FindObject(behavior, typeof(T), criteria); }
        public T FindObject<T>(PersistentCriteriaEvaluationBehavior behavior, CriteriaOperator criteria, bool selectDeleted) { return (T)FindObject(behavior, GetClassInfo(typeof(T)), criteria, selectDeleted); }

        public ICollection GetObjects(XPClassInfo classInfo, CriteriaOperator criteria, SortingCollection sorting, int topSelectedRecords, bool selectDeleted, bool force)
        {
            return GetObjects(classInfo, criteria, sorting, 0, topSelectedRecords, selectDeleted, force);
        }

        public ICollection GetObjects(XPClassInfo classInfo, CriteriaOperator criteria, SortingCollection sorting, int skipSelectedRecords, int topSelectedRecords, bool selectDeleted, bool force)
        {
            return GetObjects(classInfo, criteria, sorting, skipSelectedRecords, topSelectedRecords, selectDeleted, force, false);
        }

        public ICollection GetObjects(Type classType, CriteriaOperator criteria, SortingCollection sorting, int topSelectedRecords, bool selectDeleted, bool force)
        {
            return GetObjects(GetClassInfo(classType), criteria, sorting, 0, topSelectedRecords, selectDeleted, force);
        }

        public ICollection<T> GetObjects<T>(CriteriaOperator criteria = null)
        {
            return GetObjects(GetClassInfo(typeof(T)), criteria, null, 0, 0, false, false).Cast<T>().ToList();
        }

        internal ICollection GetObjects(XPClassInfo classInfo, CriteriaOperator criteria, SortingCollection sorting, int skip, int top, bool selectDeleted, bool force, bool includeNew)
        {
            var all = AllObjects(classInfo, includeNew);
            IEnumerable<object> result = all;
            if (!ReferenceEquals(criteria, null))
            {
                var evaluator = new ExpressionEvaluator(EvaluatorDescriptor, criteria, CaseSensitive);
                result = result.Where(evaluator.Fit).ToList();
            }
            result = ApplySorting(result, sorting);
            if (skip > 0) result = result.Skip(skip);
            if (top > 0) result = result.Take(top);
            return result.ToList();
        }

        internal IEnumerable<object> ApplySorting(IEnumerable<object> items, IEnumerable<SortProperty> sorting)
        {
            if (sorting == null) return items;
            IOrderedEnumerable<object> ordered = null;
            foreach (var sp in sorting)
            {
                if (sp == null || ReferenceEquals(sp.Property, null)) continue;
                var evaluator = new ExpressionEvaluator(EvaluatorDescriptor, sp.Property, CaseSensitive);
                Func<object, object> key = o => evaluator.Evaluate(o);
                var cmp = Comparer<object>.Create((a, b) => a == null ? (b == null ? 0 : -1) : b == null ? 1 : ExpressionEvaluator.CompareValues(EvaluatorDescriptor.ToComparableValue(a), EvaluatorDescriptor.ToComparableValue(b)));
                if (ordered == null) ordered = sp.Direction == SortingDirection.Descending ? items.OrderByDescending(key, cmp) : items.OrderBy(key, cmp);
                else ordered = sp.Direction == SortingDirection.Descending ? ordered.ThenByDescending(key, cmp) : ordered.ThenBy(key, cmp);
            }
            return ordered ?? items;
        }

        /// <summary>Every stored object of the class (and its subclasses) as this session sees it.</summary>
        internal virtual List<object> AllObjects(XPClassInfo classInfo, bool includeNew)
        {
            var root = classInfo.RootClass;
            var rows = Store.AllRows(root);
            var result = new List<object>();
            foreach (var r in rows)
            {
                var obj = FindLoaded(root, r.Key);
                if (obj == null) obj = Materialize(root, r.Key, r.Value);
                else RefreshIfStale(obj, root, r.Key, r.Value);
                if (!obj.IsDeleted && obj.ClassInfo.IsAssignableTo(classInfo)) result.Add(obj);
            }
            if (includeNew)
                lock (newObjects)
                    result.AddRange(newObjects.Where(o => !o.IsDeleted && o.ClassInfo.IsAssignableTo(classInfo) && IsNewObject(o) && !result.Contains(o)));
            return result;
        }

        internal IEnumerable<PersistentBase> NewObjectsOf(XPClassInfo classInfo)
        {
            lock (newObjects) return newObjects.Where(o => !o.IsDeleted && IsNewObject(o) && o.ClassInfo.IsAssignableTo(classInfo)).ToList();
        }

        /// <summary>
        /// A query brings a loaded, unchanged object up to date with a row another session wrote since
        /// (OptimisticLockingReadBehavior Ignore keeps the old values).
        /// </summary>
        void RefreshIfStale(PersistentBase obj, XPClassInfo root, object key, InMemoryDataStore.Row row)
        {
            if (OptimisticLockingReadBehavior == OptimisticLockingReadBehavior.Ignore || obj.modified || obj.IsSaving || obj.IsLoading) return;
            long version;
            lock (loadedVersions) if (!loadedVersions.TryGetValue(obj, out version) || version == row.Version) return;
            lock (toSave) if (toSave.Contains(obj)) return;
            if (IsChanged(obj)) return;
            Apply(obj, RowValues(root, key, row), row.Version);
        }

        PersistentBase FindLoaded(XPClassInfo root, object key)
        {
            lock (identity)
                return identity.TryGetValue(root.FullName, out var map) && map.TryGetValue(key, out var obj) ? obj : null;
        }

        void Remember(XPClassInfo root, object key, PersistentBase obj)
        {
            lock (identity)
            {
                if (!identity.TryGetValue(root.FullName, out var map)) identity[root.FullName] = map = new Dictionary<object, PersistentBase>();
                map[key] = obj;
            }
        }

        void Forget(PersistentBase obj)
        {
            lock (identity)
                foreach (var map in identity.Values)
                    foreach (var k in map.Where(p => p.Value == obj).Select(p => p.Key).ToList()) map.Remove(k);
        }

        static object NormalizeKey(XPClassInfo root, object id)
        {
            if (id is PersistentBase pb) id = pb.Session.GetKeyValue(pb);
            var keyType = root.KeyProperty?.MemberType;
            if (keyType != null && id != null && id.GetType() != keyType && id is IConvertible && typeof(IConvertible).IsAssignableFrom(keyType))
            {
                try { return Convert.ChangeType(id, Nullable.GetUnderlyingType(keyType) ?? keyType); }
                catch (FormatException) { }
                catch (InvalidCastException) { }
            }
            return id;
        }

        XPClassInfo ResolveClass(InMemoryDataStore.Row row)
        {
            if (row.ClassType != null && !typeof(Metadata.Helpers.XPDataTableObject).IsAssignableFrom(row.ClassType))
                return Dictionary.GetClassInfo(row.ClassType);
            return Dictionary.QueryClassInfo(null, row.ClassName) ?? Dictionary.GetClassInfo(row.ClassType);
        }

        PersistentBase Materialize(XPClassInfo root, object key, InMemoryDataStore.Row row)
        {
            var ci = ResolveClass(row);
            PersistentBase obj;
            loadingDepth++;
            try { obj = (PersistentBase)ci.CreateNewObject(this); }
            finally { loadingDepth--; }
            obj.ClassInfoCore = ci;
            Remember(root, key, obj);
            Apply(obj, RowValues(root, key, row), row.Version);
            return obj;
        }

        /// <summary>The values an object is loaded with (a nested unit of work reads them from its parent).</summary>
        internal virtual Dictionary<string, object> RowValues(XPClassInfo root, object key, InMemoryDataStore.Row row)
        {
            return row.Values;
        }

        void Apply(PersistentBase obj, Dictionary<string, object> values, long version)
        {
            obj.IsLoading = true;
            loadingDepth++;
            try
            {
                ((IXPObject)obj).OnLoading();
                foreach (var m in obj.ClassInfo.PersistentProperties)
                {
                    if (!values.TryGetValue(m.Name, out var v)) continue;
                    var refType = m.ReferenceType;
                    if (refType != null && v != null)
                    {
                        var target = GetObjectByKey(refType, v);
                        if (target == null && !GlobalSuppressExceptionOnReferredObjectAbsentInDataStore)
                            throw new Exceptions.CannotLoadObjectsException("The object referenced by " + obj.ClassInfo.FullName + "." + m.Name + " (key " + v + ") is not in the store.");
                        v = target;
                    }
                    var conv = m.Converter;
                    if (conv != null) v = conv.ConvertFromStorageType(v);
                    m.SetValue(obj, v);
                }
                lock (loadedVersions) { loadedVersions[obj] = version; loadedValues[obj] = Capture(obj); }
                lock (newObjects) newObjects.Remove(obj);
                obj.modified = false;
            }
            finally
            {
                loadingDepth--;
                obj.IsLoading = false;
            }
            ((IXPObject)obj).OnLoaded();
        }

        /// <summary>The member values of an object as they are written to the store.</summary>
        internal Dictionary<string, object> Capture(PersistentBase obj)
        {
            var values = new Dictionary<string, object>();
            foreach (var m in obj.ClassInfo.PersistentProperties)
            {
                var v = m.GetValue(obj);
                if (m.ReferenceType != null && v is PersistentBase r) v = r.Session.GetKeyValue(r);
                var conv = m.Converter;
                if (conv != null) v = conv.ConvertToStorageType(v);
                if (v is ICloneable c && !(v is string)) v = c.Clone();
                values[m.Name] = v;
            }
            return values;
        }

        public void Reload(object theObject) { Reload(theObject, false); }

        public void Reload(object theObject, bool forceAggregatesReload)
        {
            var obj = (PersistentBase)theObject;
            if (obj == null || IsNewObject(obj)) return;
            var root = obj.ClassInfo.RootClass;
            var key = GetKeyValue(obj);
            var row = Store.FindRow(root, key);
            if (row == null) return;
            Apply(obj, RowValues(root, key, row), row.Version);
            DropCollections(obj);
        }

        public void DropIdentityMap()
        {
            lock (identity) identity.Clear();
            lock (associationCollections) associationCollections.Clear();
        }

        public void DropCache() { DropIdentityMap(); }

        // ----- association collections -----

        internal XPBaseCollection GetAssociationCollection(PersistentBase owner, string propertyName, Func<XPBaseCollection> create)
        {
            lock (associationCollections)
            {
                if (!associationCollections.TryGetValue(owner, out var map)) associationCollections[owner] = map = new Dictionary<string, XPBaseCollection>();
                if (!map.TryGetValue(propertyName, out var coll)) map[propertyName] = coll = create();
                return coll;
            }
        }

        void DropCollections(PersistentBase owner)
        {
            lock (associationCollections)
                if (associationCollections.TryGetValue(owner, out var map))
                    foreach (var c in map.Values) c.Reload();
        }

        /// <summary>Items of an association list: the objects whose reference member points at the owner.</summary>
        internal List<object> AssociatedObjects(PersistentBase owner, XPMemberInfo listMember)
        {
            var element = listMember.CollectionElementType;
            var back = listMember.GetAssociatedMember();
            if (back.IsCollection)
                throw new NotSupportedException("Many-to-many association '" + listMember.AssociationName + "' is not supported by this replacement");
            return AllObjects(element, true).Where(o => ReferenceEquals(back.GetValue(o), owner)).ToList();
        }

        // ----- writing -----

        public virtual void Save(object theObject)
        {
            var obj = (PersistentBase)theObject;
            if (obj == null || obj.IsDeleted) return;
            if (InTransaction) { lock (toSave) if (!toSave.Contains(obj)) toSave.Add(obj); return; }
            Flush(new[] { obj });
        }

        public void Save(ICollection objects) { foreach (var o in objects.Cast<object>().ToList()) Save(o); }

        public virtual void Delete(object theObject)
        {
            var obj = (PersistentBase)theObject;
            if (obj == null || obj.IsDeleted) return;
            if (InTransaction)
            {
                lock (toDelete) if (!toDelete.Contains(obj)) toDelete.Add(obj);
                obj.isDeleted = true;
                return;
            }
            DeleteNow(obj);
        }

        public void Delete(ICollection objects) { foreach (var o in objects.Cast<object>().ToList()) Delete(o); }

        /// <summary>Writes the objects and what they refer to that is not stored yet (referenced objects first).</summary>
        internal void Flush(IEnumerable<PersistentBase> objects)
        {
            var order = new List<PersistentBase>();
            var seen = new HashSet<PersistentBase>();
            foreach (var o in objects) Collect(o, order, seen);
            if (order.Count == 0) return;
            IsObjectsSaving = true;
            try
            {
                foreach (var o in order) { o.IsSaving = true; ((IXPObject)o).OnSaving(); }
                foreach (var o in order) Write(o);
                foreach (var o in order) { o.IsSaving = false; ((IXPObject)o).OnSaved(); }
            }
            finally
            {
                foreach (var o in order) o.IsSaving = false;
                IsObjectsSaving = false;
            }
        }

        void Collect(PersistentBase obj, List<PersistentBase> order, HashSet<PersistentBase> seen)
        {
            if (obj == null || obj.IsDeleted || !seen.Add(obj)) return;
            if (obj.Session != this) throw new Exceptions.SessionMixingException(this, obj);
            foreach (var m in obj.ClassInfo.PersistentProperties)
                if (m.ReferenceType != null && m.GetValue(obj) is PersistentBase r && r.Session == this && IsNewObject(r))
                    Collect(r, order, seen);
            order.Add(obj);
            Dictionary<string, XPBaseCollection> lists;
            lock (associationCollections) associationCollections.TryGetValue(obj, out lists);
            // as in XPO, the objects of an aggregated list that the owner has loaded are saved with it; of other lists, the new ones
            if (lists != null)
                foreach (var pair in lists.ToList())
                {
                    bool aggregated = obj.ClassInfo.FindMember(pair.Key)?.IsAggregated == true;
                    foreach (var item in aggregated ? pair.Value.Cast<PersistentBase>().ToList() : pair.Value.AddedItems)
                        if (item.Session == this && (aggregated || IsNewObject(item))) Collect(item, order, seen);
                }
        }

        void Write(PersistentBase obj)
        {
            var ci = obj.ClassInfo;
            var root = ci.RootClass;
            var keyMember = ci.KeyProperty ?? throw new Exceptions.KeyPropertyAbsentException(ci.FullName);
            lock (Store.SyncRoot)
            {
                bool isNew = IsNewObject(obj);
                var key = keyMember.GetValue(obj);
                if (isNew && IsEmptyKey(key))
                {
                    if (!keyMember.IsAutoGenerate && keyMember.MemberType != typeof(Guid))
                        throw new InvalidOperationException("The key of a new " + ci.FullName + " is not set");
                    key = Store.NextKey(root, keyMember.MemberType);
                    bool wasLoading = obj.IsLoading;
                    obj.IsLoading = true;
                    try { keyMember.SetValue(obj, key); }
                    finally { obj.IsLoading = wasLoading; }
                }
                else Store.NoteKey(root, key);
                var existing = Store.FindRow(root, key);
                long version;
                lock (loadedVersions) loadedVersions.TryGetValue(obj, out version);
                if (!isNew && existing != null && existing.Version != version && ci.OptimisticLocking && OptimisticLockingReadBehavior != OptimisticLockingReadBehavior.Ignore)
                    throw new LockingException();
                if (!isNew && existing == null && ci.OptimisticLocking)
                    throw new LockingException();
                if (isNew && existing != null)
                    throw new InvalidOperationException("An object of " + root.FullName + " with key " + key + " is already stored");
                var row = new InMemoryDataStore.Row
                {
                    ClassName = ci.FullName,
                    ClassType = ci.ClassType,
                    Values = Capture(obj),
                    Version = (existing?.Version ?? 0) + 1
                };
                Store.PutRow(ci, key, row, isNew);
                lock (loadedVersions) { loadedVersions[obj] = row.Version; loadedValues[obj] = row.Values; }
                Remember(root, key, obj);
            }
            lock (newObjects) newObjects.Remove(obj);
            lock (toSave) toSave.Remove(obj);
            obj.modified = false;
        }

        static bool IsEmptyKey(object key)
        {
            return key == null || key is int i && i == 0 || key is long l && l == 0 || key is Guid g && g == Guid.Empty || key is string s && s.Length == 0;
        }

        void DeleteNow(PersistentBase obj)
        {
            ((IXPObject)obj).OnDeleting();
            var ci = obj.ClassInfo;
            foreach (var list in ci.AssociationListProperties)
            {
                var back = list.GetAssociatedMember();
                if (back.IsCollection) continue;
                foreach (PersistentBase child in AssociatedObjects(obj, list))
                {
                    if (list.IsAggregated) { if (!child.IsDeleted) Delete(child); }
                    else
                    {
                        back.SetValue(child, null);
                        if (!IsNewObject(child)) Flush(new[] { child });
                    }
                }
            }
            if (!IsNewObject(obj))
            {
                var root = ci.RootClass;
                var key = GetKeyValue(obj);
                Store.RemoveRow(ci, key);
            }
            obj.isDeleted = true;
            lock (newObjects) newObjects.Remove(obj);
            lock (toSave) toSave.Remove(obj);
            lock (toDelete) toDelete.Remove(obj);
            ((IXPObject)obj).OnDeleted();
        }

        // ----- transactions -----

        public virtual void BeginTransaction() { explicitTransaction = true; }

        public virtual void CommitTransaction()
        {
            try { CommitPending(); }
            finally { explicitTransaction = false; }
        }

        public virtual void RollbackTransaction()
        {
            List<PersistentBase> saved, deleted;
            lock (toSave) { saved = toSave.ToList(); toSave.Clear(); }
            lock (toDelete) { deleted = toDelete.ToList(); toDelete.Clear(); }
            foreach (var d in deleted) d.isDeleted = false;
            foreach (var o in saved.Concat(deleted).Concat(ChangedLoadedObjects()).Distinct().ToList()) Reload(o);
            explicitTransaction = false;
        }

        /// <summary>Writes every object saved, created or changed in the transaction, then performs its deletes.</summary>
        internal void CommitPending()
        {
            List<PersistentBase> saving, deleting;
            lock (toSave) saving = toSave.ToList();
            if (SavesAllChanges)
            {
                lock (newObjects) saving.AddRange(newObjects.Where(o => !saving.Contains(o)));
                saving.AddRange(ChangedLoadedObjects().Where(o => !saving.Contains(o)));
            }
            lock (toDelete) deleting = toDelete.ToList();
            bool wasTransaction = explicitTransaction;
            explicitTransaction = false;
            suspendUnitOfWork++;
            try
            {
                Flush(saving.Where(o => !o.IsDeleted).ToList());
                foreach (var d in deleting) { d.isDeleted = false; DeleteNow(d); }
            }
            finally
            {
                suspendUnitOfWork--;
                explicitTransaction = wasTransaction;
            }
            lock (toSave) toSave.Clear();
            lock (toDelete) toDelete.Clear();
        }

        internal int suspendUnitOfWork;

        /// <summary>A unit of work writes every new or changed object at commit; a plain session only what was saved.</summary>
        internal virtual bool SavesAllChanges => false;

        internal void ClearPending()
        {
            lock (toSave) toSave.Clear();
            lock (toDelete) toDelete.Clear();
        }

        /// <summary>Records that an object now stands for the stored row with the given key.</summary>
        internal void MarkStored(PersistentBase obj, object key, long version)
        {
            Remember(obj.ClassInfo.RootClass, key, obj);
            lock (loadedVersions) { loadedVersions[obj] = version; loadedValues[obj] = Capture(obj); }
            lock (newObjects) newObjects.Remove(obj);
            obj.modified = false;
        }

        internal long StoredVersion(PersistentBase obj)
        {
            return Store.FindRow(obj.ClassInfo.RootClass, GetKeyValue(obj))?.Version ?? 0;
        }

        /// <summary>Loaded objects whose members differ from their stored row.</summary>
        internal IEnumerable<PersistentBase> ChangedLoadedObjects()
        {
            List<PersistentBase> loaded;
            lock (identity) loaded = identity.Values.SelectMany(m => m.Values).Distinct().ToList();
            return loaded.Where(o => !o.IsDeleted && (o.modified || IsChanged(o))).ToList();
        }

        /// <summary>True when the object's members differ from the values it was loaded with or last written as.</summary>
        bool IsChanged(PersistentBase obj)
        {
            Dictionary<string, object> before;
            lock (loadedVersions) if (!loadedValues.TryGetValue(obj, out before)) return false;
            var now = Capture(obj);
            return now.Any(p => !before.TryGetValue(p.Key, out var v) || !SameValue(v, p.Value));
        }

        static bool SameValue(object a, object b)
        {
            if (a is IEnumerable x && b is IEnumerable y && !(a is string)) return x.Cast<object>().SequenceEqual(y.Cast<object>());
            return Equals(a, b);
        }

        public NestedUnitOfWork BeginNestedUnitOfWork() { return new NestedUnitOfWork(this); }

        // ----- queries -----

        public XPQuery<T> Query<T>() { return new XPQuery<T>(this); }

        public XPQuery<T> QueryInTransaction<T>() { return new XPQuery<T>(this, true); }

        /// <summary>Evaluates an expression over the objects of a class that meet the criteria (aggregates such as Count() or Max(x) go over all of them).</summary>
        public object Evaluate(XPClassInfo classInfo, CriteriaOperator expression, CriteriaOperator criteria)
        {
            var objects = GetObjects(classInfo, criteria, null, 0, 0, false, false).Cast<object>().ToList();
            return EvaluateOver(objects, expression);
        }

        public object Evaluate(Type objType, CriteriaOperator expression, CriteriaOperator criteria) { return Evaluate(GetClassInfo(objType), expression, criteria); }
        public object Evaluate<T>(CriteriaOperator expression, CriteriaOperator criteria) { return Evaluate(typeof(T), expression, criteria); }

        object EvaluateOver(List<object> objects, CriteriaOperator expression)
        {
            if (expression is AggregateOperand a && (ReferenceEquals(a.CollectionProperty, null) || string.IsNullOrEmpty(a.CollectionProperty.PropertyName)))
            {
                var top = new AggregateOperand(new OperandProperty(nameof(TopLevel.Items)), a.AggregatedExpression, a.AggregateType, a.Condition);
                return new ExpressionEvaluator(EvaluatorDescriptor, top).Evaluate(new TopLevel { Items = objects });
            }
            return new ExpressionEvaluator(EvaluatorDescriptor, expression).Evaluate(objects.FirstOrDefault());
        }

        sealed class TopLevel { public List<object> Items { get; set; } }

        // ----- raw SQL: run on the data layer's database (an in-memory store answers as an empty database) -----

        public SelectedData ExecuteQuery(string sql) { return ExecuteQuery(sql, null, null); }
        public SelectedData ExecuteQuery(string sql, QueryParameterCollection parameters) { return ExecuteQuery(sql, ParameterNames(parameters), ParameterValues(parameters)); }
        public SelectedData ExecuteQuery(string sql, string[] parameterNames, object[] parameterValues) { return Store.ExecuteQuery(sql, parameterNames, parameterValues); }
        public SelectedData ExecuteQueryWithMetadata(string sql) { return new SelectedData(new SelectStatementResult(), new SelectStatementResult()); }
        public object ExecuteScalar(string sql) { return ExecuteScalar(sql, null, null); }
        public object ExecuteScalar(string sql, QueryParameterCollection parameters) { return ExecuteScalar(sql, ParameterNames(parameters), ParameterValues(parameters)); }
        public object ExecuteScalar(string sql, string[] parameterNames, object[] parameterValues)
        {
            var rows = ExecuteQuery(sql, parameterNames, parameterValues).ResultSet.FirstOrDefault()?.Rows;
            return rows != null && rows.Length > 0 && rows[0].Values.Length > 0 ? rows[0].Values[0] : null;
        }
        public int ExecuteNonQuery(string sql) { return ExecuteNonQuery(sql, null, null); }
        public int ExecuteNonQuery(string sql, QueryParameterCollection parameters) { return ExecuteNonQuery(sql, ParameterNames(parameters), ParameterValues(parameters)); }
        public int ExecuteNonQuery(string sql, string[] parameterNames, object[] parameterValues) { return Store.ExecuteNonQuery(sql, parameterNames, parameterValues); }
        public SelectedData ExecuteSproc(string sprocName, params OperandValue[] parameters) { return new SelectedData(new SelectStatementResult()); }

        // the parameters of a QueryParameterCollection are @p0, @p1, ... in the SQL
        static string[] ParameterNames(QueryParameterCollection parameters) { return parameters?.Select((p, i) => "p" + i).ToArray(); }
        static object[] ParameterValues(QueryParameterCollection parameters) { return parameters?.Select(p => p?.Value).ToArray(); }

        public void UpdateSchema(params Type[] types) { }
        public void UpdateSchema() { }
        public void CreateObjectTypeRecords(params Type[] types) { }

        protected override void Dispose(bool disposing)
        {
            if (disposing) XpoDefault.Disposed(this);
            base.Dispose(disposing);
        }
    }

    /// <summary>Keeps every change until CommitChanges; objects created or changed in it are written then.</summary>
    public class UnitOfWork : Session
    {
        readonly List<PersistentBase> changed = new List<PersistentBase>();

        public UnitOfWork() { }
        public UnitOfWork(IDataLayer layer, params IDisposable[] disposeOnDisconnect) : base(layer, disposeOnDisconnect) { }
        public UnitOfWork(XPDictionary dictionary) { }
        public UnitOfWork(IContainer container) : base(container) { }

        public override bool InTransaction => suspendUnitOfWork == 0;

        internal override bool SavesAllChanges => true;

        internal override void MarkChanged(PersistentBase obj) { lock (changed) if (!changed.Contains(obj)) changed.Add(obj); }

        public virtual void CommitChanges()
        {
            CommitPending();
            lock (changed) changed.Clear();
        }

        public override void CommitTransaction() { CommitChanges(); }

        public override void RollbackTransaction()
        {
            base.RollbackTransaction();
            lock (changed) changed.Clear();
        }

        public override void BeginTransaction() { }

        public void ReloadChangedObjects() { RollbackTransaction(); }
    }

    /// <summary>
    /// A unit of work inside another session: it loads objects as the parent sees them, and CommitChanges hands its
    /// changes to the parent (which writes them at once if it is a plain Session, or keeps them if it is a unit of work).
    /// </summary>
    public class NestedUnitOfWork : UnitOfWork
    {
        public NestedUnitOfWork(Session parent) : base(parent.DataLayer) { Parent = parent; }

        public Session Parent { get; }

        internal override Dictionary<string, object> RowValues(XPClassInfo root, object key, InMemoryDataStore.Row row)
        {
            var p = Parent.GetLoadedObjectByKey(root, key) as PersistentBase;
            return p == null || p.IsDeleted ? base.RowValues(root, key, row) : Parent.Capture(p);
        }

        public T GetNestedObject<T>(T obj) where T : class
        {
            if (obj == null) return null;
            return (T)GetObjectByKey(GetClassInfo(obj), Parent.GetKeyValue(obj));
        }

        public object GetNestedObject(object obj) { return obj == null ? null : GetObjectByKey(GetClassInfo(obj), Parent.GetKeyValue(obj)); }

        public T GetParentObject<T>(T obj) where T : class
        {
            if (obj == null) return null;
            return (T)Parent.GetObjectByKey(Parent.GetClassInfo(obj), GetKeyValue(obj));
        }

        public object GetParentObject(object obj) { return obj == null ? null : Parent.GetObjectByKey(Parent.GetClassInfo(obj), GetKeyValue(obj)); }

        public override void CommitChanges()
        {
            var saving = GetObjectsToSave().Cast<PersistentBase>().Where(o => !o.IsDeleted).ToList();
            saving.AddRange(ChangedLoadedObjects().Where(o => !saving.Contains(o)));
            var deleting = GetObjectsToDelete().Cast<PersistentBase>().ToList();
            var map = new Dictionary<PersistentBase, PersistentBase>();
            PersistentBase ToParent(PersistentBase nested)
            {
                if (nested == null) return null;
                if (map.TryGetValue(nested, out var p)) return p;
                var parentClass = Parent.Dictionary.GetClassInfo(nested.GetType());
                p = IsNewObject(nested) ? null : Parent.GetObjectByKey(parentClass, GetKeyValue(nested)) as PersistentBase;
                if (p == null) p = (PersistentBase)parentClass.CreateNewObject(Parent);
                map[nested] = p;
                return p;
            }
            foreach (var o in saving)
            {
                var p = ToParent(o);
                foreach (var m in o.ClassInfo.PersistentProperties)
                {
                    if (m.IsKey && IsNewObject(o)) continue;
                    var v = m.GetValue(o);
                    if (v is PersistentBase r && r.Session == this) v = ToParent(r);
                    m.SetValue(p, v);
                }
            }
            foreach (var o in saving) Parent.Save(map[o]);
            foreach (var o in deleting)
            {
                var p = IsNewObject(o) ? null : Parent.GetObjectByKey(Parent.Dictionary.GetClassInfo(o.GetType()), GetKeyValue(o));
                if (p != null) Parent.Delete(p);
            }
            // new objects take the keys the parent gave them; all now stand for what the parent holds
            foreach (var pair in map)
            {
                if (Parent.IsNewObject(pair.Value)) continue;
                var key = Parent.GetKeyValue(pair.Value);
                if (IsNewObject(pair.Key))
                {
                    var keyMember = pair.Key.ClassInfo.KeyProperty;
                    bool was = pair.Key.IsLoading;
                    pair.Key.IsLoading = true;
                    try { keyMember.SetValue(pair.Key, key); }
                    finally { pair.Key.IsLoading = was; }
                }
                MarkStored(pair.Key, key, StoredVersion(pair.Key));
            }
            ClearPending();
        }

        public override void Save(object theObject)
        {
            var obj = (PersistentBase)theObject;
            if (obj == null || obj.IsDeleted) return;
            obj.modified = true;
            MarkChanged(obj);
            base.Save(obj);
        }
    }
}

namespace DevExpress.Xpo.Helpers
{
    public interface ISessionProvider
    {
        Session Session { get; }
    }

    public interface IObjectLayerProvider { }

    /// <summary>Reads property paths of persistent objects and compares persistent objects by their keys.</summary>
    public class XpoEvaluatorDescriptor : EvaluatorContextDescriptor
    {
        public override object GetPropertyValue(object source, string propertyPath)
        {
            if (string.IsNullOrEmpty(propertyPath) || propertyPath == "This") return source;
            object current = source;
            foreach (var part in propertyPath.Split('.'))
            {
                if (current == null) return null;
                var member = current is PersistentBase pb && !(pb.ClassInfo is ReflectionClassInfo) ? pb.ClassInfo.FindMember(part) : null;
                current = member != null ? member.GetValue(current) : MemberPath.GetMember(current, part);
            }
            return current;
        }

        public override object ToComparableValue(object value)
        {
            if (value is PersistentBase pb && !pb.Session.IsNewObject(pb)) return pb.Session.GetKeyValue(pb);
            return value;
        }
    }
}
