using LogManager;
using Microsoft.Win32;

namespace RegistryManager
{
    /// <summary>
    /// Use to work with registry.
    /// </summary>
    internal class Registry : IRegistry
    {
        private const string RegistryVersionControlFirstPath = @"SOFTWARE\CylaRioPluginVersionControl";

        /// <summary>
        /// Every read and write goes to this WOW6432Node path.
        /// </summary>
        private const string RegistryVersionControlSecondPath = @"SOFTWARE\WOW6432Node\CylaRioPluginVersionControl";

        private readonly ILogger Logger;

        public Registry()
        {
            Logger = LogDIController.GetLogger("Registry");
        }
        
        /// <summary>
        /// Read registry value.
        /// </summary>
        public string ReadRegistryValue(string key, string value)
        {
            // Returns null when the stored value is not a string, since "as string" yields null
            // instead of throwing.
            return ReadRegistryValue(key, (object)value) as string;
        }

        /// <summary>
        /// Read registry value.
        /// </summary>
        public object ReadRegistryValue(string key, object value)
        {
            object result = null;
            using (RegistryKey masterKey = Microsoft.Win32.Registry.LocalMachine)
            {
                // OpenSubKey opens the key read-only and gives null when it is absent, so a read
                // needs no write access and adds nothing.
                using (RegistryKey subKey = masterKey.OpenSubKey(RegistryVersionControlSecondPath))
                {
                    // The second argument is the default, returned when the name or the key is absent.
                    result = subKey != null ? subKey.GetValue(key, value) : value;
                    subKey?.Flush();
                }
                masterKey.Flush();
            }
            return result;
        }

        /// <summary>
        /// Write registry value.
        /// </summary>
        public void WriteRegistryValue(string key, string value)
        {
            WriteRegistryValue(key, value, RegistryValueKind.String);
        }

        /// <summary>
        /// Write registry value.
        /// </summary>
        public void WriteRegistryValue(string key, object value, RegistryValueKind kind)
        {
            using (RegistryKey masterKey = Microsoft.Win32.Registry.LocalMachine)
            {
                using (RegistryKey subKey = masterKey.CreateSubKey(RegistryVersionControlSecondPath))
                {
                    // Overwrites any existing value with this name, including its kind.
                    subKey.SetValue(key, value, kind);
                    subKey.Flush();
                }
                masterKey.Flush();
            }
            // Logged only after the write succeeds; the value goes into the log as plain text.
            Logger.Info($"Call {nameof(WriteRegistryValue)} with {nameof(kind)}:{kind} {nameof(key)}:{key} {nameof(value)}:{value}");
        }
    }
}
