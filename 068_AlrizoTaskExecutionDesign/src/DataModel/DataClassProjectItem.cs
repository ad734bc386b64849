/*
 * Wraps one entry of the data-class tree (the root, a folder, a class or an enum) as a project
 * item. CreateChildItems builds or reuses child items, and at the root it adds the data marts,
 * constants and enums ahead of the entry's own children. AddFolder and AddClass prompt for a name,
 * check it for duplicates, add the new entry to the model and then add the new item to the tree.
 * The root subscribes to the project's ItemChanged event and passes each rename or content change
 * to every non-enum class item from GetClassItems. Those items then update their property types,
 * map type, discriminator and mapping to match.
 */
using Alrizo.DataActions;
using Alrizo.DataActions.Metadata;
using Alrizo.Task.Execution.Design.Extension;
using Alrizo.Task.Execution.Design.ExplorerTree;
using Alrizo.Task.Execution.Design.Projects;
using Alrizo.Task.Execution.Design.VModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;


namespace Alrizo.Task.Execution.Design.DataModel
{
    /// <summary>
    /// The attribute names the editor view for class items; GetDesignerViewType returns a separate
    /// view type for enum items and null for all others.
    /// </summary>
    [FEDesignerView("Alrizo.Task.Execution.Design.UserInterface.VModel.DataClassEditView, Alrizo.Task.Execution.Design")]
    public class DataClassProjectItem : FExtProjectItem, IVxmlDocumentItem, IDesignerViewProvider
    {
        /// <summary>
        /// Both are set once in the constructor from IsEditable, and nothing in this class changes
        /// them afterwards.
        /// </summary>
        bool canRename, canDelete;
        /// <summary>
        /// Folders are expandable even when empty; other items are expandable only when their entry
        /// has children.
        /// </summary>
        public override bool IsExpandable => IsFolderItem || Entry.HasChildren;
        public override bool CanAddFolder
        {
            // False only for an enum class item; folders, classes and other entries report true.
            get { return IsFolderItem || !IsEnumItem; }
        }
        public override bool CanRename
        {
            get { return this.canRename; }
        }

        public override bool CanDelete
        {
            get { return this.canDelete; }
        }

        public virtual bool IsSpecial => false;
        public bool IsFolderItem => Entry is FDataClassFolder;
        /// <summary>
        /// Both checks are false for folders, the root and any entry that is not an FDataClassItem.
        /// </summary>
        public bool IsEnumItem => Entry is FDataClassItem && ClassItem.IsEnum;
        public bool IsClassItem => Entry is FDataClassItem && !ClassItem.IsEnum;

        public FDataClassFolder FolderItem => Entry as FDataClassFolder;
        public FDataClassItem ClassItem => Entry as FDataClassItem;

        /// <summary>
        /// The root always reports child entries, because its marts, constants and enums come from
        /// separate properties and not from its Children list.
        /// </summary>
        public override bool HasChildEntry => IsRoot || base.HasChildEntry;
        public override bool IsRoot => Entry is FDataClassRoot;

        public override bool IsSortChildren => true;
        /// <summary>
        /// A single editability check drives rename, delete, drag and copy together, so any one
        /// entry has all four or none.
        /// </summary>
        public DataClassProjectItem(FENode entry) : base(entry)
        {
            bool isEditable = IsEditable(entry);
            this.canRename = isEditable;
            this.canDelete = isEditable;

            if (IsFolderItem)
            {
                Priority = 200;
            }
            else
            {
                Priority = 300;
            }
            SetFlags(VProjectItemFlags.IsDragSource, isEditable);
            SetFlags(VProjectItemFlags.IsCopyable, isEditable);
        }
        /// <summary>
        /// The root, constants and the enum folder (a folder named FDataClassRoot.ENUM) are fixed;
        /// every other entry is editable.
        /// </summary>
        private bool IsEditable(FENode entry)
        {
            return !(entry is FDataClassRoot || entry is FConstantItem 
                || IsEnumFolder(entry));
        }
        Type IDesignerViewProvider.GetDesignerViewType()
        {
            if (IsEnumItem)
            {
                return Type.GetType("Alrizo.Task.Execution.Design.UserInterface.VModel.DataEnumEditView, Alrizo.Task.Execution.Design");
            }
            return null;
        }

        /// <summary>
        /// Existing child items are kept when their entry is still present and are only refreshed,
        /// so items are not rebuilt on every call. BaseCreateChildItems runs in every case, even
        /// when no children were built.
        /// </summary>
        protected override void CreateChildItems(List<VProjectItem> oldItems)
        {

            if (Entry.HasChildren || IsRoot)
            {
                var entry = Entry;

                // Maps each old item's entry to that item, so AddOrUpdateChild can find a reusable
                // item by entry.
                var dict = oldItems.SafeToDictionary<FENode, FExtProjectItem>(f => f.Entry);

                if(IsRoot)
                {
                    // At the root, marts, constants and enums are added before the ordinary
                    // children; Sort afterwards sets the final order.
                    AddOrUpdateChild(dict, (Entry as FDataClassRoot).DataMarts);

                    var constants = (Entry as FDataClassRoot).Constants;
                    AddOrUpdateChild(dict, constants);
                    var  enums = (Entry as FDataClassRoot).Enums;

                    AddOrUpdateChild(dict, enums);
                }

                foreach (var child in entry.Children)
                {
                    AddOrUpdateChild(dict, child);
                }

                Sort();
            }

            BaseCreateChildItems();
        }
        private bool IsEnumFolder(FENode entry)
        {
            return entry is FDataClassFolder && entry.Name == FDataClassRoot.ENUM;
        }

        /// <summary>
        /// An entry that already has an item re-adds that item and refreshes it. Otherwise the item
        /// type follows the entry type: data mart, constant, enum folder, or a plain
        /// DataClassProjectItem as the fallback. The enum folder test must come before the
        /// fallback, or the enum folder would become an ordinary folder item.
        /// </summary>
        void AddOrUpdateChild(Dictionary<FENode, FExtProjectItem> dict, FENode entry)
        {
            FExtProjectItem oldItem;
            if (dict != null && dict.TryGetValue(entry, out oldItem))
            {
                (AddChildItem(oldItem)).Refresh(false);
                return;
            }
            if (entry is FDataMartItem)
            {
                DataMartProjectItem item = new DataMartProjectItem(entry);
                AddChildItem(item);
                // Init runs only after the mart item has been attached to this parent.
                item.Init();
                return;
            }

            if(entry is FConstantItem)
            {
                AddChildItem(new ConstantProjectItem((FConstantItem)entry)); 
                return;
            }
           
            if (IsEnumFolder(entry))
            {
                AddChildItem(new EnumFolderProjectItem(entry));
                return;
            }
            AddChildItem(new DataClassProjectItem(entry));
        }

        public override bool CallOpenAfterAddItem()
        {
            // Folders are not opened after being added, which matches Open returning early for
            // folders.
            return !this.IsFolderItem;
        }

        public override VProjectItem AddItem()
        {
            // With no entry nothing can be added; otherwise the virtual AddClass decides, so
            // subclasses can change what adding means.
            if (Entry == null)
            {
                return null;
            }
            return AddClass();
        }

        public override VProjectItem AddFolder()
        {
            // Only folder items accept new folders here; other items return null.
            if (!IsFolderItem)
            {
                return null;
            }
            // The prompt validates each typed name as a folder name. A cancelled prompt, an empty
            // name or a missing editor service all end in null below.
            string role = Project.GetService<IFxEditorService>()?.Prompt("Add Class Folder", "Enter the folder name",
                 n => CheckDuplicated(n, true), null);
            if (string.IsNullOrEmpty(role))
            {
                return null;
            }

            var parent = Entry;


            var folder = new FDataClassFolder(role);
            
            EnsureChildren(true);
            parent.AddChild(folder, true);
            var child = new DataClassProjectItem(folder);
            AddChildItem(child);
            // Listeners are notified only after the folder exists both in the model and in the
            // tree.
            this.RaiseChanged(VProjectItemChangeAction.CollectionAdd, child);
            return child;
        }
        protected virtual VProjectItem AddClass()
        {
            return  AddClass(false);
        }

        /// <summary>
        /// The base-type dialog appears only when selectBase is set and this is a folder;
        /// cancelling it aborts with null.
        /// </summary>
        VProjectItem AddClass(bool selectBase = false)
        {
            bool useImplements = false;
            Type selectedType = null;
            var editService = Project.GetService<IFxEditorService>();
            if (selectBase && IsFolderItem)
            {
                selectedType = editService?.SelectBaseType(out useImplements);
                if (selectedType == null)
                {
                    return null;
                }
            }

            string defaultName = "";
            if (selectedType != null)
            {
                string name = selectedType.Name;
                // An interface name loses its leading "I" before the project prefix is added; for
                // example, the interface IOrder with prefix "X" gives the default name "XOrder".
                if (selectedType.IsInterface && name.StartsWith("I"))
                {
                    name = name.Substring(1);
                }
                defaultName = Project.NamePrefix + name;
            }
            // The title depends on the case: a folder with a base type, a plain folder, or a
            // subclass of this class. The validator checks the name against every class in the
            // tree.
            string role = editService?.Prompt(IsFolderItem ? (selectedType != null ? "Add a class from a base type " + selectedType.Name :  "Add Class") : string.Format(" Add sublcass of '{0}", Name), "Enter the class name",
                 n => CheckDuplicated(n, false), defaultName);
           
            if (string.IsNullOrEmpty(role))
            {
                return null;
            }

            var parent = Entry;


            var clsItem = new FDataClassItem(role);
            // Without a selected type, no Content is set here. With one, the meta records it as
            // the base class, and also as an implemented type when the dialog returned
            // useImplements.
            if (selectedType != null)
            {
                var meta = new DataClassMeta(role)
                {
                    BaseClass = new ReflectedBaseTypeInfo(selectedType)
                };
                if(useImplements)
                {
                    meta.Implements(selectedType);
                }
                clsItem.Content = meta;
            }
           

            EnsureChildren(true);
            parent.AddChild(clsItem, true);

            var child = new DataClassProjectItem(clsItem);
            AddChildItem(child);
            this.RaiseChanged(VProjectItemChangeAction.CollectionAdd, child);
            // The new class is opened immediately and then returned to the caller.
            child.Open();
            return child;
        }
        internal void AddInheritClass()
        {
            // Forces the base-type dialog. The result may be null, and it is passed on to the tree
            // node as it is.
            var classItem = this.AddClass(true);
            this.ItemNode?.AfterAddItem(classItem);
           
        }

        protected string CheckDuplicated(string name, bool isFolder)
        {
            // Folder names use the base check. Class names are checked against all class items
            // under Root1Item, so a class name must be unique across the whole tree and not only
            // within its folder.
            if(isFolder)
            {
                return base.CheckDuplicated(name);
            }
            var parent = Root1Item as DataClassProjectItem;
            return CheckDuplicated(name, parent.GetClassItems());
        }

        public override bool Rename(string newText)
        {
            // The duplicate check runs first, then RenameRefactor may veto the rename; in both
            // cases false is returned and Name is left unchanged.
            string error = CheckDuplicated(newText, this.IsFolderItem);
            
            if (string.IsNullOrEmpty(error))
            {
                var oldText = Name;
                if(!RenameRefactor(oldText, newText))
                {
                    return false;
                }
                Name = newText;

                if (Entry != null)
                {
                    Entry.Name = newText;
                }
               
                // The old name travels as the event value. ProjectItemChanged reads it as
                // args.Value, and the item itself carries the new name.
                RaisedChanged(nameof(Name), oldText);

               
                ExecTool();
                return true;
            }

            // The error is shown through the editor service, formatted with the current, unchanged
            // name.
            Project.GetService<IFxEditorService>()?.ReportError(error, string.Format(Resources.STR_RENAME_SOMETHIING, Name), false);

            return false;
        }
        public override void Open()
        {
            if (IsFolderItem)
            {
                return;
            }
            Project.OpenProjectItem(this);
        }

        public override void EditProperties()
        {
            Open();
        }

        public VxmlDocument Document
        {
            // Data-class items never carry a VxmlDocument.
            get { return null; }
        }

        /// <summary>
        /// Returns results depth-first. Non-folder items come first, each followed by its nested
        /// subclasses, and items inside subfolders come after them. For example, class A with
        /// subclass A1 and folder F holding B yields A, A1, B. Constants are skipped, but enum
        /// items are included.
        /// </summary>
        public IEnumerable<DataClassProjectItem> GetClassItems()
        {
            if (!HasChildItems)
            {
                yield break;
            }
            foreach (var item in ChildItems.OfType<DataClassProjectItem>())
            {
                if(item.IsFolderItem || item is ConstantProjectItem)
                {
                    continue;
                }
                yield return item;
                var subIt = item.GetClassItems();
                foreach (var subItem in subIt)
                {
                    yield return subItem;
                }
            }
            foreach (var item in ChildItems.OfType<DataClassProjectItem>())
            {
                if (!item.IsFolderItem)
                {
                    continue;
                }

                var subIt = item.GetClassItems();
                foreach (var subItem in subIt)
                {
                    yield return subItem;
                }
            }
        }

        protected internal override void SetParent(VProjectItem parentItem)
        {
            // Only the root handles project changes. Unsubscribing before base.SetParent and
            // subscribing again afterwards keeps a single handler, attached to the project the
            // item belongs to after the move.
            if(IsRoot && Project != null)
            {
                Project.ItemChanged -= Project_ItemChanged;
            }
            base.SetParent(parentItem);
            if (IsRoot && Project != null)
            {
                Project.ItemChanged += Project_ItemChanged;
            }
        }

        private void Project_ItemChanged(object sender, VProjectItemChangeEventArgs args)
        {
            if(args.Action ==  VProjectItemChangeAction.Changed && IsItemEventTarget(args))
            {
                // ToList takes the full set of items before any of them is updated; enum items are
                // skipped.
                foreach (var dataClassItem in  GetClassItems().ToList())
                {
                    if (!dataClassItem.IsEnumItem)
                    {
                        dataClassItem.ProjectItemChanged(args);
                    }
                   
                }
            }
        }

        /// <summary>
        /// Both names are changed to their location form first. Any ContainerType containing the
        /// old name as a whole name is then changed to the new name.
        /// </summary>
        void UpdatePropertyTypes(DataMetaLocation loc, string oldName, string newName)
        {
            var metaServ = Project.GetService<IDataMetaService>();
            oldName = metaServ.ToLocationName(loc, oldName);
            newName = metaServ.ToLocationName(loc, newName);
            var content = (Entry as FDataClassItem).Content;
            // SetDirty runs only when the content reports that some property type actually
            // changed.
            if (content.UpdatePropertyTypes(oldName, newName))
            {
                SetDirty();
            }
            // The lookarounds match whole names only; for example, "Order" matches inside
            // "List<Order>" but not inside "OrderLine".
            string namePattern = @"(?<!\w)" + Regex.Escape(oldName) + @"(?!\w)";
            if (!string.IsNullOrEmpty(content.ContainerType) && Regex.IsMatch(content.ContainerType, namePattern))
            {
                // Dollar signs are doubled so that Regex.Replace inserts the new name literally
                // instead of reading "$" as a group reference.
                content.ContainerType = Regex.Replace(content.ContainerType, namePattern, newName.Replace("$", "$$")); 
                SetDirty();
            }
        }

        internal void ProjectItemChanged(VProjectItemChangeEventArgs args)
        {
            bool changed = false;
            // An item ignores events about itself. In every case below, args.Value holds the
            // previous value and args.ProjectItem the changed item.
            if (args.ProjectItem == this)
            {
                return;
            }
            if(args.ProjectItem is DataClassProjectItem && args.Action == VProjectItemChangeAction.Changed)
            {
                // A renamed class is always resolved in the custom location.
                if(args.Name == nameof(this.Name))
                {
                    UpdatePropertyTypes(DataMetaLocation.Custom, args.Value.ToString(), args.ProjectItem.Name);
                }

            }
            else if(args.ProjectItem is DataItemDocItem && args.Action == VProjectItemChangeAction.Changed)
            {
                var content = (Entry as FDataClassItem).Content;
                if (args.Name == nameof(this.Name))
                {
                   
                    var loc = args.ProjectItem.GetMetaLocation();
                    
                    // A custom document renamed from the current MapType moves the mapping to the
                    // new name before property types are updated.
                    if(loc == DataMetaLocation.Custom )
                    {
                        if(!string.IsNullOrEmpty(content.MapType) && content.MapType == args.Value.ToString())
                        {
                            var metaServ = Project.GetService<IDataMetaService>();
                            content.MapType = args.ProjectItem.Name;
                            SetDirty();
                        }
                    }
                    UpdatePropertyTypes(loc, args.Value.ToString(), args.ProjectItem.Name);
                }
                else if(args.Name == "Contents")
                {
                    if(args.ProjectItem.GetMetaLocation() == DataMetaLocation.Custom)
                    {
                        if(!string.IsNullOrEmpty(content.MapType) && content.MapType == args.ProjectItem.Name)
                        {
                            // For "Contents" events the value is a string-to-string dictionary.
                            // The single "|" runs both the discriminator update and the map-field
                            // update even when the first one reports a change.
                            var dict = (Dictionary<string, string>)args.Value;

                            if (changed |= content.UpdateDiscriminator(dict) | content.UpdateMapFields(dict))
                            {
                                SetDirty();
                            }
                        }
                       
                    }
                }
            }

            else if (args.ProjectItem is DataItemGroupItem && args.Action == VProjectItemChangeAction.CollectionRemove)
            {

                var content = (Entry as FDataClassItem).Content;
                if (args.ProjectItem.GetMetaLocation() == DataMetaLocation.Custom)
                {
                    // When the mapped custom group is removed, the whole mapping is cleared.
                    if (content.MapType != null && content.MapType == args.ProjectItem.Name)
                    {
                        content.ClearMapping();
                        SetDirty();
                    }
                }
            }
        }

        private bool IsItemEventTarget(VProjectItemChangeEventArgs args)
        {
            // Only documents and non-folder class items trigger the broadcast to class items.
            return (args.ProjectItem is DataItemDocItem) || (
                args.ProjectItem is DataClassProjectItem && !(args.ProjectItem as DataClassProjectItem).IsFolderItem);
        }

        public override bool IsMatchOrContains(string key)
        {
            if (base.IsMatchOrContains(key))
            {
                return true;
            }
            var classItem = ClassItem;
            // Also matches a key made of the class name followed directly by a view item name; for
            // example, class "Order" with view item "Summary" matches "OrderSummary".
            if (classItem != null && classItem.Content.HasViewItems && key.StartsWith(Name))
            {
                string vn = key.Substring(Name.Length);
                return classItem.Content.ViewItems.FirstOrDefault(x => x.Name == vn) != null;
            }

            return false;
        }
        internal void UpdateDiscriminatorDefault()
        {
            // When this class becomes the discriminator default under a parent class, the flag is
            // cleared on each sibling, so at most one child of a class keeps it. Classes directly
            // in a folder are left alone.
            if(!(Entry as FDataClassItem).Content. IsDiscriminatorDefault)
            {
                return;
            }
            if((Parent as DataClassProjectItem).IsFolderItem)
            {
                return;
            }
            foreach(DataClassProjectItem item in Parent.ChildItems)
            {
                if(this == item)
                {
                    continue;
                }
                var cls = item.Entry as FDataClassItem;
                if(cls?.Content != null && cls.Content.IsDiscriminatorDefault)
                {
                    cls.Content.IsDiscriminatorDefault = false;
                    item.SetDirty();
                }
            }
        }

        protected virtual bool CanDrop(IVProjectTreeNode node)
        {
            if (!(node.ProjectItem is DataClassProjectItem))
            {
                return false;
            }
            DataClassProjectItem nodeDCPItem = node.ProjectItem as DataClassProjectItem;

            // The drop target is this item when it is a folder, otherwise this item's parent.
            FExtProjectItem targetFolder = this.IsFolderItem ? this : Parent;
            // Enums, a drop onto the dragged item itself, a drop into the dragged item's current
            // parent, and a folder dropped into its own subtree are all refused.
            if (nodeDCPItem.IsEnumItem)
            {
                return false;
            }
            if (targetFolder == nodeDCPItem)
            {
                return false;
            }
            if (targetFolder == nodeDCPItem.Parent)
            {
                return false;
            }
            if (nodeDCPItem.IsFolderItem
                && targetFolder.IsSameOrChildOf(nodeDCPItem))
            {
                return false;
            }
            return true;
        }
        internal override void DragOver(IVProjectTreeNode node, VDragEventArgs e)
        {
            if (!CanDrop(node))
            {
                return;
            }

            // When the drop is refused, e.Effect is left as it was.
            e.Effect = VDragDropEffects.Move;
        }

        internal override void DragDrop(IVProjectTreeNode node, VDragEventArgs e)
        {
            if (!CanDrop(node))
            {
                return;
            }
            var list = new List<IVProjectTreeNode>();
            list.Add(node);
            // The dragged node is pasted as a one-item list, and it is cut only when the effect is
            // Move.
            Paste(list, e.Effect == VDragDropEffects.Move);
        }

        public string GetNewName(string name, bool isFolder)
        {
            // Mirrors CheckDuplicated: folder names are compared with direct children, class names
            // with every class in the tree.
            if (isFolder)
            {
                return GetNewName(name, ChildItems);
            }
            var parent = Root1Item as DataClassProjectItem;
            return GetNewName(name, parent.GetClassItems());
        }

        internal override bool Paste(IList<IVProjectTreeNode> copies, bool cut)
        {
            // Returns false when no editor service is available.
            return Project.GetService<IFxEditorService>()?.Paste(this, copies, cut) ?? false;
        }
        public DataMartProjectItem Marts
        {
            get
            {
                // Finds the first data mart item under the root item.
                return RootItem.FirstItemOfType<DataMartProjectItem>();
            }
        }
    }
}
