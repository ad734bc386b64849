using System;
using System.Collections.Generic;
using System.Reflection;
using Alrizo.Task.Execution.Design.CodeEditing;
using Alrizo.Task.Execution.Design.Extension;
using Alrizo.Task.Execution.Design.Projects;

namespace AlrizoStudio
{
    /// <summary>
    /// The extension helper of a map of the project (<see cref="ShellProject.GetHelper"/>): the map's definition
    /// categories (the handlers that the editors list and add) and the project's services. The shell keeps no code
    /// of the project, so what writes, renames or shows code is not offered.
    /// </summary>
    internal sealed class ShellExtensionHelper : IFExtensionHelper
    {
        private readonly ShellProject project;
        private readonly FActionMap map;

        public ShellExtensionHelper(ShellProject project, FActionMap map)
        {
            this.project = project;
            this.map = map;
        }

        public object GetService(Type serviceType) => project.GetService(serviceType);

        public FDefinitionCategory AddDefinitionCategory(string name) => map.GetOrCreateForDefinition(name);

        public string GetNameSpace() => project.GetNameSpace();

        private static NotSupportedException NoCode() => new NotSupportedException("AlrizoStudio keeps no code of the project: methods are neither written nor shown.");

        public ICodeService CodeService => throw NoCode();
        public IMethodInfo CreateMethodInfo(MethodInfo mi, string className, string methodName, IAttributeInfo[] attrs = null) => throw NoCode();
        public CodeInfo AddMethod(IMethodInfo method, string summary = null) => throw NoCode();
        public void RefactorMethod(IMethodInfo method, ICodeInfo code, string newName, string summary = null) => throw NoCode();
        public void NavigateMethod(VProjectItem vitem, string path, IMethodInfo method) => throw NoCode();
        public void NavigateMethod(string path, IMethodInfo method) => throw NoCode();
        public void UpdateMethod(string path, IMethodInfo method) => throw NoCode();
        public bool ViewSource(IFDefintionNode node) => throw NoCode();
        public IEnumerable<ICodeInfo> GetCompitableMethods(IMethodInfo method, string className) => throw NoCode();
        public IAttributeInfo[] GetFeatureAttachToAttribute(string fca, string fco, string fe) => throw NoCode();
        public IAttributeInfo[] GetGroupAttribute(string group) => throw NoCode();
        public FDefinitionEntry AddDefinition(FDefinitionEntry definition, bool copy = false) => throw new NotSupportedException();
        public IEnumerable<string> GetCategoryList() => throw new NotSupportedException();
        public IEnumerable<string> GetConditions() => throw new NotSupportedException();
        public void ModifyCode(IFDefintionNode node, string newName) => throw NoCode();
        public bool CanDeleteCode(IFDefintionNode node) => throw NoCode();
        public IEnumerable<FENode> GetBindables(FActionEntry entry) => throw new NotSupportedException();
        public void AddCode(FCustomProjectItem parent, IFDefintionNode node) => throw NoCode();
    }
}
