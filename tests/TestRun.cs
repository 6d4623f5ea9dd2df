using System;
using System.IO;

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method)]
    sealed class ModuleInitializerAttribute : Attribute { }
}

namespace Tests
{
    /// <summary>
    /// Each test run keeps the program's user settings (layout, options, commands) in a folder of its
    /// own, so that runs side by side, and the user's own settings, don't meet.
    /// </summary>
    static class TestRun
    {
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Start()
        {
            string settings = Path.Combine(Path.GetTempPath(), "scanning-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(settings);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", settings);
        }
    }
}
