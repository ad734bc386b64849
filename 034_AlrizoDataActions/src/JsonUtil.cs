using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Alrizo.DataActions
{
    public static class JsonUtil
    {
        #region serilization/deserialization

        static bool initialized = false;
        static readonly NamespaceAliasSerializationBinder namespaceAliasBinder =
            new NamespaceAliasSerializationBinder(Binders.Fallback);

        public static NamespaceAliasSerializationBinder GetNamespaceAliasBinder()
        {
            if(!initialized)
            {
                var currentType = typeof(JsonUtil);
                namespaceAliasBinder.SetDefaultNamespace(currentType.Assembly, currentType.Namespace);
                foreach(var assembly in GetAssemblies())
                {
                    var attributes = assembly.GetCustomAttributes<NamespaceAliasAttribute>();
                    if(attributes.Any())
                        namespaceAliasBinder.RegisterAssembly(assembly);
                }
                TypeResolver.SerializationBinder = namespaceAliasBinder;
                initialized = true;
            }
            return namespaceAliasBinder;
        }

        public static List<Assembly> GetAssemblies()
        {
            var assemblies = new List<Assembly>();
            var hashAssemblies = new HashSet<string>();
            var queueAssemblies = new Queue<Assembly>();

            var main = Assembly.GetEntryAssembly() ?? Assembly.GetCallingAssembly();
            queueAssemblies.Enqueue(main);
            assemblies.Add(main);

            while(queueAssemblies.Any())
            {
                var current = queueAssemblies.Dequeue();
                foreach(var en in current.GetReferencedAssemblies())
                {
                    if(en.Name.StartsWith("System.Runtime.Loader"))
                        continue; // in .net core, this causes exception..

                    if(hashAssemblies.Contains(en.FullName))
                        continue;

                    var assembly = Assembly.Load(en);
                    if(assembly != null)
                    {
                        queueAssemblies.Enqueue(assembly);
                        hashAssemblies.Add(en.FullName);
                        assemblies.Add(assembly);
                    }
                }
            }

            return assemblies;
        }

        public static JsonSerializerSettings GetSerializerSettings()
            => new JsonSerializerSettings
            {
                DefaultValueHandling = DefaultValueHandling.Ignore,
                DateFormatHandling = DateFormatHandling.IsoDateFormat,
                DateTimeZoneHandling = DateTimeZoneHandling.RoundtripKind,
                ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
                NullValueHandling = NullValueHandling.Include,
                TypeNameHandling = TypeNameHandling.Auto,
                TypeNameAssemblyFormatHandling = TypeNameAssemblyFormatHandling.Simple,
                Formatting = Formatting.Indented,
                SerializationBinder = GetNamespaceAliasBinder(),
                Error = (_, e) => { e.ErrorContext.Handled = true; },
                Converters =
                {
                    new StringEnumConverter(),
                    new StringTypeConverter(),
                    new StringPropertyInfoConverter()
                }
            };

        public static string Serialize(Type type, object graph, JsonSerializerSettings settings = null)
        {
            if(settings == null)
                settings = GetSerializerSettings();
            return JsonConvert.SerializeObject(graph, type, Formatting.Indented, settings);
        }

        public static string Serialize<TObj>(TObj graph, JsonSerializerSettings settings = null)
            => Serialize(typeof(TObj), graph, settings);

        public static T Deserialize<T>(string json, JsonSerializerSettings settings = null)
        {
            if(settings == null)
                settings = GetSerializerSettings();
            return JsonConvert.DeserializeObject<T>(json, settings);
        }

        public static object Populate(string json, object target, JsonSerializerSettings settings = null)
        {
            if(settings == null)
                settings = GetSerializerSettings();

            if(target == null)
                target = JsonConvert.DeserializeObject(json, settings);
            else
                JsonConvert.PopulateObject(json, target, settings);

            return target;
        }

        /// <summary>
        /// Serialize/Deserialize을 이용하여 복제.
        /// </summary>
        /// <typeparam name="T">복제 대상 개체 type</typeparam>
        /// <param name="original">복제 대상 개체</param>
        /// <returns>개체 복제본</returns>
        public static T Clone<T>(T original, JsonSerializerSettings settings = null)
        {
            if(original == null)
                return default(T);

            if(typeof(T).IsSerializable == false)
                throw new ArgumentException("The type must be serializable.", nameof(original));

            return Deserialize<T>(Serialize(original, settings), settings);
        }

        #endregion

        #region file helper

        public static void SerializeToFile(string path, object value, JsonSerializerSettings settings = null)
        {
            if(value == null)
                return;
            if(value is Array arr && arr.Length == 0)
                return; // nothing to do!
            if(value is IDictionary dic && dic.Count == 0)
                return; // nothing to do!

            var directory = Path.GetDirectoryName(path);
            if(Directory.Exists(directory) == false)
                Directory.CreateDirectory(directory);

            // JSON
            var json = Serialize(value, settings);
            File.WriteAllText(path, json);
        }

        public static T DeserializeFromFile<T>(string path, JsonSerializerSettings settings = null)
        {
            if(File.Exists(path) == false)
                return default(T);

            var json = File.ReadAllText(path);
            return Deserialize<T>(json, settings);
        }

        #endregion
    }
}
