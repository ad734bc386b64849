using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;

namespace Alrizo.DataActions {
    public static class StaticAccessHelper {

        /// <summary>
        /// 用于注册及初始化仓储的函数。
        /// </summary>
        /// <param name="path">仓储路径。</param>
        /// <returns>返回的仓储对象。</returns>
        public static Repository? RegisterRepository(object repoKey, string? path = null) {
            // With no path, the repository folder is the entry assembly's directory joined with
            // repoKey's string form, for example repoKey "Orders" gives "<app dir>/Orders".
            if(string.IsNullOrEmpty(path)) {
                string root = Path.GetDirectoryName(Assembly.GetEntryAssembly()!.Location)!;
                path = Path.Combine(root, repoKey.ToString()!);
            }
            lock (_locker) {
                // A missing folder registers null under the key, so later lookups find the key and
                // never retry the directory; only calling RegisterRepository again replaces it.
                var repo = Directory.Exists(path) ? new Repository(path) : null;
                // The indexer overwrites an existing entry, so re-registering a key replaces the
                // repository.
                _store[repoKey] = repo;
                return repo;
            }
        }

        private static Repository? GetRepository(object repoKey) {
            // This read happens inside the same lock that RegisterRepository writes under; the
            // lock is re-entrant, so a first access registers the key once.
            lock (_locker) {
                if(!_store.TryGetValue(repoKey, out var repo))
                    repo = RegisterRepository(repoKey);
                return repo;
            }
        }

        /// <summary>
        /// 用于查询数据的函数。
        /// </summary>
        /// <typeparam name="T">应返回的模型类型。</typeparam>
        /// <param name="repoKey">配置标识来源。</param>
        /// <param name="key">标识符。</param>
        /// <param name="args">参数。</param>
        /// <returns>数据模型集合。</returns>
        public static IEnumerable<T>? Query<T>(object repoKey, string key, IDictionary args) {
            // Forwarding null as condition selects the first matching configuration, as the
            // parameter notes describe.
            return Query<T>(repoKey, key, null, args);
        }

        /// <summary>
        /// 用于查询数据的函数。
        /// </summary>
        /// <typeparam name="T">应返回的模型类型。</typeparam>
        /// <param name="repoKey">仓储标识。</param>
        /// <param name="key">标识符。</param>
        /// <param name="condition">条件标志，为空时匹配第一个符合条件的配置。</param>
        /// <param name="args">参数。</param>
        /// <returns>数据模型集合。</returns>
        public static IEnumerable<T>? Query<T>(object repoKey, string key, string condition, IDictionary? args = null) {
            // Null is returned both when the repository folder is absent and when no configuration
            // matches the key; callers cannot tell these apart.
            IDataAccessor? accessor = GetRepository(repoKey)?.DataAccessorFor(key, null, condition);
            if (accessor == null)
                return null;
            return accessor.Query<T>(args);
        }

        /// <summary>
        /// 用于查询数据的函数。
        /// </summary>
        /// <typeparam name="T">应返回的模型类型。</typeparam>
        /// <param name="repoKey">仓储标识。</param>
        /// <param name="key">标识符。</param>
        /// <param name="condition">条件标志，为空时匹配第一个符合条件的配置。</param>
        /// <param name="args">参数。</param>
        /// <returns>数据模型集合。</returns>
        public static T? QuerySingleOrDefault<T>(object repoKey, string key, string condition, IDictionary? args = null) where T : class {
            var repo = GetRepository(repoKey);
            if (repo == null)
                return null;
            return RepositoryExtensions.QuerySingleOrDefault<T>(repo, key, condition, args);
        }

        /// <summary>
        /// 用于查询数据的函数。
        /// </summary>
        /// <typeparam name="T">应返回的模型类型。</typeparam>
        /// <param name="repoKey">仓储标识。</param>
        /// <param name="key">标识符。</param>
        /// <param name="condition">条件标志，为空时匹配第一个符合条件的配置。</param>
        /// <param name="args">参数。</param>
        /// <returns>数据模型集合。</returns>
        public static bool QueryAny<T>(object repoKey, string key, string condition, IDictionary? args = null) where T : class {
            var repo = GetRepository(repoKey);
            if (repo == null)
                return false;
            return RepositoryExtensions.QueryAny<T>(repo, key, condition, args);
        }

        /// <summary>
        /// 用于存储数据的函数。
        /// </summary>
        /// <param name="repoKey">仓储标识。</param>
        /// <param name="key">配置标识来源。</param>
        /// <param name="condition">条件标志，为空时匹配第一个符合条件的配置。</param>
        /// <param name="args">参数。</param>
        /// <returns>受影响的记录数。</returns>
        public static int Save(object repoKey, string key, string condition, IDictionary? args = null) {
            var repo = GetRepository(repoKey);
            // -1 marks a missing repository, distinct from the 0 that Save returns when the
            // accessor is missing or the save failed.
            if (repo == null)
                return -1;
            // The static OnSaveError event is passed as the handler; with no subscribers it is
            // null and failures return 0. With several subscribers only the last one's return
            // value is used.
            return RepositoryExtensions.Save(repo, key, condition, args, OnSaveError);
        }

        /// <summary>
        /// 用于存储数据的函数。
        /// </summary>
        /// <typeparam name="T">相关数据模型。</typeparam>
        /// <param name="repoKey">仓储标识。</param>
        /// <param name="key">配置标识来源。</param>
        /// <param name="condition">条件标志，为空时匹配第一个符合条件的配置。</param>
        /// <param name="source">数据源。</param>
        /// <param name="args">参数。</param>
        /// <returns>受影响的记录数。</returns>
        public static int Save<T>(object repoKey, string key, string condition, IEnumerable<T> source, IDictionary? args = null) where T : class {
            var repo = GetRepository(repoKey);
            if (repo == null)
                return -1;
            return RepositoryExtensions.Save<T>(repo, key, condition, source, args, OnSaveError);
        }

        /// <summary>
        /// 用于查询数据的函数。返回数据表对象。
        /// <para> 在使用数据表对象返回的数据时，不能将其释放。 </para>
        /// </summary>
        /// <param name="repoKey">仓储标识。</param>
        /// <param name="key">配置标识来源。</param>
        /// <param name="args">参数。</param>
        /// <returns>数据库对象。</returns>
        public static DataTable? QueryTable(object repoKey, string key, IDictionary args) {
            var repo = GetRepository(repoKey);
            if (repo == null)
                return null;
            return RepositoryExtensions.QueryTable(repo, key, args);
        }

        /// <summary>
        /// 用于查询数据的函数。返回数据表对象。
        /// <para> 在使用数据表对象返回的数据时，不能将其释放。 </para>
        /// </summary>
        /// <param name="repoKey">仓储标识。</param>
        /// <param name="key">标识符。</param>
        /// <param name="condition">条件标志，为空时匹配第一个符合条件的配置。</param>
        /// <param name="args">参数。</param>
        /// <returns>数据库对象。</returns>
        public static DataTable? QueryTable(object repoKey, string key, string condition, IDictionary? args = null) {
            var repo = GetRepository(repoKey);
            if (repo == null)
                return null;
            return RepositoryExtensions.QueryTable(repo, key, condition, args);
        }

        /// <summary>
        /// 用于查询数据的函数。返回数据读取器集合。
        /// <para> 在使用返回的结果集合时，不能将其释放。 </para>
        /// </summary>
        /// <param name="repoKey">仓储标识。</param>
        /// <param name="key">配置标识来源。</param>
        /// <param name="args">参数。</param>
        /// <returns>数据读取器集合对象。</returns>
        public static IEnumerable<IDataReader>? QueryReader(object repoKey, string key, IDictionary args) {
            var repo = GetRepository(repoKey);
            if (repo == null)
                return null;
            return RepositoryExtensions.QueryReader(repo, key, args);
        }

        /// <summary>
        /// 用于查询数据的函数。返回数据读取器集合。
        /// <para> 在使用返回的结果集合时，不能将其释放。 </para>
        /// </summary>
        /// <param name="repoKey">仓储标识。</param>
        /// <param name="key">配置标识来源。</param>
        /// <param name="condition">条件标志，为空时匹配第一个符合条件的配置。</param>
        /// <param name="args">参数。</param>
        /// <returns>数据读取器集合对象。</returns>
        public static IEnumerable<IDataReader>? QueryReader(object repoKey, string key, string condition, IDictionary? args = null) {
            var repo = GetRepository(repoKey);
            if (repo == null)
                return null;
            return RepositoryExtensions.QueryReader(repo, key, condition, args);
        }

        /// <summary>
        /// 用于查询数据的函数。返回任意数据读取器中的第一个非 null 记录作为字典。
        /// </summary>
        /// <param name="repoKey">仓储标识。</param>
        /// <param name="key">配置标识来源。</param>
        /// <param name="condition">条件标志，为空时匹配第一个符合条件的配置。</param>
        /// <param name="args">参数。</param>
        /// <returns>返回字典对象。</returns>
        public static IDictionary<string, object?>? QuerySingleOrNull(object repoKey, string key, string condition, IDictionary? args = null) {
            var repo = GetRepository(repoKey);
            if (repo == null)
                return null;
            return RepositoryExtensions.QuerySingleOrNull(repo, key, condition, args);
        }

        /// <summary>
        /// 用于查询数据的函数。测试数据读取器集合中任意的读取器是否存在记录。
        /// </summary>
        /// <param name="repoKey">仓储标识。</param>
        /// <param name="key">配置标识来源。</param>
        /// <param name="condition">条件标志，为空时匹配第一个符合条件的配置</param>
        /// <param name="args">参数。</param>
        /// <returns>返回字典对象。</returns>
        public static bool QueryAny(object repoKey, string key, string condition, IDictionary? args = null) {
            var repo = GetRepository(repoKey);
            if (repo == null)
                return false;
            return RepositoryExtensions.QueryAny(repo, key, condition, args);
        }

        /// <summary>
        /// 用于存储数据的函数。
        /// </summary>
        /// <param name="repoKey">仓储标识。</param>
        /// <param name="key">配置标识来源。</param>
        /// <param name="condition">条件标志，为空时匹配第一个符合条件的配置。</param>
        /// <param name="source">数据源表对象。</param>
        /// <param name="args">参数。</param>
        /// <returns>受影响的记录数。</returns>
        public static int Save(object repoKey, string key, string condition, DataTable source, IDictionary? args = null) {
            var repo = GetRepository(repoKey);
            if (repo == null)
                return -1;
            return RepositoryExtensions.Save(repo, key, condition, source, args, OnSaveError);
        }

        /// <summary>
        /// 用于存储数据的函数。
        /// </summary>
        /// <param name="repoKey">仓储标识。</param>
        /// <param name="key">配置标识来源。</param>
        /// <param name="condition">条件标志，为空时匹配第一个符合条件的配置。</param>
        /// <param name="source">数据源读取器。</param>
        /// <param name="args">参数。</param>
        /// <returns>受影响的记录数。</returns>
        public static int Save(object repoKey, string key, string condition, IDataReader source, IDictionary? args = null) {
            var repo = GetRepository(repoKey);
            if (repo == null)
                return -1;
            return RepositoryExtensions.Save(repo, key, condition, source, args, OnSaveError);
        }

        /// <summary>
        /// Subscribers receive every save failure from every repository; the value they return
        /// becomes the reported affected count.
        /// </summary>
        public static event OnSaveErrorEventHandler? OnSaveError;

        private static readonly object _locker = new();
        private static Dictionary<object, Repository?> _store = new();
    }
}
