using System;
using System.Collections.Generic;
using System.IO;
using Alrizo.ObjectExpressions;

namespace Alrizo.Templates;

/// <summary>
/// Defines the runtime context of the current template.
/// </summary>
class TemplateContext : ExpressionContext, IValueObject
{
	internal string Input;
	internal TextWriter Output;
	internal FlowBreak FlowBreak;
	/// <summary>
	/// Macro names match without regard to case, using the current culture.
	/// </summary>
	internal IDictionary<string, Macro> Macros = new Dictionary<string, Macro>(StringComparer.CurrentCultureIgnoreCase);
	internal Stack<Scope> Scopes = new Stack<Scope>();
	internal int MaxRecursions = 500;
	internal int RecursionLevel;

	internal void EnterScope()
	{
		// A new scope is linked to this context as its global fallback.
		Scopes.Push(new Scope(this));
	}

	internal void ExitScope()
	{
		Scopes.Pop();
	}

	/// <summary>
	/// Names are looked up in the running macro's scope, which falls back to the globals.
	/// </summary>
	bool IValueObject.TryGetValue(object key, out object value)
	{
		if (Scopes.Count > 0)
			return ((IValueObject)Scopes.Peek()).TryGetValue(key, out value);
		return TryGetValue(key as string, out value);
	}

	internal void CheckRecursion()
	{
		// Post-increment lets the check pass at MaxRecursions + 1, so it throws only when the
		// level was already above 500.
		if (RecursionLevel++ > MaxRecursions)
		{
			throw new InvalidExpressionException("Too many recursions in the script.");
		}
	}

	internal bool ExecuteMacro(object row ,string name, params object[] args)
	{
		if (!Macros.TryGetValue(name, out Macro macro)) {
			return false;
		}
		// The scope is popped even when the macro throws, so the stack stays balanced.
		try
		{
			EnterScope();
			for (int i = 0; i < macro.Parameters.Count && i < args.Length; i++)
				Scopes.Peek()[((NameNode)macro.Parameters[i]).Name] = args[i];
			macro.Eval(row, this);
			// True means a macro with this name was found and run.
			return true;
		}
		finally
		{
			ExitScope();
		}
	}
} //end class TemplateContext
