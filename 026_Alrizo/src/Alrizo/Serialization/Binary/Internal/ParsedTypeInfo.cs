using System;
using System.Collections.Generic;
using System.Linq;

namespace Alrizo.Serialization.Binary.Internal
{
    internal class ParsedTypeInfo
    {
        /// <summary>
        /// Populated only when the basis of the type is defined as Nullable<type>
        /// </summary>
        public bool IsNullable;


        /// <summary>
        /// Populated when type is an Array
        /// </summary>
        public int ArrayRank;

        public bool IsArray
        {
            get { return ArrayRank > 0; }
        }


        /// <summary>
        /// Populated when a type is a generic type. 
        /// </summary>
        public List<ParsedTypeInfo> GenericParameters;
        public bool IsGeneric
        {
            get { return GenericParameters != null && GenericParameters.Count > 0; }
        }

        public string TypeName;

        public string Assembly;


        public ParsedTypeInfo(string name)
        {
            int commaParen = 0;
            int atArrays = 0;
            int arrayRank = 0;
            Block block = new Block();  // current block level
            var rootBlock = block;  // root level
            int level = 0;

            // Simple parse for a string
            for (int x = 0; x < name.Length; x++)
            {
                char c = name[x];

                // Array block
                if (c == '[')
                {
                    if (level == 0 && atArrays == 0)
                    {
                        atArrays = x;
                    }

                    if (name[x + 1] == ']')
                    {
                        x++;
                        if (level == 0)
                            arrayRank = 1;
                    }
                    else
                    {
                        level++;
                        Block b = new Block
                        {
                            Start = x + 1,
                            Level = level,
                            ParentBlock = block
                        };
                        block.InnerBlocks.Add(b);
                        block = b;
                    }
                }
                else if (c == ']')
                {
                    block.End = x - 1;
                    string typeName = name.Substring(block.Start, x - block.Start);
                    if (!typeName.Any(char.IsLetter))
                    {
                        // count the parameters if we have no letters which means no generic parameters
                        arrayRank = typeName.Count(ch => ch == ',') + 1;
                    }
                    else
                    {
                        if (typeName[0] != '[')
                        {
                            block.TypeInfo = new ParsedTypeInfo(typeName);
                            if (level == 2)
                            {
                                if (GenericParameters == null)
                                    GenericParameters = new List<ParsedTypeInfo>();
                                GenericParameters.Add(block.TypeInfo);
                            }
                            
                        }
                    }
                    block = block.ParentBlock;
                    level--;
                }
                // only paren comma in outer level
                else if (level == 0 && c == ',')
                {
                    commaParen = x;
                    break;
                }
            }

            ArrayRank = arrayRank;

            // extract name and type from the assembly name component
            if (commaParen == 0)
            {
                TypeName = name;
            }
            else
            {
                TypeName = name.Substring(0, commaParen);
                Assembly = name.Substring(commaParen + 2);
                if (Assembly.StartsWith("System.Private.CoreLib,") ||
                    Assembly.StartsWith("mscorlib,"))
                {
                    Assembly = typeof(object).Assembly.FullName;
                }
            }

            // check nullable flags
            if (TypeName.EndsWith("?"))
            {
                IsNullable = true;
                TypeName = TypeName.Remove(TypeName.Length - 1);
            }

            // Strip arrays
            if (atArrays > 0)
            {
                TypeName = TypeName.Substring(0, atArrays);
            }
        }


        public Type CreateType()
        {
            Type type = null;

            if (IsGeneric)
            {
                string typeName = TypeName;
                if (!typeName.Contains('`'))
                {
                    typeName += "`" + GenericParameters.Count;
                }
                type = TypeCache.DoResolveType(typeName + ", " + Assembly);
                type = type.MakeGenericType(GenericParameters.Select(t => t.CreateType()).ToArray());
            }
            else
            {
                type = TypeCache.DoResolveType(TypeName + ", " + Assembly);
            }

            if (IsNullable)
            {
                type = typeof(Nullable<>).MakeGenericType(new Type[] { type });
            }

            if (!IsArray)
            {
                return type;
            }

            if (ArrayRank == 1)
            {
                return type.MakeArrayType();
            }

            return type.MakeArrayType(ArrayRank);
        }



        private class Block
        {
            /// <summary>
            /// Start Position in string after the start [
            /// </summary>
            public int Start;

            /// <summary>
            /// End Position before the end ]
            /// </summary>
            public int End;

            /// <summary>
            /// Bracket Level - each level should have a comma seperator
            /// </summary>
            public int Level;

            /// <summary>
            /// Parent block
            /// </summary>
            public Block ParentBlock;

            /// <summary>
            /// If this block holds a type, this value is populated with the type information
            /// </summary>
            public ParsedTypeInfo TypeInfo;

            /// <summary>
            /// List of child blocks
            /// </summary>
            public List<Block> InnerBlocks = new List<Block>();
        }
    }

}
