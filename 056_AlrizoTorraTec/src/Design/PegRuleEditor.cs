/*
 * Provides the designer behaviour for the pegging "Rules" tree node, and turns the rules under it
 * into generated configuration code. PegRuleEditor handles the tree operations: icons, adding
 * rules through a dialog, renaming, editing properties, building children and mapping items to
 * code file keys. Predefined rules come from the module library's IRule types. Each is merged into
 * the tree as a PredefinedPegRule, and the entries it owns are moved in from the map's private
 * area. Generate either reports the user rules as named predefines, or emits a RulesImpl class
 * whose Configure method registers each rule's method. PegRuleInstance and PegRuleReference are
 * the tree nodes that carry each rule's definition.
 */
using Alrizo.CodeDom;
using Alrizo.Extensions;
using Alrizo.TorraTec.Pegging.Rule;
using Alrizo.Task.Execution;
using Alrizo.Task.Execution.Design;
using Alrizo.Task.Execution.Design.CodeEditing;
using Alrizo.Task.Execution.Design.ExplorerTree;
using Alrizo.Task.Execution.Design.Extension;
using Alrizo.Task.Execution.Design.Projects;
using System;
using System.Collections.Generic;
using System.Diagnostics.Metrics;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Web;
using DefaultValueAttribute = System.ComponentModel.DefaultValueAttribute;
using DesignerSerializationVisibility = System.ComponentModel.DesignerSerializationVisibility;
using DFontStyle = System.Drawing.FontStyle;
using ELanguage = Alrizo.Task.Execution.NameDescription;
using SerializableAttribute = System.SerializableAttribute;
using Alrizo.RuleFlow;
using Alrizo.TorraTec.Design.Pegging;

namespace Alrizo.TorraTec.Design
{
    using CodeDom = System.CodeDom;
    [FEComponent("Rules", Root = "Pegging")]
    [FECustomNode(IconPath = "pegging_rules.png")]
    public class PegRuleEditor : CustomEditorBase
    {
        public static readonly string Category_Rules = "Rules";

        public override Type NodeType
        {
            get { return typeof(PegRuleInstance); }
        }

        public override bool CanAddItem
        {
            get { return true; }
        }

        public override bool SyncBetweenModule
        {
            get { return true; }
        }

        public override bool IsFolderable
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Picks an icon by node type. Root entries get the rules icon. Locked instances and
        /// predefined rules share the private-method icon, and unlocked instances get the public
        /// one. Any other node gets null.
        /// </summary>
        public override string GetIconPath(FENode node)
        {
            if (node is FCustomEntry)
            {
                return "pegging_rules.png";
            }
            if (node is PegRuleInstance)
            {
                if ((node as PegRuleInstance).Locked == false)
                {
                    return "vsobject_method.png";
                }
                else
                {
                    return "vsobject_method_private.png";
                }
            }
            if (node is PredefinedPegRule)
            {
                return "vsobject_method_private.png";
            }
            return null;
        }

        /// <summary>
        /// Locks only the PegRuleInstance nodes directly under the root, not those inside folders.
        /// Locked rules show the private icon and can't be deleted.
        /// </summary>
        public override void InitPackage(FCustomEntry rootEntry)
        {
            foreach (var node in rootEntry.Children.OfType<PegRuleInstance>())
            {
                node.Locked = true;
            }
        }

        public override IFDefintionNode GetDefinition(FENode node)
        {
            if (node is PegRuleInstance)
            {
                return (PegRuleInstance)node;
            }
            return null;
        }
        /// <summary>
        /// Opens the rule dialog on the item's existing definition. A cancelled dialog returns
        /// before EndEdit, so nothing is committed.
        /// </summary>
        public override void EditProperties(IServiceProvider serviceProvider, FCustomProjectItem vitem)
        {
            var parent = vitem.Parent;
            IVDialogService service = serviceProvider.GetService<IVDialogService>();
            var helper = (serviceProvider as VProject).GetHelper(parent.Entry);
            IPeggingRuleDialog dialog = (IPeggingRuleDialog)service.CreateDialog(
                   "Alrizo.TorraTec.Design.Pegging.PeggingRuleDialog, Alrizo.TorraTec.Design, Version=2021.1.1, Culture=neutral, PublicKeyToken=null",
                   helper, parent as FCustomProjectItem);
            var node = vitem.Entry as PegRuleInstance;
            dialog.Entry = node.Definition;
            if (!service.ShowDialog(dialog)) return;
            vitem.EndEdit(helper, node, true);
        }

        public override void Open(IServiceProvider serviceProvider, FCustomProjectItem vitem)
        {
        }

        /// <summary>
        /// The sibling name check runs first, so a duplicate name is reported and leaves the
        /// instance untouched. A missing helper also returns false before Name is assigned.
        /// </summary>
        public override bool Rename(IServiceProvider serviceProvider, FCustomProjectItem vitem, string newText)
        {
            if (vitem.ContainsSiblingItem(newText))
            {
                vitem.ReportItemDuplicated(newText, null);
                return false;
            }
            var instance = (PegRuleInstance)vitem.Entry;
            var helper = (serviceProvider as VProject).GetHelper(vitem.Parent.Entry);
            if (helper == null) return false;
            instance.Name = newText;
            vitem.EndEdit(helper, instance, true);
            return true;
        }
        #region Item handling
        /// <summary>
        /// Creates a rule through the dialog, then adds a generated method for it to the code. The
        /// default name is the root name plus the current child count: a root "Rules" with 3
        /// children proposes "Rules_3". OnValidate rejects names already used anywhere under the
        /// root.
        /// </summary>
        public override FENode AddItem(IServiceProvider serviceProvider, FCustomProjectItem vparent)
        {
            var vroot = vparent.CustomRootItem;
            IVDialogService service = serviceProvider.GetService<IVDialogService>();
            var helper = (serviceProvider as VProject).GetHelper(vroot.Entry);
            IPeggingRuleDialog dialog = (IPeggingRuleDialog)service.CreateDialog(
                   "Alrizo.TorraTec.Design.Pegging.PeggingRuleDialog, Alrizo.TorraTec.Design, Version=2021.1.1, Culture=neutral, PublicKeyToken=null",
                   helper, vparent);
            var entry = vroot.Entry;
            // A null Entry puts the dialog into create mode. After OK, dialog.Entry holds the new
            // definition used below.
            dialog.Entry = null;
            dialog.RuleName = entry.Name + "_" + entry.Children.Count;
            dialog.OnValidate = (d) => { return CheckDup(d, vroot); };

            if (!service.ShowDialog(dialog)) return null;

            var instance = new PegRuleInstance(dialog.Entry);
            var methodInfo = (CMethodInfo)instance.GetMethodInfo();

            // Code is stored on the instance; UpdateMethod later relies on its Path and skips
            // instances whose Code is null.
            instance.Code = helper.AddMethod(methodInfo);
            helper.AddCode(vroot, instance);


            return instance;
        }

        /// <summary>
        /// Returns null when the name is free and an error message otherwise. The search is
        /// recursive, so a name used inside any folder also counts as a duplicate.
        /// </summary>
        private string CheckDup(IPeggingRuleDialog dialog, FCustomProjectItem vroot)
        {
            var dupItem = vroot.FindItemRecur(dialog.RuleName);
            if (dupItem != null)
            {
                return vroot.ItemDuplicatedMessage(dialog.RuleName);
            }
            return null;
        }

        public override bool CallOpenAfterAddItem()
        {
            return true;
        }

        public override void UpdateMethod(IServiceProvider serviceProvider, FCustomProjectItem vitem)
        {
            if (!(vitem.Entry is PegRuleInstance)) return;
            var instance = (PegRuleInstance)vitem.Entry;
            var helper = (serviceProvider as VProject).GetHelper(instance);
            if (instance.Code != null)
            {
                helper.UpdateMethod(instance.Code.Path, instance.GetMethodInfo());
            }
        }

        /// <summary>
        /// Adds a PredefinedPegRule for each library rule whose name isn't already used by a rule
        /// or predefined node anywhere under the root. The dictionary relies on those names being
        /// unique, since ToDictionary throws on a repeated key.
        /// </summary>
        private void CreatePredefines(IServiceProvider serviceProvider, FCustomProjectItem vparent, List<VProjectItem> oldItems)
        {
            var predefinedRules = GetPredefinedRules(serviceProvider).ToArray();
            if (predefinedRules.Length == 0)
            {
                return;
            }

            var root = vparent.CustomRootItem.Entry;
            var items = AllChildren(root, true).ToDictionary(f => f.Name);

            foreach (FPredefinedNode rule in predefinedRules)
            {
                if (!items.ContainsKey(rule.Name))
                {
                    var node = new PredefinedPegRule(rule.Name) { Description = rule.Name };
                    root.AddChild(node);
                }
            }
            // Sorting after the additions keeps newly added predefined rules grouped ahead of the
            // user rules.
            root.SortChildren(CompareChild);

        }

        /// <summary>
        /// Predefined rules sort first, then ordinal-free string comparison by name. For x
        /// predefined and y not, false.CompareTo(true) gives -1, so x comes first.
        /// </summary>
        private int CompareChild(FENode x, FENode y)
        {
            if (x == y) return 0;

            var result = (y is PredefinedPegRule).CompareTo(x is PredefinedPegRule);
            if (result == 0)
            {
                result = x.Name.CompareTo(y.Name);
            }
            return result;
        }

        /// <summary>
        /// Moves the children of the same-named node under MapEntry.Privates onto this predefined
        /// rule, replacing whatever it had. The source list is cleared, so a later call finds no
        /// children and returns early, keeping the moved entries.
        /// </summary>
        private void CreatePredefinePrivates(IServiceProvider serviceProvider, FCustomProjectItem vparent, List<VProjectItem> oldItems)
        {
            var miscNode = vparent.CustomRootItem.MapEntry.Privates.FindChildByName(vparent.Name);
            if (miscNode == null || !miscNode.HasChildren) return;

            var parent = vparent.Entry;
            foreach (var child in parent.Children.ToList())
            {
                parent.RemoveChild(child);
            }
            var children = miscNode.Children.ToArray();
            miscNode.Children.Clear();

            foreach (var child in children)
            {
                parent.AddChild(child);
            }
        }

        /// <summary>
        /// Action entries and predefined rules keep their children in insertion order; all other
        /// items are sorted.
        /// </summary>
        public override bool IsSortChildren(FCustomProjectItem vitem)
        {
            if (vitem.Entry is FActionEntry) return false;
            if (vitem.Entry is PredefinedPegRule) return false;
            return true;
        }



        /// <summary>
        /// The root entry gets its predefined rules merged in, and each predefined rule gets its
        /// private entries. Other entries build no children here.
        /// </summary>
        public override void CreateChildren(IServiceProvider serviceProvider, FCustomProjectItem vitem, List<VProjectItem> oldItems)
        {
            var entry = vitem.Entry;

            if (entry is FCustomEntry)
            {
                CreatePredefines(serviceProvider, vitem, oldItems);
            }

            if (entry is PredefinedPegRule)
            {
                CreatePredefinePrivates(serviceProvider, vitem, oldItems);
            }
        }

        public override bool HasChildEntry(FCustomProjectItem vitem)
        {
            var entry = vitem.Entry;
            if (entry is ICustomEntryProvider)
            {
                return true;
            }
            if (entry is PredefinedPegRule)
            {
                return true;
            }
            return false;
        }



        /// <summary>
        /// Only a root entry resolves code classes: it matches itself by name or else searches its
        /// descendants recursively.
        /// </summary>
        public override FCustomProjectItem MatchCodeClass(FCustomProjectItem vitem, string key)
        {
            if (vitem.Entry is FCustomEntry)
            {
                if (vitem.Name == key) return vitem;
                return vitem.FindItemRecur(key) as FCustomProjectItem;
            }
            return null;
        }

        public override string GetMappedCodeFileName(FCustomProjectItem vitem)
        {
            if (vitem.Entry is FCustomEntry) return vitem.Name;
            if (vitem.Entry is PegRuleReference) return vitem.Name;
            if (vitem.Entry is PredefinedPegRule)
            {
                return vitem.Name;
            }

            return null;
        }

        /// <summary>
        /// Maps each leaf rule item to a key made of root entry name, path separator, mapped file
        /// name, "/" and item name. For example, root "R", entry "Rules" and item "A" give
        /// "R\Rules/A" on Windows. Predefined rules add no key of their own; those with children
        /// delegate to the base mapping.
        /// </summary>
        public override void BuildCodeMap(FCustomProjectItem vitem, Dictionary<object, object> map)
        {
            if (!(vitem.Entry is FCustomEntry)) return;
            if (!vitem.HasChildItems) return;
            var pathChar = System.IO.Path.DirectorySeparatorChar;
            var root = vitem.RootEntry.Name + pathChar;
            var key = GetMappedCodeFileName(vitem);
            var allItems = vitem.AllLeafItems();
            foreach (FCustomProjectItem item in allItems)
            {
                if (item.Entry is PredefinedPegRule)
                {
                    if (item.HasChildItems)
                    {
                        item.BaseBuildCodeMap(map);
                    }
                    continue;
                }
                var codeKey = root + key + "/" + item.Name;
                map[codeKey] = item;
            }
        }

        /// <summary>
        /// Only refuses the drop when the item under the pointer is not a drag source; otherwise
        /// the effect set by the caller is left as is.
        /// </summary>
        public override void DragOver(IVProjectTreeNode node, IVProjectTreeNode pointingNode, VDragEventArgs e)
        {
            if (!pointingNode.ProjectItem.IsDragSource)
            {
                e.Effect = VDragDropEffects.None;
            }
        }
        #endregion
        #region Code for custom action

        public static IList<FENode> GetPredefinedRules(IServiceProvider serviceProvider)
        {
            return GetPredefinedRules((serviceProvider as VProject).Library);
        }

        /// <summary>
        /// Returns an empty list when no library is available. Otherwise it builds one
        /// FPredefinedNode per supported IRule type information, using its name and description.
        /// </summary>
        internal static IList<FENode> GetPredefinedRules(IModuleLibrary library)
        {
            var rules = new List<FENode>();
            if (library != null)
            {
                var tds = library.SupportedTypeInformations(typeof(IRule));
                foreach (var pair in tds)
                {
                    var node = new FPredefinedNode(pair.Name) { Description = pair.Description };
                    rules.Add(node);
                }
            }
            return rules;
        }

        /// <summary>
        /// Static field initializers run in textual order, so InvokeMethod is set before CodeMethod
        /// is built from it. The static constructor runs after both.
        /// </summary>
        internal static MethodInfo InvokeMethod = typeof(PeggingRuleActionMethod).GetMethod("Invoke");

        internal static CMethodInfo CodeMethod = new CMethodInfo(InvokeMethod);

        static PegRuleEditor()
        {
            CodeMethod.NamespaceName = null;
            // Every rule method generated from this template starts with a body that returns its
            // pegPart argument unchanged.
            CodeMethod.DefaultMethodBody = new string[] { "return pegPart;" };
        }

        /// <summary>
        /// Publishes every non-predefined node under the entry as a "PegRules" predefine. Nodes
        /// inside a folder carry their path at level 1 as Group; top-level ones have no group.
        /// </summary>
        private void AddPredefines(IServiceProvider serviceProvider, FCustomEntry entry)
        {
            var predefines = serviceProvider.GetService<ICustomPredefines>();
            var rules = new List<NameDescription>();
            foreach (var node in entry.AllChildren())
            {
                if (node is PredefinedPegRule) continue;
                rules.Add(new NameDescription
                {
                    Name = node.Name,
                    Description = node.Description,
                    Group = node.Parent is FCustomFolder ? (node.GetPath(atLevel: 1)) : null
                });
            }
            predefines.AddPredefines("PegRules", rules);
        }

        public override IEnumerable<CodeDom.CodeTypeDeclaration> Generate(
                    IServiceProvider serviceProvider, FCustomEntry entry, string ns)
        {
            // When a predefines service is present, only the names are registered and no type is
            // produced.
            if (serviceProvider.GetService<ICustomPredefines>() != null)
            {
                AddPredefines(serviceProvider, entry);
                yield break;
            }
            var type = new CodeDom.CodeTypeDeclaration();
            type.Name = "RulesImpl";
            type.IsClass = true;
            type.TypeAttributes = TypeAttributes.NestedAssembly;
            var mconf = new CodeDom.CodeMemberMethod(); //public void Configure() method
            mconf.Name = nameof(IModelConfigurable.Configure);
            mconf.Attributes = CodeDom.MemberAttributes.Public;
            type.Implements(nameof(IModelConfigurable));//implements the interface
            type.AddMethod(mconf);

            // The same name set is passed to every AddCodeField call in the loop.
            var hset = new HashSet<string>();
            var thisRef = new CodeDom.CodeThisReferenceExpression();
            var registerMethod = Define.StaticInvoke(
                ServiceLocator.GetRegisterInstanceMethod().MakeGenericMethod(typeof(PeggingRuleActionMethod)));

            // The cast is valid because AllChildren without predefined rules yields only
            // PegRuleInstance nodes, including those in nested folders.
            foreach (PegRuleInstance child in AllChildren(entry))
            {
                var fieldName = child.AddCodeField(type, hset);//add the field codes
                var actionReference = new CodeDom.CodeMethodReferenceExpression(
                    new CodeDom.CodeFieldReferenceExpression(thisRef, fieldName), child.Name);
                //register instance codes
                mconf.Statements.Invoke(registerMethod, actionReference);
            }
            yield return type;
        }

        /// <summary>
        /// Walks folders depth-first, yielding rule instances, and predefined rules only when
        /// asked. It does not descend into rule instances or predefined rules.
        /// </summary>
        private IEnumerable<FENode> AllChildren(FENode node, bool containsPredefined = false)
        {
            foreach (var child in node.Children)
            {
                if (containsPredefined && child is PredefinedPegRule)
                {
                    yield return child;
                }
                if (child is PegRuleInstance)
                {
                    yield return child;
                }
                else if (child is FCustomFolder)
                {
                    foreach (var c in AllChildren(child, containsPredefined))
                    {
                        yield return c;
                    }
                }
            }
        }
        #endregion
    }
    [SerializableAttribute, DataContract]
    public class PegRuleInstance : FDefinitionReference
    {


        #region node behavior 
        /// <summary>
        /// Walks up the parent chain to the nearest FCustomEntry, returning null when none is
        /// found.
        /// </summary>
        public Alrizo.Task.Execution.Design.Extension.FCustomEntry Entry
        {
            get
            {
                var p = Parent;
                while (p != null && !(p is Alrizo.Task.Execution.Design.Extension.FCustomEntry)) p = p.Parent;
                return p as Alrizo.Task.Execution.Design.Extension.FCustomEntry;
            }
        }

        public override bool CanUnbind
        {
            get { return InStage; }
        }

        /// <summary>
        /// A rule can be deleted only when it is neither placed in a stage nor locked.
        /// </summary>
        public override bool CanDelete
        {
            get { return !InStage && !Locked; }
        }

        public override bool CanOpen
        {
            get { return true; }
        }

        public override bool CanEditProperties
        {
            get { return true; }
        }

        /// <summary>
        /// True when the rule sits directly under a PegStageInstance; only then can it be unbound.
        /// </summary>
        public bool InStage
        {
            get
            {
                return Parent is PegStageInstance;
            }
        }

        [DefaultValue(false),
               System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Locked { get; internal set; }

        public PegRuleInstance(FDefinitionEntry definition) : base(definition) { }
        protected PegRuleInstance() { }


        public override Type GetDesignerViewType()
        {
            return base.GetDesignerViewType(Entry.EditorType);
        }

        /// <summary>
        /// Builds the rule's method signature from the shared template, setting ClassName from
        /// Category and Name from the rule name on the result of Clone.
        /// </summary>
        public override IMethodInfo GetMethodInfo()
        {
            var methodInfo = PegRuleEditor.CodeMethod.Clone();
            methodInfo.ClassName = Category;
            methodInfo.Name = this.Name;
            return methodInfo;
        }


        /// <summary>
        /// Wraps a copy of the definition in a new instance, so Locked starts false on the copy.
        /// </summary>
        public override FENode CopyTo(FActionMap map, FENode parent)
        {
            return new PegRuleInstance((FDefinitionEntry)Definition.CopyTo(map, parent));
        }
        #endregion
    }
    [SerializableAttribute, DataContract]
    public class PegRuleReference : PegRuleInstance, IFInstanceNode, IFDisplayText
    {

        #region IFInstanceNode
        [DataMember]
        private string instanceName;
        public string InstanceName
        {
            // Falls back to the rule name when no instance name is stored, null and empty alike.
            get { return string.IsNullOrEmpty(instanceName) ? Name : instanceName; }
            set { instanceName = value; }
        }
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string DisplayText
        {
            get
            {
                // Combines the rule name with the stored instance name: Name "R1" with "inst"
                // gives "R1(inst)". The setter writes the same field as InstanceName.
                return Name + "(" + instanceName + ")";
            }
            set
            {
                instanceName = value;
            }
        }
        #endregion
        /// <summary>
        /// Follows the ShouldSerialize pattern, so InstanceName is persisted only when a non-empty
        /// name is stored.
        /// </summary>
        private bool ShouldSerializeInstanceName()
        {
            return !string.IsNullOrEmpty(instanceName);
        }
        public PegRuleReference(FDefinitionEntry definition) : base(definition) { }
        protected PegRuleReference() { }
    }
}
