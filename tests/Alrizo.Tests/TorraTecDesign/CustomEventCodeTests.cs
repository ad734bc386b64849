using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.IO;
using System.Linq;
using Alrizo.Simulation.Engine;
using Alrizo.Task.Execution.Design.Extension;
using Alrizo.TorraTec.Design;
using Alrizo.TorraTec.Simulation;
using Microsoft.CSharp;
using Xunit;

namespace Alrizo.Tests.TorraTecDesign
{
    public class CustomEventCodeTests
    {
        [Fact]
        public void ConfigureRegistersEachActiveEventWithItsChangedSettingsAndHandler()
        {
            var entry = new FCustomEntry(typeof(CustomEventEditor), "CustomEvents");
            var shift = new CustomEventInstance("Shift") { Priority = 3, FireAtStart = true, Timing = CalendarEventAt.AtEnd };
            var handlers = new FDefinitionCategory("Events");
            var run = shift.Children.OfType<CustomEventNode>().Single(n => n.Name == "Run");
            run.Method = new FDefinitionEntry(handlers, "OnShift") { Reflected = typeof(ShiftHandlers).GetMethod(nameof(ShiftHandlers.OnShift)) };
            entry.AddChild(shift);
            entry.AddChild(new CustomEventInstance("Off") { Disabled = true });

            var code = Render(new CustomEventEditor().Generate(new CodeGenHelper(), entry, "Fab").Single());

            Assert.Contains("class CustomEventsImpl : IModelConfigurable", code);
            Assert.Contains("RegisterInstance<Alrizo.TorraTec.Simulation.ICalendarEvent>(this.CreateShift());", code);
            Assert.DoesNotContain("CreateOff", code);
            Assert.Contains("evt.Priority = 3;", code);
            Assert.Contains("evt.FireAtStart = true;", code);
            Assert.Contains("evt.Timing = Alrizo.TorraTec.Simulation.CalendarEventAt.AtEnd;", code);
            // Settings left at their defaults are not written.
            Assert.DoesNotContain("evt.StartBoundary", code);
            Assert.DoesNotContain("evt.Duration", code);
            Assert.Contains("evt.RunAction = this.fpShiftHandlers.OnShift;", code);
            Assert.DoesNotContain("evt.InitializeAction", code);
        }

        private static string Render(CodeTypeDeclaration type)
        {
            using (var writer = new StringWriter())
            {
                new CSharpCodeProvider().GenerateCodeFromType(type, writer, new CodeGeneratorOptions());
                return writer.ToString();
            }
        }

        public class ShiftHandlers
        {
            public void OnShift(ICalendarEvent evt, DateTime now) { }
        }

        private sealed class CodeGenHelper : IServiceProvider, ICustomCodeGenHelper
        {
            public object GetService(Type serviceType) => null;
            public bool HasPackage() => false;
            public string GetPkgModuleClass(string name) => null;
            public bool IsBuildPkg => false;
        }
    }
}
