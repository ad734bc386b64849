/*
 * Edits a pegging model as a diagram of linked area, stock and flow symbols, using Windows Forms
 * controls. LoadDocument clones the project item's model into _peggerModel. LoadData then draws
 * Start and End joined by one link, and BuildDiagram inserts each area on that chain by following
 * the model's next areas. Flows are drawn from Start on the right toward End on the left, and
 * DoLayout places the symbols. Toolbar drags, moves, renames and Delete change the diagram at
 * once; deletions wait in _removedElement. SaveDocument has AcceptChanged walk the diagram from
 * Start to rewrite the areas, their order and their links, and then copies the areas back into the
 * project entry. While the model is Locked, most editing paths do nothing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using Alrizo.Diagram.Graphic;
using Alrizo.Diagram.Layout;
using Alrizo.Diagram.Forms;
using Alrizo.Diagram;
using Alrizo.Task.Execution.Design;
using Alrizo.TorraTec.Diagrams;
using Alrizo.TorraTec.Diagrams.FEView;
using System.Diagnostics;

using Alrizo.Task.Execution.Design.Projects;
using Alrizo.Diagram.Design;
using Alrizo.Task.Execution.Design.Extension;
using Alrizo.Task.Execution.Design.UIComponents;
using Alrizo.TorraTec.Design.Properties;

namespace Alrizo.TorraTec.Design.Pegging
{
    /// <summary>
    /// Hosts the diagram and its symbol toolbar in the top split panel and the flow detail editor
    /// in the bottom panel.
    /// </summary>
    public class PeggerModelView2 : VxmlUserControlView
    {
        /// <summary>
        /// Horizontal gap in pixels that layout puts before each symbol, and between the rightmost
        /// symbol and Start.
        /// </summary>
        private int _margin_width = 50;
        /// <summary>
        /// Vertical distance between layout rows; each extra parallel branch is laid out this far
        /// below the previous row.
        /// </summary>
        private int _marginl_height = 80;

        /// <summary>
        /// Swapped into the view only while a right-clicked symbol is being renamed; its
        /// TextChanged handler is attached then and detached on the next mouse down.
        /// </summary>
        private CustomSelectionTool _tool;

        private DiagramView _mainView;
        /// <summary>
        /// Created by ShowDetailView the first time a flow or stock is double-clicked, then reused.
        /// </summary>
        private PeggerFlowEditView _flowDetailView;

        /// <summary>
        /// Working copy of the project entry; all edits land here until SaveDocument writes the
        /// areas back into the entry.
        /// </summary>
        private FPeggerModel _peggerModel;
        private FCustomProjectItem _modelProjectItem;

        /// <summary>
        /// Toolbar button pressed last; a mouse move while it is set starts the drag of its
        /// template symbol.
        /// </summary>
        private ToolStripButton _dragedMenuItem;
        /// <summary>
        /// Right edge and bottom of the furthest symbol placed by the latest DoLayout pass; used to
        /// position Start and to size the top split panel.
        /// </summary>
        private float _maxSymbolPosX = 0f;
        private float _maxSymbolPosY = 0f;

        private Element _selectedElement;
        /// <summary>
        /// Symbol pressed with the left button. Set on mouse down and passed as drag data on the
        /// next move; it stays set while that drag runs, which tells OnView_DragOver that an
        /// existing symbol is being moved.
        /// </summary>
        private Element _dragTarget;
        private Rectangle _dragRectangle;

        /// <summary>
        /// Hover targets recorded by OnView_DragOver and read by the drop handlers to choose where
        /// a symbol goes; ResetDragObject clears them and turns their highlight off.
        /// </summary>
        private MDConnectingObject _dragOveredLink;
        private MDConnectableObject _dragOveredCanvas;
        private MDConnectableObject _dragOveredObject;
        /// <summary>
        /// Symbols deleted from the diagram since the last save; AcceptChanged removes their areas
        /// or nodes from the model, and SaveDocument empties the list.
        /// </summary>
        private List<Element> _removedElement = new List<Element>();

        public PeggerModelView2(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
            // InitializeComponent must run first, because InitializeControls adds the diagram view
            // to panelTop and the buttons to toolStripTop.
            InitializeComponent();
            InitializeControls();
        }

        private void InitializeControls()
        {
            this._mainView = new DiagramView();
            this._tool = new CustomSelectionTool();

            // 
            // _mainDiagramView
            // 
            _mainView.DragDrop += new DragEventHandler(OnView_DragDrop);
            _mainView.DragEnter += new DragEventHandler(OnView_DragEnter);
            _mainView.DragOver += new DragEventHandler(OnView_DragOver);
            _mainView.DragLeave += new EventHandler(OnView_DragLeave);
            _mainView.MouseDown += new MouseEventHandler(OnView_MouseDown);
            _mainView.MouseMove += new MouseEventHandler(OnView_MouseMove);
            _mainView.MouseUp += new MouseEventHandler(OnView_MouseUp);
            _mainView.KeyDown += new KeyEventHandler(OnView_KeyDown);
            _mainView.AllowDrop = true;
            _mainView.Dock = DockStyle.Fill;
            this.panelTop.Controls.Add(_mainView);

            TreeLayout layout = new TreeLayout();
            layout.Alignment = TreeLayoutAlignment.Both;
            layout.FlowDirection = LayoutFlowDirection.LeftRight;

            // The view's own text editing, moving and resizing are switched off. Renames go
            // through the right-click tool and moves through the drag-and-drop handlers, which
            // keep the model in step with the diagram.
            this._mainView.SelectionStyle.CanEditText = false;
            this._mainView.SelectionStyle.CanMove = false;
            this._mainView.SelectionStyle.CanResize = false;

            // 160 pixels is also the lower bound that DoLayout uses when it resizes the top panel.
            splitContainer1.SplitterDistance = 160;

            CreateToolMenu();
        }

        protected override void LoadDocument()
        {
            if (this.ProjectItem == null)
            {
                throw new ArgumentNullException(string.Format(Resources.EXCEPTION_ARG_NULL,
                    "PeggerModelView2.LoadDocument",
                    "ProjectItem"));
            }

            this.SkipChanges = true;

            this._modelProjectItem = this.ProjectItem as FCustomProjectItem;
            // The entry is cloned, so diagram edits change only _peggerModel; the entry itself is
            // rewritten only in SaveDocument.
            this._peggerModel = _modelProjectItem.Entry.Clone() as FPeggerModel;

            LoadData();

            this.SkipChanges = false;
        }

        private void LoadData()
        {
            var group = new Diagram.Graphic.Group();

            // add Start, End connector.
            var start = new MDConnector();
            start.SetTextName("S", "Start");
            start.CanEditText = false;
            MDConnector end = new MDConnector();
            end.SetTextName("E", "End");
            end.CanEditText = false;

            // End sits at x 20 and Start at x 140, both 40 pixels down; DoLayout later moves Start
            // to the right of the last symbol.
            int padding = 40;
            end.Move(new Diagram.Point2D(20, padding));
            start.Move(new Diagram.Point2D(140, padding));

            // This single link from Start's West anchor to End's East anchor is the chain that
            // every serial area is inserted into; with no areas, it stays the whole diagram.
            MDLinker linker = new MDLinker(LinkShapeType.OrthogonalCurved);
            MDShapeBoundsAnchor startAnchor = DesignHelper.GetAnchor(start, Diagram.AnchorPosition.West);
            MDShapeBoundsAnchor endAnchor = DesignHelper.GetAnchor(end, Diagram.AnchorPosition.East);
            linker.StartAnchor = startAnchor;
            linker.EndAnchor = endAnchor;

            group.Elements.Add(start);
            group.Elements.Add(end);
            group.Elements.Add(linker);

            this._mainView.Content = group;

            FPeggerModel model = this._peggerModel;
            // With no areas, only Start, End and their link are drawn, and no layout pass runs.
            if (model.Areas.FirstOrDefault() == null)
            {
                return;
            }
            else
            {
                model.SortChildren();
            }

            // Building starts at the model's Start area with the Start-to-End link, so each
            // following area is inserted on that link between its predecessor and End.
            BuildDiagram(model.Start, linker, false, null);
            DoLayout();
        }

        /// <summary>
        /// Stocks are Stock areas. Any other area type becomes an area symbol with its flows
        /// in Order sequence.
        /// </summary>
        private Element GetAreaElement(FPeggerArea area)
        {
            // Looking up by name first makes an area reached along several paths reuse one symbol,
            // so merge points are drawn once. New symbols are not added to the content here;
            // AddItem or AddParrelItem adds them.
            Element areaElement = this._mainView.Content.FindChild(area.Name);
            if (areaElement != null) { return areaElement; }

            if (area.AreaType == FPeggerAreaType.Stock)
            {
                areaElement = new MDStock();
                areaElement.MouseDoubleClick += new EventHandler<ElementMouseEventArgs>(OnFlowSymbol_MouseDoubleClick);
            }
            else
            {
                areaElement = new MDArea();
                // Nodes are passed in ascending Order; DoLayoutSubItem then places them so that
                // the first one ends up furthest right on the canvas.
                LoadSubNode(areaElement, area.Nodes.OrderBy((FPeggerNode x) => { return x.Order; }));
            }

            (areaElement as MDConnectableObject).SetTextName(area.Name, "");
            return areaElement;
        }

        /// <summary>
        /// Puts the symbol for an area into the diagram and returns the link that the next serial
        /// area should be inserted on.
        /// </summary>
        private MDLinker BuildArea(FPeggerArea area, MDLinker linker, Element parrellElt)
        {
            Element elt = GetAreaElement(area);

            // is parrel
            if (parrellElt != null)
            {
                // The new symbol becomes a branch beside parrellElt that shares its neighbours;
                // the returned link runs from the new symbol toward the element west of
                // parrellElt.
                linker = AddParrelItem(elt, parrellElt, this._mainView);
            }
            else if (!DesignHelper.IsStartSymbol(elt))
            {
                // Seria
                linker = AddItem(elt, _mainView, linker);
            }

            return linker;
        }

        /// <summary>
        /// Points the first link leaving source's West anchor at target's East anchor, which joins
        /// a branch onto an already drawn merge symbol; nothing changes when the link already ends
        /// at target.
        /// </summary>
        private void ReconnectLink(Element target, Element source)
        {
            ILink targetLink = DesignHelper.GetAnchor(source, AnchorPosition.West).Links[0];
            if ((targetLink as MDLinker).Target == target) { return; }

            MDShapeBoundsAnchor targetAnchor = DesignHelper.GetAnchor(target, AnchorPosition.East);
            targetLink.EndAnchor = targetAnchor;
        }

        /// <summary>
        /// Walks the model's next areas depth first. The first distinct next continues the current
        /// chain on the returned link. Every later next starts a parallel branch beside the symbol
        /// of Nexts[0] and is built with isSub true.
        /// </summary>
        private void BuildDiagram(FPeggerArea area, MDLinker linker, bool isSub, Element parrellElt)
        {
            linker = BuildArea(area, linker, parrellElt);
            if (!area.HasNexts) { return; }

            bool isFirst = true;
            // Nexts with a repeated name are skipped, so each successor is built only once from
            // this area.
            HashSet<string> nextNames = new HashSet<string>();
            foreach (FPeggerArea next in area.Nexts)
            {
                if (nextNames.Contains(next.Name)) { continue; }
                nextNames.Add(next.Name);
                if (isFirst)
                {
                    isFirst = false;
                    // covered to parrelflow
                    if (isSub && area.Nexts.Count == 1 && next.Prevs.Count > 1)
                    {
                        ReconnectLink(GetAreaElement(next), GetAreaElement(area));
                        return;
                    }

                    BuildDiagram(next, linker, isSub, null);
                }
                else
                {
                    // No linker is passed here; BuildArea takes the link returned by
                    // AddParrelItem.
                    BuildDiagram(next, null, true, GetAreaElement(area.Nexts[0]));
                }
            }
        }

        /// <summary>
        /// Creates a process or normal flow symbol for each node in the given sequence, owned by
        /// the area symbol and opening the detail view on double-click, then lays out the area's
        /// canvas.
        /// </summary>
        private void LoadSubNode(Element owner, IEnumerable<FPeggerNode> nodes)
        {
            MDArea area = owner as MDArea;
            foreach (FPeggerNode node in nodes)
            {
                MDConnectableObject elt;
                if (node.IsProcessFlow)
                {
                    elt = new MDProcessFlow();
                }
                else
                {
                    elt = new MDNormalFlow();
                }

                elt.Owner = owner;
                elt.SetTextName(node.Name, "");

                area.GraphicalElements.Add(elt);
                elt.MouseDoubleClick += new EventHandler<ElementMouseEventArgs>(OnFlowSymbol_MouseDoubleClick);
            }

            if (area != null)
            {
                DoLayoutSubItem(area);
            }
        }

        /// <summary>
        /// Each toolbar button carries a template symbol in its Tag, and a drop clones that
        /// template. The button text also matters: drop handling treats text ending in "Flow" as a
        /// flow symbol, and OnView_DragOver checks for text ending in "Area" or "Stock".
        /// </summary>
        private void CreateToolMenu()
        {
            Element areaSymbol = new MDArea();
            ToolStripButton btnArea = new ToolStripButton("Area", Alrizo.TorraTec.Design.Properties.Resources.peg_area);
            btnArea.Tag = areaSymbol;
            this.toolStripTop.Items.Add(btnArea);

            areaSymbol = new MDStock();
            btnArea = new ToolStripButton("Stock", Alrizo.TorraTec.Design.Properties.Resources.peg_stock);
            btnArea.Tag = areaSymbol;
            this.toolStripTop.Items.Add(btnArea);

            areaSymbol = new MDNormalFlow();
            btnArea = new ToolStripButton("Normal Flow", Alrizo.TorraTec.Design.Properties.Resources.peg_nflow);
            btnArea.Tag = areaSymbol;
            this.toolStripTop.Items.Add(btnArea);

            areaSymbol = new MDProcessFlow();
            btnArea = new ToolStripButton("Process Flow", Alrizo.TorraTec.Design.Properties.Resources.peg_pflow);
            btnArea.Tag = areaSymbol;
            this.toolStripTop.Items.Add(btnArea);

            // Mouse handlers are attached in one pass over all four buttons added above.
            foreach (ToolStripButton btn in this.toolStripTop.Items)
            {
                btn.MouseDown += new MouseEventHandler(item_MouseDown);
                btn.MouseMove += new MouseEventHandler(item_MouseMove);
                btn.MouseUp += new MouseEventHandler(item_MouseUp);
            }
        }

        /// <summary>
        /// Releasing the button without moving cancels the pending toolbar drag.
        /// </summary>
        private void item_MouseUp(object sender, MouseEventArgs e)
        {
            if (_dragedMenuItem != null)
            {
                _dragedMenuItem = null;
            }
        }

        /// <summary>
        /// Passed to the sort of the branches joined to End in DoLayout.
        /// </summary>
        private class ElementComparer : Comparer<Element>
        {
            public override int Compare(Element x, Element y)
            {
                float xWidth = x == null ? 0 : ComputeElementCount(x);
                float yWidth = y == null ? 0 : ComputeElementCount(y);
                return xWidth.CompareTo(xWidth) * - 1;
            }

            /// <summary>
            /// Sums widths along the chain going East from elt. It stops when no element follows or
            /// when the next element has more than one West link; that merge element's width is not
            /// counted. Example: A of width 100, then B of width 80, then a merge M gives 180.
            /// </summary>
            private float ComputeElementCount(Element elt)
            {
                float width = 0;
                while (elt != null)
                {
                    width += elt.Bounds.Width;
                    elt = DesignHelper.GetConnectedElement(elt, AnchorPosition.East, true);
                    if (elt == null || DesignHelper.GetAnchor(elt, AnchorPosition.West).Links.Count > 1)
                    {
                        break;
                    }
                }

                return width;
            }
        }

        /// <summary>
        /// Any mouse move while a button is pressed starts the drag, with the button itself as the
        /// data; the drop handlers read its Tag and Text. A locked model gets no drag, and the
        /// pending button is cleared either way.
        /// </summary>
        private void item_MouseMove(object sender, MouseEventArgs e)
        {
            if (_dragedMenuItem != null)
            {
                try
                {
                    // DoDragDrop returns only after the drag ends, so the cleanup below runs after
                    // the drop has been handled.
                    if (!_peggerModel.Locked) { this.DoDragDrop(_dragedMenuItem, DragDropEffects.Copy | DragDropEffects.Move); }
                    _dragedMenuItem = null;
                }
                finally
                {
                    _dragRectangle = Rectangle.Empty;
                }

            }
        }

        private void item_MouseDown(object sender, MouseEventArgs e)
        {
            // Remembers the pressed button; the rectangle is a system drag-size box centred on the
            // press point.
            _dragedMenuItem = sender as ToolStripButton;
            Size dragSize = SystemInformation.DragSize;
            _dragRectangle = new Rectangle(new Point(e.Location.X - (dragSize.Width / 2),
                e.Location.Y - (dragSize.Height / 2)), dragSize);
        }

        /// <summary>
        /// Lays the diagram out from End toward Start. Each branch joined to End's East anchor
        /// becomes a row that starts at End's right edge, on End's vertical centre line, pushed
        /// down by the rows already used. Start then goes one margin right of the furthest symbol,
        /// and the top panel grows to fit the lowest symbol.
        /// </summary>
        private void DoLayout()
        {
            _maxSymbolPosX = 0;
            _maxSymbolPosY = 0;

            Element flowEnd = _mainView.Content.FindChild("End");
            // Example: an End at y 40 with height 30 gives a row line of 55; with two branches and
            // no nested rows, they sit at 55 and 135.
            float criteriaY = flowEnd.Bounds.Y + (flowEnd.Height / 2);
            float criteriaX = flowEnd.Bounds.X + flowEnd.Width;
            int level = 0;

            List<Element> children = DesignHelper.GetConnectedElements(flowEnd, AnchorPosition.East).ToList();
            // With nothing joined to End there is nothing to place, and Start keeps its current
            // position.
            if (children.Count == 0) { return; }

            children.Sort(new ElementComparer());
            for (int ii = 0; ii < children.Count; ii++)
            {
                // level counts the extra rows opened by nested branches, so each later branch
                // starts below them; the depth given is the branch's 1-based index.
                RecursiveLayout(children[ii], criteriaX, criteriaY + ((level + ii) * _marginl_height), ii + 1, ref level);
            }

            Element flowStart = _mainView.Content.FindChild("Start");
            if (flowStart == null) { return; }
            // 90 is the fallback right edge when no symbol was placed.
            if (_maxSymbolPosX == 0) { _maxSymbolPosX = 90; }
            Diagram.Point2D startPoint = new Diagram.Point2D(_maxSymbolPosX + _margin_width, criteriaY - (flowStart.Bounds.Height / 2));
            flowStart.Move(startPoint);

            // Example: a lowest bottom of 200 gives a top panel of 240; any bottom under 120 keeps
            // the minimum of 160.
            splitContainer1.SplitterDistance = Math.Max((int)(_maxSymbolPosY) + 40, 160);
        }

        private IList<Element> SortElement(IList<Element> list)
        {
            // Narrowest first; RecursiveLayout keeps the first child in the current row and moves
            // the others to rows below.
            return list.OrderBy((Element x) => { return x.Width; }).ToList();
        }

        /// <summary>
        /// Places elt and the symbols after it eastward in one row, advancing x by the margin plus
        /// each symbol's width. When a symbol has several eastward children, all but the narrowest
        /// are laid out recursively in new rows below, and the narrowest continues this row.
        /// </summary>
        private void RecursiveLayout(Element elt, float criteriaX, float criteriaY, int depth, ref int level)
        {
            float y = criteriaY;
            float x = criteriaX;
            while (elt != null)
            {

                // A row opened for a fan of depth branches ends at the symbol whose West anchor
                // holds exactly depth links, where those branches rejoin. A row also ends at
                // Start, which DoLayout places itself.
                if (depth > 1 && DesignHelper.GetAnchor(elt, AnchorPosition.West).Links.Count == depth ||
                    DesignHelper.IsStartSymbol(elt))
                {
                    break;
                }

                x = x + _margin_width;
          
                y = y - (elt.Bounds.Height / 2);

                // Areas and stocks line up their canvas or shape with the row line, not their
                // whole bounds: the top goes the rest of the height plus half the canvas above
                // criteriaY. Example: height 100 with a canvas of 60 gives y = criteriaY - (30 +
                // 40) = criteriaY - 70.
                if (elt is MDArea || elt is MDStock)
                {
                    float visibleCanvasHeight = elt.Bounds.Height;
                    float canvasHeight = 0;
                    if (elt is MDArea)
                    {
                        visibleCanvasHeight -= (elt as MDArea).CanvasSize.Height;
                        canvasHeight = (elt as MDArea).CanvasSize.Height;
                    }
                    else
                    {
                        visibleCanvasHeight -= (elt as MDStock).ShapeSize.Height;
                        canvasHeight = (elt as MDStock).ShapeSize.Height;
                    }

                    y = criteriaY - ((canvasHeight / 2) + visibleCanvasHeight);
                }
                else
                {
                    // Other symbols are centred on the row line.
                    y = criteriaY - (elt.Bounds.Height / 2);
                }

                Diagram.Point2D pos = new Diagram.Point2D(x, y);
                elt.Move(pos);

                x = x + elt.Width;
                // The maxima span the whole pass, across every row and recursion.
                _maxSymbolPosX = Math.Max(x, _maxSymbolPosX);
                _maxSymbolPosY = Math.Max(elt.Bounds.Bottom, _maxSymbolPosY);

                IList<Element> children = DesignHelper.GetConnectedElements(elt, AnchorPosition.East);
                if (children.Count == 0)
                {
                    break;
                }

                children = SortElement(children);
                // Each extra child opens the next row down; level is raised first, so DoLayout's
                // later top-level rows move below these.
                for (int ii = 1; ii < children.Count; ii++)
                {
                    level++;
                    // children.Count is passed as depth, so that branch stops where all of these
                    // siblings rejoin.
                    RecursiveLayout(children[ii], x, criteriaY + (_marginl_height * ii), children.Count, ref level);
                }

                // The narrowest child, after sorting, continues this row.
                elt = children[0];
            }
        }

        /// <summary>
        /// Resets the area to its default size and widens it for the extra symbols. It then spaces
        /// the symbols evenly in reverse collection order, so the first element is rightmost. All
        /// spacing uses the first symbol's width.
        /// </summary>
        private void DoLayoutSubItem(MDArea area)
        {
            if (area.GraphicalElements.Count == 0) { return; }
            area.Size = area.DefaultSize;
            Element symbol = area.GraphicalElements[0];
            // Centres the first symbol vertically in the canvas; every symbol uses this y.
            int y = (int)((area.CanvasSize.Height / 2) - (symbol.Size.Height / 2));

            int left = 20;
            int symbolWidth = (int)symbol.Size.Width;
            int count = area.GraphicalElements.Count;

            Diagram.Collection<Element> newCollection = new Diagram.Collection<Element>();
            newCollection.Add(area);
            // The area grows by one slot per extra symbol: with three symbols of width 40, by (20
            // + 40) * 2 = 120.
            DesignerUtil.ResizeElements(newCollection, ((left + symbolWidth) * (count - 1)), 0);

            // Example with three symbols of width 40: x goes 20 + 60 * 2 = 140, then 80, and the
            // last lands at 20 through the count - 1 == 0 branch.
            foreach (Element subElt in area.GraphicalElements)
            {
                if (count - 1 == 0)
                {
                    subElt.Move(new Diagram.Point2D(left, y));
                    continue;
                }
                int x = left + ((symbolWidth + left) * (count - 1));
                subElt.Move(new Diagram.Point2D(x, y));
                count--;
            }

            // Middles are aligned to the first symbol, so symbols of other heights still share one
            // centre line.
            DesignerUtil.Align(area.GraphicalElements, symbol, DesignerUtil.Alignment.Middle);
        }

        /// <summary>
        /// Pending detail edits are taken first, then AcceptChanged writes the diagram into
        /// _peggerModel; only after that is the project entry rebuilt from the working areas.
        /// </summary>
        protected override bool SaveDocument()
        {
            if (_flowDetailView != null && _flowDetailView.IsDirty)
            {
                _flowDetailView.AcceptChanged();
            }

            AcceptChanged();

            var modelProjectItem = _modelProjectItem.Entry as FPeggerModel;
            // The entry's children are cleared and rebuilt from the Clone results of the sorted
            // working areas.
            modelProjectItem.Children.Clear();
            _peggerModel.SortChildren();

            // One cache dictionary serves every area's Clone call.
            Dictionary<FENode, FENode> cache = new Dictionary<FENode, FENode>();
            foreach (var area in _peggerModel.Areas)
            {
                modelProjectItem.AddArea(area.Clone(cache) as FPeggerArea);
            }

            // The deletions are now in the model, so the pending list is dropped. The view becomes
            // clean while the project item and the document are marked dirty.
            _removedElement.Clear();
            this.IsDirty = false;
            this.ProjectItem.SetDirty();
            this.Document.IsDirty = true;
            this.ProjectItem.RefreshNode();
            return true;
        }

        /// <summary>
        /// Writes the diagram back into _peggerModel. It first applies the deletions recorded since
        /// the last save, then walks from Start to recreate missing areas and nodes and to rebuild
        /// their order and next links.
        /// </summary>
        private void AcceptChanged()
        {
            Element elt = (_mainView.Content as Group).FindChild("Start");

            int order = 1;
            FPeggerArea prevArea = null;
            var pos = AnchorPosition.West;

            if(_removedElement.Count > 0) {
                foreach(var item in _removedElement) {
                    // Areas and stocks are removed by name. Any other recorded symbol is a flow:
                    // TryDeleteMethod runs for it, then its node is removed from its owner area.
                    if(item is MDArea || item is MDStock) {
                        var areaToDelete = _peggerModel.FindChildByName<FPeggerArea>(item.Name);
                        if(areaToDelete != null) {
                            _peggerModel.RemoveArea(areaToDelete);
                        }
                    } else {
                        TryDeleteMethod(item);
                        MDArea owner = (item as MDConnectableObject).Owner as MDArea;
                        var parrellParent = _peggerModel.FindChildByName<FPeggerArea>(owner.Name);
                        if(parrellParent != null) {
                            var node = parrellParent.FindChildByName<FPeggerNode>(item.Name);
                            if(node != null) {
                                parrellParent.RemoveChild(node);
                            }
                        }
                    }
                }
            }

            // One reset list is shared by the whole walk, including every recursive branch.
            var resetList = new List<string>();
            RecusiveLinkedInfo(resetList, elt, prevArea, pos, order, false);
        }

        /// <summary>
        /// Walks from elt toward End through West anchors, setting each area's Order and adding it
        /// as a next of the previous area. At a fork it walks each branch in a recursive call and
        /// resumes from the merge symbol the branches return. Inside a branch it returns at the
        /// first symbol with several East links, which is the merge.
        /// </summary>
        private Element RecusiveLinkedInfo(List<string> resetList, Element elt, FPeggerArea prevArea, AnchorPosition position, int order, bool isParrel)
        {
            FPeggerModel model = _peggerModel;
            while (elt != null)
            {
                if (elt is MDArea || elt is MDStock || DesignHelper.IsStartSymbol(elt))
                {
                    FPeggerArea area = model.FindChildByName<FPeggerArea>(elt.Name);
                    if (area == null)
                    {
                        area = new FPeggerArea(elt.Name);
                        // Area symbols become Normal areas; stocks and other symbols become Stock
                        // areas.
                        area.AreaType = (elt as MDArea) != null ? FPeggerAreaType.Normal : FPeggerAreaType.Stock;
                        model.AddArea(area);
                    }

                    // An area's next links are cleared only on its first visit in this save, so
                    // links added earlier along another branch survive later visits.
                    if (!resetList.Contains(area.Name))
                    {
                        area.ResetLink();
                        resetList.Add(area.Name);
                    }

                    area.Order = order++;

                    if (prevArea != null)
                    {
                        prevArea.AddNext(area);

                        // A branch stops at the merge after linking its last area to it; the
                        // caller continues from there.
                        if (isParrel && DesignHelper.HasManyLinksAtAnchor(elt, AnchorPosition.East))
                        {
                            return elt;
                        }
                    }

                    if (elt is MDArea)
                    {
                        int subOrder = 1;
                        Diagram.Collection<Element> subItems = (elt as MDArea).GraphicalElements;
                        // Nodes are numbered from the rightmost symbol leftward, matching the
                        // right-to-left direction of the flow.
                        subItems.Sort(new Comparison<Element>(delegate (Element x, Element y) 
                        {
                            return x.Bounds.X.CompareTo(y.Bounds.X) * -1;
                        }));
                        foreach (Element subElt in subItems)
                        {
                            FPeggerNode node = area.FindChildByName<FPeggerNode>(subElt.Name);
                            if (node == null)
                            {
                                node = new FPeggerNode(subElt.Name);
                                node.IsProcessFlow = subElt is MDProcessFlow;
                                area.AddNode(node);
                            }
                            node.Order = subOrder++;
                        }
                    }

                    prevArea = area;
                }

                // At a fork, each branch starts with the fork as prevArea and the same order.
                // Example: Start gets 1 and fork F gets 2; each branch begins at 3, and its merge
                // M gets 4. Once the loop resumes at M, it is renumbered 13 after order += 10.
                if (DesignHelper.HasManyLinksAtAnchor(elt, position))
                {
                    foreach (Element child in DesignHelper.GetConnectedElements(elt, position))
                    {
                        elt = RecusiveLinkedInfo(resetList, child, prevArea, position, order, true);
                    }
                    if (elt != null) { order += 10; }
                    // Clearing prevArea keeps the resumed merge from being linked again as a next
                    // of the fork.
                    prevArea = null;
                    continue;
                }

                // A plain chain simply steps to the single symbol on the West side.
                elt = DesignHelper.GetConnectedElement(elt, AnchorPosition.West);
            }

            return elt;
        }

        private void OnFlowSymbol_MouseDoubleClick(object sender, ElementMouseEventArgs e)
        {
            ShowDetailView(sender as MDConnectableObject);
        }

        /// <summary>
        /// Shows the flow behind a double-clicked symbol in the bottom panel. A stock shows its
        /// area's default stock flow, and a flow symbol shows the node of the same name in its
        /// owner area. Nothing changes when either lookup fails.
        /// </summary>
        private void ShowDetailView(MDConnectableObject selectedSymbol)
        {
            if (_flowDetailView == null)
            {
                _flowDetailView = new PeggerFlowEditView(this.ServiceProvider, _modelProjectItem, this.Pane);
                // Edits in the detail view mark this whole view dirty, so SaveDocument runs and
                // accepts them.
                _flowDetailView.DirtyHandler += new EventHandler(OnFlowEditView_DirtyHandler);
                _flowDetailView.Dock = DockStyle.Fill;

                this.panelBottom.Controls.Add(_flowDetailView);
            }

            FPeggerModel model = _peggerModel;
            FPeggerArea area = model.FindChildByName<FPeggerArea>(selectedSymbol is MDStock ?
                selectedSymbol.Name : selectedSymbol.Owner.Name);
            if (area == null)
            {
                return;
            }

            FPeggerNode flow = selectedSymbol is MDStock ? area.GetDefaultStockFlow() :
                area.FindChildByName<FPeggerNode>(selectedSymbol.Name);
            if (flow == null)
            {
                return;
            }

            this._mainView.Selection.ClearSelection();
            this._mainView.Selection.AddSelectedElement(selectedSymbol);

            _flowDetailView.SetFlowItem(flow);
        }

        private void OnFlowEditView_DirtyHandler(object sender, EventArgs e)
        {
            this.IsDirty = true;
        }

        /// <summary>
        /// Delete removes every selected symbol from the diagram and records it in _removedElement;
        /// the model changes only at the next save. With one selection the prompt names it. With
        /// none, no prompt appears and the loop does nothing, but the view still relays out and
        /// becomes dirty.
        /// </summary>
        private void OnView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyValue != (int)Keys.Delete)
            {
                return;
            }

            if (_peggerModel.Locked)
            {
                return;
            }

            DiagramView view = sender as DiagramView;
            var selectedElements = view.Selection.GetSelectedElements();
            if (selectedElements.Count() == 1)
            {
                if (MessageBox.Show(
                    string.Format("Are you sure to you want to delete to item '{0}'?", selectedElements.First().Name),
                    "Delete item!",
                    MessageBoxButtons.OKCancel) != DialogResult.OK)
                {
                    return;
                }
            }
            else if(selectedElements.Count() > 0) {
                if(MessageBox.Show(
                    $"Are you sure to you want to delete to selected items ?",
                    "Delete item!",
                    MessageBoxButtons.OKCancel) != DialogResult.OK) {
                    return;
                }
            }

            foreach (Element elt in view.Selection.GetSelectedElements())
            {
                DeleteSelectedElement(elt);
                // A detail view that shows a deleted flow is cleared.
                if (_flowDetailView != null && elt.Name == _flowDetailView.FlowName)
                {
                    _flowDetailView.Reset();
                }

                _removedElement.Add(elt);
            }

            view.Selection.ClearSelection();

            if (_dragTarget != null) { _dragTarget = null; }

            DoLayout();
            this.IsDirty = true;
        }

        /// <summary>
        /// Lets a model child with the same name that is an IFPeggerFuncHolder remove its method
        /// from the project; any other child is left as it is.
        /// </summary>
        private void TryDeleteMethod(Element item) {
            var feNode = _peggerModel.FindChildByName(item.Name);
            if(feNode != null) {
                if(feNode is IFPeggerFuncHolder) {
                    (feNode as IFPeggerFuncHolder).TryDeleteMethod(this.ProjectItem.Project);
                }
            }
        }

        /// <summary>
        /// A press that ends without a drag disarms the drag target here.
        /// </summary>
        private void OnView_MouseUp(object sender, MouseEventArgs e)
        {
            base.OnMouseUp(e);

            if(_dragTarget == null) { return; }
            _dragTarget = null;
        }

        /// <summary>
        /// The first move after a left press starts a Move drag carrying the pressed symbol, unless
        /// the model is locked. The target is cleared afterwards, so later moves do nothing.
        /// </summary>
        private void OnView_MouseMove(object sender, MouseEventArgs e)
        {
            if (_dragTarget == null)
            {
                return;
            }

            if (!_peggerModel.Locked)
            {
                this.DoDragDrop(_dragTarget, DragDropEffects.Move);
            }

            _dragTarget = null;
        }

        /// <summary>
        /// Every press ends a rename in progress and clears the selection. A right click on empty
        /// space relays out, and a right click on a symbol starts renaming it. A left click selects
        /// the symbol and arms it for dragging. Start and End connectors are ignored.
        /// </summary>
        private void OnView_MouseDown(object sender, MouseEventArgs e)
        {
            if (_mainView.Tool != null)
            {
                _tool.TextChanged -= OnElement_TextChanged;
                _mainView.Tool = null;
            }

            DiagramView view = sender as DiagramView;
            view.Selection.ClearSelection();
            // The hit test uses the current cursor position converted to view coordinates, not the
            // event location.
            Diagram.Point2D pt = (Diagram.Point2D)view.PointToClient(Control.MousePosition);
            Element elt = view.HitTest(new System.Drawing.Point((int)pt.X, (int)pt.Y));
            if (elt == null)
            {
                if(e.Button == MouseButtons.Right) {
                    DoLayout();
                }
                return;
            }

            elt = DesignHelper.GetTargetElement(elt, typeof(MDConnectableObject));
            if (elt == null || elt is MDConnector) { return; }

            if (e.Button == MouseButtons.Right)
            {
                (elt as MDConnectableObject).SetElementsVisibility(false);
                _mainView.Tool = _tool;
                if (!_peggerModel.Locked) { _tool.StartEditText(elt); };
                _tool.TextChanged += OnElement_TextChanged;
                return;
            }

            if (_selectedElement != null)
            {
                view.Selection.RemoveSelectedElement(_selectedElement);
            }

            this._dragTarget = elt;
            this._selectedElement = elt;
            view.Selection.AddSelectedElement(_dragTarget);
            
            Size dragSize = SystemInformation.DragSize;
            _dragRectangle = new Rectangle(new Point(e.Location.X - (dragSize.Width / 2),
                                               e.Location.Y - (dragSize.Height / 2)), dragSize);
                                               
            this._dragTarget = elt;
        }

        /// <summary>
        /// Renames the model object first, looking it up by the old name: the area for an area or
        /// stock, and otherwise the node inside the model area of the symbol's owner. The symbol's
        /// text is updated after that.
        /// </summary>
        private void OnElement_TextChanged(object sender, CustomToolTextChangedEventArgs e)
        {
            if (_peggerModel.Locked)
            {
                return;
            }

            var elt = e.TargetElement;
            if (elt is MDArea || elt is MDStock)
            {
                _peggerModel.FindChildByName(e.OldName).Name = e.NewName;
            }
            else
            {
                var parent = (elt as MDConnectableObject).Owner;
                _peggerModel.FindChildByName(parent.Name).FindChildByName(e.OldName).Name = e.NewName;
            }

            (elt as MDConnectableObject).SetTextName(e.NewName, "");
            this.IsDirty = true;
        }

        private void OnView_DragLeave(object sender, EventArgs e)
        {
            base.OnDragLeave(e);
        }

        /// <summary>
        /// Decides the drop effect and records the hover target that the drop will use. Highlights
        /// and targets from the previous call are cleared every time, so only the current target
        /// stays marked.
        /// </summary>
        private void OnView_DragOver(object sender, DragEventArgs e)
        {
            DiagramView view = sender as DiagramView;
            if (view == null) { return; }

            e.Effect = DragDropEffects.None;

            ResetDragObject();

            if (_peggerModel.Locked)
            {
                return;
            }

            Diagram.Point2D pt = (Diagram.Point2D)view.PointToClient(Control.MousePosition);
            Element elt = view.HitTest(new System.Drawing.Point((int)pt.X, (int)pt.Y));
            if (elt == null)
            {
                return;
            }

            // 이미 symbol이 추가되어있을때 symol을 Drag and Drop해서 새로운 위치로 옮김..
            if (_dragTarget != null)
            {
                // 주의 MDLinker는 MDConnectingObject로만 되어있지만  MDConnectableObject개체와 항상 짝을 이룬다.
                if (!(elt is MDConnectingObject))
                {
                    elt = DesignHelper.GetTargetElement(elt, typeof(MDConnectableObject));
                }

                // Dropping a symbol onto itself is refused.
                if (elt == null || elt == _dragTarget)
                {
                    e.Effect = DragDropEffects.None;
                    return;
                }

                // Source가 Area인 경우.
                if (_dragTarget is MDArea || _dragTarget is MDStock)
                {
                    if (elt is MDConnectingObject)
                    {
                        MDConnectingObject connectingSymbol = elt as MDConnectingObject;
                        foreach (Anchor anchor in _dragTarget.Anchors)
                        {
                            // A link that is the only link on one of the dragged symbol's anchors
                            // is the symbol's own connection, so dropping there is refused.
                            if (anchor.Links.Count == 1 && anchor.Links.Contains(connectingSymbol))
                            {
                                e.Effect = DragDropEffects.None;
                                return;
                            }
                        }

                        var target = elt as MDConnectingObject;
                        target.SetElementsVisibility(true);
                        _dragOveredLink = target;
                        e.Effect = DragDropEffects.Move;
                        return;
                    }

                    // An area under the cursor is highlighted as a canvas target; any other symbol
                    // is only recorded.
                    if (elt is MDArea)
                    {
                        _dragOveredCanvas = elt as MDConnectableObject;
                        _dragOveredCanvas.SetElementsVisibility(true);
                    }
                    else
                    {
                        _dragOveredObject = elt as MDConnectableObject;
                    }
                    e.Effect = DragDropEffects.Move;
                    return;
                }
                else
                {
                    // A flow may move only within its own area: the owner of the hovered symbol,
                    // or the hovered area itself, must match the dragged flow's owner.
                    Element owner = elt;
                    if (!(elt is MDArea)) { owner = (elt as MDConnectableObject).Owner; }
                    if ((_dragTarget as MDConnectableObject).Owner == owner)
                    {
                        e.Effect = DragDropEffects.Move;
                        return;
                    }

                    e.Effect = DragDropEffects.None;
                    return;
                }
            }

            // Designer에서 Symbol을 Drag and Drop해서 그리는 작업
            if(!VaildateDragItem(e)) { return; }
            var itemName = (e.Data.GetData(typeof(ToolStripButton)) as ToolStripButton).Text;
            // Flow tools are told apart from area and stock tools by button text ending in "Flow".
            bool isFlowSymbol = itemName.EndsWith("Flow");
            // Area and stock tools dropped on a link are inserted into it; flows cannot go on
            // links.
            if (elt is MDConnectingObject && !isFlowSymbol)
            {
                MDConnectingObject connectingSymbol = elt as MDConnectingObject;
                connectingSymbol.SetElementsVisibility(true);
                _dragOveredLink = connectingSymbol;
                e.Effect = DragDropEffects.Copy;
                return;
            }

            elt = DesignHelper.GetTargetElement(elt, typeof(MDConnectableObject));
            if (elt == null) { return; }

            // ParrelFlow가 End심볼 previewe연결 될 경우..
            if (elt is MDConnector || (elt is MDArea && (itemName.EndsWith("Area") || itemName.EndsWith("Stock"))))
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            // A flow tool is accepted only over an area's canvas.
            if (isFlowSymbol && elt is MDArea)
            {
                _dragOveredCanvas = elt as MDConnectableObject;
                _dragOveredCanvas.SetElementsVisibility(true);
                e.Effect = DragDropEffects.Copy;
                return;
            }

            // An area or stock tool over an existing area or stock is placed next to it.
            if (!isFlowSymbol && (elt is MDArea || elt is MDStock || elt is MDConnector))
            {
                _dragOveredObject = elt as MDConnectableObject;
                e.Effect = DragDropEffects.Copy;
                return;
            }
        }

        /// <summary>
        /// Accepts only toolbar drags whose template is an area, stock, process flow or normal flow
        /// symbol, and nothing while the model is locked.
        /// </summary>
        private bool VaildateDragItem(DragEventArgs e)
        {
            if (_peggerModel.Locked)
            {
                return false;
            }

            ToolStripButton btnItem = e.Data.GetData(typeof(ToolStripButton)) as ToolStripButton;
            if (btnItem == null)
            {
                e.Effect = DragDropEffects.None;
                return false;
            }

            var elt = btnItem.Tag as Element;
            // 최초 추가 가능항 아이템은 Area하고 FlowType하고만..
            if (!(elt is MDArea) && !(elt is MDStock) && !(elt is MDProcessFlow) && !(elt is MDNormalFlow))
            {
                e.Effect = DragDropEffects.None;
                return false;
            }

            return true;
        }

        private void OnView_DragEnter(object sender, DragEventArgs e)
        {
            if(!VaildateDragItem(e)) { return; }
            base.OnDragEnter(e);
        }

        /// <summary>
        /// Handles two kinds of drop. Data without a toolbar button is an existing symbol moved
        /// within the view, found by trying each symbol type in turn. A toolbar drop clones the
        /// button's template, asks for a name and inserts the clone.
        /// </summary>
        private void OnView_DragDrop(object sender, DragEventArgs e)
        {
            base.OnDragDrop(e);
            if (_peggerModel.Locked)
            {
                return;
            }

            var toolStripBtnItem = e.Data.GetData(typeof(ToolStripButton)) as ToolStripButton;
            if(toolStripBtnItem == null) {
                var element = e.Data.GetData(typeof(MDArea)) as Element;
                if(element == null) {
                    element = e.Data.GetData(typeof(MDStock)) as Element;
                }
                if (element == null)
                {
                    element = e.Data.GetData(typeof(MDProcessFlow)) as Element;
                }
                if (element == null)
                {
                    element = e.Data.GetData(typeof(MDNormalFlow)) as Element;
                }

                if (element != null)
                {
                    MoveElement(element, e);
                }
                return;
            }

            bool isFlowSymbol = toolStripBtnItem.Text.EndsWith("Flow");
            var elt = toolStripBtnItem.Tag as Element;
            if (elt == null) { return; }
            
            var symbol = elt.Clone() as MDConnectableObject;

            // The name is checked with CheckValidation; an empty result cancels the drop.
            string newName = Alrizo.Task.Execution.Design.Tools2.Prompt(this.ServiceProvider,
                "Create new ... ",
                "Enter the name",
                n => { return CheckValidation(n, isFlowSymbol); });

            if (string.IsNullOrEmpty(newName))
            {
                return;
            }

            symbol.SetTextName(newName, "");

            // A flow dropped on a canvas gets a model node in that area if it has none. The symbol
            // is then placed at the drop point, the canvas is sorted and laid out, and the whole
            // diagram is relaid.
            if (_dragOveredCanvas != null)
            {
                if (isFlowSymbol)
                {
                    MDArea area = _dragOveredCanvas as MDArea;
                    FPeggerArea parrellArea = _peggerModel.FindChildByName<FPeggerArea>(area.Name);
                    if (parrellArea == null)
                    {
                        return;
                    }

                    FPeggerNode parrellNode = parrellArea.FindChildByName<FPeggerNode>(symbol.Name);
                    if (parrellNode == null)
                    {
                        parrellNode = new FPeggerNode(symbol.Name);
                        parrellNode.IsProcessFlow = symbol is MDProcessFlow;
                        parrellArea.AddNode(parrellNode);
                    }

                    symbol.Owner = _dragOveredCanvas;
                    area.GraphicalElements.Add(symbol);
                    symbol.MouseDoubleClick += new EventHandler<ElementMouseEventArgs>(OnFlowSymbol_MouseDoubleClick);

                    System.Drawing.Point pt = _mainView.PointToClient(new System.Drawing.Point(e.X, e.Y));
                    // x is the drop point relative to the area's left edge, and y the canvas
                    // middle, before the canvas is sorted.
                    float x = pt.X - area.Bounds.X;
                    float y = area.CanvasSize.Height / 2;
                    symbol.Move(new Diagram.Point2D(x, y));
                    if (area.GraphicalElements.Count > 1)
                    {
                        area.SortChildElement(true);
                    }

                    DoLayoutSubItem(area);
                    DoLayout();
                    ResetDragObject();

                    this.IsDirty = true;
                    return;
                }
            }

            // 새로운 심벌을 그림.
            AddElement(symbol);
        }

        /// <summary>
        /// Returns an error message for a name that contains a space or that FindChild(name, true)
        /// already finds in the diagram content; null means the name is accepted.
        /// </summary>
        private string CheckValidation(string name, bool isFlow)
        {
            if (!string.IsNullOrEmpty(name) && name.Contains(' '))
            {
                return string.Format("'{0}' is invalid name, it contains white space", name);
            }

            if (_mainView.Content.FindChild(name, true) != null)
            {
                return string.Format("'{0}' already exists", name);
            }

            return null;
        }

        /// <summary>
        /// Turns off the highlights set by OnView_DragOver and forgets all three hover targets.
        /// </summary>
        private void ResetDragObject()
        {
            if (_dragOveredCanvas != null)
            {
                _dragOveredCanvas.SetElementsVisibility(false);
                _dragOveredCanvas = null;
            }

            if (_dragOveredLink != null)
            {
                _dragOveredLink.SetElementsVisibility(false);
                _dragOveredLink = null;
            }

            if (_dragOveredObject != null)
            {
                _dragOveredObject = null;
            }
        }

        /// <summary>
        /// Makes sure the model has an area with the symbol's name, then inserts the symbol where
        /// OnView_DragOver pointed: into the hovered link, beside the hovered area as a branch, or
        /// next to the hovered symbol. With no recorded target nothing is inserted, but the layout
        /// still runs and the view is marked dirty.
        /// </summary>
        private void AddElement(Element symbol)
        {
            DiagramView view = _mainView;
            try
            {
                FPeggerArea area = _peggerModel.FindChildByName<FPeggerArea>(symbol.Name);
                if (area == null)
                {
                    area = new FPeggerArea(symbol.Name);
                    area.AreaType = (symbol as MDArea) != null ?
                        FPeggerAreaType.Normal : FPeggerAreaType.Stock;
                    _peggerModel.AddArea(area);
                }

                if (symbol is MDStock)
                {
                    symbol.MouseDoubleClick += new EventHandler<ElementMouseEventArgs>(OnFlowSymbol_MouseDoubleClick);
                }

                // Added item is appened, or inserted between middle existing items.
                if (_dragOveredLink != null)
                {
                    AddItem(symbol, view, _dragOveredLink as MDLinker);
                }
                // Added item is parrel flow that have one more parallel flow.
                else if (_dragOveredCanvas != null)
                {
                    AddParrelItem(symbol, _dragOveredCanvas, view);
                }
                // appended or inserted normal item.
                else if (_dragOveredObject != null)
                {
                    System.Drawing.Point pt = _mainView.PointToClient(Control.MousePosition);
                    AnchorPosition position;
                    // The drop side follows the target's centre: a drop left of it inserts on the
                    // West side, otherwise East. Example: a target at x 100 with width 60 has its
                    // centre at 130, so a drop at x 120 goes West.
                    if (_dragOveredObject.X + (_dragOveredObject.Width / 2) > pt.X)
                    {
                        position = AnchorPosition.West;
                    }
                    else
                    {
                        position = AnchorPosition.East;
                    }

                    _addSingleItem(symbol, view, position);
                }

                DoLayout();
                this.IsDirty = true;
            }
            finally
            {
                // Hover targets are cleared even when insertion throws.
                ResetDragObject();
            }
        }

        /// <summary>
        /// Creates a branch beside parrelElement that shares its neighbours: one link from the
        /// element east of it to the new symbol, and one from the new symbol to the element west of
        /// it. Returns the second link, so further serial symbols are inserted after the new one.
        /// </summary>
        private MDLinker AddParrelItem(Element symbol, Element parrelElement, DiagramView view)
        {
            Element parrelSource = DesignHelper.GetConnectedElement(parrelElement, AnchorPosition.East);
            Element parrelTarget = DesignHelper.GetConnectedElement(parrelElement, AnchorPosition.West);

            MDLinker source = new MDLinker(LinkShapeType.OrthogonalCurved);
            MDLinker target = new MDLinker(LinkShapeType.OrthogonalCurved);
            MDShapeBoundsAnchor anchor1 = DesignHelper.GetAnchor(symbol, AnchorPosition.East);
            MDShapeBoundsAnchor anchor2 = DesignHelper.GetAnchor(symbol, AnchorPosition.West);
            source.StartAnchor = DesignHelper.GetAnchor(parrelSource, AnchorPosition.West);
            source.EndAnchor = anchor1;
            target.StartAnchor = anchor2;
            target.EndAnchor = DesignHelper.GetAnchor(parrelTarget, AnchorPosition.East);

            Group group = view.Content as Group;
            group.Elements.Add(source);
            group.Elements.Add(target);
            group.Elements.Add(symbol);
            return target;
        }

        /// <summary>
        /// Splits linker around symbol: the existing link now ends at the symbol's East anchor, and
        /// a new link runs from the symbol's West anchor to the link's former target. Example: P
        /// linked to Q becomes P to S plus S to Q, and the S-to-Q link is returned.
        /// </summary>
        private MDLinker AddItem(Element symbol, DiagramView view, MDLinker linker)
        {
            MDShapeBoundsAnchor sourceAnchor = DesignHelper.GetAnchor(symbol, AnchorPosition.East);
            MDShapeBoundsAnchor targetAnchor = DesignHelper.GetAnchor(symbol, AnchorPosition.West);
            Element target = linker.Target;
            // update anchor from linker of CLICKED symbol.
            linker.EndAnchor = sourceAnchor;

            // linker for newed symbol.
            MDLinker link = new MDLinker(LinkShapeType.OrthogonalCurved);
            link.StartAnchor = targetAnchor;
            link.EndAnchor = DesignHelper.GetAnchor(target, AnchorPosition.East);

            Group group = view.Content as Group;
            group.Elements.Add(symbol);
            group.Elements.Add(link);
            return link;
        }

        /// <summary>
        /// Places symbol right next to _dragOveredObject on the given side. Nothing is added West
        /// of End or East of Start, because those ends of the chain have no neighbours there.
        /// </summary>
        private void _addSingleItem(Element symbol, DiagramView view, AnchorPosition position)
        {
            if (DesignHelper.IsEndSymbol(_dragOveredObject) && position == AnchorPosition.West) { return; }
            if (DesignHelper.IsStartSymbol(_dragOveredObject) && position == AnchorPosition.East) { return; }

            Anchor dragedAnchor = DesignHelper.GetAnchor(_dragOveredObject, position);
            Anchor addedAnchor = DesignHelper.GetAnchor(symbol, position);

            // Links on that side of the target move to the same side of the new symbol, so the
            // symbol takes over the target's neighbours on that side.
            for (int ii = dragedAnchor.Links.Count - 1; ii >= 0; ii--)
            {
                ILink link = dragedAnchor.Links[ii];
                if (link != null)
                {
                    if (position == AnchorPosition.East)
                    {
                        link.EndAnchor = addedAnchor;
                    }
                    else
                    {
                        link.StartAnchor = addedAnchor;
                    }
                }
            }

            // Example for East: a link from P into T's East anchor now ends at S's East anchor,
            // and the new link runs from S's West anchor to T's East anchor.
            MDLinker newLinker = new MDLinker(LinkShapeType.OrthogonalCurved);
            if (position == AnchorPosition.East)
            {
                newLinker.StartAnchor = DesignHelper.GetAnchor(symbol, AnchorPosition.West);
                newLinker.EndAnchor = dragedAnchor;
            }
            else
            {
                newLinker.StartAnchor = dragedAnchor;
                newLinker.EndAnchor = DesignHelper.GetAnchor(symbol, AnchorPosition.East);
            }

            (view.Content as Group).Elements.Add(symbol);
            (view.Content as Group).Elements.Add(newLinker);
        }

        /// <summary>
        /// Moves an area or stock by deleting it from the diagram and reinserting it through
        /// AddElement at the hovered target; its model area keeps its name, so AddElement finds it
        /// again. A flow symbol is repositioned inside its owner area by the drop x.
        /// </summary>
        private void MoveElement(Element elt, DragEventArgs e)
        {
            System.Drawing.Point pt = _mainView.PointToClient(new System.Drawing.Point(e.X, e.Y));

            if (elt is MDArea || elt is MDStock)
            {
                if (_dragOveredObject != null)
                {
                    AnchorPosition position;
                    if (_dragOveredObject.X + (_dragOveredObject.Width / 2) > pt.X)
                    {
                        position = AnchorPosition.West;
                    }
                    else
                    {
                        position = AnchorPosition.East;
                    }

                    // 두번재 FlowExchange 삽입 되는것 방지.
                    MDShapeBoundsAnchor anchor = DesignHelper.GetAnchor(_dragOveredObject, position);
                    // When the chosen side of the hovered symbol has no links, the move is
                    // abandoned and the symbol stays where it is.
                    if (anchor == null || anchor.Links.Count == 0)
                    {
                        return;
                    }
                }

                DeleteSelectedElement(elt);

                // Replace
                AddElement(elt);
                DoLayout();
            }
            else
            {
                Element owner = (elt as MDConnectableObject).Owner;
                if (owner != null && owner is MDArea)
                {
                    MDArea area = owner as MDArea;
                    float x = pt.X - area.Bounds.X;
                    float y = area.CanvasSize.Height / 2;
                    elt.Move(new Diagram.Point2D(x, y));
                    area.SortChildElement(true);
                    DoLayoutSubItem(area);
                }
            }

            this.IsDirty = true;
        }

        /// <summary>
        /// Takes a symbol out of the diagram and joins its neighbours where it can. Flow symbols
        /// only leave their owner's canvas. Areas and stocks have their links redirected or
        /// removed, depending on whether they sit at a fork, at a merge or in a plain chain.
        /// </summary>
        private void DeleteSelectedElement(Element item)
        {
            DiagramView view = _mainView;

            // 'true' signifies that left and right elements will be directly reconnected or not.
            bool directConnected = false;
            if (item is MDArea || item is MDStock) // FlowArea 또는 Stock일 경우에는  Drop한 Parent에 영향이 가지 않음.
            {
                Element prevElement = DesignHelper.GetConnectedElement(item, AnchorPosition.East);
                if (prevElement != null)
                {
                    // directConnected ends up true only when the east neighbour forks and the west
                    // neighbour merges, so the symbol forms a branch by itself; then every link on
                    // it is removed and nothing is rejoined.
                    directConnected = DesignHelper.GetAnchor(prevElement, AnchorPosition.West).Links.Count > 1;
                }
                // 루프의 경우 directConnect false
                if (directConnected)
                {
                    directConnected = false;
                    prevElement = DesignHelper.GetConnectedElement(item, AnchorPosition.West);
                    if (prevElement != null)
                    {
                        directConnected = DesignHelper.GetAnchor(prevElement, AnchorPosition.East).Links.Count > 1;
                    }
                }
            }

            // Remove only Item if MDProcessFlow or MDNormalFlow
            // here simple symbols (MDProcessFlow) are removed because there is NO left and right linker in simple symbols.
            if (item.GetType().Name.EndsWith("Flow"))
            {
                // The flow leaves both the view content and its owner's canvas, and the canvas is
                // respaced.
                DesignerUtil.RemoveElement(view.Content, item);
                MDArea area = (item as MDConnectableObject).Owner as MDArea;
                area.GraphicalElements.Remove(item);
                DoLayoutSubItem(area);
                return;
            }

            // here complex symbols (MDArea) are removed, because there are left and right linkers.
            Element source = DesignHelper.GetConnectedElement(item, AnchorPosition.West);
            if (source == null) { return; }
            Anchor targetAnchor = DesignHelper.GetAnchor(source, AnchorPosition.East);

            // North means neither a fork nor a merge: the links on the East anchor are redirected
            // to the west neighbour.
            AnchorPosition targetPos = AnchorPosition.North; // need to connect direct connection.

            if (!directConnected)
            {
                // If the symbol itself forks on its West side, its West links are redirected to
                // start at the east neighbour's West anchor instead.
                if (DesignHelper.HasManyLinksAtAnchor(item, AnchorPosition.West))
                {
                    source = DesignHelper.GetConnectedElement(item, AnchorPosition.East);
                    if (source == null) { return; }
                    targetAnchor = DesignHelper.GetAnchor(source, AnchorPosition.West);
                    targetPos = AnchorPosition.West;
                }
                else if (DesignHelper.HasManyLinksAtAnchor(item, AnchorPosition.East))
                {
                    source = DesignHelper.GetConnectedElement(item, AnchorPosition.West);
                    if (source == null) { return; }
                    targetAnchor = DesignHelper.GetAnchor(source, AnchorPosition.East);
                    targetPos = AnchorPosition.East;
                }
            }

            List<ILink> temp = new List<ILink>();
            foreach (MDShapeBoundsAnchor anchor in item.Anchors)
            {
                if (!directConnected)
                {
                    // if removing target element's position is same as 'targetPos' or 'targetPos' is North and anchor.Position is East,
                    // just set direct link from 'source'
                    if ((anchor as BoundsAnchor).Position == targetPos ||
                        (targetPos == AnchorPosition.North && (anchor as BoundsAnchor).Position == AnchorPosition.East))
                    {
                        for (int ii = anchor.Links.Count - 1; ii >= 0; ii--)
                        {
                            ILink link = anchor.Links[ii];
                            if (link != null)
                            {
                                if ((anchor as BoundsAnchor).Position == AnchorPosition.East)
                                {
                                    link.EndAnchor = targetAnchor;
                                }
                                else
                                {
                                    link.StartAnchor = targetAnchor;
                                }
                            }
                        }

                        continue;
                    }
                }

                // Links on every other anchor are removed from the content and disconnected from
                // both the symbol and the neighbour on that side.
                List<ILink> resetWrap = new List<ILink>();
                foreach (ILink link in anchor.Links)
                {
                    DesignerUtil.RemoveElement(view.Content, link as MDLinker);
                    temp.Add(link);
                    resetWrap.Add(link);
                }

                // target
                Anchor targetAncho2 = DesignHelper.GetAnchor(DesignHelper.GetConnectedElement(item, (anchor as BoundsAnchor).Position),
                    (anchor as BoundsAnchor).Position == AnchorPosition.East ? AnchorPosition.West : AnchorPosition.East);

                foreach (ILink link in resetWrap)
                {
                    anchor.Disconnect(link);
                    targetAncho2.Disconnect(link);
                }
            }

            // The removed links are also disconnected from targetAnchor, so the kept neighbour
            // holds no reference to them.
            DesignerUtil.RemoveElement(view.Content, item);
            foreach (ILink link in temp)
            {
                targetAnchor.Disconnect(link);
            }
        }

        private System.ComponentModel.IContainer components = null;
        private SplitContainer splitContainer1;
        private ToolStrip toolStripTop;
        private Panel panelTop;
        private Panel panelBottom;

        /// <summary>
        /// Disposes the designer component container, if one exists, before the base control is
        /// disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a horizontal split whose fixed top panel holds the toolbar and the diagram panel,
        /// and whose bottom panel hosts the flow detail view.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.panelTop = new System.Windows.Forms.Panel();
            this.toolStripTop = new System.Windows.Forms.ToolStrip();
            this.panelBottom = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.panelTop);
            this.splitContainer1.Panel1.Controls.Add(this.toolStripTop);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.panelBottom);
            this.splitContainer1.Size = new System.Drawing.Size(1058, 543);
            this.splitContainer1.SplitterDistance = 158;
            this.splitContainer1.TabIndex = 0;
            // 
            // panelTop
            // 
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelTop.Location = new System.Drawing.Point(0, 25);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(1058, 133);
            this.panelTop.TabIndex = 1;
            // 
            // toolStripTop
            // 
            this.toolStripTop.Location = new System.Drawing.Point(0, 0);
            this.toolStripTop.Name = "toolStripTop";
            this.toolStripTop.Size = new System.Drawing.Size(1058, 25);
            this.toolStripTop.TabIndex = 0;
            this.toolStripTop.Text = "toolStrip1";
            // 
            // panelBottom
            // 
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBottom.Location = new System.Drawing.Point(0, 0);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(1058, 381);
            this.panelBottom.TabIndex = 1;
            // 
            // PeggerModelView2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "PeggerModelView2";
            this.Size = new System.Drawing.Size(1058, 543);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
