// The texts of the TorraTec design editors (Resources.resx beside this file), written for this build:
// the part carries the Properties.Resources that its editors name, but not their resources.
using System.Globalization;
using System.Resources;

namespace Alrizo.TorraTec.Design.Properties
{
    internal static class Resources
    {
        private static ResourceManager resourceManager;

        internal static ResourceManager ResourceManager =>
            resourceManager ?? (resourceManager = new ResourceManager("Alrizo.TorraTec.Design.Properties.Resources", typeof(Resources).Assembly));

        internal static CultureInfo Culture { get; set; }

        /// <summary>
        /// "{0}: {1} is null." (the method, the argument).
        /// </summary>
        internal static string EXCEPTION_ARG_NULL => ResourceManager.GetString(nameof(EXCEPTION_ARG_NULL), Culture);

        /// <summary>
        /// "'{0}' already exists." (the name).
        /// </summary>
        internal static string STR_ERROR_ALEADY_EXIST => ResourceManager.GetString(nameof(STR_ERROR_ALEADY_EXIST), Culture);
    }
}
