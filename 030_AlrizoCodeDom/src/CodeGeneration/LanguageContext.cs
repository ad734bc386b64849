using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

using Microsoft.CSharp;
using Microsoft.VisualBasic;

using static Alrizo.CodeDom.Extensions;
using Alrizo.CodeDom;

namespace Alrizo.CodeDom.CodeGeneration
{
    /// <summary>
    /// the global context for code generation for all the code documents generated during the request
    /// </summary>
    public class LanguageContext
    {
        public const string CSharpLanguage = "CSharp";
        public const string VbNetLanguage = "VisualBasic";

        private StringBuilder codeBuffer;

        private List<CodeDocument> codeDocuments;

        private bool isCSharpProvider;

        private bool isVbProvider;

        private CodeGeneratorOptions options;

        private CodeDomProvider provider;
        private CodeDocument defaultDocument;

        private StringWriter writer;

        internal LanguageKind Language
        {
            get
            {
                if (isVbProvider)
                {
                    return LanguageKind.VisualBasic;
                }
                return LanguageKind.CSharp;
            }
        }

        /// <summary>
        /// Only the exact CSharpCodeProvider and VBCodeProvider types are accepted; a subclass of
        /// either fails the type comparison and throws.
        /// </summary>
        internal LanguageContext(CodeDomProvider provider)
        {
            this.provider = provider;
            if (this.provider.GetType() == typeof(CSharpCodeProvider))
            {
                isCSharpProvider = true;
            }
            if (this.provider.GetType() == typeof(VBCodeProvider))
            {
                isVbProvider = true;
            }
            if (!(isCSharpProvider || isVbProvider))
            {
                throw new ArgumentException(string.Format(
                    "Invalid parameter of type {0} used: the language is not supported.",
                    this.provider.GetType()), nameof(provider));
            }
            codeBuffer = new StringBuilder();
            // Invariant culture keeps numbers and dates in generated literals the same on every
            // machine.
            writer = new StringWriter(codeBuffer, CultureInfo.InvariantCulture);
            options = GetCompilerOptions();
            codeDocuments = new List<CodeDocument>();
        }

        #region PUBLIC MEMBERS
        /// <summary>
        /// add a code dom to this language context for generation
        /// </summary>
        /// <param name="dom">the compile unit to add</param>
        public void AddCodeDom(CodeDocument dom)
        {
            codeDocuments.Add(dom);
        }

        /// <summary>
        /// create a new code dom container
        /// </summary>
        /// <returns></returns>
        public CodeDocument CreateCodeDom()
        {
            return new CodeDocument(this);
        }

        /// <summary>
        /// creates a generation context for the language provided
        /// </summary>
        /// <param name="language">
        /// the language in which the code should be generated (CSharp or VisualBasic)
        ///</param>
        /// <returns>the appropriate language context</returns>
        public static LanguageContext CreateContext(string language)
        {
            return new LanguageContext(CodeDomProvider.CreateProvider(language));
        }

        /// <summary>
        /// creates a C# generation context
        /// </summary>
        /// <returns>the c#-specific language context configured with all we need to switch to c#</returns>
        public static LanguageContext CreateCSharpContext()
        {
            return CreateContext(CSharpLanguage);
        }

        /// <summary>
        /// creates a Visual Basic generation context
        /// </summary>
        /// <returns>the visual basic-specific language context configured with all we need to switch to visual basic</returns>
        public static LanguageContext CreateVbContext()
        {
            return CreateContext(VbNetLanguage);
        }

        /// <summary>
        /// Returns everything written into the shared buffer since the last drain and empties it.
        /// Text written directly through Writer by a caller is picked up by the next
        /// string-returning call.
        /// </summary>
        private string GetCodeBuffer()
        {
            var response = codeBuffer.ToString();
            codeBuffer.Clear();
            return response;
        }

        #region GENERATION METHODS

        /// <summary>
        /// generate the code for a compile unit using code dom
        /// </summary>
        /// <param name="compileUnit">the compile unit instance</param>
        /// <returns></returns>
        public virtual string GenerateCodeFromCompileUnit(CodeCompileUnit compileUnit)
        {
            // The string-returning overloads write into the shared writer and then drain it. They
            // depend on Writer still wrapping codeBuffer; if another writer is assigned, these
            // methods return an empty string.
            provider.GenerateCodeFromCompileUnit(compileUnit, writer, options);
            return GetCodeBuffer();
        }

        /// <summary>
        /// Writes to the writer passed in, with the context options; the shared buffer is left
        /// untouched.
        /// </summary>
        public virtual void GenerateCodeFromCompileUnit(CodeCompileUnit compileUnit, StringWriter writer)
        {
            provider.GenerateCodeFromCompileUnit(compileUnit, writer, options);
        }

        public virtual void GenerateCodeFromCompileUnit(CodeCompileUnit compileUnit,
            TextWriter writer,
            CodeGeneratorOptions options)
        {
            provider.GenerateCodeFromCompileUnit(compileUnit, writer, options);
        }

        /// <summary>
        /// generate the code for an expression using code dom
        /// </summary>
        /// <param name="expression">the expression instance</param>
        /// <returns></returns>
        public virtual string GenerateCodeFromExpression(CodeExpression expression)
        {
            provider.GenerateCodeFromExpression(expression, writer, options);
            return GetCodeBuffer();
        }

        public virtual void GenerateCodeFromExpression(CodeExpression expression, StringWriter writer)
        {
            provider.GenerateCodeFromExpression(expression, writer, options);
        }

        public virtual void GenerateCodeFromExpression(CodeExpression expression,
            TextWriter writer,
            CodeGeneratorOptions options)
        {
            provider.GenerateCodeFromExpression(expression, writer, options);
        }

        /// <summary>
        /// generate the code for a type member using code dom
        /// </summary>
        /// <param name="member">the member instance</param>
        /// <returns></returns>
        public virtual string GenerateCodeFromMember(CodeTypeMember member)
        {
            provider.GenerateCodeFromMember(member, writer, options);
            return GetCodeBuffer();
        }

        public virtual void GenerateCodeFromMember(CodeTypeMember member, StringWriter writer)
        {
            provider.GenerateCodeFromMember(member, writer, options);
        }

        public virtual void GenerateCodeFromMember(CodeTypeMember member, TextWriter writer, CodeGeneratorOptions options)
        {
            provider.GenerateCodeFromMember(member, writer, options);
        }

        /// <summary>
        /// generate the code for a namespace using code dom
        /// </summary>
        /// <param name="codeNamespace">the namespace instance</param>
        /// <returns></returns>
        public virtual string GenerateCodeFromNamespace(CodeNamespace codeNamespace)
        {
            provider.GenerateCodeFromNamespace(codeNamespace, writer, options);
            return GetCodeBuffer();
        }

        public virtual void GenerateCodeFromNamespace(CodeNamespace codeNamespace, StringWriter writer)
        {
            provider.GenerateCodeFromNamespace(codeNamespace, writer, options);
        }

        public virtual void GenerateCodeFromNamespace(CodeNamespace codeNamespace,
            TextWriter writer,
            CodeGeneratorOptions options)
        {
            provider.GenerateCodeFromNamespace(codeNamespace, writer, options);
        }

        /// <summary>
        /// generate the code for an statement using code dom
        /// </summary>
        /// <param name="statement">the statement instance</param>
        /// <returns></returns>
        public virtual string GenerateCodeFromStatement(CodeStatement statement)
        {
            provider.GenerateCodeFromStatement(statement, writer, options);
            return GetCodeBuffer();
        }

        public virtual void GenerateCodeFromStatement(CodeStatement statement, StringWriter writer)
        {
            provider.GenerateCodeFromStatement(statement, writer, options);
        }

        public virtual void GenerateCodeFromStatement(CodeStatement statement,
            TextWriter writer,
            CodeGeneratorOptions options)
        {
            provider.GenerateCodeFromStatement(statement, writer, options);
        }

        /// <summary>
        /// generate the code for a type declaration using code dom
        /// </summary>
        /// <param name="codeType">the type instance</param>
        /// <returns></returns>
        public virtual string GenerateCodeFromType(CodeTypeDeclaration codeType)
        {
            provider.GenerateCodeFromType(codeType, writer, options);
            return GetCodeBuffer();
        }

        public virtual void GenerateCodeFromType(CodeTypeDeclaration codeType, StringWriter writer)
        {
            provider.GenerateCodeFromType(codeType, writer, options);
        }

        public virtual void GenerateCodeFromType(CodeTypeDeclaration codeType, TextWriter writer, CodeGeneratorOptions options)
        {
            provider.GenerateCodeFromType(codeType, writer, options);
        }

        #endregion //GENERATION METHODS

        /// <summary>
        /// the compiler configuration, is should be customized per language ; for the interface, this
        /// attribute is defined internally
        /// </summary>
        /// <returns>the customized compiler configuration</returns>
        internal CodeGeneratorOptions GetCompilerOptions()
        {
            // VerbatimOrder keeps members in the order they were added, and the "C" bracing style
            // places each brace on its own line, which ExtractSignature relies on when it cuts at
            // the first brace.
            var response = new CodeGeneratorOptions
            {
                BlankLinesBetweenMembers = false,
                IndentString = IndentString,
                VerbatimOrder = true,
                BracingStyle = "C"
            };

            return response;
        }

        /// <summary>
        /// the indentation from a C# or VB.net file
        /// </summary>
        public string IndentString {
            get { return "    "; }
        }

        /// <summary>
        /// p below 1 gives an empty string; for example, p = 3 gives twelve spaces.
        /// </summary>
        public string GetIndentString(int p = 1)
        {
            if (p < 1) return string.Empty;
            if (p == 1) return IndentString;
            if (p == 2) return IndentString + IndentString;
            var response = new StringBuilder();
            for (int i = 0; i < p; i++)
            {
                response.Append(IndentString);
            }
            return response.ToString();
        }

        /// <summary>
        /// Keeps the text before the first "{" for C#, or before the first "End" for VB. Empty
        /// pieces are dropped, so input that starts with the separator returns the piece after it;
        /// input with no separator comes back whole.
        /// </summary>
        private string ExtractSignature(string codeBufferTemp)
        {
            if (isCSharpProvider)
            {
                var lines = codeBufferTemp.Split(
                    new string[] { "{" }, StringSplitOptions.RemoveEmptyEntries
                );
                if (lines.Length >= 1)
                    return lines[0];
            }
            else if (isVbProvider)
            {
                var lines = codeBufferTemp.Split(
                    new string[] { "End" }, StringSplitOptions.RemoveEmptyEntries
                );
                if (lines.Length >= 1)
                    return lines[0];
            }

            return string.Empty;
        }

        /// <summary>
        /// generate the code fo an implemented list of interfaces (for visual basic and for C#)
        /// </summary>
        /// <param name="codeInterface">the interface container</param>
        /// <returns></returns>
        public string GetImplementedInterfaces(CodeTypeDeclaration codeInterface)
        {
            string response = string.Empty;
            // Nothing is emitted when there are no interfaces, so a class with none gets no
            // trailing ":" or "Implements".
            if (codeInterface.Interfaces().FirstOrDefault() != null)
            {
                if (isCSharpProvider)
                {
                    response += " :";
                }
                else if (isVbProvider)
                {
                    response += " Implements";
                }

                foreach (CodeTypeDeclaration @interface in codeInterface.Interfaces())
                {
                    response += $" {@interface.Name},";
                }

                // Drops the trailing comma after the last name: " : IA, IB," becomes " : IA, IB".
                response = response.Substring(0, response.Length - 1);
            }

            return response;
        }

        /// <summary>
        /// generate the code fo an inherited class (for visual basic and for C#)
        /// </summary>
        /// <param name="codeClass">the class container</param>
        /// <returns></returns>
        public string GetImplementedTypes(CodeTypeDeclaration codeClass)
        {
            string response = string.Empty;
            var baseClass = codeClass.BaseClass();
            if (baseClass != null)
            {
                if (isCSharpProvider)
                {
                    // The base type name is written as stored in BaseType, not resolved for the
                    // target language.
                    response += " : " + baseClass.BaseType;
                }
                else if (isVbProvider)
                {
                    response += " Inherits " + baseClass.BaseType;
                }
            }
            var interfaces = codeClass.Interfaces();
            if (interfaces.Count() > 0)
            {
                // In C# the interfaces follow the base class after a comma, as in " : Base, IA".
                // VB needs a separate " Implements" clause instead.
                if (baseClass != null)
                {
                    if (isCSharpProvider)
                    {
                        response += ",";
                    }
                    else if (isVbProvider)
                    {
                        response += " Implements";
                    }
                }
                else
                {
                    if (isCSharpProvider)
                    {
                        response += " :";
                    }
                    else if (isVbProvider)
                    {
                        response += " Implements";
                    }
                }

                foreach (CodeTypeDeclaration @interface in interfaces)
                {
                    response += $" {@interface.Name},";
                }

                response = response.Substring(0, response.Length - 1);
            }

            return response;
        }

        public string GetIncompatibleModifiersErrorMessage(CodeMemberProperty property, string inputFilePath)
        {
            //first, getting the namespace name
            if (!property.TryGetUserData("NamespaceName", out string namespaceName))
                namespaceName = string.Empty;

            //second, getting the current class name
            if (!property.TryGetUserData("ClassName", out string currentClassName))
                currentClassName = string.Empty;

            var shortClassNameToDisplay = currentClassName;
            if (!string.IsNullOrEmpty(namespaceName))
                shortClassNameToDisplay = $"{namespaceName}.{shortClassNameToDisplay}";

            return string.Format(
                "Invalid access modifiers (inheritance and scope) for property '{0}' of class '{1}' generated. " +
                "Please check property definition in your domain model, file '{2}'.",
                property.Name, shortClassNameToDisplay, inputFilePath);
        }

        /// <param name="defaultExtension">cannot contain a path</param>
        public string GetIncompatibleModifiersErrorMessage(CodeMemberProperty property, string defaultExtension, string inputFilePath, bool generateMultipleFiles = true)
        {
            //first, getting the namespace name
            if (!property.TryGetUserData("NamespaceName", out string namespaceName))
                namespaceName = string.Empty;

            //second, getting the current class name
            if (!property.TryGetUserData("ClassName", out string currentClassName))
                currentClassName = string.Empty;

            var shortClassNameToDisplay = currentClassName;
            if (!string.IsNullOrEmpty(namespaceName))
                shortClassNameToDisplay = $"{namespaceName}.{shortClassNameToDisplay}";

            // With one file per class, the failing file is the class name plus the given
            // extension, so that extension must not contain a path.
            var fileWithError = $"{currentClassName}{defaultExtension}";
            var errorMessage = "Invalid settings for property '{0}' of class '{1}' generated in file '{2}'.";
            if (!generateMultipleFiles)
            {
                fileWithError = Path.GetFileName(inputFilePath);
                // Replace swaps every occurrence of the old extension in the file name, not only
                // the last one. A name with no extension makes the text to replace empty, and
                // string.Replace throws on an empty old value.
                fileWithError = fileWithError.Replace(Path.GetExtension(fileWithError),
                    $".{provider.FileExtension}");
            }

            return string.Format(errorMessage, property.Name, shortClassNameToDisplay, fileWithError);
        }

        public string GetPropertyErrorMessageForIncompatibleModifiers(string propertyName, string firstModifier, string secondModifier)
        {
            return $"property '{propertyName}' cannot be '{firstModifier}' and '{secondModifier}' at the same time.";
        }

        /// <summary>
        /// generate the code for an interface signature (for visual basic and for C#)
        /// Function OperateInputIdentifier(ByVal area as String, params as Integer[]) As int?
        /// (visual basic)
        /// partial int? OperateInputIdentifier(string area, params int[] parameters);
        /// </summary>
        /// <param name="function">the function instance</param>
        /// <returns></returns>
        public string GetInterfaceOperationSignature(CodeMemberMethod function)
        {
            return ExtractSignature(GetOperationSignature(function));
        }

        /// <summary>
        /// generate the code for an interface signature (for visual basic and for C#)
        /// </summary>
        /// <param name="function">the function instance</param>
        /// <returns></returns>
        public string GetOperationSignature(CodeMemberMethod function)
        {
            var response = new StringBuilder();
            using (var writer = new StringWriter(response, CultureInfo.InvariantCulture))
            {
                // A local writer keeps the rendered member out of the shared buffer, so pending
                // shared output is not drained.
                GenerateCodeFromMember(function, writer);
                return response.ToString();
            }
        }

        /// <summary>
        /// generate the code to instantiate a partial function (C#)
        /// </summary>
        /// <param name="function">the function instance</param>
        /// <returns></returns>
        public string GetPartialOperationSignature(CodeMemberMethod function)
        {
            return ExtractSignature(GetOperationSignature(function));
        }

        /// <summary>
        /// generate the code for an interface signature (for visual basic and for C#)
        /// </summary>
        /// <param name="parameters">the list of parameters</param>
        /// <returns></returns>
        public string GetOperationParameters(IEnumerable<CodeParameterDeclarationExpression> parameters)
        {
            // An empty sequence gives "()" without generating anything.
            if (parameters.FirstOrDefault() == null)
                return "()";
            var response = new StringBuilder();
            using (var writer = new StringWriter(response, CultureInfo.InvariantCulture))
            {
                foreach (CodeParameterDeclarationExpression parameter in parameters)
                {
                    GenerateCodeFromExpression(parameter, writer);
                    // Every parameter is followed by ", "; the last separator is cut once the loop
                    // ends.
                    writer.Write(", ");
                }

                response.Insert(0, "(");
                // Removes the final ", ". This runs after the Insert, but the Insert is at the
                // front, so the trailing two characters are still the separator.
                response.Remove(response.Length - 2, 2);
                response.Append(")");
                return response.ToString();
            }
        }

        /// <summary>
        /// generate the code to instantiate a signature for a field (c#)
        /// </summary>
        /// <param name="field">the field instance</param>
        /// <returns></returns>
        public string GetFieldSignature(CodeMemberField field)
        {
            var response = new StringBuilder();
            using (var writer = new StringWriter(response, CultureInfo.InvariantCulture))
            {
                GenerateCodeFromMember(field, writer);
                return response.ToString();
            }
        }

        /// <summary>
        /// remove a dom document from the context generation
        /// </summary>
        /// <param name="dom">the compile unit tp remove</param>
        public void RemoveCodeDom(CodeDocument dom)
        {
            codeDocuments.Remove(dom);
        }

        internal string ResolvedTypeString(string type)
        {
            return type;
        }

        /// <summary>
        /// Null is ignored, so a default that is already set cannot be cleared here. The default is
        /// also registered in the document list once.
        /// </summary>
        public void SetDefaultDocument(CodeDocument defaultDocument)
        {
            if(defaultDocument != null)
            {
                this.defaultDocument = defaultDocument;
                if (!codeDocuments.Contains(this.defaultDocument))
                    codeDocuments.Add(this.defaultDocument);
            }
        }

        #endregion PUBLIC MEMBERS

        public List<CodeDocument> CodeDocuments
        {
            get
            {
                return codeDocuments ?? (codeDocuments = new List<CodeDocument>());
            }
        }

        public CodeDocument DefaultDocument
        {
            get
            {
                // With no explicit default, the first added document acts as the default; with no
                // documents, this returns null.
                if(defaultDocument == null && codeDocuments.Count > 0) {
                    return codeDocuments[0];
                }

                return defaultDocument;
            }
        }

        public CodeDomProvider Provider
        {
            get
            {
                return provider;
            }
        }

        public StringWriter Writer
        {
            get
            {
                return writer;
            }
            set
            {
                writer = value;
            }
        }
    }
}
