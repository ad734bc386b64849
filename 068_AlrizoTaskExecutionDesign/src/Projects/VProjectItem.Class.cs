using System;
using System.Collections.Generic;
using System.Linq;
using Alrizo.Task.Execution.Design.ExplorerTree;
using Alrizo.Task.Execution.Design.PropertyEditing;

namespace Alrizo.Task.Execution.Design.Projects
{
    /// <summary>
    /// An item of the project tree (a root, folder, document or entry). Children are made on
    /// demand by <see cref="CreateChildItems"/>; changes go to the project's ItemChanged event.
    /// </summary>
    public abstract class VProjectItem
    {
        private string name;
        private string caption;
        private bool isExpandable;
        private VProjectItem parent;
        private bool childrenCreated;
        internal List<VProjectItem> _childItems;
        private VProjectItemCollection childCollection;

        protected VProjectItem(string caption, bool isExpandable)
        {
            this.name = caption;
            this.caption = caption;
            this.isExpandable = isExpandable;
        }

        #region Tree

        internal virtual VProjectItem ParentInternal { get { return parent; } }

        public VProjectItem Parent { get { return ParentInternal; } }

        /// <summary>
        /// The design-time node that the item shows; null for items that show none.
        /// </summary>
        public virtual Alrizo.Task.Execution.Design.Extension.FENode Entry => null;

        public virtual VProject Project
        {
            get { return ParentInternal == null ? null : ParentInternal.Project; }
        }

        /// <summary>
        /// The tree node that shows this item, when a tree shows it.
        /// </summary>
        public IVProjectTreeNode ItemNode { get; set; }

        public VProjectItemCollection ChildItems
        {
            get
            {
                EnsureChildren();
                return childCollection ?? (childCollection = new VProjectItemCollection(this));
            }
        }

        public bool HasChildItems
        {
            get
            {
                EnsureChildren();
                return _childItems != null && _childItems.Count > 0;
            }
        }

        public virtual bool IsExpandable { get { return isExpandable; } }

        /// <summary>
        /// The children made so far, without making them (null before).
        /// </summary>
        protected List<VProjectItem> ChildItemsList { get { return _childItems; } }

        public bool IsChildItemsCreated { get { return childrenCreated; } }

        /// <summary>
        /// Sort key among siblings: lower comes first, equal ones by name.
        /// </summary>
        public int Priority { get; set; }

        /// <summary>
        /// The ancestor just below the project's root item (or the item itself when it is there).
        /// </summary>
        public VProjectItem Root1Item
        {
            get
            {
                VProjectItem item = this;
                while (item.Parent != null && !(item.Parent is VRootProjectItem))
                    item = item.Parent;
                return item;
            }
        }

        /// <summary>
        /// The topmost item of type T among the item and its ancestors.
        /// </summary>
        public T GetRoot<T>() where T : VProjectItem
        {
            T found = null;
            for (VProjectItem item = this; item != null; item = item.Parent)
                if (item is T t) found = t;
            return found;
        }

        public bool IsSameOrChildOf(VProjectItem item)
        {
            for (VProjectItem p = this; p != null; p = p.Parent)
                if (p == item) return true;
            return false;
        }

        /// <summary>
        /// The path of the item in its project, from level <paramref name="start"/>.
        /// </summary>
        public string GetPath(int start = 1)
        {
            var prj = Project;
            return prj == null ? Path : prj.GetProjectItemPathInternal(this, start);
        }

        public T FirstItemOfType<T>() where T : VProjectItem
        {
            return ChildItems.FirstOfType<T>();
        }

        /// <summary>
        /// Orders the children by priority, then by name.
        /// </summary>
        public void Sort()
        {
            if (_childItems == null) return;
            var comparer = Project?.ProjectItemComparer;
            if (comparer != null)
                _childItems.Sort(comparer);
            else
                _childItems.Sort(ComparePriorityAndName);
        }

        private static int ComparePriorityAndName(VProjectItem x, VProjectItem y)
        {
            int c = x.Priority.CompareTo(y.Priority);
            return c != 0 ? c : string.Compare(x.Name, y.Name, StringComparison.CurrentCultureIgnoreCase);
        }

        public virtual bool IsSortChildren { get { return false; } }

        protected internal virtual void SetParent(VProjectItem parentItem)
        {
            parent = parentItem;
        }

        /// <summary>
        /// Makes the children once (the next call after <see cref="Refresh"/> makes them again).
        /// </summary>
        public void EnsureChildren(bool force = false)
        {
            if (childrenCreated && !force) return;
            childrenCreated = true;
            var old = _childItems;
            _childItems = null;
            CreateChildItems(old);
        }

        /// <summary>
        /// Adds the children of the item; <paramref name="oldItems"/> holds the children made before,
        /// to be reused (null on a first build). The base sorts the children when <see cref="IsSortChildren"/>.
        /// </summary>
        protected virtual void CreateChildItems(List<VProjectItem> oldItems)
        {
            if (IsSortChildren)
                Sort();
        }

        public VProjectItem AddChildItem(VProjectItem item)
        {
            if (item == null) throw new ArgumentNullException("item");
            if (_childItems == null) _childItems = new List<VProjectItem>();
            _childItems.Add(item);
            item.SetParent(this);
            return item;
        }

        public VProjectItem InsertChildItem(int index, VProjectItem item)
        {
            if (item == null) throw new ArgumentNullException("item");
            if (_childItems == null) _childItems = new List<VProjectItem>();
            if (index < 0 || index > _childItems.Count) index = _childItems.Count;
            _childItems.Insert(index, item);
            item.SetParent(this);
            return item;
        }

        public bool RemoveChildItem(VProjectItem item)
        {
            if (_childItems == null || !_childItems.Remove(item)) return false;
            item.SetParent(null);
            return true;
        }

        /// <summary>
        /// Takes this item out of its parent.
        /// </summary>
        public void RemoveThis()
        {
            Parent?.RemoveChildItem(this);
        }

        public virtual void Refresh(bool force = false)
        {
            if (childrenCreated || force)
            {
                childrenCreated = false;
                EnsureChildren();
            }
        }

        public List<VProjectItem> GetHiearchyList(VProjectItem projectItem)
        {
            var list = new List<VProjectItem>(4);
            while (projectItem != null)
            {
                list.Insert(0, projectItem);
                projectItem = projectItem.Parent;
            }
            return list;
        }

        /// <summary>
        /// The item path below the root ("folder/item").
        /// </summary>
        public string Path
        {
            get
            {
                var names = GetHiearchyList(this).Skip(1).Select(x => x.Name);
                return string.Join("/", names);
            }
        }

        #endregion

        #region Names

        public virtual string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string Caption
        {
            get { return caption; }
            set { caption = value; }
        }

        public virtual string Title { get { return Caption; } }

        public virtual string Description { get { return null; } }

        public virtual object PropertyObject { get { return this; } }

        public void SetName(string newName)
        {
            SetName(newName, true);
        }

        public void SetName(string newName, bool setCaption)
        {
            name = newName;
            if (setCaption) caption = newName;
            if (ItemNode != null && setCaption) ItemNode.Text = newName;
        }

        /// <summary>
        /// Whether a sibling (another child of the parent) has this name.
        /// </summary>
        public virtual bool ContainsSiblingItem(string name)
        {
            return ContainsSiblingItem(x => string.Equals(x.Name, name, StringComparison.InvariantCultureIgnoreCase));
        }

        public virtual bool ContainsSiblingItem(Func<VProjectItem, bool> matcher)
        {
            var p = Parent;
            if (p == null) return false;
            return p.ChildItems.Any(x => x != this && matcher(x));
        }

        /// <summary>
        /// Whether an item below <paramref name="root"/>, other than this one, matches.
        /// </summary>
        protected bool ContainsSiblingItem(VProjectItem root, Func<VProjectItem, bool> matcher)
        {
            if (root == null) return false;
            foreach (var child in root.ChildItems)
            {
                if (child != this && matcher(child)) return true;
                if (ContainsSiblingItem(child, matcher)) return true;
            }
            return false;
        }

        /// <summary>
        /// The message telling that an item of the name exists already.
        /// </summary>
        public string ItemDuplicatedMessage(string name)
        {
            return string.Format("'{0}' already exists.", name);
        }

        /// <summary>
        /// Tells the user that a sibling has the name already.
        /// </summary>
        public void ReportItemDuplicated(string name, Exception error = null)
        {
            var msg = ItemDuplicatedMessage(name);
            Project?.GetService<IFxEditorService>()?.ReportError(error ?? new ArgumentException(msg), msg, false);
        }

        /// <summary>
        /// Renames the item in the code that refers to it; true when the refactoring is done (or
        /// the project has no refactoring service).
        /// </summary>
        protected bool RenameRefactor(string oldName, string newName)
        {
            var service = Project?.GetService<IRefactorService>();
            return service == null || service.RenameObject(this, oldName, newName);
        }

        public void ExecTool()
        {
            Project?.ExecTool(this);
        }

        #endregion

        #region Find

        public VProjectItem FindItem(string name)
        {
            return ChildItems.FirstOrDefault(x => x.Name == name);
        }

        public T FindItem<T>(string name) where T : VProjectItem
        {
            return ChildItems.OfType<T>().FirstOrDefault(x => x.Name == name);
        }

        /// <summary>
        /// The first item of type T below this one (depth first) that matches.
        /// </summary>
        public T FindItem<T>(Func<T, bool> match) where T : VProjectItem
        {
            return FindItemRecur(match, false);
        }

        public VProjectItem FindItem(Func<VProjectItem, bool> match)
        {
            return FindItemRecur(match, false);
        }

        /// <summary>
        /// The first item of the name below this one (depth first), or this one with includeSelf.
        /// </summary>
        public VProjectItem FindItemRecur(string name, bool includeSelf = false)
        {
            return FindItemRecur<VProjectItem>(x => x.Name == name, includeSelf);
        }

        /// <summary>
        /// Selects the item's node in the project tree (when the tree shows it).
        /// </summary>
        public void SelectNode()
        {
            ItemNode?.SelectNode();
        }

        public T FindItemRecur<T>(Func<T, bool> match, bool includeSelf) where T : VProjectItem
        {
            if (includeSelf && this is T self && match(self))
                return self;
            foreach (var child in ChildItems)
            {
                var found = child.FindItemRecur(match, true);
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>
        /// The item reached from this one by the names of each level.
        /// </summary>
        public VProjectItem FindItemTree(params string[] names)
        {
            VProjectItem item = this;
            foreach (var n in names)
            {
                item = item.FindItem(n);
                if (item == null) return null;
            }
            return item;
        }

        public virtual bool IsMatchOrContains(string key)
        {
            return !string.IsNullOrEmpty(Name) && Name.IndexOf(key, StringComparison.CurrentCultureIgnoreCase) >= 0;
        }

        public virtual IEnumerable<VProjectItem> Search(string searchTerm)
        {
            if (IsMatchOrContains(searchTerm))
                yield return this;
            foreach (var child in ChildItems)
                foreach (var found in child.Search(searchTerm))
                    yield return found;
        }

        #endregion

        #region Flags and state

        public VProjectItemFlags Flags { get; set; }

        public void SetFlags(VProjectItemFlags flags, bool on)
        {
            Flags = on ? (Flags | flags) : (Flags & ~flags);
        }

        public bool IsDeletable { get { return (Flags & VProjectItemFlags.NotDeletable) == 0; } }
        public bool IsDragSource { get { return (Flags & VProjectItemFlags.IsDragSource) != 0; } }
        public bool IsDropTarget { get { return (Flags & VProjectItemFlags.IsDropTarget) != 0; } }
        public bool IsCopyable { get { return (Flags & VProjectItemFlags.IsCopyable) != 0; } }

        public virtual bool IsCodeEditorRequired { get { return false; } }

        /// <summary>
        /// Changed and not yet committed (kept by the item itself).
        /// </summary>
        public virtual bool InDirty { get; set; }

        public virtual bool IsDirty { get { return InDirty; } }

        public virtual void SetDirty()
        {
            InDirty = true;
            var prj = Project;
            if (prj != null) prj.IsDirty = true;
        }

        public virtual void CommitChanges()
        {
            InDirty = false;
        }

        public virtual int GetIconIndex()
        {
            return -1;
        }

        #endregion

        #region Commands

        public virtual void Open() { }
        public virtual void EditProperties() { }
        public virtual bool Rename() { return false; }
        public virtual bool Rename(string newText) { return false; }
        public virtual bool Delete() { return false; }
        public virtual bool Unbind() { return false; }
        public virtual VProjectItem AddItem() { return null; }
        public virtual VProjectItem AddFolder() { return null; }
        public virtual void ValidateItem() { }
        public virtual string GetMappedCodeFileName() { return null; }
        public virtual void BuildCodeMap(Dictionary<object, object> map) { }

        #endregion

        #region Design properties

        public virtual IEnumerable<PropertySpecification> GetDesignProperties()
        {
            yield break;
        }

        public virtual void GetDesignValue(PropertySpecificationEventArgs e) { }

        public virtual void SetDesignValue(PropertySpecificationEventArgs e) { }

        #endregion

        #region Events

        public void RaiseChanged(VProjectItemChangeAction action, object value)
        {
            Project?.RaiseItemChanged(this, action, null, value);
        }

        public void RaiseChanged(VProjectItemChangeAction action, string name, object value)
        {
            Project?.RaiseItemChanged(this, action, name, value);
        }

        /// <summary>
        /// Tells the project that property <paramref name="name"/> was set; value is the old value.
        /// </summary>
        public void RaisedChanged(string name, object oldValue)
        {
            Project?.RaiseItemChanged(this, VProjectItemChangeAction.Set, name, oldValue);
        }

        /// <summary>
        /// Tells the project that the item was renamed; value is the old name.
        /// </summary>
        public void RaisedRenamed(string oldName)
        {
            RaisedChanged("Name", oldName);
        }

        #endregion

        #region Tree node

        public void RefreshNode()
        {
            ItemNode?.RefreshNode();
        }

        /// <summary>
        /// Takes the item's node out of the tree.
        /// </summary>
        public void RemoveNode()
        {
            ItemNode?.RemoveNode();
            ItemNode = null;
        }

        public void RefreshChildNodes()
        {
            ItemNode?.RefreshChildren();
        }

        public void SetImageIndex()
        {
            ItemNode?.SetImageIndex();
        }

        public void RefreshImageIndex()
        {
            ItemNode?.RefreshImageIndex();
        }

        public void EnsureNodeVisible()
        {
            ItemNode?.EnsureVisibleNode();
        }

        public void SetNodeState(bool enabled)
        {
            ItemNode?.SetNodeState(enabled);
        }

        public void BeginUpateTreeView()
        {
            ItemNode?.BeginUpdateTree();
        }

        public void EndUpdateTreeView()
        {
            ItemNode?.EndUpdateTree();
        }

        #endregion

        public override string ToString()
        {
            return Name;
        }
    }
}
