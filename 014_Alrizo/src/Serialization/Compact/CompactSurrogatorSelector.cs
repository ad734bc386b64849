using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;

using Alrizo.Common;

namespace Alrizo.Serialization.Compact {
    public class CompactSurrogatorSelector : ICompactSurrogateSelector {
        /// <summary>
        /// Serialize an object.
        /// </summary>
        /// <remarks>
        /// This method attempts to find a surrogator for for the object <paramref name="graph"/>,
        /// and if it can locate a surrogator this method delegates the serialization of the object to that 
        /// surrogate.
        /// </remarks>
        /// <param name="graph">The object to serialize</param>
        /// <param name="output">The surface to serialize to</param>
        /// <param name="semaphore">A value that is written to the output surface before serialization, this
        /// must be a semaphore that is used for serialization of objects derived from addatype</param>
        /// <returns>true if serialization was successful, false otherwise</returns>
        internal bool Serialize( object graph, SerializationArchive output, byte semaphore ) {
            System.Type type = graph.GetType();
            ICompactSurrogateSelector selector;
            ICompactSerializationSurrogate surrogate = this.GetSurrogate( type, out selector );
            if ( surrogate != null ) {
                ( ( BinaryWriter ) output ).Write( semaphore ); // semaphore used for object deserialization
                output.WriteType( type ); // write type of current object
                return surrogate.Serialize( graph, output );
            }

            return false;
        }

        /// <summary>
        /// Deserialize an object.
        /// </summary>
        /// <remarks>
        /// This method delegates the deserialization based on the data in  the stream <paramref name="input"/>
        /// to an approriate surrogator.
        /// </remarks>
        /// <param name="graph">A optional precreated object that should be deserialized to, if this is null
        /// base deserialization should construct a new object as well.</param>
        /// <param name="input">The stream to deserialize from</param>
        /// <returns>A deserialized object.</returns>
        internal object Deserialize( object graph, DeserializationArchive input ) {
            System.Type type = input.ReadType();
            ICompactSurrogateSelector selector;
            ICompactSerializationSurrogate surrogate = this.GetSurrogate( type, out selector );
            if ( surrogate != null ) {
                return surrogate.Deserialize( graph, input );
            }

            throw new SerializationException( Tools.ToFriendlyName( type ) + " not fond valid surrogate " );
        }

        #region ICompactSurrogateSelector Members

        public void AddSurrogate( Type type, ICompactSerializationSurrogate surrogate ) {
            if ( type == null ) {
                throw new ArgumentNullException( "type" );
            }
            if ( surrogate == null ) {
                throw new ArgumentNullException( "surrogate" );
            }
            this.surrogates[ type ] = surrogate;
        }

        public void RemoveSurrogate( Type type ) {
            if ( type == null ) {
                throw new ArgumentNullException( "type" );
            }
            this.surrogates.Remove( type );
        }

        public ICompactSerializationSurrogate GetSurrogate( Type type, out ICompactSurrogateSelector selector ) {
            ICompactSerializationSurrogate surrogate;
            if ( this.surrogates.TryGetValue( type, out surrogate ) ) {
                selector = this;
                return surrogate;
            }
            else if ( this.nextSelector != null ) {
                return this.nextSelector.GetSurrogate( type, out selector );
            }
            selector = null;
            return null;
        }

        /// <summary>
        /// Add a selector to the end of the surrogate chain.
        /// </summary>
        /// <param name="selector">Any class implementing the ISurrogateSelector interface</param>
        [System.Security.Permissions.SecurityPermission( System.Security.Permissions.SecurityAction.LinkDemand,
            Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter )]
        public void ChainSelector( ICompactSurrogateSelector selector ) {
            if ( selector == null )
                throw new ArgumentNullException( "selector" );

            if ( ( ( object ) selector ) == ( ( object ) this ) )
                throw new SerializationException( "Selector is already on the list of checked selectors." );

            if ( !CompactSurrogatorSelector.HasCycle( selector ) ) {
                throw new ArgumentException( "Selector contained a cycle.", "selector" );
            }

            ICompactSurrogateSelector b = selector.GetNextSelector();
            ICompactSurrogateSelector a = selector;

            while ( ( b != null ) && ( ( ( object ) b ) != ( ( object ) this ) ) //Reached the end of the list.
            ) {
                a = b;
                b = b.GetNextSelector();
            }

            if ( ( ( object ) b ) == ( ( object ) this ) ) //Code only works if you reach the end of the list.
            {
                throw new ArgumentException( "Adding selector will introduce a cycle.", "selector" );
            }

            b = selector;
            ICompactSurrogateSelector c = selector;

            while ( b != null ) {
                if ( ( ( object ) b ) == ( ( object ) a ) ) //Skip the selector we are replacing.
                    b = this.GetNextSelector();
                else
                    b = b.GetNextSelector();

                if ( b == null ) //Is at the end of the list?
                    break;

                if ( ( ( object ) b ) == ( ( object ) c ) ) //Is us?
                    throw new ArgumentException( "Adding selector will introduce a cycle.", "selector" );

                if ( ( ( object ) b ) == ( ( object ) a ) ) //Skip the selector we are replacing.
                    b = this.GetNextSelector();
                else
                    b = b.GetNextSelector();

                if ( ( ( object ) c ) == ( ( object ) a ) ) //Skip the selector we are replacing.
                    c = this.GetNextSelector();
                else
                    c = c.GetNextSelector();

                if ( ( ( object ) b ) == ( ( object ) c ) ) //Is us?
                    throw new ArgumentException( "Adding selector will introduce a cycle.", "selector" );
            }

            ICompactSurrogateSelector delSelector = this.nextSelector;

            this.nextSelector = selector;

            if ( delSelector != null )
                a.ChainSelector( delSelector );
        }

        public ICompactSurrogateSelector GetNextSelector() {
            return this.nextSelector;
        }

        internal static bool HasCycle( ICompactSurrogateSelector selector ) {
            ICompactSurrogateSelector current = selector;
            ICompactSurrogateSelector hareList = selector;

            while ( current != null ) {
                current = current.GetNextSelector();
                if ( current == null )
                    return true;

                if ( ( ( object ) current ) == ( ( object ) hareList ) )
                    return false;
                current = current.GetNextSelector();
                hareList = hareList.GetNextSelector();

                if ( ( ( object ) current ) == ( ( object ) hareList ) )
                    return false;
            }

            return true;
        }
        #endregion

        // nextSelector might be null (this is allowed)
        internal ICompactSurrogateSelector nextSelector;
        internal Dictionary<Type, ICompactSerializationSurrogate> surrogates =
            new Dictionary<Type, ICompactSerializationSurrogate>();
    }
}
