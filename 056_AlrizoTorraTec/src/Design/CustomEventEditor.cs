/*
 * Provides the design-time editor for custom calendar events in a project tree and generates the
 * code that builds and registers them. The editor picks icons, runs dialogs that create or edit an
 * event and its handler methods, renames and deletes items, and maps tree items to generated code
 * file names. Each CustomEventInstance holds the event's settings and keeps Initialize, Run and
 * Done CustomEventNode children, whose Method links to user code. Generate walks the entry's
 * unlocked, enabled instances. For each one it emits a Create method that fills a
 * CalendarEventDelegator, and Configure registers each result. DesignHelper turns camel-case node
 * names into the upper-underscore default method names.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Alrizo.CodeDom;
using Alrizo.TorraTec.Simulation;
using Alrizo.Task.Execution;
using Alrizo.Task.Execution.Design;
using Alrizo.Task.Execution.Design.CodeEditing;
using Alrizo.Task.Execution.Design.Extension;
using Alrizo.Task.Execution.Design.Projects;

namespace Alrizo.TorraTec.Design
{
    [FEComponent("CustomEvents", Root = "Simulation")]
    [FECustomNode(IconPath = "event_main.png")]
    public class CustomEventEditor : Alrizo.Task.Execution.Design.Extension.CustomEditorBase
    {
        public override Type NodeType
        {
            get { return typeof (CustomEventInstance); }
        }

        public override bool CanAddItem
        {
            get { return true; }
        }

        /// <summary>
        /// The root entry gets the main icon, while instances and event nodes switch to their
        /// protected icon when Locked; any other node type returns null.
        /// </summary>
        public override string GetIconPath(FENode node)
        {
            if (node is FCustomEntry) 
                return "event_main.png";
            if (node is CustomEventInstance)
                return (node as CustomEventInstance).Locked ? "event_item_protected.png" : "event_item.png";
            if (node is CustomEventNode)
                return (node as CustomEventNode).Locked ? "vsobject_method_protected.png" : "vsobject_method.png";
            return null;
        }

        /// <summary>
        /// Locks every direct CustomEventInstance child of the root. Locked instances cannot be
        /// renamed, deleted or disabled, Generate skips them, and EditProperties shows their dialog
        /// without applying changes to the tree item.
        /// </summary>
        public override void InitPackage(FCustomEntry rootEntry)
        {
            foreach(var ci in rootEntry.Children.OfType<CustomEventInstance>())
            {
                ci.Locked = true;
            }
        }

        public override IFDefintionNode GetDefinition(FENode node)
        {
            if (node is CustomEventNode) return (node as CustomEventNode).Method;
            return null;
        }

        /// <summary>
        /// Handles instances and event nodes differently. An instance gets the event dialog. A node
        /// either jumps to its existing method, or first asks for a class and method name, adds the
        /// method through the project helper and then navigates to it.
        /// </summary>
        public override void EditProperties(IServiceProvider serviceProvider, FCustomProjectItem vitem)
        {
            var dialogService = serviceProvider.GetService<IVDialogService>();

            if (vitem.Entry is CustomEventInstance)
            {
                var eventInstance = (CustomEventInstance) vitem.Entry;
                var dlg = (ICustomEventDialog)dialogService.CreateDialog("Alrizo.TorraTec.Design.CustomEvent.CustomEventDialog, Alrizo.TorraTec.Design, Version=2021.1.1, Culture=neutral, PublicKeyToken=null", serviceProvider);
                dlg.Entry = eventInstance;
                // A cancelled dialog changes nothing; for a locked instance the dialog result is
                // accepted but the item is neither renamed nor marked dirty.
                if (!dialogService.ShowDialog(dlg)) return;
                if (eventInstance.Locked) return;
                if(vitem.Name != eventInstance.Name)
                    vitem.SetName(eventInstance.Name, false);

                vitem.SetDirty();
            }
            else if (vitem.Entry is CustomEventNode)
            {
                var node = (CustomEventNode) vitem.Entry;
                var helper = (serviceProvider as VProject).GetHelper(node);
                // The parent is null when it is not a StatInstanceBase, in which case the parent
                // lock check below is skipped.
                var parent = node.Parent as StatInstanceBase;
                if (node.Locked)
                {
                    // A locked node cannot get a new method, so it only navigates to whatever
                    // Method it already has.
                    vitem.Navigate(node.Method);
                    return;
                }

                if ((parent != null && parent.Locked)) return;

                if (node.Method == null)
                {
                    // Defaults come from the tree. Under an instance named Foo the category is
                    // CustomEvents_Foo, and the Run node proposes the method name RUN.
                    var dlg = (IEventMethodDialog)dialogService.CreateDialog("Alrizo.Task.Execution.Design.UserInterface.LogicMap.AddEventMethodDialog, Alrizo.Task.Execution.Design, Version=2021.1.1, Culture=neutral, PublicKeyToken=null", helper);
                    dlg.Entry = null;
                    dlg.Category = vitem.GetMappedCodeFileName();
                    dlg.MethodName = DesignHelper.CamelCaseToUpperUnderline(node.Name);
                    if (!dialogService.ShowDialog(dlg)) return;

                    var method = dlg.Entry;

                    // The node's own method signature is reused with the user's chosen class and
                    // method name, and the helper's generated code is stored on the new method
                    // before it is linked to the node.
                    var info = (CMethodInfo)node.GetMethodInfo();
                    info.ClassName = dlg.Category;
                    info.Name = dlg.MethodName;
                    method.Code = helper.AddMethod(info);

                    node.Method = method;
                    vitem.SetNodeState(true);

                    vitem.SetDirty();
                }

                // Also runs right after a method was created above, so the new method opens in the
                // code editor at once.
                if (node.Code != null)
                    helper.NavigateMethod(vitem, node.Code.Path, node.Code.ToMethodInfo(node.GetMethodInfo()));
            }
        }

        public override void Open(IServiceProvider serviceProvider, FCustomProjectItem vitem)
        {
            // Opening an item behaves exactly like editing its properties.
            EditProperties(serviceProvider, vitem);
        }

        /// <summary>
        /// Only instances can be renamed here, and only to a different name; a name already used by
        /// a sibling is reported and rejected with false, as is any event node.
        /// </summary>
        public override bool Rename(IServiceProvider serviceProvider, FCustomProjectItem vitem, string newText)
        {
            if (vitem.Entry is CustomEventInstance && vitem.Name != newText)
            {
                if (vitem.ContainsSiblingItem(newText))
                {
                    vitem.ReportItemDuplicated(newText);
                    return false;
                }

                vitem.SetName(newText, false);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Proposes Item plus the parent's child count as the name, so a parent with two children
        /// suggests Item2. CheckDup validates the name while the dialog is open. Returns the
        /// dialog's new entry, or null when cancelled.
        /// </summary>
        public override FENode AddItem(IServiceProvider serviceProvider, FCustomProjectItem vparent)
        {
            var dialogService = serviceProvider.GetService<IVDialogService>();

            var dlg = (ICustomEventDialog)dialogService.CreateDialog("Alrizo.TorraTec.Design.CustomEvent.CustomEventDialog, Alrizo.TorraTec.Design, Version=2021.1.1, Culture=neutral, PublicKeyToken=null", serviceProvider);
            var node = vparent.Entry;
            dlg.Entry = null;
            dlg.EventName = "Item" + node.Children.Count;
            dlg.OnValidate = d => CheckDup(d, vparent);

            if (!dialogService.ShowDialog(dlg)) return null;

            return dlg.Entry;
        }

        /// <summary>
        /// Returns the duplicate message when the parent already has an item with the entered name;
        /// null means the name is accepted.
        /// </summary>
        string CheckDup(ICustomEventDialog dialog, FCustomProjectItem vparent)
        {
            if (vparent.FindItem(dialog.EventName) != null) return vparent.ItemDuplicatedMessage(dialog.EventName);
            return null;
        }

        /// <summary>
        /// Returns true for any CustomEventNode and false for every other node. When the node has
        /// generated code, its method is removed through the tree item and the node's Method is
        /// cleared.
        /// </summary>
        public override bool Delete(IServiceProvider serviceProvider, FCustomProjectItem vitem)
        {
            var node = vitem.Entry;
            if (node is CustomEventNode)
            {
                var eventNode = node as CustomEventNode;
                if (eventNode.Code != null)
                {
                    vitem.TryDeleteMethod(eventNode.Method, eventNode.GetMethodInfo());
                    eventNode.Method = null;
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Rewrites an event node's existing method so it matches the node's current signature;
        /// nodes without code are left alone.
        /// </summary>
        public override void UpdateMethod(IServiceProvider serviceProvider, FCustomProjectItem vitem)
        {
            if (vitem.Entry is CustomEventNode)
            {
                var node = (CustomEventNode) vitem.Entry;
                var helper = (serviceProvider as VProject).GetHelper(node);
                if (node.Code != null)
                {
                    helper.UpdateMethod(node.Code.Path,
                        node.Code.ToMethodInfo(node.GetMethodInfo()));
                }
            }
        }

        /// <summary>
        /// Finds the instance item whose code class key starts with CustomEvents_ and ends with an
        /// underscore plus the item name, so the key CustomEvents_Foo matches the child named Foo.
        /// </summary>
        public override FCustomProjectItem MatchCodeClass(FCustomProjectItem vitem, string key)
        {
            if (vitem.Entry is FCustomEntry)
            {
                foreach (FCustomProjectItem ci in vitem.ChildItems)
                {
                    if (ci.Entry is CustomEventInstance &&
                        key.StartsWith("CustomEvents_") && key.EndsWith("_" + ci.Name))
                        return ci;
                }
            }
            return null;
        }

        /// <summary>
        /// An instance maps to CustomEvents_ plus its name, and an event node recurses to its
        /// parent instance, so both share one code class name.
        /// </summary>
        public override string GetMappedCodeFileName(FCustomProjectItem vitem)
        {
            if (vitem.Entry is CustomEventInstance)
                return "CustomEvents_" + vitem.Name;
            if (vitem.Entry is IFEventNode)
                return GetMappedCodeFileName(vitem.Parent as FCustomProjectItem);
            return null;
        }

        /// <summary>
        /// Maps the key of each handler method to its tree item. The key joins the root name and
        /// the platform directory separator, the mapped class name, a forward slash and the method
        /// name. A root named Sim on Windows would give Sim\CustomEvents_Foo/RUN.
        /// </summary>
        public override void BuildCodeMap(FCustomProjectItem vitem, Dictionary<object, object> map)
        {
            if (!(vitem.Entry is FCustomEntry)) return;

            if (!vitem.HasChildItems) return;
            
            var s = System.IO.Path.DirectorySeparatorChar;
            var rootName = vitem.RootEntry.Name + s;
            foreach (var container in vitem.AllLeafItems())
            {
                var packageClass = GetMappedCodeFileName(container);
                foreach (var c in container.ChildItems.OfType<FCustomProjectItem>())
                {
                    var fd = c.Entry as IFEventNode;
                    if (fd.Method != null)
                    {
                        map[rootName + packageClass + "/" + fd.Method.Name] = c;
                    }
                }
            }
        }

        /// <summary>
        /// Reflection handle for CalendarEventMethod.Invoke; CodeMethod describes the same
        /// signature with its namespace cleared.
        /// </summary>
        internal static MethodInfo InvokeMethod = typeof (CalendarEventMethod).GetMethod("Invoke");
        internal static CMethodInfo CodeMethod = new CMethodInfo(InvokeMethod) { NamespaceName = null };

        /// <summary>
        /// Yields nothing when an ICustomPredefines service is present, and otherwise exactly one
        /// CustomEventsImpl class. It is public when building a package and nested-assembly
        /// otherwise, and it implements IModelConfigurable through its Configure method.
        /// </summary>
        public override IEnumerable<CodeTypeDeclaration> Generate(IServiceProvider serviceProvider,
            FCustomEntry entry, string ns)
        {
            if (serviceProvider.GetService<ICustomPredefines>() != null)
                yield break;

            // The service provider is expected to also implement ICustomCodeGenHelper, since its
            // members are used below without a check.
            var helper = serviceProvider as ICustomCodeGenHelper;

            var codeClass = new CodeTypeDeclaration {Name = "CustomEventsImpl", IsClass = true};
            if (helper.IsBuildPkg)
                codeClass.TypeAttributes = TypeAttributes.Public;
            else
                codeClass.TypeAttributes = TypeAttributes.NestedAssembly;

            var configureMethod = new CodeMemberMethod
            {
                Name = "Configure",
                Attributes = MemberAttributes.Public
            };

            codeClass.Implements(typeof (IModelConfigurable).Name);
            codeClass.AddMethod(configureMethod);

            if (helper.HasPackage())
            {
                // Locked instances are never generated here. When any exist and the package module
                // class is found, Configure first creates the package's CustomEventsImpl and calls
                // its Configure.
                var referencedCustomEvents = entry.Children.OfType<CustomEventInstance>().Where(x => x.Locked);

                if (referencedCustomEvents.Any())
                {
                    var packageModuleClass = GetPkgModuleClass(helper, entry);

                    if (packageModuleClass != null)
                    {
                        configureMethod.Statements.VariableCreation(packageModuleClass + ".CustomEventsImpl",
                            "baseImpl");
                        configureMethod.Statements.Invoke("baseImpl", "Configure");
                    }
                }
            }
            
            // Shared by every Create method so AddCodeField sees the field names already added to
            // the class by earlier instances.
            var fields = new HashSet<String>();
            var selfRef = new CodeThisReferenceExpression();
            // Closes the service locator's generic registration method over ICalendarEvent;
            // Configure calls it once per generated Create method, passing that method's result.
            var nameproc = ServiceLocator.GetRegisterInstanceMethod().MakeGenericMethod(typeof(ICalendarEvent));
            var registerMethod = Define.StaticInvoke(nameproc);
            // The property list is read once and reused for every instance.
            var props = CodeUseAttribute.GetProperties(typeof (CustomEventInstance)).ToArray();

            foreach (var fd in entry.Children.OfType<CustomEventInstance>())
            {
                if (fd.Locked || fd.Disabled)
                    continue;

                var createMethod = BuildCreateMethod(codeClass, fields, fd, props);
                if (createMethod == null) continue;
                codeClass.AddMethod(createMethod);
                configureMethod.Statements.Invoke(registerMethod,
                    new CodeMethodInvokeExpression(selfRef, createMethod.Name));
            }

            yield return codeClass;
        }

        /// <summary>
        /// Builds a private method named Create plus the instance name, such as CreateFoo, that
        /// returns ICalendarEvent. The method declares evt as a new CalendarEventDelegator and
        /// assigns the instance's settings. It then sets one action per linked handler and returns
        /// evt.
        /// </summary>
        private CodeMemberMethod BuildCreateMethod(CodeTypeDeclaration codeClass, ISet<string> fields, CustomEventInstance fd, PropertyInfo[] props)
        {
            var method = new CodeMemberMethod
            {
                Name = "Create" + fd.Name,
                Attributes = MemberAttributes.Private,
                ReturnType = new CodeTypeReference(typeof (ICalendarEvent))
            };
            method.Summary(fd.Name + "'s Event");

            var selfRef = new CodeThisReferenceExpression();

            var delegatorType = typeof(CalendarEventDelegator);

            var createExpr = new CodeObjectCreateExpression(delegatorType);
            method.Statements.VariableDeclaration(delegatorType, "evt", createExpr);

            var evt = new CodeVariableReferenceExpression("evt");

            foreach (var prop in props)
            {
                // Only properties that Define.ShouldSerializeValue accepts for this instance are
                // assigned, so the rest keep whatever the delegator sets itself.
                if (Define.ShouldSerializeValue(prop, fd))
                {
                    method.Statements.Add(new CodeAssignStatement
                    {
                        Left = new CodePropertyReferenceExpression(evt, prop.Name),
                        Right = Define.PropertyRightValue(prop, prop.GetValue(fd, null), prop.PropertyType)
                    });
                }
            }
            
            foreach (var eventMethod in fd.EventNodes)
            {
                // A node without a method leaves its action property unassigned.
                if (eventMethod.Method == null) continue;

                // The handler is referenced as a method group on a class field, so the Run node
                // assigns this.<field>.<method> to RunAction.
                var fieldName = eventMethod.Method.AddCodeField(codeClass, fields);
                var invokeExpr = new CodeMethodReferenceExpression(
                    new CodeFieldReferenceExpression(selfRef, fieldName), eventMethod.Method.Name);

                method.Statements.Add(new CodeAssignStatement
                {
                    Left = new CodePropertyReferenceExpression(evt, eventMethod.Name + "Action"),
                    Right = invokeExpr
                });
            }

            method.Statements.Return("evt");

            return method;
        }
    }

    /// <summary>
    /// Holds one custom event as a serializable container node. Its CodeUse properties are copied
    /// into generated code. Disabled is persisted but not generated. Locked carries no DataMember
    /// and is hidden from designer serialization.
    /// </summary>
    [System.Serializable]
    [DataContract]
    public class CustomEventInstance : FENode, IFDisableNode, ISupportInitialize, IFDefinitionNodeHolderProvider
    {
        public FCustomEntry Entry
        {
            // The cast throws when the parent is not an FCustomEntry; GetDesignerViewType depends
            // on it to find the editor type.
            get { return (FCustomEntry)Parent; }
        }

        [CodeUse]
        [DataMember]
        public override string Name
        {
            get { return base.Name; }
            set { base.Name = value; }
        }

        [CodeUse]
        [DataMember]
        [DefaultValue(0)]
        public int Priority { get; set; }

        [CodeUse]
        [DataMember]
        public CalendarEventAt Timing { get; set; }

        [CodeUse]
        [DataMember]
        [DefaultValue(typeof(Alrizo.Simulation.Engine.Time), "0")]
        public Alrizo.Simulation.Engine.Time Duration { get; set; }

        [CodeUse]
        [DataMember]
        [DefaultValue(false)]
        public bool FireAtStart { get; set; }

        [CodeUse]
        [DataMember]
        [DefaultValue(null)]
        public Alrizo.Simulation.Engine.Time? StartBoundary { get; set; }

        [CodeUse]
        [DataMember]
        [DefaultValue(null)]
        public Alrizo.Simulation.Engine.Time? EndBoundary { get; set; }


        [DataMember]
        [DefaultValue(false)]
        public bool Disabled { get; set; }

        /// <summary>
        /// Locking blocks disabling, renaming and deleting, while opening and property editing stay
        /// available.
        /// </summary>
        public bool CanEditDisabled
        {
            get { return !Locked; }
        }

        public override bool CanRename
        {
            get { return !Locked; }
        }

        public override bool CanDelete
        {
            get { return !Locked; }
        }

        public override bool CanOpen
        {
            get { return true; }
        }

        public override bool CanEditProperties
        {
            get { return true; }
        }

        public override bool IsDisabled
        {
            get { return Disabled; }
        }

        [DefaultValue(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Locked { get; set; }

        /// <summary>
        /// A named instance gets its three event nodes at once; the parameterless constructor
        /// leaves them to EndInit after deserialization.
        /// </summary>
        public CustomEventInstance(string name)
            : base(name)
        {
            SetAsContainer();
            InitChildren();
        }

        public CustomEventInstance()
            : base()
        {
            SetAsContainer();
        }

        public override Type GetDesignerViewType()
        {
            return base.GetDesignerViewType(Entry.EditorType);
        }

        private void InitChildren()
        {
            AddChild(new CustomEventNode("Initialize"));
            AddChild(new CustomEventNode("Run"));
            AddChild(new CustomEventNode("Done"));
        }

        /// <summary>
        /// Returns false without changes when there are already three children. Otherwise it
        /// rebuilds the standard three and carries over each Method by node name. If old children
        /// were Run and Done only, the rebuilt set keeps their methods and adds an empty
        /// Initialize, and children with other names are dropped.
        /// </summary>
        private bool FixChilden()
        {
            if (Children.Count == 3)
                return false;

            var old = Children.OfType<CustomEventNode>().ToArray();

            Children.Clear();

            InitChildren();

            var map = Children.OfType<CustomEventNode>().ToDictionary(f => f.Name);

            foreach (var pastFd in old)
            {
                CustomEventNode mappedFd;
                if (!map.TryGetValue(pastFd.Name, out mappedFd))
                    continue;

                mappedFd.Method = pastFd.Method;
            }

            return true;
        }

        internal IEnumerable<CustomEventNode> EventNodes
        {
            get { return Children.OfType<CustomEventNode>(); }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        /// <summary>
        /// Creates the standard children when none were loaded; when FixChilden leaves the existing
        /// children untouched, LinkChildren is called on them instead.
        /// </summary>
        void ISupportInitialize.EndInit()
        {
            if (Children.Count == 0)
            {
                InitChildren();
                return;
            }

            if (!FixChilden())
            {
                LinkChildren();
            }
        }

        /// <summary>
        /// Exposes the event nodes, which hold the method definitions, to callers working through
        /// IFDefinitionNodeHolderProvider.
        /// </summary>
        IEnumerable<IFDefinitionNodeHolder> IFDefinitionNodeHolderProvider.GetDefinitionNodeHolders()
        {
            return EventNodes;
        }
    }

    internal static partial class DesignHelper
    {
        public const string DesignAssembly = "Alrizo.TorraTec.Design, Version=2021.1.1, Culture=neutral, PublicKeyToken=null";
        public const string ExecutionDesignAssembly = "Alrizo.Task.Execution.Design, Version=2021.1.1, Culture=neutral, PublicKeyToken=null";

        /// <summary>
        /// Appends the count after conversion, so ("fooBar", 2) gives FOO_BAR2.
        /// </summary>
        public static string CamelCaseToUpperUnderline(string text, int count)
        {
            return CamelCaseToUpperUnderline(text) + count;
        }

        /// <summary>
        /// Uppercases every character and inserts an underscore before an uppercase letter that
        /// follows a character other than an uppercase letter or underscore. fooBar becomes
        /// FOO_BAR, my_Name becomes MY_NAME without a doubled underscore, ABc becomes ABC, and a1B
        /// becomes A1_B. Null or empty input is returned as is.
        /// </summary>
        public static string CamelCaseToUpperUnderline(string text)
        {
            if (string.IsNullOrEmpty(text)) return text;
            var chars = text.ToCharArray();
            // Capacity allows for up to half as many underscores as input characters.
            var sb = new System.Text.StringBuilder(chars.Length + chars.Length/2);
            var appendUnder = false;
            for (var i = 0; i < chars.Length; i++)
            {
                var c = chars[i];
                if (char.IsUpper(c))
                {
                    if (appendUnder)
                        sb.Append('_');
                    appendUnder = false;
                    sb.Append(c);
                }
                else
                {
                    appendUnder = c != '_';
                    sb.Append(char.ToUpper(c));
                }
            }

            return sb.ToString();
        }
    }
}
