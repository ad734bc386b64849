using System;
using System.Collections.Generic;
using System.Text;
using Alrizo.ObjectExpressions;

namespace Alrizo.Templates;

/// <summary>
/// Parses template text into a tree: text blocks, references ($name, $!name, ${name},
/// $a.b, $a.m(x), $a[i], @name), escapes, comments and the directives #set, #if/#elif/#else,
/// #foreach, #macro, macro calls, #break, #continue, #stop and #end. Expressions inside
/// directives are read by the expression parser. A directive that stands alone on its line
/// takes the line (indentation and line break) with it.
/// </summary>
class TemplateParser : ExpressionParser, IDisposable
{
	private readonly TemplateContext context;
	private readonly TemplateLexer lexer;
	private readonly string input;
	private ExpressionNode elifCondition;

	public TemplateParser(TemplateContext context)
		: base(true)
	{
		this.context = context;
		this.input = context.Input ?? string.Empty;
		this.lexer = new TemplateLexer(this, this.input);
		this.Lexer = this.lexer;
	}

	public bool IsMacroDefined(string name)
	{
		return context.Macros.ContainsKey(name);
	}

	public void Dispose()
	{
	}

	public ExpressionNode Parse()
	{
		var statements = ParseStatements(out TemplateToken end);
		if (end != TemplateToken.EOF)
			throw Error("#" + end + " without an open block");
		return new BlockStatement(statements);
	}

	private InvalidExpressionException Error(string message)
	{
		return InvalidExpressionException.Syntax(message, lexer.StartLocation.Position);
	}

	/// <summary>
	/// Reads statements up to the end of the input or a block word (#elif, #else, #end), which
	/// is handed back in end; for #elif its condition is left in elifCondition.
	/// </summary>
	private List<ExpressionNode> ParseStatements(out TemplateToken end)
	{
		var list = new List<ExpressionNode>();
		var text = new StringBuilder();
		while (true)
		{
			int textStart = lexer.Reader.Position;
			TemplateToken t = lexer.ReadTemplateToken();
			int tokenStart = lexer.StartLocation.Position;
			text.Append(input, textStart, tokenStart - textStart);
			bool alone = AloneBefore(tokenStart, out int indent);
			switch (t)
			{
				case TemplateToken.EOF:
					Flush(list, text);
					end = t;
					return list;

				case TemplateToken.Reference:
				{
					ExpressionNode reference = ParseReference(tokenStart);
					if (reference == null)
					{
						// "$" not followed by a name is plain text.
						lexer.Reader.Position = tokenStart + 1;
						text.Append(input[tokenStart]);
						continue;
					}
					Flush(list, text);
					list.Add(reference);
					break;
				}

				case TemplateToken.EscapedChar:
					Flush(list, text);
					list.Add(new EscapedBlock(lexer.CharLiteralValue));
					break;

				case TemplateToken.SComment:
					lexer.SkipSingleLineComment();
					break;

				case TemplateToken.MComment:
					lexer.SkipMultiLineComment();
					EndLine(alone, indent, text);
					break;

				case TemplateToken.Set:
				{
					OpenParen();
					string name = ReadVariableName();
					if (!(CurrentToken == Token.BinaryOp && lexer.Op == Operator.EqualTo))
						throw Unexpected();
					Next();
					ExpressionNode value = ParseExpression();
					Expect(Token.RightParen);
					EndLine(alone, indent, text);
					Flush(list, text);
					list.Add(new SetDirective(name, value));
					break;
				}

				case TemplateToken.If:
				{
					ExpressionNode condition = ParseCondition();
					EndLine(alone, indent, text);
					Flush(list, text);
					list.Add(ParseIfRest(condition));
					break;
				}

				case TemplateToken.ElseIf:
					elifCondition = ParseCondition();
					EndLine(alone, indent, text);
					Flush(list, text);
					end = t;
					return list;

				case TemplateToken.Else:
				case TemplateToken.End:
					EndLine(alone, indent, text);
					Flush(list, text);
					end = t;
					return list;

				case TemplateToken.Foreach:
				{
					OpenParen();
					string variable = ReadVariableName();
					if (!(CurrentToken == Token.BinaryOp && lexer.Op == Operator.In))
						throw Unexpected();
					Next();
					ExpressionNode collection = ParseExpression();
					Expect(Token.RightParen);
					EndLine(alone, indent, text);
					Flush(list, text);
					var body = ParseStatements(out TemplateToken bodyEnd);
					if (bodyEnd != TemplateToken.End)
						throw Error("#foreach without #end");
					list.Add(new ForeachDirective(variable, collection, new BlockStatement(body)));
					break;
				}

				case TemplateToken.Macro:
				{
					OpenParen();
					if (CurrentToken != Token.Name)
						throw Unexpected();
					string name = lexer.GetIdentifierString();
					Next();
					var parameters = new List<ExpressionNode>();
					while (CurrentToken == Token.Name || CurrentToken == Token.Comma)
					{
						if (CurrentToken == Token.Name)
							parameters.Add(new NameNode(lexer.GetIdentifierString()));
						Next();
					}
					Expect(Token.RightParen);
					EndLine(alone, indent, text);
					Flush(list, text);
					var body = ParseStatements(out TemplateToken bodyEnd);
					if (bodyEnd != TemplateToken.End)
						throw Error("#macro without #end");
					// A macro is defined while parsing, so later calls are recognised; the
					// definition itself writes nothing.
					context.Macros[name] = new Macro(name, parameters, new BlockStatement(body));
					break;
				}

				case TemplateToken.MacroCall:
				{
					string name = lexer.GetIdentifierString('#', '{', '}');
					if (lexer.Reader.Current != '(')
					{
						// A macro is called with parentheses; without them the text stays.
						text.Append(input, tokenStart, lexer.Reader.Position - tokenStart);
						continue;
					}
					Next();
					IList<ExpressionNode> args = ParseArguments();
					Flush(list, text);
					list.Add(new MacroCall(name, args, new SourceSpan(tokenStart, lexer.Reader.Position - tokenStart)));
					break;
				}

				case TemplateToken.Break:
				case TemplateToken.Continue:
				case TemplateToken.Stop:
					EndLine(alone, indent, text);
					Flush(list, text);
					if (t == TemplateToken.Break)
						list.Add(new BreakDirective());
					else if (t == TemplateToken.Continue)
						list.Add(new ContinueDirective());
					else
						list.Add(new StopDirective());
					break;

				default:
					throw Error("unexpected " + TemplateLexer.TokenToString(t));
			}
		}
	}

	private ExpressionNode ParseIfRest(ExpressionNode condition)
	{
		var trueBlock = ParseStatements(out TemplateToken end);
		ExpressionNode falseBlock = null;
		if (end == TemplateToken.ElseIf)
		{
			falseBlock = ParseIfRest(elifCondition);
		}
		else if (end == TemplateToken.Else)
		{
			var elseBlock = ParseStatements(out TemplateToken elseEnd);
			if (elseEnd != TemplateToken.End)
				throw Error("#else without #end");
			falseBlock = new BlockStatement(elseBlock);
		}
		else if (end != TemplateToken.End)
			throw Error("#if without #end");
		return new IfDirective(condition, new BlockStatement(trueBlock), falseBlock);
	}

	/// <summary>
	/// "(condition)" after #if or #elif; the reader stops right after ')'.
	/// </summary>
	private ExpressionNode ParseCondition()
	{
		OpenParen();
		ExpressionNode condition = ParseExpression();
		Expect(Token.RightParen);
		return condition;
	}

	private void OpenParen()
	{
		lexer.SkipBlanks();
		if (lexer.Reader.Current != '(')
			throw Error("'(' expected after the directive");
		Next();
		Next();
	}

	/// <summary>
	/// "$name" inside a directive; the current token is then the one after it.
	/// </summary>
	private string ReadVariableName()
	{
		if (CurrentToken != Token.Name)
			throw Unexpected();
		string name = lexer.GetIdentifierString();
		Next();
		if (CurrentToken == Token.RightCurley && lexer.curley > 0)
		{
			lexer.curley--;
			Next();
		}
		return name;
	}

	protected override ExpressionNode ParsePrimary()
	{
		ExpressionNode node = base.ParsePrimary();
		// "${name}" inside an expression: the closing brace follows the name.
		if (CurrentToken == Token.RightCurley && lexer.curley > 0)
		{
			lexer.curley--;
			Next();
		}
		return node;
	}

	/// <summary>
	/// A reference in text, from its '$' or '@'. Null when no name follows.
	/// </summary>
	private Reference ParseReference(int start)
	{
		SourceReader reader = lexer.Reader;
		reader.Position = start;
		bool primitive = reader.Read() == '@';
		bool quiet = false;
		if (!primitive && reader.Current == '!')
		{
			reader.Read();
			quiet = true;
		}
		bool braced = false;
		if (reader.Current == '{')
		{
			reader.Read();
			braced = true;
		}
		string name = ReadName(reader);
		if (name == null)
			return null;
		ExpressionNode node = new NameNode(name);
		while (true)
		{
			if (braced && reader.Current == '}')
			{
				reader.Read();
				braced = false;
				break;
			}
			if (reader.Current == '.' && IsNameStart(reader.Peek(1)))
			{
				reader.Read();
				string member = ReadName(reader);
				if (reader.Current == '(')
				{
					Next();
					node = new FunctionNode(node, member, ParseArguments());
				}
				else
					node = new NameNode(node, member);
			}
			else if (reader.Current == '[')
			{
				Next();
				Next();
				var args = new List<ExpressionNode> { ParseExpression() };
				while (CurrentToken == Token.Comma)
				{
					Next();
					args.Add(ParseExpression());
				}
				Expect(Token.RightBracket);
				node = new IndexerNode(node, args);
			}
			else
				break;
		}
		if (braced)
			throw InvalidExpressionException.Syntax("'}' expected", reader.Position);
		return new Reference(new SourceSpan(start, reader.Position - start), node) { Quiet = quiet, IsPrimitive = primitive };
	}

	private static bool IsNameStart(char ch)
	{
		return char.IsLetter(ch) || ch == '_';
	}

	private static string ReadName(SourceReader reader)
	{
		if (!IsNameStart(reader.Current))
			return null;
		var sb = new StringBuilder();
		while (char.IsLetterOrDigit(reader.Current) || reader.Current == '_')
			sb.Append(reader.Read());
		return sb.ToString();
	}

	/// <summary>
	/// True when only blanks stand between the start of the line and the directive.
	/// </summary>
	private bool AloneBefore(int tokenStart, out int indent)
	{
		int i = tokenStart - 1;
		while (i >= 0 && (input[i] == ' ' || input[i] == '\t'))
			i--;
		indent = tokenStart - 1 - i;
		return i < 0 || input[i] == '\n' || input[i] == '\r';
	}

	/// <summary>
	/// After a directive that stood alone: when only blanks follow it up to the line break,
	/// the rest of the line and the indentation before the directive are dropped.
	/// </summary>
	private void EndLine(bool alone, int indent, StringBuilder text)
	{
		if (!alone)
			return;
		SourceReader reader = lexer.Reader;
		int p = reader.Position;
		while (p < input.Length && (input[p] == ' ' || input[p] == '\t'))
			p++;
		if (p < input.Length && input[p] == '\r')
			p++;
		if (p < input.Length && input[p] == '\n')
			p++;
		else if (p < input.Length && input[p - 1] != '\r')
			return;
		reader.Position = p;
		text.Length -= Math.Min(indent, text.Length);
	}

	private static void Flush(List<ExpressionNode> list, StringBuilder text)
	{
		if (text.Length > 0)
		{
			list.Add(new TextBlock(text.ToString()));
			text.Length = 0;
		}
	}
}
