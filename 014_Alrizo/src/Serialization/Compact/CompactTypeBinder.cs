using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;

namespace Alrizo.Serialization.Compact {
    public class CompactTypeBinder : SerializationBinder {
        private SerializationBinder _primaryBinder;

        #region Public properities

        public SerializationBinder PrimaryBinder {
            get { return _primaryBinder; }
            set { _primaryBinder = value; }
        }
        #endregion

        public override Type BindToType( string assemblyName, string typeName ) {

            Type typeToDeserialize = null;

            if ( _primaryBinder != null ) {
                // See if the user wants to supply an assembly 
                typeToDeserialize = _primaryBinder.BindToType( assemblyName, typeName );
            }

            if ( typeToDeserialize == null ) {
                TypeBinder.BindToNewType( ref assemblyName, ref typeName );

                // For simple in-proc serialization, the type being deserialized will most likely
                // live in an assembly already loaded into the AppDomain. However, for the more 
                // complex cross-AppDomain or cross-process serialization cases, we don't have the 
                // assembly loaded. To see if it's already loaded we attempt to load the assembly 
                // using the stronger type-loading mechanism and see if we get a valid Assembly handle.
                // If so, then we look for the type in the calling assembly. 
                var loadedAssembly = GetAssembly( assemblyName );

                if ( loadedAssembly != null ) {
                    typeToDeserialize = loadedAssembly.GetType( typeName, false );
                }
            }

            return typeToDeserialize;
        }

        private Assembly GetAssembly( string assemblyName ) {
            try {
                var partialName = new AssemblyName( assemblyName );
                Assembly asm = null;

                if ( !String.IsNullOrEmpty( TypeBinder.TargetDir ) && File.Exists( Path.Combine( TypeBinder.TargetDir, partialName.Name + ".dll" ) ) ) {
                    asm = Assembly.LoadFile( Path.Combine( TypeBinder.TargetDir, partialName.Name + ".dll" ) );
                    if ( asm != null ) {
                        return asm;
                    }
                }

                asm = AssemblyLoader.Load( partialName );
                if ( asm != null ) {
                    return asm;
                }

                asm = Assembly.Load( assemblyName );

                return asm;
            }
            catch {
                return null;
            }
        }
    }
}
