/*
 * Wraps an FENode from the task model as a project tree item, mirroring the node's children as
 * child items and passing state such as active, dirty, disabled, icons and edit capabilities
 * through to that node. An item is a root when its entry is an FActionMap, or when CheckActionMap
 * has replaced a single-category map with that category. CreateChildItems rebuilds the child list
 * and reuses earlier items that are keyed by their entry. Editing actions (binding, adding,
 * renaming, editing and deleting definitions) open dialogs from IFxEditorService, change code
 * through the IFExtensionHelper for RootEntry, then update the model and tree and call SetDirty,
 * which marks the whole root document dirty.
 */
using Alrizo.Task.Execution.Design.CodeEditing;
using Alrizo.Task.Execution.Design.Extension;
using Alrizo.Task.Execution.Design.ExplorerTree;
using Alrizo.Task.Model;
using Alrizo.Text;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Alrizo.Task.Execution.Design.Projects
{
	public class FExtProjectItem : VProjectItem
	{
		/// <summary>
		/// Set by CheckActionMap when the map's single category replaces the map as the entry; this
		/// makes IsRoot true for a non-map entry.
		/// </summary>
		private bool singleCategory = false;
		/// <summary>
		/// True when that single category has exactly one child; CreateChildItems then lists the
		/// grandchildren directly, so one tree level is skipped.
		/// </summary>
		private bool singleComponent = false;
		private FENode _entry;
		/// <summary>
		/// True for an FActionMap named "Pegging"; its "Pegger" category is left out of
		/// CreateChildItems and is reached through GetOldPegger instead.
		/// </summary>
		internal bool pegRoot;
		/// <summary>
		/// Cached result of GetOldPegger; once it is found, it is never looked up again.
		/// </summary>
		private FENode oldPegger;

		/// <summary>
		/// Null when the parent item is not an FExtProjectItem, so callers that walk upward stop
		/// there.
		/// </summary>
		public new FExtProjectItem Parent => base.Parent as FExtProjectItem;

		public override FENode Entry => _entry;
		public virtual bool IsRoot => _entry is FActionMap || singleCategory;
		internal bool IsSingleComponent => singleComponent;
		/// <summary>
		/// Stays null when Entry is null rather than throwing.
		/// </summary>
		public virtual FENode RootEntry => Entry == null ? Entry : Entry.Root;
		/// <summary>
		/// Walks up from this item to the first root ancestor; returns null when no ancestor is a
		/// root.
		/// </summary>
		public virtual FExtProjectItem RootItem
		{
			get
			{
				var item = this;
				while (item != null && !item.IsRoot) item = item.Parent;
				return item;
			}
		}
		public FActionMap MapEntry => RootEntry as FActionMap;
		public virtual bool HasChildEntry => Entry != null && Entry.HasChildren;
		public virtual bool IsActive
		{
			// Needs a non-null Entry; the value is read from and written to the model node, never
			// stored on the item.
			get => Entry.IsActive;
			set => Entry.IsActive = value;
		}

		public override bool InDirty
		{
			get => Entry.InDirty;
			set => Entry.InDirty = value;
		}

		public override string Description { get => _entry == null ? string.Empty : _entry.Description; }
		/// <summary>
		/// Only FActionComponent entries supply an object for the property editor; every other
		/// entry gives null.
		/// </summary>
		public override object PropertyObject => Entry is FActionComponent component ? component.Option : null;

		/// <summary>
		/// The item is expandable when the node has a children collection, even an empty one. A
		/// definition reference gets a back link in Tag so that UpdateReferenceNodes and
		/// UpdateActiveCondition can reach its tree item.
		/// </summary>
		public FExtProjectItem(FENode entry) : base(entry.Name, entry.Children != null)
		{
			this._entry = entry;
			if (entry is FDefinitionReference fdr) fdr.Tag = this;
			CheckOldPegger(entry);
		}

		/// <summary>
		/// Leaves the entry unset; a caller supplies it later through SetEntry.
		/// </summary>
		protected FExtProjectItem(string caption, bool isExpandable) : base(caption, isExpandable) { }

		/// <summary>
		/// Also renames the item and runs CheckActionMap, which reads the entry as an FActionMap
		/// and may swap it for the map's single category.
		/// </summary>
		internal virtual void SetEntry(FENode entry)
		{
			this._entry = entry;
			if (entry != null)
			{
				this.Name = entry.Name;
				CheckActionMap();
			}
		}

		/// <summary>
		/// Set on the target item when another item's DependentTo resolves to it.
		/// </summary>
		private bool dependentRef = false;
		/// <summary>
		/// dependentSet and dependentTo cache the DependentTo lookup until Refresh clears them.
		/// </summary>
		private bool dependentSet = false;
		private FExtProjectItem dependentTo;

		public override void Refresh(bool force = false)
		{
			// Clears the cached dependency so that DependentTo resolves again after the tree
			// changes.
			dependentSet = false;
			dependentTo = null;
			base.Refresh(force);
		}

		/// <summary>
		/// When no ICodeDomHelper service is registered, any non-empty name counts as valid.
		/// </summary>
		protected bool IsValidIdentifier(string name)
		{
			var sp = Project.GetService<ICodeDomHelper>();
			return sp != null ? sp.IsValidIdentifier(name) : !string.IsNullOrEmpty(name);
		}

		/// <summary>
		/// Returns an error message, or null when the name is usable. The match ignores case under
		/// the invariant culture and skips this item, so "Foo" fails against an existing "foo" but
		/// never against itself.
		/// </summary>
		protected string CheckDuplicated(string name, IEnumerable<VProjectItem> collection = null)
		{
			if (!IsValidIdentifier(name)) return $"'{name}' is invalid name";

			collection ??= this.ChildItems;

			foreach (var c in collection)
			{
				if (this != c && string.Equals(name, c.Name, StringComparison.InvariantCultureIgnoreCase))
					return $"'{name}' already exists";
			}
			return null;
		}

		/// <summary>
		/// Always adds a numeric suffix, even when the bare name is free; with "Item (1)" and "Item
		/// (2)" taken, the loop stops at 3 and returns "Item (3)".
		/// </summary>
		protected string GetNewName(string name, IEnumerable<VProjectItem> collection)
		{
			int number = 1;
			collection ??= this.ChildItems;
			HashSet<string> set = new();
			collection.ForEach(x => set.Add(x.Name));

			while (set.Contains($"{name} ({number})")) number++;
			return $"{name} ({number})";
		}

		/// <summary>
		/// Detaches the entry from its parent's node only; the tree item stays where it is. Needs a
		/// non-null Parent.
		/// </summary>
		internal void RemoveEntry()
		{
			FExtProjectItem p = this.Parent;
			if (p.Entry != null)
				p.Entry.RemoveChild(Entry);
		}

		internal void CheckActionMap()
		{
			var fm = Entry as FActionMap;
			// The caption is set from the map's resolved name before the entry may be replaced
			// below.
			this.Caption = fm.NameResolved;
			if (fm.IsSingleCategory)
			{
				this._entry = fm.SingleCategory;
				singleCategory = true;
				singleComponent = _entry.HasChildren && _entry.Children.Count == 1;
			}

			// Maps with custom entries build their child items right away instead of waiting for
			// expansion.
			if (fm.HasCustoms)
				this.CreateChildItems(null);
		}

		protected void BaseCreateChildItems() => base.CreateChildItems(null);

		public bool SolutionInUserCodeMode => this.Project != null && this.Project.Solution.UserCodeMode;

		/// <summary>
		/// Flags a peg root, and shows a category named "Pegger" as "Old Pegger" when it sits
		/// outside a peg root.
		/// </summary>
		private void CheckOldPegger(FENode entry)
		{
			pegRoot = entry is FActionMap { Name: "Pegging" };
			if (!pegRoot && entry is FActionCategory && entry.Name == "Pegger")
			{
				this.Name = "Old Pegger";
			}
		}

		/// <summary>
		/// Returns null for non-peg roots; otherwise it returns the first child category named
		/// "Pegger" and caches it.
		/// </summary>
		internal FENode GetOldPegger()
		{
			if (!pegRoot) return null;
			if (oldPegger != null) return oldPegger;

			foreach (var item in _entry.Children)
			{
				if (item is { } && item is FActionCategory { Name: "Pegger" })
				{
					oldPegger = item;
					break;
				}
			}
			return oldPegger;
		}

		/// <summary>
		/// An item named "Models" directly under a peg root takes the "Pegger" category as a child,
		/// which moves the category CreateChildItems skipped at the root.
		/// </summary>
		internal void RelocOldPegger(Dictionary<FENode, FExtProjectItem> dict, FENode entry)
		{
			if (this.Name == "Models" && this.Parent != null && this.Parent.pegRoot)
			{
				var df = Parent.GetOldPegger();
				if (df != null)
					AddOrUpdateItem(dict, df);
			}
		}

		public virtual IVProjectTreeNode CreateTreeNode()
		{
			return Project.GetService<IFxEditorService>().CreateTreeNode(this);
		}

		/// <summary>
		/// In the single-component case the one child stands in for the entry, so its children fill
		/// this level.
		/// </summary>
		protected override void CreateChildItems(List<VProjectItem> oldItems)
		{
			var entry = this.Entry;
			if (singleComponent) entry = entry.Children[0];

			// In user-code mode a root lists the map's definition groups instead of its model
			// children.
			if (this.SolutionInUserCodeMode && IsRoot)
			{
				var map = this.MapEntry;
				// Earlier items are indexed by entry so that nodes still present keep their item
				// and state; AddOrUpdateItem only refreshes them.
				var dict = oldItems.SafeToDictionary<FENode, FExtProjectItem>(f => f.Entry);
				foreach (var cat in map.Definitions)
					AddOrUpdateItem(dict, cat);
			}
			else if (entry.HasChildren)
			{
				var dict = oldItems.SafeToDictionary<FENode, FExtProjectItem>(f => f.Entry);

				// The private definitions are added first, so they come before the regular
				// children.
				if (this.IsRoot && this.MapEntry.HasPrivates)
				{
					var map = this.MapEntry;
					AddOrUpdateItem(dict, map.Privates);
				}

				foreach (var child in entry.Children)
				{
					// Null children are skipped, and so is the peg root's "Pegger" category, which
					// RelocOldPegger shows under "Models".
					if (child is null || (pegRoot && child is FActionCategory && child.Name == "Pegger"))
						continue;

					AddOrUpdateItem(dict, child);
				}
			}
			// The base call runs after the new child list has been built.
			base.CreateChildItems(oldItems);
		}

		/// <summary>
		/// Reuses and refreshes the old item for a known node; otherwise it creates an
		/// FCustomProjectItem for FCustomEntry nodes and a plain FExtProjectItem for any other
		/// node.
		/// </summary>
		private void AddOrUpdateItem(Dictionary<FENode, FExtProjectItem> dict, FENode child)
		{
			if (dict != null && dict.TryGetValue(child, out var oldItem))
				AddChildItem(oldItem).Refresh();
			else AddChildItem(
				child is FCustomEntry
					? new FCustomProjectItem(child)
					: new FExtProjectItem(child));
		}

		public override int GetIconIndex()
		{
			var s = this.Entry.GetIconPath();
			// -1 means no icon when the node has no icon path.
			return string.IsNullOrEmpty(s) ? -1 : IconConstants.GetIndex(s);
		}

		public virtual string GetSelectedIconPath()
		{
			return this.Entry.GetSelectedIconPath();
		}

		/// <summary>
		/// Dirty state belongs to the root document, so IsDirty and CommitChanges below act on the
		/// whole document that holds this node.
		/// </summary>
		public override void SetDirty()
		{
			if (this.Project != null)
			{
				this.Project.SetDocDirty(RootEntry);
			}
			base.SetDirty();
		}

		public override bool IsDirty => Project.IsDocDirty(RootEntry);
		public override void CommitChanges() => Project.SaveDoc(RootEntry);
		public bool IsDefinition => Entry is IFDefintionNode;
		public bool IsDefinitionReference => Entry is FDefinitionReference;
		public bool IsPrivateDefinition => IsDefinition && ((IFDefintionNode)Entry).IsReflected == true;
		public bool IsActionEntry => Entry is FActionEntry;

		/// <summary>
		/// Resolved once per Refresh: the dependency name is looked up among the siblings, and the
		/// item found is flagged through dependentRef.
		/// </summary>
		internal FExtProjectItem DependentTo
		{
			get
			{
				if (!dependentSet)
				{
					dependentSet = true;
					dependentTo = null;
					if (IsActionDependent)
					{
						var entry = this.Entry as FActionEntry;
						dependentTo = this.Parent.FindItem(entry.DependentTo) as FExtProjectItem;
						if (dependentTo != null) dependentTo.dependentRef = true;
					}
				}
				return dependentTo;
			}
		}

		internal bool IsDependentRef => this.dependentRef;

		public bool IsActionDependent
		{
			get
			{
				if (!IsActionEntry) return false;

				var entry = this.Entry as FActionEntry;
				if (entry.DependentType == FEDependencyType.Non || string.IsNullOrEmpty(entry.DependentTo))
					return false;
				return true;
			}
		}

		/// <summary>
		/// With no resolved dependency, the item is visible unless it is a private component. With
		/// a dependency of type Enable, it is visible only while the target has child entries; any
		/// other type inverts that test.
		/// </summary>
		internal bool IsActionDependentVisible
		{
			get
			{
				var fni = DependentTo;
				if (fni == null)
					return !this.IsComponentPrivate;

				var fae = this.Entry as FActionEntry;
				return fae.DependentType == FEDependencyType.Enable
					? fni.HasChildEntry : !fni.HasChildEntry;
			}
		}

		internal bool IsComponentPrivate => Entry is FActionComponent fac && fac.IsPrivate;
		internal bool IsComponentVisible => !(Entry is FActionComponent) || ((FActionComponent)Entry).IsVisible;

		/// <summary>
		/// An item shows in the tree when either its dependency rule or its component visibility
		/// allows it.
		/// </summary>
		internal bool IsTreeVisible => IsActionDependentVisible || IsComponentVisible;

		/// <summary>
		/// Flips Disabled, sets the node state to the new enabled flag and marks the document
		/// dirty; returns false for nodes that cannot be disabled.
		/// </summary>
		public virtual bool ToggleEnable()
		{
			var entry = Entry;
			if (entry is IFDisableNode)
			{
				var dn = (IFDisableNode)entry;
				dn.Disabled = !dn.Disabled;
				SetNodeState(!dn.Disabled);
				SetDirty();
				return true;
			}
			return false;
		}

		protected internal virtual void InitNodeState()
		{
			// Acts only on disabled items, which always passes false.
			if (IsDisabled) SetNodeState(!IsDisabled);
		}

		public override void EditProperties()
		{
			if (IsActionEntry)
				Bind(Entry as FActionEntry);
			else if (IsDefinition)
				EditDefinition(Entry as IFDefintionNode);
		}

		public override void Open()
		{
			if (IsDefinition) this.Navigate(Entry as IFDefintionNode);
		}


		/// <summary>
		/// A pending dummy node means the group's children were never loaded, so they are loaded;
		/// otherwise the loaded children are rebuilt.
		/// </summary>
		internal void RefreshPredefines()
		{
			var pdg = FindPredefines();
			if (pdg == null) return;

			if (!pdg.HasDummyNode)
				pdg.RefreshChildren();
			else pdg.EnsureChildren();
		}

		/// <summary>
		/// Starts at Parent, so an item with no parent returns null. It then climbs to the topmost
		/// item and looks for its "-Predefined-" node.
		/// </summary>
		internal IVProjectTreeNode FindPredefines()
		{
			FExtProjectItem item = this.Parent;
			while (item != null && item.Parent != null) item = item.Parent;
			if (item == null || item.ItemNode == null) return null;
			return item.ItemNode.FindNode("-Predefined-");
		}

		/// <summary>
		/// Selects the node with this entry's name under the predefined group, loading the group
		/// first; returns false when the group or node is missing.
		/// </summary>
		internal bool NavigatePrivate()
		{
			var pdg = FindPredefines();
			if (pdg == null) return false;

			var entry = this.Entry;
			pdg.EnsureChildren();
			var node = pdg.FindNode(entry.Name);

			if (node != null)
			{
				node.SelectNode();
				return true;
			}
			return false;
		}

		/// <summary>
		/// The dialog returns the new child list. Existing references are reused by definition. A
		/// newly chosen definition gets a fresh reference, and both are marked dirty. References
		/// left out are removed from their definitions and detached. ToDictionary throws if two
		/// references share a definition.
		/// </summary>
		private void Bind(FActionEntry aEntry)
		{
			var svc = Project.GetService<IFxEditorService>();
			var helper = Project.GetHelper(RootEntry);
			// The reflected bindings are counted before the edit so that the predefined group is
			// refreshed only when that count changes.
			var count = aEntry.Bindings.Count(f => f.IsReflected);
			var list = svc?.ShowActionBindDialog(helper, aEntry);
			if (list == null) return;

			var dict = aEntry.Children.OfType<FDefinitionReference>().ToDictionary(x => x.Definition);
			// The children are rebuilt in the dialog's order, so they are cleared first.
			aEntry.Children.Clear();

			foreach (var item in list)
			{
				if (item is FDefinitionEntry)
				{
					var fd = item as FDefinitionEntry;
					if (dict.TryGetValue(fd, out var fdr))
					{
						aEntry.AddChild(fdr, true);
						dict.Remove(fd);
					}
					else
					{
						fdr = new FDefinitionReference(fd)
						{
							InDirty = true
						};
						fd.InDirty = true;
						aEntry.AddChild(fdr, true);
					}
				}
				else
				{
					aEntry.AddChild(item, true);
					if (item is FDefinitionReference fdr)
						dict.Remove(fdr.Definition);
				}
			}

			foreach (var item in dict.Values)
			{
				item.Definition.InDirty = true;
				item.Definition.RemoveReference(item);
				item.Parent = null;
			}

			// Example: 2 reflected bindings before the edit and 3 after leads to a refresh of the
			// predefined group.
			if (count != aEntry.Bindings.Count(f => f.IsReflected))
				RefreshPredefines();

			this.RaiseChanged(VProjectItemChangeAction.CollectionRefresh, null);
			this.RefreshNode();
			SetDirty();
		}

		/// <summary>
		/// Only definitions that are not reflected can be renamed inline.
		/// </summary>
		public override bool Rename(string newText)
		{
			return IsDefinition && ((IFDefintionNode)this.Entry).IsReflected != true &&
				RenameDefinition(newText);
		}

		public override bool Rename() => false;

		/// <summary>
		/// Delete and Unbind share DeleteCore and differ only in which capability gates them.
		/// </summary>
		public override bool Delete() => !CanDelete ? false : DeleteCore();

		public override bool Unbind() => !CanUnbind ? false : DeleteCore();

		/// <summary>
		/// A reference is first removed from its definition, and the predefined group is refreshed
		/// if that definition is reflected. Then the node leaves the model, the item leaves its
		/// parent, listeners are told, and this item's errors are cleared. Returns true.
		/// </summary>
		protected virtual bool DeleteCore()
		{
			var entry = this.Entry;
			var par = entry.Parent;

			if (entry is FDefinitionReference fdr)
			{
				var fdt = fdr.Definition;
				fdt.RemoveReference(fdr);
				if (fdt.IsReflected)
					RefreshPredefines();
			}

			var par_item = this.Parent as FExtProjectItem;
			entry.Remove();
			par_item.RemoveChildItem(this);
			par_item.RaiseChanged(VProjectItemChangeAction.CollectionRemove, this);

			var prj = par_item.Project;
			prj?.GetService<IVErrorList>().Remove(this, true);
			return true;
		}

		public virtual bool CallOpenAfterAddItem() => true;
		/// <summary>
		/// Only action entries accept new items; they get a new definition through AddDefinition.
		/// </summary>
		public override VProjectItem AddItem()
		{
			var entry = this.Entry;
			if (entry == null) return null;

			return entry is FActionEntry ? AddDefinition(entry as FActionEntry) : null;
		}

		/// <summary>
		/// The code is refactored while the model still holds the old name, because the method info
		/// is built from fd.Name. Returns false when there is no extension method or helper. Domain
		/// projects add the feature-attach attribute built from the action's category, component
		/// and name.
		/// </summary>
		internal bool RenameDefinition(string newText)
		{
			var fd = (IFDefintionNode)this.Entry;
			var method = fd.ExtensionMethod;
			if (method == null) return false;

			var helper = this.Project.GetHelper(RootEntry);
			if (helper == null) return false;

			var old = Name;
			var fa = fd.Parent as FActionEntry;
			var attrs = Project.IsDomainProject ? helper.GetFeatureAttachToAttribute(
				fa.Category, fa.Component, fa.Name) : null;

			var mi = helper.CreateMethodInfo(method, fd.ClassName, fd.Name, attrs);
			helper.RefactorMethod(mi, fd.Code, newText);

			fd.Code.MethodName = newText;
			fd.Name = newText;
			Name = newText;
			RaisedChanged("Name", old);
			SetDirty();
			return true;
		}

		/// <summary>
		/// A reflected definition is shown in the predefined group and returns null. Otherwise the
		/// compiled method info is preferred and ExtensionMethod is the fallback.
		/// </summary>
		internal object Locate()
		{
			if (!this.IsDefinition) return null;
			var fd = this.Entry as IFDefintionNode;
			var util = Project.GetHelper(RootEntry);
			if (fd.IsReflected)
			{
				NavigatePrivate();
				return null;
			}

			var mi = fd.GetMethodInfo();
			if (mi != null) return util.CodeService.Locate(fd.Code.Path, fd.Code.ToMethodInfo(mi), false);
			var method = fd.ExtensionMethod;
			if (method == null) return null;
			return util.CodeService.Locate(fd.Code.Path, fd.Code.ToMethodInfo(method), false);
		}

		/// <summary>
		/// For reflected definitions the fallbacks run in order: view the source, select the
		/// predefined node, then open the properties dialog.
		/// </summary>
		public virtual void Navigate(IFDefintionNode fd)
		{
			var helper = Project.GetHelper(RootEntry);
			if (fd.IsReflected)
			{
				if (!helper.ViewSource(fd))
					if (!NavigatePrivate())
						EditProperties();
				return;
			}

			if (fd.Code == null) return;

			var mi = fd.GetMethodInfo();
			if (mi != null)
				helper.NavigateMethod(this, fd.Code.Path, fd.Code.ToMethodInfo(mi));
			else
			{
				var method = fd.ExtensionMethod;
				if (method == null) return;
				helper.NavigateMethod(this, fd.Code.Path, fd.Code.ToMethodInfo(method));
			}
		}

		/// <summary>
		/// Category of the first non-reflected definition child, offered to the dialog so that new
		/// definitions share it.
		/// </summary>
		private string GetUsedCategory()
		{
			if (!this.HasChildEntry) return null;
			var fpi = this.ChildItems.OfType<FExtProjectItem>().Where(f =>
				   f.Entry is IFDefintionNode && !((IFDefintionNode)f.Entry).IsReflected).FirstOrDefault();

			if (fpi == null) return null;
			return ((IFDefintionNode)fpi.Entry).Category;
		}

		private VProjectItem AddDefinition(FActionEntry fa)
		{
			var svc = Project.GetService<IFxEditorService>();
			var helper = Project.GetHelper(RootEntry);
			// The dialog returns a new reference, or null when cancelled; generated code is then
			// attached to it.
			var reference = svc.ShowDefinitionDialog(helper, fa, this.HasChildEntry ? GetUsedCategory() : null);
			if (reference == null) return null;

			var attrs = Project.IsDomainProject ? helper.GetFeatureAttachToAttribute(fa.Category, fa.Component, fa.Name) : null;

			var mi = helper.CreateMethodInfo(
				fa.ExtensionMethod, reference.Category, reference.Name, attrs);
			reference.Code = helper.AddMethod(mi, reference.Description);

			EnsureChildren(true);
			fa.AddChild(reference, true);

			helper.AddDefinition(reference.Definition);
			var item = new FExtProjectItem(reference);
			AddChildItem(item);
			RaiseChanged(VProjectItemChangeAction.CollectionAdd, item);
			return item;
		}

		/// <summary>
		/// The Disabled value is recorded before the dialog so that EndEdit updates the node state
		/// only when it changed; for non-reference nodes it is never updated.
		/// </summary>
		private void EditDefinition(IFDefintionNode node)
		{
			var svc = Project.GetService<IFxEditorService>();
			var helper = Project.GetHelper(RootEntry);
			var ftr = node as FDefinitionReference;
			var status = ftr?.Disabled;
			if (svc.ShowDefinitionDialog(helper, node) == null) return;

			bool changeStatus = ftr != null && status != ftr.Disabled;
			EndEdit(helper, node, changeStatus);
		}

		internal IMethodInfo GetMethodInfo(IFDefintionNode node, IFExtensionHelper helper = null, MethodInfo methodInfo = null)
		{
			helper ??= Project.GetHelper(RootEntry);
			return FExtUtil.GetMethodInfo(node, helper, methodInfo);
		}

		/// <summary>
		/// Without code, only state and dirty flags are updated. When the code's method name no
		/// longer matches the node name, the method is refactored; for a definition (not a
		/// reference) the tree item is renamed too.
		/// </summary>
		public void EndEdit(IFExtensionHelper helper, IFDefintionNode node, bool chkState = true)
		{
			var ftr = node as FDefinitionReference;
			var fdt = ftr != null ? ftr.Definition : node as FDefinitionEntry;

			if (node.Code == null)
			{
				if (chkState)
					SetNodeState(ftr.Disabled);
				SetDirty();
				return;
			}
			var renamed = false;
			if (node.Code.MethodName != node.Name)
			{
				var mi = GetMethodInfo(node, helper);
				helper.RefactorMethod(mi, node.Code, node.Name, node.Description);
				if (ftr == null) // update tree
				{
					var old = Name;
					this.SetName(node.Name, false);
					this.RaisedRenamed(old);
				}
				renamed = true;
			}
			helper.ModifyCode(node, node.Name);
			// Tree updates are batched, and the finally block always ends the batch, even when a
			// step throws.
			this.BeginUpateTreeView();
			try
			{
				// A definition whose category changed leaves its parent and is announced under the
				// matching sibling category of the grandparent.
				if (ftr == null && this.Parent.Name != node.Category) // update category
				{
					this.Parent.RemoveChildItem(this);
					this.Parent.RaiseChanged(VProjectItemChangeAction.CollectionRemove, this);

					var par = this.Parent.Parent.FindItem(node.Category);
					if (par != null)
					{
						par.RefreshNode();
						par.RaiseChanged(VProjectItemChangeAction.CollectionAdd, this);
					}
					this.Parent.RefreshNode();
					this.Parent.SetDirty();
				}

				if (renamed)
				{
					UpdateReferenceNodes(fdt);
				}
			}
			finally
			{
				if (chkState)
					SetNodeState(ftr.Disabled);
				this.SetDirty();
				this.EndUpdateTreeView();
			}
		}

		/// <summary>
		/// Only references that already have a tree item (Tag set) are renamed.
		/// </summary>
		private void UpdateReferenceNodes(FDefinitionEntry fd)
		{
			foreach (var item in fd.References)
			{
				if (item.Tag != null)
					(item.Tag as FExtProjectItem).SetName(fd.Name);
			}
		}

		/// <summary>
		/// The dict keys are old condition names. A match is replaced by the argument's name when
		/// it is Boolean and cleared otherwise, and the item that shows it is marked dirty.
		/// </summary>
		internal void UpdateActiveCondition(Dictionary<string, ArgumentInfo> dict)
		{
			foreach (var f in (RootEntry as FActionMap).Definitions)
			{
				foreach (var fd in f.Definitions)
				{
					foreach (var r in fd.References)
					{
						if (!string.IsNullOrEmpty(r.ActivateCondition) && dict.ContainsKey(r.ActivateCondition))
						{
							var prop = dict[r.ActivateCondition];
							r.ActivateCondition = prop.TypeEnum == ArgumentType.Boolean ? prop.Name : null;
							if (r.Tag == null && r.Parent != null)
							{
								var a1 = r.Parent as FActionEntry;
								VProjectItem c1 = null;
								// The lookup path drops the levels this root collapses: action and
								// reference for single-component roots, plus the component for
								// single-category roots, plus the category otherwise.
								if (this.singleComponent)
									c1 = this.FindItemTree(a1.Name, r.Name);
								else if (this.singleCategory)
									c1 = this.FindItemTree(a1.Component, a1.Name, r.Name);
								else c1 = this.FindItemTree(a1.Category, a1.Component, a1.Name, r.Name);

								if (c1 != null) c1.SetDirty();
							}
							if (r.Tag != null)
								(r.Tag as FExtProjectItem).SetDirty();
						}
					}
				}
			}
		}

		public override IEnumerable<VProjectItem> Search(string searchTerm)
		{
			// The predefined group is left out of searches.
			if (this.Entry is FActionCategory && this.Entry.Name == "-Predefined-") return Array.Empty<VProjectItem>();
			return base.Search(searchTerm);
		}

		public override bool IsExpandable => Entry.Children != null;
		public virtual bool IsDisabled => this.Entry.IsDisabled;
		public virtual bool CanAddFolder => false;
		public virtual bool CanAddItem => this.Entry.CanAddItem;

		public virtual bool CanUnbind => this.Entry.CanUnbind;
		public virtual bool CanDelete => this.Entry.CanDelete;
		public virtual bool CanOpen => this.Entry.CanOpen;
		public virtual bool CanEditProperties => this.Entry.CanEditProperties;
		public virtual bool CanRename => this.Entry.CanRename;
		public virtual bool CanActivate => this.Entry.CanActivate;
		public virtual bool ShowAllways => this.Entry.ShowAllways;

		internal virtual string GetToolTipText()
		{
			var e = this.Entry;
			if (e != null && !string.IsNullOrEmpty(e.Description)) return e.Description;
			return null;
		}

		/// <summary>
		/// When no method info is passed, it is built from the entry as a definition.
		/// </summary>
		public bool TryDeleteMethod(FENode entry, IMethodInfo methodInfo = null)
		{
			return FExtUtil.TryDeleteMethod(this.Project, this.Entry, entry, methodInfo ??= GetMethodInfo(entry as IFDefintionNode));
		}

		public void DeleteMethod(FENode entry, IMethodInfo methodInfo = null)
		{
			FExtUtil.DeleteMethod(this.Project, this.Entry, entry, methodInfo ??= GetMethodInfo(entry as IFDefintionNode));
		}

		/// <summary>
		/// Asks for confirmation. A root goes through DeleteModule and returns true even when that
		/// fails. Other items close their view, delete the definition's method, and then either
		/// stay shown and only mark the document dirty when ShowAllways is set, or leave the tree
		/// and update the parent's dependents.
		/// </summary>
		internal bool TryDelete()
		{
			if (!CanDelete) return false;

			var r = Project.GetService<IFxEditorService>().ShowMessageDialog(
				string.Format(Resources.STR_CONFIRM_DELETE_ITEM, Caption),
				Resources.STR_CONFIRM_DELETE);
			if (r != true) return false;

			if (this.IsRoot)
			{
				if (Project.DeleteModule(this))
				{
					if (ItemNode != null) ItemNode.RemoveNode();
				}
				return true;
			}

			Project.CloseView(this, true);

			if (IsDefinition)
				TryDeleteMethod(this.Entry);

			var par = this.Parent;
			if (this.Delete())
			{
				if (this.ShowAllways)
					SetDirty();
				else
				{
					if (par != null) par.SetDirty();
					if (ItemNode != null)
					{
						ItemNode.RemoveNode();
					}
					par.ItemNode.UpdateDependent(false);
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Mirrors TryDelete for unbinding, but returns true once confirmed, and updates dependents
		/// only when the item had a tree node.
		/// </summary>
		public bool TryUnbind()
		{
			if (!CanUnbind) return false;

			var r = Project.GetService<IFxEditorService>().ShowMessageDialog(
				string.Format(Resources.STR_CONFIRM_UNBIND_METHOD, Caption),
				Resources.STR_CONFIRM_UNBIND);
			if (r != true) return false;

			Project.CloseView(this, true);

			if (IsDefinition)
				TryDeleteMethod(this.Entry);

			var par = this.Parent;
			if (this.Unbind())
			{
				if (this.ShowAllways)
					SetDirty();
				else
				{
					if (par != null) par.SetDirty();
					if (ItemNode != null)
					{
						ItemNode.RemoveNode();
						par.ItemNode.UpdateDependent(false);
					}
				}
			}
			return true;
		}

		internal virtual void DragOver(IVProjectTreeNode node, VDragEventArgs e) { }

		internal virtual void DragDrop(IVProjectTreeNode node, VDragEventArgs e) { }

		internal virtual bool Paste(IList<IVProjectTreeNode> copies, bool cut) { return false; }

		/// <summary>
		/// Depth-first search for a component item by exact name; the first "-Predefined-" child is
		/// not searched.
		/// </summary>
		internal virtual FExtProjectItem FindClz(string name)
		{
			FExtProjectItem predefined = null;
			foreach (FExtProjectItem item in this.ChildItems.OfType<FExtProjectItem>())
			{
				if (predefined == null && item.Name == "-Predefined-") predefined = item;
				else if (item.Entry is FActionComponent)
				{
					if (item.Name == name) return item;
				}
				else
				{
					var p = item.FindClz(name);
					if (p != null) return p;
				}
			}
			return null;
		}

		internal virtual FExtProjectItem FindFunc(string name)
		{
			foreach (var child in this.ChildItems.OfType<FExtProjectItem>())
			{
				// The search stops with null at the first child that is not an action entry.
				if (!child.IsActionEntry) return null;
				var item = child.FindItem<FExtProjectItem>(name);
				if (item != null) return item;
			}
			return null;
		}

		/// <summary>
		/// A component maps to its own name, and a category to its name only under an FMainMap; any
		/// deeper item asks its parent. For example, an action under component "Orders" maps to
		/// "Orders".
		/// </summary>
		public override string GetMappedCodeFileName()
		{
			if (this.Entry is FActionCategory)
				return this.RootEntry is FMainMap ? this.Name : null;
			if (this.Entry is FActionComponent)
				return this.Name;
			return this.Parent?.GetMappedCodeFileName();
		}

		/// <summary>
		/// Definitions under action entries are keyed by head plus "/" plus name. For a map "Sales"
		/// that is not an FMainMap, component "Orders" and definition "Check", the key is "Sales",
		/// then the directory separator, then "Orders/Check".
		/// </summary>
		public override void BuildCodeMap(Dictionary<object, object> map)
		{
			if (!this.HasChildItems) return;
			foreach (var item in ChildItems.OfType<FExtProjectItem>())
			{
				if (item.IsActionEntry)
				{
					var f = this.RootEntry;
					var dirSep = System.IO.Path.DirectorySeparatorChar;
					var head = $"{(f is FMainMap ? "" : f.Name + dirSep)}{GetMappedCodeFileName()}";
					foreach (FExtProjectItem cat in item.ChildItems.OfType<FExtProjectItem>())
						map[head + "/" + cat.Name] = cat;
					continue;
				}
				item.BuildCodeMap(map);
			}
		}

		public override void ValidateItem()
		{
			// A mandatory entry that is not implemented warns only while the parent is visible and
			// this item has no child entries.
			if (this.Entry != null && this.Entry.IsMandatory && !this.Entry.IsImplemented
				&& this.Parent.IsTreeVisible && !HasChildEntry)
				this.Project.GetService<IVErrorList>().Write(this, VErrorCategory.Warning,
					$"The '{this.Path}' is Mandatory. You must implement this node.");

			// An action entry with no ExtensionPoint is reported as an error.
			if (this.Entry != null && this.Entry is FActionEntry
				&& ((FActionEntry)this.Entry).ExtensionPoint == null)
				this.Project.GetService<IVErrorList>().Write(this, VErrorCategory.Error,
					$"The real method information of '{this.Path}' not exists.");

			if (this is FCustomProjectItem && ((FCustomProjectItem)this).IsCustomRoot)
			{
				((FCustomProjectItem)this).ValidateItem();
				return;
			}

			// Children are validated recursively, each with the same rules.
			if (this.HasChildItems)
				foreach (var item in this.ChildItems)
					item.ValidateItem();
		}
	}
}
