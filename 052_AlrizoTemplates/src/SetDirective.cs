using System.Text;
using Alrizo.ObjectExpressions;

namespace Alrizo.Templates;

/// <summary>
/// Represents a declare directive. A declare directive could be declarations or assignments.
/// </summary>
class SetDirective : Directive
{
	/// <summary>
	/// variable name
	/// </summary>
	public string Name { get; private set; }

	/// <summary>
	/// value expression
	/// </summary>
	public ExpressionNode Expression { get; private set; }

	public SetDirective(string name, ExpressionNode expression)
		: base()
	{
		this.Name = name;
		this.Expression = expression;
	}

	protected override bool EqualsOverride(object obj)
	{
		var other = obj as SetDirective;
		return (this.Name == other.Name)
			&& (this.Expression.Equals(other.Expression));
	}

	protected override int GetHashCodeOverride()
	{
		int hashCode = 17 * 23 + this.Name.GetHashCode();
		hashCode = hashCode * 23 + this.Expression.GetHashCode();
		return hashCode;
	} //end method GetHashCode

	public override object Eval(object row, object context)
	{
		var tctx = context as TemplateContext;
		// a name that the running macro's scope holds (its parameter) is set there, others in the globals
		ValueObject target = tctx.Scopes.Count > 0 && tctx.Scopes.Peek().Contains(this.Name) ? tctx.Scopes.Peek() : tctx;
		target[this.Name] = Expression.Eval(row, context);
		return null;
	} //end method Eval


	public override string ToString()
	{
		var result = new StringBuilder();
		result.Append("#set( ").Append(Name);
		result.Append(" = ").Append(this.Expression);
		result.Append(" )").AppendLine();
		return result.ToString();
	} //end method ToString
} //end class SetDirective
