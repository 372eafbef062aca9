using Microsoft.Win32;

namespace RegistryManager
{
    /// <summary>
    /// Use to work with registry.
    /// </summary>
    public interface IRegistry
    {
        /// <summary>
        /// Read registry value.
        /// </summary>
        object ReadRegistryValue(string key, object value);
        
        /// <summary>
        /// Read registry value.
        /// </summary>
        string ReadRegistryValue(string key, string value);

        /// <summary>
        /// Write registry value.
        /// </summary>
        void WriteRegistryValue(string key, object value, RegistryValueKind kind);

        /// <summary>
        /// Write registry value.
        /// </summary>
        void WriteRegistryValue(string key, string value);
    }
}
