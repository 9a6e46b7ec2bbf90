using System;
using System.Resources;

namespace zeus
{
    /// <summary>
    /// Serves the message strings of MDLocalize.resx, which is embedded in this library. A key
    /// that the resource does not hold gives null.
    /// </summary>
    public static class MDLocalize
    {
        private static ResourceManager resourceManager = new ResourceManager("zeus.MDLocalize", typeof(MDLocalize).Assembly);

        public static string GetString(string key)
        {
            return resourceManager.GetString(key);
        }
    }
}
