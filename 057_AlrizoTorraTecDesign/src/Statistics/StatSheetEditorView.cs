/*
 * Provides the designer editor for a stat sheet document, made of three parts: an info control for
 * sheet settings and output schema, a grid of output columns, and a data-view control.
 * LoadDocument fills all three from the document's StatSheetInstance with change tracking
 * suspended, then subscribes to project item changes. SaveDocument validates, then writes the
 * info, the valid columns and the views back into that same instance. Choosing an output schema,
 * or a project edit to the bound schema, copies the current edits into a scratch instance, updates
 * it from the schema and reloads the grid and views from it. Column edits go through a dialog that
 * uses a lazily built expression builder, and every change event raises IsDirty.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using Alrizo.DataActions.Metadata;
using Alrizo.TorraTec.Design.Properties;
using Alrizo.TorraTec.StatModel;
using Alrizo.Studio.UIComponents;
using Alrizo.Task.Execution;
using Alrizo.Task.Execution.Design;
using Alrizo.Task.Execution.Design.DataModel;
using Alrizo.Task.Execution.Design.Extension;
using Alrizo.Task.Execution.Design.Projects;
using Alrizo.Task.Execution.Design.UIComponents;
using Alrizo.Task.Execution.Design.VModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Alrizo.TorraTec.Design.Statistics
{
    /// <summary>
    /// Represents a view of Stat Sheet. 
    /// </summary>
    [ToolboxItem(false)]
    public class StatSheetEditorView : VxmlUserControlView
    {
        /// <summary>
        /// Chooses whether the column dialog creates a new column or changes the focused one. Edit
        /// falls back to Add when no grid row is focused.
        /// </summary>
        enum OpenType
        {
            Add,
            Edit
        };

        /// <summary>
        /// The document content as a stat sheet. It is null when the content is another type, and
        /// then LoadDocument returns without loading anything.
        /// </summary>
        private StatSheetInstance Entry => Document.Content as StatSheetInstance;
        /// <summary>
        /// Null when no IVSolution service is available or it has no active project.
        /// </summary>
        private VProject Project => GetService<IVSolution>()?.ActiveProject;

        /// <summary>
        /// A null Entry counts as unlocked; only an Entry whose Locked is true locks the view.
        /// </summary>
        public bool Locked => Entry?.Locked == true;

        /// <summary>
        /// Reads as true while the sheet is locked, whatever was last assigned. The setter only
        /// stores the base value.
        /// </summary>
        public override bool SkipChanges { get => base.SkipChanges || Locked; set => base.SkipChanges = value; }


        /// <summary>
        /// Grid rows. The same list object is the binding source's data, the data-view control
        /// reads it through StatRows, and SaveEntry copies from it, so only its contents are ever
        /// replaced.
        /// </summary>
        private BindingList<StatColumnInfoEditable> table;
        /// <summary>
        /// Built together with the expression host on its first use, then pushed to the host again
        /// on every access.
        /// </summary>
        private string headerCode;
        private string footerCode;

        #region ctor

        /// <summary>
        /// Builds the layout only. The table and the event wiring come from the service-provider
        /// constructor, which the editing paths rely on.
        /// </summary>
        public StatSheetEditorView()
            :base()
        {
            InitializeComponent();
        }

        public StatSheetEditorView(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
            InitializeComponent();
            
            this.statSheetInfoControl.DocumentChanged += statSheetInfoControl_DocumentChanged;
            this.statSheetInfoControl.SchemaChanged += statSheetInfoControl_SchemaChanged;

            this.statSheetViewControl.ServiceProvider = serviceProvider;
            // A deferred query, so each call sees the table's current rows, including rows added
            // after this point.
            this.statSheetViewControl.StatRows = () => table.Select(x => x.Instance);
            this.statSheetViewControl.DocumentChanged += statSheetViewControl_DocumentChanged;

            // Runs after InitializeComponent and replaces its design-time DataSource of
            // typeof(StatColumnInfo), so the grid binds to the editable wrappers.
            bindingSource1.DataSource = table = new BindingList<StatColumnInfoEditable>();
        }

        private ExpressionBuilderHost expressionBuilderHost;

        /// <summary>
        /// Built on first access: assembly references from the active project, then the now, hb,
        /// modelCtx and lot variables. Lot is registered with data metadata when the meta service
        /// finds an entry for ILot, and by CLR type otherwise.
        /// </summary>
        private ExpressionBuilderHost ExpressionBuilderHost
        {
            get
            {
                if (expressionBuilderHost == null)
                {
                    expressionBuilderHost = new ExpressionBuilderHost(this.ServiceProvider);
                    expressionBuilderHost.Options.IsVariablesTreeVisible = true;

                    ExpressionCodeHelper.AddAssemblyReferences(expressionBuilderHost, this.Project);

                    expressionBuilderHost.AddVariable("now", typeof(DateTime));
                    expressionBuilderHost.AddVariable("hb", typeof(Simulation.IHandlingBatch));
                    expressionBuilderHost.AddVariable("modelCtx", typeof(ModelContext));

                    var lotMeta = base.GetService<IDataMetaService>().FindMyObject(typeof(Simulation.ILot));
                    if (lotMeta != null)
                    {
                        expressionBuilderHost.AddVariable("lot", lotMeta);
                    }
                    else
                    {
                        expressionBuilderHost.AddVariable("lot", typeof(Simulation.ILot));
                    }

                    // The header embeds Entry.Name as it is at first access. Both code strings are
                    // cached from then on.
                    headerCode = StatExpressionHelper.GetHeaderCode(Project, Entry.Name, StatExpressionHelper.GetMoveVars(Project), "ISimEntity entity, bool trackIn");
                    footerCode = StatExpressionHelper.GetFooterCode(Project);
                }

                // Reassigned on every access, including when the host already exists.
                expressionBuilderHost.HeaderCode = headerCode;
                expressionBuilderHost.FooterCode = footerCode;

                return expressionBuilderHost;
            }
        }
        #endregion

        #region Event Handling
        /// <summary>
        /// Any schema change rebuilds the columns and views from the trimmed schema name and marks
        /// the view dirty, even when the schema yields no columns.
        /// </summary>
        void statSheetInfoControl_SchemaChanged(object sender, EventArgs e)
        {
            string schemaName = this.statSheetInfoControl.OutputSchema.Trim();

            BindOutputSchema(schemaName);

            this.IsDirty = true;
        }
        /// <summary>
        /// Dirty state only flows upward. A child that clears its flag does not clear this view's
        /// flag.
        /// </summary>
        void statSheetInfoControl_DocumentChanged(object sender, EventArgs e)
        {
            if (this.statSheetInfoControl.IsDirty)
            {
                this.IsDirty = true;
            }
        }
        void statSheetViewControl_DocumentChanged(object sender, EventArgs e)
        {
            if (this.statSheetViewControl.IsDirty)
            {
                this.IsDirty = true;
            }
        }

        #endregion

        #region Overrides


        protected override void Activate(bool viewSwitch)
        {
            // Any earlier dirty state is kept. The view is also marked dirty when no output
            // schema is bound.
            if (string.IsNullOrEmpty(this.statSheetInfoControl.OutputSchema))
                this.IsDirty = true;
            
            base.Activate(viewSwitch);
        }

        /// <summary>
        /// The ItemChanged handler is removed only when the view is closing, and only after base
        /// deactivation has run.
        /// </summary>
        protected override void Deactivate(bool closing)
        {
            base.Deactivate(closing);

            if (closing && this.ProjectItem.Project != null)
            {
                this.ProjectItem.Project.ItemChanged -= Project_ItemChanged;
            }
        }

        /// <summary>
        /// A null Document throws. Non-stat content returns quietly without subscribing.
        /// SkipChanges is held true during LoadEntry so the events raised while the controls fill
        /// are not counted as edits.
        /// </summary>
        protected override void LoadDocument()
        {
            if (this.Document == null)
                throw new ArgumentNullException(string.Format(Resources.EXCEPTION_ARG_NULL, "StatSheetEditorView.LoadDocument", "Document"));

            if (this.Entry == null) return;

            SkipChanges = true;

            LoadEntry();

            SkipChanges = false;

            if (Project != null)
            {
                Project.ItemChanged += Project_ItemChanged;
            }
        }
        /// <summary>
        /// Handles only Modify actions, from two sources: data item documents stored in the
        /// database, and class items, which are treated as in memory. For "Name", args.Value holds
        /// the old name and the item holds the new one. For "Contents", args.Value is cast to a
        /// string-to-string map that is passed to the column update.
        /// </summary>
        private void Project_ItemChanged(object sender, VProjectItemChangeEventArgs args)
        {
            if (args.ProjectItem is DataItemDocItem && args.Action == VProjectItemChangeAction.Modify)
            {
                VProjectItem item = args.ProjectItem as DataItemDocItem;
                DataItemDocItem itemDoc = args.ProjectItem as DataItemDocItem;
                DataMetaLocation loc = item.GetMetaLocation();

                // Data items stored anywhere other than the database are ignored.
                if (loc != DataMetaLocation.Database)
                {
                    return;
                }

                if (args.Name == "Name")
                {
                    UpdateSchemaRename(loc, args.Value.ToString(), item.Name);
                }
                else if (args.Name == "Contents")
                {
                    UpdateBindingSchema(loc, item.Name, itemDoc.DataItem.MetaInfo, (Dictionary<string, string>)args.Value);
                }
            }
            else if (args.ProjectItem is DataClassProjectItem && (args.ProjectItem as DataClassProjectItem).IsClassItem
                && args.Action == VProjectItemChangeAction.Modify)
            {
                if (args.Name == "Name")
                {
                    UpdateSchemaRename(DataMetaLocation.Memory, args.Value.ToString(), args.ProjectItem.Name);
                }
                else if (args.Name == "Contents")
                {
                    UpdateBindingSchema(DataMetaLocation.Memory, args.ProjectItem.Name, (args.ProjectItem as DataClassProjectItem).ClassItem.Content, (Dictionary<string, string>)args.Value);
                }
            }
        }
        #endregion

        #region Schema Editor
        /// <summary>
        /// Does nothing unless the location-qualified name equals the current output schema. The
        /// current edits are saved into a scratch instance named "-", so Update merges the schema
        /// change into what the user has now. The grid and views are then reloaded from it. Entry
        /// itself is untouched until SaveDocument.
        /// </summary>
        void UpdateBindingSchema(DataMetaLocation loc, string name, DataMetaInfo metaInfo, Dictionary<string, string> map)
        {
            name = GetService<IDataMetaService>().ToLocationName(loc, name);

            if (statSheetInfoControl.OutputSchema != name)
                return;

            var newEntity = new StatSheetInstance("-");

            SaveEntry(newEntity);
            newEntity.Update(metaInfo, map);

            SetColumnGrid(newEntity.Columns);
            this.statSheetViewControl.SetStatView(newEntity.Views);

            this.IsDirty = true;
        }
        /// <summary>
        /// Both names are converted to location-qualified form so they match how OutputSchema is
        /// stored.
        /// </summary>
        void UpdateSchemaRename(DataMetaLocation loc, string oldName, string newName)
        {
            var service = GetService<IDataMetaService>();
            oldName = service.ToLocationName(loc, oldName);
            newName = service.ToLocationName(loc, newName);

            // Update
            this.statSheetInfoControl.UpdateSchemaRename(oldName, newName);
        }
        #endregion

        /// <summary>
        /// A null or empty message means the sheet is valid. Any other text is shown to the user
        /// and blocks saving.
        /// </summary>
        bool CheckValidation()
        {
            var ret = statSheetInfoControl.CheckValidation();

            if (string.IsNullOrEmpty(ret) == false)
            {
                MessageBox.Show(ret);
                return false;
            }

            return true;
        }


        /// <summary>
        /// When validation fails, every dirty flag is left as it was. On success the document is
        /// flagged dirty while the view and both child controls are cleared, which passes the
        /// pending save on to the document.
        /// </summary>
        protected override bool SaveDocument()
        {
            if (!CheckValidation())
            {
                return false;
            }

            // Save
            SaveEntry(this.Entry);

            base.Document.IsDirty = true;
            this.IsDirty = false;
            this.statSheetInfoControl.IsDirty = false;
            this.statSheetViewControl.IsDirty = false;

            return true;
        }


        #region Save/Load Entry 

        /// <summary>
        /// The info control writes first. Columns are then replaced by the grid rows whose instance
        /// passes IsValid, so invalid rows are left out of the sheet but stay in the grid. Views
        /// are replaced from the data-view control.
        /// </summary>
        void SaveEntry(StatSheetInstance ss)
        {
            statSheetInfoControl.SaveEntry(ss);

            ss.Columns.Clear();
            foreach (var item in table)
            {
                if (item.Instance.IsValid())
                    ss.Columns.Add(item.Instance);
            }

            ss.Views.Clear();
            foreach (var item in this.statSheetViewControl.GetStatView())
            {
                ss.Views.Add(item);
            }
        }

        /// <summary>
        /// The info control is initialized and the aggregate choices are filled before Entry is
        /// checked, so both happen even without content. The designer starts both child controls
        /// with SkipChanges true, and it is cleared only after they are loaded.
        /// </summary>
        void LoadEntry()
        {
            statSheetInfoControl.Initialize(this.Project);

            SetAggregate(riAggregateComboBox);

            var ss = Entry;
            if (ss == null) return;


            statSheetInfoControl.LoadEntry(ss);
            SetColumnGrid(ss.Columns);
            this.statSheetViewControl.SetStatView(ss.Views);

            this.statSheetInfoControl.SkipChanges = false;
            this.statSheetViewControl.SkipChanges = false;

            if (Locked)
            {
                this.statSheetInfoControl.Enabled = false;
                this.statSheetViewControl.SetReadOnly();

                FormsUtil.SetButtonEnabled(this, false);

                FormsUtil.SetGridReadOnly(columnGrid);
            }
        }

        /// <summary>
        /// Adds the AggregateType names in declaration order. Aggregate names coming from the
        /// column dialog are turned back into values with Enum.TryParse.
        /// </summary>
        void SetAggregate(RepositoryItemComboBox comboBox)
        {
            if (comboBox == null) return;

            comboBox.Items.Clear();

            var names = Enum.GetNames(typeof(AggregateType));
            foreach (var name in names)
            {
                comboBox.Items.Add(name);
            }
        }
        /// <summary>
        /// Rows are wrapped one by one. The key box lists key column names in grid order, for
        /// example keys Lot and Step give "Lot, Step".
        /// </summary>
        void SetColumnGrid(IList<StatColumnInfo> list)
        {
            table.Clear();
            foreach (var item in list)
            {
                table.Add(new StatColumnInfoEditable(item));
            }

            this.keyColumnTextBox.Text = string.Join(", ",
                table.Where(x => x.Instance.IsKey)
                .Select(x => x.Instance.ColumnName));
        }
        #endregion

        #region Bind Output Schema 

        /// <summary>
        /// infos can be null when there is no project, no metadata or no properties. It is passed
        /// to Update unchanged, with no map.
        /// </summary>
        void BindOutputSchema(string schemaName)
        {
            var infos = GetStatColumnInfoBySchema(schemaName);

            var newEntity = new StatSheetInstance("-");


            SaveEntry(newEntity);
            newEntity.Update(infos, null);

            SetColumnGrid(newEntity.Columns);
            this.statSheetViewControl.SetStatView(newEntity.Views);
        }
        /// <summary>
        /// When GetLocation returns null, the name is looked up as a database schema.
        /// </summary>
        IList<StatColumnInfo> GetStatColumnInfoBySchema(string schemaName)
        {
            if (Project == null)
                return null;
            var mservie = Project.GetService<IDataMetaService>();
            var loc = mservie.GetLocation(schemaName) ?? DataMetaLocation.Database;
            var meta = mservie.GetDataMeta(loc, schemaName);
            if (meta == null || meta.Properties.Count == 0)
                return null;

            return StatColumnInfo.Convert(meta);
        }

        /// <summary>
        /// Columns created here are never auto columns, so the delete check does not block them for
        /// that reason.
        /// </summary>
        StatColumnInfo CreateStatColumnInfo(string columnName, string columnDataType, string aggregate, string description)
        {
            var item = new StatColumnInfo();
            item.ColumnName = columnName;
            item.AutoColumn = false;

            SetStatColumnInfoValues(item, columnDataType, aggregate, description);

            return item;
        }
        /// <summary>
        /// A name that does not exactly match an AggregateType member, including null or empty,
        /// becomes None. This TryParse overload is case-sensitive.
        /// </summary>
        void SetStatColumnInfoValues(StatColumnInfo item, string columnDataType, string aggregate, string description)
        {
            item.ColumnDataType = columnDataType;

            AggregateType aggType;
            if (Enum.TryParse(aggregate, out aggType))
            {
                item.AggregateType = aggType;
            }
            else
            {
                item.AggregateType = AggregateType.None;
            }

            item.Description = description;
        }
        #endregion

        #region StatSheetColumnEditDialog

        /// <summary>
        /// Does nothing when locked. Only OK applies changes. Any in-grid edit pending on the
        /// current row is cancelled before the table is touched. Add appends a new row. Edit
        /// updates the focused instance in place with the type, aggregate and description; the
        /// column name is kept.
        /// </summary>
        void OpenColumnEditDialog(OpenType openType)
        {
            if (Locked) return;

            var uiService = GetService<IVsUIService>();
            var dialog = new StatSheetColumnEditDialog(this);
            // The title is set before the Edit-to-Add fallback, so an Edit with no focused row
            // shows "Edit Column" while adding.
            dialog.Text = openType + " Column";
            dialog.ExpressionBuilderHost = this.ExpressionBuilderHost;

            StatColumnInfo info = null;

            var row = columnGrid.GetFocusedRow();
            if (openType == OpenType.Edit)
            {
                if (row != null)
                {
                    info = (row as StatColumnInfoEditable).Instance;
                }
                else
                {
                    openType = OpenType.Add;
                }
            }
            // Every row's name and type pair is passed, including the row being edited.
            dialog.SetParameter(info, table.Select(x => Tuple.Create(x.Instance.ColumnName, x.Instance.ColumnDataType)),
                                StatSheetColumnEditDialog.EditMode.Custom);

            var dialogResult = uiService.ShowDialog(dialog);

            if (dialogResult != DialogResult.OK)
                return;

            this.IsDirty = true;
            this.columnGrid.CancelUpdateCurrentRow();

            if (openType == OpenType.Add)
            {
                var item = CreateStatColumnInfo(dialog.ColumnName, dialog.ColumnDataType, dialog.AggregateTypeName, dialog.Description);

                table.Add(new StatColumnInfoEditable(item));
            }
            else if (openType == OpenType.Edit && info != null)
            {
                SetStatColumnInfoValues(info, dialog.ColumnDataType, dialog.AggregateTypeName, dialog.Description);

                this.IsDirty = true;
            }
        }

        private void editButton2_Click(object sender, EventArgs e)
        {
            OpenColumnEditDialog(OpenType.Edit);
        }

        private void addButton2_Click(object sender, EventArgs e)
        {
            OpenColumnEditDialog(OpenType.Add);
        }

        private void deleteButton2_Click(object sender, EventArgs e)
        {
            if (CheckDeleteableColumGrid())
                columnGrid.DeleteRow(columnGrid.FocusedRowHandle);
        }

        /// <summary>
        /// Refuses when no row is focused and for auto columns. Also refuses, with an error box,
        /// when the name is non-empty, the entry has views and the data-view control's
        /// CanDeleteable reports the name.
        /// </summary>
        bool CheckDeleteableColumGrid()
        {
            var row = columnGrid.GetFocusedRow() as StatColumnInfoEditable;
            if (row == null) return false;
            if (row.Instance.AutoColumn == true) return false;

            var name = row.Instance.ColumnName;

            if (!string.IsNullOrEmpty(name) && this.Entry.Views != null && this.statSheetViewControl.CanDeleteable(name))
            {
                MessageBox.Show(this, string.Format(" Column ({0}) Used by DataView Keys !!", name), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }
        #endregion 

        /// <summary>
        /// Gives the binding source a wrapper around an empty StatColumnInfo, matching the table's
        /// element type.
        /// </summary>
        private void bindingSource1_AddingNew(object sender, System.ComponentModel.AddingNewEventArgs e)
        {
            e.NewObject = new StatColumnInfoEditable(new StatColumnInfo());
        }

        /// <summary>
        /// Any in-grid cell edit, row commit or row deletion marks the view dirty.
        /// </summary>
        private void columnGrid_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            this.IsDirty = true;
        }

        private void columnGrid_RowUpdated(object sender, DevExpress.XtraGrid.Views.Base.RowObjectEventArgs e)
        {
            this.IsDirty = true;
        }

        private void columnGrid_RowDeleted(object sender, DevExpress.Data.RowDeletedEventArgs e)
        {
            this.IsDirty = true;
        }

        /// <summary>
        /// Negative handles are not data rows and are skipped. For key columns the name is drawn
        /// bold and the aggregate cell is shaded, matching ShowingEditor, which blocks editing that
        /// cell.
        /// </summary>
        private void columnGrid_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            if (e.RowHandle < 0) return;

            try
            {
                var row = columnGrid.GetRow(e.RowHandle) as StatColumnInfoEditable;
                var item = row?.Instance;

                if (item.IsKey && e.Column == columnGridColumn)
                {
                    e.Appearance.FontStyleDelta = FontStyle.Bold;
                }

                if (item.IsKey && e.Column == aggregateGridColumn)
                {
                    e.Appearance.BackColor = System.Drawing.SystemColors.Control;
                }
            }
            catch
            {
                // Cell을 그리기 위해서 여러번 callback 됨
                // callback 중에는 null인 경우도 있음.
            }
        }

        /// <summary>
        /// Key columns keep their aggregate; their editor is not opened.
        /// </summary>
        private void columnGrid_ShowingEditor(object sender, CancelEventArgs e)
        {
            var item = columnGrid.GetFocusedRow() as StatColumnInfoEditable;
            var col = columnGrid.FocusedColumn;

            if (item != null && item.Instance.IsKey && col == aggregateGridColumn)
                e.Cancel = true;
        }

        /// <summary>
        /// A single click on any cell outside the Key column opens the edit dialog for the focused
        /// row.
        /// </summary>
        private void columnGrid_RowCellClick(object sender, RowCellClickEventArgs e)
        {
            if (e.Column != this.keyGridColumn)
            {
                OpenColumnEditDialog(OpenType.Edit);
            }
        }

        /// <summary>
        /// The hit test limits the dialog to double clicks on a data cell outside the Key column.
        /// </summary>
        private void columnGrid_DoubleClick(object sender, EventArgs e)
        {
            var hitInfo = e as DXMouseEventArgs;
            var rowInfo = columnGrid.CalcHitInfo(hitInfo.Location);

            if (rowInfo.InRowCell == true && rowInfo.Column != this.keyGridColumn)
            {
                OpenColumnEditDialog(OpenType.Edit);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Auto Generated Code


        /// <summary>
        /// The info control docks at the top. Below it, a split container holds the column grid and
        /// buttons on the left, and the key list and data-view control on the right. The aggregate
        /// combo's items are filled at run time by SetAggregate.
        /// </summary>
        private void  InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.gridControl = new DevExpress.XtraGrid.GridControl();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.columnGrid = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.keyGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.columnGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.typeGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.aggregateGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riAggregateComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.autoGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.descGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.panel3 = new System.Windows.Forms.Panel();
            this.deleteButton2 = new System.Windows.Forms.Button();
            this.editButton2 = new System.Windows.Forms.Button();
            this.addButton2 = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.statSheetViewControl = new Alrizo.TorraTec.Design.Statistics.StatSheetViewControl();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.keyColumnTextBox = new System.Windows.Forms.TextBox();
            this.statSheetInfoControl = new Alrizo.TorraTec.Design.Statistics.StatSheetInfoControl();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riCheckEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riAggregateComboBox)).BeginInit();
            this.panel3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 116);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.groupBox1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.groupBox2);
            this.splitContainer1.Panel2.Controls.Add(this.groupBox3);
            this.splitContainer1.Size = new System.Drawing.Size(916, 493);
            this.splitContainer1.SplitterDistance = 549;
            this.splitContainer1.TabIndex = 21;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.gridControl);
            this.groupBox1.Controls.Add(this.panel3);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(6, 3, 6, 6);
            this.groupBox1.Size = new System.Drawing.Size(549, 493);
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
            this.riAggregateComboBox});
            this.gridControl.Size = new System.Drawing.Size(537, 430);
            this.gridControl.TabIndex = 2;
            this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.columnGrid});
            // 
            // bindingSource1
            // 
            this.bindingSource1.AllowNew = true;
            this.bindingSource1.DataSource = typeof(StatColumnInfo);
            this.bindingSource1.AddingNew += new System.ComponentModel.AddingNewEventHandler(this.bindingSource1_AddingNew);
            // 
            // columnGrid
            // 
            this.columnGrid.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.keyGridColumn,
            this.columnGridColumn,
            this.typeGridColumn,
            this.aggregateGridColumn,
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
            this.keyGridColumn.Width = 48;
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
            this.columnGridColumn.Width = 154;
            // 
            // typeGridColumn
            // 
            this.typeGridColumn.Caption = "Type";
            this.typeGridColumn.FieldName = "ColumnDataType";
            this.typeGridColumn.MaxWidth = 160;
            this.typeGridColumn.Name = "typeGridColumn";
            this.typeGridColumn.OptionsColumn.ReadOnly = true;
            this.typeGridColumn.Visible = true;
            this.typeGridColumn.VisibleIndex = 2;
            this.typeGridColumn.Width = 101;
            // 
            // aggregateGridColumn
            // 
            this.aggregateGridColumn.Caption = "Aggregate";
            this.aggregateGridColumn.ColumnEdit = this.riAggregateComboBox;
            this.aggregateGridColumn.FieldName = "AggregateType";
            this.aggregateGridColumn.MaxWidth = 160;
            this.aggregateGridColumn.Name = "aggregateGridColumn";
            this.aggregateGridColumn.Visible = true;
            this.aggregateGridColumn.VisibleIndex = 3;
            this.aggregateGridColumn.Width = 137;
            // 
            // riAggregateComboBox
            // 
            this.riAggregateComboBox.AutoHeight = false;
            this.riAggregateComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.riAggregateComboBox.Name = "riAggregateComboBox";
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
            this.descGridColumn.VisibleIndex = 4;
            this.descGridColumn.Width = 367;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.deleteButton2);
            this.panel3.Controls.Add(this.editButton2);
            this.panel3.Controls.Add(this.addButton2);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(6, 19);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(537, 38);
            this.panel3.TabIndex = 1;
            // 
            // deleteButton2
            // 
            this.deleteButton2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.deleteButton2.Location = new System.Drawing.Point(512, 6);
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
            this.editButton2.Location = new System.Drawing.Point(455, 6);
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
            this.addButton2.Location = new System.Drawing.Point(486, 6);
            this.addButton2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.addButton2.Name = "addButton2";
            this.addButton2.Size = new System.Drawing.Size(20, 25);
            this.addButton2.TabIndex = 16;
            this.addButton2.Text = "+";
            this.addButton2.UseVisualStyleBackColor = true;
            this.addButton2.Click += new System.EventHandler(this.addButton2_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.statSheetViewControl);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(0, 88);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(6, 3, 6, 6);
            this.groupBox2.Size = new System.Drawing.Size(363, 405);
            this.groupBox2.TabIndex = 18;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Data view";
            // 
            // statSheetViewControl
            // 
            this.statSheetViewControl.AutoSize = true;
            this.statSheetViewControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.statSheetViewControl.IsDirty = false;
            this.statSheetViewControl.Location = new System.Drawing.Point(6, 19);
            this.statSheetViewControl.Name = "statSheetViewControl";
            this.statSheetViewControl.ServiceProvider = null;
            this.statSheetViewControl.Size = new System.Drawing.Size(351, 380);
            this.statSheetViewControl.SkipChanges = true;
            this.statSheetViewControl.TabIndex = 0;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.keyColumnTextBox);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox3.Location = new System.Drawing.Point(0, 0);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Padding = new System.Windows.Forms.Padding(6);
            this.groupBox3.Size = new System.Drawing.Size(363, 88);
            this.groupBox3.TabIndex = 1;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Key Columns:";
            // 
            // keyColumnTextBox
            // 
            this.keyColumnTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.keyColumnTextBox.HideSelection = false;
            this.keyColumnTextBox.Location = new System.Drawing.Point(6, 22);
            this.keyColumnTextBox.Multiline = true;
            this.keyColumnTextBox.Name = "keyColumnTextBox";
            this.keyColumnTextBox.Size = new System.Drawing.Size(351, 60);
            this.keyColumnTextBox.TabIndex = 1;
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
            this.statSheetInfoControl.Size = new System.Drawing.Size(916, 116);
            this.statSheetInfoControl.SkipChanges = true;
            this.statSheetInfoControl.TabIndex = 22;
            this.statSheetInfoControl.TimeUnit = TimeUnitEnum.Hour;
            // 
            // StatSheetEditorView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.statSheetInfoControl);
            this.Name = "StatSheetEditorView";
            this.Size = new System.Drawing.Size(916, 609);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riCheckEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riAggregateComboBox)).EndInit();
            this.panel3.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Holds designer components such as the binding source; disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TextBox keyColumnTextBox;
        private StatSheetViewControl statSheetViewControl;
        private StatSheetInfoControl statSheetInfoControl;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Button deleteButton2;
        private System.Windows.Forms.Button editButton2;
        private System.Windows.Forms.Button addButton2;
        private DevExpress.XtraGrid.GridControl gridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView columnGrid;
        private DevExpress.XtraGrid.Columns.GridColumn typeGridColumn;
        private DevExpress.XtraGrid.Columns.GridColumn keyGridColumn;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit riCheckEdit;
        private DevExpress.XtraGrid.Columns.GridColumn autoGridColumn;
        private DevExpress.XtraGrid.Columns.GridColumn aggregateGridColumn;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox riAggregateComboBox;
        private DevExpress.XtraGrid.Columns.GridColumn descGridColumn;
        private System.Windows.Forms.BindingSource bindingSource1;
        private DevExpress.XtraGrid.Columns.GridColumn columnGridColumn;

        #endregion Auto Generated Code

    }
}
