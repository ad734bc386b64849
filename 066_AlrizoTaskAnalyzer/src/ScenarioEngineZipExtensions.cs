/*
 * Packages the files of one scenario execution into a .zip or .7z archive. Every public overload
 * calls the full Zip overload. That overload merges props and arguments, builds the template
 * variables, expands the file name and picks the destination directory. It can also reuse this
 * month's latest matching archive instead of creating a new one. Zip archives receive their
 * entries directly through AddOrUpdateFile, while 7z first copies the files into a staging folder
 * that SevenZipHelper compresses and that is then deleted; errors while writing either archive are
 * logged, not thrown.
 */
using Alrizo.Task.Execution;
using Alrizo.Utility;

using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Runtime.InteropServices;

namespace Alrizo.Task.Analyzer
{
	public static class ScenarioEngineZipExtensions
	{
		/// <summary>
		/// Zip files
		/// </summary>
		/// <param name="execution">instance of IExecution</param>
		/// <remarks>
		/// file name is as follows
		/// {scenario_name}_{execution_name}_{scheduled_time}.zip
		/// </remarks>
		public static void Zip(this IExecution execution)
		{
			// The casts pick the four-argument overload: default name template, scenario directory
			// as destination, no postfix and no reuse of an existing archive.
			Zip(execution, null as IDictionary<string, object>, null as IDictionary<string, object>, null as string);
		}
		
		/// <summary>
		/// Zip files
		/// </summary>
		/// <param name="execution">instance of IExecution</param>
		public static void Zip(this IExecution execution, IDictionary<string, object> arguments, IDictionary<string, object> props)
		{
			Zip(execution, arguments, props, null as string);
		}
		
		/// <summary>
		/// Zip files
		/// </summary>
		/// <param name="execution">instance of IExecution</param>
		public static void Zip(this IExecution execution, IDictionary<string, object> arguments, IDictionary<string, object> props, string path)
		{
			Zip(execution, arguments, props, false, path, null, false, null);
		}
		
		/// <summary>
		/// Zip7z files
		/// </summary>
		/// <param name="execution">instance of IExecution</param>
		public static void Zip7z(this IExecution execution, IDictionary<string, object> arguments = null, IDictionary<string, object> props = null)
		{
			// 7z output always goes to the scenario directory with the default template and never
			// reuses an existing archive.
			Zip(execution, arguments, props, true, null, null, false, null);
		}

		/// <summary>
		/// Zip files
		/// </summary>
		/// <param name="execution">instance of IExecution</param>
		/// <param name="path">destination directory path for zip file</param>
		/// <param name="postfix">apply postfix variable</param>
		/// <param name="updateToRecent">update to recent file</param>
		/// <param name="fileNameTemplate">file name template for zip file</param>
		public static void Zip(this IExecution execution, IDictionary<string, object> arguments, IDictionary<string, object> props, bool use7z, string path, string postfix, bool updateToRecent, string fileNameTemplate)
		{
			// The time is read once, so "now", "zip_now" and the year-month search in the file
			// name all use the same instant.
			var now = DateTime.Now;
			var scenario = execution.Scenario as ScenarioEngine;

			// Props are copied first and arguments are written over them, so an argument wins when
			// both hold the same key.
			Dictionary<string, object> dic = props != null ? new Dictionary<string, object>(props) : new Dictionary<string, object>();
			if (arguments != null)
			{
				foreach (var kvpr in arguments)
				{
					dic[kvpr.Key] = kvpr.Value;
				}
			}

			// The fixed keys below are written into this copy and overwrite any caller value with
			// the same key. Dic still holds the caller's "#scheduled-time" for the lookup below.
			var set = new Dictionary<string, object>(dic);

			set["now"] = now;
			set["zip_now"] = now.ToString("yyyyMMddHHmmss");
			set["zip_postfix"] = postfix == null ? "" : postfix;
			set["scenario_name"] = scenario.Name == null ? "" : scenario.Name;
			set["execution_name"] = execution.Name == null ? "" : execution.Name;
			set["model_name"] = scenario.BaseModel == null ? "" : scenario.BaseModel.Name;
			// A "#scheduled-time" entry must hold a DateTime or the cast throws; without it the
			// execution start time is used, formatted as 14 digits.
			set["scheduled_time"] = (dic.ContainsKey("#scheduled-time") ? (DateTime)dic["#scheduled-time"] : execution.StartTime).ToString("yyyyMMddHHmmss");

			if (string.IsNullOrEmpty(fileNameTemplate))
			{
				fileNameTemplate = "${scenario_name}_${execution_name}_${scheduled_time}${zip_postfix}";
			}

			var extension = use7z ? ".7z" : ".zip";

			// Template variables are filled in from set, and the extension is appended after
			// expansion, so a template must not include it.
			var filename = Text.StringExpander.Expand(fileNameTemplate, set) + extension;
			path = GetValidPath(scenario, path);

			if(updateToRecent)
			{
				var pattern = string.Empty;

				// Build a search pattern from the name's prefix up to the current year-month, so
				// any archive from this month with the same prefix matches. If the name holds no
				// year-month, or it sits at position zero, the pattern stays empty and no search
				// is made, so a new archive is created.
				var frontStrIndex = filename.IndexOf(now.ToString("yyyyMM"));
				if (frontStrIndex > 0)
				{
					pattern = filename.Remove(frontStrIndex) + now.ToString("yyyyMM") + "*" + extension;
				}

				// The pattern already ends in "*" plus the extension.
				var fileName = string.IsNullOrEmpty(pattern) ? null : GetRecentZipFile(path, pattern);
				// A match replaces the new name with the bare name of the existing file, so that
				// archive is opened for update rather than created.
				if (string.IsNullOrEmpty(fileName) == false)
				{
					filename = fileName;
				}
			}

			if (use7z)
			{
				Do7Zip(execution, path, filename, updateToRecent);
			}
			else
			{
				DoZip(execution, path, filename, updateToRecent);
			}
		}

		/// <summary>
		/// Falls back to the scenario directory when path is empty or cannot be created.
		/// </summary>
		private static string GetValidPath(this ScenarioEngine scenario, string path)
		{
			return ValidatePath(path) ? path : scenario.Directory;
		}

		/// <summary>
		/// Has a side effect: a missing directory is created here. A creation failure is swallowed
		/// and reported as false.
		/// </summary>
		private static bool ValidatePath(string path)
		{
			if (string.IsNullOrEmpty(path))
				return false;

			try
			{
				var dir = path;
				if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
				{
					Directory.CreateDirectory(dir);
				}

				return true;
			}
			catch { }

			return false;
		}

		/// <summary>
		/// Keeps the greatest full path by string comparison; with a shared prefix and a
		/// fixed-width timestamp after it, that is the latest archive. Only the file name is
		/// returned, because the caller combines it with path again.
		/// </summary>
		private static string GetRecentZipFile(string path, string pattern)
		{
			var files = Directory.GetFiles(path, pattern);

			string recent = null;
			foreach (var file in files)
			{
				if (recent == null || string.Compare(recent, file) < 0)
				{
					recent = file;
				}
			}

			if(recent != null)
			{
				return Path.GetFileName(recent);
			}
			return null;
		}

		/// <summary>
		/// Disposing the archive at the end of the using block writes it to disk; any failure,
		/// including an existing file in Create mode, is only logged.
		/// </summary>
		private static void DoZip(this IExecution execution, string path, string filename, bool update)
		{
			var fullpath = Path.Combine(path, filename);

			try
			{
				using (var zip = CreateZipFile(fullpath, update))
				{
					DoZip(zip, execution, "/");
				}
			}
			catch (Exception e)
			{
				Common.Log.Write(e);   // 로그 찍기
			}
		}
		/// <summary>
		/// Update mode opens an existing archive or creates one; Create mode is used otherwise and
		/// fails if the file already exists.
		/// </summary>
		private static ZipArchive CreateZipFile(string fullpath, bool update)
		{
			ZipArchive zip = null;
			if (update)
			{
				zip = ZipFile.Open(fullpath, ZipArchiveMode.Update);
			}

			if (zip == null)   // 최신 파일 없음.
			{
				zip = ZipFile.Open(fullpath, ZipArchiveMode.Create);
			}

			return zip;
		}

		/// <summary>
		/// Adds the scenario file and the base model's .vmodel file at the archive root, then adds
		/// the *.vdat files of the storage folder and everything under Scripts, Models and the
		/// execution directory. These go under their paths relative to the scenario directory.
		/// </summary>
		private static void DoZip(ZipArchive zip, IExecution execution, string mdir)
		{
			var scenario = execution.Scenario as ScenarioEngine;

			var scenarioPath = scenario.FilePath;
			var scenarioDir = scenario.Directory;

			// An empty entry folder puts the file at the archive root.
			zip.AddOrUpdateFile(scenarioPath, "");

			var modelPath = Path.Combine(scenarioDir, scenario.BaseModel.Name + ".vmodel");

			Zip(zip, mdir, new[] { modelPath });

			AddDirectory(scenario.BaseModel.Inputs.Storage, "*.vdat");

			AddDirectory(Path.Combine(scenarioDir, "Scripts"), "*.*");

			AddDirectory(Path.Combine(scenarioDir, "Models"), "*.*");

			AddDirectory(execution.Directory, "*.*");

			// Recurses through every subfolder with the same filter; a missing folder adds
			// nothing.
			void AddDirectory(string dir, string fileFilter = "*.*")
			{
				if (!Directory.Exists(dir))
				{
					return;
				}

				var destDir = MakeRelativePath(dir, scenarioDir);

				var files = Directory.GetFiles(dir, fileFilter);
				Zip(zip, destDir, files);

				var subDirs = Directory.GetDirectories(dir);
				foreach (var subDir in subDirs)
				{
					AddDirectory(subDir, fileFilter);
				}
			}
		}

		private static MemoryStream SaveTemporary(this ScenarioEngine scenario)
		{
			var ms = new MemoryStream();

			ScenarioEngine.SaveEncrypt(ms, scenario);

			return ms;
		}

		private static string GetDirName(string mdir, string path)
		{
			var pos = path.LastIndexOf(Path.DirectorySeparatorChar);

			string dirname;
			if (pos >= 0)
			{
				dirname = path.Substring(pos + 1);
			}
			else
			{
				dirname = path;
			}

			if (string.IsNullOrEmpty(mdir))
			{
				return dirname;
			}
			else
			{
				return mdir + "/" + dirname;
			}
		}

		/// <summary>
		/// Files that do not exist are skipped. An empty dir or "/" stores entries at the root.
		/// </summary>
		private static void Zip(ZipArchive zip, string dir, string[] filenames)
		{
			foreach (var filename in filenames)
			{
				if (File.Exists(filename))
				{
					if (string.IsNullOrEmpty(dir) == false && dir != "/")
					{
						zip.AddOrUpdateFile(filename, dir);
					}
					else
					{
						zip.AddOrUpdateFile(filename, "");
					}
				}
			}
		}

		private static void Do7Zip(this IExecution execution, string destination, string filename, bool update)
		{
			var scenario = execution.Scenario as ScenarioEngine;
			var fullpath = Path.Combine(destination, filename);
			// The staging folder is the archive path without its extension, for example
			// "out\a_b_t.7z" becomes "out\a_b_t".
			var rawPath = fullpath.Substring(0, fullpath.LastIndexOf("."));

			try
			{
				Do7Zip(execution, rawPath);

				// A non-empty message from the helper is logged as-is; no exception is raised for
				// it.
				var returnMessage = SevenZipHelper.ZipFor7z(rawPath, fullpath);
				if (!string.IsNullOrEmpty(returnMessage))
				{
					Common.Log.Write(returnMessage);
				}
			}
			catch (Exception e)
			{
				Common.Log.Write(e);   // 로그 찍기
			}
			finally
			{
				// The staging folder is removed even when copying or compressing failed; a failed
				// delete is logged too.
				try
				{
					Directory.Delete(rawPath, true);
				}
				catch (Exception err)
				{
					Common.Log.Write(err);   // 로그 남기기
				}
			}
		}

		/// <summary>
		/// Mirrors the layout used for zip: each file is copied under its path relative to the
		/// scenario directory inside dir. The model file here comes from BaseModel.FilePath.
		/// </summary>
		private static void Do7Zip(IExecution execution, string dir)
		{
			var scenario = execution.Scenario as ScenarioEngine;
			var scenarioDir = scenario.Directory;

			CopyFile(scenario.FilePath, dir);
			CopyFile(scenario.BaseModel.FilePath, dir);

			CopyDirectory(scenario.BaseModel.Inputs.Storage, dir, "*.vdat");
			CopyDirectory(Path.Combine(scenario.Directory, "Scripts"), dir, "*.*");
			CopyDirectory(Path.Combine(scenario.Directory, "Models"), dir, "*.*");

			CopyDirectory(execution.Directory, dir, "*.*");

			void CopyFile(string filePath, string destRootDir)
			{
				if (!File.Exists(filePath))
				{
					return;
				}

				// For example, with scenario directory "C:\s" and file "C:\s\Scripts\a.py", this
				// gives "Scripts/a.py", which Path.Combine joins to destRootDir.
				var fileDir = MakeRelativePath(filePath, scenarioDir);

				var dest = Path.Combine(destRootDir, fileDir);

				var uppath = Path.GetDirectoryName(dest);
				if (!Directory.Exists(uppath))
				{
					Directory.CreateDirectory(uppath);
				}

				File.Copy(filePath, dest, true);
			}

			// The destination folder is created before copying, so empty source folders still
			// appear in the archive. Files go through CopyFile, which recomputes each path from
			// the scenario directory.
			void CopyDirectory(string path, string destRootDir, string fileFilter = "*.*")
			{
				if (!Directory.Exists(path))
				{
					return;
				}

				var destDir = MakeRelativePath(path, scenarioDir);

				var dest = Path.Combine(destRootDir, destDir);
				if (!Directory.Exists(dest))
				{
					Directory.CreateDirectory(dest);
				}

				var files = Directory.GetFiles(path, fileFilter);
				foreach (var file in files)
				{
					CopyFile(file, destRootDir);
				}

				var subDirs = Directory.GetDirectories(path);
				foreach (var subDir in subDirs)
				{
					CopyDirectory(subDir, destRootDir, fileFilter);
				}
			}
		}

		public static string MakeRelativePath(string path, string basePath)
		{
			// Relative paths are returned unchanged.
			if (!Path.IsPathRooted(path))
				return path;

			// Without the trailing separator, Uri would treat the last segment of the base as a
			// file and drop it from the relative result.
			if (!basePath.EndsWith($@"{Path.DirectorySeparatorChar}"))
				basePath += Path.DirectorySeparatorChar;

			var absRootUri = new Uri(basePath);
			var absFilePathUri = new Uri(path);

			// MakeRelativeUri yields forward slashes and percent-escapes, for example
			// "Models/my%20m.x"; unescaping turns that into "Models/my m.x". A path outside the
			// base comes back with "../" segments.
			var result = Uri.UnescapeDataString(absRootUri.MakeRelativeUri(absFilePathUri).ToString());

			return result;
		}
	}
}
