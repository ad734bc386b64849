using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Alrizo.Expressions;
using Alrizo.Studio.UIComponents;
using Alrizo.Studio.UIComponents.DataSchema;
using Alrizo.Studio.UIComponents.ExpressionBuilder;
using Alrizo.Studio.UIComponents.Interfaces;

namespace Alrizo.Task.Execution.Design.UIComponents
{
    /// <summary>
    /// What the expression builder of a designer view offers: the variables the view adds (each
    /// with the public properties of its type), and the code placed before and after the
    /// expression when it is compiled.
    /// </summary>
    public partial class ExpressionBuilderHost : IExpressionBuilderHost
    {
        private readonly IServiceProvider serviceProvider;
        private readonly List<KeyValuePair<string, Type>> variables = new List<KeyValuePair<string, Type>>();

        public ExpressionBuilderHost(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
            Options = new ExpressionBuilderOptions();
        }

        public ExpressionBuilderOptions Options { get; private set; }

        public string HeaderCode { get; set; }

        public string FooterCode { get; set; }

        public IEnumerable<KeyValuePair<string, Type>> Variables { get { return variables; } }

        /// <summary>
        /// Adds (or retypes) a variable that expressions may use.
        /// </summary>
        public void AddVariable(string name, Type type)
        {
            variables.RemoveAll(v => v.Key == name);
            variableClasses.Remove(name);
            variables.Add(new KeyValuePair<string, Type>(name, type));
        }

        /// <summary>
        /// Adds a variable of a class of the project (one that exists only in the model's own code, so
        /// it has no type here to show the properties of).
        /// </summary>
        public void AddVariable(string name, Alrizo.Task.Execution.Design.DataModel.FDataClassItem item)
        {
            AddVariable(name, (Type)null);
            variableClasses[name] = item?.Name;
        }

        private readonly Dictionary<string, string> variableClasses = new Dictionary<string, string>();

        /// <summary>
        /// The project class of a variable added as one, else null.
        /// </summary>
        public string GetVariableClass(string name)
        {
            return variableClasses.TryGetValue(name, out var className) ? className : null;
        }

        /// <summary>
        /// The assemblies that the expression's code is compiled against.
        /// </summary>
        public IList<string> AssemblyReferences { get; } = new List<string>();

        public void AddAssemblyReference(string path)
        {
            if (!string.IsNullOrEmpty(path) && !AssemblyReferences.Contains(path))
                AssemblyReferences.Add(path);
        }

        public object GetService(Type serviceType)
        {
            if (serviceType == typeof(IExpressionBuilderHost))
                return this;
            return serviceProvider?.GetService(serviceType);
        }

        public ExpressionContext CreateExpressionContext()
        {
            return new ExpressionContext();
        }

        public IEnumerable<string> GetParameters()
        {
            return variables.Select(v => v.Key);
        }

        public IEnumerable<IDataSchemaElement> GetDataSchema()
        {
            return Enumerable.Empty<IDataSchemaElement>();
        }

        public IEnumerable<IDataSchemaElement> GetVariableSchema()
        {
            return variables.Select(v => (IDataSchemaElement)new SchemaElement(v.Key, v.Key, v.Value, 0));
        }

        /// <summary>
        /// A variable, or a property below it, in the variables tree.
        /// </summary>
        private sealed class SchemaElement : IDataSchemaElement
        {
            private readonly Type type;
            private readonly int depth;

            public SchemaElement(string text, string expression, Type type, int depth)
            {
                Text = text;
                Expression = expression;
                this.type = type;
                this.depth = depth;
            }

            public string Expression { get; private set; }
            public string Text { get; private set; }
            public string ToolTipText { get { return type == null ? Expression : Expression + " : " + type.Name; } }
            public object Tag { get { return type; } }
            public int ImageIndex { get { return depth == 0 ? 0 : 1; } }
            public int SelectedImageIndex { get { return ImageIndex; } }
            public bool IsExpanded { get { return false; } }
            public bool IsSelected { get { return false; } }
            public DragDropEffects AllowedEffects { get { return DragDropEffects.Copy; } }
            public IContextMenuProvider ContextMenuProvider { get { return null; } }

            /// <summary>
            /// The public properties of the type (two levels deep).
            /// </summary>
            public IEnumerable<ITreeNode> Nodes
            {
                get
                {
                    if (type == null || depth >= 2 || type.IsPrimitive || type == typeof(string))
                        return Enumerable.Empty<ITreeNode>();
                    return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                        .Where(p => p.GetIndexParameters().Length == 0)
                        .Select(p => (ITreeNode)new SchemaElement(p.Name, Expression + "." + p.Name, p.PropertyType, depth + 1));
                }
            }
        }
    }
}
