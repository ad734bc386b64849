using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Alrizo.CodeDom.CodeGeneration
{
    /// <summary>
    /// Specify how to generate files when we process a T4 template
    /// </summary>
    public enum OutputFileMode
    {
        /// <summary>
        /// stores the result to the project folder
        /// </summary>
        ProjectFolder,

        /// <summary>
        /// stores the result to a folder corresponding to the location of the file used to create the result
        /// </summary>
        FileFolder,

        /// <summary>
        /// classes are placed in subnamespaces
        /// </summary>
        SubNamespaces
    }

    /// <summary>
    /// This class is used to emulate the T4 run-time.
    /// This means it is responsible for rendering the T4 text templates and save the successive versions of the files
    /// to the appropriate locations on disk
    /// </summary>
    public class TemplateContext
    {
        /// <summary>
        /// Settings supply the output path and the output mode used when splitting.
        /// </summary>
        protected CodeGenerationSettings CodeGenerationSettings;

        /// <summary>
        /// A span of the template buffer given as Start and Length, with the file name and
        /// namespace it is saved under.
        /// </summary>
        private class Block
        {
            public int Length;
            public string Name = string.Empty;
            public string Namespace = string.Empty;
            public int Start;
        }

        private Block currentBlock;
        private StringBuilder template;
        private string templateFile;

        public StringBuilder Template
        {
            get { return template; }
        }

        protected List<string> FileNames = new List<string>();
        protected string OutputPath = string.Empty;

        private List<Block> files = new List<Block>();
        private Block footer = new Block();
        private Block header = new Block();

        public TemplateContext(string templateFile, StringBuilder template, CodeGenerationSettings settings)
        {
            CodeGenerationSettings = settings;
            this.templateFile = templateFile;
            this.template = template;
        }

        /// <summary>
        /// Preparation beforet the file generation
        /// </summary>
        /// <param name="fileName"></param>
        public void PrepareFile(string fileName)
        {
            // Preparing file to be edited
            if (File.Exists(fileName))
            {
                MakeFileWritable(fileName);
            }

            // Check if the output path exists
            string dir = Path.GetDirectoryName(fileName);
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
        }

        /// <summary>
        /// If the file already exists, we add it to the list of the files to render
        /// </summary>
        /// <param name="fileName"></param>
        public void AddFile(string fileName)
        {
            // Only files already on disk are recorded; a null, empty or missing name is skipped.
            if (!string.IsNullOrEmpty(fileName) && File.Exists(fileName))
            {
                FileNames.Add(fileName);
            }
        }

        /// <summary>
        /// Write the new content to the file
        /// </summary>
        /// <param name="fileName">Name of the file to write</param>
        /// <param name="content">file content</param>
        protected virtual void CreateFile(string fileName, string content)
        {
            // A file whose text is unchanged is not touched, so its timestamp and read-only flag
            // stay as they are.
            if (RequiresWriteToFile(fileName, content))
            {
                PrepareFile(fileName);
                File.WriteAllText(fileName, content);
            }
        }

        /// <summary>
        /// Indicate the end of the first cell of the template file
        /// </summary>
        public void EndBlock()
        {
            // Closes the open block at the current template length. Header and footer are kept
            // apart, and every other block becomes an output file.
            if (CurrentBlock != null)
            {
                CurrentBlock.Length = template.Length - CurrentBlock.Start;
                if ((CurrentBlock != header) && (CurrentBlock != footer))
                {
                    files.Add(CurrentBlock);
                }
                currentBlock = null;
            }
        }

        /// <summary>
        /// Provide the namespace used by the custom tool
        /// </summary>
        /// <param name="fileName">Namespace of codesnippet instance conformed as ProductName.Section.Folder</param>
        public virtual string GetCustomToolNamespace(string fileName)
        {
            return null;
        }

        /// <summary>
        /// Return the outptu path
        /// </summary>
        /// <param name="inputFilePath"></param>
        public virtual string GetSafeCodeGenPath(string inputFilePath)
        {
            var codeGenPath = CodeGenerationSettings.OutputPath;
            if (string.IsNullOrEmpty(codeGenPath))
            {
                codeGenPath = inputFilePath;
            }
            else
            {
                if (!Path.IsPathRooted(codeGenPath))
                {
                    codeGenPath = Path.Combine(inputFilePath, codeGenPath);
                }
            }

            // Forces a trailing backslash so that DirectoryInfo treats the last segment as a
            // directory.
            if (!codeGenPath.EndsWith("\\"))
                codeGenPath += "\\";

            return new DirectoryInfo(codeGenPath).FullName;
        }

        /// <summary>
        /// If the file is read-only, we update its attributes
        /// </summary>
        /// <param name="fileName">Name of the file</param>
        protected virtual void MakeFileWritable(string fileName)
        {
            FileAttributes attributes = File.GetAttributes(fileName);

            // Is the file read-only?
            if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
            {
                // Yes --> Change the attributes of the file
                attributes ^= FileAttributes.ReadOnly;
                File.SetAttributes(fileName, attributes);
            }
        }

        /// <summary>
        /// Render the new content to the folder of the template file
        /// </summary>
        /// <param name="split">if true, creates as many files as the number of elements in the file we need to save</param>
        public virtual void GetOutputPath(bool split)
        {
            Process(split, Path.GetDirectoryName(templateFile));
        }

        /// <summary>
        /// Render the new content and generate the files on disk
        /// </summary>
        /// <param name="split">if true, creates as many files as the number of elements in the file we need to save</param>
        public virtual void Process(bool split)
        {
            Process(split, Path.GetDirectoryName(templateFile));
        }

        /// <summary>
        /// Render the new content and generate the files on disk
        /// </summary>
        public virtual void Process(bool split, string outputPath)
        {
            OutputPath = outputPath;
            if (split)
            {
                // Closes any block still open, so that the last file gets its length.
                EndBlock();

                var headerText = template.ToString(header.Start, header.Length);
                var footerText = template.ToString(footer.Start, footer.Length);
                // Blocks are cut out from last to first, so removing one never shifts the Start of
                // a block still waiting. Reversing the list in place also means that a second
                // split run visits the blocks in the original order.
                files.Reverse();
                foreach (Block block in files)
                {
                    // Each file holds the header text, its own block and the footer text, all
                    // taken before any removal.
                    var fileName = headerText + template.ToString(block.Start, block.Length) + footerText;
                    if (CodeGenerationSettings.OutputMode == OutputFileMode.SubNamespaces)
                    {
                        // Files in the default namespace, or every file when there is no default
                        // namespace, go directly into the output folder. The rest go into a
                        // subfolder named by the namespace string.
                        if (DefaultProjectNamespace == block.Namespace || string.IsNullOrEmpty(DefaultProjectNamespace))
                        {
                            FileNames.Add(block.Name);
                            CreateFile(Path.Combine(outputPath, block.Name), fileName);
                        }
                        else
                        {
                            FileNames.Add(Path.Combine(block.Namespace, block.Name));
                            var relativeFilePath = Path.Combine(block.Namespace, block.Name);
                            CreateFile(Path.Combine(outputPath, relativeFilePath), fileName);
                        }
                    }
                    else
                    {
                        FileNames.Add(block.Name);
                        CreateFile(Path.Combine(outputPath, block.Name), fileName);
                    }
                    // Removes the saved block from the template, so only the header, the footer
                    // and text outside any block remain.
                    template.Remove(block.Start, block.Length);
                }
            }
        }

        /// <summary>
        /// the content is different from the file on disk
        /// </summary>
        /// <param name="fileName">Name of the property</param>
        /// <param name="newContent">new content of the file</param>
        /// <returns>true if the content is different, false otherwise</returns>
        protected bool RequiresWriteToFile(string fileName, string newContent)
        {
            // Compares the whole text with the current file content; any difference, including
            // line endings, triggers a write.
            return !File.Exists(fileName) || File.ReadAllText(fileName) != newContent;
        }

        /// <summary>
        /// Start the footer block of the template
        /// </summary>
        public void StartFooter()
        {
            CurrentBlock = footer;
        }

        /// <summary>
        /// Start the header block of the template
        /// </summary>
        public void StartHeader()
        {
            CurrentBlock = header;
        }

        /// <summary>
        /// Define a new Block and mark a start of the file (header)
        /// </summary>
        /// <param name="name">Name of the file</param>
        public void StartNewFileBlock(string name, string @namespace)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            // A null namespace is stored as an empty string, which Path.Combine leaves out.
            Block newBlock = new Block
            {
                Name = name,
                Namespace = @namespace ?? string.Empty
            };
            CurrentBlock = newBlock;
        }

        #region PROPERTIES

        private Block CurrentBlock
        {
            get { return currentBlock; }
            // Setting a block first closes the one that is open and then anchors the new one at
            // the current end of the template.
            set
            {
                if (CurrentBlock != null)
                {
                    EndBlock();
                }
                if (value != null)
                {
                    value.Start = template.Length;
                }
                currentBlock = value;
            }
        }

        public virtual string DefaultProjectNamespace => null;

        #endregion PROPERTIES
    }
}
