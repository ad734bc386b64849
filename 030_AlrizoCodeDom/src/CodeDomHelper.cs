/*
 * Helpers for generating and checking source text through CodeDom. They pick a C# or Visual Basic
 * provider, validate and build identifiers and namespaces, and escape or unescape string literals
 * in both directions. They also parse tab-separated text into rows of fields and return language
 * keywords. The two providers are created once when the class loads and are shared by every call.
 * LanguageKind.MC and unknown values are treated as C#.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
namespace Alrizo.CodeDom {
	public static class CodeDomHelper {
		#region Fields
		/// <summary>
		/// Created once at class load and reused; GetProvider hands out these shared instances
		/// rather than new ones.
		/// </summary>
		private static readonly CodeDomProvider csharp = CodeDomProvider.CreateProvider("C#");
		private static readonly CodeDomProvider vb = CodeDomProvider.CreateProvider("VisualBasic");
		private enum EscapeSequenceRadix { Hex, Oct };
		#endregion
		#region Methods
		public static CodeDomProvider GetProvider(LanguageKind lang = LanguageKind.CSharp)
		{
			switch (lang) {
				case LanguageKind.CSharp:
					return csharp;
				case LanguageKind.VisualBasic:
					return vb;
				// MC has no provider of its own, so it and any unlisted value fall back to the C#
				// provider.
				case LanguageKind.MC:
				default:
					return csharp;
			}
		}
		public static String GetTypeOutput(Type type, LanguageKind lang = LanguageKind.CSharp)
		{
			if (type == null) {
				return String.Empty;
			}
			CodeDomProvider provider = GetProvider(lang);
			// Wrapping the Type in a CodeTypeReference makes generic types print in the language's
			// own syntax rather than their reflection name with a backtick arity.
			return provider.GetTypeOutput(new CodeTypeReference(type)); //for generic
		}
		public static bool IsValidIdentifier(String text, LanguageKind lang = LanguageKind.CSharp)
		{
			if (String.IsNullOrEmpty(text)) {
				return false;
			}
			CodeDomProvider provider = GetProvider(lang);
			return provider.IsValidIdentifier(text);
		}
		/// <summary>
		/// Builds a camel-cased name from free text. Example: " my var-name" trims to "my
		/// var-name". 'm' is kept, the space sets isSpace so 'v' becomes 'V', and '-' becomes '_',
		/// giving "myVar_name". Null, empty or whitespace-only input throws ArgumentNullException.
		/// </summary>
		public static String ConvertToValidName(String text)
		{
			if (text == null) {
				throw new ArgumentNullException("text");
			}
			text = text.Trim();
			if (text.Length == 0) {
				throw new ArgumentNullException("text");
			}
			StringBuilder builder = new StringBuilder(text.Length);
			// An invalid first character is replaced by '_', not prefixed, so "1abc" becomes
			// "_abc".
			if (IsValidIdentifierStart(text[0])) {
				builder.Append(text[0]);
			} else {
				builder.Append('_');
			}
			// Spaces are dropped rather than replaced. The flag stays set across following invalid
			// characters until the next valid one, which is upper-cased with the current culture.
			bool isSpace = false;
			for (int i = 1; i < text.Length; i++) {
				if (IsValidIdentifierPart(text[i])) {
					if (isSpace) {
						builder.Append(Char.ToUpper(text[i], CultureInfo.CurrentCulture));
						isSpace = false;
					} else {
						builder.Append(text[i]);
					}
				} else if (text[i] == ' ') {
					isSpace = true;
				} else {
					builder.Append('_');
				}
			}
			return builder.ToString();
		}
		public static bool IsValidIdentifierPart(char character)
		{
			UnicodeCategory cat = Char.GetUnicodeCategory(character);
			switch (cat) {
				case UnicodeCategory.UppercaseLetter:
				case UnicodeCategory.LowercaseLetter:
				case UnicodeCategory.TitlecaseLetter:
				case UnicodeCategory.ModifierLetter:
				case UnicodeCategory.OtherLetter:
				case UnicodeCategory.NonSpacingMark:
				case UnicodeCategory.SpacingCombiningMark:
				case UnicodeCategory.DecimalDigitNumber:
				case UnicodeCategory.LetterNumber:
				case UnicodeCategory.Format:
				case UnicodeCategory.ConnectorPunctuation:
					return true;
				default:
					return false;
			}
		}
		/// <summary>
		/// Narrower than IsValidIdentifierPart: digits, combining marks, format and connector
		/// characters may follow but not start a name, and '_' is allowed explicitly.
		/// </summary>
		public static bool IsValidIdentifierStart(char character)
		{
			if (character == '_') {
				return true;
			}
			UnicodeCategory unicodeCategory = Char.GetUnicodeCategory(character);
			switch (unicodeCategory) {
				case UnicodeCategory.TitlecaseLetter:
				case UnicodeCategory.UppercaseLetter:
				case UnicodeCategory.LowercaseLetter:
				case UnicodeCategory.ModifierLetter:
				case UnicodeCategory.OtherLetter:
				case UnicodeCategory.LetterNumber:
					return true;
				default:
					return false;
			}
		}
		/// <summary>
		/// ConvertToValidName first makes the text a plausible name. The provider then adjusts it,
		/// for example where it collides with a keyword. An ArgumentException is thrown if the
		/// provider still rejects the result.
		/// </summary>
		public static String ConvertToValidIdentifier(String value, LanguageKind lang = LanguageKind.CSharp)
		{
			CodeDomProvider provider = GetProvider(lang);
			value = ConvertToValidName(value);
			String newidentifer = provider.CreateValidIdentifier(value);
			if (!provider.IsValidIdentifier(newidentifer)) {
				throw new ArgumentException("Invalid Identifier.", "value");
			}
			return newidentifer;
		}
		public static bool IsValidNamespace(String value, LanguageKind lang = LanguageKind.CSharp)
		{
			if (String.IsNullOrEmpty(value)) {
				return false;
			}
			CodeDomProvider provider = GetProvider(lang);
			// Each dot-separated segment must pass the provider's identifier check on its own, so
			// "A.B" is accepted only if both "A" and "B" are.
			String[] ss = value.Split('.');
			foreach (String s in ss) {
				if (!provider.IsValidIdentifier(s)) {
					return false;
				}
			}
			return true;
		}
		public static String RemoveWhitespace(String text)
		{
			if (text == null) {
				return null;
			}
			StringBuilder result = new StringBuilder();
			foreach (char c in text) {
				if (!Char.IsWhiteSpace(c)) {
					result.Append(c);
				}
			}
			return result.ToString();
		}
		#region ex.
		/// <summary>
		/// Same set as IsValidIdentifierPart.
		/// </summary>
		private static UnicodeCategory[] validIdentifierCategories = new UnicodeCategory[] {
				UnicodeCategory.TitlecaseLetter, UnicodeCategory.UppercaseLetter, UnicodeCategory.LowercaseLetter,
				UnicodeCategory.ModifierLetter, UnicodeCategory.OtherLetter, UnicodeCategory.LetterNumber,
				UnicodeCategory.NonSpacingMark, UnicodeCategory.SpacingCombiningMark, UnicodeCategory.DecimalDigitNumber,
				UnicodeCategory.ConnectorPunctuation, UnicodeCategory.Format };
		/// <summary>
		/// CreateIdentifier uses this per character to decide what to keep.
		/// </summary>
		public static bool CanBePartOfIdentifier(char p)
		{
			UnicodeCategory c = Char.GetUnicodeCategory(p);
			foreach (UnicodeCategory valid in validIdentifierCategories) {
				if (valid == c) {
					return true;
				}
			}
			return false;
		}
		#endregion
		/// <summary>
		/// False for control characters, backslash and double quote, which are exactly the
		/// characters ConvertCSharpUnescapeSequences must turn into escape sequences.
		/// </summary>
		public static bool IsPrintable(char c)
		{
			return !Char.IsControl(c) && (c != '\\') && (c != '"');
		}
		/// <summary>
		/// Turns raw text into the body of a C# regular string literal. Example: a tab becomes
		/// backslash-t and a quote becomes backslash-quote. Any other control character, such as
		/// 0x1B, becomes "\x001b" through Escape.
		/// </summary>
		public static String ConvertCSharpUnescapeSequences(this string text)
		{
			if (text == null) {
				throw new ArgumentNullException(nameof(text));
			}
			StringBuilder result = new StringBuilder();
			foreach (char c in text) {
				if (IsPrintable(c)) {
					result.Append(c);
				} else {
					switch (c) {
						case '\0':
							result.Append("\\0");
							break;
						case '\a':
							result.Append("\\a");
							break;
						case '\b':
							result.Append("\\b");
							break;
						case '\f':
							result.Append("\\f");
							break;
						case '\n':
							result.Append("\\n");
							break;
						case '\r':
							result.Append("\\r");
							break;
						case '\t':
							result.Append("\\t");
							break;
						case '\'':
							result.Append("'");
							break;
						case '"':
							result.Append("\\\"");
							break;
						case '\\':
							result.Append("\\\\");
							break;
						default:
							result.Append(Escape(c));
							break;
					}
				}
			}
			return result.ToString();
		}
		/// <summary>
		/// Reverses C# literal escaping. In verbatim mode only doubled quotes collapse. Otherwise
		/// each backslash consumes the next character, and unknown escapes such as "\q" keep just
		/// that character.
		/// </summary>
		public static String ConvertCSharpEscapeSequences(this String text, bool isVerbatim)
		{
			if (text == null) { throw new ArgumentNullException("text"); }
			if (isVerbatim) {
				return text.Replace("\"\"", "\"");
			} else {
				StringBuilder result = new StringBuilder();
				for (int i = 0; i < text.Length; i++) {
					if (text[i] == '\\') {
						i++;
						char escapedChar = text[i];
						switch (escapedChar) {
							case '0': result.Append('\0'); break;
							case '"': result.Append('"'); break;
							case '\\': result.Append('\\'); break;
							case 'r': result.Append('\r'); break;
							case 'f': result.Append('\f'); break;
							case 't': result.Append('\t'); break;
							case 'b': result.Append('\b'); break;
							case 'n': result.Append('\n'); break;
							case 'a': result.Append('\a'); break;
							case 'x':
								// ReadEscapeSeq reads up to four hex digits after the 'x'. The
								// loop below then advances i past the same digits. Example:
								// "\x41-" yields char 0x41 and skips "41".
								result.Append(ReadEscapeSeq(text, i + 1, 4, CodeDomHelper.EscapeSequenceRadix.Hex));
								int hexCount = 0;
								while (hexCount < 4 && IsHexDec(text[i + 1])) { i++; hexCount++; }
								break;
							default:
								// '0' is handled by its own case above, so this branch starts
								// octal reading at the digit itself. Example: "\101" gives
								// 1*64+0*8+1 = 65. octCount starts at 1 because that first digit
								// is already under i.
								if ((escapedChar >= '0') && (escapedChar <= '8')) {
									result.Append(ReadEscapeSeq(text, i, 3, CodeDomHelper.EscapeSequenceRadix.Oct));
									int octCount = 1;
									while (octCount < 3 && IsOct(text[i + 1])) { i++; octCount++; }
								} else {
									result.Append(escapedChar);
								}
								break;
						}
					} else {
						result.Append(text[i]);
					}
				}
				return result.ToString();
			}
		}
		/// <summary>
		/// Reads digits from startIndex, accumulating value*radix+digit and stopping at the first
		/// non-digit. The whole charCount window must lie inside the text, even if fewer digits are
		/// used. No matching digit at all also throws.
		/// </summary>
		private static Char ReadEscapeSeq(String text, int startIndex, int charCount, CodeDomHelper.EscapeSequenceRadix radix)
		{
			int endIndex = startIndex + charCount;
			if (endIndex > text.Length) {
				throw new Exception("Invalid string escape sequence.");
			}
			int result = 0;
			bool matched = false;
			for (int i = startIndex; i < endIndex; i++) {
				if (((radix == CodeDomHelper.EscapeSequenceRadix.Hex) && IsHexDec(text[i])) || ((radix == CodeDomHelper.EscapeSequenceRadix.Oct) && IsOct(text[i]))) {
					int shift = (radix == CodeDomHelper.EscapeSequenceRadix.Hex) ? 16 : 8;
					result = result * shift + ToDecimal(text[i]);
					matched = true;
				} else {
					break;
				}
			}
			if (!matched) {
				throw new Exception("Invalid string escape sequence.");
			}
			return (Char)result;
		}
		/// <summary>
		/// Visual Basic literals escape only quotes, by doubling them; ConvertVBEscapeSequences
		/// undoes this.
		/// </summary>
		public static String ConvertVBUnescapeSequences(String text)
		{
			if (text == null) {
				return null;
			}
			return text.Replace("\"", "\"\"");
		}
		public static String ConvertVBEscapeSequences(String text)
		{
			if (text == null) {
				return null;
			}
			return text.Replace("\"\"", "\"");
		}
		/// <summary>
		/// Callers pass only characters already accepted by IsHexDec or IsOct. Letters map from 10
		/// upward, so 'f' and 'F' both give 15.
		/// </summary>
		private static int ToDecimal(Char hexDec)
		{
			int offset = (hexDec - '0');
			if (offset < 10) {
				return offset;
			}
			if (Char.IsLower(hexDec)) {
				return ((hexDec - 'a') + 10);
			}
			if (Char.IsUpper(hexDec)) {
				return ((hexDec - 'A') + 10);
			}
			throw new ArgumentException("Invalid hexdec character " + hexDec);
		}
		private static bool IsHexDec(Char c)
		{
			if ((c >= '0') && (c <= '9')) {
				return true;
			}
			if (Char.IsLower(c)) {
				return ((c >= 'a') && (c <= 'f'));
			}
			if (Char.IsUpper(c)) {
				return ((c >= 'A') && (c <= 'F'));
			}
			return false;
		}
		private static bool IsOct(Char c)
		{
			return ((c >= '0') && (c < '8'));
		}
		private static string Escape(Char c)
		{
			// A char is 16 bits, so four lowercase hex digits always suffice: char 10 becomes
			// "\x000a".
			return ("\\x" + ((int)c).ToString("x4"));
		}
		/// <summary>
		/// Replaces each character that cannot appear in an identifier with join. It then prefixes
		/// '_' until the provider accepts the result, at most five times. After that the text is
		/// returned as it stands. Example: "3d-model" becomes "3d_model", which is invalid because
		/// of the leading digit, and then "_3d_model".
		/// </summary>
		public static string CreateIdentifier(string original, char join = '_', LanguageKind lang = LanguageKind.CSharp)
		{
			if (String.IsNullOrEmpty(original)) {
				return String.Empty;
			}
			StringBuilder builder = new StringBuilder();
			foreach (char c in original) {
				if (CanBePartOfIdentifier(c)) {
					builder.Append(c);
				} else {
					builder.Append(join);
				}
			}
			string result = builder.ToString();
			int joincnt = 0;
			while (!IsValidIdentifier(result, lang)) {
				result = "_" + result;
				joincnt++;
				if (joincnt == 5) { break; }
			}
			return result;
		}
		public static bool EndsWithAny(string text, String[] extensions)
		{
			if (extensions == null) {
				throw new ArgumentNullException("extensions");
			}
			if (text == null) {
				throw new ArgumentNullException("text");
			}
			foreach (String s in extensions) {
				if (text.EndsWith(s)) {
					return true;
				}
			}
			return false;
		}
		#region TabbedText
		/// <summary>
		/// Splits tab-separated text into rows, for example cells copied from a spreadsheet.
		/// ReadField advances i, and a reported line change closes the current row before the field
		/// is stored. The final row is always added, so empty text gives one empty row. A trailing
		/// newline adds an empty last row.
		/// </summary>
		public static List<List<String>> ParseTabbedText(String text)
		{
			if (text == null) {
				throw new ArgumentNullException("text");
			}
			List<List<String>> result = new List<List<String>>();
			List<String> csLine = new List<String>();
			int i = 0;
			bool lineChanged = false;
			while (i < text.Length) {
				String s = ReadField(text, ref i, out lineChanged);
				if (lineChanged) {
					result.Add(csLine);
					csLine = new List<String>();
				}
				// ReadField returns null for an empty field, so empty cells are left out: "a\t\tb"
				// gives the row ["a","b"].
				if (s != null) {
					csLine.Add(s);
				}
			}
			result.Add(csLine);
			return result;
		}
		/// <summary>
		/// Reads one field starting at i and leaves i after its terminator. A leading \r or \n
		/// marks a new row, and one following \n is consumed with it, so \r\n counts once. In an
		/// unquoted field a tab ends the field and is consumed. A \r ends it but is left for the
		/// next call to report.
		/// </summary>
		private static String ReadField(String text, ref int i, out bool lineChanged)
		{
			lineChanged = false;
			int qoute = 0;
			StringBuilder builder = null;
			if ((text[i] == '\r') || (text[i] == '\n')) {
				lineChanged = true;
				i++;
			}
			if (lineChanged && (i < text.Length) && (text[i] == '\n')) {
				i++;
			}
			bool isqoute = ((i < text.Length) && (text[i] == '"')) ? true : false;
			if (isqoute) { i++; }
			while (i < text.Length) {
				// In a quoted field, an odd run of quotes followed by another character is the
				// closing quote. A tab right after it is consumed.
				if (isqoute && ((qoute % 2) == 1) && (text[i] != '"')) {
					if (text[i] == '\t') {
						i++;
					}
					break;
				}
				if ((text[i] == '\t') && !isqoute) {
					i++;
					break;
				}
				if ((text[i] == '\r') && !isqoute) {
					break;
				}
				//QoureBegin
				if ((text[i] == '"') && isqoute) {
					qoute++;
					if ((qoute % 2) == 0) {
						if (builder == null) {
							builder = new StringBuilder();
						}
						builder.Append('"');
					}
				} else {
					if (builder == null) {
						builder = new StringBuilder();
					}
					// Any ordinary character resets the run count, so quote pairing starts fresh
					// after it.
					qoute = 0;
					builder.Append(text[i]);
				}
				i++;
			}
			if (builder != null) {
				return builder.ToString();
			}
			return null;
		}
		#endregion TabbedText
		/// <summary>
		/// Visual Basic keywords are capitalised, while C#, MC and unknown values get the lowercase
		/// C# form; the two methods below follow the same rule.
		/// </summary>
		public static String GetInterfaceReservedWordString(LanguageKind lang = LanguageKind.CSharp)
		{
			switch (lang) {
				case LanguageKind.VisualBasic:
					return "Interface";
				case LanguageKind.CSharp:
				case LanguageKind.MC:
				default:
					return "interface";
			}
		}
		public static String GetClassReservedWordString(LanguageKind lang = LanguageKind.CSharp)
		{
			switch (lang) {
				case LanguageKind.VisualBasic:
					return "Class";
				case LanguageKind.CSharp:
				case LanguageKind.MC:
				default:
					return "class";
			}
		}
		public static string GetPartialReservedWordString(LanguageKind lang = LanguageKind.CSharp)
		{
			switch (lang) {
				case LanguageKind.VisualBasic:
					return "Partial";
				case LanguageKind.CSharp:
				case LanguageKind.MC:
				default:
					return "partial";
			}
		}
		#endregion Methods
	}
}
