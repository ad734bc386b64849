using System;
using System.Collections.Generic;
using Alrizo.ObjectExpressions;

namespace Alrizo.Templates;

/// <summary>
/// Represents a macro call directive.
/// </summary>
[Serializable]
class MacroCall : Directive
{
	public string Name { get; private set; }
	public IList<ExpressionNode> Arguments { get; private set; }
	public SourceSpan Span { get; private set; }

	public MacroCall(string name, IList<ExpressionNode> arguments, SourceSpan span)
		: base()
	{
		this.Span = span;
		this.Name = name;
		this.Arguments = arguments;
	} //end constructor

	public override string ToString()
	{
		return "Call:" + this.Name;
	} //end method ToString

	protected override bool EqualsOverride(object obj)
	{
		var objMacroCall = obj as MacroCall;
		if (this.Name != objMacroCall.Name)
			return false;
		if (this.Arguments.Count != objMacroCall.Arguments.Count)
			return false;
		for (int i = 0; i < this.Arguments.Count; i++)
		{
			if (this.Arguments[i] != objMacroCall.Arguments[i])
				return false;
		}
		return true;
	} //end method Equals

	protected override int GetHashCodeOverride()
	{
		int hashCode = 17;
		// The name is uppercased for the hash, which fits the case-insensitive macro table.
		hashCode = hashCode * 23 + this.Name.ToUpper().GetHashCode();
		int n = (null != this.Arguments ? this.Arguments.Count : 0);
		for (int i = 0; i < n; i++)
		{
			hashCode = hashCode * 23 + this.Arguments[i].GetHashCode();
		}
		return hashCode;
	} //end method GetHashCodeOverride

	public override object Eval(object row, object context)
	{
		TemplateContext tctx = context as TemplateContext;
		// The raw call text is cut from the template by span and written back when no macro by
		// this name exists.
		string text = tctx.Input.Substring(Span.Index, Span.Length);
		string name = GetUnquotedIdentifer(text, true);
		// Lookup is by Name and ignores case; the arguments are evaluated and bound to the macro's parameters.
		var args = new object[this.Arguments.Count];
		for (int i = 0; i < args.Length; i++)
			args[i] = this.Arguments[i].Eval(row, context);
		if (!tctx.ExecuteMacro(row, this.Name, args))
		{
			//Restore the macro call as (reference)text if the macro is not defined
			tctx.Output.Write(text);
		}
		return null;
	}
} //end class MacroCall
