using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using Alrizo.Serialization.Binary;
using Alrizo.Task.Framework;
using Xunit;

namespace Alrizo.Tests.Services
{
    /// <summary> Doubles its "value" argument. </summary>
    public class DoublingTask : SimpleTask
    {
        protected override void DoInit()
        {
        }

        protected override object DoRun()
        {
            return Helpers.GetValue<int>(Context.Arguments, "value") * 2;
        }
    }

    public class LegacyBridgeTests
    {
        private const int Execute = 0, ReturnException = 5, ReturnValue = 6;

        private static void WriteFrame(Stream pipe, int type, int number, object payload)
        {
            var body = new MemoryStream();
            var writer = new BinaryWriter(body);
            writer.Write(type);
            writer.Write(number);
            writer.SerializeValue(payload);
            var bytes = body.ToArray();
            pipe.Write(BitConverter.GetBytes(bytes.Length), 0, 4);
            pipe.Write(bytes, 0, bytes.Length);
            pipe.Flush();
        }

        private static (int type, int number, object payload) ReadFrame(Stream pipe)
        {
            var header = new byte[4];
            Assert.Equal(4, pipe.Read(header, 0, 4));
            var body = new byte[BitConverter.ToInt32(header, 0)];
            for (int read = 0; read < body.Length;)
            {
                var n = pipe.Read(body, read, body.Length - read);
                Assert.True(n > 0);
                read += n;
            }
            var reader = new BinaryReader(new MemoryStream(body));
            return (reader.ReadInt32(), reader.ReadInt32(), reader.DeserializeValue());
        }

        [Fact]
        public void Bridge_RunsTheRequestedJob_AndReturnsItsResult()
        {
            var folder = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
            var targets = Path.Combine(folder, "Targets");
            Directory.CreateDirectory(targets);
            var targetFile = Path.Combine(targets, "services2-doubling.vtarget");
            var definition = new TargetDefinition
            {
                Title = "services2-doubling",
                AssemblyName = typeof(DoublingTask).Assembly.FullName,
                TypeName = typeof(DoublingTask).FullName
            };
            definition.ExtendedProperties[KnownKeys.UseHostProgram] = false;
            definition.SaveXml(targetFile);

            var pipeName = "services2-bridge-" + Guid.NewGuid().ToString("N");
            var exe = Path.Combine(folder, "Alrizo.LegacyBridge.exe");
            var onMono = Type.GetType("Mono.Runtime") != null;
            var args = $"host {folder} instance-1 {pipeName} 0 none.config";
            var start = new ProcessStartInfo(onMono ? "mono" : exe, onMono ? "\"" + exe + "\" " + args : args)
            {
                UseShellExecute = false,
                WorkingDirectory = folder
            };
            using (var bridge = Process.Start(start))
            {
                try
                {
                    using (var pipe = new NamedPipeClientStream(".", pipeName, PipeDirection.InOut))
                    {
                        pipe.Connect(30000);
                        WriteFrame(pipe, Execute, 1, new Dictionary<string, object>
                        {
                            ["JobType"] = "services2-doubling",
                            ["JobKeyName"] = "job-1",
                            ["TriggerKeyName"] = "trigger-1",
                            ["FireTime"] = DateTime.Now,
                            ["ScheduledFireTime"] = DateTime.Now,
                            ["MergedArguments"] = new Dictionary<string, object> { ["value"] = 21 },
                        });

                        var (type, number, payload) = ReadFrame(pipe);
                        while (type != ReturnValue && type != ReturnException)
                            (type, number, payload) = ReadFrame(pipe);

                        Assert.Equal(ReturnValue, type);
                        Assert.Equal(1, number);
                        Assert.Equal(42, payload);
                    }
                }
                finally
                {
                    if (!bridge.HasExited)
                        bridge.Kill();
                    File.Delete(targetFile);
                }
            }
        }
    }
}
