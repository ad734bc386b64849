using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using Alrizo.XmlSerialization;
using Xunit;

namespace Alrizo.Tests.Studio
{
    public class XmlSerializationTests
    {
        public class Connection
        {
            public string Name { get; set; }
            public int Port { get; set; }
            public DateTime Created { get; set; }
            public DayOfWeek Day { get; set; }

            [Crypto]
            public string Password { get; set; }

            [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
            public List<string> Hosts { get; } = new List<string>();

            [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
            public Dictionary<string, int> Limits { get; } = new Dictionary<string, int>();
        }

        public class Job
        {
            public string Name { get; set; }
            public List<string> Steps { get; set; }
        }

        private static Alrizo.XmlSerialization.XmlSerialization NewSerialization()
            => new Alrizo.XmlSerialization.XmlSerialization { RootName = "Settings", Namespace = "urn:alrizo-tests" };

        [Fact]
        public void ObjectRoundTripsThroughXml()
        {
            var c = new Connection { Name = "main", Port = 8080, Created = new DateTime(2021, 3, 4, 5, 6, 7), Day = DayOfWeek.Sunday, Password = "pa55" };
            c.Hosts.Add("alpha");
            c.Hosts.Add("beta");
            c.Limits["rows"] = 10;
            c.Limits["cols"] = 3;

            var ms = new MemoryStream();
            NewSerialization().Serialize(c, ms);
            var xml = Encoding.UTF8.GetString(ms.ToArray());
            ms.Position = 0;
            var copy = (Connection)NewSerialization().Deserialize(ms);

            Assert.DoesNotContain("pa55", xml);
            Assert.Equal("main", copy.Name);
            Assert.Equal(8080, copy.Port);
            Assert.Equal(c.Created, copy.Created);
            Assert.Equal(DayOfWeek.Sunday, copy.Day);
            Assert.Equal("pa55", copy.Password);
            Assert.Equal(new[] { "alpha", "beta" }, copy.Hosts);
            Assert.Equal(10, copy.Limits["rows"]);
            Assert.Equal(3, copy.Limits["cols"]);
        }
    
        [Fact]
        public void ListPropertyRoundTripsFilledAndNull()
        {
            foreach (var steps in new[] { null, new List<string> { "cut", "weld" } })
            {
                var ms = new MemoryStream();
                // As 010's model file uses it: types resolve from a default assembly.
                var xs = new Alrizo.XmlSerialization.XmlSerialization { RootName = "job", Namespace = "urn:alrizo-tests", NamespacePrefix = "t", SerializationManager = { DefaultAssembly = typeof(Job).Assembly } };
                xs.Serialize(new Job { Name = "j", Steps = steps }, ms);
                ms.Position = 0;
                var copy = (Job)xs.Deserialize(ms);

                Assert.Equal("j", copy.Name);
                Assert.Equal(steps, copy.Steps);
            }
        }

        public class Sample
        {
            public string Name { get; set; }
            public string Note { get; set; } = "";
            public int? Retries { get; set; } = 3;
            public int[] Counts { get; set; }
            public List<string> Steps { get; set; }
        }

        private static T RoundTrip<T>(T value)
        {
            var ms = new MemoryStream();
            var xs = new Alrizo.XmlSerialization.XmlSerialization { RootName = "sample", Namespace = "urn:alrizo-tests", NamespacePrefix = "t", SerializationManager = { DefaultAssembly = typeof(T).Assembly } };
            xs.Serialize(value, ms);
            ms.Position = 0;
            return (T)xs.Deserialize(ms);
        }

        [Fact]
        public void EmptyNumberArrayRoundTrips()
        {
            var copy = RoundTrip(new Sample { Name = "s", Counts = new int[0] });

            Assert.Equal("s", copy.Name);
            Assert.Empty(copy.Counts);
        }

        [Fact]
        public void ListWithNullItemRoundTrips()
        {
            var copy = RoundTrip(new Sample { Name = "s", Steps = new List<string> { "cut", null, "weld" } });

            Assert.Equal(new[] { "cut", null, "weld" }, copy.Steps);
        }

        [Fact]
        public void NullReplacesDefaultAndEmptyTextStays()
        {
            var copy = RoundTrip(new Sample { Name = "s", Retries = null });

            Assert.Null(copy.Retries);
            Assert.Equal("", copy.Note);
        }

        // Files that the serializer itself writes read back whole.
        public class Tags : HashSet<string> { }

        public class Labelled
        {
            public string Name { get; set; }

            [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
            public Tags Tags { get; } = new Tags();
        }

        [Fact]
        public void CollectionOfGenericInterfaceOnlyKeepsItems()
        {
            var l = new Labelled { Name = "l" };
            l.Tags.Add("x");
            l.Tags.Add("y");

            var ms = new MemoryStream();
            NewSerialization().Serialize(l, ms);
            var copy = (Labelled)NewSerialization().Deserialize(new MemoryStream(ms.ToArray()));

            Assert.True(copy.Tags.SetEquals(new[] { "x", "y" }));
        }

        [Fact]
        public void SettingsSavedAtRootReadBack()
        {
            var xs = new Alrizo.XmlSerialization.XmlSerialization { RootName = "Settings", Namespace = "urn:alrizo-tests", SerializeAtRoot = true };
            var ms = new MemoryStream();
            xs.Serialize(new Job { Name = "j" }, ms);
            var copy = new Job();
            xs.Deserialize(new MemoryStream(ms.ToArray()), copy);

            Assert.Equal("j", copy.Name);
        }

        [Fact]
        public void SecondSaveWithSameSerializerReadsBack()
        {
            var xs = NewSerialization();
            var job = new Job { Name = "j", Steps = new List<string> { "cut", "weld" } };
            xs.Serialize(job, new MemoryStream());
            var ms = new MemoryStream();
            xs.Serialize(job, ms);
            var copy = (Job)NewSerialization().Deserialize(new MemoryStream(ms.ToArray()));

            Assert.Equal("j", copy.Name);
            Assert.Equal(job.Steps, copy.Steps);
        }
    }
}
