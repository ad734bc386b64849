using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Alrizo.Task.Execution.Design.Extension
{
    /// <summary>
    /// A node of an extension map (.femap, data class root, config map): a name, a description, an
    /// order, a parent and, for containers, a list of children.
    /// </summary>
    [Serializable]
    [DataContract]
    public abstract class FENode : IFNode
    {
        private string name;
        private string description;

        [NonSerialized]
        private FENode parent;

        private List<FENode> children;

        protected FENode()
        {
        }

        protected FENode(string name, FENode parent = null)
        {
            this.name = name;
            this.parent = parent;
        }

        [DataMember]
        [DefaultValue(null)]
        public virtual string Name
        {
            get { return name; }
            set { name = value; }
        }

        [DataMember]
        [DefaultValue(null)]
        public virtual string Description
        {
            get { return description; }
            set { description = value; }
        }

        [DataMember]
        [DefaultValue(0)]
        public int Order { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [JsonIgnore]
        public string Key { get; protected set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [JsonIgnore]
        [IgnoreDataMember]
        public FENode Parent
        {
            get { return parent; }
            set { parent = value; }
        }

        IFNode IFNode.Parent
        {
            get { return parent; }
        }

        /// <summary>
        /// The children of a container node; null for a leaf.
        /// </summary>
        [DataMember]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [JsonConverter(typeof(FENodeCollectionJsonSerializer))]
        [DefaultValue(null)]
        public List<FENode> Children
        {
            get { return children; }
            set { children = value; }
        }

        /// <summary>
        /// Parent links are not stored, so a loaded node points its children back at itself.
        /// </summary>
        [OnDeserialized]
        private void RelinkChildrenOnDeserialized(StreamingContext context)
        {
            if (children == null) return;
            foreach (var child in children)
                if (child != null)
                    child.parent = this;
        }

        public bool HasChildren
        {
            get { return children != null && children.Count > 0; }
        }

        /// <summary>
        /// The topmost node of the map.
        /// </summary>
        [JsonIgnore]
        public FENode Root
        {
            get
            {
                FENode node = this;
                while (node.parent != null) node = node.parent;
                return node;
            }
        }

        [JsonIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IsActive { get; set; }

        /// <summary>
        /// Changed since the map was loaded or saved.
        /// </summary>
        [JsonIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool InDirty { get; set; }

        [JsonIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object Tag { get; set; }

        public virtual bool IsDisabled { get { return false; } }
        public virtual bool IsMandatory { get { return false; } }
        public virtual bool IsImplemented { get { return HasChildren; } }
        public virtual bool IsFolderable { get { return false; } }
        public virtual bool SyncBetweenModule { get { return false; } }
        public virtual Type NodeType { get { return GetType(); } }

        public virtual bool CanAddItem { get { return false; } }
        public virtual bool CanUnbind { get { return false; } }
        public virtual bool CanDelete { get { return false; } }
        public virtual bool CanOpen { get { return false; } }
        public virtual bool CanEditProperties { get { return false; } }
        public virtual bool CanRename { get { return false; } }
        public virtual bool CanActivate { get { return false; } }
        public virtual bool ShowAllways { get { return false; } }

        /// <summary>
        /// The key of the document item this node stands for (the map name, "map/category", ...).
        /// </summary>
        internal virtual object DocItem { get { return parent != null ? parent.DocItem : Name; } }

        protected void SetAsContainer()
        {
            if (children == null)
                children = new List<FENode>();
        }

        /// <summary>
        /// Points every child back at this node, and ends the batch initialization of children
        /// that take one (after loading).
        /// </summary>
        protected void LinkChildren()
        {
            LinkChildren(children);
        }

        /// <summary>
        /// As <see cref="LinkChildren()"/>, for nodes that the node keeps besides its children.
        /// </summary>
        protected void LinkChildren(IEnumerable<FENode> nodes)
        {
            if (nodes == null) return;
            foreach (var child in nodes)
            {
                if (child == null) continue;
                child.parent = this;
                if (child is ISupportInitialize si)
                    si.EndInit();
                else if (child is IFSupportInitialize fsi)
                    fsi.EndInit();
            }
        }

        public FENode FindChildByName(string name)
        {
            if (children == null) return null;
            return children.FirstOrDefault(c => c != null && c.Name == name);
        }

        public T FindChildByName<T>(string name) where T : FENode
        {
            if (children == null) return null;
            return children.OfType<T>().FirstOrDefault(c => c.Name == name);
        }

        /// <summary>
        /// The list of children itself (made when missing), for sorting and searching in place.
        /// </summary>
        protected List<FENode> InnerList
        {
            get
            {
                SetAsContainer();
                return children;
            }
        }

        public virtual void AddChild(FENode node, bool setParent = true)
        {
            SetAsContainer();
            children.Add(node);
            if (setParent)
                node.parent = this;
        }

        public virtual void InsertChild(int index, FENode node, bool setParent = true)
        {
            SetAsContainer();
            children.Insert(index, node);
            if (setParent)
                node.parent = this;
        }

        public virtual void RemoveChild(FENode node)
        {
            if (children != null && children.Remove(node) && node.parent == this)
                node.parent = null;
        }

        public virtual int IndexOf(FENode node)
        {
            return children == null ? -1 : children.IndexOf(node);
        }

        /// <summary>
        /// Takes this node out of its parent.
        /// </summary>
        public void Remove()
        {
            if (parent != null)
                parent.RemoveChild(this);
        }

        public virtual void SortChildren()
        {
            if (children != null)
                children.Sort(FENodeComparer.Order);
        }

        public virtual void SortChildren(Comparison<FENode> comparison)
        {
            if (children != null)
                children.Sort(comparison);
        }

        /// <summary>
        /// The names from the root down to this node joined by "/", from level <paramref name="atLevel"/>
        /// (0 is the root).
        /// </summary>
        public string GetPath(int atLevel = 1)
        {
            var names = new List<string>();
            for (var node = this; node != null; node = node.parent)
                names.Insert(0, node.Name);
            return string.Join("/", names.Skip(Math.Min(atLevel, names.Count - 1)));
        }

        public virtual string GetIconPath()
        {
            return null;
        }

        public virtual string GetSelectedIconPath()
        {
            return GetIconPath();
        }

        /// <summary>
        /// Whether the node is written out when its map is saved.
        /// </summary>
        protected internal virtual bool CanXmlSerializable()
        {
            return true;
        }

        /// <summary>
        /// A container is written only when one of its children is.
        /// </summary>
        protected bool CanXmlSerializableWithChildren()
        {
            return HasChildren && children.Any(c => c != null && c.CanXmlSerializable());
        }

        public virtual Type GetDesignerViewType()
        {
            return GetDesignerViewType(GetType());
        }

        /// <summary>
        /// The view named by the type's <see cref="FEDesignerViewAttribute"/>, or null.
        /// </summary>
        public Type GetDesignerViewType(Type type)
        {
            if (type == null) return null;
            var attribute = type.GetCustomAttributes(typeof(FEDesignerViewAttribute), true)
                .OfType<FEDesignerViewAttribute>().FirstOrDefault();
            return attribute == null ? null : attribute.ViewType;
        }

        /// <summary>
        /// A copy of this node and its children, with no parent.
        /// </summary>
        public virtual FENode Clone()
        {
            var copy = (FENode)MemberwiseClone();
            copy.parent = null;
            if (children != null)
            {
                copy.children = new List<FENode>(children.Count);
                foreach (var child in children)
                {
                    var c = child.Clone();
                    c.parent = copy;
                    copy.children.Add(c);
                }
            }
            return copy;
        }

        public virtual FENode CopyTo(FActionMap map, FENode parent)
        {
            var copy = Clone();
            if (parent != null)
                parent.AddChild(copy);
            return copy;
        }

        /// <summary>
        /// Takes over into <paramref name="node"/> the children it lacks (matched by name).
        /// </summary>
        public virtual void MergeInto(FENode node, bool isDomainProject, bool inherit = false)
        {
            if (node == null || children == null) return;
            foreach (var child in children)
            {
                var found = node.FindChildByName(child.Name);
                if (found == null)
                    node.AddChild(child.Clone());
                else
                    child.MergeInto(found, isDomainProject, inherit);
            }
        }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// A node whose children are searched when the map looks for nodes below it.
    /// </summary>
    public interface IFSeekable
    {
    }

    /// <summary>
    /// Names the designer view (a type name) that edits the node or item it marks.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class FEDesignerViewAttribute : Attribute
    {
        public FEDesignerViewAttribute(string viewTypeName)
        {
            ViewTypeName = viewTypeName;
        }

        public FEDesignerViewAttribute(Type viewType)
        {
            ViewTypeName = viewType?.AssemblyQualifiedName;
        }

        public string ViewTypeName { get; private set; }

        /// <summary>
        /// The view type, or null when its assembly is not loaded.
        /// </summary>
        public Type ViewType
        {
            get { return string.IsNullOrEmpty(ViewTypeName) ? null : Type.GetType(ViewTypeName, false); }
        }
    }

    /// <summary>
    /// Gives, on a component assembly, the resources that hold the localized descriptions of its
    /// actions (looked up by the description text).
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
    public sealed class FELocalizedAttribute : Attribute
    {
        private System.Resources.ResourceManager resources;

        public FELocalizedAttribute(Type resourceSource)
        {
            ResourceSource = resourceSource;
        }

        public Type ResourceSource { get; private set; }

        /// <summary>
        /// The localized text of <paramref name="key"/>, or null when the resources have none.
        /// </summary>
        public string GetString(string key)
        {
            if (ResourceSource == null || string.IsNullOrEmpty(key)) return null;
            resources = resources ?? new System.Resources.ResourceManager(ResourceSource);
            try
            {
                return resources.GetString(key);
            }
            catch (System.Resources.MissingManifestResourceException)
            {
                return null;
            }
        }
    }

    /// <summary>
    /// Marks a custom editor (of an FCustomEntry) and gives the icon of its node.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class FECustomNodeAttribute : Attribute
    {
        public string IconPath { get; set; }
    }
}
