/*
 * Wraps data-mart model nodes as explorer tree items and keeps the editable parts of the tree
 * apart from the read-only mirrors that are generated from other project content. Root marts named
 * InputMart, TempMart and OutputMart regenerate their children on refresh. They copy model input
 * or output repositories into a "<MODEL>" folder and data-class items marked as containers into
 * matching folders. A root item subscribes to project change events while attached, so renames,
 * content edits and collection changes elsewhere update the read-only mirrors in place. User
 * actions such as adding, renaming, opening, dragging and pasting check read-only, VModel and lock
 * flags, and check name uniqueness, before they touch the model entry and its tree item together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alrizo.Task.Execution.Design.Extension;
using Alrizo.Task.Execution.Design.ExplorerTree;
using Alrizo.Task.Execution.Design.Projects;

namespace Alrizo.Task.Execution.Design.DataModel;



/// <summary>
/// Represents a my data item in an explorer tree.
/// </summary>
public class DataMartProjectItem : FExtProjectItem {
    /// <summary>
    /// A folder can always be expanded, even when it is empty; an object can be expanded only when
    /// its entry has children.
    /// </summary>
    public override bool IsExpandable => IsFolderItem || Entry.HasChildren;

    /// <summary>
    /// Folders accept new children when they are not read-only, or when they are read-only but
    /// editable (not VModel and not locked). This means generated read-only class folders still
    /// accept additions unless they are locked.
    /// </summary>
    public override bool CanAddFolder => IsFolderItem && (!IsReadOnly || IsEditable);
    public override bool CanAddItem => IsFolderItem && (!IsReadOnly || IsEditable);

    public override bool CanRename => !IsReadOnly;

    /// <summary>
    /// The "as" cast yields null when the base entry is not a data-mart item; FolderItem and
    /// ObjectItem likewise yield null for the other kind.
    /// </summary>
    public FDataMartItem Entry => base.Entry as FDataMartItem;
    public FDataMartFolder FolderItem => Entry as FDataMartFolder;
    public FDataMartObject ObjectItem => Entry as FDataMartObject;

    public bool IsFolderItem => Entry is FDataMartFolder;
    public bool IsObjectItem => Entry is FDataMartObject;

    public bool IsReadOnly => Entry.IsReadOnly;
    public bool IsVModel => Entry.IsVModel;

    private bool IsMart => Entry is FDataMartRoot;

    /// <summary>
    /// Only read by the add checks; a VModel or locked entry blocks additions even under a
    /// read-only folder.
    /// </summary>
    private bool IsEditable => !IsVModel && !Entry.IsLock;

    /// <summary>
    /// Walks up from this entry through Parent links and returns the nearest root, which may be
    /// this entry itself. It returns null when no ancestor is a root.
    /// </summary>
    public FDataMartRoot Mart {
        get {
            for (FENode node = Entry; node != null; node = node.Parent) {
                if (node is FDataMartRoot m)
                    return m;
            }
            return null;
        }
    }
    public override bool IsSortChildren => true;

    /// <summary>
    /// Sort priority puts roots first (100), folders last (-10) and read-only non-folder entries at
    /// -1; other objects keep the default. The same test fills both flags, so a read-only object
    /// can be dragged and copied but a read-only folder or any root cannot.
    /// </summary>
    public DataMartProjectItem(FENode entry) : base(entry) {
        if (IsMart)
            this.Priority = 100;
        else if (IsFolderItem)
            this.Priority = -10;
        else if (IsReadOnly)
            this.Priority = -1;
        this.SetFlags(VProjectItemFlags.IsDragSource, (!IsMart && (!IsReadOnly || !IsFolderItem)));
        this.SetFlags(VProjectItemFlags.IsCopyable, (!IsMart && (!IsReadOnly || !IsFolderItem)));
    }


    /// <summary>
    /// A root rebuilds its generated children in the model first, so the base refresh then builds
    /// tree items from the updated entries.
    /// </summary>
    public override void Refresh(bool refresh = false) {
        if (IsMart) {
            this.Generate();
        }
        base.Refresh(refresh);
    }

    /// <summary>
    /// Only acts on the container of all marts; it refreshes its InputMart and TempMart children
    /// when they exist and leaves OutputMart alone.
    /// </summary>
    internal void RefreshInput() {
        if (!(Entry is FDataMarts))
            return;
        var input = this.FindItem<DataMartProjectItem>((f) => f.Name == "InputMart");
        if (input != null)
            input.Refresh();
        var temp = this.FindItem<DataMartProjectItem>((f) => f.Name == "TempMart");
        if (temp != null)
            temp.Refresh();
    }

    internal void RefreshAll() {
        if (!(Entry is FDataMarts))
            return;
        foreach (var m in this.ChildItems) {
            m.Refresh();
        }
    }

    /// <summary>
    /// Old items are keyed by their entry, so a child whose entry is still present keeps its
    /// existing tree item and is only refreshed. Roots run this even without children because
    /// generation may have just added some.
    /// </summary>
    protected override void CreateChildItems(List<VProjectItem> oldItems) {
        if (Entry.HasChildren || IsMart) {
            var fe = Entry;
            var dict = oldItems.SafeToDictionary<FENode, DataMartProjectItem>((f) => f.Entry);
            foreach (var entry in fe.Children) {
                AddOrUpdateChild(dict, entry);
            }
        }
        BaseCreateChildItems();
    }
    /// <summary>
    /// The dictionary may be null; in that case every entry gets a new wrapper item.
    /// </summary>
    void AddOrUpdateChild(Dictionary<FENode, DataMartProjectItem> dict, FENode entry) {
        DataMartProjectItem item;
        if (dict != null && dict.TryGetValue(entry, out item)) {
            var supItem = AddChildItem(item);
            supItem.Refresh();
            return;
        }
        AddChildItem(new DataMartProjectItem(entry));
    }
    /// <summary>
    /// Returns true only when this item is not a folder.
    /// </summary>
    public override bool CallOpenAfterAddItem() => !IsFolderItem;
    public override VProjectItem AddItem() {
        // The object is created by the virtual AddObject below, which asks the editor service for
        // it.
        if (Entry == null) return null;
        return AddObject();
    }
    public override VProjectItem AddFolder() {
        if (!IsFolderItem) return null;

        // The prompt checks each typed name against folder duplicates. A cancelled prompt, an
        // empty name or a missing editor service all give null, and then nothing is added.
        string text = this.Project.GetService<IFxEditorService>()?.Prompt(
                "Add Group", "Enter the group name", (n) => CheckDuplicated(n, true));
        if (String.IsNullOrEmpty(text))
            return null;
        return AddFolder(text);
    }

    /// <summary>
    /// EnsureChildren runs before the entry is added, so the child item list exists when the new
    /// wrapper is appended. The model entry and the tree item are added together so they stay
    /// paired.
    /// </summary>
    DataMartProjectItem AddFolder(string folderName, bool isReadOnly = false) {
        var fe = Entry;
        var entry = new FDataMartFolder(folderName) { IsReadOnly = isReadOnly };
        EnsureChildren(true);
        fe.AddChild(entry, true);
        var newItem = new DataMartProjectItem(entry);
        AddChildItem(newItem);
        return newItem;
    }
    protected virtual VProjectItem AddObject() {
        // The editor builds the object and validates its name against all objects in the mart; a
        // null result means nothing was created.
        var entry = Project.GetService<IFxEditorService>().NewMartObject((n) => CheckDuplicated(n, false));
        if (entry == null) return null;
        var fe = Entry;
        EnsureChildren(true);
        fe.AddChild(entry, true);
        var newItem = new DataMartProjectItem(entry);
        AddChildItem(newItem);
        return newItem;
    }


    /// <summary>
    /// Used by UpdateCollection to place generated mirrors, which callers mark read-only and
    /// possibly VModel.
    /// </summary>
    DataMartProjectItem AddObject(string objectName, bool isReadOnly = false, bool isVModel = false) {
        var fe = Entry;
        var entry = new FDataMartObject(objectName) { IsReadOnly = isReadOnly, IsVModel = isVModel };
        EnsureChildren(true);
        fe.AddChild(entry, true);
        var newItem = new DataMartProjectItem(entry);
        AddChildItem(newItem);
        return newItem;
    }
    /// <summary>
    /// Folder names go to the base check with a null collection. Object names are checked against
    /// every object under the root item, so object names must be unique across the whole mart tree,
    /// not just within one folder. An empty message means the name is acceptable.
    /// </summary>
    protected string CheckDuplicated(string name, bool isFolder) {
        if (isFolder)
            return CheckDuplicated(name, null);
        var mar = this.GetRoot<DataMartProjectItem>();
        return CheckDuplicated(name, mar.GetObjectItems());
    }

    public override bool Rename(string newText) {

        // A non-empty message means the name is taken or invalid; it is reported below and the
        // rename is refused.
        var message = CheckDuplicated(newText, IsFolderItem);
        if (String.IsNullOrEmpty(message)) {

            string oldName = this.Name;
            if (!IsFolderItem) {
                // For objects, references under this mart's name are renamed first. If the
                // refactor service reports failure, the item keeps its old name. When no refactor
                // service exists, the rename goes ahead without it.
                var refactor = Project.GetService<IRefactorService>();
                if (refactor != null) {
                    var renames = new Dictionary<string, string> { { oldName, newText } };
                    if (!refactor.RenameProperty(this, this.Mart.Name, renames))
                        return false;
                }
            }
            // Both the tree item and the model entry take the new name so they stay in sync.
            Name = newText;
            if (Entry != null)
                Entry.Name = newText;
            this.ExecTool();
            return true;
        }
        this.Project.GetService<IFxEditorService>().ReportError(message,
            String.Format(Resources.STR_RENAME_SOMETHIING, this.Name), false);
        return false;
    }

    /// <summary>
    /// VModel mirrors point back to the model's Input location under InputMart and to Output under
    /// any other mart; other mirrors point to Custom data classes, looked up by this item's name.
    /// </summary>
    VProjectItem FindOriginal() {
        if (IsVModel)
            return Project.Find(Mart.Name == "InputMart" ? DataMetaLocation.Input : DataMetaLocation.Output, Name);
        return Project.Find(DataMetaLocation.Custom, Name);
    }

    public override bool IsMatchOrContains(string key) {
        if(base.IsMatchOrContains(key)) return true;
        // For read-only mirrors, a key that begins with this name is passed on to the original.
        // For example, an item "Order" with key "OrderLine" asks the original item "Order".
        if (IsReadOnly && key.StartsWith(Name)) {
            var org = FindOriginal();
            if (org != null)
                return org.IsMatchOrContains(key);
        }
        return false;
    }

    public override void Open() {
        if (IsFolderItem) return;
        // A read-only item reveals and opens its original instead of itself. If no original is
        // found, nothing happens, because the edit branch is an else-if.
        if(IsReadOnly) {
            var org = FindOriginal();
            if (org != null) {
                org.EnsureNodeVisible();
                org.Open();
                return;
            }
        }
        else if (this.Project.GetService<IFxEditorService>()
            .EditMartObject(ObjectItem)) {
            SetDirty();
        }
    }

    public override void EditProperties() {
        this.Open();
    }

    /// <summary>
    /// Always null for this item type.
    /// </summary>
    public VxmlDocument Document {
        get { return null; }
    }

    /// <summary>
    /// Yields this item's direct objects first, each followed by its own immediate child items only
    /// (one level down). After that it recurses into each folder. An item without child items
    /// yields nothing.
    /// </summary>
    public IEnumerable<DataMartProjectItem> GetObjectItems() {
        if (!this.HasChildItems) yield break;
        foreach (var item in ChildItems.OfType<DataMartProjectItem>()) {
            if (!item.IsFolderItem) {
                yield return item;

                if (item.HasChildItems) {
                    foreach (var child in item.ChildItems.OfType<DataMartProjectItem>()) {
                        yield return child;
                    }
                }
            }
        }
        foreach (var item in ChildItems.OfType<DataMartProjectItem>()) {
            if (item.IsFolderItem) {
                foreach (var child in item.GetObjectItems())
                    yield return child;
            }
        }
    }
    /// <summary>
    /// Walks a '/'-separated path from this item one folder at a time. For "A/B", it finds folder A
    /// among this item's children and then folder B inside A. With create set, a missing part is
    /// added as a folder carrying the given read-only flag. Without create, the first missing part
    /// ends the walk with null.
    /// </summary>
    DataMartProjectItem FindFolder(string name, bool create = false, bool isReadOnly = false) {
        var fp = this;
        var parts = name.Split('/');
        var count = parts.Length;
        DataMartProjectItem f = null;
        for (int i = 0; i < count; i++) {
            var part = parts[i];
            var last = i == count - 1;
            // Each path part matches only a folder child with that name.
            f = fp.FindItem<DataMartProjectItem>((f) => (f.IsFolderItem) && f.Name == part);
            if (f == null) {
                if (!create) return null;
                f = fp.AddFolder(part, isReadOnly);
            }
            fp = f;
        }
        return fp;
    }
    /// <summary>
    /// Only roots listen to project changes. The handler is removed before the base call and added
    /// again after it, so moving the item never leaves a duplicate or stale subscription on the
    /// project.
    /// </summary>
    protected internal override void SetParent(VProjectItem parentItem) {
        if (IsMart && Project != null)
            Project.ItemChanged -= this.Project_ItemChanged;
        base.SetParent(parentItem);
        if (IsMart && Project != null)
            Project.ItemChanged += this.Project_ItemChanged;
    }

    void Project_ItemChanged(object sender, VProjectItemChangeEventArgs args) {
        // Events pass on when they come from a handled item type, or from a group item;
        // everything else is ignored.
        if (!IsItemEventTarget(args)) {
            if (!IsItemEventTargetAny(args)) return;
        }

        if (args.ProjectItem is DataClassProjectItem dataClass) {
            if (args.Action == VProjectItemChangeAction.PropertyChanged && args.Name == "Name") {
                // For a name change, args.Value holds the old name and the item already carries
                // the new one; they are passed to UpdateName in that order.
                UpdateName(DataMetaLocation.Custom, args.Value.ToString(), args.ProjectItem.Name);
                return;
            }
            if (args.Action == VProjectItemChangeAction.PropertyChanged && args.Name == "Contents") {
                DataClassProjectItem dci = args.ProjectItem as DataClassProjectItem;
                if (dci.IsClassItem) {
                    // True when the class's temporary flag matches this mart: temporary classes
                    // match TempMart and others match every other mart.
                    bool isTemp = dci.ClassItem.Content.IsTemporary == (Name == "TempMart");
                    DataMartProjectItem finds = FindObjectitem(DataMetaLocation.Custom, dci.Name);
                    bool add = finds != null && !isTemp;
                    // Three cases lead to a change. A mirror exists but the class no longer
                    // matches, which removes it. The class matches and is a container with no
                    // mirror yet, which adds one. The class matches but is no longer a container
                    // while a mirror exists, which removes it. The folder path comes from the
                    // class's parent.
                    if (add || (isTemp && dci.ClassItem.Content.GenerateContainer == (finds == null))) {
                        var fet = dci.Parent;
                        UpdateCollection(!add && finds == null ? VProjectItemChangeAction.CollectionAdd : VProjectItemChangeAction.CollectionRemove, fet.GetPath(1), dci.Name);
                        return;
                    }
                }
            }
            return;
        }
        if (args.ProjectItem is VModel.DataItemDocItem dataItem) {
            if (args.Action == VProjectItemChangeAction.PropertyChanged && args.Name == "Name") {
                // Model document renames use the item's meta location; FindObjectitem still
                // matches only by name among read-only objects.
                var loc = args.ProjectItem.GetMetaLocation();
                UpdateName(loc, args.Value.ToString(), args.ProjectItem.Name);
                return;
            }
            if (args.Action == VProjectItemChangeAction.CollectionAdd) {
                // For collection changes, the added or removed class item comes in args.Value and
                // is mirrored under "<MODEL>" with the VModel flag set.
                DataClassProjectItem dci = args.Value as DataClassProjectItem;
                UpdateCollection(args.Action, "<MODEL>", dci.Name, true);
                return;
            }
            if (args.Action == VProjectItemChangeAction.CollectionRemove) {
                DataClassProjectItem dci = args.Value as DataClassProjectItem;
                UpdateCollection(args.Action, "<MODEL>", dci.Name, true);
                return;
            }
            return;
        }
        if (args.ProjectItem is VModel.DataItemGroupItem) {
            // Group membership changes rebuild the tree node's children, or refresh this item when
            // it has no node yet.
            if (args.Action == VProjectItemChangeAction.CollectionAdd || args.Action == VProjectItemChangeAction.CollectionRemove) {
                if (this.ItemNode != null)
                    this.ItemNode.RefreshChildren();
                else
                    this.Refresh();
            }
            return;
        }
    }
    /// <summary>
    /// Returns the first read-only object with this name, in GetObjectItems order; editable objects
    /// with the same name are skipped.
    /// </summary>
    DataMartProjectItem FindObjectitem(DataMetaLocation loc, string name) {
        foreach (var item in GetObjectItems()) {
            if (item.IsReadOnly && item.Name == name) {
                return item;
            }
        }
        return null;
    }
    /// <summary>
    /// Adding builds any missing part of the folder path as read-only folders and then adds a
    /// read-only object. Removing deletes only a read-only child with that name and also drops its
    /// tree node; an editable item with the same name is left in place.
    /// </summary>
    void UpdateCollection(VProjectItemChangeAction action, string folderName, string name, bool isVModel = false) {
        if (action == VProjectItemChangeAction.CollectionAdd) {
            var myFolder = FindFolder(folderName, true, true);
            if (myFolder == null) return;
            myFolder.AddObject(name, true, isVModel);
        }
        else if (action == VProjectItemChangeAction.CollectionRemove) {
            // The path is also created when removing, so a remove for a folder that does not exist
            // leaves an empty read-only folder behind.
            var myFolder = FindFolder(folderName, true, true);
            if (myFolder == null) return;
            var found = myFolder.FindItem(name);
            if (found == null || !(found as DataMartProjectItem).IsReadOnly) return;
            found.Delete();
            if (found.ItemNode != null) {
                found.ItemNode.RemoveNode();
            }
        }
    }
    /// <summary>
    /// Updates the tree item, its model entry and the visible node text together, so the mirror
    /// shows the new name without a refresh.
    /// </summary>
    void UpdateName(DataMetaLocation loc, string oldName, string newName) {
        var found = FindObjectitem(loc, oldName);
        if (found != null) {
            found.Name = newName;
            (found.Entry as FDataMartObject).Name = newName;
            if (found.ItemNode != null) {
                found.ItemNode.Text = newName;
            }
        }
    }
    /// <summary>
    /// OutputMart ignores data-class events, so class objects are mirrored only in InputMart and
    /// TempMart.
    /// </summary>
    bool IsItemEventTarget(VProjectItemChangeEventArgs args) =>
        args.ProjectItem is VModel.DataItemDocItem || (args.ProjectItem is DataClassProjectItem && Name != "OutputMart");
    bool IsItemEventTargetAny(VProjectItemChangeEventArgs args) => args.ProjectItem is VModel.DataItemGroupItem;
    /// <summary>
    /// The drop target is this item when it is a folder, otherwise its parent. Refused cases are:
    /// read-only sources, read-only targets whose name starts with "&lt;" (such as the generated
    /// "&lt;MODEL&gt;" folder), dropping onto itself or onto its current parent, and moving a
    /// folder into its own subtree.
    /// </summary>
    protected virtual bool CanDrop(IVProjectTreeNode node) {
        if (!(node.ProjectItem is DataMartProjectItem)) return false;
        var dfpi = node.ProjectItem as DataMartProjectItem;
        var to = (DataMartProjectItem)(this.IsFolderItem ? this : Parent);
        if (dfpi.IsReadOnly) return false;
        if (to.IsReadOnly && to.Name.StartsWith("<")) return false;
        if (to == dfpi) return false;
        if (to == dfpi.Parent) return false;
        if (dfpi.IsFolderItem && to.IsSameOrChildOf(dfpi))
            return false;
        return true;
    }
    internal override void DragOver(IVProjectTreeNode node, VDragEventArgs e) {
        // When the drop is refused, the effect is left unchanged, which shows that the drop cannot
        // happen.
        if (!CanDrop(node)) return;
        e.Effect = VDragDropEffects.Move;
    }
    internal override void DragDrop(IVProjectTreeNode node, VDragEventArgs e) {
        if (!CanDrop(node)) return;
        var list = new List<IVProjectTreeNode>();
        list.Add(node);
        // A move effect turns the paste into a cut, so the source is removed from its old place.
        Paste(list, e.Effect == VDragDropEffects.Move);
    }
    internal override bool Paste(System.Collections.Generic.IList<IVProjectTreeNode> copies, bool cut) {
        var project = Project;
        // Returns false when no editor service is registered.
        return project.GetService<IFxEditorService>()?.Paste(this, copies, cut) ?? false;
    }
    /// <summary>
    /// Folder names only need to be new among this item's children; object names must be new across
    /// every object of the root mart, as in CheckDuplicated.
    /// </summary>
    public string GetNewName(string name, bool isFolder) {
        if (isFolder)
            return GetNewName(name, ChildItems);
        var mart = this.GetRoot<DataMartProjectItem>();
        return GetNewName(name, mart.GetObjectItems());
    }
    /// <summary>
    /// Only the container of all marts does this: it initializes the model container first and then
    /// generates each mart's mirrors.
    /// </summary>
    internal void Init() {
        if (Entry is FDataMarts fds) {
            fds.Init();
            foreach (var fp in ChildItems.OfType<DataMartProjectItem>()) {
                fp.Generate();
            }
        }
    }
    /// <summary>
    /// InputMart mirrors non-temporary model inputs and classes, TempMart mirrors the temporary
    /// ones, and OutputMart mirrors model outputs only. Any other name only sorts its children.
    /// </summary>
    void Generate() {
        switch (Name) {
            case "InputMart": {
                    this.GenerateInput();
                    this.GenerateMyObjects();
                    break;
                }
            case "TempMart": {
                    this.GenerateInput(true);
                    this.GenerateMyObjects(true);
                    break;
                }
            case "OutputMart": {
                    this.GenerateOutput();
                    break;
                }
        }
        Entry.SortChildren();
    }
    /// <summary>
    /// Clears only the model entry's children of the named child; tree items are rebuilt on the
    /// next refresh.
    /// </summary>
    void ClearFolder(string name) {
        var fp = FindItem<DataMartProjectItem>(name);
        if (fp != null) {
            fp.Entry.Children.Clear();
        }
    }
    /// <summary>
    /// Depth-first: subfolders are cleared before this folder's objects. Each set is copied to an
    /// array first, because removing items while enumerating ChildItems would break the loop. A
    /// read-only root left empty is removed from its parent.
    /// </summary>
    void ClearRecursive(DataMartProjectItem fp, Func<DataMartProjectItem, bool> func) {
        foreach (var item in fp.ChildItems.OfType<DataMartProjectItem>().Where((f) => f.IsFolderItem).ToArray()) {
            this.ClearRecursive(item, func);
        }
        foreach (var item in fp.ChildItems.OfType<DataMartProjectItem>().Where((f) => f.IsObjectItem && func(f)).ToArray()) {
            fp.RemoveChildItem(item);
        }
        if (fp.IsMart && fp.IsReadOnly && !fp.HasChildItems) {
            fp.Parent.RemoveChildItem(fp);
        }
    }
    private void GenerateInput(bool temp = false) {
        var vModel = this.Project.VModel;
        // With no model loaded, the "<MODEL>" folder is emptied instead of regenerated.
        if (vModel == null) {
            ClearFolder("<MODEL>");
            return;
        }
        var persistInput = vModel.PersistInput;
        // Persisted entries tell which items are temporary; without them every item counts as
        // non-temporary.
        IDictionary<string, Persists.EntityItem> opts = null;
        if (persistInput != null)
            opts = persistInput.AllDataItemsDictionaryWith();
        // The model's own inputs come first, followed by the inputs of each child document.
        var repos = new List<DataActions.DataItemRepository> { vModel.Inputs };
        
        if (vModel.HasChildDocs) {
            foreach (var doc in vModel.ChildDocs) {
                repos.Add(doc.Inputs);
            }
        }
        Generate(repos, opts, temp);
    }

    private void GenerateOutput() {
        var vModel = this.Project.VModel;
        if (vModel == null) {
            ClearFolder("<MODEL>");
            return;
        }
        var persistOutput = vModel.PersistOutput;
        IDictionary<string, Persists.EntityItem> opts = null;
        if (persistOutput != null)
            opts = persistOutput.AllDataItemsDictionaryWith();

        // Outputs are never split by temporary flag, so every output item is mirrored.
        var repos = new List<DataActions.DataItemRepository> { vModel.Outputs };

        if (vModel.HasChildDocs) {
            foreach (var doc in vModel.ChildDocs) {
                repos.Add(doc.Outputs);
            }
        }
        Generate(repos, opts, false);
    }

    private void GenerateMyObjects(bool temp = false) {
        var doc = this.Project.GetDocDataClass();
        // With no data-class document or no class root, read-only class mirrors are removed but
        // VModel mirrors are kept.
        if (doc == null) {
            ClearRecursive(this, (f) => f.IsReadOnly && !f.IsVModel);
            return;
        }
        var entry = doc.GetContent<FDataClassRoot>();
        if (entry == null) {
            ClearRecursive(this, (f) => f.IsReadOnly && !f.IsVModel);
            return;
        }
        GenerateMyObjects(FolderItem, entry, temp);
    }
    /// <summary>
    /// Folders of the mart are matched to class folders by name. A class folder is mirrored only
    /// when it holds items with the wanted temporary flag that are marked as containers. A matching
    /// folder that already exists is reused and forced read-only. Items are only added when no
    /// child with that name exists; stale ones are not removed here.
    /// </summary>
    void GenerateMyObjects(FDataMartFolder folder, FDataClassFolder from, bool temp) {
        var folders = folder.Folders.ToDictionary((f) => f.Name);
        foreach (var f in from.Folders) {
            if (f.HasItems((i) => i.Content.IsTemporary == temp &&
                i.Content.GenerateContainer)) {
                FDataMartFolder df;
                if (!folders.TryGetValue(f.Name, out df)) {
                    df = new FDataMartFolder(f.Name) { IsReadOnly = true };
                    folders.Add(df.Name, df);
                    folder.AddChild(df, true);
                }
                df.IsReadOnly = true;
                GenerateMyObjects(df, f, temp);
            }
        }
        foreach (var it in from.Items) {
            if (!it.Content.GenerateContainer || temp != it.Content.IsTemporary)
                continue;
            if (folder.FindChildByName(it.Name) == null) {
                var fdmi = new FDataMartObject(it.Name, folder) { IsReadOnly = true };
                if (it.HasChildren) GenerateSubclass(fdmi, it, temp);
                folder.AddChild(fdmi, true);
            }
        }
    }
    /// <summary>
    /// The test uses the parent item's flags, so when a qualifying item is mirrored, all its direct
    /// children are mirrored too. Grandchildren follow only when their own parent qualifies at the
    /// next level.
    /// </summary>
    void GenerateSubclass(FDataMartObject obj, FDataClassItem item, bool temp) {
        obj.CheckContainer();
        foreach (var child in item.Children) {
            if (item.Content.GenerateContainer &&
                temp == item.Content.IsTemporary) {
                var cobj = new FDataMartObject(child.Name, obj) { IsReadOnly = true };
                obj.AddChild(cobj, true);
                if (child.HasChildren) GenerateSubclass(cobj, (FDataClassItem)child, temp);
            }
        }
    }
    /// <summary>
    /// Syncs the "&lt;MODEL&gt;" folder with the model's repositories: creates the folder on first
    /// need, adds a read-only VModel object per repository item whose temporary flag matches, then
    /// drops children not added in this call.
    /// </summary>
    void Generate(IEnumerable<DataActions.DataItemRepository> repos, IDictionary<string, Persists.EntityItem> opts, bool temp) {
        // Folders are indexed by name so "<MODEL>" is created at most once per call, and only when
        // some repository item qualifies.
        var folders = this.FolderItem.Folders.ToDictionary((f) => f.Name);
        // Tree items are only looked up when they already exist, so generation never forces child
        // items to be created.
        var myFolder = IsChildItemsCreated ? FindFolder("<MODEL>", false, true) : null;
        var added = new List<string>();
        foreach (var it in repos.SelectMany((r) => r.GetItems())) {
            Persists.EntityItem ei;
            // An item counts as temporary only when it has a persisted entry that says so. For
            // example, with temp false, an item "A" persisted as temporary is skipped and an
            // unpersisted "B" is added.
            bool itemTemp = opts != null && opts.TryGetValue(it.Name, out ei)  && ei.IsTemporary;
            if (temp != itemTemp) 
                continue;
            added.Add(it.Name);
            string fldr = "<MODEL>";
            FDataMartFolder df;
            if (!folders.TryGetValue(fldr, out df)) {
                df = new FDataMartFolder(fldr) { IsVModel = true, IsReadOnly = true };
                folders.Add(df.Name, df);
                FolderItem.AddChild(df, true);
            }
            if (df.FindChildByName(it.Name) == null) {
                var fdmi = new FDataMartObject(it.Name, df) { IsVModel = true, IsReadOnly = true };
                df.AddChild(fdmi, true);
            }
        }
        FDataMartFolder from;
        if (folders.TryGetValue("<MODEL>", out from)) {
            // Removing a child shifts the later ones down, so the index steps back to recheck the
            // same slot. For example, when "<MODEL>" holds A and C and only B was added, both A
            // and C are removed along with their tree items.
            for (int i = 0; i < from.Children.Count; i++) {
                var item = from.Children[i];
                if (!added.Contains(item.Name)) {
                    from.RemoveChild(item);
                    if (myFolder != null) {
                        var myItem = myFolder.FindItem(item.Name);
                        if (myItem != null) {
                            myItem.Delete();
                            if (myItem.ItemNode != null) {
                                myItem.ItemNode.RemoveNode();
                            }
                        }
                    }
                    i--;
                }
            }
        }
    }
    /// <summary>
    /// This item type never resolves a name to another project item and has no mapped code file.
    /// </summary>
    internal override FExtProjectItem FindFunc(string name) => null;
    public override string GetMappedCodeFileName() => null;

    /// <summary>
    /// Data-mart items add nothing to the code map.
    /// </summary>
    public override void BuildCodeMap(Dictionary<object, object> map) {

    }

}
