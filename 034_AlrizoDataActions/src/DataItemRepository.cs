/*
 * Keeps named DataItem entries in a dictionary that is created on first use, and links to an
 * optional parent repository so that lookups, name lists and category queries can fall through to
 * ancestors when asked. Items returned by GetItem pass through CheckInherit, which copies metadata
 * and actions from the nearest ancestor item with the same name. Add, remove, rename, update and
 * clear raise CollectionChanged, while the Core helpers change the dictionary without events. The
 * repository also writes itself to a compact archive and builds accessors for its items. It
 * exposes each item name as a DataTable property that reads and saves through StorageObject.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Alrizo.Common;
using Alrizo.DataActions.Metadata;
using Alrizo.Serialization.Compact;

namespace Alrizo.DataActions;

/// <summary>
/// The compact Serialize path writes only name, storage and items, not parent, so a repository
/// restored by Deserialize has no parent until Parent is set.
/// </summary>
[Serializable]
public class DataItemRepository : ICompactSerialization, IDataItemProvider, IDisposable,
    IAccessorProvider, INotifyNamedCollectionChanged, ICustomTypeDescriptor
{
    /// <summary>
    /// Methods that take an all or up flag walk this chain upward, and a null parent ends the walk.
    /// </summary>
    private DataItemRepository? parent;
    private string? name;
    private string? storage;
    /// <summary>
    /// Stays null until something is stored; methods that read the field directly treat null as
    /// empty, while the Items property allocates it.
    /// </summary>
    private Dictionary<string, DataItem>? items;
    /// <summary>
    /// Built on the first GetProperties call from the item names visible at that moment, then
    /// returned as is on later calls.
    /// </summary>
    [NonSerialized] private PropertyDescriptorCollection? descriptors = null;

    #region Properties //----------------------------

    #region ICompactSerialization ------

    public void Serialize(SerializationArchive archive)
    {
        // The version is written before any field and read back first by ReadVersion, so the field
        // order here must match Deserialize exactly.
        archive.WriteVersion(1, 0, 0, 1);
        // The flag passed here is paired with the same flag on ReadString in Deserialize, so both
        // sides must agree.
        archive.Write(name, true);
        archive.Write(storage, true);

        // The count comes before the key and item pairs so the reader knows how many pairs follow;
        // an empty repository writes 0.
        archive.Write(Items.Count);
        foreach (var entry in Items)
        {
            // The key is written separately, so the reader restores each item under the stored key
            // rather than under the item's Name.
            archive.Write(entry.Key);
            archive.WriteCompact(entry.Value);
        }
    }

    public void Deserialize(DeserializationArchive archive)
    {
        archive.ReadVersion();
        // Fields are assigned directly, so the Parent setter and its Fixup are not triggered here.
        this.name = archive.ReadString(true);
        this.storage = archive.ReadString(true);

        int count = archive.ReadInt32();
        for (int i = 0; i < count; i++)
        {
            string key = archive.ReadString();
            var item = archive.ReadCompact<DataItem>();
            // Assigning through the indexer bypasses AddItem, so no CollectionChanged event is
            // raised and a repeated key overwrites the earlier item.
            Items[key] = item;
        }
    }

    #endregion

    public string? Name
    {
        get => name;
        set => this.name = value;
    }

    [DefaultValue(null)]
    public string? Storage
    {
        get => storage;
        set => this.storage = value;
    }

    /// <summary>
    /// The setter acts only when the reference changes, and then runs Fixup so inherited items take
    /// metadata from the new chain.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public DataItemRepository? Parent
    {
        get => this.parent;
        set
        {
            if (this.parent != value)
            {
                this.parent = value;
                Fixup();
            }
        }
    }

    /// <summary>
    /// Any read through this property allocates an empty dictionary when none exists.
    /// </summary>
    private Dictionary<string, DataItem> Items
    {
        get
        {
            if (this.items == null)
            {
                items = new Dictionary<string, DataItem>();
            }

            return items;
        }
    }

    /// <summary>
    /// 数据项集合，用于和XML的数据绑定，仅供序列化用。
    /// </summary>
    public DataItem[] ItemArray
    {
        [DebuggerStepThrough]
        get => Items.Values.ToArray();
        // Each element goes through AddItem, so names already present locally are skipped, each
        // accepted item raises Add, and existing items are never cleared; null or empty input
        // changes nothing.
        set
        {
            if (value == null || value.Length == 0)
            {
                return;
            }

            foreach (var item in value)
            {
                this.AddItem(item);
            }
        }
    }

    #endregion

    #region ctor ------------------------------

    /// <summary>
    /// Leaves name, storage, parent and items null.
    /// </summary>
    internal DataItemRepository()
    {
    }

    public DataItemRepository(String name)
    {
        this.name = name;
    }

    /// <summary>
    /// The parent field is set directly rather than through Parent, so Fixup does not run at
    /// construction.
    /// </summary>
    public DataItemRepository(DataItemRepository? parent, String name, string? storage)
    {
        this.parent = parent;
        this.name = name;
        this.storage = storage;
    }

    /// <summary>
    /// MemberwiseClone shares parent, name, storage, the descriptor cache, StorageObject and event
    /// subscribers with the original; only the item dictionary is rebuilt from item clones.
    /// </summary>
    public DataItemRepository Clone()
    {
        var clone = (DataItemRepository)this.MemberwiseClone();
        // Reset first, so an original without items yields a clone without items instead of one
        // that shares the original's dictionary.
        clone.items = null;

        if (items != null)
        {
            clone.items = new Dictionary<string, DataItem>(items.Count);
            foreach (var item in items.Values)
            {
                // Keys come from each item's Name, and Dictionary.Add throws if two items carry
                // the same Name.
                clone.items.Add(item.Name, item.Clone(false));
            }
        }

        return clone;
    }

    #endregion

    #region Methods ---------------------------
    /// <summary>
    /// Returns without doing anything when there is no parent or no local item.
    /// </summary>
    public void Fixup()
    {
        if (parent == null)
        {
            return;
        }

        if (items == null)
        {
            return;
        }

        // A copy of the keys is enumerated, so the dictionary itself is not being enumerated while
        // each item is updated.
        foreach (string item in new List<string>(items.Keys))
        {
            this.Fixup(item);
        }
    }

    /// <summary>
    /// 如果是继承，则将允许继承的属性设置为与父项属性相同。
    /// </summary>
    public void Fixup(string name)
    {
        // Only names that some ancestor also holds are processed.
        if (!this.IsInherited(name))
        {
            return;
        }

        // Non-null is assumed because IsInherited found the name in an ancestor and GetItem falls
        // back to ancestors; GetItem has already applied CheckInherit before InheritMeta runs.
        var item = GetItem(name)!;

        var parentItem = GetParentItem(name);
        item.InheritMeta(parentItem);
    }

    public void Clear()
    {
        // Only local items are cleared, and Reset is raised whenever the dictionary exists, even
        // if it was already empty.
        if (this.items != null)
        {
            items.Clear();
            CollectionChanged?.Invoke(this, new NotifyNamedCollectionChangedEventArgs(NotifyNamedCollectionChangedAction.Reset));
        }
    }

    public IEnumerable<string> GetCategories()
    {
        return GetCategories(null, true);
    }

    public IEnumerable<string> GetCategories(bool all)
    {
        return GetCategories(null, all);
    }

    public IEnumerable<string> GetCategories(String? dataSourceName)
    {
        return GetCategories(dataSourceName, true);
    }

    /// <summary>
    /// Runs lazily as an iterator and yields each category once, local items first and then each
    /// ancestor from nearest to farthest. For example, local categories A, B, A and a parent with
    /// B, C yield A, B, C.
    /// </summary>
    public IEnumerable<string> GetCategories(string? dataSourceName, bool all)
    {
        var set = new HashSet<string>();
        // An empty data source name is turned into null, which means no data source filter.
        if (String.IsNullOrEmpty(dataSourceName))
        {
            dataSourceName = null;
        }

        foreach (var item in Items.Values)
        {
            if (!set.Contains(item.Category))
            {
                if ((dataSourceName == null) || item.IsDataSourceUsed(dataSourceName))
                {
                    set.Add(item.Category);
                    yield return item.Category;
                }
            }
        }

        if (all)
        {
            // Ancestor items already hidden by a local item of the same name are still checked
            // here, since only categories are compared.
            DataItemRepository? parent = this.parent;
            while (parent != null)
            {
                foreach (var item in parent.Items.Values)
                {
                    if (!set.Contains(item.Category))
                    {
                        if ((dataSourceName == null) || item.IsDataSourceUsed(dataSourceName))
                        {
                            set.Add(item.Category);
                            yield return item.Category;
                        }
                    }
                }

                parent = parent.parent;
            }
        }
    }

    public IEnumerable<String> GetItemList()
    {
        return GetItemList(true);
    }

    public IEnumerable<String> GetItemList(bool all)
    {
        // The HashSet drops names repeated across levels and is returned itself, so the order of
        // names is not guaranteed.
        var sets = new HashSet<String>();
        GetItemList(null, sets, false, all);
        return sets;
    }

    public IEnumerable<String> GetItemList(String? category)
    {
        return GetItemList(category, true);
    }

    public IEnumerable<String> GetItemList(String? category, bool all)
    {
        var sets = new HashSet<String>();
        GetItemList(category, sets, false, all);
        return sets;
    }

    public IEnumerable<String> GetItemListByDataSource(String? category)
    {
        return GetItemListByDataSource(category, true);
    }

    /// <summary>
    /// The parameter named category is passed as a data source name, because ds is true.
    /// </summary>
    public IEnumerable<String> GetItemListByDataSource(String? category, bool all)
    {
        var sets = new HashSet<String>();
        GetItemList(category, sets, true, all);
        return sets;
    }

    /// <summary>
    /// 获取项目列表。注意，如果是ds=true，则 category为DataSourceName。
    /// </summary>
    private void GetItemList(String? category, ISet<string> sets, bool ds, bool all)
    {
        if (items != null)
        {
            foreach (var item in items.Values)
            {
                // A null category matches every item in both modes; with ds true an item matches
                // when it uses that data source, and otherwise its Category must equal the given
                // value exactly.
                if (category == null || (ds && item.IsDataSourceUsed(category)) || (!ds && item.Category == category))
                {
                    sets.Add(item.Name);
                }
            }
        }

        if (all)
        {
            // Each ancestor is called with the same all flag and so walks its own parents too; the
            // set keeps a name only once.
            for (DataItemRepository? p = this.parent; p != null; p = p.parent)
            {
                p.GetItemList(category, sets, ds, all);
            }
        }
    }

    public IEnumerable<DataItem> GetItems()
    {
        return GetItems(true);
    }

    /// <summary>
    /// 如果all为true，则返回的是包括父仓库的数据项列表；如果是false则仅是当前仓库的数据项。
    /// </summary>
    public IEnumerable<DataItem> GetItems(bool all)
    {
        // Local items are yielded as stored, without CheckInherit.
        if (items != null)
        {
            foreach (var item in items.Values)
            {
                yield return item;
            }
        }

        if (all)
        {
            var hashset = new HashSet<String>();
            DataItemRepository? parent = this.parent;
            while (parent != null)
            {
                foreach (var item in parent.Items.Values)
                {
                    // An ancestor item is skipped when the name is defined locally or at a nearer
                    // ancestor. Example: local X, parent X and Y, grandparent Y and Z yields local
                    // X, the parent's Y and the grandparent's Z.
                    if (!Contains(item.Name) && !hashset.Contains(item.Name))
                    {
                        hashset.Add(item.Name);
                        yield return item;
                    }
                }

                parent = parent.parent;
            }
        }
    }

    /// <summary>
    /// Only local items are changed, by exact ordinal comparison, and the result is true in every
    /// case.
    /// </summary>
    public bool ChangeCategory(String oldCategory, String newCategory)
    {
        foreach (var item in Items.Values)
        {
            if (String.Equals(item.Category, oldCategory))
            {
                item.Category = newCategory;
            }
        }

        return true;
    }

    public bool ChangeDataSource(String oldDataSource, String newDataSource)
    {
        foreach (var item in this.Items.Values)
        {
            // OfType keeps only DataAction instances, so other action kinds in the list, such as
            // references, are left untouched.
            foreach (var action in item.Actions.OfType<DataAction>())
            {
                if (String.Equals(action.DataSource, oldDataSource))
                {
                    action.DataSource = newDataSource;
                }

                // Commands are renamed on their own, whether or not their action's DataSource
                // matched.
                foreach (var command in action.Commands)
                {
                    if (String.Equals(command.DataSource, oldDataSource))
                    {
                        command.DataSource = newDataSource;
                    }
                }
            }
        }

        return true;
    }

    /// <summary>
    /// 检查所有类别中是否有指定的数据源的使用。 dataSourceName只需要DataSource名称即可（忽略.Action部分）。
    /// </summary>
    public bool IsDataSourceUsed(String dataSourceName, bool all = true)
    {
        // Both null and empty throw ArgumentNullException.
        if (String.IsNullOrEmpty(dataSourceName))
        {
            throw new ArgumentNullException(nameof(dataSourceName));
        }

        // Text after the last dot is cut off, so "Orders.Select" becomes "Orders" and "a.b.c"
        // becomes "a.b"; a name with no dot or with its only dot first is left whole.
        int p = dataSourceName.LastIndexOf('.');
        if (p > 0)
        {
            dataSourceName = dataSourceName.Substring(0, p);
        }

        // GetItems yields items as stored, so CheckInherit is not applied during this check.
        foreach (var item in GetItems(all))
        {
            if (item.IsDataSourceUsed(dataSourceName))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// True when the name is held locally or by any ancestor.
    /// </summary>
    public bool ContainsItem(String name)
    {
        if (Contains(name))
        {
            return true;
        }

        for (DataItemRepository? p = this.parent; p != null; p = p.parent)
        {
            if (p.ContainsItem(name))
            {
                return true;
            }
        }

        return false;
    }

    public DataItem? GetItem(String name)
    {
        return GetItem(name, true);
    }

    public DataItem? GetItem(String name, bool up)
    {
        // Items is used here, so a lookup allocates the local dictionary; ancestors are searched
        // only when the name is missing locally and up is true.
        if (!Items.TryGetValue(name, out var item) && up)
        {
            for (DataItemRepository? p = this.parent; p != null; p = p.parent)
            {
                // The ancestor is queried with up set, so it searches its own parents and applies
                // its own CheckInherit.
                item = p.GetItem(name);
                if (item != null)
                {
                    break;
                }
            }
        }

        // This runs for both local and ancestor results, and returns null unchanged.
        CheckInherit(item);
        return item;
    }

    /// <summary>
    /// Finds the nearest ancestor's item of this name, skipping this repository; returns null when
    /// there is no parent or no match.
    /// </summary>
    private DataItem? GetParentItem(String name)
    {
        DataItem? item = null;
        for (DataItemRepository? p = this.parent; p != null; p = p.parent)
        {
            item = p.GetItem(name);
            if (item != null)
            {
                break;
            }
        }

        return item;
    }

    /// <summary>
    /// Looks only at ancestors; a local item of the same name does not count.
    /// </summary>
    private bool ContainParentItem(String name)
    {
        for (DataItemRepository? p = this.parent; p != null; p = p.parent)
        {
            if (p.ContainsItem(name))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 如果是继承的对象，那么将继承父项 的行为。
    /// </summary>
    private DataItem? CheckInherit(DataItem? item)
    {
        //如果item 存在且是继承的
        if (item == null)
        {
            return null;
        }

        if (this.parent == null)
        {
            return item;
        }

        var parentItem = GetParentItem(item.Name);
        // When the item itself came from an ancestor, GetParentItem finds that same object, so it
        // is returned untouched.
        if (parentItem == null || ReferenceEquals(item, parentItem))
        {
            return item;
        }

        // Items that carry their own metadata keep it; the others receive a clone of the parent's
        // metadata, with some local values kept.
        if (!item.HasMetaInfo)
        {
            var meta = item.MetaInfo;
            if (meta == null)
            {
                // A blank meta is created so the override checks below have something to read; the
                // item's MetaInfo is replaced on the next step anyway.
                meta = item.MetaInfo = new DataMetaInfo(item.Name);
            }

            // The parent's metadata is cloned, so changes to this item do not reach the parent
            // item.
            item.MetaInfo = parentItem.MetaInfo.Clone();
            //如果存在View扩展数据库，则保留
            if (meta.HasViewItems)
            {
                if (item.MetaInfo.ViewInfo == null)
                {
                    item.MetaInfo.ViewInfo = meta.ViewInfo;
                }
                else
                {
                    // View item names from the parent win, and local ones are added only if new.
                    // Example: parent A, B and local B, C give A, B, C with B from the parent.
                    // ToDictionary throws if the parent's view items repeat a name.
                    var set = item.MetaInfo.ViewItems.ToDictionary(x => x.Name);
                    foreach (var overrideViewItem in meta.ViewItems)
                    {
                        if (!set.ContainsKey(overrideViewItem.Name))
                        {
                            item.MetaInfo.ViewItems.Add(overrideViewItem);
                        }
                    }
                }
            }

            // Non-empty local display and ToString expressions replace the inherited ones.
            if (!String.IsNullOrEmpty(meta.DebuggerDisplay))
            {
                item.MetaInfo.DebuggerDisplay = meta.DebuggerDisplay;
            }

            if (!String.IsNullOrEmpty(meta.ToStringExpr))
            {
                item.MetaInfo.ToStringExpr = meta.ToStringExpr;
            }
        }

        // Actions are inherited for every item that has a different ancestor counterpart, whether
        // or not its metadata was replaced above.
        item.InheritAction(parentItem, false);
        return item;
    }

    /// <summary>
    /// Only a local name clash blocks the add, so an item may shadow an ancestor's item of the same
    /// name; the Add event fires only on success.
    /// </summary>
    public bool AddItem(DataItem item)
    {
        if (AddItemCore(item))
        {
            CollectionChanged?.Invoke(this, new NotifyNamedCollectionChangedEventArgs(NotifyNamedCollectionChangedAction.Add, item.Name, item));
            return true;
        }

        return false;
    }

    private bool AddItemCore(DataItem item)
    {
        if (Contains(item.Name))
        {
            return false;
        }

        if (this.items == null)
        {
            this.items = new Dictionary<string, DataItem>();
        }

        // The key is the item's Name at the time of adding; changing Name directly afterwards does
        // not move the entry, unlike RenameItem.
        this.items[item.Name] = item;
        return true;
    }

    public bool RemoveItem(String name)
    {
        // GetItem also finds ancestor items, but only a local entry can be removed, so a name held
        // only by an ancestor returns false with no event.
        var item = GetItem(name);
        if (item != null)
        {
            if (RemoveItemCore(name))
            {
                CollectionChanged?.Invoke(this,
                    new NotifyNamedCollectionChangedEventArgs(NotifyNamedCollectionChangedAction.Remove, item.Name, item));
                return true;
            }
        }

        return false;
    }

    private bool RemoveItemCore(string name)
    {
        return this.items != null && this.items.Remove(name);
    }

    public bool RenameItem(String oldName, String newName)
    {
        // The same name returns true with no change and no event.
        if (string.Equals(oldName, newName))
        {
            return true;
        }

        // Names that an ancestor holds cannot be renamed, and the new name is checked only against
        // local items.
        if (ContainParentItem(oldName) || Contains(newName))
        {
            return false;
        }

        // Since no ancestor holds oldName, any item found here is this repository's own.
        var item = GetItem(oldName);
        if (item != null)
        {
            RemoveItemCore(oldName);
            item.Name = newName;
            Items[newName] = item;
            CollectionChanged?.Invoke(this,
                new NotifyNamedCollectionChangedEventArgs(NotifyNamedCollectionChangedAction.Rename, oldName, item, newName,
                    item));
            return true;
        }


        return false;
    }

    public bool Update(String name, DataItem item)
    {
        // Fails when the new item carries a different name that is already used locally.
        if (!string.Equals(name, item.Name) && Contains(item.Name))
        {
            return false;
        }

        // If name exists only in an ancestor, oldItem is that ancestor's item, nothing local is
        // removed, and the new item is added locally. Example: Update("A", item named "B") with
        // local A and no local B removes A, stores B, and returns true.
        DataItem? oldItem = GetItem(name);
        if (oldItem != null)
        {
            RemoveItemCore(name);
        }

        if (AddItemCore(item))
        {
            // The Replace event carries name as both old and new name, even when the stored item's
            // name differs.
            CollectionChanged?.Invoke(this,
                new NotifyNamedCollectionChangedEventArgs(NotifyNamedCollectionChangedAction.Replace, name, oldItem, name, item));
            return true;
        }

        return false;
    }

    /// <summary>
    /// Checks only this repository's own dictionary.
    /// </summary>
    private bool Contains(String name)
    {
        return this.items != null && this.items.ContainsKey(name);
    }

    public bool IsInherited(String name)
    {
        // True whenever an ancestor holds the name, even if it is also overridden locally.
        return ContainParentItem(name);
    }

    #region 不可编辑数据项查询

    /// <summary>
    /// 根据数据项的名称判断该数据项是否可以编辑。
    /// 一个数据项是否可以编辑，是要数据项编辑器权限和当前用户权限（开发模式）的
    /// 这里仅是基于编辑器权限的判断。
    /// </summary>
    public bool IsEditable(string fullName)
    {
        // Only items that come from an ancestor with no local copy are read-only; unknown names
        // count as editable.
        return GetInheritance(fullName) != InheritanceType.Inherited;
    }

    /// <summary>
    /// 获取数据项的继承类型。
    /// </summary>
    public InheritanceType GetInheritance(string name)
    {
        // Both ancestor and local give Override, ancestor only gives Inherited, and all other
        // cases, including unknown names, give None.
        if (IsInherited(name))
        {
            if (Contains(name))
            {
                return InheritanceType.Override;
            }

            return InheritanceType.Inherited;
        }

        return InheritanceType.None;
    }

    /// <summary>
    /// 使数据项工作在不继承状态。数据项的继承状态像ActiveActionName一样，确定为继承的，那么就不能编辑。
    /// 下面是通过破坏继承的方式使其达到可编辑状态。
    /// </summary>
    public void BreakInheritance(String name)
    {
        // GetItem may return an ancestor's object, and the replacement below is done on whatever
        // object it returns.
        DataItem? item = GetItem(name);
        if (item == null)
        {
            return;
        }

        if (!item.HasActions)
        {
            return;
        }

        // The active action is read before the list changes, so it can be selected again by name
        // once its reference has been replaced by a copy.
        IDataAction? activeAction = item.ActiveAction;
        // An index loop is used because list entries are assigned while iterating.
        for (int i = 0; i < item.Actions.Count; i++)
        {
            var action = item.Actions[i];
            if (action is DataActionReference)
            {
                item.Actions[i] = ((DataActionReference)action).UnderlyingAction.Clone();
            }
        }

        if (activeAction != null)
        {
            item.SetActiveAction(activeAction.Name);
        }
    }

    #endregion

    #region Tools ----------------
    /// <summary>
    /// 是否隐藏。这种模式下，用户不可见项。
    /// </summary>
    public bool IsHidden(string name)
    {
        var item = GetItem(name);
        if (item == null)
        {
            // A name that cannot be found counts as hidden.
            return true;
        }

        return item.Hidden;
    }

    public DataTable? GetSchema(string name)
    {
        var item = GetItem(name);
        if (item == null)
        {
            return null;
        }

        return item.Schema;
    }

    public DataMetaInfo? GetMeta(string name)
    {
        var item = GetItem(name);
        if (item == null)
        {
            return null;
        }

        return item.MetaInfo;
    }

    public void Fixup(DataItemRepository full)
    {
        // Names come from the whole chain, but editable names are either local only or overridden
        // locally, so GetItem below returns this repository's own item.
        var names = this.GetItemList().ToArray();
        if (names.Length == 0)
        {
            return;
        }

        foreach (var name in names)
        {
            if (!IsEditable(name))
            {
                continue;
            }
            var mt = GetMeta(name);
            var mo = full.GetMeta(name);
            if (mo == null)
            {
                continue;
            }

            bool needsFix = false;
            // Stops at the first local property that is missing from the reference metadata or
            // that FixTo rejects.
            foreach (var pt in mt.Properties)
            {
                var po = mo.Properties[pt.Name];
                if (po == null || !pt.FixTo(po))
                {
                    needsFix = true;
                    break;
                }
            }

            if (needsFix)
            {
                // The replacement is built from the reference metadata, not the local one.
                var m = FixMeta(mt, mo);
                if (m != null)
                {
                    GetItem(name).MetaInfo = m;
                }
            }
        }
    }

    public void FixupSchemas(DataItemRepository full)
    {
        // Same scheme as the metadata Fixup above, but compares columns, and the result replaces
        // the item's metadata built from the corrected table.
        var names = this.GetItemList().ToArray();
        if (names.Length == 0)
        {
            return;
        }

        foreach (var name in names)
        {
            if (!IsEditable(name))
            {
                continue;
            }
            var t = GetSchema(name);
            var o = full.GetSchema(name);
            if (o == null)
            {
                continue;
            }

            bool needsFix = false;
            foreach (DataColumn col in t.Columns)
            {
                var c = o.Columns[col.ColumnName];
                // Any column missing from the reference schema or rejected by Tools.FixDataColumn
                // marks the whole item for rebuilding.
                if (c == null || !Tools.FixDataColumn(col, c))
                {
                    needsFix = true;
                    break;
                }
            }

            if (needsFix)
            {
                GetItem(name).MetaInfo = FixSchema(t, o).ToDataMetaInfo();
            }
        }
    }

    /// <summary>
    /// Copies the reference table's structure and drops the columns that target lacks unless they
    /// belong to the primary key. Example: reference Id (key), Name, Price with target Name gives
    /// Id, Name.
    /// </summary>
    private DataTable FixSchema(DataTable target, DataTable refer)
    {
        var clone = refer.Clone();
        List<DataColumn>? keys = null;
        // DataTable.PrimaryKey returns an empty array when no key is set, so keys ends up as an
        // empty list.
        if (clone.PrimaryKey != null)
        {
            keys = new(clone.PrimaryKey);
        }
        foreach (DataColumn R in refer.Columns)
        {
            if (!target.Columns.Contains(R.ColumnName))
            {
                // Key columns are matched by name because the clone's columns are different
                // objects from the reference table's.
                if (keys == null || !keys.Exists(k => k.ColumnName == R.ColumnName))
                {
                    clone.Columns.Remove(R.ColumnName);
                }
            }
        }

        return clone;
    }

    private DataMetaInfo FixMeta(DataMetaInfo target, DataMetaInfo refer)
    {
        var clone = refer.Clone();
        List<PropertyMeta> keys = new List<PropertyMeta>(clone.GetKeys());
        // Properties are removed only when the clone has at least one key; without keys, the full
        // copy of refer is returned.
        if (keys.Count > 0)
        {
            foreach (var R in refer.Properties)
            {
                if (!target.Properties.Contains(R.Name))
                {
                    if (!keys.Contains(R))
                    {
                        clone.Properties.Remove(R.Name);
                    }
                }
            }
        }

        return clone;
    }

    #endregion

    #endregion

    #region IDataItemProvider -------------

    public ILocalAccessor LocalAccessorFor(String name, object db)
    {
        // db must implement ILocalStorage; any other value, including null, throws
        // ArgumentException.
        if (db == null || !(db is ILocalStorage))
        {
            throw new ArgumentException("local storage information not provided.");
        }

        var item = GetItem(name);
        if (item == null)
        {
            throw new ArgumentException(" '" + name + "' not found.");
        }

        return new LocalAccessor(item, (ILocalStorage)db);
    }

    public IDataAccessor DataAccessorFor(string name, IDataSourceProvider sourceProvider, string condition)
    {
        var item = GetItem(name);
        if (item == null)
        {
            throw new ArgumentException(" '" + name + "' not found.");
        }

        // The condition selects the item's action, and the call fails when that action yields no
        // DataAction.
        var action = DataUtil.GetDataAction(item.GetAction(condition));
        if (action == null)
        {
            throw new ArgumentException(" '" + name + "'  has no data action.");
        }

        // The data source is resolved before the accessor is built, so a missing source fails here
        // with its name in the message.
        if (sourceProvider.GetDataSource(action.DataSource) == null)
        {
            throw new ArgumentException(" '" + action.DataSource + "' not found.");
        }

        return action.CreateAccessor(item, sourceProvider, null, false);
    }

    public IDataAccessor DataAccessorFor(string name, IDataSourceProvider sourceProvider, string? dataSourceItem = null,
        string? condition = null)
    {
        // Without a sub item, this goes straight to the three-parameter overload with the given
        // provider.
        if (String.IsNullOrEmpty(dataSourceItem))
        {
            return this.DataAccessorFor(name, sourceProvider, condition);
        }

        // Otherwise the provider is wrapped so sources are resolved through the named sub item,
        // and the three-parameter overload is used with the wrapper.
        var subProvider = new SubItemDataSourceProvider(sourceProvider, dataSourceItem);
        return DataAccessorFor(name, subProvider, condition);
    }

    #endregion

    #region INotifyNamedCollectionChanged -----------------

    [field: NonSerialized]
    public event NotifyNamedCollectionChangedEventHandler? CollectionChanged;

    #endregion

    #region IDisposable ----------------
    /// <summary>
    /// Only the parent link and the dictionary reference are dropped; items are not disposed,
    /// events stay subscribed, and later use of Items creates a new empty dictionary.
    /// </summary>
    public void Dispose()
    {
        this.parent = null;
        this.items = null;
    }

    #endregion

    #region IO ------------------

    /// <summary>
    /// Writes one file per item name across the whole chain, named after the item with a .csv
    /// extension; File.Create overwrites existing files.
    /// </summary>
    public void ExportCsv(object db, string dir, IProgressMonitor? monitor = null)
    {
        if (!Directory.Exists(dir))
        {
            Directory.CreateDirectory(dir);
        }

        foreach (string path in GetItemList())
        {
            if (monitor != null)
            {
                monitor.Info(string.Format("{0} exprot to csv ...", path));
            }

            // The usings unwind in reverse, so the accessor is disposed first, then the writer
            // flushes into the stream, and the stream closes last.
            using (var fs = File.Create(Path.Combine(dir, path + ".csv")))
            using (var sw = new StreamWriter(fs))
            using (var acc = this.LocalAccessorFor(path, db))
            {
                acc.ExportCsv(sw, null, true);
            }
        }
    }

    #endregion

    #region  ICustomTypeDescriptor --------------

    /// <summary>
    /// Passed as db by the property descriptors below, so it must implement ILocalStorage before
    /// any item property is read or written.
    /// </summary>
    [field: NonSerialized] public object? StorageObject { get; set; }

    AttributeCollection ICustomTypeDescriptor.GetAttributes()
    {
        return TypeDescriptor.GetAttributes(this);
    }

    string? ICustomTypeDescriptor.GetClassName()
    {
        return TypeDescriptor.GetClassName(this);
    }

    string? ICustomTypeDescriptor.GetComponentName()
    {
        return TypeDescriptor.GetComponentName(this);
    }

    TypeConverter ICustomTypeDescriptor.GetConverter()
    {
        // Passing true makes TypeDescriptor use the type's default metadata instead of calling
        // back into this implementation, which would recurse.
        return TypeDescriptor.GetConverter(this, true);
    }

    EventDescriptor? ICustomTypeDescriptor.GetDefaultEvent()
    {
        return TypeDescriptor.GetDefaultEvent(this, true);
    }

    PropertyDescriptor? ICustomTypeDescriptor.GetDefaultProperty()
    {
        return TypeDescriptor.GetDefaultProperty(this, true);
    }

    object? ICustomTypeDescriptor.GetEditor(Type editorBaseType)
    {
        return TypeDescriptor.GetEditor(this, editorBaseType, true);
    }

    EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
    {
        return TypeDescriptor.GetEvents(this, true);
    }

    EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[]? attributes)
    {
        return TypeDescriptor.GetEvents(this, attributes, true);
    }

    PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
    {
        // The attribute filter is not applied; both overloads return the same cached collection.
        return ((ICustomTypeDescriptor)this).GetProperties(null);
    }

    PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[]? attributes)
    {
        if (this.descriptors == null)
        {
            // One descriptor is created for each item name in the whole chain, taken from the
            // unordered set that GetItemList returns.
            var names = GetItemList().ToArray();
            var descriptors = new PropertyDescriptor[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                descriptors[i] = new DataItemDescriptor(names[i]);
            }

            this.descriptors = new PropertyDescriptorCollection(descriptors);
        }

        return this.descriptors;
    }

    object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor? pd)
    {
        return this;
    }

    /// <summary>
    /// Presents one repository item as a read-write DataTable property whose value comes from local
    /// storage through StorageObject.
    /// </summary>
    private sealed class DataItemDescriptor : PropertyDescriptor
    {
        internal DataItemDescriptor(string name) : base(name, null)
        {
        }

        public override Type ComponentType
        {
            get { return typeof(DataItemRepository); }
        }

        public override bool IsReadOnly
        {
            get { return false; }
        }

        public override Type PropertyType
        {
            get { return typeof(DataTable); }
        }

        public override bool CanResetValue(object component)
        {
            return false;
        }

        /// <summary>
        /// Each read opens a new accessor and queries a new table; LocalAccessorFor throws when
        /// StorageObject is not ILocalStorage or the item name no longer resolves.
        /// </summary>
        public override object? GetValue(object? component)
        {
            DataItemRepository repository = (DataItemRepository)component!;
            using (var acc = repository.LocalAccessorFor(this.Name, repository.StorageObject!))
            {
                return acc.QueryTable();
            }
        }

        public override void ResetValue(object component)
        {
        }

        /// <summary>
        /// The value is cast to DataTable and saved through a new accessor that is disposed right
        /// after.
        /// </summary>
        public override void SetValue(object? component, object? value)
        {
            DataItemRepository repository = (DataItemRepository)component!;
            using (var acc = repository.LocalAccessorFor(this.Name, repository.StorageObject!))
            {
                acc.Save((DataTable)value!);
            }
        }

        /// <summary>
        /// Returning false keeps designers from persisting table contents through this property.
        /// </summary>
        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }
    }
    #endregion
}
