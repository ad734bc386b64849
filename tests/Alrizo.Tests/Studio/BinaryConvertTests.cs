using System;
using System.Collections.Generic;
using System.Text;
using Alrizo.Serialization.Binary;
using Xunit;

namespace Alrizo.Tests.Studio
{
    public class BinaryConvertTests
    {
        public class Payload
        {
            [OldName("Named")]
            public string Label { get; set; }
            public int Count { get; set; }
            public DayOfWeek Day { get; set; }
            public List<string> Items { get; set; } = new List<string>();
            public Dictionary<string, object> Values { get; set; } = new Dictionary<string, object>();
            public Payload Next { get; set; }
            public double[] Samples { get; set; }
        }

        [Fact]
        public void ObjectWithOldNameMemberRoundTrips()
        {
            var p = new Payload { Label = "first", Count = 7, Day = DayOfWeek.Monday, Samples = new[] { 1.5, 2.5 } };
            p.Items.Add("x");
            p.Values["when"] = new DateTime(2020, 1, 2);
            p.Next = new Payload { Label = "second", Next = p };

            var copy = BinaryConvert.DeserializeObject<Payload>(BinaryConvert.SerializeObject(p));

            Assert.Equal("first", copy.Label);
            Assert.Equal(7, copy.Count);
            Assert.Equal(DayOfWeek.Monday, copy.Day);
            Assert.Equal(new[] { "x" }, copy.Items);
            Assert.Equal(new DateTime(2020, 1, 2), copy.Values["when"]);
            Assert.Equal(new[] { 1.5, 2.5 }, copy.Samples);
            Assert.Equal("second", copy.Next.Label);
            Assert.Same(copy, copy.Next.Next);
        }

        [Fact]
        public void DataWrittenUnderTheOldMemberNameReadsIntoTheRenamedMember()
        {
            var data = BinaryConvert.SerializeObject(new Payload { Label = "kept" });
            // Data of an older build, whose member was still called "Named": the member table
            // holds that name (same length, so the rest of the data stays in place).
            var text = Encoding.UTF8.GetBytes("\u0005Label");
            var old = Encoding.UTF8.GetBytes("\u0005Named");
            var at = IndexOf(data, text);
            Assert.True(at >= 0);
            Array.Copy(old, 0, data, at, old.Length);

            var copy = BinaryConvert.DeserializeObject<Payload>(data);

            Assert.Equal("kept", copy.Label);
        }

        [Fact]
        public void UnknownTypeCodeFails()
        {
            Assert.Throws<InvalidOperationException>(() => BinaryConvert.DeserializeObject(new byte[] { 250 }));
        }

        private static int IndexOf(byte[] data, byte[] part)
        {
            for (var i = 0; i + part.Length <= data.Length; i++)
            {
                var j = 0;
                while (j < part.Length && data[i + j] == part[j]) j++;
                if (j == part.Length) return i;
            }
            return -1;
        }
    }
}
