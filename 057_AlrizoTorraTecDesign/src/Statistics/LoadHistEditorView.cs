/*
 * Edits a load-history statistics sheet. A header control holds the sheet settings and the output
 * schema, the left grid lists the sheet's columns, and the right grid lists packing columns.
 * LoadDocument fills both grids from the document entry and then listens for project item changes,
 * so that renaming or editing the bound schema updates the header and the column list. Choosing a
 * schema rebuilds the column list by passing the current grid through a scratch instance together
 * with the schema metadata. SaveDocument validates the header, then writes the header, the valid
 * columns and the packing columns back into the entry. Target values are edited in expression
 * builders that are created on first use.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.Data;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

using Alrizo.Task.Execution;
using Alrizo.Task.Execution.Design;
using Alrizo.Task.Execution.Design.Extension;
using Alrizo.Task.Execution.Design.Projects;
using Alrizo.Task.Execution.Design.UIComponents;
using Alrizo.Task.Execution.Design.DataModel;
using Alrizo.Task.Execution.Design.VModel;
using Alrizo.TorraTec.Simulation;
using Alrizo.TorraTec.DataModel;
using Alrizo.TorraTec.StatModel;
using Alrizo.TorraTec.Design;
using Alrizo.TorraTec.Design.Statistics;
using Alrizo.Studio.UIComponents;
using System.Linq.Expressions;
using Alrizo.DataActions.Metadata;
using Alrizo.Data.EditableAdapters;

namespace Alrizo.TorraTec.Design.Statistics
{

    /// <summary>
    /// Hidden from the toolbox. The service-provider constructor is the one that wires events and
    /// creates the column list.
    /// </summary>
    [ToolboxItem(false),]
    public class LoadHistEditorView : VxmlUserControlView
    {
        #region Custom Types

        /// <summary>
        /// Row wrapper for the packing grid. OldName is captured from the wrapped info when the
        /// wrapper is created, and SavePackingColumns resets it to the current name after every
        /// save. It therefore holds the name as of the load or the last save, while Instance.Name
        /// may already have been edited in the grid.
        /// </summary>
        private class PackingColumnEditable : EditableAdapter<LoadHistPackingColumnInfo>
        {
            public PackingColumnEditable(LoadHistPackingColumnInfo info) : base(info) { this.OldName = info.Name; }

            public string OldName { get; set; }
        }

        #endregion
        #region Manipulation Enum

        /// <summary>
        /// Mode passed to OpenColumnEditDialog. Edit falls back to Add when no column row is
        /// focused.
        /// </summary>
        enum OpenType { Add, Edit }

        #endregion
        #region Properties

        /// <summary>
        /// The document content as a LoadHistInstance. It is null when the content is of another
        /// type; in that case LoadDocument loads nothing and Locked reads false.
        /// </summary>
        private LoadHistInstance Entry => Document.Content as LoadHistInstance;

        /// <summary>
        /// Backing list of the column grid. SetColumnGrid refills it in place and SaveEntry reads
        /// it, so the grid keeps bound to the same list object for the life of the view.
        /// </summary>
        private BindingList<LoadHistColumnInfoEditable> table;

        /// <summary>
        /// Packing rows for the right grid. It stays null until LoadPackingColumns runs, and while
        /// it is null SavePackingColumns leaves the entry's packing columns untouched.
        /// </summary>
        private BindingList<PackingColumnEditable> bindings;

        /// <summary>
        /// Active project of the solution service, or null when no IVSolution service is available.
        /// </summary>
        private VProject Project
        {
            get
            {
                var projSvc = GetService<IVSolution>();
                if (projSvc != null)
                    return projSvc.ActiveProject;
                return null;
            }
        }

        /// <summary>
        /// True only when an entry is loaded and that entry is marked locked.
        /// </summary>
        public bool Locked
        {
            get
            {
                if (Entry != null && Entry.Locked) return true;
                else return false;
            }
        }

        /// <summary>
        /// A locked entry always reports true, whatever value was assigned. The setter only stores
        /// the value in the base.
        /// </summary>
        public override bool SkipChanges { get => base.SkipChanges || Locked; set => base.SkipChanges = value; }

        #endregion
        #region Constructor

        /// <summary>
        /// Builds the controls only. There is no event wiring and table stays null, so the grids
        /// and SaveEntry depend on the service-provider constructor.
        /// </summary>
        public LoadHistEditorView()
        {
            InitializeComponent();
        }

        public LoadHistEditorView(IServiceProvider serviceProvider)
            : base (serviceProvider)
        {
            InitializeComponent();

            // For this sheet type the keep-rows option is hidden and the event time is fixed.
            statSheetInfoControl.KeepRowsCheckBox.Visible = false;
            statSheetInfoControl.UseFixedEventTime();

            // Header edits feed IsDirty. A schema change also rebuilds the column list.
            statSheetInfoControl.DocumentChanged += statSheetInfoControl_DocumentChanged;
            statSheetInfoControl.SchemaChanged += statSheetInfoControl_SchemaChanged;

            // Each target-value cell gets a button that opens an expression builder. Column rows
            // use the column builder and packing rows use the packing builder.
            riTargetValueButtonEdit.ButtonClick += RiTargetValueButtonEdit_ButtonClick;
            riPackingTVButtonEdit.ButtonClick += RiPackingTVButtonEdit_ButtonClick;

            // Binds the grid to table directly, which replaces the bindingSource1 data source
            // assigned in InitializeComponent.
            gridControl.DataSource = table = new BindingList<LoadHistColumnInfoEditable>();
        }

        /// <summary>
        /// Commits the pending cell edit so the focused row is current. It then opens the column
        /// builder with the editor's text and the row's column name. The editor text is replaced
        /// only when the dialog returns true.
        /// </summary>
        private void RiTargetValueButtonEdit_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            columnGrid.UpdateCurrentRow();
            string loadName = (columnGrid.GetFocusedRow() as LoadHistColumnInfoEditable).Instance.ColumnName;

            string targetValue = columnGrid.ActiveEditor.Text;

            if (ExpressionBuilderHost.ShowDialog(ref targetValue, loadName))
                columnGrid.ActiveEditor.Text = targetValue;
        }

        /// <summary>
        /// Same flow for packing rows, using the packing builder with no load name. No row commit
        /// happens first.
        /// </summary>
        private void RiPackingTVButtonEdit_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            string targetValue = packingGrid.ActiveEditor.Text;

            if (ExpressionBuilderHost1.ShowDialog(ref targetValue, null))
                packingGrid.ActiveEditor.Text = targetValue;
        }

        ExpressionBuilderHost expressionBuilderHost;

        /// <summary>
        /// Builds the column target-value builder on first access. It adds the variables now, hb,
        /// modelCtx, lot and eqp. lot and eqp use the project's metadata class when
        /// IDataMetaService finds one for ILot or AoEquipment, and fall back to those types
        /// otherwise. Header and footer code are generated only once, using Entry.Name at that
        /// moment, and are assigned to the host again on every access.
        /// </summary>
        ExpressionBuilderHost ExpressionBuilderHost
        {
            get
            {
                if (expressionBuilderHost == null)
                {
                    expressionBuilderHost = new ExpressionBuilderHost(this.ServiceProvider);

                    expressionBuilderHost.Options.IsVariablesTreeVisible = true;
                    ExpressionCodeHelper.AddAssemblyReferences(expressionBuilderHost, Project);

                    expressionBuilderHost.AddVariable("now", typeof(DateTime));
                    expressionBuilderHost.AddVariable("hb", typeof(IHandlingBatch));
                    expressionBuilderHost.AddVariable("modelCtx", typeof(ModelContext));
                    var metaSvc = GetService<IDataMetaService>();
                    var lotClass = metaSvc.FindMyObject(typeof(ILot));

                    if (lotClass != null)
                        expressionBuilderHost.AddVariable("lot", lotClass);
                    else
                        expressionBuilderHost.AddVariable("lot", typeof(ILot));

                    var eqpClass = metaSvc.FindMyObject(typeof(AoEquipment));
                    if (eqpClass != null)
                        expressionBuilderHost.AddVariable("eqp", eqpClass);
                    else
                        expressionBuilderHost.AddVariable("eqp", typeof(AoEquipment));

                    headerCode = StatExpressionHelper.
                       GetHeaderCode(Project, Entry.Name,
                       StatExpressionHelper.GetEqpVars(Project), "ISimEntity entity");

                    footerCode = StatExpressionHelper.
                        GetFooterCode(Project);
                }

                expressionBuilderHost.HeaderCode = this.headerCode;
                expressionBuilderHost.FooterCode = this.footerCode;

                return expressionBuilderHost;
            }
        }

        /// <summary>
        /// Generated code for the column builder, filled when that builder is first created.
        /// </summary>
        string headerCode;
        string footerCode;

        ExpressionBuilderHost expressionBuilderHost1;

        /// <summary>
        /// Builds the packing target-value builder on first access, with the variables now,
        /// modelCtx and plan. plan uses the project's class mapped to LoadInfo when one is found,
        /// and LoadInfo itself otherwise. Header code here uses the load variables and no entity
        /// text.
        /// </summary>
        ExpressionBuilderHost ExpressionBuilderHost1
        {
            get
            {
                if (expressionBuilderHost1 == null)
                {
                    expressionBuilderHost1 = new ExpressionBuilderHost(this.ServiceProvider);

                    expressionBuilderHost1.Options.IsVariablesTreeVisible = true;
                    ExpressionCodeHelper.AddAssemblyReferences(expressionBuilderHost1, Project);

                    expressionBuilderHost1.AddVariable("now", typeof(DateTime));
                    expressionBuilderHost1.AddVariable("modelCtx", typeof(ModelContext));

                    var metaSvc = GetService<IDataMetaService>();
                    var loadInfoClass = metaSvc.FindMyObject(typeof(LoadInfo));

                    if (loadInfoClass != null)
                        expressionBuilderHost1.AddVariable("plan", loadInfoClass);
                    else
                        expressionBuilderHost1.AddVariable("plan", typeof(LoadInfo));

                    // GetHeaderCode takes the sheet name before the variable list, as in the
                    // column builder.
                    headerCode1 = StatExpressionHelper.
                        GetHeaderCode(Project, Entry.Name, StatExpressionHelper.GetLoadVars(Project));

                    footerCode1 = StatExpressionHelper.
                        GetFooterCode(Project);
                }

                expressionBuilderHost1.HeaderCode = this.headerCode1;
                expressionBuilderHost1.FooterCode = this.footerCode1;

                return expressionBuilderHost1;
            }
        }

        /// <summary>
        /// Generated code for the packing builder, filled when that builder is first created.
        /// </summary>
        string headerCode1;
        string footerCode1;

        #endregion
        #region Method Event

        /// <summary>
        /// Add/Remove/Rename 체크 용
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void statSheetInfoControl_SchemaChanged(object sender, EventArgs e)
        {
            // The trimmed schema name goes to BindOutputSchema, which replaces the column list.
            // The view is then marked dirty.
            var schemaName = statSheetInfoControl.OutputSchema.Trim();
            BindOutputSchema(schemaName);
            IsDirty = true;
        }

        /// <summary>
        /// Match Validation OutputSchema용
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void statSheetInfoControl_DocumentChanged(object sender, EventArgs e)
        {
            // Only forwards dirtiness. A header event that leaves the control clean does not mark
            // the view dirty.
            if (statSheetInfoControl.IsDirty)
            {
                IsDirty = true;
            }
        }

        private void statSheetViewControl_DocumentChanged(object sender, EventArgs e)
        {

        }

        protected override void Activate(bool viewSwitch)
        {
            // A sheet with no output schema is marked dirty on activation. Any earlier dirty
            // state is kept.
            if (statSheetInfoControl.OutputSchema == string.Empty || statSheetInfoControl.OutputSchema == null)
                this.IsDirty = true;

            base.Activate(viewSwitch);
        }

        protected override void Deactivate(bool closing)
        {
            // When closing, the ItemChanged handler is removed from ProjectItem.Project.
            base.Deactivate(closing);

            if (closing)
            {
                if (ProjectItem.Project != null)
                    ProjectItem.Project.ItemChanged -= Project_ItemChanged;
            }
        }

        /// <summary>
        /// A missing Document throws. Content of another type returns before anything is loaded or
        /// subscribed. SkipChanges is held true while LoadEntry fills the controls and is released
        /// afterwards; only then is the project's ItemChanged event subscribed.
        /// </summary>
        protected override void LoadDocument()
        {
            if (Document == null)
            {
                throw new ArgumentNullException(string.Format(Properties.Resources.EXCEPTION_ARG_NULL,
                    "LoadHistEditorView.LoadDocument", "Document"));
            }

            if (Entry == null)
            {
                return;
            }

            SkipChanges = true;
            LoadEntry();

            SkipChanges = false;

            if (Project != null)
            {
                Project.ItemChanged += Project_ItemChanged;
            }
        }

        /// <summary>
        /// Handles property changes only. For local data items, a Name change renames the schema
        /// reference in the header and a Contents change remaps the columns; items at any other
        /// meta location are ignored. Global class items follow the same two cases. For Name,
        /// args.Value is the old name and the item's Name is the new one. For Contents, args.Value
        /// is cast to a string-to-string map.
        /// </summary>
        private void Project_ItemChanged(object sender, VProjectItemChangeEventArgs args)
        {
            if (args.ProjectItem is DataItemDocItem && args.Action == VProjectItemChangeAction.Property)
            {
                var metaLoc = (args.ProjectItem as DataItemDocItem).GetMetaLocation();

                if (metaLoc != DataMetaLocation.local)
                    return;

                switch (args.Name)
                {
                    case "Name":
                        UpdateSchemaRename(metaLoc, args.Value.ToString(), (args.ProjectItem as DataItemDocItem).Name); break;
                    case "Contents":
                        UpdateBindingSchema(metaLoc, (args.ProjectItem as DataItemDocItem).Name,
                            (args.ProjectItem as DataItemDocItem).DataItem.MetaInfo, (Dictionary<string, string>)args.Value);
                        break;
                    default: break;
                }
            }
            else if (args.ProjectItem is DataClassProjectItem &&
                        (args.ProjectItem as DataClassProjectItem).IsClassItem &&
                        args.Action == VProjectItemChangeAction.Property)
            {
                if (args.Name == "Name")
                {
                    UpdateSchemaRename(DataMetaLocation.global, args.Value.ToString(), (args.ProjectItem as DataClassProjectItem).Name);
                }
                else if (args.Name == "Contents")
                {
                    UpdateBindingSchema(DataMetaLocation.global, (args.ProjectItem as DataClassProjectItem).Name,
                        (args.ProjectItem as DataClassProjectItem).ClassItem.Content, (Dictionary<string, string>)args.Value);
                }
            }
        }

        /// <summary>
        /// Acts only when the changed schema, converted to its location-qualified name, equals the
        /// sheet's output schema. The current header and grid are saved into a scratch instance
        /// named "-", which then applies the new metadata and map, and the grid is rebuilt from its
        /// columns. The entry itself changes only on SaveDocument.
        /// </summary>
        private void UpdateBindingSchema(DataMetaLocation loc, string name, DataMetaInfo metaInfo, Dictionary<string, string> map)
        {
            var metaSvc = GetService<IDataMetaService>();

            name = metaSvc.ToLocationName(loc, name);

            if (statSheetInfoControl.OutputSchema != name)
                return;

            var loadHistInstance = new LoadHistInstance("-");

            SaveEntry(loadHistInstance);

            loadHistInstance.Update(metaInfo, map);

            SetColumnGrid(loadHistInstance.Columns);

            IsDirty = true;
        }

        /// <summary>
        /// Both names are converted with ToLocationName, the same form UpdateBindingSchema compares
        /// OutputSchema against, before the header control applies the rename.
        /// </summary>
        private void UpdateSchemaRename(DataMetaLocation loc, string oldName, string newName)
        {
            var metaSvc = GetService<IDataMetaService>();

            oldName = metaSvc.ToLocationName(loc, oldName);
            newName = metaSvc.ToLocationName(loc, newName);

            statSheetInfoControl.UpdateSchemaRename(oldName, newName);
        }

        /// <summary>
        /// A null or empty message from the header control means the sheet is valid. Any other
        /// message is shown to the user and blocks the save.
        /// </summary>
        private bool CheckValidation()
        {
            var message = statSheetInfoControl.CheckValidation();

            if (string.IsNullOrEmpty(message))
                return true;

            MessageBox.Show(message);

            return false;
        }

        /// <summary>
        /// Writes the view into the entry, marks the Document dirty and clears the view's own flag.
        /// A failed validation returns false and leaves both flags unchanged.
        /// </summary>
        protected override bool SaveDocument()
        {
            if (!CheckValidation())
            {
                return false;
            }

            SaveEntry(Entry);
            Document.IsDirty = true;
            IsDirty = false;
            return true;
        }

        /// <summary>
        /// Fills any LoadHistInstance from the view, in this order: header fields, then the column
        /// list, then the packing columns. The column list is replaced by the grid rows whose
        /// Instance passes IsValid; other rows are dropped without notice. It serves both the real
        /// entry and the scratch instances.
        /// </summary>
        private void SaveEntry(LoadHistInstance ss)
        {
            statSheetInfoControl.SaveEntry(ss);

            ss.Columns.Clear();

            foreach (var loadHistColumn in table)
            {
                if (loadHistColumn.Instance.IsValid())
                    ss.Columns.Add(loadHistColumn.Instance);
            }

            SavePackingColumns(ss);
        }

        /// <summary>
        /// The header is initialized and the combo items are filled before the entry check, so the
        /// editors have their items even when no entry loads. After that the header, columns and
        /// packing rows are loaded. A locked entry disables the header, the view's buttons and the
        /// column grid's editing.
        /// </summary>
        private void LoadEntry()
        {
            statSheetInfoControl.Initialize(Project);

            SetAggregate(riAggregateComboBox);
            SetCollectingType(riCollectTypeComboBox);

            if (Entry == null) return;

            statSheetInfoControl.LoadEntry(Entry);
            SetColumnGrid(Entry.Columns);
            // The designer starts the header with SkipChanges true. It is released only after the
            // entry has been loaded into the header.
            statSheetInfoControl.SkipChanges = false;

            LoadPackingColumns(Entry);

            if (Locked)
            {
                statSheetInfoControl.Enabled = false;
                FormsUtil.SetButtonEnabled(this, false);
                columnGrid.OptionsBehavior.ReadOnly = true;
            }
        }

        /// <summary>
        /// Replaces the combo items with the enum member names, in declaration order. A null combo
        /// is ignored.
        /// </summary>
        private void SetAggregate(DevExpress.XtraEditors.Repository.RepositoryItemComboBox comboBox)
        {
            if (comboBox == null) return;
            comboBox.Items.Clear();
            foreach (var str in Enum.GetNames(typeof(AggregateType)))
            {
                comboBox.Items.Add(str);
            }
        }

        /// <summary>
        /// Same pattern as SetAggregate, for LoadHistCollectType.
        /// </summary>
        private void SetCollectingType(DevExpress.XtraEditors.Repository.RepositoryItemComboBox comboBox)
        {
            if (comboBox == null) return;
            comboBox.Items.Clear();
            foreach (var str in Enum.GetNames(typeof(LoadHistCollectType)))
            {
                comboBox.Items.Add(str);
            }
        }

        /// <summary>
        /// Replaces the contents of table in place, wrapping each column info. An empty list leaves
        /// the grid empty.
        /// </summary>
        private void SetColumnGrid(IList<StatColumnInfo> list)
        {
            table.Clear();

            foreach (StatColumnInfo columnInfo in list)
            {
                table.Add(new LoadHistColumnInfoEditable(columnInfo));
            }
        }

        /// <summary>
        /// The current grid rows are first saved into a scratch instance, so Update sees the
        /// existing columns when it applies the schema's columns. columnList is null when there is
        /// no project, no metadata or no properties.
        /// </summary>
        private void BindOutputSchema(string schemaName)
        {
            var columnList = GetLoadHistColumnInfoBySchema(schemaName);

            var tempSS = new LoadHistInstance("-");
            SaveEntry(tempSS);
            tempSS.Update(columnList, null);

            SetColumnGrid(tempSS.Columns);
        }

        /// <summary>
        /// Resolves the schema's meta location, using local when it is unknown, and converts the
        /// metadata properties into column infos. Returns null when there is no project, no
        /// metadata or zero properties.
        /// </summary>
        private IList<StatColumnInfo> GetLoadHistColumnInfoBySchema(string schemaName)
        {
            if (Project == null) return null;

            var metaSvc = Project.GetService<IDataMetaService>();

            var loc = metaSvc.GetLocation(schemaName);

            if (!loc.HasValue)
                loc = DataMetaLocation.local;

            var dataMeta = metaSvc.GetDataMeta(loc.Value, schemaName);

            if (dataMeta == null || dataMeta.Properties.Count == 0) return null;

            return StatColumnInfo.Convert<LoadHistColumnInfo>(dataMeta);
        }

        /// <summary>
        /// Columns entered through the dialog are never auto columns.
        /// </summary>
        private LoadHistColumnInfo CreateLoadHistColumnInfo(string columnName, string columnDataType, string aggregate, string description)
        {
            var item = new LoadHistColumnInfo();

            item.ColumnName = columnName;
            item.AutoColumn = false;

            SetLoadHistColumnInfoValues(item, columnDataType, aggregate, description);
            return item;
        }

        /// <summary>
        /// An aggregate name that is null or is not an AggregateType member falls back to Last.
        /// Enum.TryParse also accepts numeric strings, which map to the member with that value.
        /// </summary>
        private void SetLoadHistColumnInfoValues(LoadHistColumnInfo item, string columnDataType, string aggregate, string description)
        {
            item.ColumnDataType = columnDataType;

            AggregateType aggregateType;
            if (Enum.TryParse(aggregate, out aggregateType))
                item.AggregateType = aggregateType;
            else
                item.AggregateType = AggregateType.Last;

            item.Description = description;
        }

        /// <summary>
        /// Does nothing for a locked entry. The dialog receives the focused column for Edit or null
        /// for Add, plus the name and data type of every row in table. On OK, Add appends a new
        /// wrapped column, and Edit writes the dialog values into the focused column's info in
        /// place. Cancelling the dialog changes nothing.
        /// </summary>
        private void OpenColumnEditDialog(OpenType openType)
        {
            if (Locked)
            {
                return;
            }

            var uiSvc = GetService<IVsUIService>();

            var dlg = new StatSheetColumnEditDialog(this);
            dlg.Text = openType.ToString() + " Column";
            dlg.ExpressionBuilderHost = ExpressionBuilderHost;

            LoadHistColumnInfo columnInfo = null;

            var focus = columnGrid.GetFocusedRow();

            if (openType == OpenType.Edit)
            {
                if (focus != null) // Data가 존재하면
                    columnInfo = (focus as LoadHistColumnInfoEditable).Instance; // 데이터 표시를위해 설정함
                else
                    openType = OpenType.Add; // Data가없으면 신규 데이터 생성모드로 바뀜
            }

            dlg.SetParameter(columnInfo, from x in table select Tuple.Create(x.Instance.ColumnName, x.Instance.ColumnDataType), StatSheetColumnEditDialog.EditMode.LoadHist);
            // The collect type is preset only when an existing column is edited.
            if (columnInfo != null)
                dlg.SetCollectType<LoadHistCollectType>(columnInfo.CollectType);

            if (uiSvc.ShowDialog(dlg) != DialogResult.OK)
                return;

            IsDirty = true;
            // Discards any uncommitted in-cell edit of the focused row before the dialog values
            // are applied.
            columnGrid.CancelUpdateCurrentRow();
            if (openType == OpenType.Add) // 신규 데이터 추가
            {
                LoadHistColumnInfo newColumnInfo = CreateLoadHistColumnInfo(
                dlg.ColumnName, dlg.ColumnDataType, dlg.AggregateTypeName, dlg.Description);

                newColumnInfo.TargetValue = dlg.TargetValue;
                newColumnInfo.CollectType = dlg.GetCollectType<LoadHistCollectType>();

                table.Add(new LoadHistColumnInfoEditable(newColumnInfo));
            }
            else if (openType == OpenType.Edit && columnInfo != null)
            {
                // Edit updates the data type, aggregate, description, target value and collect
                // type, but not the column name.
                SetLoadHistColumnInfoValues(columnInfo, dlg.ColumnDataType, dlg.AggregateTypeName, dlg.Description);
                columnInfo.TargetValue = dlg.TargetValue;
                columnInfo.CollectType = dlg.GetCollectType<LoadHistCollectType>();
                IsDirty = true;
            }
        }

        /// <summary>
        /// Deletion is refused when no row is focused, when the focused row is not a
        /// StatColumnInfoEditable, or when the column is an auto column.
        /// </summary>
        private bool CheckDeleteableColumGrid()
        {
            var focus = columnGrid.GetFocusedRow() as StatColumnInfoEditable;

            if (focus == null)
            {
                return false;
            }
            if (focus.Instance.AutoColumn == true)
            {
                return false;
            }
            return true;
        }

        private void editButton2_Click(object sender, EventArgs e)
        {
            OpenColumnEditDialog(OpenType.Edit);
        }

        private void addButton2_Click(object sender, EventArgs e)
        {
            OpenColumnEditDialog(OpenType.Add);
        }

        /// <summary>
        /// The designer disables the grid's own row deletion, so rows are removed only here, and
        /// only when CheckDeleteableColumGrid allows it.
        /// </summary>
        private void deleteButton2_Click(object sender, EventArgs e)
        {
            if (CheckDeleteableColumGrid())
            {
                columnGrid.DeleteRow(columnGrid.FocusedRowHandle);
            }
        }

        /// <summary>
        /// Supplies a wrapped empty column whenever bindingSource1 adds a new item.
        /// </summary>
        private void bindingSource1_AddingNew(object sender, AddingNewEventArgs e)
        {
            e.NewObject = new LoadHistColumnInfoEditable(new LoadHistColumnInfo());
        }

        /// <summary>
        /// The aggregate of a key column cannot be edited, so the editor is refused on the
        /// aggregate cell of key rows.
        /// </summary>
        private void columnGrid_ShowingEditor(object sender, CancelEventArgs e)
        {
            var rowData = columnGrid.GetFocusedRow() as StatColumnInfoEditable;
            var focusedColumn = columnGrid.FocusedColumn;

            if (rowData != null && rowData.Instance.IsKey && focusedColumn == aggregateGridColumn)
            {
                e.Cancel = true;
            }
        }

        private void columnGrid_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            IsDirty = true;
        }

        private void columnGrid_RowUpdated(object sender, RowObjectEventArgs e)
        {
            IsDirty = true;
        }

        private void columnGrid_RowDeleted(object sender, RowDeletedEventArgs e)
        {
            IsDirty = true;
        }

        /// <summary>
        /// Key rows get a bold column name and a control-colored aggregate cell, which matches the
        /// refused editor there. Negative row handles are skipped. Any exception during drawing is
        /// swallowed, so painting goes on with the default appearance.
        /// </summary>
        private void columnGrid_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            if (e.RowHandle < 0)
            {
                return;
            }

            try
            {
                StatColumnInfo column = columnGrid.GetRow(e.RowHandle) as StatColumnInfo;

                if (column.IsKey && e.Column == columnGridColumn)
                {
                    e.Appearance.FontStyleDelta = FontStyle.Bold;
                }

                if (column.IsKey && e.Column == aggregateGridColumn)
                {
                    e.Appearance.BackColor = System.Drawing.SystemColors.Control;
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// A click on any cell except the key checkbox opens the edit dialog for the focused row.
        /// </summary>
        private void columnGrid_RowCellClick(object sender, RowCellClickEventArgs e)
        {
            if (e.Column != keyGridColumn)
            {
                OpenColumnEditDialog(OpenType.Edit);
            }
        }

        /// <summary>
        /// Opens the dialog only when the hit is inside a row cell other than the key column. The
        /// event args are cast to DXMouseEventArgs to get the location.
        /// </summary>
        private void columnGrid_DoubleClick(object sender, EventArgs e)
        {
            var eventArgs = e as DXMouseEventArgs;
            GridHitInfo info = columnGrid.CalcHitInfo(eventArgs.Location);

            if (info.InRowCell && (info.Column != keyGridColumn))
            {
                OpenColumnEditDialog(OpenType.Edit);
            }
        }

        /// <summary>
        /// Rebuilds bindings from the entry's packing columns and binds them to bindingSource2.
        /// Each wrapper records its OldName at this point.
        /// </summary>
        private void LoadPackingColumns(LoadHistInstance entry)
        {
            this.bindings = entry.PackingColumns.Select(a => new PackingColumnEditable(a)).ToBindingList();
            bindingSource2.DataSource = bindings;
        }

        /// <summary>
        /// Replaces the entry's packing columns with the wrapped instances in grid order, then sets
        /// each OldName to the saved name. This also runs for the scratch instances built by
        /// BindOutputSchema and UpdateBindingSchema, so OldName is reset there too.
        /// </summary>
        private void SavePackingColumns(LoadHistInstance entry)
        {
            if (bindings != null)
            {
                entry.PackingColumns.Clear();
                bindings.Select(pe => pe.Instance).ForEach(p => entry.PackingColumns.Add(p));
                bindings.ForEach(pe => pe.OldName = pe.Instance.Name);
            }
        }

        private void bindingSource2_AddingNew(object sender, AddingNewEventArgs e)
        {
            e.NewObject = new PackingColumnEditable(new LoadHistPackingColumnInfo());
        }

        private void packingGrid_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            IsDirty = true;
        }

        private void packingGrid_RowUpdated(object sender, RowObjectEventArgs e)
        {
            IsDirty = true;
        }

        private void packingGrid_RowDeleted(object sender, RowDeletedEventArgs e)
        {
            IsDirty = true;
        }

        /// <summary>
        /// Checks the Name column only. An unchanged name passes. Otherwise any other row with the
        /// same name, compared case-sensitively, marks the value invalid with the already-exists
        /// message. For example, with rows A and B, renaming B to A fails, while renaming B to a
        /// passes.
        /// </summary>
        private void packingGrid_ValidatingEditor(object sender, BaseContainerValidateEditorEventArgs e)
        {
            if (packingGrid.FocusedColumn == packingNameGridColumn)
            {
                string newName = e.Value.ToString();
                PackingColumnEditable rowData = packingGrid.GetFocusedRow() as PackingColumnEditable;
                if (rowData != null && string.Equals(rowData.Instance.Name, newName)) return;

                for (int i = 0; i < packingGrid.RowCount; i++)
                {
                    var otherRowData = packingGrid.GetRow(i);
                    if (otherRowData != null && rowData != otherRowData &&
                        string.Equals((otherRowData as PackingColumnEditable).Instance.Name, newName))
                    {
                        e.Valid = false;
                        e.ErrorText = string.Format(Alrizo.TorraTec.Design.Properties.Resources.STR_ERROR_ALEADY_EXIST, newName);
                    }
                }
            }
        }

        /// <summary>
        /// No is the default button.
        /// </summary>
        private DialogResult WarningDelete()
        {
            return MessageBox.Show("Are you sure?", "Delete row!", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
        }

        /// <summary>
        /// Asks for confirmation except for the new-item row handle, int.MinValue + 1, which is
        /// deleted without a prompt. Answering No cancels the delete.
        /// </summary>
        private void packingGrid_RowDeleting(object sender, RowDeletingEventArgs e)
        {
            if (e.RowHandle != int.MinValue + 1)
            {
                if (WarningDelete() == DialogResult.No)
                    e.Cancel = true;
            }
        }

        #endregion

        #region Designer generated code

        /// <summary> 
        /// 필요한 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 사용중인 모든 리소스를 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// 디자이너 지원에 필요한 메서드입니다. 
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoadHistEditorView));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.gridControl = new DevExpress.XtraGrid.GridControl();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.columnGrid = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.keyGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.columnGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.typeGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.collectTypeGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riCollectTypeComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.aggregateGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riAggregateComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.targetValueGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riTargetValueButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.autoGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.descGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.panel3 = new System.Windows.Forms.Panel();
            this.deleteButton2 = new System.Windows.Forms.Button();
            this.editButton2 = new System.Windows.Forms.Button();
            this.addButton2 = new System.Windows.Forms.Button();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.bindingSource2 = new System.Windows.Forms.BindingSource(this.components);
            this.packingGrid = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.packingNameGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.packingTargetValueGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riPackingTVButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.packingDescGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.bindingNavigator2 = new System.Windows.Forms.BindingNavigator(this.components);
            this.bindingNavigatorAddNewItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorCountItem = new System.Windows.Forms.ToolStripLabel();
            this.bindingNavigatorDeleteItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorMoveFirstItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorMovePreviousItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.bindingNavigatorPositionItem = new System.Windows.Forms.ToolStripTextBox();
            this.bindingNavigatorSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.bindingNavigatorMoveNextItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorMoveLastItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.panel1 = new System.Windows.Forms.Panel();
            this.statSheetInfoControl = new Alrizo.TorraTec.Design.Statistics.StatSheetInfoControl();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riCheckEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riCollectTypeComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riAggregateComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riTargetValueButtonEdit)).BeginInit();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.packingGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riPackingTVButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingNavigator2)).BeginInit();
            this.bindingNavigator2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.gridControl);
            this.groupBox1.Controls.Add(this.panel3);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(6, 3, 6, 6);
            this.groupBox1.Size = new System.Drawing.Size(444, 405);
            this.groupBox1.TabIndex = 17;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Columns";
            // 
            // gridControl
            // 
            this.gridControl.DataSource = this.bindingSource1;
            this.gridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl.Location = new System.Drawing.Point(6, 57);
            this.gridControl.MainView = this.columnGrid;
            this.gridControl.Name = "gridControl";
            this.gridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riCheckEdit,
            this.riAggregateComboBox,
            this.riCollectTypeComboBox,
            this.riTargetValueButtonEdit});
            this.gridControl.Size = new System.Drawing.Size(432, 342);
            this.gridControl.TabIndex = 4;
            this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.columnGrid});
            // 
            // bindingSource1
            // 
            this.bindingSource1.AllowNew = true;
            this.bindingSource1.DataSource = typeof(Alrizo.TorraTec.Design.Statistics.LoadHistColumnInfo);
            this.bindingSource1.AddingNew += new System.ComponentModel.AddingNewEventHandler(this.bindingSource1_AddingNew);
            // 
            // columnGrid
            // 
            this.columnGrid.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.keyGridColumn,
            this.columnGridColumn,
            this.typeGridColumn,
            this.collectTypeGridColumn,
            this.aggregateGridColumn,
            this.targetValueGridColumn,
            this.autoGridColumn,
            this.descGridColumn});
            this.columnGrid.GridControl = this.gridControl;
            this.columnGrid.Name = "columnGrid";
            this.columnGrid.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.columnGrid.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.columnGrid.OptionsView.ColumnAutoWidth = false;
            this.columnGrid.OptionsView.ShowGroupPanel = false;
            this.columnGrid.RowCellClick += new DevExpress.XtraGrid.Views.Grid.RowCellClickEventHandler(this.columnGrid_RowCellClick);
            this.columnGrid.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.columnGrid_CustomDrawCell);
            this.columnGrid.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.columnGrid_ShowingEditor);
            this.columnGrid.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.columnGrid_CellValueChanged);
            this.columnGrid.RowDeleted += new DevExpress.Data.RowDeletedEventHandler(this.columnGrid_RowDeleted);
            this.columnGrid.RowUpdated += new DevExpress.XtraGrid.Views.Base.RowObjectEventHandler(this.columnGrid_RowUpdated);
            this.columnGrid.DoubleClick += new System.EventHandler(this.columnGrid_DoubleClick);
            // 
            // keyGridColumn
            // 
            this.keyGridColumn.Caption = "Key";
            this.keyGridColumn.ColumnEdit = this.riCheckEdit;
            this.keyGridColumn.FieldName = "IsKey";
            this.keyGridColumn.MaxWidth = 80;
            this.keyGridColumn.Name = "keyGridColumn";
            this.keyGridColumn.OptionsColumn.ReadOnly = true;
            this.keyGridColumn.Visible = true;
            this.keyGridColumn.VisibleIndex = 0;
            this.keyGridColumn.Width = 37;
            // 
            // riCheckEdit
            // 
            this.riCheckEdit.AutoHeight = false;
            this.riCheckEdit.Name = "riCheckEdit";
            // 
            // columnGridColumn
            // 
            this.columnGridColumn.Caption = "Column";
            this.columnGridColumn.FieldName = "ColumnName";
            this.columnGridColumn.MaxWidth = 200;
            this.columnGridColumn.Name = "columnGridColumn";
            this.columnGridColumn.Visible = true;
            this.columnGridColumn.VisibleIndex = 1;
            this.columnGridColumn.Width = 163;
            // 
            // typeGridColumn
            // 
            this.typeGridColumn.Caption = "Type";
            this.typeGridColumn.FieldName = "ColumnDataType";
            this.typeGridColumn.MaxWidth = 200;
            this.typeGridColumn.Name = "typeGridColumn";
            this.typeGridColumn.OptionsColumn.ReadOnly = true;
            this.typeGridColumn.Visible = true;
            this.typeGridColumn.VisibleIndex = 2;
            this.typeGridColumn.Width = 84;
            // 
            // collectTypeGridColumn
            // 
            this.collectTypeGridColumn.Caption = "Collect Type";
            this.collectTypeGridColumn.ColumnEdit = this.riCollectTypeComboBox;
            this.collectTypeGridColumn.FieldName = "CollectType";
            this.collectTypeGridColumn.MaxWidth = 160;
            this.collectTypeGridColumn.Name = "collectTypeGridColumn";
            this.collectTypeGridColumn.Visible = true;
            this.collectTypeGridColumn.VisibleIndex = 3;
            this.collectTypeGridColumn.Width = 76;
            // 
            // riCollectTypeComboBox
            // 
            this.riCollectTypeComboBox.AutoHeight = false;
            this.riCollectTypeComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.riCollectTypeComboBox.Name = "riCollectTypeComboBox";
            // 
            // aggregateGridColumn
            // 
            this.aggregateGridColumn.Caption = "Aggregate";
            this.aggregateGridColumn.ColumnEdit = this.riAggregateComboBox;
            this.aggregateGridColumn.FieldName = "AggregateType";
            this.aggregateGridColumn.MaxWidth = 160;
            this.aggregateGridColumn.Name = "aggregateGridColumn";
            this.aggregateGridColumn.Visible = true;
            this.aggregateGridColumn.VisibleIndex = 4;
            this.aggregateGridColumn.Width = 82;
            // 
            // riAggregateComboBox
            // 
            this.riAggregateComboBox.AutoHeight = false;
            this.riAggregateComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.riAggregateComboBox.Name = "riAggregateComboBox";
            // 
            // targetValueGridColumn
            // 
            this.targetValueGridColumn.Caption = "Target Value";
            this.targetValueGridColumn.ColumnEdit = this.riTargetValueButtonEdit;
            this.targetValueGridColumn.FieldName = "TargetValue";
            this.targetValueGridColumn.MaxWidth = 160;
            this.targetValueGridColumn.Name = "targetValueGridColumn";
            this.targetValueGridColumn.Visible = true;
            this.targetValueGridColumn.VisibleIndex = 5;
            this.targetValueGridColumn.Width = 131;
            // 
            // riTargetValueButtonEdit
            // 
            this.riTargetValueButtonEdit.AutoHeight = false;
            this.riTargetValueButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riTargetValueButtonEdit.Name = "riTargetValueButtonEdit";
            // 
            // autoGridColumn
            // 
            this.autoGridColumn.Caption = "AutoColumn";
            this.autoGridColumn.ColumnEdit = this.riCheckEdit;
            this.autoGridColumn.FieldName = "AutoColumn";
            this.autoGridColumn.MaxWidth = 100;
            this.autoGridColumn.Name = "autoGridColumn";
            this.autoGridColumn.Width = 20;
            // 
            // descGridColumn
            // 
            this.descGridColumn.Caption = "Description";
            this.descGridColumn.FieldName = "Description";
            this.descGridColumn.Name = "descGridColumn";
            this.descGridColumn.Visible = true;
            this.descGridColumn.VisibleIndex = 6;
            this.descGridColumn.Width = 234;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.deleteButton2);
            this.panel3.Controls.Add(this.editButton2);
            this.panel3.Controls.Add(this.addButton2);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(6, 19);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(432, 38);
            this.panel3.TabIndex = 1;
            // 
            // deleteButton2
            // 
            this.deleteButton2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.deleteButton2.Location = new System.Drawing.Point(407, 6);
            this.deleteButton2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.deleteButton2.Name = "deleteButton2";
            this.deleteButton2.Size = new System.Drawing.Size(20, 25);
            this.deleteButton2.TabIndex = 17;
            this.deleteButton2.Text = "-";
            this.deleteButton2.UseVisualStyleBackColor = true;
            this.deleteButton2.Click += new System.EventHandler(this.deleteButton2_Click);
            // 
            // editButton2
            // 
            this.editButton2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.editButton2.Location = new System.Drawing.Point(350, 6);
            this.editButton2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.editButton2.Name = "editButton2";
            this.editButton2.Size = new System.Drawing.Size(25, 25);
            this.editButton2.TabIndex = 16;
            this.editButton2.Text = "...";
            this.editButton2.UseVisualStyleBackColor = true;
            this.editButton2.Click += new System.EventHandler(this.editButton2_Click);
            // 
            // addButton2
            // 
            this.addButton2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.addButton2.Location = new System.Drawing.Point(381, 6);
            this.addButton2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.addButton2.Name = "addButton2";
            this.addButton2.Size = new System.Drawing.Size(20, 25);
            this.addButton2.TabIndex = 16;
            this.addButton2.Text = "+";
            this.addButton2.UseVisualStyleBackColor = true;
            this.addButton2.Click += new System.EventHandler(this.addButton2_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 97);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.groupBox1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.groupBox2);
            this.splitContainer1.Size = new System.Drawing.Size(781, 405);
            this.splitContainer1.SplitterDistance = 444;
            this.splitContainer1.TabIndex = 23;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.gridControl1);
            this.groupBox2.Controls.Add(this.bindingNavigator2);
            this.groupBox2.Controls.Add(this.panel1);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(333, 405);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Packing Load Information";
            // 
            // gridControl1
            // 
            this.gridControl1.DataSource = this.bindingSource2;
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.Location = new System.Drawing.Point(3, 57);
            this.gridControl1.MainView = this.packingGrid;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riPackingTVButtonEdit});
            this.gridControl1.Size = new System.Drawing.Size(327, 320);
            this.gridControl1.TabIndex = 5;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.packingGrid});
            // 
            // bindingSource2
            // 
            this.bindingSource2.AddingNew += new System.ComponentModel.AddingNewEventHandler(this.bindingSource2_AddingNew);
            // 
            // packingGrid
            // 
            this.packingGrid.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.packingNameGridColumn,
            this.packingTargetValueGridColumn,
            this.packingDescGridColumn});
            this.packingGrid.CustomizationFormBounds = new System.Drawing.Rectangle(564, 351, 264, 282);
            this.packingGrid.GridControl = this.gridControl1;
            this.packingGrid.Name = "packingGrid";
            this.packingGrid.OptionsView.ColumnAutoWidth = false;
            this.packingGrid.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.packingGrid.OptionsView.ShowGroupPanel = false;
            this.packingGrid.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.packingGrid_CellValueChanged);
            this.packingGrid.RowDeleted += new DevExpress.Data.RowDeletedEventHandler(this.packingGrid_RowDeleted);
            this.packingGrid.RowUpdated += new DevExpress.XtraGrid.Views.Base.RowObjectEventHandler(this.packingGrid_RowUpdated);
            this.packingGrid.RowDeleting += new DevExpress.Data.RowDeletingEventHandler(this.packingGrid_RowDeleting);
            this.packingGrid.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.packingGrid_ValidatingEditor);
            // 
            // packingNameGridColumn
            // 
            this.packingNameGridColumn.Caption = "Name";
            this.packingNameGridColumn.FieldName = "Name";
            this.packingNameGridColumn.MaxWidth = 200;
            this.packingNameGridColumn.Name = "packingNameGridColumn";
            this.packingNameGridColumn.Visible = true;
            this.packingNameGridColumn.VisibleIndex = 0;
            this.packingNameGridColumn.Width = 99;
            // 
            // packingTargetValueGridColumn
            // 
            this.packingTargetValueGridColumn.Caption = "Target Value";
            this.packingTargetValueGridColumn.ColumnEdit = this.riPackingTVButtonEdit;
            this.packingTargetValueGridColumn.FieldName = "TargetValue";
            this.packingTargetValueGridColumn.MaxWidth = 160;
            this.packingTargetValueGridColumn.Name = "packingTargetValueGridColumn";
            this.packingTargetValueGridColumn.Visible = true;
            this.packingTargetValueGridColumn.VisibleIndex = 1;
            this.packingTargetValueGridColumn.Width = 136;
            // 
            // riPackingTVButtonEdit
            // 
            this.riPackingTVButtonEdit.AutoHeight = false;
            this.riPackingTVButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riPackingTVButtonEdit.Name = "repositoryItemButtonEdit1";
            // 
            // packingDescGridColumn
            // 
            this.packingDescGridColumn.Caption = "Description";
            this.packingDescGridColumn.FieldName = "Description";
            this.packingDescGridColumn.Name = "packingDescGridColumn";
            this.packingDescGridColumn.Visible = true;
            this.packingDescGridColumn.VisibleIndex = 2;
            this.packingDescGridColumn.Width = 234;
            // 
            // bindingNavigator2
            // 
            this.bindingNavigator2.AddNewItem = this.bindingNavigatorAddNewItem;
            this.bindingNavigator2.BindingSource = this.bindingSource2;
            this.bindingNavigator2.CountItem = this.bindingNavigatorCountItem;
            this.bindingNavigator2.DeleteItem = this.bindingNavigatorDeleteItem;
            this.bindingNavigator2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bindingNavigator2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bindingNavigatorMoveFirstItem,
            this.bindingNavigatorMovePreviousItem,
            this.bindingNavigatorSeparator,
            this.bindingNavigatorPositionItem,
            this.bindingNavigatorCountItem,
            this.bindingNavigatorSeparator1,
            this.bindingNavigatorMoveNextItem,
            this.bindingNavigatorMoveLastItem,
            this.bindingNavigatorSeparator2,
            this.bindingNavigatorAddNewItem,
            this.bindingNavigatorDeleteItem});
            this.bindingNavigator2.Location = new System.Drawing.Point(3, 377);
            this.bindingNavigator2.MoveFirstItem = this.bindingNavigatorMoveFirstItem;
            this.bindingNavigator2.MoveLastItem = this.bindingNavigatorMoveLastItem;
            this.bindingNavigator2.MoveNextItem = this.bindingNavigatorMoveNextItem;
            this.bindingNavigator2.MovePreviousItem = this.bindingNavigatorMovePreviousItem;
            this.bindingNavigator2.Name = "bindingNavigator2";
            this.bindingNavigator2.PositionItem = this.bindingNavigatorPositionItem;
            this.bindingNavigator2.Size = new System.Drawing.Size(327, 25);
            this.bindingNavigator2.TabIndex = 4;
            this.bindingNavigator2.Text = "bindingNavigator1";
            // 
            // bindingNavigatorAddNewItem
            // 
            this.bindingNavigatorAddNewItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorAddNewItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorAddNewItem.Image")));
            this.bindingNavigatorAddNewItem.Name = "bindingNavigatorAddNewItem";
            this.bindingNavigatorAddNewItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorAddNewItem.Size = new System.Drawing.Size(23, 22);
            this.bindingNavigatorAddNewItem.Text = "New";
            // 
            // bindingNavigatorCountItem
            // 
            this.bindingNavigatorCountItem.Name = "bindingNavigatorCountItem";
            this.bindingNavigatorCountItem.Size = new System.Drawing.Size(27, 22);
            this.bindingNavigatorCountItem.Text = "/{0}";
            this.bindingNavigatorCountItem.ToolTipText = "Total number of items";
            // 
            // bindingNavigatorDeleteItem
            // 
            this.bindingNavigatorDeleteItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorDeleteItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorDeleteItem.Image")));
            this.bindingNavigatorDeleteItem.Name = "bindingNavigatorDeleteItem";
            this.bindingNavigatorDeleteItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorDeleteItem.Size = new System.Drawing.Size(23, 22);
            this.bindingNavigatorDeleteItem.Text = "Delete";
            // 
            // bindingNavigatorMoveFirstItem
            // 
            this.bindingNavigatorMoveFirstItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMoveFirstItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorMoveFirstItem.Image")));
            this.bindingNavigatorMoveFirstItem.Name = "bindingNavigatorMoveFirstItem";
            this.bindingNavigatorMoveFirstItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMoveFirstItem.Size = new System.Drawing.Size(23, 22);
            this.bindingNavigatorMoveFirstItem.Text = "Move first";
            // 
            // bindingNavigatorMovePreviousItem
            // 
            this.bindingNavigatorMovePreviousItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMovePreviousItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorMovePreviousItem.Image")));
            this.bindingNavigatorMovePreviousItem.Name = "bindingNavigatorMovePreviousItem";
            this.bindingNavigatorMovePreviousItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMovePreviousItem.Size = new System.Drawing.Size(23, 22);
            this.bindingNavigatorMovePreviousItem.Text = "Move previous";
            // 
            // bindingNavigatorSeparator
            // 
            this.bindingNavigatorSeparator.Name = "bindingNavigatorSeparator";
            this.bindingNavigatorSeparator.Size = new System.Drawing.Size(6, 25);
            // 
            // bindingNavigatorPositionItem
            // 
            this.bindingNavigatorPositionItem.AccessibleName = "위치";
            this.bindingNavigatorPositionItem.AutoSize = false;
            this.bindingNavigatorPositionItem.Name = "bindingNavigatorPositionItem";
            this.bindingNavigatorPositionItem.Size = new System.Drawing.Size(50, 23);
            this.bindingNavigatorPositionItem.Text = "0";
            this.bindingNavigatorPositionItem.ToolTipText = "Current position";
            // 
            // bindingNavigatorSeparator1
            // 
            this.bindingNavigatorSeparator1.Name = "bindingNavigatorSeparator1";
            this.bindingNavigatorSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // bindingNavigatorMoveNextItem
            // 
            this.bindingNavigatorMoveNextItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMoveNextItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorMoveNextItem.Image")));
            this.bindingNavigatorMoveNextItem.Name = "bindingNavigatorMoveNextItem";
            this.bindingNavigatorMoveNextItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMoveNextItem.Size = new System.Drawing.Size(23, 22);
            this.bindingNavigatorMoveNextItem.Text = "Move next";
            // 
            // bindingNavigatorMoveLastItem
            // 
            this.bindingNavigatorMoveLastItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMoveLastItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorMoveLastItem.Image")));
            this.bindingNavigatorMoveLastItem.Name = "bindingNavigatorMoveLastItem";
            this.bindingNavigatorMoveLastItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMoveLastItem.Size = new System.Drawing.Size(23, 22);
            this.bindingNavigatorMoveLastItem.Text = "Move last";
            // 
            // bindingNavigatorSeparator2
            // 
            this.bindingNavigatorSeparator2.Name = "bindingNavigatorSeparator2";
            this.bindingNavigatorSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(3, 19);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(327, 38);
            this.panel1.TabIndex = 3;
            // 
            // statSheetInfoControl
            // 
            this.statSheetInfoControl.Description = "";
            this.statSheetInfoControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.statSheetInfoControl.EventCycle = 1;
            this.statSheetInfoControl.IsDirty = false;
            this.statSheetInfoControl.KeepRows = false;
            this.statSheetInfoControl.Location = new System.Drawing.Point(0, 0);
            this.statSheetInfoControl.Name = "statSheetInfoControl";
            this.statSheetInfoControl.OutputSchema = null;
            this.statSheetInfoControl.ServiceProvider = null;
            this.statSheetInfoControl.SheetName = "";
            this.statSheetInfoControl.Size = new System.Drawing.Size(781, 97);
            this.statSheetInfoControl.SkipChanges = true;
            this.statSheetInfoControl.TabIndex = 22;
            this.statSheetInfoControl.TimeUnit = Alrizo.Task.Execution.Design.TimeUnitEnum.Second;
            // 
            // LoadHistEditorView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.statSheetInfoControl);
            this.Name = "LoadHistEditorView";
            this.Size = new System.Drawing.Size(781, 502);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riCheckEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riCollectTypeComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riAggregateComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riTargetValueButtonEdit)).EndInit();
            this.panel3.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.packingGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riPackingTVButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingNavigator2)).EndInit();
            this.bindingNavigator2.ResumeLayout(false);
            this.bindingNavigator2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Button deleteButton2;
        private System.Windows.Forms.Button editButton2;
        private System.Windows.Forms.Button addButton2;
        /// <summary>
        /// Header control. Its OutputSchema decides which schema the column list follows and which
        /// project item changes apply.
        /// </summary>
        private StatSheetInfoControl statSheetInfoControl;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Source of the packing grid and its navigator. LoadPackingColumns sets its data source to
        /// bindings.
        /// </summary>
        private System.Windows.Forms.BindingSource bindingSource2;
        private System.Windows.Forms.BindingNavigator bindingNavigator2;
        private System.Windows.Forms.ToolStripButton bindingNavigatorAddNewItem;
        private System.Windows.Forms.ToolStripLabel bindingNavigatorCountItem;
        private System.Windows.Forms.ToolStripButton bindingNavigatorDeleteItem;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMoveFirstItem;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMovePreviousItem;
        private System.Windows.Forms.ToolStripSeparator bindingNavigatorSeparator;
        private System.Windows.Forms.ToolStripTextBox bindingNavigatorPositionItem;
        private System.Windows.Forms.ToolStripSeparator bindingNavigatorSeparator1;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMoveNextItem;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMoveLastItem;
        private System.Windows.Forms.ToolStripSeparator bindingNavigatorSeparator2;
        private DevExpress.XtraGrid.GridControl gridControl;
        private System.Windows.Forms.BindingSource bindingSource1;
        /// <summary>
        /// The view's AllowAddRows and AllowDeleteRows are off, so column rows change only through
        /// the buttons and the dialog.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.GridView columnGrid;
        private DevExpress.XtraGrid.Columns.GridColumn keyGridColumn;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit riCheckEdit;
        private DevExpress.XtraGrid.Columns.GridColumn columnGridColumn;
        private DevExpress.XtraGrid.Columns.GridColumn typeGridColumn;
        private DevExpress.XtraGrid.Columns.GridColumn collectTypeGridColumn;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox riCollectTypeComboBox;
        private DevExpress.XtraGrid.Columns.GridColumn aggregateGridColumn;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox riAggregateComboBox;
        private DevExpress.XtraGrid.Columns.GridColumn targetValueGridColumn;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit riTargetValueButtonEdit;
        private DevExpress.XtraGrid.Columns.GridColumn autoGridColumn;
        private DevExpress.XtraGrid.Columns.GridColumn descGridColumn;
        private DevExpress.XtraGrid.GridControl gridControl1;
        /// <summary>
        /// Shows a new-item row at the bottom, so packing rows can be added in place or through the
        /// navigator.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.GridView packingGrid;
        private DevExpress.XtraGrid.Columns.GridColumn packingNameGridColumn;
        private DevExpress.XtraGrid.Columns.GridColumn packingTargetValueGridColumn;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit riPackingTVButtonEdit;
        private DevExpress.XtraGrid.Columns.GridColumn packingDescGridColumn;

        #endregion
    }
}
