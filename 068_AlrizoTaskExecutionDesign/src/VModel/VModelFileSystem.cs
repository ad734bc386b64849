/*
 * Persists a VModelDoc as a folder of JSON files, reads it back, and presents a loaded document as
 * the root node of a project tree. VModelFileSystem sets a base folder from a directory and the
 * document name. SaveDoc and LoadDoc then walk the same layout: fixed-name files for target
 * definition, arguments, configs, persisted input/output and data sources; one file per data item
 * under Inputs (MyQuery for a data service) and Outputs; and a ChildDocs folder with one subfolder
 * per child document, handled recursively. VModelRootItem builds the tree nodes for its document
 * and reacts to project item changes to keep persisted names, the config map and inherited copies
 * in step. The base folder must be set, by Load or the (doc, dir) constructor, before Save.
 */
using System;
using System.Linq;
using System.IO;
using System.ComponentModel;
using System.Collections.Generic;
using System.Xml.Serialization;

using Alrizo.Data;
using Alrizo.Task.Model;
using Alrizo.Task.Framework;
using Alrizo.DataActions;
using Alrizo.Task.Execution;
using Alrizo.Task.Execution.Design.Persists;
using Alrizo.Task.Execution.Design.Projects;
using Alrizo.Task.Execution.Design.DataModel;
using Alrizo.Task.Execution.Design.PropertyEditing;

namespace Alrizo.Task.Execution.Design.VModel
{
    /// <summary>
    /// Reads and writes one VModelDoc and its child documents under a single base folder held in
    /// _dir; the public properties forward straight to the wrapped document.
    /// </summary>
    public class VModelFileSystem
    {
        /// <summary>
        /// _doc is the document that Save writes and that Load fills; _dir is the absolute base
        /// folder every file path is built from.
        /// </summary>
        private VModelDoc _doc;
        private string _dir;
        /// <summary>
        /// Subfolder name used both when writing and when scanning for child documents, so the two
        /// sides must agree on it.
        /// </summary>
        private const string DirChildDocs = "ChildDocs";

        /// <summary>
        /// The base folder is derived from doc.Name, so a document named "Main" saved with dir
        /// "C:\proj" lives in C:\proj\&lt;ModelFilesDir&gt;\Main.
        /// </summary>
        public VModelFileSystem(VModelDoc doc, string dir)
        {
            SetDir(dir, GetDirectoryName(doc.Name));
            _doc = doc;
        }

        /// <summary>
        /// Leaves _dir unset; Load must be called before Save, because GetPath combines paths with
        /// _dir.
        /// </summary>
        public VModelFileSystem()
        {
            _doc = new VModelDoc();
        }

        private void SetDir(string dir, string key)
        {
            // A null or empty dir resolves to the current working directory, and the result is
            // always made absolute so later combinations do not depend on the working directory.
            dir = Path.GetFullPath(string.IsNullOrEmpty(dir) ? "." : dir);
            _dir = Path.Combine(dir, JsonSerialization.ModelFilesDir, GetDirectoryName(key));
        }

        public string Dir
        {
            get { return _dir; }
        }

        /// <summary>
        /// Returns the key unchanged, so the folder name is the document name as given.
        /// </summary>
        public static string GetDirectoryName(string key)
        {
            return key;
        }

        /// <summary>
        /// With a non-empty s the result is _dir\s\name, otherwise _dir\name. When s is itself an
        /// absolute path, Path.Combine discards _dir, which is what lets the recursive child calls
        /// pass full folder paths.
        /// </summary>
        private string GetPath(string s, string name)
        {
            if (!string.IsNullOrEmpty(s))
                return Path.Combine(_dir, s, name);
            else
                return Path.Combine(_dir, name);
        }

        private void Serialize(string path, object value)
        {
            JsonSerialization.SerializeToFile(path, value, null);
        }

        private T Deserialize<T>(string path)
        {
            return JsonSerialization.DeserializeFromFile<T>(path, null);
        }

        /// <summary>
        /// The DefaultValue attributes are component-model metadata for designers and serializers;
        /// the values themselves always come from the wrapped document.
        /// </summary>
        [DefaultValue(false)]
        public bool IsDataService
        {
            get { return _doc.IsDataService; }
            set { _doc.IsDataService = value; }
        }

        [DefaultValue(null)]
        public OverrideInfo[] OverrideValues
        {
            get { return _doc.OverrideValues; }
            set { _doc.OverrideValues = value; }
        }

        [DefaultValue(null)]
        public ArgCache TestValues
        {
            get { return _doc.TestValues; }
            set { _doc.TestValues = value; }
        }

        [DefaultValue(LocalStorageType.File)]
        public LocalStorageType InputStorageType
        {
            get { return _doc.InputStorageType; }
            set { _doc.InputStorageType = value; }
        }

        /// <summary>
        /// Unlike the other properties, this one reaches into the document's input repository
        /// rather than a field on the document.
        /// </summary>
        [DefaultValue(null)]
        public string InputStorage
        {
            get { return _doc.Inputs.Storage; }
            set { _doc.Inputs.Storage = value; }
        }

        [DefaultValue(LocalStorageType.File)]
        public LocalStorageType OutputStorageType
        {
            get { return _doc.OutputStorageType; }
            set { _doc.OutputStorageType = value; }
        }

        [DefaultValue(2)]
        public int HeaderVersion
        {
            get { return _doc.HeaderVersion; }
            set { _doc.HeaderVersion = value; }
        }

        /// <summary>
        /// Writes from the base folder itself; the null dir makes GetPath place top-level files
        /// directly in _dir.
        /// </summary>
        public void Save()
        {
            SaveDoc(_doc, null);
        }

        /// <summary>
        /// Sets the base folder from dir and key before reading, so one instance can be pointed at
        /// different models; the document returned is the one this instance already wraps, renamed
        /// to key.
        /// </summary>
        public VModelDoc Load(string dir, string key)
        {
            SetDir(dir, GetDirectoryName(key));
            return LoadDoc(_doc, key, null);
        }

        private void SerializeDataItem(string path, DataItem item)
        {
            Serialize(path, item);
        }

        /// <summary>
        /// dir is null for the top-level document and an absolute child folder for each nested
        /// call; every file for doc goes under GetPath(dir, ...).
        /// </summary>
        private void SaveDoc(VModelDoc doc, string dir)
        {
            try
            {
                if (doc == null) return;

                // A data service writes only TargetDefinition, DataSources and its items. The
                // missing Arguments.json is what LoadDoc later uses to recognise it.
                Serialize(GetPath(dir, "TargetDefinition.json"), doc.TargetDefinition);
                var isDataService = doc.IsDataService;
                if (!isDataService)
                {
                    Serialize(GetPath(dir, "Arguments.json"), doc.ArgumentArray);
                    Serialize(GetPath(dir, "Configs.json"), doc.ConfigArray);
                    Serialize(GetPath(dir, "PersistInput.json"), doc.PersistInput);
                    Serialize(GetPath(dir, "PersistOutput.json"), doc.PersistOutput);
                }

                // Passes false to GetDataSources and writes the resulting sequence as an array,
                // the same shape LoadDoc reads back as DataSource[].
                Serialize(GetPath(dir, "DataSources.json"), doc.DataSources.GetDataSources(false).ToArray());

                DataItemRepository r = doc.Inputs;
                // Data-service inputs go to MyQuery and other inputs to Inputs, one file per item
                // named item.Name + ".json"; for example, an item "Orders" becomes
                // Inputs\Orders.json.
                string dirInput = isDataService ? "MyQuery" : "Inputs";
                var dataItems = r.GetItems();
                foreach (var item in dataItems)
                {
                    string path = GetPath(dir, Path.Combine(dirInput, item.Name + ".json"));
                    SerializeDataItem(path, item);
                }

                if (!isDataService)
                {
                    r = doc.Outputs;
                    string dirOutput = "Outputs";
                    dataItems = r.GetItems();
                    foreach (var item in dataItems)
                    {
                        string path = GetPath(dir, Path.Combine(dirOutput, item.Name + ".json"));
                        Serialize(path, item);
                    }
                }


                if (doc.HasChildDocs)
                {
                    // For the top-level document this is just "ChildDocs", and for nested ones it
                    // is the parent's absolute folder plus ChildDocs, so grandchildren nest as
                    // ChildDocs\A\ChildDocs\B.
                    string dirChild = string.IsNullOrEmpty(dir) ? DirChildDocs : Path.Combine(dir, DirChildDocs);
                    foreach (VModelDoc child in doc.ChildDocs)
                    {
                        // The child folder is named after child.Name, and LoadDoc turns the folder
                        // name back into the child's name.
                        string dirName = GetPath(dirChild, child.Name);
                        SaveDoc(child, dirName);
                    }
                }
            }
            catch (Exception)
            {
                // Any serialization or I/O failure propagates unchanged, and files already written
                // stay on disk.
                throw;
            }
        }

        /// <summary>
        /// Treats a model as a data service exactly when its folder lacks Arguments.json.
        /// </summary>
        private bool CheckDataService(string dir)
        {
            return !File.Exists(GetPath(dir, "Arguments.json"));
        }

        /// <summary>
        /// Fills doc (or a new one when null) from the folder given by dir, mirroring SaveDoc's
        /// layout, and recurses into ChildDocs to attach one loaded child per subfolder.
        /// </summary>
        private VModelDoc LoadDoc(VModelDoc doc, string key, string dir)
        {
            try
            {
                if (doc == null)
                    doc = new VModelDoc();
                // The name always comes from key, so for children it is the subfolder name.
                doc.Name = key;

                // The data-service flag is not written to any file, so a model whose folder has no
                // Arguments.json is read as a data service; SaveDoc never writes that file for a
                // data service.
                var isDataService = doc.IsDataService || CheckDataService(dir);
                doc.IsDataService = isDataService;

                doc.TargetDefinition = Deserialize<TargetDefinition>(GetPath(dir, "TargetDefinition.json"));
                if (!isDataService)
                {
                    doc.ArgumentArray = Deserialize<ArgumentInfo[]>(GetPath(dir, "Arguments.json"));
                    doc.ConfigArray = Deserialize<ArgumentInfo[]>(GetPath(dir, "Configs.json"));
                }
                var ds = Deserialize<DataSource[]>(GetPath(dir, "DataSources.json"));
                // Data sources are replaced rather than merged; a missing or null array leaves the
                // collection empty.
                doc.DataSources.Clear();
                if (ds != null)
                {
                    foreach (var item in ds)
                    {
                        doc.DataSources.AddDataSource(item);
                    }
                }

                if (!isDataService)
                {
                    doc.PersistInput = Deserialize<RootItem>(GetPath(dir, "PersistInput.json"));
                    doc.PersistOutput = Deserialize<RootItem>(GetPath(dir, "PersistOutput.json"));
                }

                DataItemRepository r = doc.Inputs;
                string dirInput = GetPath(dir, isDataService ? "MyQuery" : "Inputs");
                // The input folder is optional. Each file is read on its own, and a file that
                // fails to deserialize or yields null is skipped so the remaining items still
                // load; the repository is not cleared first.
                if (Directory.Exists(dirInput))
                {
                    foreach (var path in Directory.GetFiles(dirInput, "*.json"))
                    {
                        try
                        {
                            var dataItem = Deserialize<DataItem>(path);
                            if (dataItem != null)
                                r.AddItem(dataItem);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }

                if (!isDataService)
                {
                    r = doc.Outputs;
                    string dirOutput = GetPath(dir, "Outputs");
                    if (Directory.Exists(dirOutput))
                    {
                        foreach (var path in Directory.GetFiles(dirOutput, "*.json"))
                        {
                            try
                            {
                                var dataItem = Deserialize<DataItem>(path);
                                if (dataItem != null)
                                    r.AddItem(dataItem);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }

                // Each subfolder of ChildDocs is read as a separate child document, in the order
                // Directory.GetDirectories returns them.
                var dirChildRoot = GetPath(dir, DirChildDocs);
                var dirChilds = Directory.Exists(dirChildRoot) ? Directory.GetDirectories(dirChildRoot) : null;
                if (dirChilds != null && dirChilds.Length > 0)
                {
                    foreach (var dirName in dirChilds)
                    {
                        // dirName is already absolute, so Path.Combine returns it unchanged and
                        // the recursive GetPath calls resolve inside that subfolder.
                        var child = LoadDoc(null, Path.GetFileName(dirName), Path.Combine(DirChildDocs, dirName));
                        if (child != null)
                        {
                            doc.ChildDocs.Add(child);
                        }
                    }
                }

                return doc;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }

    /// <summary>
    /// Tree node for one model document. It builds the document's category nodes and keeps it
    /// consistent with edits made in this model or in its base and derived models.
    /// </summary>
    public class VModelRootItem : VModelProjectItem
    {
        private VModelDoc doc;

        public override VModelRootItem RootItem => this;

        public override VModelItemKind Kind => VModelItemKind.Root;

        public override VModelDoc Doc => doc;

        public override bool IsActive => Project.IsActiveVModel(doc);
        /// <summary>
        /// True for any non-main document and for a main document that has children; only such
        /// models can be switched active through the design property.
        /// </summary>
        public bool IsMultiModel => !doc.IsMain || doc.HasChildDocs;

        public VModelRootItem(VModelDoc doc) : base(doc.Name, true)
        {
            this.doc = doc;
        }

        /// <summary>
        /// Swaps the backing document; the node name follows only when a document is supplied.
        /// </summary>
        internal void SetDoc(VModelDoc doc)
        {
            this.doc = doc;
            if (doc != null)
                SetName(doc.Name);
        }

        /// <summary>
        /// Delegates to each child node and does nothing for this node itself.
        /// </summary>
        public override void Refresh(bool force = false)
        {
            foreach (VProjectItem item in ChildItems)
            {
                item.Refresh();
            }
        }

        protected override void CreateChildItems(List<VProjectItem> oldItems)
        {
            // A data service shows only data sources and its input items, and returns before
            // base.CreateChildItems runs.
            if (doc.IsDataService)
            {
                AddChildItem(new DataSourceRootItem());
                AddChildItem(new DataItemRootItem(DataItemPosition.Input, true));
                return;
            }
            else
            {
                // The arguments node is added only when the project is not a VModel project; data
                // sources, inputs and outputs always follow in that order.
                if (!Project.IsVModelProject)
                {
                    AddChildItem(new ArgsRootItem());
                }
                AddChildItem(new DataSourceRootItem());
                AddChildItem(new DataItemRootItem(DataItemPosition.Input, false));
                AddChildItem(new DataItemRootItem(DataItemPosition.Output, false));
            }

            base.CreateChildItems(oldItems);
        }

        /// <summary>
        /// Always reports success after renaming the document, updating persisted references and
        /// raising the rename notification.
        /// </summary>
        public override bool Rename(string newText)
        {
            RenameRoot(newText);

            RaisedRenamed(newText);

            return true;
        }

        /// <summary>
        /// The old name is captured before assignment so UpdatePersistModel can map references from
        /// it to the new name.
        /// </summary>
        internal void RenameRoot(string newText)
        {
            var old = Doc.Name;
            Doc.Name = newText;
            Doc.UpdatePersistModel(old);
            SetName(newText);
        }

        /// <summary>
        /// The handler is removed from the project reached before base.SetParent and added to the
        /// one reached after, so a node moved between projects is subscribed once, to its current
        /// project only.
        /// </summary>
        protected internal override void SetParent(VProjectItem parentItem)
        {
            if (Project != null)
            {
                Project.ItemChanged -= new VProjectItemChangeEventHandler(Project_ItemChanged);
            }

            base.SetParent(parentItem);

            if (Project != null)
            {
                Project.ItemChanged += new VProjectItemChangeEventHandler(Project_ItemChanged);
            }
        }

        /// <summary>
        /// Ignores events raised by this node and, through IsItemEventTarget, everything except
        /// data item and data item group nodes.
        /// </summary>
        private void Project_ItemChanged(object sender, VProjectItemChangeEventArgs args)
        {
            if (args.ProjectItem == this)
            {
                return;
            }

            // item 관계있는지 조사.
            if (args.Action != VProjectItemChangeAction.Set
                && args.Action != VProjectItemChangeAction.CollectionRemove)
                return;

            if (IsItemEventTarget(args) == false)
                return;

            var changedItem = args.ProjectItem as VModelProjectItem;

            // A property set on a data item node is handled differently for this node's own
            // document and for another document.
            if (changedItem is DataItemDocItem && args.Action == VProjectItemChangeAction.Set)
            {
                // Same document: a rename updates the persisted input or output references, chosen
                // by the item's meta location, before the config map is checked.
                if (changedItem.Doc == this.doc)
                {
                    if (args.Name == "Name")
                    {
                        var old = args.Value.ToString();
                        this.doc.UpdatePersist(changedItem.GetMetaLocation() == DataMetaLocation.Input, old, changedItem.Name);
                    }

                    UpdateConfigTable(args);
                }
                else
                {
                    // Another document: args.Value holds the old name, and the same-named item
                    // under this root is renamed to match.
                    if (args.Name == "Name")
                    {
                        var oldName = args.Value.ToString();
                        var item = FindItemRecur<DataItemDocItem>(x => x.Name == oldName, false);
                        item?.FixName(changedItem.Name);
                    }
                    else if (args.Name == "Contents")
                    {
                        // For a contents change, the table name and owning document name locate
                        // the affected copy here or in a derived model.
                        var tableName = args.ProjectItem.Name;
                        var docName = changedItem.Doc.Name;

                        DataItemDocItem docItem = null;
                        // If names match, this root's own subtree is searched. Otherwise every
                        // derived root with that name is searched, and the last match found is
                        // kept.
                        if (docName == this.Doc.Name)
                        {
                            docItem = FindItemRecur<DataItemDocItem>(x => x.Name == tableName, false);
                        }
                        else
                        {
                            foreach (var rootItem in GetDerivedItems())
                            {
                                if (rootItem.Name != docName)
                                    continue;
                                docItem = rootItem.FindItemRecur<DataItemDocItem>(x => x.Name == tableName, false);
                            }
                        }

                        if (docItem != null)
                        {
                            var dataItem = docItem.DataItem;
                            var parentItem = docItem.ParentDataItem;
                            // The editor service is told only when the item's meta information
                            // differs from its parent item's, and then the tree item is refreshed
                            // from its data item.
                            if (dataItem.MetaInfo != parentItem.MetaInfo)
                            {
                                var editService = Project.GetService<IVModelEditorService>();
                                editService?.UpdateParentChange(dataItem.MetaInfo, parentItem.MetaInfo, args.Value);

                                docItem.UpdateItem(dataItem);
                            }
                        }
                    }
                }
            }
            else if (changedItem is DataItemGroupItem && args.Action == VProjectItemChangeAction.CollectionRemove
                && changedItem.Doc != doc)
            {
                // For a group removal from another document, args.Value is the removed item's
                // name, and the same-named item here is removed from the document and then from
                // the tree.
                var oldName = args.Value.ToString();

                var item = FindItemRecur<DataItemDocItem>(x => x.Name == oldName, false);
                if (item != null)
                {
                    item.RemoveAtDoc(false);
                    item.RemoveThis();
                }
            }
        }

        /// <summary>
        /// Keeps doc.ConfigMap aligned with the input table it mirrors. Nothing happens without a
        /// config map or for non-input items.
        /// </summary>
        private void UpdateConfigTable(VProjectItemChangeEventArgs args)
        {
            bool isChanged = false;
            var targetConfigItem = doc.ConfigMap;
            if (targetConfigItem == null)
                return;

            if (args.ProjectItem.GetMetaLocation() != DataMetaLocation.Input)
                return;

            // On rename, a config map still named after the old item takes the new item's input
            // location name, and the model is marked dirty.
            if (args.Name == "Name")
            {
                var oldName = args.Value.ToString();
                if (targetConfigItem.Name == oldName)
                {
                    var service = Project.GetService<IDataMetaService>();
                    targetConfigItem.Name = service.ToLocationName(DataMetaLocation.Input, args.ProjectItem.Name);

                    SetDirty();
                }
            }
            else if (args.Name == "Contents")
            {
                var metaService = Project.GetService<IDataMetaService>();
                // Here the match is against the location name of the item's current name. Value is
                // expected to be a string-to-string field dictionary, and the model is marked
                // dirty only when UpdateFields reports a change.
                if (targetConfigItem.Name == metaService.ToLocationName(DataMetaLocation.Input, args.ProjectItem.Name))
                {
                    var dictionary = (Dictionary<string, string>)args.Value;
                    isChanged |= targetConfigItem.UpdateFields(dictionary);
                    if (isChanged)
                    {
                        SetDirty();
                    }
                }
            }
        }

        /// <summary>
        /// True only for a VModelProjectItem whose IsInherited is set.
        /// </summary>
        private bool IsChildDataItem(VProjectItem item)
        {
            if (item is VModelProjectItem virmItem)
            {
                if (virmItem.IsInherited)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Accepts only DataItemDocItem and DataItemGroupItem nodes, which are the only two kinds
        /// the change handler acts on.
        /// </summary>
        private bool IsItemEventTarget(VProjectItemChangeEventArgs args)
        {
            if (!(args.ProjectItem is VModelProjectItem virmItem))
                return false;

            if (args.ProjectItem is DataItemDocItem || args.ProjectItem is DataItemGroupItem)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// A document with a parent counts as inherited, whatever its main flag.
        /// </summary>
        public override bool IsInherited => doc.Parent != null;

        /// <summary>
        /// Returns null for a main document or one without a parent; otherwise it finds the
        /// project's root node whose document is the parent.
        /// </summary>
        public VModelRootItem GetBaseItem()
        {
            if (doc.IsMain || doc.Parent == null)
                return null;

            return Project.ProjectItem.FindItem<VModelRootItem>(f => f.Doc == doc.Parent);
        }

        /// <summary>
        /// Yields, lazily and in ChildDocs order, the project root node found for each child
        /// document.
        /// </summary>
        public IEnumerable<VModelRootItem> GetDerivedItems()
        {
            if (!doc.HasChildDocs)
                yield break;

            foreach (var vchild in doc.ChildDocs)
            {
                yield return Project.ProjectItem.FindItem<VModelRootItem>(f => f.Doc == vchild);
            }
        }

        /// <summary>
        /// Builds the path from the root to item and resolves the same path under the base model's
        /// root.
        /// </summary>
        public T GetBaseItem<T>(VProjectItem item) where T : VModelProjectItem
        {
            VModelRootItem baseItem = GetBaseItem();
            List<VProjectItem> items = GetHiearchyList(item);
            return GetItem<T>(baseItem, items);
        }

        /// <summary>
        /// Resolves item's path under each derived model's root, yielding only the roots where a
        /// match exists.
        /// </summary>
        public IEnumerable<T> GetDerivedItems<T>(VProjectItem item) where T : VModelProjectItem
        {
            if (!doc.HasChildDocs)
                yield break;

            var tableList = GetHiearchyList(item);
            foreach (VModelRootItem child in GetDerivedItems())
            {
                var table = GetItem<T>(child, tableList);
                if (table != null)
                    yield return table;
            }
        }

        #region IPropertySetter

        /// <summary>
        /// One shared instance, because Get and SetDesignValue recognise the property by reference.
        /// </summary>
        private PropertySpecification activeProperty = new PropertySpecification("Active", typeof(bool));
        public override IEnumerable<PropertySpecification> GetDesignProperties()
        {
            yield return activeProperty;
        }

        /// <summary>
        /// Reports whether the project currently treats this document as its active model.
        /// </summary>
        public override void GetDesignValue(PropertySpecificationEventArgs e)
        {
            if (activeProperty == e.Property)
            {
                e.Value = IsActive;
            }
        }

        /// <summary>
        /// Any value written to Active leads to the same call; the submitted value is not read.
        /// </summary>
        public override void SetDesignValue(PropertySpecificationEventArgs e)
        {
            if (activeProperty == e.Property)
            {
                ToggleActive();
            }
        }

        /// <summary>
        /// Single-model documents are left alone; otherwise this document becomes the project's
        /// active model.
        /// </summary>
        internal void ToggleActive()
        {
            if (!IsMultiModel)
                return;
            Project.SetActiveVModel(Doc);
        }
        #endregion
    }


}
