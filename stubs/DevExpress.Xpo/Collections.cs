// Stand-in for XPO's collections and data sources (DevExpress.Xpo: XPBaseCollection, XPCollection, XPCollection<T>,
// SortProperty, SortingCollection, XPCursor, XPQuery<T>, XPView, XPServerCollectionSource, XPInstantFeedbackSource).
// Everything is evaluated for real over the session's in-memory objects; XPQuery<T> is LINQ to objects over them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using DevExpress.Data.Filtering;
using DevExpress.Data.Filtering.Helpers;
using DevExpress.Xpo.DB;
using DevExpress.Xpo.Helpers;
using DevExpress.Xpo.Metadata;

namespace DevExpress.Xpo
{
    public class SortProperty
    {
        public SortProperty() { }
        public SortProperty(string propertyName, SortingDirection sortingDirection) : this(CriteriaOperator.Parse(propertyName), sortingDirection) { }
        public SortProperty(CriteriaOperator property, SortingDirection sortingDirection) { Property = property; Direction = sortingDirection; }
        public CriteriaOperator Property { get; set; }
        public string PropertyName { get => (Property as OperandProperty)?.PropertyName ?? Property?.ToString(); set => Property = CriteriaOperator.Parse(value); }
        public SortingDirection Direction { get; set; }
    }

    public class SortingCollection : List<SortProperty>
    {
        public SortingCollection() { }
        public SortingCollection(params SortProperty[] sortProperties) : base(sortProperties.Where(s => s != null)) { }
        public SortingCollection(object owner, params SortProperty[] sortProperties) : this(sortProperties) { }
    }

    public enum CollectionBindingBehavior { AllowNew = 1, AllowRemove = 2, AllowNone = 0, AllowNewAndRemove = 3 }

    public delegate void ResolveSessionEventHandler(object sender, ResolveSessionEventArgs e);

    public class ResolveSessionEventArgs : EventArgs
    {
        public ISessionProvider Session { get; set; }
        public object Tag { get; set; }
    }

    /// <summary>
    /// A list of persistent objects. Bound to a session and class it loads the objects that meet Criteria (on first
    /// use and after Reload), sorted by Sorting; Filter narrows what it shows. Made by GetCollection it is an
    /// association list: its items are the objects whose reference points at the owner, and Add/Remove set that reference.
    /// </summary>
    public abstract class XPBaseCollection : Component, IList, ITypedList, ISupportInitialize, IBindingList
    {
        Session session;
        List<object> loaded;
        readonly List<PersistentBase> added = new List<PersistentBase>();
        readonly PersistentBase owner;
        readonly XPMemberInfo ownerList;
        CriteriaOperator criteria, filter;
        XPClassInfo classInfo;
        Type objectType;

        protected XPBaseCollection() { }
        protected XPBaseCollection(IContainer container) { container?.Add(this); }

        protected XPBaseCollection(Session session, XPClassInfo classInfo, CriteriaOperator criteria, SortProperty[] sorting)
        {
            this.session = session;
            this.classInfo = classInfo;
            objectType = classInfo?.ClassType;
            this.criteria = criteria;
            if (sorting != null) Sorting.AddRange(sorting.Where(s => s != null));
        }

        protected XPBaseCollection(Session session, PersistentBase owner, XPMemberInfo listMember)
        {
            this.session = session;
            this.owner = owner;
            ownerList = listMember;
            classInfo = listMember.CollectionElementType;
            objectType = classInfo?.ClassType;
        }

        protected XPBaseCollection(Session session, XPClassInfo classInfo, IEnumerable original, CriteriaOperator criteria)
            : this(session, classInfo, (CriteriaOperator)null, null)
        {
            var items = original.Cast<object>();
            if (!ReferenceEquals(criteria, null))
            {
                var ev = new ExpressionEvaluator(Session.EvaluatorDescriptor, criteria, Session.CaseSensitive);
                items = items.Where(ev.Fit);
            }
            loaded = items.ToList();
            LoadingEnabled = false;
        }

        /// <summary>The session given, else the one ResolveSession hands out, else the default session.</summary>
        public Session Session
        {
            get { EnsureSession(); return session ?? (initializing > 0 ? Session.DefaultSession : session = Session.DefaultSession); }
            set { session = value; Reload(); }
        }
        // between BeginInit and EndInit (a form's designer code) the collection neither loads nor keeps a session:
        // its ResolveSession handler is attached later in the same code
        int initializing;
        public XPDictionary Dictionary => Session.Dictionary;
        public XPClassInfo ObjectClassInfo
        {
            get => classInfo ?? (objectType == null ? null : classInfo = Session.Dictionary.GetClassInfo(objectType));
            set { classInfo = value; objectType = value?.ClassType; Reload(); }
        }
        // a designer sets the type before any session is known, so its class info is looked up on first use
        public Type ObjectType { get => classInfo?.ClassType ?? objectType; set { objectType = value; classInfo = null; Reload(); } }
        public CriteriaOperator Criteria { get => criteria; set { criteria = value; Reload(); } }
        public string CriteriaString { get => criteria?.ToString(); set => Criteria = CriteriaOperator.Parse(value); }
        public CriteriaOperator Filter { get => filter; set { filter = value; OnListChanged(); } }
        SortingCollection sortingCollection = new SortingCollection();
        // setting another sorting re-sorts the loaded objects
        public SortingCollection Sorting { get => sortingCollection; set { sortingCollection = value ?? new SortingCollection(); Reload(); } }
        public int TopReturnedObjects { get; set; }
        public int SkipReturnedObjects { get; set; }
        public bool SelectDeleted { get; set; }
        public bool LoadingEnabled { get; set; } = true;
        public bool CaseSensitive { get; set; }
        public bool DeleteObjectOnRemove { get; set; }
        public string DisplayableProperties { get; set; }
        public CollectionBindingBehavior BindingBehavior { get; set; } = CollectionBindingBehavior.AllowNewAndRemove;
        public bool IsLoaded => loaded != null || owner != null;
        internal IEnumerable<PersistentBase> AddedItems => added.ToList();

        public event ResolveSessionEventHandler ResolveSession;
        public event ListChangedEventHandler ListChanged;

        void EnsureSession()
        {
            if (session == null && ResolveSession != null)
            {
                var e = new ResolveSessionEventArgs();
                ResolveSession(this, e);
                session = e.Session?.Session;
            }
        }

        /// <summary>The items as they are now (association lists are worked out on every read so they stay in step).</summary>
        List<object> Items
        {
            get
            {
                EnsureSession();
                if (initializing > 0 && session == null) return new List<object>();
                IEnumerable<object> items;
                if (owner != null)
                {
                    var list = owner.Session.AssociatedObjects(owner, ownerList);
                    items = list.Concat(added.Where(a => !a.IsDeleted && !list.Contains(a)));
                    if (!ReferenceEquals(criteria, null))
                    {
                        var ce = new ExpressionEvaluator(Session.EvaluatorDescriptor, criteria, CaseSensitive);
                        items = items.Where(ce.Fit);
                    }
                    items = Session.ApplySorting(items, Sorting);
                }
                else
                {
                    if (loaded == null)
                        loaded = LoadingEnabled && ObjectClassInfo != null
                            ? Session.GetObjects(ObjectClassInfo, criteria, Sorting, SkipReturnedObjects, TopReturnedObjects, SelectDeleted, false, false).Cast<object>().ToList()
                            : new List<object>();
                    items = Session.ApplySorting(loaded.Where(o => !(o is PersistentBase pb) || !pb.IsDeleted || SelectDeleted), Sorting);
                }
                if (!ReferenceEquals(filter, null))
                {
                    var ev = new ExpressionEvaluator(Session.EvaluatorDescriptor, filter, CaseSensitive);
                    items = items.Where(ev.Fit);
                }
                return items.ToList();
            }
        }

        public void Load() { var _ = Items; }

        /// <summary>Loads the named paths ahead in XPO; everything is in memory here, so there is nothing to do.</summary>
        public void PreFetch(params string[] propertyPaths) { }

        public void Reload()
        {
            if (owner == null) loaded = null;
            OnListChanged();
        }

        void OnListChanged() { ListChanged?.Invoke(this, new ListChangedEventArgs(ListChangedType.Reset, -1)); }

        public int Count => Items.Count;

        public object this[int index] { get => Items[index]; set => throw new NotSupportedException(); }

        public int BaseAdd(object newObject)
        {
            if (owner != null)
            {
                var back = ownerList.GetAssociatedMember();
                back.SetValue(newObject, owner);
                if (newObject is PersistentBase pb && !added.Contains(pb)) added.Add(pb);
            }
            else
            {
                if (loaded == null) Load();
                if (!loaded.Contains(newObject)) loaded.Add(newObject);
            }
            OnListChanged();
            return Items.IndexOf(newObject);
        }

        public bool BaseRemove(object theObject)
        {
            bool removed;
            if (owner != null)
            {
                var back = ownerList.GetAssociatedMember();
                removed = ReferenceEquals(back.GetValue(theObject), owner);
                if (removed) back.SetValue(theObject, null);
                added.Remove(theObject as PersistentBase);
            }
            else
            {
                if (loaded == null) Load();
                removed = loaded.Remove(theObject);
            }
            if (removed && DeleteObjectOnRemove) Session.Delete(theObject);
            OnListChanged();
            return removed;
        }

        public int BaseIndexOf(object value) { return Items.IndexOf(value); }

        public void AddRange(IEnumerable items) { foreach (var i in items) BaseAdd(i); }

        public IEnumerator GetEnumerator() { return Items.GetEnumerator(); }

        int IList.Add(object value) { return BaseAdd(value); }
        void IList.Remove(object value) { BaseRemove(value); }
        bool IList.Contains(object value) { return Items.Contains(value); }
        int IList.IndexOf(object value) { return BaseIndexOf(value); }
        void IList.Insert(int index, object value) { BaseAdd(value); }
        void IList.RemoveAt(int index) { BaseRemove(Items[index]); }
        void IList.Clear() { foreach (var i in Items) BaseRemove(i); }
        bool IList.IsReadOnly => false;
        bool IList.IsFixedSize => false;
        void ICollection.CopyTo(Array array, int index) { ((ICollection)Items).CopyTo(array, index); }
        bool ICollection.IsSynchronized => false;
        object ICollection.SyncRoot => this;

        public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors)
        {
            var type = listAccessors != null && listAccessors.Length > 0 ? listAccessors[listAccessors.Length - 1].PropertyType : ObjectType;
            if (type == null) return new PropertyDescriptorCollection(new PropertyDescriptor[0]);
            var props = TypeDescriptor.GetProperties(type);
            if (listAccessors == null || listAccessors.Length == 0)
                props = new PropertyDescriptorCollection(props.Cast<PropertyDescriptor>().Concat(XPCustomMemberDescriptor.Of(ObjectClassInfo)).ToArray());
            if (string.IsNullOrEmpty(DisplayableProperties)) return props;
            var names = DisplayableProperties.Split(';');
            return new PropertyDescriptorCollection(props.Cast<PropertyDescriptor>().Where(p => names.Contains(p.Name)).ToArray());
        }

        public string GetListName(PropertyDescriptor[] listAccessors) { return ObjectType?.Name ?? ""; }

        public void BeginInit() { initializing++; }
        public void EndInit() { if (--initializing == 0) Reload(); }

        // IBindingList: enough for grids to show and refresh the list
        bool IBindingList.AllowNew => (BindingBehavior & CollectionBindingBehavior.AllowNew) != 0 && ObjectClassInfo?.ClassType != null && !ObjectClassInfo.ClassType.IsAbstract;
        bool IBindingList.AllowEdit => true;
        bool IBindingList.AllowRemove => (BindingBehavior & CollectionBindingBehavior.AllowRemove) != 0;
        bool IBindingList.SupportsChangeNotification => true;
        bool IBindingList.SupportsSearching => false;
        bool IBindingList.SupportsSorting => false;
        bool IBindingList.IsSorted => false;
        PropertyDescriptor IBindingList.SortProperty => null;
        ListSortDirection IBindingList.SortDirection => ListSortDirection.Ascending;
        /// <summary>As in XPO: a new object of the collection's class, made in the collection's session, is added to the list.</summary>
        object IBindingList.AddNew()
        {
            if (!((IBindingList)this).AllowNew) throw new NotSupportedException();
            var newObject = ObjectClassInfo.CreateNewObject(Session);
            BaseAdd(newObject);
            return newObject;
        }
        void IBindingList.AddIndex(PropertyDescriptor property) { }
        void IBindingList.ApplySort(PropertyDescriptor property, ListSortDirection direction) { throw new NotSupportedException(); }
        int IBindingList.Find(PropertyDescriptor property, object key) { return -1; }
        void IBindingList.RemoveIndex(PropertyDescriptor property) { }
        void IBindingList.RemoveSort() { }
    }

    public class XPCollection : XPBaseCollection
    {
        public XPCollection() { }
        public XPCollection(IContainer container) : base(container) { }
        public XPCollection(Type objType) : this(Session.DefaultSession, objType) { }
        public XPCollection(Type objType, CriteriaOperator theCriteria, params SortProperty[] sortProperties) : this(Session.DefaultSession, objType, theCriteria, sortProperties) { }
        public XPCollection(Session session, Type objType) : this(session, objType, null) { }
        public XPCollection(Session session, Type objType, CriteriaOperator theCriteria, params SortProperty[] sortProperties)
            : base(session, session.Dictionary.GetClassInfo(objType), theCriteria, sortProperties) { }
        public XPCollection(Session session, XPClassInfo objInfo, CriteriaOperator theCriteria, params SortProperty[] sortProperties)
            : base(session, objInfo, theCriteria, sortProperties) { }
        public XPCollection(Session session, Type objType, bool loadingEnabled) : this(session, objType) { LoadingEnabled = loadingEnabled; }
        public XPCollection(Session session, XPBaseCollection originalCollection, CriteriaOperator copyFilter)
            : base(session, originalCollection.ObjectClassInfo, originalCollection, copyFilter) { }
        public XPCollection(Session session, object theOwner, XPMemberInfo refProperty) : base(session, (PersistentBase)theOwner, refProperty) { }

        public int Add(object newObject) { return BaseAdd(newObject); }
        public bool Remove(object theObject) { return BaseRemove(theObject); }
        public int IndexOf(object theObject) { return BaseIndexOf(theObject); }
        public bool Contains(object theObject) { return BaseIndexOf(theObject) >= 0; }
        public object Lookup(object key) { foreach (var i in this) if (Equals(Session.GetKeyValue(i), key)) return i; return null; }
    }

    /// <summary>An XPCollection of the given class that loads nothing from the store: it holds only what is added to it.</summary>
    public class XPCollection<T> : XPBaseCollection, IList<T> where T : class
    {
        public XPCollection() : this(Session.DefaultSession) { }
        public XPCollection(Session session) : this(session, (CriteriaOperator)null) { }
        public XPCollection(Session session, bool loadingEnabled) : this(session) { LoadingEnabled = loadingEnabled; }
        public XPCollection(Session session, CriteriaOperator theCriteria, params SortProperty[] sortProperties)
            : base(session, session.Dictionary.GetClassInfo(typeof(T)), theCriteria, sortProperties) { }
        public XPCollection(CriteriaOperator theCriteria, params SortProperty[] sortProperties) : this(Session.DefaultSession, theCriteria, sortProperties) { }
        public XPCollection(PersistentCriteriaEvaluationBehavior behavior, Session session, CriteriaOperator theCriteria)
            : this(session, theCriteria) { }
        public XPCollection(Session session, XPBaseCollection originalCollection, CriteriaOperator copyFilter)
            : base(session, session.Dictionary.GetClassInfo(typeof(T)), originalCollection, copyFilter) { }
        public XPCollection(Session session, XPBaseCollection originalCollection, CriteriaOperator copyFilter, bool caseSensitive)
            : this(session, originalCollection, copyFilter) { CaseSensitive = caseSensitive; }
        public XPCollection(Session session, IEnumerable originalCollection)
            : base(session, session.Dictionary.GetClassInfo(typeof(T)), originalCollection, null) { }
        public XPCollection(Session session, object theOwner, XPMemberInfo refProperty) : base(session, (PersistentBase)theOwner, refProperty) { }

        public new T this[int index] { get => (T)base[index]; set => throw new NotSupportedException(); }
        public void Add(T newObject) { BaseAdd(newObject); }
        public bool Remove(T theObject) { return BaseRemove(theObject); }
        public int IndexOf(T theObject) { return BaseIndexOf(theObject); }
        public bool Contains(T theObject) { return BaseIndexOf(theObject) >= 0; }
        public void AddRange(IEnumerable<T> items) { foreach (var i in items) BaseAdd(i); }
        public T Lookup(object key) { return Snapshot().FirstOrDefault(i => Equals(Session.GetKeyValue(i), key)); }

        List<T> Snapshot()
        {
            var list = new List<T>();
            var e = base.GetEnumerator();
            while (e.MoveNext()) list.Add((T)e.Current);
            return list;
        }

        public new IEnumerator<T> GetEnumerator() { return Snapshot().GetEnumerator(); }
        IEnumerator<T> IEnumerable<T>.GetEnumerator() { return GetEnumerator(); }
        void IList<T>.Insert(int index, T item) { BaseAdd(item); }
        void IList<T>.RemoveAt(int index) { BaseRemove(base[index]); }
        void ICollection<T>.Clear() { foreach (var i in Snapshot()) BaseRemove(i); }
        void ICollection<T>.CopyTo(T[] array, int arrayIndex) { Snapshot().CopyTo(array, arrayIndex); }
        bool ICollection<T>.IsReadOnly => false;
    }

    /// <summary>Reads the objects that meet a criterion, page by page in XPO; here all at once from memory.</summary>
    public class XPCursor : IEnumerable
    {
        readonly Session session;
        readonly XPClassInfo classInfo;
        readonly CriteriaOperator criteria;

        public XPCursor(Type objType) : this(Session.DefaultSession, objType) { }
        public XPCursor(Type objType, CriteriaOperator criteria, params SortProperty[] sortProperties) : this(Session.DefaultSession, objType, criteria, sortProperties) { }
        public XPCursor(Session session, Type objType) : this(session, objType, null) { }
        public XPCursor(Session session, Type objType, CriteriaOperator criteria, params SortProperty[] sortProperties)
            : this(session, session.Dictionary.GetClassInfo(objType), criteria, sortProperties) { }
        public XPCursor(Session session, XPClassInfo classInfo, CriteriaOperator criteria, params SortProperty[] sortProperties)
        {
            this.session = session;
            this.classInfo = classInfo;
            this.criteria = criteria;
            if (sortProperties != null) Sorting.AddRange(sortProperties.Where(s => s != null));
        }

        public Session Session => session;
        public XPClassInfo ObjectClassInfo => classInfo;
        public int PageSize { get; set; } = 100;
        public int TopReturnedObjects { get; set; }
        public SortingCollection Sorting { get; } = new SortingCollection();
        public int Count => session.GetObjects(classInfo, criteria, Sorting, 0, TopReturnedObjects, false, false).Count;

        public IEnumerator GetEnumerator()
        {
            return session.GetObjects(classInfo, criteria, Sorting, 0, TopReturnedObjects, false, false).GetEnumerator();
        }
    }

    public static class XPQueryExtensions
    {
        /// <summary>Deleted objects are removed from the store here (no deferred deletion), so the query is unchanged.</summary>
        public static IQueryable<T> WithDeleted<T>(this IQueryable<T> query) { return query; }
    }

    /// <summary>LINQ over the stored objects of a class (LINQ to objects on what the session sees).</summary>
    public class XPQuery<T> : IOrderedQueryable<T>
    {
        readonly IQueryable<T> inner;

        public XPQuery(Session session) : this(session, false) { }
        public XPQuery(Session session, bool inTransaction)
        {
            Session = session;
            inner = new EnumerableQuery<T>(new Source(session, inTransaction));
        }
        public XPQuery(IDataLayer dataLayer) : this(new Session(dataLayer)) { }

        public Session Session { get; }
        public Type ElementType => typeof(T);
        public Expression Expression => inner.Expression;
        public IQueryProvider Provider => inner.Provider;
        public IEnumerator<T> GetEnumerator() { return inner.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        public static XPQuery<T> TransformExpression(Session session, Expression expression) { throw new NotSupportedException(); }

        sealed class Source : IEnumerable<T>
        {
            readonly Session session;
            readonly bool inTransaction;
            public Source(Session session, bool inTransaction) { this.session = session; this.inTransaction = inTransaction; }
            public IEnumerator<T> GetEnumerator()
            {
                return session.GetObjects(session.GetClassInfo(typeof(T)), null, null, 0, 0, false, false, inTransaction).Cast<T>().GetEnumerator();
            }
            IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
        }
    }

    public class ViewProperty
    {
        public ViewProperty() { }
        public ViewProperty(string name, SortDirection sorting, string property, bool group, bool fetch) : this(name, sorting, CriteriaOperator.Parse(property), group, fetch) { }
        public ViewProperty(string name, SortDirection sorting, CriteriaOperator property, bool group, bool fetch)
        {
            Name = name; Sorting = sorting; Property = property; Group = group; Fetch = fetch;
        }
        public string Name { get; set; }
        public SortDirection Sorting { get; set; }
        public CriteriaOperator Property { get; set; }
        public bool Group { get; set; }
        public bool Fetch { get; set; } = true;
    }

    public enum SortDirection { None, Ascending, Descending }

    public class ViewPropertiesCollection : List<ViewProperty>
    {
        public void Add(string name, string property) { Add(new ViewProperty(name, SortDirection.None, property, false, true)); }
    }

    public class ViewRecord : ICustomTypeDescriptor
    {
        readonly Dictionary<string, object> values;
        internal ViewRecord(Dictionary<string, object> values) { this.values = values; }
        public object this[string name] => values.TryGetValue(name, out var v) ? v : null;
        public object this[int index] => values.Values.ElementAt(index);
        public object GetObject() { return this["This"]; }

        PropertyDescriptorCollection Props => new PropertyDescriptorCollection(values.Keys.Select(k => (PropertyDescriptor)new RecordProperty(k)).ToArray());
        AttributeCollection ICustomTypeDescriptor.GetAttributes() { return AttributeCollection.Empty; }
        string ICustomTypeDescriptor.GetClassName() { return nameof(ViewRecord); }
        string ICustomTypeDescriptor.GetComponentName() { return null; }
        TypeConverter ICustomTypeDescriptor.GetConverter() { return null; }
        EventDescriptor ICustomTypeDescriptor.GetDefaultEvent() { return null; }
        PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty() { return null; }
        object ICustomTypeDescriptor.GetEditor(Type editorBaseType) { return null; }
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents() { return EventDescriptorCollection.Empty; }
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes) { return EventDescriptorCollection.Empty; }
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties() { return Props; }
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes) { return Props; }
        object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd) { return this; }

        sealed class RecordProperty : PropertyDescriptor
        {
            public RecordProperty(string name) : base(name, null) { }
            public override Type ComponentType => typeof(ViewRecord);
            public override bool IsReadOnly => true;
            public override Type PropertyType => typeof(object);
            public override bool CanResetValue(object component) { return false; }
            public override object GetValue(object component) { return ((ViewRecord)component)[Name]; }
            public override void ResetValue(object component) { }
            public override void SetValue(object component, object value) { throw new NotSupportedException(); }
            public override bool ShouldSerializeValue(object component) { return false; }
        }
    }

    /// <summary>Rows of chosen expressions over the objects that meet Criteria.</summary>
    public class XPView : Component, IList, ISupportInitialize
    {
        Session session;

        public XPView() { }
        public XPView(IContainer container) { container?.Add(this); }
        public XPView(Session session, Type objType) { this.session = session; ObjectType = objType; }
        public XPView(Session session, Type objType, string properties, CriteriaOperator criteria) : this(session, objType)
        {
            foreach (var p in properties.Split(';').Where(p => p.Trim().Length > 0)) Properties.Add(p.Trim(), p.Trim());
            Criteria = criteria;
        }

        public event ResolveSessionEventHandler ResolveSession;

        public Session Session
        {
            get
            {
                if (session == null && ResolveSession != null)
                {
                    var e = new ResolveSessionEventArgs();
                    ResolveSession(this, e);
                    session = e.Session?.Session;
                }
                return session ?? Session.DefaultSession;
            }
            set => session = value;
        }

        public Type ObjectType { get; set; }
        public XPClassInfo ObjectClassInfo => ObjectType == null ? null : Session.Dictionary.GetClassInfo(ObjectType);
        public CriteriaOperator Criteria { get; set; }
        public CriteriaOperator Filter { get; set; }
        public ViewPropertiesCollection Properties { get; } = new ViewPropertiesCollection();
        public SortingCollection Sorting { get; } = new SortingCollection();
        public int TopReturnedRecords { get; set; }

        List<object> Rows
        {
            get
            {
                if (ObjectType == null) return new List<object>();
                IEnumerable<object> objs = Session.GetObjects(ObjectClassInfo, CriteriaOperator.And(Criteria, Filter), Sorting, 0, TopReturnedRecords, false, false).Cast<object>();
                var d = Session.EvaluatorDescriptor;
                var rows = objs.Select(o =>
                {
                    var values = new Dictionary<string, object> { };
                    foreach (var p in Properties) values[p.Name] = new ExpressionEvaluator(d, p.Property).Evaluate(o);
                    if (!values.ContainsKey("This")) values["This"] = o;
                    return (object)new ViewRecord(values);
                });
                return rows.ToList();
            }
        }

        public void Reload() { }
        public int Count => Rows.Count;
        public object this[int index] { get => Rows[index]; set => throw new NotSupportedException(); }
        public IEnumerator GetEnumerator() { return Rows.GetEnumerator(); }
        int IList.Add(object value) { throw new NotSupportedException(); }
        void IList.Clear() { throw new NotSupportedException(); }
        bool IList.Contains(object value) { return Rows.Contains(value); }
        int IList.IndexOf(object value) { return Rows.IndexOf(value); }
        void IList.Insert(int index, object value) { throw new NotSupportedException(); }
        void IList.Remove(object value) { throw new NotSupportedException(); }
        void IList.RemoveAt(int index) { throw new NotSupportedException(); }
        bool IList.IsReadOnly => true;
        bool IList.IsFixedSize => true;
        void ICollection.CopyTo(Array array, int index) { ((ICollection)Rows).CopyTo(array, index); }
        bool ICollection.IsSynchronized => false;
        object ICollection.SyncRoot => this;
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>Server mode source in XPO; here it hands the grid the objects that meet its fixed filter.</summary>
    public class XPServerCollectionSource : Component, IListSource, ISupportInitialize
    {
        Session session;
        Type objectType;
        CriteriaOperator fixedFilterCriteria;
        // the list last handed to a binding: a new fixed filter reloads it
        XPCollection lista;

        public XPServerCollectionSource() { }
        public XPServerCollectionSource(IContainer container) { container?.Add(this); }
        public XPServerCollectionSource(Session session, Type objectType) : this(session, objectType, null) { }
        public XPServerCollectionSource(Session session, Type objectType, CriteriaOperator fixedFilterCriteria)
        {
            this.session = session; this.objectType = objectType; FixedFilterCriteria = fixedFilterCriteria;
        }
        public XPServerCollectionSource(Session session, XPClassInfo objectClassInfo, CriteriaOperator fixedFilterCriteria = null)
            : this(session, objectClassInfo.ClassType, fixedFilterCriteria) { }

        public Session Session { get => session ?? Session.DefaultSession; set => session = value; }
        public Type ObjectType { get => objectType; set => objectType = value; }
        public XPClassInfo ObjectClassInfo => objectType == null ? null : Session.Dictionary.GetClassInfo(objectType);
        public CriteriaOperator FixedFilterCriteria { get => fixedFilterCriteria; set { fixedFilterCriteria = value; if (lista != null) lista.Criteria = value; } }
        public string FixedFilterString { get => FixedFilterCriteria?.ToString(); set => FixedFilterCriteria = CriteriaOperator.Parse(value); }
        public string DisplayableProperties { get; set; }
        public string DefaultSorting { get; set; }
        public bool AllowNew { get; set; }
        public bool AllowEdit { get; set; }
        public bool AllowRemove { get; set; }
        public bool TrackChanges { get; set; }

        public event ResolveSessionEventHandler ResolveSession;

        public void Reload() { }
        public bool ContainsListCollection => false;

        public IList GetList()
        {
            if (session == null && ResolveSession != null)
            {
                var e = new ResolveSessionEventArgs();
                ResolveSession(this, e);
                session = e.Session?.Session;
            }
            if (objectType == null) return new ArrayList();
            var sorting = new SortingCollection();
            if (!string.IsNullOrEmpty(DefaultSorting))
                foreach (var part in DefaultSorting.Split(';', ','))
                {
                    var bits = part.Trim().Split(' ');
                    if (bits[0].Length == 0) continue;
                    sorting.Add(new SortProperty(bits[0], bits.Length > 1 && bits[1].StartsWith("desc", StringComparison.OrdinalIgnoreCase) ? SortingDirection.Descending : SortingDirection.Ascending));
                }
            lista = new XPCollection(Session, ObjectClassInfo, FixedFilterCriteria, sorting.ToArray()) { DisplayableProperties = DisplayableProperties };
            return lista;
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>Instant feedback source in XPO; here it loads the objects at once through the session its ResolveSession gives.</summary>
    public class XPInstantFeedbackSource : Component, IListSource
    {
        readonly XPClassInfo classInfo;
        readonly Type objectType;

        public XPInstantFeedbackSource() { }
        public XPInstantFeedbackSource(IContainer container) { container?.Add(this); }
        public XPInstantFeedbackSource(Type objectType) { this.objectType = objectType; }
        public XPInstantFeedbackSource(XPClassInfo objectInfo) { classInfo = objectInfo; }
        public XPInstantFeedbackSource(Type objectType, string displayableProperties, CriteriaOperator fixedCriteria) : this(objectType)
        {
            DisplayableProperties = displayableProperties; FixedFilterCriteria = fixedCriteria;
        }

        public event ResolveSessionEventHandler ResolveSession;
        public event ResolveSessionEventHandler DismissSession;

        public CriteriaOperator FixedFilterCriteria { get; set; }
        public string FixedFilterString { get => FixedFilterCriteria?.ToString(); set => FixedFilterCriteria = CriteriaOperator.Parse(value); }
        public string DisplayableProperties { get; set; }
        public string DefaultSorting { get; set; }

        bool stale;
        // the next GetList (the grid's RefreshData) reads the rows again from the store: instant feedback reads values, not the objects its session cached
        public void Refresh() { stale = true; }
        public bool ContainsListCollection => false;

        public IList GetList()
        {
            var e = new ResolveSessionEventArgs();
            ResolveSession?.Invoke(this, e);
            var session = e.Session?.Session ?? Session.DefaultSession;
            try
            {
                var ci = classInfo ?? session.Dictionary.GetClassInfo(objectType);
                if (stale) { session.DropIdentityMap(); stale = false; }
                return new XPCollection(session, ci, FixedFilterCriteria) { DisplayableProperties = DisplayableProperties };
            }
            finally { DismissSession?.Invoke(this, e); }
        }
    }
}
