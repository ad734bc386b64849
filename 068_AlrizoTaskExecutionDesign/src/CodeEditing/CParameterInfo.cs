using System;
using System.Reflection;

namespace Alrizo.Task.Execution.Design.CodeEditing
{
    [Serializable]
    public class CParameterInfo : IParameterInfo
    {
        public CParameterInfo(string name, ITypeInfo type)
        {
            this.Name = name;
            this.Type = type;
            // Parameters built by name are always passed by value.
            Kind = ParameterType.Value;
        }

        public CParameterInfo(string name, string clrType) : this(name, new CTypeInfo(clrType)) { }

        public CParameterInfo(ParameterInfo clr) 
        {
            this.Name = clr.Name;
            this.Type = CTypeInfo.Create(clr.ParameterType);
            // Out and in parameters are by-ref types too, so IsOut and IsIn have to be checked
            // before IsByRef or they would become Ref.
            if (clr.IsOut) Kind = ParameterType.Out; else
                if (clr.IsIn) Kind = ParameterType.In; else
                    if (clr.ParameterType.IsByRef) Kind = ParameterType.Ref; else
                        Kind = ParameterType.Value;
        }

        public ParameterType Kind { get; set; }

        public string Name { get; set; }

        public ITypeInfo Type { get; set; }
    }
}
