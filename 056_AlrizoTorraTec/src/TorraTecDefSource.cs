using System.Collections.Generic;
using Alrizo.Task.Execution;

namespace Alrizo.TorraTec
{
    /// <summary>
    /// The library's table of definition comments, looked up by TorraTecLibrary.GetComment. The comments
    /// themselves did not come with the library, so the table starts empty and an unknown key gives null.
    /// </summary>
    class TorraTecDefSource : IDefSourceProvider
    {
        Dictionary<string, string> comments = new Dictionary<string, string>();

        public Dictionary<string, string> Comments
        {
            get { return comments; }
        }

        public string GetComment(string key)
        {
            string result;
            comments.TryGetValue(key, out result);
            return result;
        }
    }
}
