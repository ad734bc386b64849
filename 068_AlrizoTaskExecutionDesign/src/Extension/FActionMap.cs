/*
 * Holds one module's action tree (action categories and custom entries as children), a separate
 * list of definition categories, and an index from reflected methods to the action entries bound
 * to them. MergeInto and Rebind take another map as the target. They strip bindings here, merge
 * option, action and custom data between the two trees, and then MoveInto hands this map's
 * children, definitions, index and privates to the target, leaving this instance empty. Bind
 * resolves definitions against methods found in an assembly, and FixIt repairs references to
 * definitions that have lost their parent. Most lookups use string keys of the form
 * "category/component/name".
 */
namespace Alrizo.Task.Execution.Design.Extension
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.Serialization;

    using Alrizo.Common;
    using Alrizo.Task.Execution.Design.CodeEditing;
    using Extension;

    /// <summary>
    /// Serializable tree node for one action map, with both keyed and index-based lookup over its
    /// actions and definitions.
    /// </summary>
    [DataContract]
    [Serializable]
    public class FActionMap : FENode, ISupportInitialize
    {
        /// <summary>
        /// Null means the map has no private actions; the Privates getter creates the set on first
        /// read, while HasPrivates tests this field without creating it.
        /// </summary>
        [DataMember]
        private FPrivateActions privates = null;

        /// <summary>
        /// Empty values are stored as null by the InstanceName setter.
        /// </summary>
        [NonSerialized]
        [DataMember]
        private string instanceName;
        /// <summary>
        /// Fallback category name used wherever a category is null or empty
        /// (GetOrCreateForDefinition, MergeAction, Str2Dictionary); Find also maps it to Privates
        /// when no child of that name exists.
        /// </summary>
        internal const string ReflectCategory = "-Predefined-";

        /// <summary>
        /// Index from target method to the action entries bound to it, filled by AddBindable. It is
        /// not a data member, so OnDeserialized recreates it, and MoveInto passes it to the target
        /// map.
        /// </summary>
        private Dictionary<MethodInfo, List<FActionEntry>> bindables = new Dictionary<MethodInfo, List<FActionEntry>>();

        /// <summary>
        /// Definition categories are kept apart from Children; OnDeserialized and EndInit set this
        /// map as their parent.
        /// </summary>
        [DataMember]
        private List<FDefinitionCategory> definitions = new List<FDefinitionCategory>();

        /// <summary>
        /// Requires a non-empty root name and throws ArgumentNullException otherwise.
        /// </summary>
        internal FActionMap(string root) :
            base(root, null)
        {
            if (string.IsNullOrEmpty(root))
            {
                throw new ArgumentNullException("root");
            }
            SetAsContainer();
            SetKey();
        }

        /// <summary>
        /// Parameterless path that does the same setup without a root name.
        /// </summary>
        private FActionMap()
        {
            SetAsContainer();
            SetKey();
        }


        /// <summary>
        /// False for this class; the property is virtual so a derived map can report itself as
        /// main.
        /// </summary>
        public virtual bool IsMain
        {
            get
            {
                return false;
            }
        }

        [DefaultValue(null)]
        public string InstanceName
        {
            get
            {
                return instanceName;
            }
            set
            {
                // Empty input is stored as null, so the DefaultValue(null) attribute matches a
                // cleared name.
                if (string.IsNullOrEmpty(value))
                {
                    instanceName = null;
                }
                else
                {
                    instanceName = value;
                }
            }
        }

        public string NameResolved
        {
            get
            {
                if (!string.IsNullOrEmpty(InstanceName))
                {
                    return InstanceName;
                }
                return Name;
            }
        }

        /// <summary>
        /// Joins name and instance with '/': Name "Orders" with InstanceName "Main" gives
        /// "Orders/Main", and with no instance it gives just "Orders".
        /// </summary>
        public string ContentKey
        {
            get
            {
                if (!string.IsNullOrEmpty(InstanceName))
                {
                    return Name + '/' + InstanceName;
                }
                return Name;
            }
        }


        public bool HasPrivates
        {
            get
            {
                return (privates != null);
            }
        }


        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ICollection<FDefinitionCategory> Definitions
        {
            get
            {
                return definitions;
            }
        }


        /// <summary>
        /// Reading this creates and keeps an empty set when none exists, so HasPrivates becomes
        /// true afterwards; use HasPrivates to test for privates without that side effect.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public FPrivateActions Privates
        {
            get
            {
                return privates ?? (privates = new FPrivateActions(this));
            }
        }


        [DataMember]
        [DefaultValue(null)]
        [field: NonSerialized]
        public string Base { get; set; }

        /// <summary>
        /// Follows the ComponentModel ShouldSerialize pattern, so the designer writes Privates only
        /// when the set exists and has children.
        /// </summary>
        private bool ShouldSerializePrivates()
        {
            return privates != null && privates.Children.Count > 0;
        }

        #region Entry Branch
        internal override Object DocItem { get { return Name; } }

        private void SetKey()
        {
        }
        #endregion

        public Type ExecutorType { get; internal set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IEnumerable<FActionCategory> Extensions
        {
            get
            {
                // Evaluated lazily each time, over the current Children.
                return from c in Children.OfType<FActionCategory>() select c;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IEnumerable<FCustomEntry> Customs
        {
            get
            {
                return from c in Children.OfType<FCustomEntry>() select c;
            }
        }

        /// <summary>
        /// Counts every child, custom entries included, not only action categories.
        /// </summary>
        internal bool IsSingleCategory
        {
            get
            {
                return Children != null && Children.Count == 1;
            }
        }

        internal bool HasCustoms
        {
            get
            {
                return Customs.Any();
            }
        }

        internal FActionCategory SingleCategory
        {
            get
            {
                return (IsSingleCategory) ? (FActionCategory)Children[0] : null;
            }
        }

        /// <summary>
        /// Walks the bindables index, not the tree. An entry is yielded once for each method list
        /// it was added to.
        /// </summary>
        public IEnumerable<FActionEntry> GetActionEntries()
        {
            foreach (var l in bindables.Values)
            {
                foreach (var e in l)
                {
                    yield return e;
                }
            }
        }

        /// <summary>
        /// By default the message is only written to the log, and the caller carries on with its
        /// own result.
        /// </summary>
        private void ThrowOrLog(string message, bool throwOnError = false)
        {
            if (throwOnError)
            {
                throw new ArgumentException(message);
            }
            else
            {
                Log.Write(message);
            }
        }

        /// <summary>
        /// Merges this map into the target node and then empties this map; nothing happens unless
        /// the node is an FActionMap. It saves each referenced definition's action, strips all
        /// bindings here and clears the references of the reflect category. It then merges options,
        /// actions and customs, restores the saved actions on definitions left without references,
        /// and finally transfers everything with MoveInto.
        /// </summary>
        internal virtual void MergeInto(FENode node, bool isDomainProject, bool inherit = false)
        {
            if (node == null || !(node is FActionMap))
            {
                return;
            }
            var map = node as FActionMap;
            // Taken before bindings and references are cleared, so the actions can be restored
            // afterwards on definitions that end up with no references.
            Dictionary<FDefinitionEntry, FActionEntry> refs = new Dictionary<FDefinitionEntry, FActionEntry>();
            foreach (var cat in definitions)
            {
                // Makes sure the target has a definition category of each name this map uses.
                var fc = map.GetOrCreateForDefinition(cat.Name);
                foreach (var e in cat.Definitions)
                {
                    if (e.HasReferences)
                    {
                        refs[e] = e.ReferenceAction;
                    }
                }
            }
            foreach (var e in GetActionEntries())
            {
                if (e.HasBindings)
                {
                    // Bindings are removed here so that MergeActions can add them again from the
                    // target's matching entries.
                    RemoveAllBindings(e, true);
                }
            }
            var cat2 = GetOrCreateForDefinition(ReflectCategory);
            if (cat2 != null)
            {
                // Creates the reflect category if it is missing, then clears the references of
                // every definition in it.
                cat2.Definitions.ForEach(x => { x.References.Clear(); });
            }
            MergeOptions(map);
            MergeActions(map);
            MergeCustoms(map, isDomainProject, inherit);
            // Only definitions that came out of the merge without references get their saved
            // action back; the others keep the action the merge gave them.
            foreach (var e in refs)
            {
                var fd = e.Key;
                if (!fd.HasReferences)
                {
                    fd.ReferenceAction = e.Value;
                }
            }
            // Must run last: the merge steps above still read this map's definitions, bindables
            // and privates, and MoveInto replaces them with empty containers.
            MoveInto(map);
        }

        private void RemoveAllBindings(FActionEntry entry, bool keepPkg = false)
        {
            // Copied to an array first because RemoveChild changes the bindings collection while
            // it is being walked.
            var fdrs = entry.Bindings.ToArray();
            foreach (var fdr in fdrs)
            {
                entry.RemoveChild(fdr);
            }
        }

        /// <summary>
        /// Hands this map's children list, definition list, bindables dictionary, executor type and
        /// privates to the target by reference, reparenting the children and the privates. The
        /// target's previous children are replaced, and this map gets new empty containers so the
        /// two maps no longer share state.
        /// </summary>
        private void MoveInto(FActionMap map)
        {
            foreach (var e in Children)
            {
                e.Parent = map;
            }
            map.Children = Children;
            map.definitions = definitions;
            map.bindables = bindables;
            map.ExecutorType = ExecutorType;
            map.privates = privates;
            if (map.privates != null)
            {
                map.privates.Parent = map;
            }
            SetAsContainer();
            definitions = new List<FDefinitionCategory>();
            bindables = new Dictionary<MethodInfo, List<FActionEntry>>();
            privates = null;
        }

        /// <summary>
        /// Rebuilds each private component's children in their original order. A child is replaced
        /// by the indexed action entry with the same "category/component/name" key, or kept when
        /// the index has no such entry.
        /// </summary>
        private void FixPrivates()
        {
            if (!HasPrivates)
            {
                return;
            }
            var dict = ActionEntryToDictionary();
            foreach (var fc in privates.Components)
            {
                var children = fc.Children.ToArray();
                fc.Children.Clear();
                foreach (var cc in children)
                {
                    // For category "Cat", component "Comp" and child "Run" the key is
                    // "Cat/Comp/Run", the same form ActionEntryToDictionary produces.
                    var key = String.Join("/", fc.Category, fc.Name, cc.Name);
                    FActionEntry ae;
                    if (dict.TryGetValue(key, out ae))
                    {
                        fc.AddChild(ae);
                    }
                    else
                    {
                        fc.AddChild(cc);
                    }
                }
            }
        }

        private void MergeOptions(FActionMap map)
        {
            // Indexes this map's option-bearing components by "category/name"; ToDictionary throws
            // ArgumentException if two of them share that key.
            var dict = (from x in this.Extensions
                        from c in x.Components where c.Option != null
                        select c).ToDictionary(
                        c => string.Join("/", c.Category, c.Name));
            foreach (var fac in map.Extensions)
            {
                foreach (var fc in fac.Components)
                {
                    if (fc.Option == null)
                    {
                        continue;
                    }
                    var key = String.Join("/", fc.Category, fc.Name);
                    FActionComponent fc2;
                    if (dict.TryGetValue(key, out fc2))
                    {
                        // The target's option is merged into this map's component, and MoveInto
                        // later moves that component to the target.
                        fc2.Option.Merge(fc.Option);
                    }
                }
            }
        }

        /// <summary>
        /// Merges the target's definitions and actions into this map's nodes. Definition categories
        /// unknown here are adopted whole, while known ones take the target's entries through
        /// FixDefinitions. It then merges the target's extension actions, its privates and its
        /// custom actions into the entries indexed here, and finally registers the collected
        /// definitions in the index.
        /// </summary>
        private void MergeActions(FActionMap map, bool rebind = false)
        {
            // Built once, before any merging, from this map's bindables, so later lookups see the
            // entries as they were at this point.
            Dictionary<string, FActionEntry> actions = ActionEntryToDictionary();
            // Keyed by category name; two definition categories with the same name make
            // ToDictionary throw.
            var categories = (from x in definitions select x).ToDictionary(x => x.Name);
            List<FDefinitionEntry> defs = new List<FDefinitionEntry>();
            // Groups the target's custom definition holders by the definition they point at, so
            // FixDefinitions can move them onto this map's matching definition.
            var holders = new MultiValueDictionary<FDefinitionEntry, IFDefinitionNodeHolder>();

            (from x in map.Customs
             from y in x.GetDefinitionHolders()
             where y.Method != null
             select y).ForEach(x => { holders.Add(x.Method, x); });
            foreach (var cat in map.Definitions)
            {
                FDefinitionCategory fdc, fc;
                if (!categories.TryGetValue(cat.Name, out fdc))
                {
                    // A category only the target has is moved here unchanged, and all of its
                    // definition entries still go through MergeDefinitions.
                    definitions.Add(cat);
                    (from x in cat.Children.OfType<FDefinitionEntry>() select x).ForEach(x =>
                    {
                        defs.Add(x);
                    });
                    continue;
                }
                fdc.SortChildren();
                // FixDefinitions is an iterator, so its body only runs because ForEach enumerates
                // it here.
                FixDefinitions(cat, fdc, holders).ForEach(x => { defs.Add(x); });
                continue;
            }
            foreach (var c in map.Extensions)
            {
                MergeActions(c, actions, rebind);
            }
            FixPrivates();
            // Checked first so that reading map.Privates does not create an empty set on the
            // target.
            if (map.HasPrivates)
            {
                MergeActions(map.Privates, actions, rebind, true);
            }
            foreach (var cu in map.Customs)
            {
                MergeCustomActions(cu, actions, rebind);
            }
            MergeDefinitions(defs, actions);
        }

        /// <summary>
        /// Moves the target category's content onto this map's category. A definition with neither
        /// a reflected method nor code is matched in tdc, and its holders (when it has a RefKey)
        /// and references are repointed to the match. Definitions carrying code are moved into tdc
        /// and yielded. Reflected definitions without code are not moved or yielded.
        /// </summary>
        private IEnumerable<FDefinitionEntry> FixDefinitions(FDefinitionCategory fdc, FDefinitionCategory tdc, MultiValueDictionary<FDefinitionEntry, IFDefinitionNodeHolder> etc)
        {
            List<FDefinitionEntry> nonfds = new List<FDefinitionEntry>();
            foreach (var fd in fdc.Definitions)
            {
                if (fd.Reflected == null && fd.Code == null)
                {
                    var index = tdc.IndexOf(fd);
                    if (index >= 0)
                    {
                        var tfd = tdc.Children[index] as FDefinitionEntry;
                        if (fd.RefKey != null)
                        {
                            List<IFDefinitionNodeHolder> fis;
                            if (etc.TryGetValue(fd, out fis))
                            {
                                // Holders were keyed by the target's definition object, so each
                                // one now points at this map's definition instead.
                                fis.ForEach(x => { x.Method = tfd; });
                            }
                        }
                        foreach (var fdr in fd.References)
                        {
                            fdr.Definition = tfd;
                            tfd.AddReference(fdr);
                        }
                    }
                }
                else if (fd.Code != null)
                {
                    nonfds.Add(fd);
                }
            }
            // Moves happen only after the loop over fdc.Definitions has finished, and each moved
            // definition is yielded after it is added.
            foreach (var nonfd in nonfds)
            {
                tdc.AddChild(nonfd);
                yield return nonfd;
            }
        }

        /// <summary>
        /// Registers each definition in the index. A definition with no references but a saved
        /// action first has that action re-resolved by key against the merged entries. If the
        /// action has no parent, the definition is dropped from its category. If no entry matches
        /// the key, the action is cleared and the definition is not registered.
        /// </summary>
        private void MergeDefinitions(IEnumerable<FDefinitionEntry> defs, Dictionary<string, FActionEntry> dict)
        {
            foreach (var def in defs)
            {
                def.IsValid();
                if (!def.HasReferences && def.ReferenceAction != null)
                {
                    FActionEntry fa = def.ReferenceAction;
                    if (fa.Parent == null)
                    {
                        // bind to nothing
                        def.ReferenceAction = null;
                        if (def.Parent != null)
                        {
                            def.Parent.RemoveChild(def);
                        }
                        continue;
                    }
                    else
                    {
                        // The same "category/component/name" key as ActionEntryToDictionary, so
                        // the saved action is swapped for the entry that survived the merge.
                        var key = string.Join("/", fa.Category, fa.Component, fa.Name);
                        FActionEntry fa2;
                        if (!dict.TryGetValue(key, out fa2))
                        {
                            def.ReferenceAction = null;
                            continue;
                        }
                        else
                        {
                            def.ReferenceAction = fa2;
                        }
                    }
                }
                AddBindable(def);
            }
        }

        /// <summary>
        /// Depth-first walk that yields action components and descends only into custom folders;
        /// any other node and its subtree are skipped.
        /// </summary>
        private IEnumerable<FENode> GetCustomActionComponents(FENode node)
        {
            foreach (var c in node.Children)
            {
                if (c is IFActionComponent)
                {
                    yield return c;
                }
                else if (c is FCustomFolder)
                {
                    foreach (var fcc in GetCustomActionComponents(c))
                    {
                        yield return fcc;
                    }
                }
            }
        }

        private void MergeCustomActions(FENode custom, Dictionary<string, FActionEntry> dict, bool rebind)
        {
            // Snapshot taken because fc.Remove changes the tree during the walk. Components with
            // no same-named child under this map's Privates are removed; this also creates
            // Privates if it is missing.
            foreach (var fc in GetCustomActionComponents(custom).ToArray())
            {
                if (fc is IFActionComponent)
                {
                    if (Privates.FindChildByName(fc.Name) == null)
                    {
                        fc.Remove();
                    }
                    else
                    {
                        MergePrivateActions(fc, dict, rebind);

                    }
                }
            }
        }

        /// <summary>
        /// Merges each action of a custom component under the reflect category, recreating
        /// references. An action with no extension point takes the one from the merged entry, which
        /// is the action itself when nothing matched.
        /// </summary>
        private void MergePrivateActions(FENode item, Dictionary<string, FActionEntry> dict, bool rebind)
        {
            foreach (var fa in item.Children.OfType<FActionEntry>().ToArray())
            {
                // 外挂提供的行为部件如果于工具箱里的一致，以工具箱里的为准
                FActionEntry newFa = MergeAction(fa, dict, rebind, ReflectCategory, true);
                if (fa.ExtensionPoint == null)
                {
                    fa.ExtensionPoint = newFa.ExtensionPoint;
                }
            }
        }

        /// <summary>
        /// Action lists are copied first so merging can change them safely; references are
        /// recreated only when asked.
        /// </summary>
        private void MergeActions(FActionCategory fcat, Dictionary<string, FActionEntry> dict, bool rebind, bool recreate = false)
        {
            foreach (var fc in fcat.Components)
            {
                foreach (var fa in fc.Actions.ToArray())
                {
                    MergeAction(fa, dict, rebind, null, recreate);
                }
            }
        }

        /// <summary>
        /// Copies the bindings of fa onto the indexed entry with the same key and returns that
        /// entry, or returns fa unchanged when there is none. The category argument wins, then
        /// fa.Category, then ReflectCategory. For example, a null argument, an empty fa.Category,
        /// component "Io" and name "Read" give "-Predefined-/Io/Read".
        /// </summary>
        private FActionEntry MergeAction(FActionEntry fa, Dictionary<string, FActionEntry> dict, bool rebind, string category = null, bool recreate = false)
        {
            if (string.IsNullOrEmpty(category))
            {
                category = fa.Category;
            }
            if (string.IsNullOrEmpty(category))
            {
                category = ReflectCategory;
            }
            var key = String.Join("/", category, fa.Component, fa.Name);
            FActionEntry newFa;
            if (!dict.TryGetValue(key, out newFa))
            {
                return fa;
            }
            // set holds bindings that must not be added again, and skips holds names whose
            // reflected bindings are left out.
            HashSet<FDefinitionReference> set = new HashSet<FDefinitionReference>();
            HashSet<string> skips = new HashSet<string>();
            if (newFa.HasBindings)
            {
                if (rebind)
                {
                    // In rebind mode the entry keeps its bindings that have no code and no RefKey,
                    // and fa's reflected bindings with those names are skipped.
                    newFa.Bindings.Where(x => x.Code == null && x.RefKey == null).ForEach(x => { skips.Add(x.Name); });
                }
                else
                {
                    var ds = newFa.Bindings.ToArray();
                    for (var i = 0; i < ds.Length; i++)
                    {
                        var curFD = ds[i];
                        // Otherwise an existing binding is dropped when fa has a reflected binding
                        // of the same name, and the others are recorded so they are not
                        // duplicated.
                        var fd = fa.Bindings.FirstOrDefault(x => x.IsReflected && x.Name == curFD.Name);
                        if (fd != null)
                        {
                            newFa.RemoveChild(curFD);
                        }
                        else
                        {
                            set.Add(curFD);
                        }
                    }
                }
            }
            foreach (var fd in fa.Bindings)
            {
                if (!set.Contains(fd) && fd.IsValid())
                {
                    if (fd.IsReflected && skips.Contains(fd.Name))
                    {

                    }
                    else
                    {
                        set.Add(fd);
                        // With recreate, a new reference to the same definition is added, leaving
                        // fa's own binding node where it was; otherwise that node itself is moved
                        // to the entry.
                        newFa.AddChild(recreate ? new FDefinitionReference(fd.Definition) : fd);
                    }
                }
            }
            return newFa;
        }

        /// <summary>
        /// For a domain project the target's custom entries are removed. Otherwise each target
        /// custom with children overwrites the config of the same-named custom here, and its
        /// children are either merged by name (inherit) or replace these children entirely.
        /// </summary>
        private void MergeCustoms(FActionMap map, bool isDomainProject, bool inherit)
        {
            if (isDomainProject)
            {
                foreach (var fc in map.Customs.ToArray())
                {
                    map.RemoveChild(fc);
                }
            }
            else
            {
                var dict = new Dictionary<string, FCustomEntry>();
                foreach (var fc2 in Customs)
                {
                    dict[fc2.Name] = fc2;
                }
                foreach (var fc in map.Customs)
                {
                    FCustomEntry fc2;
                    // Target customs without children, or with no same-named custom here, are
                    // ignored.
                    if (fc.HasChildren && dict.TryGetValue(fc.Name, out fc2))
                    {
                        fc2.Config = fc.Config;
                        if (inherit && fc2.HasChildren)
                        {
                            var cfg = fc2.Editor;
                            // Works by position: target [A, B] merged into [B] inserts A at index
                            // 0 giving [A, B]; then B is found at index 1 and the editor's
                            // InheritPackage decides which node stays there.
                            for (var i = 0; i < fc.Children.Count; i++)
                            {
                                var c1 = fc.Children[i];
                                var j = fc2.Children.FindIndex(k => k.Name == c1.Name);
                                if (j < 0)
                                {
                                    fc2.Children.Insert(i, c1);
                                    c1.Parent = fc2;
                                }
                                else
                                {
                                    var c2 = fc2.Children[j];
                                    var t = cfg.InheritPackage(c1, c2);
                                    // InheritPackage may return the existing node; only a
                                    // different node replaces it and is reparented.
                                    if (t != c2)
                                    {
                                        fc2.Children[j] = t;
                                        t.Parent = fc2;
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (fc2.HasChildren)
                            {
                                // Copied to an array because RemoveChild modifies the list being
                                // walked.
                                foreach (var cc in fc2.Children.ToArray())
                                {
                                    fc2.RemoveChild(cc);
                                }
                            }
                            foreach (var cc in fc.Children)
                            {
                                fc2.AddChild(cc);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Depth-first walk that yields every child passing the predicate and descends into
        /// IFSeekable children whether or not they matched.
        /// </summary>
        private IEnumerable<FENode> AllChildren(FENode node, Func<FENode, bool> predicate)
        {
            foreach (var child in node.Children)
            {
                if (predicate(child))
                {
                    yield return child;
                }
                if (child is IFSeekable)
                {
                    foreach (var cc in AllChildren(child, predicate))
                    {
                        yield return cc;
                    }
                }
            }
        }

        /// <summary>
        /// Searches direct custom children only, with exact, case-sensitive name matching; returns
        /// null when none matches.
        /// </summary>
        public FCustomEntry FindCustom(string name)
        {
            foreach (var fc in Children.OfType<FCustomEntry>())
            {
                if (fc.Name == name)
                {
                    return fc;
                }
            }
            return null;
        }

        /// <summary>
        /// Walks category, component and action by name and returns null at the first missing
        /// level; any empty argument throws ArgumentNullException.
        /// </summary>
        public FActionEntry Find(string category, string component, string action)
        {
            if (string.IsNullOrEmpty(category))
            {
                throw new ArgumentNullException(string.Format(Resources.EXCEPTION_ARG_NULL, "FActionMap.Find", "category"));
            }
            if (string.IsNullOrEmpty(component))
            {
                throw new ArgumentNullException(string.Format(Resources.EXCEPTION_ARG_NULL, "FActionMap.Find", "component"));
            }
            if (string.IsNullOrEmpty(action))
            {
                throw new ArgumentNullException(string.Format(Resources.EXCEPTION_ARG_NULL, "FActionMap.Find", "action"));
            }
            FENode node = this.FindChildByName(category);
            if (node == null)
            {
                if (category == ReflectCategory)
                {
                    // The reflect category lives in Privates rather than in Children, and reading
                    // Privates creates it if it is missing.
                    node = this.Privates;
                }
                if (node == null)
                {
                    return null;
                }
            }
            node = node.FindChildByName(component);
            if (node == null)
            {
                return null;
            }
            // The cast throws InvalidCastException if the node found by name is not an
            // FActionEntry.
            return (FActionEntry)node.FindChildByName(action);
        }

        /// <summary>
        /// An empty category counts as none. The attribute's target must split into three names, or
        /// into two when a category is passed in, and a different count throws ArgumentException.
        /// For example, with category "Ui" a two-part split ["Grid", "Load"] becomes Find("Ui",
        /// "Grid", "Load").
        /// </summary>
        internal FActionEntry Find(FeatureAttachToAttribute attr, string cat = null)
        {
            if (attr == null)
            {
                throw new ArgumentNullException(string.Format(Resources.EXCEPTION_ARG_NULL, "FActionMap.Find", "attr"));
            }
            if (cat == "")
            {
                cat = null;
            }
            attr.Validate();
            string[] names = attr.SplitTarget();
            if (names == null || names.Length != (cat != null ? 2 : 3))
            {
                throw new ArgumentException(Resources.EXCEPTION_BINDING_TARGET_STRING_IS_INVALID);
            }
            if (cat != null)
            {
                return Find(cat, names[0], names[1]);
            }
            return Find(names[0], names[1], names[2]);
        }

        internal FDefinitionCategory AddDefinitioinCategory(string category)
        {
            return GetOrCreateForDefinition(category);
        }

        /// <summary>
        /// Returns the action category with exactly this name, or appends a new one to Children.
        /// </summary>
        internal FActionCategory GetOrCreateForExtension(string category)
        {
            foreach (var fc in Extensions)
            {
                if (string.Equals(fc.Name, category))
                {
                    return fc;
                }
            }
            var fc2 = new FActionCategory(this, category);
            Children.Add(fc2);
            return fc2;
        }

        /// <summary>
        /// An empty category maps to ReflectCategory; a new category is parented to this map and
        /// appended to the definition list, not to Children.
        /// </summary>
        public FDefinitionCategory GetOrCreateForDefinition(string category)
        {
            if (string.IsNullOrEmpty(category))
            {
                category = ReflectCategory;
            }
            foreach (var fc in definitions)
            {
                if (string.Equals(fc.Name, category))
                {
                    return fc;
                }
            }
            var fdc = new FDefinitionCategory(category) { Parent = this };
            definitions.Add(fdc);
            return fdc;
        }

        /// <summary>
        /// Looks up the entries indexed for the definition's target method, takes only the first of
        /// them, and returns its bindable with the same name. Returns null when there is no method,
        /// no list, an empty list or no such name.
        /// </summary>
        public FDefinitionEntry Find(IFDefintionNode node)
        {
            FDefinitionEntry fd = node.Definition;
            MethodInfo mi = fd.TargetMethod;
            if (mi == null)
            {
                return null;
            }
            List<FActionEntry> l;
            if (bindables.TryGetValue(mi, out l))
            {
                var fa = l.FirstOrDefault();
                if (fa == null)
                {
                    return null;
                }
                foreach (var fe in fa.Bindables)
                {
                    if (fe.Name == fd.Name)
                    {
                        return fe;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns null when the method has no indexed entries.
        /// </summary>
        public ICollection<FActionEntry> GetBindables(MemberInfo memberInfo)
        {
            var mi = Helper.GetMethod(memberInfo);
            List<FActionEntry> fas;
            bindables.TryGetValue(mi, out fas);
            return fas;
        }

        /// <summary>
        /// Keys are "category/component/name"; when two entries share a key, the later one replaces
        /// the earlier in the result.
        /// </summary>
        internal Dictionary<string, FActionEntry> ActionEntryToDictionary()
        {
            Dictionary<string, FActionEntry> dict = new Dictionary<string, FActionEntry>();
            foreach (var b in bindables.Values)
            {
                foreach (var fa in b)
                {
                    string key = String.Join("/", fa.Category, fa.Component, fa.Name);
                    dict[key] = fa;
                }
            }
            return dict;
        }

        /// <summary>
        /// Appends the entry to its method's list without a duplicate check, creating the list on
        /// first use.
        /// </summary>
        internal void AddBindable(FActionEntry action)
        {
            MethodInfo mi = action.TargetMethod;
            action.SetKey();
            List<FActionEntry> list;
            if (!bindables.TryGetValue(mi, out list))
            {
                list = new List<FActionEntry>();
                bindables[mi] = list;
            }
            list.Add(action);
        }

        /// <summary>
        /// Links the definition to the entries already indexed for its method, without duplicates.
        /// Entries added to the index later are not linked to it, so entries must be indexed before
        /// their definitions.
        /// </summary>
        internal void AddBindable(FDefinitionEntry node)
        {
            MethodInfo mi = node.TargetMethod;
            if (mi == null)
            {
                return;
            }
            List<FActionEntry> list;
            if (!bindables.TryGetValue(mi, out list))
            {
                list = new List<FActionEntry>();
                bindables[mi] = list;
            }
            foreach (var fa in list)
            {
                if (!fa.Bindables.Contains(node))
                {
                    fa.Bindables.Add(node);
                }
            }
        }

        /// <summary>
        /// Mirror of AddBindable: unlinks the definition from every entry indexed for its method,
        /// and does nothing when there is no method or no list.
        /// </summary>
        internal void RemoveBindable(FDefinitionEntry node)
        {
            MethodInfo mi = node.TargetMethod;
            if (mi == null)
            {
                return;
            }
            List<FActionEntry> list;
            if (!bindables.TryGetValue(mi, out list))
            {
                return;
            }
            foreach (var fa in list)
            {
                fa.Bindables.Remove(node);
            }
        }
        #region Serialization
        /// <summary>
        /// Serializer callback that forwards to the overridable handler, so derived maps can extend
        /// post-deserialization work.
        /// </summary>
        [OnDeserialized]
        private void CallOnDeserialized(StreamingContext context)
        {
            OnDeserialized(context);
        }

        protected virtual void OnDeserialized(StreamingContext context)
        {
            // DataContract deserialization runs no field initializers or constructors, so the
            // non-serialized index is null here and must be recreated.
            if (bindables == null)
            {
                bindables = new Dictionary<MethodInfo, List<FActionEntry>>();
            }
            foreach (var c in Definitions)
            {
                c.Parent = this;
            }
        }
        #endregion

        void ISupportInitialize.BeginInit()
        { }

        /// <summary>
        /// After designer initialization, relinks the children and sets this map as parent of its
        /// definition categories and privates; it reads the field so no empty privates set is
        /// created.
        /// </summary>
        void ISupportInitialize.EndInit()
        {
            LinkChildren();
            foreach (var c in Definitions)
            {
                c.Parent = this;
            }
            if (privates != null)
            {
                privates.Parent = this;
            }
        }

        /// <summary>
        /// For each custom entry whose editor syncs between modules, copies in the children that
        /// other maps' same-named customs have and this one lacks, then marks the entry dirty. The
        /// name dictionary stops a name from being copied twice when several maps have it, and it
        /// throws if this custom already has duplicate child names.
        /// </summary>
        internal void InitFrom(IEnumerable<FActionMap> maps)
        {
            var ms = maps.ToList();
            foreach (var c in Children)
            {
                if (c is FCustomEntry)
                {
                    var e = c as FCustomEntry;
                    if (e.Editor.SyncBetweenModule)
                    {
                        var dict = e.Children.ToDictionary(x => x.Name);
                        foreach (var m in maps)
                        {
                            var other = m.FindCustom(c.Name);
                            if (other == null)
                            {
                                continue;
                            }
                            foreach (var n in other.Children)
                            {
                                if (!dict.ContainsKey(n.Name))
                                {
                                    dict[n.Name] = n.CopyTo(this, e);
                                    e.InDirty = true;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resolves unbound definitions against an assembly. Methods are keyed
        /// "Namespace.Type.Method" and the first overload found wins. For example, type
        /// "App.Logic.Orders" with method "Save" gives "App.Logic.Orders.Save", which is the key a
        /// CodeInfo of namespace "App.Logic", class "Orders", method "Save" builds.
        /// </summary>
        public void Bind(Assembly targetAssembly)
        {
            var methods = AllLogicTypes(targetAssembly).SelectMany(t => AllLogicMethods(t)).ToList();
            Dictionary<string, MethodInfo> methodDict = new Dictionary<string, MethodInfo>();
            foreach (var mi in methods)
            {
                string key = mi.DeclaringType.FullName + "." + mi.Name;
                if (!methodDict.ContainsKey(key))
                {
                    methodDict.Add(key, mi);
                }
            }
            foreach (var cat in Definitions)
            {
                foreach (var entry in cat.Definitions)
                {
                    if (entry.IsReflected)
                    {
                        // 已经bind到了
                    }
                    else
                    {
                        // RefKey takes precedence over the code info; a definition with neither is
                        // left untouched.
                        string key = entry.RefKey;
                        if (key == null)
                        {
                            CodeInfo ci = entry.Code;
                            if(ci==null)
                            {
                                continue;
                            }
                            key = ci.NamespaceName + "." + ci.ClassName + "." + ci.MethodName;
                        }
                        MethodInfo mi;
                        if (methodDict.TryGetValue(key, out mi))
                        {
                            // On a match the code info is replaced by the reflected method and the
                            // key is stored.
                            entry.Code = null;
                            entry.Reflected = mi;
                            entry.RefKey = key;
                        }
                        else
                        {
                            // An unmatched definition also loses its code info, so a later Bind
                            // can only match it through its RefKey, if it has one.
                            entry.Code = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Lets each custom entry's editor prepare that entry.
        /// </summary>
        public void InitPackage()
        {
            foreach (var custom in Customs)
            {
                var editor = custom.Editor;
                editor.InitPackage(custom);
            }
        }

        /// <summary>
        /// Like MergeInto but additive. It keeps no saved reference actions and leaves
        /// reflect-category references in place. Actions merge in rebind mode and customs only gain
        /// missing children. It ends with MoveInto, so this map is emptied afterwards.
        /// </summary>
        public void Rebind(FActionMap map)
        {
            foreach (var cat in definitions)
            {
                map.GetOrCreateForDefinition(cat.Name);
            }
            foreach (var e in GetActionEntries())
            {
                if (e.HasBindings)
                {
                    RemoveAllBindings(e, false);
                }
            }
            MergeOptions(map);
            MergeActions(map, true);
            RebindCustoms(map);
            MoveInto(map);
        }

        /// <summary>
        /// Overwrites each matching custom's config and adds only the target's children whose names
        /// are not present here; ToDictionary throws if this map has two customs with the same
        /// name.
        /// </summary>
        private void RebindCustoms(FActionMap map)
        {
            var dict = Customs.ToDictionary(x => x.Name);
            foreach (var fc in map.Customs)
            {
                FCustomEntry fc2;
                if (dict.TryGetValue(fc.Name, out fc2))
                {
                    HashSet<string> set = new HashSet<string>();
                    if (fc2.HasChildren)
                    {
                        foreach (var c2 in fc2.Children)
                        {
                            set.Add(c2.Name);
                        }
                    }
                    fc2.Config = fc.Config;
                    foreach (var cc in fc.Children)
                    {
                        if (!set.Contains(cc.Name))
                        {
                            fc2.AddChild(cc);
                        }
                    }
                }
            }
        }

        private IEnumerable<Type> AllLogicTypes(Assembly assembly)
        {
            foreach (var t in assembly.GetTypes())
            {
                // Type.IsPublic is false for nested types, so only top-level public types in a
                // namespace containing ".Logic" and carrying FeatureBindAttribute (inherited
                // attributes included) are taken.
                if (t.IsPublic && t.Namespace != null && t.Namespace.Contains(".Logic"))
                {
                    var attrs = t.GetCustomAttributes(typeof(FeatureBindAttribute), true);
                    if (attrs != null && attrs.Length > 0)
                    {
                        yield return t;
                    }
                }
            }
        }

        private IEnumerable<MethodInfo> AllLogicMethods(Type type)
        {
            // Instance methods of any visibility that the type declares itself, including property
            // accessors; inherited methods are skipped by the DeclaringType check.
            foreach (var mi in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (mi.DeclaringType != type)
                {
                    continue;
                }
                yield return mi;
            }
        }

        private FActionEntry FindEntry(string path, bool throwOnError = false)
        {
            // Splits on '/' and trims each part, so "Cat / Comp / Run" looks up "Cat", "Comp",
            // "Run"; a path with fewer than three parts throws IndexOutOfRangeException.
            var names = path.Split('/').Select(x => x.Trim()).ToArray();
            FActionEntry fa = Find(names[0], names[1], names[2]);
            if (fa == null)
            {
                // When not throwing, the miss is only logged and null is returned.
                ThrowOrLog("not found entry : " + path, throwOnError);
            }
            return fa;
        }

        /// <summary>
        /// Walks the tree (category, component, entry) rather than the bindables index, so it also
        /// reaches entries that were never indexed.
        /// </summary>
        private IEnumerable<FActionEntry> AllActionEntry()
        {
            foreach (var ac in Children.OfType<FActionCategory>())
            {
                foreach (var acc in ac.Children.OfType<FActionComponent>())
                {
                    foreach (var acce in acc.Children.OfType<FActionEntry>())
                    {
                        yield return acce;
                    }
                }
            }
        }

        /// <summary>
        /// Duplicate rule for FixIt's index: a referenced old definition is kept and the new one
        /// ignored; otherwise the old one is detached from the tree and the new one takes its
        /// place.
        /// </summary>
        private bool DoDupFilter(FDefinitionEntry oldEntry, FDefinitionEntry newEntry)
        {
            if (oldEntry.HasReferences)
            {
                return true;
            }
            oldEntry.Remove();
            return false;
        }

        /// <summary>
        /// Indexes all definitions by category and name, then repoints action bindings and
        /// bindables whose definition has no parent to the indexed definition of the same name. The
        /// lookup uses the action's component as the first key, and the method returns true if
        /// anything was repointed.
        /// </summary>
        public bool FixIt()
        {
            var dict = new Str2Dictionary<FDefinitionEntry>(DoDupFilter);
            // Each category's definitions are copied to an array because the duplicate filter can
            // remove entries from them during the walk.
            Definitions.SelectMany(x => x.Definitions.ToArray()).ForEach(x => {
                dict.Add(x.Category, x.Name, x);
            });
            var changed = false;
            foreach (var fa in AllActionEntry())
            {
                if (fa.HasBindings)
                {
                    foreach (var fdr in fa.Bindings)
                    {
                        var fdn = fdr.Definition;
                        if (fdn != null && fdn.Parent == null)
                        {
                            fdn = dict.Find(fa.Component, fdn.Name);
                            if (fdn != null)
                            {
                                fdr.Definition = fdn;
                                // The binding is also registered as a reference on the new
                                // definition, which keeps both sides of the link consistent.
                                fdn.AddReference(fdr);
                                changed = true;
                            }
                        }
                    }
                }
                if (fa.HasBindables)
                {
                    for (var j = 0; j < fa.Bindables.Count; j++)
                    {
                        var fdn = fa.Bindables[j];
                        if (fdn.Parent == null)
                        {
                            fdn = dict.Find(fa.Component, fdn.Name);
                            if (fdn != null)
                            {
                                // Bindables are replaced in place by index, so the list keeps its
                                // order and length.
                                fa.Bindables[j] = fdn;
                                changed = true;
                            }
                        }
                    }
                }
            }
            return changed;
        }
        #region Nastd
        /// <summary>
        /// Dictionary of lists; Add with a single value appends it to the key's list, creating the
        /// list on first use.
        /// </summary>
        class MultiValueDictionary<Key, Value> : Dictionary<Key, List<Value>>
        {
            public void Add(Key key, Value value)
            {
                List<Value> values;
                if (!TryGetValue(key, out values))
                {
                    values = new List<Value>();
                    // values is a List, so this resolves to the base Dictionary.Add, not to the
                    // single-value overload.
                    Add(key, values);
                }
                values.Add(value);
            }
        }
        /// <summary>
        /// Two-level string map. An empty first key maps to ReflectCategory in both Add and Find,
        /// and Find returns the default value when either level is missing.
        /// </summary>
        class Str2Dictionary<Value> : Dictionary<string, Dictionary<string, Value>>
        {
            Func<Value, Value, bool> dupFilter;
            public Str2Dictionary(Func<Value, Value, bool> dupFilter = null)
            {
                this.dupFilter = dupFilter;
            }
            public void Add(string key1, string key2, Value value)
            {
                if (string.IsNullOrEmpty(key1))
                {
                    key1 = ReflectCategory;
                }
                Dictionary<string, Value> keys;
                if (!TryGetValue(key1, out keys))
                {
                    keys = new Dictionary<string, Value>();
                    Add(key1, keys);
                }
                Value ov;
                if(keys.TryGetValue(key2, out ov))
                {
                    // When the filter returns true the existing value is kept; with no filter, or
                    // a false result, the new value overwrites it.
                    if(dupFilter!=null)
                    {
                        if(dupFilter(ov,value))
                        {
                            return;
                        }
                    }
                }
                keys[key2] = value;
            }

            public Value Find(string key1, string key2)
            {
                if (string.IsNullOrEmpty(key1))
                {
                    key1 = ReflectCategory;
                }
                Dictionary<string, Value> keys;
                Value value;
                if(TryGetValue(key1,out keys))
                {
                    if(keys.TryGetValue(key2,out value))
                    {
                        return value;
                    }
                }
                return default(Value);
            }
        }
        #endregion

        /// <summary>
        /// The by-reference bool type, as used for ref and out bool parameters.
        /// </summary>
        private static Type boolRef = typeof(bool).MakeByRefType();
    }

}
