/*
 * Presents a byte array followed by the rest of an inner stream, starting from that stream's
 * position at construction, as one read-only stream. Reads use up the array through a cursor and
 * then pass straight to the inner stream. Position, Length, Seek and SetLength convert between
 * combined offsets and inner offsets by subtracting the array length and adding the inner start
 * position. Disposing closes the inner stream, and every later member call except CanWrite and
 * Write throws ObjectDisposedException.
 */
#region Using Directives

using System;
using System.IO;

#endregion

namespace Alrizo.Compression.Utilities.Streams
{
    /// <summary>
    ///     Provides a method for combining two streams that will read and 
    ///     seek as though they are one.
    /// </summary>
    internal class CombinedStream : Stream
    {
        #region Fields

        /// <summary>
        ///     Initializes a new instance of the <see cref="CombinedStream" 
        ///     /> class.
        /// </summary>
        private CombinedStream()
        {
        }

        private bool isDisposed;
        /// <summary>
        /// Inner-stream offset that maps to combined offset leadingBytes.Length, where the inner
        /// data begins.
        /// </summary>
        private long initialPosition;
        private Stream innerStream;
        private byte[] leadingBytes;
        /// <summary>
        /// Cursor into leadingBytes; once it equals the array length, reads and positions go to the
        /// inner stream.
        /// </summary>
        private int leadingBytesRead;

        #endregion

        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="CombinedStream" 
        ///     /> class.
        /// </summary>
        public CombinedStream(byte[] buffer, Stream inner)
        {
            if (buffer == null) {
                throw new ArgumentNullException("buffer");
            }

            if (inner == null) {
                throw new ArgumentNullException("inner");
            }

            innerStream = inner;

            // If the inner stream cannot report its position, initialPosition stays 0, so the
            // combined view counts from the inner stream's offset 0.
            try 
            {
                initialPosition = inner.Position;
            }
            catch {}

            leadingBytes = buffer;
        }

        #endregion

        #region Methods

        private void ThrowIfDisposed()
        {
            if (isDisposed) 
            {
                throw new ObjectDisposedException("CombinedStream", "Cannot access a stream once it has been closed.");
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (!isDisposed) 
            {
                // Flush failures are swallowed so disposal still marks the object disposed.
                try 
                {
                    Flush();
                }
                catch {}

                // The inner stream is closed only on an explicit Dispose, not from the finalizer.
                if (disposing) {
                    innerStream.Close();
                }

                innerStream = null;
                leadingBytes = null;
                isDisposed = true;
            }
        }

        ~CombinedStream() 
        {
            Dispose(false);
        }
            

        public override void Flush()
        {
            ThrowIfDisposed();
            innerStream.Flush();
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            ThrowIfDisposed();

            if (!CanRead) {
                throw new NotSupportedException("The inner stream does not support reading.");
            }                

            if (buffer == null) {
                throw new ArgumentNullException("buffer");
            }

            if (offset < 0) {
                Tools.ThrowArgumentOutOfRangeException("offset", offset, "The offset must be greater than zero.");
            }

            if (count < 0) {
                Tools.ThrowArgumentOutOfRangeException("count", count, "Count must be greater than zero.");
            }

            if (count > (buffer.Length - offset)) {
                Tools.ThrowArgumentOutOfRangeException("count", count, "Count must be less than the buffer's remaining length after the specified offset.");
            }

            // Reading from the inner stream.

            if (this.leadingBytesRead >= this.leadingBytes.Length) {
                // Once the array is used up, reads go straight to the inner stream with no offset
                // change.
                return this.innerStream.Read(buffer, offset, count);
            }
            
            // Reading from the buffer.
            
            if ((this.leadingBytes.Length - this.leadingBytesRead) < count) {
                count = (this.leadingBytes.Length - this.leadingBytesRead);
            }

            Array.Copy(this.leadingBytes, this.leadingBytesRead, buffer, offset, count);
            this.leadingBytesRead += count;
            return count;
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            ThrowIfDisposed();

            if (!CanSeek) {
                throw new NotSupportedException("The inner stream is not seekable");
            }

            // Each origin is turned into an absolute combined offset and passed to the Position
            // setter; any other origin leaves the position unchanged.
            switch (origin) 
            {
                case SeekOrigin.Begin:
                    Position = offset;
                    break;

                case SeekOrigin.Current:
                    Position = (Position + offset);
                    break;

                case SeekOrigin.End:
                    Position = (Length + offset);
                    break;
            }

            return Position;
        }

        public override void SetLength(long value)
        {
            ThrowIfDisposed();

            if (value < 0) {
                Tools.ThrowArgumentOutOfRangeException("value", value, "The length of the stream must be greater than zero.");
            }

            // A length inside the array cuts the inner stream back to initialPosition and
            // truncates the array. With a 10-byte array, initialPosition 100 and value 4, the
            // inner length becomes 100 and 4 bytes remain.
            if (value < leadingBytes.Length) 
            {
                innerStream.SetLength(initialPosition);

                byte[] b = new byte[value];

                if (value > 0) {
                    Array.Copy(leadingBytes, 0, b, 0, (int)value);
                }

                leadingBytes = b;

                // Keeps the cursor inside the shortened array.
                if (leadingBytesRead > value) {
                    leadingBytesRead = (int)value;
                }
            }
            else {
                // A length at or beyond the array sets only the inner length: value 25 with a
                // 10-byte array and initialPosition 100 gives 115.
                innerStream.SetLength(value - leadingBytes.Length + initialPosition);
            }
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            throw new NotSupportedException("A CombinedStream object does not support writing.");
        }

        public override bool CanRead
        {
            get 
            {
                ThrowIfDisposed();
                return innerStream.CanRead;
            }
        }

        public override bool CanSeek
        {
            get 
            {
                ThrowIfDisposed();
                return innerStream.CanSeek;
            }
        }

        public override bool CanWrite
        {
            get { return false; }
        }

        public override long Length
        {
            get 
            { 
                ThrowIfDisposed();

                // The combined length would be shorter than the array if the inner stream ended
                // before its start point.
                if (innerStream.Length < initialPosition) {
                    throw new NotSupportedException("The length of the inner stream must be greater than its initial position.");
                }

                // Example: a 10-byte array, inner length 150 and initialPosition 100 give 10 + 50
                // = 60.
                return (leadingBytes.Length + innerStream.Length - (initialPosition));
            }
        }

        public override long Position
        {
            get 
            { 
                ThrowIfDisposed();

                // The inner position is checked even while the array is still being read, so a
                // rewound inner stream makes this getter throw.
                long c = innerStream.Position;
                if (c < initialPosition) {
                    throw new NotSupportedException("The inner stream's current position must be greater than its initial position.");
                }

                // While leading bytes remain, the combined position is just the array cursor.
                if (leadingBytesRead != leadingBytes.Length) {
                    return leadingBytesRead;
                }
        
                // Example: a 10-byte array, inner position 130 and initialPosition 100 give 40.
                return (leadingBytesRead + c - (initialPosition));
            }
            
            set 
            { 
                ThrowIfDisposed();

                if (!CanSeek) {
                    throw new NotSupportedException("The inner stream is not seekable");
                }

                if (value < 0) {
                    throw new NotSupportedException("Cannot seek before the beginning of the stream.");
                }

                // A target inside the array moves the cursor and rewinds the inner stream to its
                // start, so later reads continue in order.
                if (value < leadingBytes.Length) 
                {
                    leadingBytesRead = (int)value;
                    innerStream.Position = initialPosition;
                }
                else 
                {
                    leadingBytesRead = this.leadingBytes.Length;

                    // Example: value 25 with a 10-byte array and initialPosition 100 sets the
                    // inner position to 115.
                    innerStream.Position = (value - leadingBytes.Length + initialPosition);
                }
            }
        }

        #endregion
    }
}
