using System;
using System.Collections.Generic;
using Alrizo.NLog;
using Alrizo.Text;
using NLog;
using Xunit;

namespace Alrizo.Tests.Studio
{
    public class LogTextTests
    {
        [Fact]
        public void TemplateExpandsFromValuesThenGlobals()
        {
            StringExpander.RegisterGlobals(new Dictionary<string, object> { ["studio1-dir"] = "logs" });
            var values = new Dictionary<string, object> { ["model_name"] = "M1", ["now"] = new DateTime(2024, 3, 5, 9, 0, 0) };

            var text = StringExpander.Expand("${studio1-dir}/${model_name}_${now:yyyyMMddHHmmss}_${unknown}", values);

            Assert.Equal("logs/M1_20240305090000_${unknown}", text);
        }

        [Fact]
        public void NLogMzRendererWritesARegisteredValue()
        {
            StringExpander.RegisterGlobals(new Dictionary<string, object> { ["studio1-run"] = 12.345 });
            global::NLog.LogManager.Setup().SetupExtensions(s => s.RegisterLayoutRenderer<AlrizoLayoutRender>("mz"));
            global::NLog.Layouts.Layout layout = "[${mz:studio1-run:format=F1}][${mz:studio1-none}]";

            Assert.Equal("[12.3][]", layout.Render(global::NLog.LogEventInfo.CreateNullEvent()));
        }
    }
}

namespace Alrizo.Tests.Studio
{
    public class LogDBTargetTests
    {
        [Fact]
        public void TargetMatchesLoggerNamesByItsConditionOnlyWhenEnabled()
        {
            var target = new Alrizo.Diagnostics.LogDBTarget { LoggerName = "Alrizo.Task", Condition = "startswith", Enabled = true };
            Assert.True(target.IsMatched("Alrizo.Task.Runner"));
            Assert.False(target.IsMatched("Other.Alrizo.Task"));

            target.Enabled = false;
            Assert.False(target.IsMatched("Alrizo.Task.Runner"));
        }
    }
}
