using System.Collections;
using Alrizo.Templates;
using Xunit;

namespace Alrizo.Tests.Scenario
{
	public class MacroScopeTests
	{
		[Fact]
		public void MacroParameterLeavesTheSameNamedGlobalAsItWas()
		{
			var globals = new Hashtable { { "who", "world" } };

			TemplateEngine.Evaluate("#macro(show $who $n)#set($n = 2)[$who $n]#end\n#show('local', 1) $who $!n", globals, out string output);

			// Inside the call the parameters hide the global and #set changes the parameter; after it, $who is the global
			// again and $n is gone.
			Assert.Equal("\n[local 2] world ", output);
		}
	}
}
