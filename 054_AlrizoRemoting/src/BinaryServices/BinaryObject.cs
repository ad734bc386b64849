/*
 * Represents a binary payload with file-style metadata (name, size, UTC timestamps, attributes,
 * content type) and moves it between disk files, byte arrays, streams and messages. Subclasses
 * supply the storage through the abstract Load(Stream), Save(Stream), Delete, GetInputStream and
 * LoadMetaData. The other entry points here gather metadata first and then pass control to one of
 * those. Writing to disk goes through Load(string), which creates the file, lets the subclass fill
 * it, then stamps the stored times and attributes. Reading from disk goes through Save(string),
 * which captures the file's metadata before streaming its bytes, and OutputStream buffers writes
 * that reach Save(Stream) only when it is disposed.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Text;

using System.ComponentModel;

using Alrizo.Remoting;
using Alrizo.Remoting.Properties;

namespace Alrizo.Remoting.BinaryServices
{
	/// <summary>
	/// The debugger view shows only name, size and last write time; DisplayName gives the fuller
	/// text form.
	/// </summary>
	[
	DebuggerDisplay( "FileName={FileName}, Size={Size}, LastWrite={LastWriteTimeUtc}" )
	]
	public abstract class BinaryObject : INotifyPropertyChanged
	{
		#region data structures/types
		#region internal types
		/// <summary>
		/// Write-only, forward-only stream handed out by GetOutputStream. Each Write lands in an
		/// in-memory buffer, and the blob receives the data only in Dispose, so a caller that never
		/// disposes it saves nothing.
		/// </summary>
		internal class OutputStream : System.IO.Stream
		{
			/// <summary>
			/// Cleared after the save, so a second Dispose finds it null and does not save again.
			/// </summary>
			private BinaryObject	_blob;
			private ChunkedMemoryStream		_stream					= new ChunkedMemoryStream();

			internal OutputStream( BinaryObject blob)
			{
				_blob		= blob;
			}

			protected override void Dispose( bool disposing )
			{
				try
				{
					if( disposing)
					{
						if( _blob != null)
						{
							// Rewind so Save(Stream) reads the buffered bytes from the start
							// instead of from the end where writing stopped.
							_stream.Position	= 0;
							_blob.Save( _stream);
							_blob	= null;
						}

						if( _stream != null)
						{
							_stream.Close();
							_stream = null;
						}
					}
				}
				finally
				{
					base.Dispose( disposing );
				}
			}

			public override void Flush()
			{
				// Flushes only the memory buffer; nothing reaches the blob before Dispose.
				_stream.Flush();
			}

			public override int Read( byte[] buffer, int offset, int count)
			{
				throw new System.NotSupportedException();
			}

			public override long Seek( long offset, System.IO.SeekOrigin origin)
			{
				throw new System.NotSupportedException();
			}

			public override void SetLength( long value)
			{
				throw new System.NotSupportedException();
			}

			public override void Write( byte[] buffer, int offset, int count)
			{
				_stream.Write( buffer, offset, count );
			}

			public override bool CanRead
			{
				get
				{
					return false;
				}
			}

			public override bool CanSeek
			{
				get
				{
					return false;
				}
			}

			public override bool CanWrite
			{
				get
				{
					return true;
				}
			}

			public override long Length
			{
				get
				{
					return _stream.Length;
				}
			}

			public override long Position
			{
				get
				{
					// Reports how many bytes have been buffered so far; setting it is refused
					// because the stream cannot seek.
					return _stream.Position;
				}
				set
				{
					throw new System.NotSupportedException();
				}
			}
		}
		#endregion	
		#endregion
		#region variables
		/// <summary>
		/// When Save(BinaryObjectMessage) finds this text anywhere in the resulting FileName, it
		/// calls Delete instead of saving the stream.
		/// </summary>
		public const string		DeleteFileName	= @"$delete";
		#region fields
		#region private auto-implemented property backing fields

		#endregion
		#region readonly
		#endregion
		#region mutable
		private DateTime		_lastAccessTimeUtc;
		private DateTime		_lastWriteTimeUtc;
		private DateTime		_creationTimeUtc;
		private long			_size;
		private string			_fileName;
		private string			_contentType;

		private	System.IO.FileAttributes _attributes= System.IO.FileAttributes.Normal;
		#endregion
		#endregion
		#region constants
		/// <summary>
		/// Means "no timestamp": Load(string) skips stamping any time equal to this value onto the
		/// written file.
		/// </summary>
		public static readonly DateTime	DefaultDateTime	= DateTime.MinValue;
		#endregion
		#endregion
		#region events and delegates
		public event PropertyChangedEventHandler PropertyChanged;
		#endregion
		#region properties
		#region auto-implemented properties


		// Only meta-data retrieving is done
		public bool IsMetaDataLoaded
		{
			// Set to true by SetMetaDatas when the file exists, or explicitly through
			// SetMetaDataLoaded.
			get;
			private set;
		}
		
		#endregion
		#region methods
		public virtual System.IO.FileAttributes Attributes
		{
			get
			{
				return _attributes;
			}
		}

		public virtual DateTime CreationTimeUtc
		{
			get
			{
				return _creationTimeUtc;
			}
		}

		public virtual DateTime LastAccessTimeUtc
		{
			get
			{
				return _lastAccessTimeUtc;
			}
		}

		public virtual DateTime LastWriteTimeUtc
		{
			get
			{
				return _lastWriteTimeUtc;
			}
		}

		public virtual long Size
		{
			get
			{
				return _size;
			}
		}
		#endregion

		public virtual string FileName
		{
			get
			{
				return _fileName;
			}
			// Assigning a new name re-derives ContentType through Tools.GetContentType, or clears
			// it for null, so an explicit content type must be set after the name. Only a FileName
			// notification is raised here. Assigning the same value does nothing.
			set
			{
				if( _fileName != value)
				{
					_fileName = value;

					if( _fileName != null)
					{
						_contentType	= Tools.GetContentType( _fileName );
					}
					else
					{
						_contentType	= null;
					}

					OnPropertyChanged( new PropertyChangedEventArgs( "FileName"));
				}
			}
		}

		public virtual string FileExtension
		{
			[ ExcludeFromCodeCoverage ]
			get
			{
				if( _fileName == null)
				{
					return null;
				}

				// The extension includes the dot: "archive.tar.gz" gives ".gz", and a name without
				// an extension gives an empty string.
				return System.IO.Path.GetExtension( _fileName);
			}
		}

		public virtual string ContentType
		{
			get
			{
				return _contentType;
			}
			set
			{
				if( _contentType != value)
				{
					_contentType = value;

					OnPropertyChanged( new PropertyChangedEventArgs( "ContentType"));
				}
			}
		}

		public virtual string DisplayName
		{
			[ ExcludeFromCodeCoverage ]
			get
			{
				// Joins "Key=value" pairs with ", ", omitting an empty name or content type, a
				// negative size and any time equal to DateTime.MinValue; Attributes is always
				// appended. A fresh instance gives "Size=0, Attributes=Normal", since size starts
				// at 0 and attributes at Normal.
				StringBuilder	repr	= new StringBuilder();

				if( !string.IsNullOrEmpty( FileName))
				{
					repr.Append( "FileName="+ FileName );
				}
				if( !string.IsNullOrEmpty( ContentType ))
				{
					if( repr.Length > 0)
					{
						repr.Append( ", ");
					}
					repr.Append( "ContentType="+ ContentType );
				}
				if( Size >= 0)
				{
					if( repr.Length > 0)
					{
						repr.Append( ", ");
					}
					repr.Append( "Size="+ Size.ToString());
				}
				if( LastWriteTimeUtc != DateTime.MinValue)
				{
					if( repr.Length > 0)
					{
						repr.Append( ", ");
					}
					repr.Append( "LastWriteTimeUtc="+ LastWriteTimeUtc.ToString());
				}
				if( LastAccessTimeUtc != DateTime.MinValue)
				{
					if( repr.Length > 0)
					{
						repr.Append( ", ");
					}
					repr.Append( "LastAccessTimeUtc="+ LastAccessTimeUtc.ToString());
				}
				if( CreationTimeUtc != DateTime.MinValue)
				{
					if( repr.Length > 0)
					{
						repr.Append( ", ");
					}
					repr.Append( "CreationTimeUtc="+ CreationTimeUtc.ToString());
				}
				if( repr.Length > 0)
				{
					repr.Append( ", ");
				}
				repr.Append( "Attributes="+ Attributes.ToString() );

				return repr.ToString();
			}
		}

		#region auto-implemented properties

		/// <summary>
		/// When true (the default), Load(string) asks IOUtilities.PathCreateDirectory to prepare
		/// the target path before opening the file.
		/// </summary>
		public bool		MustCreateDirectory
		{
			get
			{
				return _mustCreateDirectory;
			}
			set
			{
				if( _mustCreateDirectory != value)
				{
					_mustCreateDirectory = value;
					
					OnPropertyChanged( new PropertyChangedEventArgs( "MustCreateDirectory"));
				}
			}
		} private bool _mustCreateDirectory = true;

		/// <summary>
		/// When true (the default), Load(string) opens with FileMode.Create, replacing an existing
		/// file; when false it uses CreateNew, which throws if the file already exists.
		/// </summary>
		public bool		MustOverwrite
		{
			get
			{
				return _mustOverwrite;
			}
			set
			{
				if( _mustOverwrite != value)
				{
					_mustOverwrite = value;
					
					OnPropertyChanged( new PropertyChangedEventArgs( "MustOverwrite"));
				}
			}
		} private bool _mustOverwrite = true;

		#endregion
		#endregion
		#region constructors/destructors
		protected BinaryObject()
		{ }
		#endregion
		#region methods
		#region abstract
		/// <summary>
		/// Storage hooks named from the blob's side: Load(Stream) writes the blob's content into
		/// the given stream, and Save(Stream) reads content from the given stream into the blob.
		/// </summary>
		public abstract void LoadMetaData( bool refresh);

		public abstract System.IO.Stream GetInputStream( long rangeStart, long rangeEnd);

		public abstract void Delete();

		public abstract void Load( System.IO.Stream outputStream);

		public abstract void Save( System.IO.Stream inputStream);
		#endregion

		#region protected methods
		protected virtual void OnPropertyChanged( PropertyChangedEventArgs e )
		{
			if( PropertyChanged != null)
			{
				PropertyChanged( this, e);
			}
		}

		protected virtual string BuildCachePath( string fileName)
		{
			string.Format( CultureInfo.CurrentCulture
				, ""
				, fileName
				);

			// With no name, a new GUID in "N" form (32 hex digits, no dashes) is used, so each
			// such call yields a distinct path under the temp directory.
			return System.IO.Path.Combine( System.IO.Path.GetTempPath(), (string.IsNullOrEmpty( fileName)
				? System.Guid.NewGuid().ToString( "N")
				: fileName));
		}
		#endregion
		#region public methods
		public void LoadMetaData()
		{
			LoadMetaData( false );
		}
		
		public System.IO.Stream GetInputStream()
		{
			// Zero to long.MaxValue asks the subclass for the whole content.
			return GetInputStream( 0, long.MaxValue );
		}

		/// <summary>
		/// The returned stream commits its data to Save(Stream) only when disposed.
		/// </summary>
		public virtual System.IO.Stream GetOutputStream()
		{
			return new OutputStream( this );
		}

		public virtual void Load( string outputFilePath)
		{
			#region preconditions
			if( outputFilePath == null)
			{
				throw new System.ArgumentNullException( "outputFilePath" );
			}

			// Relative paths are refused only when EnforceFullPaths says so; otherwise GetFullPath
			// resolves them against the current directory.
			if( EnforceFullPaths() && !System.IO.Path.IsPathRooted( outputFilePath ))
			{
				throw new RemotingException( Tools.Fmt( Strings.NonInteractiveRelativePathsRefused, outputFilePath ));
			}
			#endregion

			outputFilePath		= System.IO.Path.GetFullPath( outputFilePath );

			System.IO.FileMode	fileMode;

			if( MustOverwrite)
			{
				fileMode	= System.IO.FileMode.Create;

				// Runs only in overwrite mode, on the target path before it is opened.
				IOUtilities.PathUnprotect( outputFilePath );
			}
			else
			{
				fileMode	= System.IO.FileMode.CreateNew;
			}

			if( MustCreateDirectory)
			{
				IOUtilities.PathCreateDirectory( outputFilePath );
			}

			// The using block closes the file before timestamps are applied; closing a written
			// file updates its last write time, which would undo an earlier stamp.
			using( System.IO.FileStream fileStream = new System.IO.FileStream(
				outputFilePath
				, fileMode
				, System.IO.FileAccess.Write
				)
				)
			{
				Load( fileStream );
			}

			if( IOUtilities.FileExists( outputFilePath ))
			{
				// Times equal to DefaultDateTime keep the values the file system assigned;
				// attributes are always applied, after the times.
				if( LastWriteTimeUtc != DefaultDateTime)
				{
					System.IO.File.SetLastWriteTimeUtc( outputFilePath, LastWriteTimeUtc );
				}
				if( LastAccessTimeUtc != DefaultDateTime)
				{
					System.IO.File.SetLastAccessTimeUtc( outputFilePath, LastAccessTimeUtc );
				}
				if( CreationTimeUtc != DefaultDateTime)
				{
					System.IO.File.SetCreationTimeUtc( outputFilePath, CreationTimeUtc );
				}
				System.IO.File.SetAttributes( outputFilePath, Attributes );
			}
		}

		public void Load( string outputFilePath, bool deleteIfEmpty )
		{
			Load( outputFilePath );

			if( deleteIfEmpty)
			{
				System.IO.FileInfo	fi	= new System.IO.FileInfo( outputFilePath);
				// Deletes when either the blob's recorded Size or the written file's actual length
				// is zero.
				if( fi.Exists && ( Size == 0 || fi.Length == 0))
				{
					BinaryServicesConfiguration	section = BinaryServicesConfiguration.GetSection();
					// The object cast makes this a plain reference null check. With a section,
					// retries use its configured count and wait; otherwise the helper's own
					// defaults apply.
					if( ( object )section != null)
					{
						IOUtilities.WrapSharingViolations(
							() => {
								System.IO.File.Delete( outputFilePath );
							}
							, section.RetryCountOnSharingViolation
							, section.WaitTimeOnSharingViolation
						);
					}
					else
					{
						IOUtilities.WrapSharingViolations(
							() => {
								System.IO.File.Delete( outputFilePath );
							}
						);
					}
				}
			}
		}

		public virtual void Save( BinaryObjectMessage message )
		{
			#region preconditions
			if( message == null)
			{
				throw new System.ArgumentNullException( "message" );
			}
			#endregion

			// Copies only what the message carries: non-empty strings, times other than MinValue
			// and a non-negative size, while attributes are always copied. The name comes before
			// the content type because assigning the name re-derives the content type.
			if( !string.IsNullOrEmpty( message.FileName ))			FileName			= message.FileName;
			SetAttributes( message.Attributes );
			if( !string.IsNullOrEmpty( message.ContentType ))		SetContentType( message.ContentType );
			if( message.CreationTimeUtc != DateTime.MinValue)		SetCreationTimeUtc( message.CreationTimeUtc );
			if( message.LastAccessTimeUtc != DateTime.MinValue)		SetLastAccessTimeUtc( message.LastAccessTimeUtc );
			if( message.LastWriteTimeUtc != DateTime.MinValue)		SetLastWriteTimeUtc( message.LastWriteTimeUtc );
			if( message.Size >= 0)									SetSize( message.Size );

			// FileName may still be an earlier name if the message had none. On the delete branch
			// message.Stream is not read.
			if( FileName != null && FileName.IndexOf( DeleteFileName ) >= 0 )
			{
				Delete();
			}
			else
			{
				Save( message.Stream );
			}
		}

		public void Save( byte[] bytes )
		{
			#region preconditions
			if( bytes == null)
			{
				throw new System.ArgumentNullException( "bytes" );
			}
			#endregion

			using( ChunkedMemoryStream	chunks	= new ChunkedMemoryStream( bytes) )
			{
				Save( chunks );
			}
		}

		/// <summary>
		/// For a non-interactive process, relative paths are refused unless
		/// AllowNonInteractiveRelativePaths is set. For an interactive one, they are refused only
		/// when the command line contains "WebDev.WebServer" and that setting is off.
		/// </summary>
		protected virtual bool EnforceFullPaths()
		{
			BinaryServicesConfiguration	section = BinaryServicesConfiguration.GetSection();

			if( !System.Environment.UserInteractive)
			{
				return !section.AllowNonInteractiveRelativePaths;
			}
			else
			{
				return System.Environment.CommandLine != null && System.Environment.CommandLine.IndexOf( "WebDev.WebServer" ) >= 0 && !section.AllowNonInteractiveRelativePaths;
			}
		}

		public virtual void Save( string inputFilePath)
		{
			#region preconditions
			if( inputFilePath == null)
			{
				throw new System.ArgumentNullException( "inputFilePath" );
			}

			if( EnforceFullPaths() && !System.IO.Path.IsPathRooted( inputFilePath ))
			{
				throw new RemotingException( Tools.Fmt( Strings.NonInteractiveRelativePathsRefused, inputFilePath ) );
			}
			#endregion

			// Metadata is captured from the file before streaming, and FileName keeps only the
			// last segment: "C:\data\a.txt" becomes "a.txt".
			SetFileName( System.IO.Path.GetFullPath( inputFilePath ));

			using( System.IO.FileStream fileStream = new System.IO.FileStream(
				inputFilePath
				, System.IO.FileMode.Open
				, System.IO.FileAccess.Read
				, System.IO.FileShare.ReadWrite
				)
				)
			{
				Save( fileStream );
			}
		}

		public void Save( byte[] bytes, string fileName, long size, string contentType, DateTime lastWriteTimeUtc, DateTime lastAccessTimeUtc, DateTime creationTimeUtc, System.IO.FileAttributes attributes)
		{
			#region preconditions
			if( bytes == null)
			{
				throw new System.ArgumentNullException( "bytes" );
			}
			#endregion

			using( ChunkedMemoryStream	chunks	= new ChunkedMemoryStream( bytes) )
			{
				Save( chunks, fileName, size, contentType, lastWriteTimeUtc, lastAccessTimeUtc, creationTimeUtc, attributes );
			}
		}

		public void Save( System.IO.Stream inputStream, string fileName, long size, string contentType, DateTime lastWriteTimeUtc, DateTime lastAccessTimeUtc, DateTime creationTimeUtc, System.IO.FileAttributes attributes)
		{
			// Unlike Save(BinaryObjectMessage), every value is assigned as given, including
			// MinValue times and a null content type. The name goes first so the explicit content
			// type replaces the derived one.
			FileName			= fileName;
			SetSize( size );
			this.ContentType	= contentType;
			SetLastWriteTimeUtc( lastWriteTimeUtc );
			SetLastAccessTimeUtc( lastAccessTimeUtc );
			SetCreationTimeUtc( creationTimeUtc );
			SetAttributes( attributes );

			Save( inputStream );
		}

		public virtual void SessionLoad( Session session)
		{ }

		public virtual void SessionClose( Session session)
		{
			// Pulls the session's data file into the blob through Save(string); SessionLoad does
			// nothing by default.
			Save( session.DataFilePath);
		}
		#endregion

		#region helper functions
		/// <summary>
		/// Unlike the FileName and ContentType setters, these helpers raise PropertyChanged even
		/// when the value is unchanged.
		/// </summary>
		protected void SetAttributes( System.IO.FileAttributes attributes)
		{
			_attributes		= attributes;

			OnPropertyChanged( new PropertyChangedEventArgs( "Attributes"));
		}

		protected void SetContentType( string contentType )
		{
			_contentType	= contentType;

			OnPropertyChanged( new PropertyChangedEventArgs( "ContentType"));
		}

		protected void SetCreationTimeUtc( DateTime creationTimeUtc )
		{
			_creationTimeUtc = creationTimeUtc;

			OnPropertyChanged( new PropertyChangedEventArgs( "CreationTimeUtc"));
		}

		protected virtual void SetFileName( string filePath)
		{
			#region preconditions
			if( filePath == null)
			{
				throw new System.ArgumentNullException( "filePath" );
			}
			#endregion

			FileName			= System.IO.Path.GetFileName( filePath );

			// Reads size, times and attributes from the full path, not from the shortened name.
			SetMetaDatas( filePath );
		}

		protected void SetLastAccessTimeUtc( DateTime lastAccessTimeUtc)
		{
			_lastAccessTimeUtc	= lastAccessTimeUtc;

			OnPropertyChanged( new PropertyChangedEventArgs( "LastAccessTimeUtc"));
		}

		protected void SetLastWriteTimeUtc( DateTime lastWriteTimeUtc)
		{
			_lastWriteTimeUtc	= lastWriteTimeUtc;

			OnPropertyChanged( new PropertyChangedEventArgs( "LastWriteTimeUtc"));
		}

		protected void SetSize( long size)
		{
			_size			= size;

			OnPropertyChanged( new PropertyChangedEventArgs( "Size"));
		}

		protected void SetMetaDataLoaded( bool metaDataLoaded)
		{
			IsMetaDataLoaded = metaDataLoaded;

			OnPropertyChanged( new PropertyChangedEventArgs( "MetaDataLoaded"));
		}

		protected void SetMetaDatas( System.IO.FileInfo fi)
		{
			#region preconditions
			if( fi == null)
			{
				throw new System.ArgumentNullException( "fi" );
			}
			#endregion

			// A missing file leaves every metadata value and IsMetaDataLoaded unchanged.
			if( fi.Exists)
			{
				SetLastAccessTimeUtc( fi.LastAccessTimeUtc );
				SetLastWriteTimeUtc( fi.LastWriteTimeUtc );
				SetCreationTimeUtc( fi.CreationTimeUtc );
				SetSize( fi.Length );
				SetAttributes( fi.Attributes );

				// Set directly, so no notification is raised for the flag here.
				IsMetaDataLoaded	= true;
			}
		}

		protected void SetMetaDatas( string path)
		{
			#region preconditions
			if( path == null)
			{
				throw new System.ArgumentNullException( "path" );
			}
			#endregion

			// FileInfo resolves a relative path against the current directory.
			SetMetaDatas( new System.IO.FileInfo( path));
		}
		#endregion
		#endregion
	}
}
