/*
 * Represents one execution of a scenario: its options, the runs it holds, the custom execution
 * outputs stored under its own folder, and a compact binary file form that may be encrypted. Run
 * clears earlier runs and outputs, builds a scenario executor (the default one or a plugin type
 * found by GetCustomScenarioExecutor), passes this object to it, and then saves the owning
 * scenario. The recalculation methods later evaluate factors, KPIs and custom outputs again for
 * each run, using an AnalysisContext built on that same executor. Every folder path comes from
 * Scenario.Directory plus Name, so Scenario must be set before any member that touches Directory
 * or storage.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using System.Xml.Linq;
using System.Xml.Serialization;
using Alrizo.Common;
using Alrizo.DataActions;
using Alrizo.Serialization;
using Alrizo.Serialization.Compact;
using Alrizo.Task.Framework;
using Alrizo.Task.Model;

namespace Alrizo.Task.Analyzer;

/// <summary>
///     IExecution.
/// </summary>
[Serializable]
public class Execution : IExecution, ICompactSerialization
{
    #region Fields

    private string name;
    private IExecutionOption option;
    private string description;
    private DataItemRepository customExecutionOutputs;
    private List<IRun> runs;
    private Dictionary<string, object> properties;
    private Alrizo.Task.Model.LocalStorage localStorage;
    /// <summary>
    /// Set only by Run; the recalculation methods and StopGracefully use it, so it is null until
    /// Run has created an executor.
    /// </summary>
    private IScenarioExecutor executor;

    #endregion

    #region Properties

    /// <summary>
    /// Must be assigned before Name is changed or Directory, CustomExecutionOutputs, Storage or any
    /// run creation is used, because they all read Scenario.
    /// </summary>
    public IScenario Scenario { get; set; }

    /// <summary>
    ///     Gets or sets the name of the target experiment execution. If you change the name,
    ///     the execution directory will be renamed.
    /// </summary>
    public string Name
    {
        get { return name; }
        // The old folder path is read before the name changes and the new one after, since
        // Directory is built from Name. If the old folder exists, its read-only flag is cleared
        // and the folder is moved to the new path. If it does not exist, only the name changes.
        // The constructor and Deserialize assign the field directly, so neither of them moves a
        // folder.
        set
        {
            var p = Directory;
            name = value;
            var d = Directory;

            var di = new DirectoryInfo(p);
            if (!di.Exists)
                return;

            di.Attributes &= ~FileAttributes.ReadOnly;
            di.MoveTo(d);
        }
    }

    /// <summary>
    ///     IExecution Folder path.
    /// </summary>
    public string Directory
    {
        // For example, with Scenario.Directory "C:\S" and Name "Exec1", the result is
        // "C:\S\Executions\Exec1".
        get { return Path.Combine(Scenario.Directory, "Executions", Name); }
    }

    /// <summary>
    ///     Gets the options for this experiment execution.
    /// </summary>
    public IExecutionOption Option
    {
        get
        {
            // Created on first read, so callers never see null. Validate relies on this getter
            // having run before it reads the option field directly.
            if (option == null)
            {
                option = new ExecutionOption();
            }
            return option;
        }
        set { option = value; }
    }

    /// <summary>
    ///     Gets or sets the description for this experiment execution.
    /// </summary>
    /// <remarks>
    ///     It is user-defined information.
    /// </remarks>
    public string Description
    {
        get { return description; }
        set { description = value; }
    }

    public DateTime StartTime { get; set; }

    public DateTime EndTime { get; set; }

    public DataItemRepository CustomExecutionOutputs
    {
        get
        {
            // Built lazily from the scenario's custom execution output definitions, copying
            // category, name and MetaInfo, with storage under this execution's folder. Run resets
            // the field to null so that the next read rebuilds it from the current scenario.
            // Deserialize may instead fill it from the archive.
            if (customExecutionOutputs == null)
            {
                customExecutionOutputs = new DataItemRepository(Constants.CustomExecutionOutputs);
                customExecutionOutputs.Storage = Path.Combine(Directory, "CustomExecutionOutputs");

                foreach (var item in Scenario.CustomExecutionOutputs)
                {
                    var di = new DataItem(item.Category, item.Name);
                    di.MetaInfo = item.MetaInfo;
                    customExecutionOutputs.AddItem(di);
                }
            }
            return customExecutionOutputs;
        }
    }

    internal LocalStorage Storage
    {
        get
        {
            // The folder is taken from CustomExecutionOutputs.Storage at first access. After a
            // rename, ConfigureStorage repoints DataDirectory to the new folder.
            if (localStorage == null)
            {
                localStorage = new LocalStorage(LocalStorageType.File, CustomExecutionOutputs.Storage);
            }

            return localStorage;
        }
    }

    /// <summary>
    ///     Gets a collection of the runs.
    /// </summary>
    public List<IRun> Runs
    {
        get
        {
            if (runs == null)
            {
                runs = new List<IRun>();
            }

            return runs;
        }
    }

    /// <summary>
    ///     Gets or sets an the report of the last execution.
    /// </summary>
    public IReport Report { get; set; } = Analyzer.Report.Empty;

    public Dictionary<string, object> Properties
    {
        get
        {
            if (properties == null)
                properties = new Dictionary<string, object>();

            return properties;
        }
    }

    /// <summary>
    ///     Gets or sets an the error log, if not empty, of the last execution.
    /// </summary>
    public string ErrorLog { get; set; }

    public ExecutionState State { get; private set; }

    public DateTime StateTime { get; private set; }

    public ExecutionState LastState { get; private set; }

    #endregion

    #region Constructors

    /// <summary>
    ///     Initializes an empty instance of the TA.Engine.IExecution class.
    /// </summary>
    public Execution()
    {
    }

    /// <summary>
    ///     Initializes an instance of the TA.Engine.IExecution class.
    /// </summary>
    /// <param name="name">The name of the target execution.</param>
    public Execution(string name) : this()
    {
        this.name = name;
    }

    #endregion

    #region Public Methods

    /// <summary>
    ///     Adds a run to this execution.
    /// </summary>
    /// <param name="run">The run to add.</param>
    public void AddRun(IRun run)
    {
        // A run already owned by this execution is ignored, so adding it twice does not duplicate
        // it. Duplicate names are not checked here.
        if (run.Execution == this)
            return;

        Runs.Add(run);
        // Sets the back-reference that RemoveRun later checks to confirm ownership.
        run.Execution = this;
    }

    public IRun CreateRun()
    {
        // Starts from the current run count and counts upward until the name is free. For example,
        // with runs "Run 0", "Run 2" and "Run 3", it tries "Run 3", then picks "Run 4" with index
        // 4.
        var runIndex = Runs.Count;
        var runName = string.Format("Run {0}", runIndex);

        while (GetRun(runName) != null)
        {
            runIndex += 1;
            runName = string.Format("Run {0}", runIndex);
        }

        return CreateRunInternal(runIndex, runName, false);
    }

    public IRun CreateBaseRun(bool copy)
    {
        // With copy, a Run with index 0 named "BaseRun" is made through CreateRunInternal,
        // including the folder cleanup and the model-file check. Without copy, a BaseModelRun is
        // only attached.
        if (copy)
            return CreateRunInternal(0, "BaseRun", true);

        var run = new BaseModelRun();
        AddRun(run);

        return run;
    }

    internal IRun CreateRunInternal(int index, string name, bool isBaseModel)
    {
        var run = new Run(index, name, isBaseModel);

        // Any existing folder for this run is deleted with all its contents before the run is
        // attached, so earlier results under that run's path are discarded.
        if (System.IO.Directory.Exists(run.Directory))
            System.IO.Directory.Delete(run.Directory, true);

        AddRun(run);

        // This check runs after AddRun, so a missing model file throws while the new run is
        // already in Runs.
        var filePath = Scenario.ModelPath;
        if (!File.Exists(filePath))
            throw new FileNotFoundException(filePath);

        return run;
    }

    /// <summary>
    ///     Searches for a value in a run from the collection using the given name.
    /// </summary>
    /// <param name="name">The name of a run.</param>
    /// <returns>An instance of TA.Engine.IRun.</returns>
    public IRun GetRun(string name)
    {
        // Linear scan with ordinal string equality; returns the first run with that name, or null
        // if there is none.
        foreach (var run in Runs)
            if (run.Name == name)
                return run;

        return null;
    }

    public IRun GetRun(int index)
    {
        // Any index outside 0..Count-1 returns null instead of throwing.
        if (index < 0 || index >= Runs.Count)
        {
            return null;
        }

        return Runs[index];
    }

    /// <summary>
    ///     Removes a run from this execution.
    /// </summary>
    /// <param name="run">The run to remove.</param>
    public bool RemoveRun(IRun run)
    {
        // A run owned by this execution can only have been attached through AddRun, which created
        // the list through Runs, so the field is non-null when Remove is reached.
        if (run.Execution != this)
            return false;

        run.Execution = null;
        return runs.Remove(run);
    }

    public void AddReport(IReport report)
    {
        Report = report;
    }

    /// <summary>
    ///     Returns a list of remaining input elements.
    /// </summary>
    /// <returns>A list of strings.</returns>
    public List<string> GetRemainInputs()
    {
        // The factor query is lazy; it is only run inside the MODIFIED branch, after the
        // null-model check.
        var scenario = Scenario;
        var model = scenario.BaseModel;
        var enabledFactorNames = Option.EnabledFactorValueList;
        var factors = from x in scenario.Factors.Values
                      where enabledFactorNames.Contains(x.Name)
                      select x;

        // Without a base model there is nothing to list, whatever the save type is.
        if (model == null)
            return new List<string>();

        var variables = new HashSet<string>();
        // Save types other than ALL, MODIFIED and CUSTOM leave the set empty. The HashSet removes
        // duplicate names, and the order of the returned list is not defined.
        switch (Option.InputSaveType)
        {
            case DataSaveType.ALL:
                {
                    var cv = model.Inputs;
                    foreach (var n in cv.GetItemList())
                        variables.Add(n);
                }
                break;
            case DataSaveType.MODIFIED:
                // One enabled Model-type factor is enough to keep all model inputs. Otherwise only
                // the names touched by DataSet and Target factors are kept. For example, a DataSet
                // factor whose levels have keys a and b, plus a Target factor on c, gives {a, b,
                // c}; factors of other types add nothing.
                if (factors.Any(x => x.FactorType == IntegratedFactorType.Model))
                {
                    var cv = model.Inputs;
                    foreach (var n in cv.GetItemList())
                        variables.Add(n);
                }
                else
                {
                    foreach (var factor in factors)
                    {
                        if (factor.FactorType == IntegratedFactorType.DataSet)
                        {
                            var levelList = factor.FactorLevels;
                            foreach (SetLevels setFactorLevels in levelList)
                                foreach (var n in setFactorLevels.LevelsInfo.Keys)
                                    variables.Add(n);
                        }
                        else if (factor.FactorType == IntegratedFactorType.Target)
                        {
                            variables.Add((factor as TargetBasedFactor).FactorTargetInfo.TargetName);
                        }
                    }
                }
                break;
            case DataSaveType.CUSTOM:
                foreach (var output in Option.InputSaveList)
                    variables.Add(output);
                break;
        }
        return variables.ToList();
    }

    /// <summary>
    ///     Returns a list of remaining output elements.
    /// </summary>
    /// <returns>A list of strings.</returns>
    public List<string> GetRemainOutputs()
    {
        var model = Scenario.BaseModel;
        if (model == null)
            return new List<string>();

        var variables = new HashSet<string>();
        // Only ALL and CUSTOM are handled for outputs; any other save type, MODIFIED included,
        // returns an empty list.
        switch (Option.OutputSaveType)
        {
            case DataSaveType.ALL:
                {
                    var cv = model.Outputs;
                    foreach (var n in cv.GetItemList())
                        variables.Add(n);
                }
                break;
            case DataSaveType.CUSTOM:
                foreach (var output in Option.OutputSaveList)
                    variables.Add(output);
                break;
        }
        return variables.ToList();
    }

    public ILocalAccessor LocalAccessorFor(string name, DataStorageType storageType = DataStorageType.CustomExecutionOutput)
    {
        DataItemRepository dr = null;

        // Only custom execution outputs are supported; any other storage type throws
        // ArgumentOutOfRangeException.
        if (storageType == DataStorageType.CustomExecutionOutput)
        {
            dr = CustomExecutionOutputs;
        }
        else
            throw new ArgumentOutOfRangeException("storageType");

        if (dr == null)
            return null;

        // The storage path and storage object are filled in on first use, defaulting to the
        // CustomExecutionOutputs folder under Directory.
        if (dr.StorageObject == null)
        {
            if (string.IsNullOrEmpty(dr.Storage))
            {
                dr.Storage = Path.Combine(Directory, "CustomExecutionOutputs");
            }

            dr.StorageObject = new LocalStorage(LocalStorageType.File, dr.Storage);
        }

        return dr.LocalAccessorFor(name, dr.StorageObject);
    }

    public void ConfigureStorage(bool force = false)
    {
        // Target folder for custom execution outputs under the current Directory; this changes
        // whenever Name changes.
        var CO_NEW = Path.Combine(Directory, "CustomExecutionOutputs");

        // A storage object is created only when missing; an existing one is kept as it is. Only
        // the path strings below are updated.
        if (CustomExecutionOutputs.StorageObject == null)
        {
            CustomExecutionOutputs.StorageObject = new LocalStorage(LocalStorageType.File, CO_NEW);
        }

        // Without force, the path and DataDirectory are assigned only when they differ from the
        // current folder. With force, they are assigned again even when equal.
        if (CustomExecutionOutputs.Storage != CO_NEW || force)
        {
            CustomExecutionOutputs.Storage = CO_NEW;
        }

        if (Storage.DataDirectory != CO_NEW || force)
        {
            Storage.DataDirectory = CO_NEW;
        }
    }

    public void RecalculateExpression(ComponentType type, List<string> names, IProgress<RecalculateProgressInfo> reporter = null)
    {
        // Singular and plural component types go to the same handler; component types not listed
        // are ignored without error.
        switch (type)
        {
            case ComponentType.Factors:
                {
                    RecalculateFactors(names, reporter);
                }
                break;
            case ComponentType.CustomRunOutput:
            case ComponentType.CustomRunOutputs:
                {
                    RecalculateCustomRunOutputs(names, reporter);
                }
                break;
            case ComponentType.Kpis:
                {
                    RecalculateKPIs(names, reporter);
                }
                break;
            case ComponentType.CustomExecutionOutput:
            case ComponentType.CustomExecutionOutputs:
                {
                    RecalculateCustomExecutionOutputs(names, reporter);
                }
                break;
            default:
                break;
        }
    }

    private void RecalculateFactors(List<string> names, IProgress<RecalculateProgressInfo> reporter = null)
    {
        // Runs that are not Run instances are skipped. Factors are visited in Sequence order, and
        // a progress item is reported for each factor whose name is in names.
        foreach (var run in Runs)
        {
            var xrun = run as Run;
            if (xrun != null)
            {
                // Prepares the run's storage before anything is evaluated for that run.
                xrun.ConfigureStorage(false);

                var factors = from x in Scenario.Factors orderby x.Sequence select x;

                AnalysisContext ac = new AnalysisContext(executor, this, null);
                ac.SetCurrentRun(run);

                foreach (var factor in factors)
                {
                    if (names.Contains(factor.Name))
                    {
                        if (reporter != null)
                            reporter.Report(new RecalculateProgressInfo(ComponentType.Factors, factor.Name, run.Name, run.Index));
                    }
                }
            }
        }
    }

    private void RecalculateCustomRunOutputs(List<string> names, IProgress<RecalculateProgressInfo> reporter = null)
    {
        var scenario = this.Scenario;
        foreach (var run in Runs)
        {
            var xrun = run as Run;
            if (xrun != null)
            {
                // Prepares the run's storage before its outputs are evaluated and saved through
                // LocalAccessorFor.
                xrun.ConfigureStorage(false);

                var outputs = from x in Scenario.CustomRunOutputs orderby x.Sequence select x;

                AnalysisContext ac = new AnalysisContext(executor, this, null);
                ac.SetCurrentRun(run);

                foreach (ICustomAnalysisOutput output in outputs)
                {
                    if (names.Contains(output.Name))
                    {
                        foreach (var ao in scenario.CustomRunOutputs)
                        {
                            if (reporter != null)
                                reporter.Report(new RecalculateProgressInfo(ComponentType.CustomRunOutputs, ao.Name, run.Name, run.Index));

                            // Evaluation happens with the context's current run set to this run.
                            // Only non-null tables are saved, and each is written through an
                            // accessor that is disposed straight after Save.
                            var t = ao.EvaluateOnEnd(ac);
                            if (t != null)
                            {
                                using (var acs = run.LocalAccessorFor(ao.Name, DataStorageType.CustomRunOutput))
                                {
                                    acs.Save(t);
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    private void RecalculateKPIs(List<string> names, IProgress<RecalculateProgressInfo> reporter = null)
    {
        foreach (var run in Runs)
        {
            var xrun = run as Run;
            if (xrun != null)
            {
                // Prepares the run's storage before its KPIs are evaluated.
                xrun.ConfigureStorage(false);

                var outputs = from x in Scenario.KPIs orderby x.Sequence select x;

                AnalysisContext ac = new AnalysisContext(executor, this, null);
                ac.SetCurrentRun(run);

                // Matching KPIs are evaluated in Sequence order, so a KPI is computed after the
                // KPIs with lower sequence numbers. Each result replaces any earlier value under
                // the same name in the run's KPIs.
                foreach (IKPI output in outputs)
                {
                    if (names.Contains(output.Name))
                    {
                        if (reporter != null)
                            reporter.Report(new RecalculateProgressInfo(ComponentType.Kpis, output.Name, run.Name, run.Index));

                        var value = output.Evaluate(ac);
                        xrun.KPIs[output.Name] = value;
                    }
                }
            }
        }
    }

    private void RecalculateCustomExecutionOutputs(List<string> names, IProgress<RecalculateProgressInfo> reporter = null)
    {
        // Points this execution's storage at the current Directory before any output is saved.
        ConfigureStorage(false);
        var scenario = this.Scenario;

        var outputs = from x in Scenario.CustomExecutionOutputs orderby x.Sequence select x;

        // One context is shared by all outputs. In the on-end branch no current run is set on it,
        // while the sub-end branch sets each run in turn.
        AnalysisContext ac = new AnalysisContext(executor, this, null);

        foreach (var output in outputs)
        {
            if (names.Contains(output.Name))
            {
                // Without an on-end expression, the per-run sub-end tables are concatenated into
                // one table. The first non-null table is used as the target, so every later table
                // must have a compatible schema.
                if (string.IsNullOrEmpty(output.OnEndExpression.Text))
                {
                    DataTable dt = new DataTable();
                    int cnt = 0;
                    // Worked case: run 0 returns null, run 1 returns 2 rows and run 2 returns 3
                    // rows. dt is null after run 0, becomes run 1's table, and then gains 3
                    // imported rows, so 5 rows are saved.
                    foreach (var run in Runs)
                    {
                        ac.SetCurrentRun(run);
                        if (cnt == 0)
                        {
                            dt = output.EvaluateOnSubEnd(ac);
                        }
                        else
                        {
                            var t = output.EvaluateOnSubEnd(ac);
                            if (dt == null)
                                dt = t;
                            else if (t != null)
                                foreach (DataRow row in t.Rows)
                                {
                                    dt.ImportRow(row);
                                }
                        }

                        // Progress is reported once per run as "output/run", and once more per
                        // output after a successful save.
                        if (reporter != null)
                            reporter.Report(new RecalculateProgressInfo(ComponentType.CustomExecutionOutputs, output.Name + "/" + run.Name));
                        cnt++;
                    }
                    // With no runs, dt stays as the empty DataTable and is still saved; it becomes
                    // null only when no run's evaluation returns a table.
                    if (dt == null)
                        continue;

                    using (ILocalAccessor acs = LocalAccessorFor(output.Name))
                    {
                        acs.Save(dt);
                    }
                }
                else
                {
                    // With an on-end expression, the output is evaluated once for the whole
                    // execution and not per run.
                    var dt = output.EvaluateOnEnd(ac);
                    if (dt == null)
                        continue;

                    using (ILocalAccessor acs = LocalAccessorFor(output.Name))
                    {
                        acs.Save(dt);
                    }
                }

                if (reporter != null)
                    reporter.Report(new RecalculateProgressInfo(ComponentType.CustomExecutionOutputs, output.Name));
            }
        }
    }

    public bool Rename(string name)
    {
        // Ordinal comparison; the same name returns false and nothing is moved.
        if (string.Equals(Name, name))
            return false;

        var oldPath = Directory;
        // Setting Name already moves an existing folder through its setter; the move below runs
        // only if the old path still exists afterwards.
        Name = name;

        var newPath = Directory;

        if (System.IO.Directory.Exists(oldPath))
            System.IO.Directory.Move(oldPath, newPath);

        return true;
    }

    public void Assign(IExecution execution)
    {
        // Copies only the options; the runs, outputs, report and times stay as they are.
        Option.Assign(execution.Option);
    }

    public void SetState(ExecutionState state)
    {
        // Keeps the previous state in LastState and stamps the change with local time.
        var ls = State;
        LastState = ls;
        State = state;
        StateTime = DateTime.Now;
    }

    public override string ToString() => Name;
    #endregion

    /// <summary>
    /// Expects "plugin/executor". For example, "A/B" looks for A.json in the folder A under a fixed
    /// subfolder of the common application data folder, finds the manifest executor named B, and
    /// loads its type. A value with any other number of '/' parts returns null.
    /// </summary>
    public static Type GetCustomScenarioExecutor(string info)
    {
        if (string.IsNullOrEmpty(info))
            return null;

        string[] parts = info.Split('/');
        if (parts.Length != 2)
            return null;

        string from = parts[0].Trim();
        string to = parts[1].Trim();

        string folderPath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Alrizo", "v2", "MOZARTWISE", "Plugins", from);

        string filePath = Path.Combine(folderPath, from + ".json");
        if (!File.Exists(filePath))
            return null;

        // Any failure while reading the manifest, parsing it, splitting the type entry or loading
        // the assembly gives null instead of an exception.
        try
        {
            string content = File.ReadAllText(filePath);
            var manifest = Newtonsoft.Json.JsonConvert.DeserializeObject<AnalyzerPluginManifest>(content);
            foreach (var item in manifest.Executors)
            {
                if (item.Name == to)
                {
                    // The executor Type entry must be "TypeName, FileName"; FileName + ".dll" is
                    // loaded from the plugin folder. If the type is not found in it, GetType
                    // returns null and that null is returned.
                    string[] res = item.Type.Split(',');
                    string typeStr = res[0].Trim();
                    string fileName = res[1].Trim();

                    var assm = LoadAssembly(Path.Combine(folderPath, fileName + ".dll"));
                    if (assm != null)
                    {
                        var e = assm.GetType(typeStr);
                        return e;
                    }
                }
            }
        }
        catch
        { }
        return null;
    }

    private static System.Reflection.Assembly LoadAssembly(string path)
    {
        System.Reflection.Assembly asmb = null;

        // The file is read into memory and the stream is closed before Assembly.Load(byte[]) runs,
        // so the loaded assembly does not keep the file open.
        using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
        {
            byte[] data = new byte[fs.Length];
            fs.Read(data, 0, (int)fs.Length);
            if (data != null)
                asmb = System.Reflection.Assembly.Load(data);
        }

        if (asmb == null)
            return null;

        var dir = System.IO.Path.GetDirectoryName(path);

        // Only direct references whose DLL sits in the same folder are loaded from bytes, and only
        // one level deep. References not found there are skipped. The assemblies loaded here are
        // not returned.
        var referenceAssemblies = asmb.GetReferencedAssemblies();
        foreach (var referenceAssemby in referenceAssemblies)
        {
            //gets the path of the referenced DLL
            string refernecen_dllPath = Path.Combine(dir, referenceAssemby.Name + ".dll");
            if (!File.Exists(refernecen_dllPath))
                continue;

            using (FileStream fs = new FileStream(refernecen_dllPath, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                byte[] data = new byte[fs.Length];
                fs.Read(data, 0, (int)fs.Length);
                if (data != null)
                    System.Reflection.Assembly.Load(data);
            }
        }

        return asmb;
    }

    /*
     * Serialization stuff
     */
    #region Serialization

    public static Execution Load(string fileName)
    {
        // Opens the file read-only; LoadDecrypt accepts both encrypted and plain content.
        using (Stream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
        {
            return Load(fs, fileName);
        }
    }

    public static Execution Load(System.IO.Stream stream, string fileName)
    {
        return LoadDecrypt(stream);
    }

    public static bool Save(string fileName, Execution execution)
    {
        var fi = new FileInfo(fileName);
        // A read-only target file is made writable first, since FileMode.Create would otherwise
        // fail on it.
        if (fi.Exists && fi.IsReadOnly)
            fi.IsReadOnly = false;

        using (Stream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write))
        {
            return SaveEncrypt(fs, execution);
        }
    }

    public static bool SaveNoEncrypt(string fileName, Execution execution)
    {
        // Writes the compact binary form with no signature and no encryption header; LoadDecrypt
        // detects the missing header and reads it as plain data.
        using (Stream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write))
        {
            CompactBinaryFormatter formatter = new CompactBinaryFormatter();
            formatter.Serialize(fs, execution);
            return true;
        }
    }

    /// <summary>
    /// Marker written first when the scenario's HeaderVersion is 2.
    /// </summary>
    private static byte[] V2SIGNATURE = new byte[] { 86, 69, 49 };
    private static bool SaveHeader(System.IO.Stream contentStream, Execution execution)
    {
        // The scenario must be a ScenarioEngine here. With any other HeaderVersion nothing is
        // written and false is returned.
        var scenario = execution.Scenario as ScenarioEngine;
        if (scenario.HeaderVersion == 2)
        {
            contentStream.Write(V2SIGNATURE, 0, V2SIGNATURE.Length);
            return true;
        }

        return false;
    }

    private static bool LoadHeader(System.IO.Stream contentStream)
    {
        // The stream must be seekable. When the marker is absent, the position is restored so that
        // the bytes can be read again as the next part.
        long pos = contentStream.Position;
        byte[] header = new byte[V2SIGNATURE.Length];
        contentStream.Read(header, 0, header.Length);

        if (!EqualBytes(V2SIGNATURE, header))
        {
            contentStream.Position = pos;
            return false;
        }
        else
            return true;
    }

    private static bool EqualBytes(byte[] a, byte[] b)
    {
        // Arrays of different lengths are never equal; otherwise every byte is compared in order.
        if (a.Length != b.Length)
            return false;
        else
        {
            for (int i = 0; i < a.Length; i++)
            {
                if (a[i] != b[i])
                    return false;
            }
        }
        return true;
    }

    private static byte[] GenerateKey(int length)
    {
        // Lengths below 8 bytes are rejected. The bytes come from a cryptographic random number
        // generator.
        if (length < 8)
            throw new ArgumentException("Key value is too short");
        byte[] keyData = new byte[length];
        RandomNumberGenerator.Create().GetBytes(keyData);
        return keyData;
    }

    /// <summary>
    /// Marker that sets encrypted content apart from plain serialized content.
    /// </summary>
    static byte[] EncHdr = new byte[] { 67, 82, 89, 84 };
    internal static bool SaveEncrypt(System.IO.Stream contentStream, Execution execution)
    {
        // File layout: the optional version marker, this encryption marker, the key, the IV, then
        // the AES-encrypted compact form. With the default AES settings, the key is 32 bytes and
        // the IV is 16 bytes.
        SaveHeader(contentStream, execution);

        using (var aes = Aes.Create())
        {
            byte[] key = GenerateKey(aes.KeySize / 8);
            byte[] iv = GenerateKey(aes.BlockSize / 8);

            aes.Key = key;
            aes.IV = iv;

            contentStream.Write(EncHdr, 0, EncHdr.Length);
            contentStream.Write(key, 0, key.Length);
            contentStream.Write(iv, 0, iv.Length); ;

            // Disposing the CryptoStream writes the final padded block; it also disposes the
            // underlying stream.
            using (var crypto = new CryptoStream(contentStream, aes.CreateEncryptor(), CryptoStreamMode.Write))
            {
                CompactBinaryFormatter formatter = new CompactBinaryFormatter();
                formatter.Serialize(crypto, execution);
            }
        }
        return true;
    }

    private static Execution LoadDecrypt(System.IO.Stream contentStream)
    {
        // Reads the optional version marker, then checks for the encryption marker at the position
        // that follows it.
        bool isV2 = LoadHeader(contentStream);

        long pos = contentStream.Position;

        byte[] hdr = new byte[EncHdr.Length];
        contentStream.Read(hdr, 0, hdr.Length);

        // Without the encryption marker, the stream is rewound to just after the optional version
        // marker and deserialized as plain data.
        if (!EqualBytes(EncHdr, hdr))
        {
            contentStream.Position = pos;
            return Load(contentStream, isV2);
        }

        using (var aes = Aes.Create())
        {
            // The key and IV sizes must match those used by SaveEncrypt, since they are read back
            // from the stream by length.
            byte[] key = new byte[aes.KeySize / 8];
            byte[] iv = new byte[aes.BlockSize / 8];

            contentStream.Read(key, 0, key.Length);
            contentStream.Read(iv, 0, iv.Length);

            aes.Key = key;
            aes.IV = iv;

            using (var crypto = new CryptoStream(contentStream, aes.CreateDecryptor(), CryptoStreamMode.Read))
            {
                var execution = Load(crypto, isV2);
                return execution;
            }
        }
    }

    private static Execution Load(System.IO.Stream contentStream, bool isV2)
    {
        CompactBinaryFormatter formatter = new CompactBinaryFormatter();

        var execution = (Execution)formatter.Deserialize(contentStream);
        return execution;
    }

#pragma warning disable CS8600

    public void Deserialize(DeserializationArchive archive)
    {
        // Fields must be read in the same order that Serialize writes them. Each field added after
        // the first format is read only when the stored version is high enough, so older files
        // still load.
        var version = archive.ReadVersion();

        // Assigns the field directly, so no folder move is attempted while Scenario may still be
        // unset.
        name = ((BinaryReader)archive).ReadString();
        option = archive.ReadCompact<ExecutionOption>();
        StartTime = archive.ReadDateTime();
        EndTime = archive.ReadDateTime();
        if (version >= Versioning.BuildVersion(1, 0, 0, 1))
        {
            customExecutionOutputs = archive.ReadObject<DataItemRepository>();
        }

        var runs = archive.ReadObjects<Run>();
        // Each run is attached through AddRun, which also restores its back-reference to this
        // execution.
        if (runs != null)
            runs.ForEach(x => { AddRun(x); });

        Report = archive.ReadCompact<Report>();
        if (version >= Versioning.BuildVersion(1, 0, 0, 2))
        {
            // Stored properties are merged into any that already exist, with the stored values
            // replacing entries that share a key.
            var props = archive.ReadDictionary<object>();
            if (props != null)
            {
                foreach (var kv in props)
                    Properties[kv.Key] = kv.Value;
            }
        }
        if (version >= Versioning.BuildVersion(1, 0, 0, 3))
        {
            Description = ((BinaryReader)archive).ReadString();
        }
    }

    public void Serialize(SerializationArchive archive)
    {
        // The version written must be raised together with a matching version check in Deserialize
        // whenever a field is added.
        archive.WriteVersion(1, 0, 0, 3);
        ((BinaryWriter)archive).Write(Name);
        archive.WriteCompact(Option);
        archive.Write(StartTime);
        archive.Write(EndTime);
        // Reading the property builds the outputs from the scenario if they are not loaded yet, so
        // Scenario must be set before saving.
        archive.WriteObject(CustomExecutionOutputs);

        archive.WriteObjects(Runs);
        archive.WriteCompact(Report);
        archive.WriteDictionary(Properties);
        ((BinaryWriter)archive).Write(Description ?? string.Empty);
    }
    #endregion

    #region Execution

    public IRun[] Run(ITaskExecutionContext tctx, ITaskService taskService, IProgressMonitor monitor, TaskIsolation taskIsolation, System.Type customScenarioExecutor = null)
    {
        // EndTime stays at MinValue if the run throws, because it is only set after a successful
        // execution.
        StartTime = DateTime.Now;
        EndTime = DateTime.MinValue;

        IRun[] ret = Array.Empty<IRun>();

        try
        {
            // Earlier runs are dropped and the outputs are reset, so the executor starts from an
            // empty execution.
            Runs.Clear();
            customExecutionOutputs = null;

            if (customScenarioExecutor == null)
            {
                executor = new ScenarioExecutor();
            }
            else
            {
                // A plugin type must have a public parameterless constructor and implement
                // IScenarioExecutor.
                executor = (IScenarioExecutor)Activator.CreateInstance(customScenarioExecutor);
            }
            ret = executor.Execute(tctx, taskService, monitor, taskIsolation, this);
        }
        catch (Exception ex)
        {
            // The exception text is sent to the monitor if there is one, and the exception is
            // rethrown without change.
            if (monitor != null)
                monitor.Info(ex.ToString());
            throw;
        }
        finally
        {
            // Runs after every execution, whether it succeeded or threw: it waits for finalizers,
            // runs a full collection, and waits again.
            GC.WaitForPendingFinalizers();
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        EndTime = DateTime.Now;

        // The scenario is saved only when it is a ScenarioEngine and only after a successful run.
        ScenarioEngine scenario = Scenario as ScenarioEngine;
        if (scenario != null)
            scenario.Save();

        return ret;
    }


    public IRun[] Run(ITaskService taskService, IProgressMonitor monitor, TaskIsolation taskIsolation, System.Type customScenarioExecutor = null)
    {
        // The context is disposed once the run returns or throws.
        using (var tctx = taskService.CreateContext(null, null))
        {
            return this.Run(tctx, taskService, monitor, taskIsolation, customScenarioExecutor);
        }
    }

    public IRun[] Run(ITaskService taskService, IProgressMonitor monitor, TaskIsolation taskIsolation, CancellationToken token, System.Type customScenarioExecutor = null)
    {
        var props = new System.Collections.Generic.Dictionary<string, object>();
        // The token is passed to the executor only through this context property key.
        props["#cancellation-token"] = token;

        using (var tctx = taskService.CreateContext(null, props))
        {
            return this.Run(tctx, taskService, monitor, taskIsolation, customScenarioExecutor);
        }
    }

    public void StopGracefully()
    {
        // Needs an earlier Run to have created the executor.
        executor.StopGracefully();
    }

    public void Validate()
    {
        var s = Scenario;

        // The model file must exist on disk before anything else is checked.
        if (!File.Exists(s.ModelPath))
            throw new FileNotFoundException(string.Format("base model not found: '{0}'", s.ModelPath));

        // With no enabled factors, the run is allowed only when "#run-without-factor" converts to
        // true in ExtendedProperties or, failing that, in CustomExecutionOptions. For example,
        // "true" allows it, while a value such as "yes" fails Convert.ToBoolean; that failure is
        // ignored and counts as false.
        if (Option.EnabledFactorValueList.Count <= 0)
        {
            bool runWithoutFactor = false;

            if (option.ExtendedProperties.TryGetValue("#run-without-factor", out var v))
            {
                try
                {
                    if (Convert.ToBoolean(v))
                        runWithoutFactor = true;
                }
                catch { }
            }
            if (!runWithoutFactor && option.CustomExecutionOptions.TryGetValue("#run-without-factor", out v))
            {
                try
                {
                    if (Convert.ToBoolean(v))
                        runWithoutFactor = true;
                }
                catch { }
            }

            if (!runWithoutFactor)
                throw new System.Exception("enabled factor not found.");
        }
    }

    #endregion
}
