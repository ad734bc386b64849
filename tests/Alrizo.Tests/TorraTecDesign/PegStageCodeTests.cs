using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.IO;
using System.Linq;
using Alrizo.Task.Execution.Design.Extension;
using Alrizo.TorraTec.Design;
using Microsoft.CSharp;
using Xunit;

namespace Alrizo.Tests.TorraTecDesign
{
    public class PegStageCodeTests
    {
        [Fact]
        public void EachStageBecomesARulePresetOfItsRulesInOrderAndItsOptions()
        {
            var entry = new FCustomEntry(typeof(PegStageEditor), "Stages");
            var rules = new FDefinitionCategory("Rules");
            var main = new PegStageInstance("Main");
            main.AddChild(new PegRuleInstance(new FDefinitionEntry(rules, "ByDueDate")));
            main.AddChild(new PegRuleInstance(new FDefinitionEntry(rules, "ByPriority")));
            main.Option.Values["MaxLots"] = 3;
            entry.AddChild(main);

            var code = Render(new PegStageEditor().Generate(new NoServices(), entry, "Fab").Single());

            Assert.Contains("RegisterInstance<Alrizo.RuleFlow.IRulePreset>(this.CreateMain());", code);
            var byDueDate = code.IndexOf("list.Add(\"ByDueDate\");", StringComparison.Ordinal);
            Assert.True(byDueDate > 0);
            Assert.True(code.IndexOf("list.Add(\"ByPriority\");", StringComparison.Ordinal) > byDueDate);
            Assert.Contains("props.Set(\"MaxLots\", 3);", code);
            Assert.Contains("return new Alrizo.RuleFlow.RulePreset(\"Main\", list, props);", code);
        }

        private static string Render(CodeTypeDeclaration type)
        {
            using (var writer = new StringWriter())
            {
                new CSharpCodeProvider().GenerateCodeFromType(type, writer, new CodeGeneratorOptions());
                return writer.ToString();
            }
        }

        private sealed class NoServices : IServiceProvider
        {
            public object GetService(Type serviceType) => null;
        }
    }
}
