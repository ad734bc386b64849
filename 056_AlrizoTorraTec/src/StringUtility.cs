using System;
using System.IO;
using System.IO.Compression;
using System.Runtime.CompilerServices;
using System.Text;
using Alrizo.Text.ByteEncoding;

namespace Alrizo.TorraTec
{
    /// <summary>
    /// Provides extensions/expandings over <see cref="String"/>.
    /// </summary>
    public static class StringUtility
    {
        /// <summary>Gets the string that denotes an empty ID.</summary>
        public static string IdentityNull { get { return FactoryConfiguration.Current.IdentityNull; } }

        /// <summary>Indicates whether a string is an empty ID.</summary>
        /// <param name="text"><c>A string used to determine empty.</c></param>
        /// <returns>true is an empty ID; otherwise, false.</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool IsEmptyID(this string text)
        {
            return string.IsNullOrEmpty(text) || string.Equals(text, IdentityNull);
        }

        #region .. Pack/Unpack with ZIP ..
        /// <summary>
        /// Packs a string.
        /// </summary>
        /// <returns>Returns the packed string.</returns>
        public static string Pack(this string data)
        {
            // GetBuffer may be longer than the written data, so only Length bytes are encoded.
            using (var outputStream = new MemoryStream())
            {
                Pack(data, outputStream);
                return Ascii85.EncodeBytes(outputStream.GetBuffer(), 0, (int)outputStream.Length);
            }
        }

        /// <summary>
        /// Packs a string.
        /// </summary>
        public static void Pack(this string data, Stream outputStream)
        {
            // The default is UTF-8, so characters outside ASCII are kept; Unpack must use the same
            // encoding.
            Pack(data, outputStream, Encoding.UTF8);
        }

        /// <summary>
        /// Packs a string.
        /// </summary>
        public static void Pack(this string data, Stream outputStream, Encoding encoding)
        {
            // leaveOpen is true so the caller's stream survives; Close must run before the caller
            // reads, to flush the final deflate block.
            var stream = new DeflateStream(outputStream, CompressionMode.Compress, true);
            var bytes = encoding.GetBytes(data);
            stream.Write(bytes, 0, bytes.Length);
            stream.Close();
        }

        /// <summary>
        /// Unpacks a string.
        /// </summary>
        /// <param name="data">The data needed to unpack.</param>
        public static string Unpack(this string data)
        {
            using (var inputStream = new MemoryStream(Ascii85.DecodeBytes(data)))
            {
                return Unpack(inputStream);
            }
        }

        /// <summary>
        /// Unpacks a string.
        /// </summary>
        /// <param name="inputStream">To be unpacked.</param>
        public static string Unpack(this Stream inputStream)
        {
            return Unpack(inputStream, Encoding.UTF8);
        }

        /// <summary>
        /// Unpacks a string.
        /// </summary>
        /// <param name="inputStream">To be unpacked.</param>
        /// <param name="encoding">encode</param>
        public static string Unpack(this Stream inputStream, Encoding encoding)
        {
            return Unpack(inputStream, encoding, 4096);
        }

        /// <summary>
        /// Unpacks a string.
        /// </summary>
        /// <param name="inputStream">To be unpacked.</param>
        /// <param name="bufferSize">The size of buffer.</param>
        /// <param name="encoding">encode</param>
        public static string Unpack(this Stream inputStream, Encoding encoding, int bufferSize)
        {
            // The capacity is only a guess of four times the compressed size; the stream grows
            // past it as needed.
            using (var memStream = new MemoryStream((int)inputStream.Length * 4))
            {
                var stream = new DeflateStream(inputStream, CompressionMode.Decompress, true);
                var buff = new byte[bufferSize];

                while (true)
                {
                    // Read returns 0 at the end of the deflate data, which ends the loop.
                    var len = stream.Read(buff, 0, bufferSize);

                    if (len <= 0)
                    {
                        break;
                    }

                    memStream.Write(buff, 0, len);
                }

                stream.Close();
                memStream.Position = 0;
                return encoding.GetString(memStream.GetBuffer(), 0, (int)memStream.Length);
            }
        }
        #endregion
    }
}
