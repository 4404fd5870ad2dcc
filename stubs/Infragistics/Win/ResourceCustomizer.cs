// Stand-in for the absent Infragistics resource customizer: texts the controls show (prompts,
// captions) that the program replaces by name. Own code written from the callers.
using System.Collections.Generic;

namespace Infragistics.Shared
{
    public class ResourceCustomizer
    {
        private readonly Dictionary<string, string> _strings = new Dictionary<string, string>();

        public void SetCustomizedString(string name, string value) { _strings[name] = value; }

        internal string GetCustomizedString(string name)
        {
            string value;
            return _strings.TryGetValue(name, out value) ? value : null;
        }
    }
}
