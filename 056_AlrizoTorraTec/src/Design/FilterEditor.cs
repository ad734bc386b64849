/*
 * Manages a tree of filter nodes in a design project, where folders group FilterInstance leaves
 * under an FCustomEntry root and each leaf is bound to a code method shaped like
 * FilterMethod.Invoke. Adding or editing a leaf goes through a dialog, and then the project's code
 * helper adds or updates the method, adding a group attribute when the leaf sits in a folder. At
 * generation time, if a predefines service is present, the filter names and descriptions are
 * handed to it and no code is produced. Otherwise a nested FiltersImpl class is emitted whose
 * Configure method registers every filter method with the service locator.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.CodeDom;
using System.Reflection;
using System.Runtime.Serialization;

using Alrizo.Simulation.Engine;
using Alrizo.Task.Execution.Design;
using Alrizo.Task.Execution.Design.Extension;
using Alrizo.Task.Execution.Design.CodeEditing;
using Alrizo.Task.Execution.Design.Projects;

using Alrizo.TorraTec.Simulation;
using Alrizo.CodeDom;
using Alrizo.Task.Execution;

namespace Alrizo.TorraTec.Design
{
    /// <summary>
    /// Filter을 관리하고 Code에서 이를 등록할 수 있도록 Code 부분을 생성해 주는 역할을 수행한다.
    /// </summary>
    [FECustomNode(IconPath = "filter_main.png")]
    [FEComponent("Filters",Root="Simulation")]
    public class FilterEditor : CustomEditorBase
    {
        internal static MethodInfo InvokeMethod;
        internal static CMethodInfo CodeMethod;
        /// <summary>
        /// Builds the method template once from FilterMethod.Invoke; GetMethodInfo starts every
        /// filter's method description from CodeMethod.
        /// </summary>
        static FilterEditor()
        {
            InvokeMethod = typeof(FilterMethod).GetMethod("Invoke");
            CodeMethod = new CMethodInfo(InvokeMethod);
            // The namespace is cleared on the shared template, so method descriptions made from it
            // carry no namespace.
            CodeMethod.NamespaceName = null;
        }


        public override Type NodeType => typeof(FilterInstance);
        public override bool CanAddItem => true;
        public override bool SyncBetweenModule => true;
        public override bool IsFolderable => true;

        /// <summary>
        /// The root entry gets the main icon, and reflected filters get the private-item icon; any
        /// other node type gets null.
        /// </summary>
        public override string GetIconPath(FENode node)
        {
            if (node is FCustomEntry)
            {
                return "filter_main.png";
            }
            else if (node is FilterInstance)
            {
                if ((node as FilterInstance).IsReflected)
                    return "category-item-private.png";
                else
                    return "category-item.png";
            }
            return null;
        }

        public override Alrizo.Task.Execution.Design.Extension.IFDefintionNode GetDefinition(FENode node)
        {
            if (node is FilterInstance)
                return node as Alrizo.Task.Execution.Design.Extension.IFDefintionNode;
            return null;
        }

        /// <summary>
        /// The helper belongs to the parent item's entry; the dialog edits the existing definition,
        /// and a cancelled dialog returns before EndEdit, so nothing is committed.
        /// </summary>
        public override void EditProperties(IServiceProvider serviceProvider, FCustomProjectItem vitem)
        {
            var root = vitem.Parent;
            var service = serviceProvider.GetService<IVDialogService>();
            var helper = (serviceProvider as VProject).GetHelper(root.Entry);
            var dialog = (IFilterFactorDialog)service.CreateDialog("Alrizo.TorraTec.Design.Filter.FilterFactorDialog, Alrizo.TorraTec.Design, Version=2021.1.1, Culture=neutral, PublicKeyToken=null", helper);
            var entry = (vitem.Entry as FilterInstance);
            dialog.Entry = entry.Definition;
            if (!service.ShowDialog(dialog)) return;
            vitem.EndEdit(helper, entry, true);
        }

        public override void Open(IServiceProvider serviceProvider, FCustomProjectItem vitem)
        {
            // 아무 것도 안함
        }

        public override bool Rename(IServiceProvider serviceProvider, FCustomProjectItem vitem, string newText)
        {
            // A name used anywhere under the root blocks the rename, as in CheckDup, because
            // filters map to methods on one class; the item keeps its old name.
            var found = vitem.CustomRootItem.FindItemRecur(newText, true);
            if (vitem.ContainsSiblingItem(newText) || (found != null && found != vitem))
            {
                vitem.ReportItemDuplicated(newText, null);
                return false;
            }
            var node = vitem.Entry as FilterInstance;
            var helper = (serviceProvider as VProject).GetHelper(vitem.Parent.Entry);
            // Without a helper the rename fails before the name is assigned, so the node keeps its
            // old name.
            if (helper == null) return false;
            node.Name = newText;
            vitem.EndEdit(helper, node, true);
            return true;
        }

        /// <summary>
        /// Returns null when the dialog is cancelled; otherwise it returns a new filter whose
        /// method has already been added to the code.
        /// </summary>
        public override FENode AddItem(IServiceProvider serviceProvider, FCustomProjectItem vparent)
        {
            var vroot = vparent.CustomRootItem;
            var service = serviceProvider.GetService<IVDialogService>();
            var helper = (serviceProvider as VProject).GetHelper(vroot.Entry);
            var dialog = (IFilterFactorDialog)service.CreateDialog("Alrizo.TorraTec.Design.Filter.FilterFactorDialog, Alrizo.TorraTec.Design, Version=2021.1.1, Culture=neutral, PublicKeyToken=null", helper);
            var root = vroot.Entry;
            dialog.Entry = null;
            // The suggested name is the root name plus the current filter count, e.g. root "Main"
            // holding three filters gives "Main_3"; CheckDup still rejects it if that name is
            // taken.
            dialog.FactorName = root.Name + "_" + AllChildren(root).Count().ToString();
            dialog.OnValidate = (IFilterFactorDialog d) => CheckDup(d, vroot);
            if (!service.ShowDialog(dialog)) return null;
            var node = new FilterInstance(dialog.Entry);
            var mi = node.GetMethodInfo() as CMethodInfo;
            // Only filters placed inside a folder get a group attribute; items added directly
            // under the root get none.
            if (vparent != null && !(vparent.Entry is FCustomEntry))
                mi.Attributes = helper.GetGroupAttribute(vparent.Entry.GetPath(2));
            // The returned code reference is kept on the node, because UpdateMethod later locates
            // the method through node.Code.Path.
            node.Code = helper.AddMethod(mi);
            return node;
        }

        public override void UpdateMethod(IServiceProvider serviceProvider, FCustomProjectItem vitem)
        {
            if (!(vitem.Entry is FilterInstance))
                return;
            var node = vitem.Entry as FilterInstance;
            var helper = (serviceProvider as VProject).GetHelper(node);
            // Filters that never received code are skipped, so there is nothing to update for
            // them.
            if (node.Code != null)
            {
                var mi = node.GetMethodInfo() as CMethodInfo;
                if (node.Parent != null && !(node.Parent is FCustomEntry))
                    mi.Attributes = helper.GetGroupAttribute(node.Parent.GetPath(2));
                helper.UpdateMethod(node.Code.Path, mi);
            }
        }
        /// <summary>
        /// Returns null to accept the dialog's name, or a duplicate message to reject it.
        /// </summary>
        private string CheckDup(IFilterFactorDialog dialog, FCustomProjectItem vparent)
        {
            var vroot = vparent.CustomRootItem;
            // Duplicates are searched recursively over the whole root, so a name used in any
            // folder is rejected.
            if (vroot.FindItemRecur(dialog.FactorName, true) != null)
            {
                return  vroot.ItemDuplicatedMessage(dialog.FactorName);
            }
            return null;
        }
        //-------------------------------------------------------------
        // Extraction & Merge
        public override bool CallOpenAfterAddItem() => true;
        /// <summary>
        /// Only the root item whose name equals the key matches; folders and filters never do.
        /// </summary>
        public override FCustomProjectItem MatchCodeClass(FCustomProjectItem vitem, string key)
        {
            if (vitem.Entry is FCustomEntry && vitem.Name == key)
                return vitem;
            return null;
        }
        public override string GetMappedCodeFileName(FCustomProjectItem vitem)
        {
            if (vitem.Entry is FCustomEntry)
                return vitem.Name;
            return null;
        }
        /// <summary>
        /// Only a root item with children adds entries, one per leaf, keyed by root entry name,
        /// separator, item name and leaf name, e.g. "Proj" + separator + "Filters/F1".
        /// </summary>
        public override void BuildCodeMap(FCustomProjectItem vitem, Dictionary<object, object> map)
        {
            if (!(vitem.Entry is FCustomEntry))
                return;
            if (!vitem.HasChildItems)
                return;
            var dirsep = Path.DirectorySeparatorChar;
            string path = vitem.RootEntry.Name + dirsep;

            var tag = GetMappedCodeFileName(vitem);
            foreach (var child in vitem.AllLeafItems())
            {
                map[path + tag + "/" + child.Name] = child;
            }
        }
        //-------------------------------------------------------------
        private void AddPredefines(IServiceProvider serviceProvider, FCustomEntry entry)
        {
            // Group is filled with the node's path only for nodes that live in a folder; nodes
            // directly under the entry get null.
            var lst = new List<NameDescription>();
            foreach (var node in entry.AllChildren())
            {
                lst.Add(new NameDescription()
                {
                    Name = node.Name,
                    Description = node.Description,
                    Group = node.Parent is FCustomFolder ? node.GetPath(1) : null
                });
            }
            serviceProvider.GetService<ICustomPredefines>().AddPredefines("Filters", lst);
        }
        public override IEnumerable<CodeTypeDeclaration> Generate(IServiceProvider serviceProvider, FCustomEntry entry, string ns)
        {
            // When a predefines service is present, only the name list is published, and the
            // iterator ends without yielding any type.
            if (serviceProvider.GetService<ICustomPredefines>() != null)
            {
                AddPredefines(serviceProvider, entry);
                yield break;
            }
            CodeTypeDeclaration sub = new CodeTypeDeclaration();
            sub.Name = "FiltersImpl";
            sub.IsClass = true;
            // NestedAssembly makes FiltersImpl an internal nested type of the generated container
            // class.
            sub.TypeAttributes = TypeAttributes.NestedAssembly;

            var met = new CodeMemberMethod()
            {
                Name = "Configure",
                Attributes = MemberAttributes.Public
            };

            sub.Implements(nameof(IModelConfigurable));
            sub.AddMethod(met);
            // One set is shared by every AddCodeField call, so each call sees the field names
            // already taken by earlier filters.
            HashSet<string> names = new HashSet<string>();
            var thisRef = new CodeThisReferenceExpression();
            // Register is closed over FilterMethod, so each method reference below is passed as a
            // FilterMethod delegate.
            CodeMethodReferenceExpression registerRef = Define.StaticInvoke(ServiceLocator .GetRegisterInstanceMethod().MakeGenericMethod( typeof(FilterMethod)));
            // The cast holds because AllChildren yields only FilterInstance nodes.
            foreach (FilterInstance node in AllChildren(entry))
            {
                var fieldName = node.AddCodeField(sub, names);
                // Refers to the method named after the filter on the field just added, and this
                // method reference is the argument to register.
                var methodRef = new CodeMethodReferenceExpression(new CodeFieldReferenceExpression(thisRef, fieldName), node.Name);
                met.Statements.Invoke(registerRef, methodRef);
            }
            yield return sub;
        }
        /// <summary>
        /// Depth-first walk in Children order: filters are yielded, folders are descended into, and
        /// any other child is skipped.
        /// </summary>
        private IEnumerable<FENode> AllChildren(FENode node)
        {
            foreach (var child in node.Children)
            {
                if (child is FilterInstance)
                    yield return child;
                else if (child is FCustomFolder)
                {
                    foreach (var c in this.AllChildren(child))
                        yield return c;
                }
            }
        }
    }
    //-------------------------------------------------------------
    [Serializable]
    [DataContract]
    public class FilterInstance : FDefinitionReference
    {
        //===Constructor
        public FilterInstance(FDefinitionEntry definition) : base(definition)
        { }
        private FilterInstance() { }
        //===Properties
        public FCustomEntry Entry
        {
            get
            {
                // Climbs parents to the nearest FCustomEntry; the result is null when there is
                // none above.
                var p = Parent;
                while (p != null && !(p is FCustomEntry)) p = p.Parent;
                return p as FCustomEntry;
            }
        }
        /// <summary>
        /// Reflected filters cannot be deleted from the tree.
        /// </summary>
        public override bool CanDelete { get { return !IsReflected; } }
        public override bool CanUnbind { get { return false; } }
        public override bool CanOpen { get { return true; } }
        public override bool CanEditProperties { get { return true; } }
        public override Type GetDesignerViewType()
        {
            // The designer view comes from the owning root's editor type.
            return GetDesignerViewType(Entry.EditorType);
        }
        //===Methods
        public override IMethodInfo GetMethodInfo()
        {
            // The class name comes from the node's Category and the method name from its Name;
            // AddItem and UpdateMethod then set Attributes on the result.
            var ret = FilterEditor.CodeMethod.Clone();
            ret.ClassName = Category;
            ret.Name = Name;
            return ret;
        }
    }
}
