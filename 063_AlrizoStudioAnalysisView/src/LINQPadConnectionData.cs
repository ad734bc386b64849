using System;
using Alrizo.Encryption;
using Alrizo.Serialization.Compact;

namespace Alrizo.Studio.AnalysisView
{
	// Written from their caller (LINQPadScriptSource.GetScript): the values a LINQPad script's
	// connection takes for each kind of its connections (scenario, static model, database).

	/// <summary>
	/// A scenario connection: the scenario file, the execution and the run to read.
	/// </summary>
	[Serializable]
	public class ScenarioLINQPadConnectionData : ILINQPadConnectionData
	{
		public string Name { get; set; }

		public string Path { get; set; }

		public string ExecutionName { get; set; }

		/// <summary>
		/// The run to read; a negative index keeps the script's own.
		/// </summary>
		public int RunIndex { get; set; } = -1;

		public string GetConnection() => Path;

		public object Clone() => MemberwiseClone();

		public void Deserialize(DeserializationArchive archive)
		{
			archive.ReadVersion();
			Name = archive.ReadString();
			Path = archive.ReadString();
			ExecutionName = archive.ReadString();
			RunIndex = archive.ReadInt32();
		}

		public void Serialize(SerializationArchive archive)
		{
			archive.WriteVersion(1, 0, 0, 0);
			archive.Write(Name ?? string.Empty);
			archive.Write(Path ?? string.Empty);
			archive.Write(ExecutionName ?? string.Empty);
			archive.Write(RunIndex);
		}
	}

	/// <summary>
	/// A static model connection: the model file.
	/// </summary>
	[Serializable]
	public class ModelLINQPadConnectionData : ILINQPadConnectionData
	{
		public string Name { get; set; }

		public string Path { get; set; }

		public string GetConnection() => Path;

		public object Clone() => MemberwiseClone();

		public void Deserialize(DeserializationArchive archive)
		{
			archive.ReadVersion();
			Name = archive.ReadString();
			Path = archive.ReadString();
		}

		public void Serialize(SerializationArchive archive)
		{
			archive.WriteVersion(1, 0, 0, 0);
			archive.Write(Name ?? string.Empty);
			archive.Write(Path ?? string.Empty);
		}
	}

	/// <summary>
	/// A database connection: provider, connection string (written into the script encrypted),
	/// command timeout and the provider's assemblies.
	/// </summary>
	[Serializable]
	public class DBLINQPadConnectionData : ILINQPadConnectionData
	{
		public string Name { get; set; }

		public string ProviderName { get; set; }

		public string ConnectionString { get; set; }

		public string EncryptedConnectionString => string.IsNullOrEmpty(ConnectionString) ? ConnectionString : AesProtection.Encrypt(ConnectionString);

		/// <summary>
		/// The command timeout in seconds; a negative value keeps the script's own.
		/// </summary>
		public int CommandTimeout { get; set; } = -1;

		public string Description { get; set; }

		public string AssemblyLocations { get; set; }

		public string ProviderVersion { get; set; }

		public string GetConnection() => ConnectionString;

		public object Clone() => MemberwiseClone();

		public void Deserialize(DeserializationArchive archive)
		{
			archive.ReadVersion();
			Name = archive.ReadString();
			ProviderName = archive.ReadString();
			string connectionString = archive.ReadString();
			ConnectionString = string.IsNullOrEmpty(connectionString) ? connectionString : AesProtection.Decrypt(connectionString);
			CommandTimeout = archive.ReadInt32();
			Description = archive.ReadString();
			AssemblyLocations = archive.ReadString();
			ProviderVersion = archive.ReadString();
		}

		public void Serialize(SerializationArchive archive)
		{
			archive.WriteVersion(1, 0, 0, 0);
			archive.Write(Name ?? string.Empty);
			archive.Write(ProviderName ?? string.Empty);
			archive.Write(EncryptedConnectionString ?? string.Empty);
			archive.Write(CommandTimeout);
			archive.Write(Description ?? string.Empty);
			archive.Write(AssemblyLocations ?? string.Empty);
			archive.Write(ProviderVersion ?? string.Empty);
		}
	}
}
