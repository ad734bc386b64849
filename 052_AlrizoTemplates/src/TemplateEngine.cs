using System.Collections.Generic;
using Alrizo.ObjectExpressions;

namespace Alrizo.Templates;

/// <summary>
/// Represents the script engine which is responsible for the evaluation/execution of a script.
/// </summary>
public sealed class TemplateEngine
{
	/// <summary>
	/// Parses a template, obtains its AST, then uses the ReferenceExtractor to extract all the external references.
	/// </summary>
	/// <param name="input"> The input that is the code of the script being extracted.</param>
	/// <returns>Returns all external reference names that appear in the template.</returns>
	public static string[] GetAllParameters(System.IO.TextReader input)
	{
		return GetAllParameters(input.ReadToEnd());
	}

	/// <summary>
	/// Parses a template, obtains its AST, then uses the <c>ReferenceExtractor</c> to the extract all the external references.
	/// </summary>
	/// <param name="input">The input that is the code of the script being extracted.</param>
	/// <returns>Returns all external reference names that appear in the template.</returns>
	public static string[] GetAllParameters(string input)
	{
		// Empty input returns an empty array without parsing.
		if (string.IsNullOrEmpty(input))
			return new string[0];

		var ctx = new TemplateContext { Input = input };
		ExpressionNode top = Parse(ctx);
		// A parse with no tree gives an empty result too.
		if (top == null)
			return new string[0];

		var extractor = new ReferenceExtractor();
		return extractor.Process(input, top);
	} //end method GetAllParameters

	/// <summary>
	/// Parses and executes the template, outputs the result to the given <see cref="System.IO.TextWriter"/>.
	/// </summary>
	/// <param name="input">The input would be the code of the script being executed.</param>
	/// <param name="globals">The globals.</param>
	/// <param name="output">The text-writer receiving the execute result.</param>
	/// <returns>Returns the boolean value that indicating whether the script was executed successfully or not.</returns>
	public static bool Evaluate(System.IO.TextReader input, System.Collections.IDictionary globals, System.IO.TextWriter output)
	{
		return Evaluate(input.ReadToEnd(), globals, output);
	} //end method Evaluate

	/// <summary>
	/// Parses a template, creates a runtime executing context for that template, then executes the template and returns the result as a string.
	/// </summary>
	/// <param name="input">The input would be the code of the script being executed.</param>
	/// <param name="globals">The globals.</param>
	/// <param name="output">The text produced by the execution.</param>
	/// <returns>Returns the boolean value that indicating whether the script was executed successfully and produced output.</returns>
	public static bool Evaluate(string input, System.Collections.IDictionary globals, out string output)
	{
		// Output is collected in memory and then handed back.
		using (var writer = new System.IO.StringWriter())
		{
			bool result = Evaluate(input, globals, writer);
			output = writer.ToString();
			// Success with empty output still counts as false here.
			return result && !string.IsNullOrEmpty(output);
		}
	} //end method Evaluate

	/// <summary>
	/// Executes the template with external references to an text-writer.
	/// </summary>
	/// <param name="input">The input would be the code of the script being executed.</param>
	/// <param name="globals">The globals.</param>
	/// <param name="output">The text-writer receiving the execute result.</param>
	/// <returns>Returns the boolean value that indicating whether the script was executed successfully or not.</returns>
	public static bool Evaluate(string input, System.Collections.IDictionary globals, System.IO.TextWriter output)
	{
		// Empty input counts as success and writes nothing.
		if (string.IsNullOrEmpty(input))
			return true;

		var context = new TemplateContext { Input = input };
		ExpressionNode top = Parse(context);
		// Globals are loaded only when the parse yields a tree, and before Eval, so references can
		// resolve.
		if (top != null)
		{
			context.Output = output;
			if (null != globals && globals.Count > 0) {
				foreach(System.Collections.DictionaryEntry entry in globals) {
					// Keys are turned to strings; a later duplicate string overwrites an earlier
					// value.
					context.SetValue(entry.Key.ToString(), entry.Value);
				}
			}
			// The context serves both as the row and as the evaluation context.
			top.Eval(context, context);
		}
		// The result is always true; failures surface as exceptions.
		return true;
	} //end method Evaluate

	static ExpressionNode Parse(TemplateContext ctx)
	{
		using (var parser = new TemplateParser(ctx))
		{
			return parser.Parse();
		}
	} //end method Parse
} //end class TemplateEngine
