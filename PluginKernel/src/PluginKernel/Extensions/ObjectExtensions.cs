using Newtonsoft.Json;
using System;

namespace PluginKernel.Extensions
{
    /// <summary>
    /// Представляет контекст для выполнения операций над объектом типа <see cref="Object">Объект</see> для плагина.
    /// </summary>
    public static class ObjectExtensions
    {
        #region Methods
        /// <summary>
        /// Сериализует объект в JSON.
        /// </summary>
        /// <param name="source">Исходный объект.</param>
        /// <param name="formatting">Нужно ли переносить строки сериализованного объекта.</param>
        /// <returns>Строку содержащая описание исходного объекта в формате JSON.</returns>
        public static string ToJson(this object source, Formatting formatting = Formatting.Indented)
        {
            // A null object becomes an empty string rather than "null", so a later JsonDeserialize
            // of that value does not give back a null object.
            return source != null ? JsonConvert.SerializeObject(source, formatting) : string.Empty;
        }
        #endregion
    }
}
