using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Alrizo.DataActions;
using Alrizo.DataActions.Metadata;
using Alrizo.Studio.UIComponents;
using Alrizo.Task.Execution.Design.DataModel;
using Alrizo.Task.Execution.Design.Projects;
using Alrizo.Task.Execution.Design.VModel;

namespace AlrizoStudio
{
    /// <summary>
    /// The data meta of the project: the input and output data items of its models, by their plain names. The
    /// project has no data classes of its own (no data-model package).
    /// </summary>
    public sealed class ModelMetaService : IDataMetaService
    {
        private readonly ShellProject project;

        public ModelMetaService(ShellProject project)
        {
            this.project = project;
        }

        private IEnumerable<DataItemRepository> Stores(DataMetaLocation loc)
        {
            if (loc != DataMetaLocation.Input && loc != DataMetaLocation.Output)
                return Enumerable.Empty<DataItemRepository>();
            return project.Models.Select(m => m.GetStore(loc == DataMetaLocation.Input));
        }

        public IEnumerable<string> GetDataMetaList(DataMetaLocation ctype, bool formatted) =>
            Stores(ctype).SelectMany(s => s.GetItemList()).Distinct().OrderBy(n => n).ToList();

        public DataMetaInfo GetDataMeta(DataMetaLocation ctype, string name) =>
            Stores(ctype).Select(s => s.GetItem(name)).FirstOrDefault(i => i != null)?.MetaInfo;

        public DataMetaLocation? GetLocation(string shortName)
        {
            foreach (var loc in new[] { DataMetaLocation.Input, DataMetaLocation.Output })
                if (Stores(loc).Any(s => s.ContainsItem(shortName)))
                    return loc;
            return null;
        }

        public string BaseNameSpace => project.GetNameSpace();
        public string GetNameSpace(string shortName) => BaseNameSpace + ".DataModel";
        public string ToNativeName(string shortName) => shortName;
        public string ToNativeName(DataMetaLocation loc, string name) => name;
        public string ToLocalName(string shortName) => shortName;
        public string ToLocationName(DataMetaLocation loc, string name) => name;
        public IEnumerable<string> GetMyObjectList(bool formatted) => Enumerable.Empty<string>();
        public FDataClassItem FindMyObject(Type type) => null;
        public FDataClassItem GetMyObject(string name) => null;
    }

    /// <summary>
    /// The model tree's editor service: makes the data item groups of an input or output root (one per category of
    /// its items). Editing the model (adding, renaming, deleting items) is not offered by this shell.
    /// </summary>
    public sealed class ModelEditorService : IVModelEditorService
    {
        public void CreateGroupItems(DataItemRootItem root, List<VProjectItem> oldItems, Func<string, VModelProjectItem> factory)
        {
            var old = (oldItems ?? new List<VProjectItem>()).OfType<DataItemGroupItem>().ToDictionary(g => g.Caption);
            foreach (var category in root.GetDataItemCategories() ?? new string[0])
            {
                var caption = string.IsNullOrEmpty(category) ? DataItemGroupItem.UNGROUPED : category;
                root.AddChildItem(old.TryGetValue(caption, out var group) ? group : factory(caption));
            }
        }

        public void SetNewItemNode(VModelProjectItem parentProjectItem, VModelProjectItem projectItem) =>
            parentProjectItem.ItemNode?.AfterAddItem(projectItem);

        public string GetNewName(DataItemGroupItem group, string name)
        {
            var store = group.GetStore();
            var newName = name;
            for (int i = 1; store.ContainsItem(newName); i++)
                newName = name + i;
            return newName;
        }

        public void UpdateParentChange(DataMetaInfo dataMetaInfo, DataMetaInfo parentMetaInfo, object changes) { }

        public DataItemGroupItem CreateGroup(DataItemRootItem root, Func<string, VModelProjectItem> factory) => throw new NotSupportedException();
        public string PromptGroup(DataItemRootItem item, bool isRename) => throw new NotSupportedException();
        public bool Rename(DataItemGroupItem group, string newName) => throw new NotSupportedException();
        public bool Delete(DataItemDocItem item) => throw new NotSupportedException();
        public bool Rename(IDataItemDocItem item) => throw new NotSupportedException();
        public bool Rename(IDataItemDocItem item, string newName, bool applyEngine) => throw new NotSupportedException();
        public VProjectItem AddQueryItem(DataItemDocItem group, Func<string, VModelProjectItem> factory) => throw new NotSupportedException();
        public bool AddChild(DataItemGroupItem group, DataItemDocItem newChild) => throw new NotSupportedException();
        public bool DeleteChild(DataItemChildItem item) => throw new NotSupportedException();
        public VProjectItem AddItem(DataItemGroupItem group, Func<string, VModelProjectItem> factory) => throw new NotSupportedException();
        public VProjectItem UpdateItem(DataItemGroupItem group, DataItem dataItem, Func<string, VModelProjectItem> factory) => throw new NotSupportedException();
        public VProjectItem UpdateSchema(DataItemGroupItem group, DataTable schema, Func<string, VModelProjectItem> factory) => throw new NotSupportedException();
        public bool Edit(DataSourceDocItem item) => throw new NotSupportedException();
        public bool Delete(DataSourceDocItem item) => throw new NotSupportedException();
        public string GetNewName(DataSourceDocItem item) => throw new NotSupportedException();
        public bool Rename(DataSourceDocItem item, string newName) => throw new NotSupportedException();
        public DataSource Create(DataSourceRootItem handler) => throw new NotSupportedException();
    }

    /// <summary>
    /// The shell's dialogs and messages (the designer's IUIService and the studio's IVsUIService), owned by the
    /// window that shows the project.
    /// </summary>
    public sealed class ShellUIService : IUIService, IVsUIService
    {
        private readonly Hashtable styles = new Hashtable();

        public IWin32Window Owner { get; set; }

        public DialogResult ShowDialog(Form form) => form.ShowDialog(Owner);

        public DialogResult ShowMessage(string text, string caption, MessageBoxIcon icon, MessageBoxButtons buttons, MessageBoxDefaultButton defaultButton) =>
            MessageBox.Show(Owner, text, caption, buttons, icon, defaultButton);

        public void ReportError(string text, string caption) => MessageBox.Show(Owner, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);

        public void ShowError(string message) => ReportError(message, "AlrizoStudio");
        public void ShowError(Exception ex) => ReportError(ex.Message, "AlrizoStudio");
        public void ShowError(Exception ex, string message) => ReportError(message + Environment.NewLine + ex.Message, "AlrizoStudio");
        public void ShowMessage(string message) => MessageBox.Show(Owner, message, "AlrizoStudio");
        public void ShowMessage(string message, string caption) => MessageBox.Show(Owner, message, caption);
        public DialogResult ShowMessage(string message, string caption, MessageBoxButtons buttons) => MessageBox.Show(Owner, message, caption, buttons);
        public IWin32Window GetDialogOwnerWindow() => Owner;
        public bool CanShowComponentEditor(object component) => false;
        public bool ShowComponentEditor(object component, IWin32Window parent) => false;
        public bool ShowToolWindow(Guid toolWindow) => false;
        public void SetUIDirty() { }
        public IDictionary Styles => styles;
    }
}
