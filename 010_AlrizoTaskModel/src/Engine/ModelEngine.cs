using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Alrizo.Compression.Zip;
using Alrizo.DataActions;
using Alrizo.Serialization.Compact;
using Alrizo.Task.Framework;

namespace Alrizo.Task.Model
{
    /// <summary>
    /// A model (.vmodel file): the target definition of the task that runs it, its arguments and
    /// configs, its input and output data items with their data sources, linked models and its
    /// experiments with their results. The file is a zip archive with a "header" entry (name and
    /// licence type, read alone by <see cref="LoadHeader"/>) and a "model" entry, both written
    /// with the compact serializer.
    /// </summary>
    [Serializable]
    public partial class ModelEngine : ICompactSerialization, ITaskEngine
    {
        private const string HeaderEntry = "header";
        private const string ModelEntry = "model";

        private string name;
        private ModelLicType licType = ModelLicType.DontCare;
        private TargetDefinition targetDefinition;
        private ArgumentInfoCollection arguments = new ArgumentInfoCollection();
        private ArgumentInfoCollection configs = new ArgumentInfoCollection();
        private Hashtable extendedProperties = new Hashtable();
        private DataItemRepository inputs = new DataItemRepository(Constants.Inputs);
        private DataItemRepository outputs = new DataItemRepository(Constants.Outputs);
        private LocalStorageType inputStorageType = LocalStorageType.File;
        private LocalStorageType outputStorageType = LocalStorageType.File;
        private DataSourceRepository dataSources = new DataSourceRepository();
        private Dictionary<string, string> linkedModels = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private List<Experiment> experiments = new List<Experiment>();
        private string parentModelFile;

        [NonSerialized] private string filePath;
        [NonSerialized] private ModelEngine parent;
        [NonSerialized] private LocalStorage inputStorage;

        public ModelEngine()
        {
        }

        public ModelEngine(string name, TargetDefinition targetDefinition)
        {
            this.name = name;
            this.targetDefinition = targetDefinition;
        }

        #region Properties
        public string Name { get => name; set => name = value; }

        public ModelLicType LicType { get => licType; set => licType = value; }

        /// <summary> The definition of the task that runs this model's experiments. </summary>
        public TargetDefinition TargetDefinition { get => targetDefinition; set => targetDefinition = value; }

        public ArgumentInfoCollection Arguments => arguments;

        public ArgumentInfoCollection Configs => configs;

        public IDictionary ExtendedProperties => extendedProperties;

        public DataItemRepository Inputs => inputs;

        public DataItemRepository Outputs => outputs;

        public LocalStorageType InputStorageType { get => inputStorageType; set => inputStorageType = value; }

        public LocalStorageType OutputStorageType { get => outputStorageType; set => outputStorageType = value; }

        public DataSourceRepository DataSources => dataSources;

        /// <summary> Linked models by link name; the values are paths relative to this model's folder. </summary>
        public Dictionary<string, string> LinkedModels => linkedModels;

        public bool HasLinkedModels => linkedModels.Count > 0;

        public List<Experiment> Experiments => experiments;

        /// <summary> The file the model was loaded from or last saved to. </summary>
        public string FilePath => filePath;

        public string ModelDirectory => string.IsNullOrEmpty(filePath) ? null : Path.GetDirectoryName(filePath);

        /// <summary> The model this one derives from, when it names a parent model file. </summary>
        public ModelEngine Parent
        {
            get
            {
                if (parent == null && !string.IsNullOrEmpty(parentModelFile) && !string.IsNullOrEmpty(filePath))
                {
                    var path = GetAbsolutePath(FixParentModelFileName(parentModelFile));
                    if (File.Exists(path))
                        parent = Load(path);
                }
                return parent;
            }
        }

        /// <summary> The folder of the model's local input data (.vdat files). </summary>
        internal string InputDirectory => Path.Combine(ModelDirectory ?? ".", (Name ?? "model") + ".Inputs");

        /// <summary> The folder under which each experiment keeps its results (the model's own folder). </summary>
        internal string DataDirectory => ModelDirectory ?? ".";

        internal ILocalStorage InputStorage
        {
            get
            {
                if (inputStorage == null)
                    inputStorage = new LocalStorage(inputStorageType, InputDirectory);
                return inputStorage;
            }
        }
        #endregion

        #region Experiments
        public Experiment GetExperiment(string experimentName)
        {
            return experiments.FirstOrDefault(e => string.Equals(e.Name, experimentName, StringComparison.OrdinalIgnoreCase));
        }

        public string[] GetExperimentList()
        {
            return experiments.Select(e => e.Name).ToArray();
        }

        /// <summary> Adds a new experiment; an existing name throws. </summary>
        public Experiment AddExperiment(string experimentName)
        {
            if (GetExperiment(experimentName) != null)
                throw new ArgumentException(string.Format("experiment '{0}' already exists.", experimentName));
            var experiment = new Experiment(this, experimentName);
            experiments.Add(experiment);
            return experiment;
        }
        #endregion

        #region Paths
        /// <summary> A path relative to the model's folder made absolute. </summary>
        public string GetAbsolutePath(string path)
        {
            if (string.IsNullOrEmpty(path) || Path.IsPathRooted(path) || string.IsNullOrEmpty(ModelDirectory))
                return path;
            return Path.GetFullPath(Path.Combine(ModelDirectory, path));
        }

        public string GetRelativeParentModelFileName()
        {
            return parentModelFile;
        }

        /// <summary> The parent model's file name with the model extension. </summary>
        public string FixParentModelFileName(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                return fileName;
            return string.IsNullOrEmpty(Path.GetExtension(fileName)) ? fileName + ".vmodel" : fileName;
        }
        #endregion

        #region Data access
        /// <summary> An accessor of an input item through its data action. </summary>
        public IDataAccessor DataAccessorFor(string key, string dataSourceItem, string condition)
        {
            return inputs.DataAccessorFor(key, dataSources, dataSourceItem, condition);
        }

        /// <summary> An accessor of an input item's local data. </summary>
        public ILocalAccessor LocalAccessorFor(string key)
        {
            return inputs.LocalAccessorFor(key, InputStorage);
        }
        #endregion

        #region Load and Save
        public static ModelEngine Load(string path)
        {
            return Load(path, (ITargetManager)null);
        }

        public static ModelEngine Load(string path, ITaskService service)
        {
            return Load(path, service != null ? service.Targets : null);
        }

        /// <summary>
        /// Reads a model file. When the target manager knows the model's target definition (by
        /// its Guid), that definition replaces the stored copy.
        /// </summary>
        public static ModelEngine Load(string path, ITargetManager targets)
        {
            if (string.IsNullOrEmpty(path))
                throw new ArgumentNullException(nameof(path));
            path = Path.GetFullPath(path);
            ModelEngine model;
            using (var zip = new ZipArchive(path))
            {
                var entry = zip.GetEntry(ModelEntry);
                if (entry == null)
                    throw new InvalidDataException(string.Format("'{0}' is not a model file.", path));
                model = (ModelEngine)ReadEntry(entry);
            }
            model.filePath = path;
            model.inputs.Storage = model.InputDirectory;
            if (targets != null && model.targetDefinition != null)
            {
                var known = targets.GetDefinition(model.targetDefinition.Guid);
                if (known != null)
                    model.targetDefinition = known;
            }
            return model;
        }

        /// <summary> The licence type of a model file, read from its header alone. </summary>
        public static ModelLicType LoadHeader(string path)
        {
            using (var zip = new ZipArchive(path))
            {
                var entry = zip.GetEntry(HeaderEntry);
                if (entry == null)
                    return ModelLicType.Invalid;
                var header = (object[])ReadEntry(entry);
                return (ModelLicType)header[1];
            }
        }

        /// <summary> Writes the model to the file, which becomes its <see cref="FilePath"/>. </summary>
        public static bool Save(string path, ModelEngine model)
        {
            if (string.IsNullOrEmpty(path))
                throw new ArgumentNullException(nameof(path));
            if (model == null)
                throw new ArgumentNullException(nameof(model));
            path = Path.GetFullPath(path);
            var temp = path + ".tmp";
            using (var file = new FileStream(temp, FileMode.Create, FileAccess.Write))
            {
                Write(file, model);
            }
            if (File.Exists(path))
                File.Delete(path);
            File.Move(temp, path);
            model.filePath = path;
            return true;
        }

        /// <summary>
        /// Writes the model to a stream in the file's format. The archive entries are not
        /// encrypted: no key for it is in the tree.
        /// </summary>
        public static void SaveEncrypt(Stream stream, ModelEngine model)
        {
            Write(stream, model);
        }

        private static void Write(Stream stream, ModelEngine model)
        {
            var header = WriteObject(new object[] { model.name, model.licType });
            var body = WriteObject(model);
            using (var zip = new ZipArchive())
            {
                zip.CreateEntry(HeaderEntry, new MemoryStream(header));
                zip.CreateEntry(ModelEntry, new MemoryStream(body));
                zip.Save(stream);
            }
        }

        private static byte[] WriteObject(object value)
        {
            using (var buffer = new MemoryStream())
            {
                using (var writer = new ModelWriter(buffer))
                {
                    writer.WriteObject(value);
                    writer.Flush();
                }
                return buffer.ToArray();
            }
        }

        private static object ReadEntry(ZipArchiveEntry entry)
        {
            using (var stream = entry.Open())
            using (var buffer = new MemoryStream())
            {
                stream.CopyTo(buffer);
                buffer.Position = 0;
                using (var reader = new CompactReader(buffer))
                    return reader.ReadObject();
            }
        }

        /// <summary>
        /// The compact writer of model files. The data item classes write their texts without a
        /// null flag, so a null text is written as an empty one.
        /// </summary>
        private sealed class ModelWriter : CompactWriter
        {
            public ModelWriter(Stream stream) : base(stream)
            {
            }

            public override void Write(string value)
            {
                base.Write(value ?? string.Empty);
            }
        }

        void ICompactSerialization.Serialize(SerializationArchive archive)
        {
            archive.WriteVersion(1, 0, 0, 0);
            archive.Write(name, true);
            archive.Write((int)licType);
            archive.WriteObject(targetDefinition);
            archive.WriteCompact(arguments);
            archive.WriteCompact(configs);
            archive.WriteObject(extendedProperties);
            archive.WriteCompact(inputs);
            archive.WriteCompact(outputs);
            archive.Write((int)inputStorageType);
            archive.Write((int)outputStorageType);
            archive.WriteCompact(dataSources);
            archive.WriteDictionary(linkedModels);
            archive.Write(parentModelFile, true);
            archive.WriteCompacts(experiments);
        }

        void ICompactSerialization.Deserialize(DeserializationArchive archive)
        {
            archive.ReadVersion();
            name = archive.ReadString(true);
            licType = (ModelLicType)archive.ReadInt32();
            targetDefinition = archive.ReadObject<TargetDefinition>();
            arguments = archive.ReadCompact<ArgumentInfoCollection>();
            configs = archive.ReadCompact<ArgumentInfoCollection>();
            extendedProperties = archive.ReadObject<Hashtable>() ?? new Hashtable();
            inputs = archive.ReadCompact<DataItemRepository>();
            outputs = archive.ReadCompact<DataItemRepository>();
            inputStorageType = (LocalStorageType)archive.ReadInt32();
            outputStorageType = (LocalStorageType)archive.ReadInt32();
            dataSources = archive.ReadCompact<DataSourceRepository>();
            var links = archive.ReadDictionary<string>();
            linkedModels = new Dictionary<string, string>(links ?? new Dictionary<string, string>(), StringComparer.OrdinalIgnoreCase);
            parentModelFile = archive.ReadString(true);
            experiments = archive.ReadCompacts<Experiment>() ?? new List<Experiment>();
            foreach (var experiment in experiments)
                experiment.Engine = this;
        }
        #endregion

        public override string ToString() => name ?? base.ToString();
    }
}
