using CommandLineParser;
using Xunit;

namespace Alrizo.Tests.Foundation
{
    public class CommandLineParserTests
    {
        [Fact]
        public void NamedArgsAreMappedToOptionsAndArguments()
        {
            var map = Parser.ParseArg(new[] { "a_20240101.zip", "-URI:http://localhost:8000/out", "-sub:models", "-m", "-dir:one", "-dir:two", "b.zip" }, ArgInputMethod.Named);

            Assert.Equal(new[] { "a_20240101.zip", "b.zip" }, map.Arguments);
            Assert.Equal("http://localhost:8000/out", map.GetOption<string>("uri", null));
            Assert.Equal("models", map.GetOption("sub", null));
            Assert.True(map.Contains("m"));
            Assert.False(map.Contains("list"));
            Assert.Equal("one", map.GetOption("dir", "default"));
            Assert.Equal("default", map.GetOption("latest", "default"));
        }

        [Fact]
        public void PositionalArgsTakeTheWordsAfterTheirName()
        {
            var map = Parser.ParseArg(new[] { "-count", "3", "-name", "x" }, ArgInputMethod.Positional);

            Assert.Empty(map.Arguments);
            Assert.Equal(3, map.GetOption("count", 0));
            Assert.Equal("x", map.GetOption("name", null));
        }
    }
}
