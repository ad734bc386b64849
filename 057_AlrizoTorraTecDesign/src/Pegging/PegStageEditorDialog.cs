/*
 * Edits one pegging stage: its name, description, ordered rule list and option values. The
 * constructor reads the stage from the project item's entry and fills the controls, and every edit
 * sets IsDirty. The property grid edits _option, which comes from Option.Clone() and is written
 * back into the stage only when OK runs SaveDocument. SaveDocument also rebuilds the stage's
 * children from the list rows in display order. The "..." button edits property definitions kept
 * in the parent item's Config, and changes in their types are pushed into the options of every
 * sibling stage.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using LinqToDB.Common;
using Alrizo.Studio.UIComponents;
using Alrizo.Task.Execution.Design;
using Alrizo.Task.Execution.Design.Extension;
using Alrizo.Task.Execution.Design.Projects;
using Alrizo.Task.Execution.Design.PropertyEditing;
using Alrizo.Task.Execution.Design.UIComponents;
using Alrizo.TorraTec.Design.Properties;

namespace Alrizo.TorraTec.Design.Pegging
{
    /// <summary>
    /// PegStage 구성 편집 창
    /// </summary>
    /// <seealso cref="DirtyForm"/>
    [ToolboxItem(false)]
    public class PegStageEditorDialog : DirtyForm
    {
        /// <summary>
        /// Stage being edited; stays null when the project item's entry is not a PegStageInstance,
        /// and then LoadDocument leaves the controls empty.
        /// </summary>
        private PegStageInstance _entry;
        private IEnumerable<FENode> AllRules => _entry == null ? Array.Empty<FENode>() : _entry.Rules;
        /// <summary>
        /// Table the property grid edits; SaveDocument copies its Values into _entry.Option, and
        /// editPropTypes_Click swaps its Specifications.
        /// </summary>
        private FOptionTable _option;

        /// <summary>
        /// Builds the controls only; no project item is set, so nothing is loaded.
        /// </summary>
        private PegStageEditorDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 편집 중인 스테이지의 프로젝트 아이템을 가져온다.
        /// </summary>
        public FCustomProjectItem ProjectItem { get; set; }

        /// <summary>
        /// 지정된 스테이지의 항목을 편집하기 위한 스테이지 편집창 클래스 생성자
        /// </summary>
        /// <param name="serviceProvider">서비스 제공자</param>
        /// <param name="projectItem">편집할 스테이지의 프로젝트 항목</param>
        public PegStageEditorDialog(IServiceProvider serviceProvider, FCustomProjectItem projectItem)
            : base(serviceProvider)
        {
            InitializeComponent();
            ProjectItem = projectItem;

            // LoadDocument reads ProjectItem, so the assignment above must come first.
            LoadDocument();
        }

        private void LoadDocument()
        {
            if (ProjectItem == null)
                throw new ArgumentNullException(string.Format(Resources.EXCEPTION_ARG_NULL, "PegStageEditDialog.LoadDocument", "ProjectItem"));
            _entry = ProjectItem.Entry as PegStageInstance;
            if (_entry == null)
                return;

            // BindItems runs between SkipChanges true and false because filling the text boxes
            // fires the TextChanged handlers that set IsDirty.
            SkipChanges = true;
            BindItems();
            SkipChanges = false;
        }

        private void BindItems()
        {
            stageNameTextBox.Text = _entry.Name;
            descripionMessageBox.Text = _entry.Description;

            // Cleared first so rows are never duplicated if binding runs again.
            listView.Items.Clear();
            foreach (var r in _entry.Rules)
                AddItem(r);

            _option = _entry.Option.Clone();
            // Specifications come from the shared definitions on the parent item, not from the
            // stage itself.
            _option.Specifications = CreateSpecifications();
            propertyGrid.SelectedObject = _option;

            // A locked stage disables the whole info panel (name, description, grid and "..."
            // button); the rule list lives in panel2 and stays enabled.
            if (_entry.Locked)
                stageInfoPanel.Enabled = false;
        }

        private void AddItem(FENode rule)
        {
            // Column 0 shows the instance name for IFInstanceNode rules and the rule name
            // otherwise; Tag keeps the node so GetRules and SaveDocument can read it back.
            string instanceName;
            if (rule is IFInstanceNode instance)
                instanceName = instance.InstanceName;
            else
                instanceName = rule.Name;

            var st = new ListViewItem(new[] { instanceName, rule.Name, rule.Description })
            {
                Tag = rule
            };
            listView.Items.Add(st);
        }

        /// <summary>
        /// Yields the row tags lazily in current row order; addButton_Click passes them to the
        /// selection dialog.
        /// </summary>
        private IEnumerable<FENode> GetRules()
        {
            foreach (ListViewItem item in listView.Items)
                yield return (item.Tag as FENode);
        }

        /// <summary>
        /// Name and Description are written before the duplicate check, so they are already changed
        /// on the entry even when this returns false.
        /// </summary>
        private bool SaveDocument()
        {
            _entry.Name = stageNameTextBox.Text;
            _entry.Description = descripionMessageBox.Text;

            var mapEntry = ProjectItem.MapEntry;
            var usedNames = new HashSet<string>();
            var ui = (IVsUIService)GetService<IVsUIService>();
            // Starts as every current child; each row's tag is removed below, so what remains are
            // the rules dropped from the list.
            var olds = new HashSet<FENode>();
            Tools.ForEach(_entry.Children, fn => olds.Add(fn));
            var news = new List<FENode>();

            foreach (ListViewItem item in listView.Items)
            {
                // Display names must be unique: rows "A", "B", "A" fail at the third row, show a
                // message and return before the children are touched.
                if (usedNames.Contains(item.Text))
                {
                    ui.ShowMessage($"rule '{item.Text}' already exists.");
                    return false;
                }
                usedNames.Add(item.Text);

                var rule = item.Tag as FENode;
                olds.Remove(rule);

                // A PegRuleInstance that is not yet a reference is replaced by a new
                // PegRuleReference to its Definition, carrying the row's display name and
                // description column.
                if (rule is PegRuleInstance inst && !(rule is PegRuleReference))
                {
                    var refer = new PegRuleReference(inst.Definition)
                    {
                        InstanceName = item.Text,
                        Description = item.SubItems[2].Text
                    };
                    rule = refer;
                }
                else if (rule is FPredefinedNode def)
                {
                    var refer = new FPredefinedReference(rule)
                    {
                        InstanceName = item.Text,
                        Description = item.SubItems[2].Text
                    };
                    rule = refer;
                }
                else if (rule is IFInstanceNode iNode)
                {
                    iNode.InstanceName = item.Text;
                    rule.Description = item.SubItems[2].Text;
                }
                news.Add(rule);
            }

            // Children are rebuilt in row order, so moving rows up or down changes the call
            // sequence.
            _entry.Children.Clear();
            foreach (var x in news)
                _entry.AddChild(x, true);

            // Dropped rules that are PegRuleInstance are detached from their definition and their
            // parent.
            foreach (var old in olds)
                if (old is PegRuleInstance r)
                {
                    r.Definition.RemoveReference(r);
                    r.Parent = null;
                }

            ProjectItem.RefreshNode();
            // Values are replaced wholesale, so keys no longer in _option disappear from the
            // stage.
            _entry.Option.Values.Clear();
            foreach (var it in _option.Values)
                _entry.Option[it.Key] = it.Value;

            // Reset after saving; okButton_Click reads IsDirty before calling in.
            IsDirty = false;
            return true;
        }

        /// <summary>
        /// Reads the definitions from the parent entry's Config; when Config is null, a fresh
        /// default list of IsRun (Boolean) and RepeatCount (Int64) is returned. A Config that is
        /// not a List&lt;PegStagePropInfo&gt; gives null, which CreateSpecifications turns into no
        /// specifications.
        /// </summary>
        private List<PegStagePropInfo> GetPropertyDefinitions()
        {
            var parentItem = ProjectItem.Parent as FCustomProjectItem;
            var parentEntry = parentItem.Entry as FCustomEntry;

            if (parentEntry.Config == null)
            {
                var props = new List<PegStagePropInfo>();

                var info1 = new PegStagePropInfo()
                {
                    Name = "IsRun",
                    TypeEnum = PegStagePropType.Boolean
                };

                var info2 = new PegStagePropInfo()
                {
                    Name = "RepeatCount",
                    TypeEnum = PegStagePropType.Int64
                };

                props.Add(info1);
                props.Add(info2);

                return props;
            }

            return parentEntry.Config as List<PegStagePropInfo>;
        }

        /// <summary>
        /// Config is assigned before the comparison, so the new list is stored even when nothing
        /// changed. Returns false for an unchanged set; otherwise it updates each sibling stage's
        /// options, marks the changed ones dirty, then marks the parent dirty, since isChanged is
        /// already true at that point.
        /// </summary>
        private bool SetPropertyDefinitions(IList<PegStagePropInfo> oldList, IList<PegStagePropInfo> chgs, Dictionary<string, PegStagePropInfo> speDic)
        {
            // pegpan의 config에 설정
            var projItem = ProjectItem.Parent as FCustomProjectItem;
            var fceEntry = (projItem.Entry as FCustomEntry);
            fceEntry.Config = chgs;

            // 이전 구성과 동일한 경우 체크
            var isChanged = IsChanged(oldList, speDic);
            if (!isChanged)
                return false;

            // 등록되어 있는 pegstage들의 option 값 갱신
            foreach (var item in projItem.ChildItems.OfType<FExtProjectItem>())
            {
                var stage = item.Entry as PegStageInstance;
                if (UpdateProperties(stage.Option, speDic))
                {
                    item.SetDirty();
                    isChanged = true;
                }
            }

            // pegpan dirty 설정
            if (isChanged)
                projItem.SetDirty();

            return true;
        }

        /// <summary>
        /// Compares by count, then by looking up each old name and comparing Type; a description
        /// change alone is not detected. Example: old RepeatCount Int64, new RepeatCount Int32,
        /// same names, gives true.
        /// </summary>
        private bool IsChanged(IList<PegStagePropInfo> oldList, Dictionary<string, PegStagePropInfo> newDic)
        {
            if (oldList.Count != newDic.Count)
                return true;

            foreach (var oldInfo in oldList)
            {
                if (newDic.TryGetValue(oldInfo.Name, out var newInfo) == false)
                    return true;

                if (oldInfo.Name != newInfo.Name)
                    return true;

                if (oldInfo.Type != newInfo.Type)
                    return true;
            }

            return false;
        }

        private IPropertySpecification[] CreateSpecifications()
        {
            List<PegStagePropInfo> props = GetPropertyDefinitions();
            return CreateSpecifications(props);
        }

        /// <summary>
        /// One PropertySpecification per definition with its name, type and description; null input
        /// gives an empty array.
        /// </summary>
        private IPropertySpecification[] CreateSpecifications(IEnumerable<PegStagePropInfo> props)
        {
            List<IPropertySpecification> specs = new List<IPropertySpecification>();
            if (props != null)
                foreach (var ed in props)
                    specs.Add(new PropertySpecification(ed.Name, ed.Type, null, ed.Description, null));

            return specs.ToArray();
        }

        /// <summary>
        /// Only when some value's type differs from its definition are the values rebuilt; then
        /// null values, values with no definition and values whose conversion throws are all
        /// dropped. Example: RepeatCount stored as Int32 5 with an Int64 definition becomes 5L and
        /// the method returns true.
        /// </summary>
        private bool UpdateProperties(FOptionTable option, Dictionary<string, PegStagePropInfo> speDic)
        {
            var newValues = new Dictionary<string, object>();
            var isChanged = false;

            foreach (var v in option.Values)
                if (v.Value != null)
                    if (speDic.TryGetValue(v.Key, out var info))
                    {
                        if (info.Type != v.Value.GetType())
                        {
                            isChanged = true;

                            try
                            {
                                var newValue = Converter.ChangeType(v.Value, info.Type);
                                newValues[info.Name] = newValue;
                            }
                            catch { }
                        }
                        else
                            newValues[info.Name] = v.Value;
                    }

            if (isChanged)
            {
                option.Values.Clear();
                foreach (var v in newValues)
                    option[v.Key] = v.Value;
            }

            return isChanged;
        }

        /// <summary>
        /// orig is a separate copy taken before the dialog opens, so SetPropertyDefinitions
        /// compares against the definitions as they were, even when the list handed to the dialog
        /// is the same object held in Config.
        /// </summary>
        private void editPropTypes_Click(object sender, EventArgs e)
        {
            var ui = (IVsUIService)GetService<IVsUIService>();

            // save
            var orig = CopyPropList(GetPropertyDefinitions());

            var dlg = new PegStagePropDialog(ServiceProvider, GetPropertyDefinitions());
            if (ui.ShowDialog(dlg) == DialogResult.OK)
            {
                var changedList = new PegStagePropList(dlg.GetPropertyDefinitions());
                var speDic = dlg.GetPropertyDictionary();

                // set
                var correct = SetPropertyDefinitions(orig, changedList, speDic);     // 구성 변경이 없으면 종료
                if (!correct)
                    return;

                // The non-short-circuit | makes UpdateProperties run on _option even when the
                // counts differ. Adding a third property with no type changes gives false | (2 !=
                // 3), so the grid specifications are still refreshed.
                if (UpdateProperties(_option, speDic) |
                    orig.Count != changedList.Count)                                 // 변경된 정보에 따른 properties 설정
                {
                    _option.Specifications = CreateSpecifications(changedList);
                    propertyGrid.SelectedObject = _option;

                    // Call 마지막을 할 경우 IsDirty로 인해 데이터 날라가므로 처음해줌
                    ProjectItem.Project.RaiseItemChanged(ProjectItem, VProjectItemChangeAction.Property, "Contents", speDic);
                    IsDirty = true;
                }
            }
        }

        /// <summary>
        /// Copies Name, TypeEnum and Description into new objects so later edits to the source list
        /// leave the copy alone.
        /// </summary>
        private List<PegStagePropInfo> CopyPropList(IList<PegStagePropInfo> orig)
        {
            var newList = new List<PegStagePropInfo>();
            foreach (var o in orig)
            {
                var newInfo = new PegStagePropInfo();
                newInfo.Name = o.Name;
                newInfo.TypeEnum = o.TypeEnum;
                newInfo.Description = o.Description;

                newList.Add(newInfo);
            }

            return newList;
        }

        private void stageNameTextBox_TextChanged(object sender, EventArgs e)
        {
            IsDirty = true;
        }

        private void descripionMessageBox_TextChanged(object sender, EventArgs e)
        {
            IsDirty = true;
        }

        private void upButton_Click(object sender, EventArgs e)
        {
            // Dirty only when MoveUp reports that a row actually moved; the same applies to
            // MoveDown below.
            if (listView.MoveUp())
                IsDirty = true;
        }

        private void downButton_Click(object sender, EventArgs e)
        {
            if (listView.MoveDown())
                IsDirty = true;
        }

        private void addButton_Click(object sender, EventArgs e)
        {
            var ui = ServiceProvider.GetService<IUIService>();
            var dlg = new PegRuleSelectionDialog(ServiceProvider, _entry, GetRules());
            if (ui.ShowDialog(dlg) == DialogResult.OK)
            {
                foreach (var r in dlg.AddingRules)
                    AddItem(r);

                IsDirty = true;
            }
        }

        private void removeButton_Click(object sender, EventArgs e)
        {
            // MultiSelect is off, so at most one row is selected and removed.
            if (listView.SelectedIndices.Count == 0)
                return;
            listView.Items.RemoveAt(listView.SelectedIndices[0]);
            IsDirty = true;
        }

        /// <summary>
        /// Reuses the double-click logic by faking a left double-click at the sub-item's location.
        /// </summary>
        private void BeginEditListItem(ListViewItem item, int subItemIndex)
        {
            var location = item.SubItems[subItemIndex].Bounds.Location;
            listView_MouseDoubleClick(listView, new MouseEventArgs(MouseButtons.Left, 2, location.X, location.Y, 0));
        }

        /// <summary>
        /// Editing state shared by the double-click, key and Leave handlers of the overlay text
        /// box.
        /// </summary>
        private bool cancelEdit;
        private ListViewItem currentItem;
        private ListViewItem.ListViewSubItem currentSubItem;

        private void listView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            currentItem = listView.GetItemAt(e.X, e.Y);
            currentSubItem = null;
            if (currentItem == null)
                return;
            currentSubItem = currentItem.GetSubItemAt(e.X, e.Y);
            if (currentSubItem == null)
                return;

            var subItemIndex = currentItem.SubItems.IndexOf(currentSubItem);
            // Column 0 uses the list view's built-in label edit; column 2 gets the overlay box;
            // column 1 (rule name) cannot be edited.
            if (subItemIndex == 0)
            {
                currentItem.BeginEdit();
            }
            else if (subItemIndex == 2)
            {
                var listViewBounds = listView.Bounds;
                var subItemBounds = currentSubItem.Bounds;

                // Sub-item bounds are relative to the list view, but the text box is a sibling
                // inside panel2, so the list view's own offset is added. Example: sub-item left
                // 218 and list view left 6 put the box at 226.
                listViewTextBox.SetBounds(subItemBounds.Left + 2 + listViewBounds.Left, subItemBounds.Top + listViewBounds.Top, subItemBounds.Width - 3, subItemBounds.Height - 1);
                listViewTextBox.Text = currentSubItem.Text;
                listViewTextBox.Show();
                listViewTextBox.Focus();
            }
        }

        private void listViewTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter commits and Escape cancels; both hide the box, which moves focus away so the
            // Leave handler applies or discards the text.
            switch (e.KeyChar)
            {
                case (char)Keys.Enter:
                    cancelEdit = false;
                    e.Handled = true;
                    listViewTextBox.Hide();
                    break;
                case (char)Keys.Escape:
                    cancelEdit = true;
                    e.Handled = true;
                    listViewTextBox.Hide();
                    break;
            }
        }

        private void listViewTextBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Marking these as input keys lets the text box receive them instead of the form's
            // AcceptButton (OK) and CancelButton.
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape)
                e.IsInputKey = true;
        }

        private void listViewTextBox_Leave(object sender, EventArgs e)
        {
            listViewTextBox.Hide();

            // Leaving by clicking elsewhere also commits; after a cancel the flag is reset so the
            // next edit commits by default.
            if (!cancelEdit)
            {
                if (currentSubItem.Text != listViewTextBox.Text)
                {
                    currentSubItem.Text = listViewTextBox.Text;
                    IsDirty = true;
                }
            }
            else
                cancelEdit = false;
            listView.Focus();
        }

        private void listView_KeyDown(object sender, KeyEventArgs e)
        {
            if (listView.SelectedItems.Count < 1)
                return;
        }

        private void listView_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            IsDirty = true;
        }

        private void propertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            IsDirty = true;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // Captured first because SaveDocument resets IsDirty; a failed save keeps the dialog
            // open, and the project is notified only when something was edited.
            var isDirty = IsDirty;
            if (!SaveDocument())
                return;

            if (isDirty)
            {
                ProjectItem.SetDirty();
                ProjectItem.RaiseChanged(VProjectItemChangeAction.CollectionAdd, ProjectItem);
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private IContainer components;
        private Panel stageInfoPanel;
        private TextBox descripionMessageBox;
        private TextBox stageNameTextBox;
        private Label label6;
        private Panel panel2;
        private Label labelDescription;
        private ListView listView;
        private ColumnHeader ruleName;
        private ColumnHeader description;
        private Panel panel3;
        private Label label2;
        private Button downButton;
        private Button removeButton;
        private Button upButton;
        private Button addButton;
        private ColumnHeader instanceName;
        private TextBox listViewTextBox;
        private Label label1;
        private PropertyGrid propertyGrid;
        private Button editPropTypes;
        private Panel panel4;
        private Button cancelButton;
        private Button okButton;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Stage info panel docks at the top, the OK/Cancel panel at the bottom, and the rule list
        /// fills the rest; AcceptButton and CancelButton map Enter and Escape to OK and Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(PegStageEditorDialog));
            this.stageInfoPanel = new Panel();
            this.editPropTypes = new Button();
            this.propertyGrid = new PropertyGrid();
            this.label1 = new Label();
            this.labelDescription = new Label();
            this.descripionMessageBox = new TextBox();
            this.stageNameTextBox = new TextBox();
            this.label6 = new Label();
            this.panel2 = new Panel();
            this.listViewTextBox = new TextBox();
            this.listView = new ListView();
            this.instanceName = new ColumnHeader();
            this.ruleName = new ColumnHeader();
            this.description = new ColumnHeader();
            this.panel3 = new Panel();
            this.downButton = new Button();
            this.removeButton = new Button();
            this.upButton = new Button();
            this.addButton = new Button();
            this.label2 = new Label();
            this.panel4 = new Panel();
            this.cancelButton = new Button();
            this.okButton = new Button();
            this.stageInfoPanel.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // stageInfoPanel
            // 
            this.stageInfoPanel.Controls.Add(this.editPropTypes);
            this.stageInfoPanel.Controls.Add(this.propertyGrid);
            this.stageInfoPanel.Controls.Add(this.label1);
            this.stageInfoPanel.Controls.Add(this.labelDescription);
            this.stageInfoPanel.Controls.Add(this.descripionMessageBox);
            this.stageInfoPanel.Controls.Add(this.stageNameTextBox);
            this.stageInfoPanel.Controls.Add(this.label6);
            this.stageInfoPanel.Dock = DockStyle.Top;
            this.stageInfoPanel.Location = new Point(0, 0);
            this.stageInfoPanel.Name = "panel1";
            this.stageInfoPanel.Size = new Size(877, 214);
            this.stageInfoPanel.TabIndex = 5;
            // 
            // editPropTypes
            // 
            this.editPropTypes.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.editPropTypes.Location = new Point(609, 7);
            this.editPropTypes.Name = "editPropTypes";
            this.editPropTypes.Size = new Size(25, 25);
            this.editPropTypes.TabIndex = 12;
            this.editPropTypes.Text = "...";
            this.editPropTypes.UseVisualStyleBackColor = true;
            this.editPropTypes.Click += new EventHandler(this.editPropTypes_Click);
            // 
            // propertyGrid
            // 
            this.propertyGrid.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.propertyGrid.CommandsVisibleIfAvailable = false;
            this.propertyGrid.Location = new Point(543, 38);
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.Size = new Size(321, 169);
            this.propertyGrid.TabIndex = 11;
            this.propertyGrid.ToolbarVisible = false;
            this.propertyGrid.PropertyValueChanged += new PropertyValueChangedEventHandler(this.propertyGrid_PropertyValueChanged);
            // 
            // label1
            // 
            this.label1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Segoe UI", 9F);
            this.label1.Location = new Point(543, 12);
            this.label1.Name = "label1";
            this.label1.Size = new Size(60, 15);
            this.label1.TabIndex = 10;
            this.label1.Text = "Properties";
            // 
            // labelDescription
            // 
            this.labelDescription.AutoSize = true;
            this.labelDescription.Font = new Font("Segoe UI", 9F);
            this.labelDescription.Location = new Point(12, 41);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new Size(67, 15);
            this.labelDescription.TabIndex = 8;
            this.labelDescription.Text = "Description";
            // 
            // descripionMessageBox
            // 
            this.descripionMessageBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.descripionMessageBox.Location = new Point(106, 38);
            this.descripionMessageBox.Multiline = true;
            this.descripionMessageBox.Name = "descripionMessageBox";
            this.descripionMessageBox.Size = new Size(425, 169);
            this.descripionMessageBox.TabIndex = 7;
            this.descripionMessageBox.TextChanged += new EventHandler(this.descripionMessageBox_TextChanged);
            // 
            // stageNameTextBox
            // 
            this.stageNameTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.stageNameTextBox.Location = new Point(106, 9);
            this.stageNameTextBox.Name = "stageNameTextBox";
            this.stageNameTextBox.Size = new Size(425, 23);
            this.stageNameTextBox.TabIndex = 6;
            this.stageNameTextBox.TextChanged += new EventHandler(this.stageNameTextBox_TextChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new Font("Segoe UI", 9F);
            this.label6.Location = new Point(12, 12);
            this.label6.Name = "label6";
            this.label6.Size = new Size(71, 15);
            this.label6.TabIndex = 4;
            this.label6.Text = "Stage Name";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.listViewTextBox);
            this.panel2.Controls.Add(this.listView);
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Dock = DockStyle.Fill;
            this.panel2.Location = new Point(0, 214);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new Padding(6, 0, 6, 0);
            this.panel2.Size = new Size(877, 272);
            this.panel2.TabIndex = 6;
            // 
            // listViewTextBox
            // 
            this.listViewTextBox.BorderStyle = BorderStyle.FixedSingle;
            this.listViewTextBox.Location = new Point(116, 85);
            this.listViewTextBox.Name = "listViewTextBox";
            this.listViewTextBox.Size = new Size(100, 23);
            this.listViewTextBox.TabIndex = 4;
            this.listViewTextBox.Visible = false;
            this.listViewTextBox.PreviewKeyDown += new PreviewKeyDownEventHandler(this.listViewTextBox_PreviewKeyDown);
            this.listViewTextBox.KeyPress += new KeyPressEventHandler(this.listViewTextBox_KeyPress);
            this.listViewTextBox.Leave += new EventHandler(this.listViewTextBox_Leave);
            // 
            // listView
            // 
            this.listView.Columns.AddRange(new ColumnHeader[] {
            this.instanceName,
            this.ruleName,
            this.description});
            this.listView.Dock = DockStyle.Fill;
            this.listView.FullRowSelect = true;
            this.listView.HideSelection = false;
            this.listView.LabelEdit = true;
            this.listView.Location = new Point(6, 34);
            this.listView.MultiSelect = false;
            this.listView.Name = "listView";
            this.listView.Size = new Size(865, 238);
            this.listView.TabIndex = 3;
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = View.Details;
            this.listView.AfterLabelEdit += new LabelEditEventHandler(this.listView_AfterLabelEdit);
            this.listView.KeyDown += new KeyEventHandler(this.listView_KeyDown);
            this.listView.MouseDoubleClick += new MouseEventHandler(this.listView_MouseDoubleClick);
            // 
            // instanceName
            // 
            this.instanceName.Text = "Display Name";
            this.instanceName.Width = 103;
            // 
            // ruleName
            // 
            this.ruleName.Text = "Rule Name";
            this.ruleName.Width = 111;
            // 
            // description
            // 
            this.description.Text = "Description";
            this.description.Width = 613;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.downButton);
            this.panel3.Controls.Add(this.removeButton);
            this.panel3.Controls.Add(this.upButton);
            this.panel3.Controls.Add(this.addButton);
            this.panel3.Controls.Add(this.label2);
            this.panel3.Dock = DockStyle.Top;
            this.panel3.Location = new Point(6, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(865, 34);
            this.panel3.TabIndex = 2;
            // 
            // downButton
            // 
            this.downButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.downButton.Location = new Point(838, 4);
            this.downButton.Margin = new Padding(3, 4, 3, 4);
            this.downButton.Name = "downButton";
            this.downButton.Size = new Size(20, 25);
            this.downButton.TabIndex = 21;
            this.downButton.Text = "↓";
            this.downButton.UseVisualStyleBackColor = true;
            this.downButton.Click += new EventHandler(this.downButton_Click);
            // 
            // removeButton
            // 
            this.removeButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.removeButton.Location = new Point(786, 4);
            this.removeButton.Margin = new Padding(3, 4, 3, 4);
            this.removeButton.Name = "removeButton";
            this.removeButton.Size = new Size(20, 25);
            this.removeButton.TabIndex = 19;
            this.removeButton.Text = "-";
            this.removeButton.UseVisualStyleBackColor = true;
            this.removeButton.Click += new EventHandler(this.removeButton_Click);
            // 
            // upButton
            // 
            this.upButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.upButton.Location = new Point(811, 4);
            this.upButton.Margin = new Padding(3, 4, 3, 4);
            this.upButton.Name = "upButton";
            this.upButton.Size = new Size(20, 25);
            this.upButton.TabIndex = 20;
            this.upButton.Text = "↑";
            this.upButton.UseVisualStyleBackColor = true;
            this.upButton.Click += new EventHandler(this.upButton_Click);
            // 
            // addButton
            // 
            this.addButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.addButton.Location = new Point(760, 4);
            this.addButton.Margin = new Padding(3, 4, 3, 4);
            this.addButton.Name = "addButton";
            this.addButton.Size = new Size(20, 25);
            this.addButton.TabIndex = 18;
            this.addButton.Text = "+";
            this.addButton.UseVisualStyleBackColor = true;
            this.addButton.Click += new EventHandler(this.addButton_Click);
            // 
            // label2
            // 
            this.label2.Anchor = AnchorStyles.Left;
            this.label2.AutoSize = true;
            this.label2.Location = new Point(6, 9);
            this.label2.Name = "label2";
            this.label2.Size = new Size(107, 15);
            this.label2.TabIndex = 2;
            this.label2.Text = "Rule Call Sequence";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.cancelButton);
            this.panel4.Controls.Add(this.okButton);
            this.panel4.Dock = DockStyle.Bottom;
            this.panel4.Location = new Point(0, 486);
            this.panel4.Name = "panel4";
            this.panel4.Size = new Size(877, 44);
            this.panel4.TabIndex = 7;
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(781, 6);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(90, 31);
            this.cancelButton.TabIndex = 23;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            this.okButton.Location = new Point(685, 6);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(90, 31);
            this.okButton.TabIndex = 22;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new EventHandler(this.okButton_Click);
            // 
            // PegStageEditorDialog
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(877, 530);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.stageInfoPanel);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Margin = new Padding(3, 4, 3, 4);
            this.Name = "PegStageEditorDialog";
            this.Text = "Stage Editor";
            this.stageInfoPanel.ResumeLayout(false);
            this.stageInfoPanel.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
