using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Permissions;

namespace Alrizo.Serialization.Compact {
    /// <summary>
    /// This is a wrapper around BinaryFormatter that uses the CompactTypeSurrogate and the CompactTypeBinder.
    /// </summary>
    [CLSCompliant( false )]
    public sealed class CompactBinaryFormatter {
        private BinaryFormatter _binaryFormatter;
        private CompactTypeSurrogate _compactSurrogate = new CompactTypeSurrogate();
        private CompactTypeBinder _compactBinder = new CompactTypeBinder();

        /// <overloads>
        ///   <summary>
        ///     Constructs a new instance of the CompactBinaryFormatter class.
        ///   </summary>
        /// </overloads>
        /// <summary>
        ///   Constructs a new instance of the CompactBinaryFormatter class with
        ///   an empty StreamingContext and a default ISurrogateSelector.
        /// </summary>
        public CompactBinaryFormatter() {
            _binaryFormatter = new BinaryFormatter();
            _binaryFormatter.SurrogateSelector = _compactSurrogate;
            _binaryFormatter.Binder = _compactBinder;
        }

        /// <summary>
        ///   Constructs a new instance of the CompactBinaryFormatter class with
        ///   the specified StreamingContext and ISurrogateSelector.
        /// </summary>
        public CompactBinaryFormatter( ISurrogateSelector selector, StreamingContext context ) {
            _binaryFormatter = new BinaryFormatter( selector, context );
            _binaryFormatter.SurrogateSelector = _compactSurrogate;
            _compactSurrogate.nextSelector = selector;
            _binaryFormatter.Binder = _compactBinder;
        }

        #region Serialization methods

        /// <summary>
        /// Deserializes data from the specified stream into an object graph using standard binary serializer layout.
        /// </summary>
        /// <param name="serializationStream">The stream to deserialize from.</param>
        /// <returns>The top object of the deserialized graph.</returns>
        public object Deserialize( Stream serializationStream ) {
            return _binaryFormatter.Deserialize( serializationStream );
        }

        /// <summary>
        /// Serializes graph into a stream using standard binary serializer layout.
        /// </summary>
        /// <param name="serializationStream">The stream to serialize to.</param>
        /// <param name="graph">The object to serialize.</param>
        public void Serialize( Stream serializationStream, object graph ) {
            _binaryFormatter.Serialize( serializationStream, graph );
        }
        #endregion

        #region The properties used by the formatter.
        /// <summary>
        ///   Provides push access to an instance of a SerializationBinder.
        ///   This enables a formatter to look up types during deserialization.
        /// </summary>
        public SerializationBinder Binder {
            get { return _compactBinder.PrimaryBinder; }
            set { _compactBinder.PrimaryBinder = value; }
        }

        /// <summary>
        /// Gets or sets the ISurrogateSelector that the serializer will start to work with.
        /// </summary>
        /// <value>The top ISurrogateSelector</value>
        public ISurrogateSelector SurrogateSelector {
            get { return _compactSurrogate.nextSelector; }
            set { _compactSurrogate.nextSelector = value; }
        }

        /// <summary>
        /// Gets or sets the StreamingContext used for (de)serialization.
        /// </summary>
        /// <value>the StreamingContext for the current (de)serialization.</value>
        public StreamingContext Context {
            get { return _binaryFormatter.Context; }
            set { _binaryFormatter.Context = value; }
        }
        #endregion

        #region Necessary interface requirements
        /// <summary>
        ///   Not for public consumption.
        /// </summary>
        public FormatterAssemblyStyle AssemblyFormat {
            get { return _binaryFormatter.AssemblyFormat; }
            set { _binaryFormatter.AssemblyFormat = value; }
        }

        /// <summary>
        ///   Not for public consumption.
        /// </summary>
        public FormatterTypeStyle TypeFormat {
            get { return _binaryFormatter.TypeFormat; }
            set { _binaryFormatter.TypeFormat = value; }
        }

        /// <summary>
        ///   Not for public consumption.
        /// </summary>
        public TypeFilterLevel FilterLevel {
            get { return _binaryFormatter.FilterLevel; }
            set { _binaryFormatter.FilterLevel = value; }
        }
        #endregion
    }
}
