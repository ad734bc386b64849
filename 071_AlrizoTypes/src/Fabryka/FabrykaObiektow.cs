using System;
using System.Collections.Generic;
using System.Linq;
using Alrizo.Tools.Logowanie;

namespace Alrizo.Types.Fabryka.FabrykaObiektow
{
    /// <summary>
    /// What finds the implementations of extension points; the plug-in container
    /// (Alrizo.PluginManagement ModuleService) sets itself with FabrykaObiektow.UstawKontener.
    /// </summary>
    public interface IKontenerObiektow
    {
        object ResolveInstance(Type type);
        T ResolveInstance<T>();
        object ResolveNamedInstance(Type type, string name);
        T ResolveNamedInstance<T>(string name);
        IEnumerable<T> ResolveAllInstances<T>();
    }

    /// <summary>
    /// Fabryka obiektow Mozarta
    /// </summary>
    public class FabrykaObiektow
    {
        /// <summary>
        /// Instancja singletona fabryki obiektow
        /// </summary>
        public static FabrykaObiektow Fabryka
        {
            get { return fabryka; }
        }

        private static Logger _logger;

        private static Logger logger
        {
            get
            {
                if (_logger == null)
                {
                    _logger = new Logger("FabrykaObiektow");
                }

                return _logger;
            }
        }

        private FabrykaObiektow()
        { }

        //instancja singletona glownego
        private static readonly FabrykaObiektow fabryka = new FabrykaObiektow();

        private static IKontenerObiektow _service;

        /// <summary>
        /// Sets the container that resolves the instances; until then nothing is found.
        /// </summary>
        public static void UstawKontener(IKontenerObiektow kontener)
        {
            _service = kontener;
        }

        /// <summary>
        /// All Get methods swallow exceptions; callers must expect null, default(T) or an empty list
        /// instead (every caller checks for it, also those passing true). raiseErrorWhenNotFound
        /// says whether a missing instance is reported as an error in the log.
        /// </summary>
        public object GetInstance(Type type, bool raiseErrorWhenNotFound = false)
        {
            return pobierz(() => _service.ResolveInstance(type), type.FullName, raiseErrorWhenNotFound);
        }

        public T GetInstance<T>(bool raiseErrorWhenNotFound = false)
        {
            return pobierz(() => _service.ResolveInstance<T>(), typeof(T).FullName, raiseErrorWhenNotFound);
        }

        public object GetNamedInstance(Type type, string name, bool raiseErrorWhenNotFound = false)
        {
            return pobierz(() => _service.ResolveNamedInstance(type, name), type.FullName + " " + name, raiseErrorWhenNotFound);
        }

        public T GetNamedInstance<T>(string name, bool raiseErrorWhenNotFound = false)
        {
            return pobierz(() => _service.ResolveNamedInstance<T>(name), typeof(T).FullName + " " + name, raiseErrorWhenNotFound);
        }

        /// <summary>
        /// On failure returns an empty list, never null.
        /// </summary>
        public IList<T> GetAllInstances<T>(bool raiseErrorWhenNotFound = false)
        {
            return pobierz(() => _service.ResolveAllInstances<T>().ToList(), typeof(T).FullName, raiseErrorWhenNotFound) ?? new List<T>();
        }

        private static T pobierz<T>(Func<T> rozwiaz, string nazwa, bool raiseErrorWhenNotFound)
        {
            T returnValue = default(T);

            try
            {
                if (_service == null)
                    throw new InvalidOperationException("Nie skonfigurowano fabryki obiektów, nie znaleziono: " + nazwa);
                returnValue = rozwiaz();
                if (returnValue == null)
                    throw new InvalidOperationException("Nie znaleziono obiektu: " + nazwa);
            }
            catch (Exception e)
            {
                if (raiseErrorWhenNotFound)
                    logger.Error(e.ToString());
                else
                    logger.Trace(e.Message);
            }

            return returnValue;
        }
    }

    /// <summary>
    /// The same factory for callers that name it as Fabryka.
    /// </summary>
    public static class Fabryka
    {
        public static T GetInstance<T>(bool raiseErrorWhenNotFound = false)
        {
            return FabrykaObiektow.Fabryka.GetInstance<T>(raiseErrorWhenNotFound);
        }

        public static IList<T> GetAllInstances<T>(bool raiseErrorWhenNotFound = false)
        {
            return FabrykaObiektow.Fabryka.GetAllInstances<T>(raiseErrorWhenNotFound);
        }
    }
}
