using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using Alrizo.Serialization.Compact;
using Xunit;

namespace Alrizo.Tests.Studio
{
    public class CompactSerializationTests
    {
        // A model part that writes itself through the compact archives, as the studio's model classes do.
        public class Stage : ICompactSerialization
        {
            public string Name;
            public string Note;
            public int Count;
            public DateTime Created;
            public List<string> Tags = new List<string>();
            public Dictionary<string, object> Properties = new Dictionary<string, object>();
            public List<Stage> Children = new List<Stage>();
            public Stage Parent;
            public int Version;

            public void Serialize(SerializationArchive archive)
            {
                archive.WriteVersion(1, 2, 0, 0);
                archive.Write(Name ?? string.Empty);
                archive.Write(Note, true);
                archive.Write(Count);
                archive.Write(Created);
                archive.WriteObjects(Tags);
                archive.WriteDictionary(Properties);
                archive.WriteCompacts(Children);
                archive.WriteObject(Parent);
            }

            public void Deserialize(DeserializationArchive archive)
            {
                Version = archive.ReadVersion();
                Name = archive.ReadString();
                Note = archive.ReadString(true);
                Count = archive.ReadInt32();
                Created = archive.ReadDateTime();
                Tags = archive.ReadObjects<string>();
                Properties = archive.ReadDictionary<object>();
                Children = archive.ReadCompacts<Stage>();
                Parent = archive.ReadObject<Stage>();
            }
        }

        [Serializable]
        public class Job
        {
            public string Key;
            public List<Stage> Stages = new List<Stage>();
            public Dictionary<string, int> Counters = new Dictionary<string, int>();
        }

        [Fact]
        public void ObjectGraphWithCompactTypesRoundTripsThroughCompactBinaryFormatter()
        {
            var root = new Stage { Name = "root", Count = 3, Created = new DateTime(2024, 5, 6, 7, 8, 9, DateTimeKind.Utc) };
            root.Tags.Add("a");
            root.Tags.Add("b");
            root.Properties["limit"] = 2.5;
            root.Properties["kind"] = DayOfWeek.Friday;
            root.Properties["types"] = new[] { "x", "y" };
            var child = new Stage { Name = "child", Note = "n", Parent = root };
            root.Children.Add(child);
            var job = new Job { Key = "job1" };
            job.Stages.Add(root);
            job.Counters["runs"] = 4;

            var formatter = new CompactBinaryFormatter();
            var ms = new MemoryStream();
            formatter.Serialize(ms, job);
            ms.Position = 0;
            var copy = (Job)new CompactBinaryFormatter().Deserialize(ms);

            Assert.Equal("job1", copy.Key);
            Assert.Equal(4, copy.Counters["runs"]);
            var r = Assert.Single(copy.Stages);
            Assert.Equal(Versioning.BuildVersion(1, 2, 0, 0), r.Version);
            Assert.Equal("root", r.Name);
            Assert.Null(r.Note);
            Assert.Equal(3, r.Count);
            Assert.Equal(root.Created, r.Created);
            Assert.Equal(new[] { "a", "b" }, r.Tags);
            Assert.Equal(2.5, r.Properties["limit"]);
            Assert.Equal(DayOfWeek.Friday, r.Properties["kind"]);
            Assert.Equal(new[] { "x", "y" }, (string[])r.Properties["types"]);
            var c = Assert.Single(r.Children);
            Assert.Equal("n", c.Note);
            Assert.Same(r, c.Parent);
        }

        [Fact]
        public void CompactConvertRoundTripsACompactObjectAtTheTop()
        {
            var stage = new Stage { Name = "top" };
            var copy = CompactConvert.DeserializeObject<Stage>(CompactConvert.SerializeObject(stage));
            Assert.Equal("top", copy.Name);
            Assert.Empty(copy.Children);
        }

        [Fact]
        public void CompactFormatterReadsBackWhatItWrote()
        {
            var stage = new Stage { Name = "s" };
            stage.Children.Add(new Stage { Name = "t", Parent = stage });
            var ms = new MemoryStream();
            new CompactFormatter().Serialize(ms, stage);
            ms.Position = 0;
            var copy = (Stage)new CompactFormatter().Deserialize(ms);
            Assert.Same(copy, copy.Children[0].Parent);
        }

        [Fact]
        public void TruncatedDataFailsToRead()
        {
            var data = CompactConvert.SerializeObject(new Stage { Name = "cut" });
            Array.Resize(ref data, data.Length / 2);
            Assert.ThrowsAny<Exception>(() => CompactConvert.DeserializeObject(data));
        }
    }
}
