using System.Collections;
using Alrizo.Expressions;
using Alrizo.Templates;
using Xunit;

namespace Alrizo.Tests.Expressions
{
	public class TemplateTests
	{
		[Fact]
		public void IfAndForeachRender()
		{
			string template =
				"Hello $name!\n" +
				"#foreach($item in $items)\n" +
				"#if($item > 1)\n" +
				"- $item is big\n" +
				"#else\n" +
				"- $item\n" +
				"#end\n" +
				"#end\n";
			var globals = new Hashtable { { "name", "Ann" }, { "items", new[] { 1, 2 } } };

			Assert.True(TemplateEngine.Evaluate(template, globals, out string output));

			Assert.Equal("Hello Ann!\n- 1\n- 2 is big\n", output);
		}

		[Fact]
		public void SetAndMacroRenderAndUnknownReferencesStay()
		{
			string template =
				"#macro(greet)Hi $who#end\n" +
				"#set($who = 'Bo' + \"b\")\n" +
				"#greet() ${missing} [$!missing]";

			TemplateEngine.Evaluate(template, null, out string output);

			// The line break after the inline #end stays; an unknown ${name} is written as $name.
			Assert.Equal("\nHi Bob $missing []", output);
		}

		[Fact]
		public void MacroCallBindsItsArguments()
		{
			TemplateEngine.Evaluate("#macro(row $a $b)$a=$b;#end\n#row('k', 7)#row('m', 8)", null, out string output);

			Assert.Equal("\nk=7;m=8;", output);
		}

		[Fact]
		public void UnclosedIfFails()
		{
			Assert.Throws<InvalidExpressionException>(() => TemplateEngine.Evaluate("#if(true) yes", null, out string _));
		}
	}
}
