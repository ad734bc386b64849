using System;
using System.IO;
using Alrizo.Task.Framework;
using Alrizo.Task.Model;
using Xunit;

namespace Alrizo.Tests.Studio
{
    public class ExecTaskTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "ex-" + Guid.NewGuid().ToString("N"));

        public ExecTaskTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        /// <summary>
        /// A model whose target is ExecTask and has no configuration file runs a script with the
        /// experiment's arguments, which reach the script one by one.
        /// </summary>
        [Fact]
        public void ModelRunsItsScriptWithTheArgumentsThroughExecTask()
        {
            if (Environment.OSVersion.Platform != PlatformID.Unix)
                return;
            var script = Path.Combine(dir, "args.sh");
            File.WriteAllText(script, "#!/bin/sh\necho \"$#:$1,$2,$3\" > \"" + Path.Combine(dir, "seen.txt") + "\"\n");
            // ExecTask's own chmod goes through sudo, which this machine may lack.
            System.Diagnostics.Process.Start("chmod", "+x \"" + script + "\"").WaitForExit();
            var exec = typeof(ExecTask);
            var model = new ModelEngine("Script", new TargetDefinition
            {
                Title = "Exec",
                AssemblyName = exec.Assembly.GetName().Name,
                TypeName = exec.FullName,
                PrivatePath = Path.GetDirectoryName(exec.Assembly.Location)
            });
            var experiment = model.AddExperiment("Run1");
            experiment.Arguments[ExecTask.PropertyCommand] = script;
            experiment.Arguments[ExecTask.PropertyArguments] = "one two three";
            ModelEngine.Save(Path.Combine(dir, "Script.vmodel"), model);

            experiment.Run(new TaskService(dir), null, TaskIsolation.InProcess, false);

            Assert.Equal("3:one,two,three", File.ReadAllText(Path.Combine(dir, "seen.txt")).Trim());
        }
    }
}
