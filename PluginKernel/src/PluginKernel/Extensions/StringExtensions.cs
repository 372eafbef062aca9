using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Xml.Linq;

namespace PluginKernel.Extensions
{
    /// <summary>
    /// Представляет контекст для выполнения операций над <see cref="string">строками</see> для плагина.
    /// </summary>
    public static class StringExtensions
    {
        #region Methods
        /// <summary>
        /// Укорачивает <see cref="string">строку</see>, если <see cref="string.Length">длина</see> этой строки больше максимального размера <paramref name="maxLength"/>.
        /// </summary>
        /// <param name="source">Исходная <see cref="string">строка</see>.</param>
        /// <param name="maxLength">Максимально допустимый размер <see cref="string">строки</see>.</param>
        /// <returns>Если <see cref="string.Length">длина</see> исходной <see cref="string">строки</see> больше максимального размера <paramref name="maxLength"/>,
        /// то возвращает укороченную <see cref="string">строку</see> с <see cref="string.Length">длиной</see> равной <paramref name="maxLength"/>.</returns>
        /// <exception cref="ArgumentNullException"></exception>
        public static string LimitLength(this string source, int maxLength)
        {
            // A negative maxLength makes Substring throw ArgumentOutOfRangeException. For example,
            // "abcdef" limited to 4 gives "abcd".
            if (source == null) throw new ArgumentNullException(nameof(source));

            return source.Length > maxLength ? source.Substring(0, maxLength) : source;
        }

        /// <summary>
        /// Десериализует <see cref="string">строку</see> JSON в объект.
        /// </summary>
        /// <typeparam name="T">Объект <see cref="JToken">токена</see>.</typeparam>
        /// <param name="source">Исходная <see cref="string">строка</see> содержащая описание объекта в формате JSON.</param>
        /// <returns>Объект <see cref="JToken">токена</see>.</returns>
        public static T JsonDeserialize<T>(this string source)
        {
            // Given a null source, JsonConvert throws ArgumentNullException; IsPaymentsChanged
            // depends on this to detect a missing cache entry.
            return JsonConvert.DeserializeObject<T>(source);
        }

        /// <summary>
        /// Возвращает <see cref="XElement">элемент</see> с QR-кодом.
        /// </summary>
        /// <param name="source">Исходная <see cref="string">строка</see> содержащая информацию необходимая для генерации QR-кода.</param>
        /// <returns>Объект типа <see cref="XElement">элемент</see> с QR-кодом.</returns>
        public static XElement GetQrCode(this string source)
        {
            // The source text becomes the element's content, to be encoded as a QR code of medium
            // size and medium error correction.
            return new XElement("qrcode", new XAttribute("size", "medium"), new XAttribute("correction", "medium"), source);
        }
        #endregion
    }
}
