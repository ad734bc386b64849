/*
 * Tokenizes template text at two levels: ReadTemplateToken classifies template constructs
 * (references, comments, directives, escapes, end of input), while the ReadMore override lets the
 * base Lexer recognise '$', '@', braces and embedded comments inside expressions. Each
 * ReadTemplateToken pass resets the quite and primitive flags, which callers read after a
 * reference token, and records startLoc, which GetIdentifierString later uses to slice the scanned
 * name. Directive words are resolved in ScanDirective, falling back to macros the client parser
 * knows. The curley counter is only ever incremented in this class.
 */
using System;

namespace Alrizo.Templates;
using Alrizo.ObjectExpressions;

internal class TemplateLexer : Lexer
{
    /// <summary>
    /// Passed to the base SkipMultiLineComment whenever a '#*' opener has been consumed, both from
    /// the public SkipMultiLineComment and from ReadMore.
    /// </summary>
    private static readonly char[] multiLineCommentEndChars = new char[] { '*', '#' };
    private TemplateToken ttoken;
    internal bool quite;
    internal bool primitive;
    internal int curley = 0;
    public TemplateLexer(ILexerClient client, string input) :
      base(client, input)
    {
    }

    /// <summary>
    /// Prefers text collected in identifierBuilder. Otherwise it slices the reader from startLoc to
    /// the current position and drops one leading '@' or '$'. For example, "$name" starting at the
    /// '$' yields "name".
    /// </summary>
    public override string GetIdentifierString()
    {
        if (this.identifierBuilder.Length > 0)
        {
            return this.identifierBuilder.ToString();
        }
        int start = this.startLoc.Position;
        int end = this.Reader.Position;
        char ch = this.Reader.GetChar(start);
        if (ch == '@' || ch == '$')
        {
            // The start < end guard stops a lone sigil at the current position from shifting start
            // past end.
            if (start < end)
                start++;
        }
        return this.Reader.Substring(start, end - start);
    }

    public static string TokenToString(TemplateToken ttoken)
    {
        try
        {
            // Enum.GetName supplies the member name, so a value such as TemplateToken.If prints
            // its number followed by "(If)".
            return string.Format("token {0} ({1})",
               (int)ttoken, Enum.GetName(typeof(TemplateToken), ttoken));
        }
        catch (Exception)
        {
            return "Unknown token " + ((int)ttoken).ToString();
        }
    }

    internal bool IsDot()
    {
        // Only peeks, so the dot stays unread for the next scan.
        return this.Reader.Current == '.';
    }

    /// <summary>
    /// The loop variable works inverted: setting it true exits with ttoken, and setting it false
    /// repeats the scan. Line breaks, ordinary characters, unknown directives and unknown escapes
    /// are therefore consumed silently until a recognised token or '\0' appears.
    /// </summary>
    public TemplateToken ReadTemplateToken()
    {
        this.op = null;
        this.ttoken = TemplateToken.None;
        bool loop;
        do
        {
            loop = true;
            this.quite = false;
            this.primitive = false;
            this.identifierBuilder.Length = 0;
            this.SkipBlanks();
            this.startLoc = this.Reader.Location;
            char ch = this.Reader.Read();
            switch (ch)
            {
                case '\r':
                    // Treats "\r\n" as a single break by also consuming the '\n'.
                    if (this.Reader.Current == '\n')
                        this.Reader.Read();
                    loop = false;
                    break;
                case '\n':
                case '\u0085':
                case '\u2028':
                    loop = false;
                    break;

                case '\0':
                    this.ttoken = TemplateToken.EOF;
                    break;

                case '$':
                    // "$!" marks a quiet reference, and the '!' is consumed so it is not part of
                    // the name.
                    if ('!' == this.Reader.Current)
                    {
                        this.Reader.Read();
                        this.quite = true;
                    }
                    this.ttoken = TemplateToken.Reference;
                    break;

                case '@':
                    this.primitive = true;
                    this.ttoken = TemplateToken.Reference;
                    break;

                case '#':
                    switch (this.Reader.Current)
                    {
                        case '#':
                            this.Reader.Read();
                            this.ttoken = TemplateToken.SComment;
                            break;

                        case '*':
                            this.Reader.Read();
                            this.ttoken = TemplateToken.MComment;
                            break;

                        default:
                            // On failure the directive name has already been consumed by
                            // ScanDirectiveName, so scanning resumes after it.
                            if (this.ScanDirective(ref this.ttoken))
                                break;
                            loop = false;
                            break;
                    }
                    break;

                case '\\':
                    ch = this.Reader.Current;
                    switch (ch)
                    {
                        case '\\':
                        // Only these four characters can be escaped. Any other character after a
                        // backslash is skipped together with the backslash.
                        case '#':
                        case '$':
                        case '@':
                            this.Reader.Read();
                            this.charLiteralValue = ch;
                            this.ttoken = TemplateToken.EscapedChar;
                            break;

                        default:
                            loop = false;
                            break;
                    }
                    break;

                default:
                    loop = false;
                    break;
            }
        }
        while (!loop);
        return this.ttoken;
    }

    public void SkipMultiLineComment()
    {
        this.SkipMultiLineComment(multiLineCommentEndChars);
    }

    private string GetDirectiveIdentiferString()
    {
        return this.GetIdentifierString('#', '{', '}');
    }

    /// <summary>
    /// The ref parameter is the caller's this.ttoken, so assignments here set the field directly.
    /// Both "endif" and "end" map to End. Returns false and leaves ttoken unchanged for an unknown
    /// name that is not a defined macro.
    /// </summary>
    private bool ScanDirective(ref TemplateToken ttoken)
    {
        this.ScanDirectiveName();
        string s = this.GetDirectiveIdentiferString();
        switch (s)
        {
            case "macro":
                ttoken = TemplateToken.Macro;
                break;

            case "set":
                ttoken = TemplateToken.Set;
                break;

            case "if":
                ttoken = TemplateToken.If;
                break;

            case "elif":
                ttoken = TemplateToken.ElseIf;
                break;

            case "else":
                ttoken = TemplateToken.Else;
                break;

            case "endif":
            case "end":
                ttoken = TemplateToken.End;
                break;

            case "break":
                ttoken = TemplateToken.Break;
                break;

            case "continue":
                ttoken = TemplateToken.Continue;
                break;

            case "stop":
                ttoken = TemplateToken.Stop;
                break;

            case "foreach":
                ttoken = TemplateToken.Foreach;
                break;

            default:
                // dynamic macro name
                if (this.client is TemplateParser tp && tp.IsMacroDefined(s))
                {
                    ttoken = TemplateToken.MacroCall;
                    break;
                }
                return false;
        }
        return true;
    }

    private void ScanDirectiveName()
    {
        // Supports the braced form "#{if}". Here the opening brace is consumed and '}' is given to
        // ScanIdentifier.
        if (this.Reader.Current == '{')
        {
            this.Reader.Read();
            this.ScanIdentifier('}');
        }
        else
            this.ScanIdentifier();
    }

    /// <summary>
    /// Stops before a '}' or a '.', leaving that character unread, or at end of input.
    /// </summary>
    internal void SkipToRCurly()
    {
        while (!this.Reader.IsEnd)
        {
            char ch = this.Reader.Current;
            if (ch == '}' || ch == '.')
                break;
            this.Reader.Read();
        }
    }

    /// <summary>
    /// Returns true when ch has been handled here. Returns false, leaving ch to the base lexer, for
    /// any other character, including '#' not followed by '#' or '*'.
    /// </summary>
    protected override bool ReadMore(char ch, ref bool toStop)
    {
        switch (ch)
        {
            case '#':
                switch (this.Reader.Current)
                {
                    case '#':
                        this.Reader.Read();
                        this.SkipSingleLineComment();
                        // Comments inside expressions are consumed entirely and reported with
                        // toStop cleared rather than producing a token.
                        toStop = false;
                        return true;

                    case '*':
                        this.Reader.Read();
                        this.SkipMultiLineComment(multiLineCommentEndChars);
                        toStop = false;
                        return true;
                }
                break;

            case '$':
                this.token = Token.Name;
                if (this.Reader.Current == '!')
                {
                    this.Reader.Read();
                    this.quite = true;
                }
                // "${" and "$!{" count the brace in curley before the name is scanned.
                if (this.Reader.Current == '{')
                {
                    this.Reader.Read();
                    curley++;
                }
                this.ScanIdentifier('\0', '\0', null);
                this.CheckToken(Token.Name);
                return true;

            case '@':
                // '@' clears any quiet flag left from an earlier '$!' and marks the name
                // primitive.
                this.quite = false;
                this.primitive = true;
                this.token = Token.Name;
                this.ScanIdentifier('\0', '\0', null);
                this.CheckToken(Token.Name);
                return true;

            case '{':
                this.token = Token.LeftCurley;
                curley++;
                return true;

            case '}':
                this.token = Token.RightCurley;
                // The closing brace does not decrement curley here.
                return true;
        }
        return false;
    }
}
