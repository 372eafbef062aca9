/*
 * Converts arbitrary values to numbers for fiscal fields and returns 0 instead of throwing on null
 * or unconvertible input.
 */
using System;

namespace Workers
{
    public static class ObjectExtension
    {
        public static ulong ToUlongTryParse(this object src)
        {
            try
            {
                // Numeric types convert directly, so a decimal 1250050.0 gives 1250050. A negative
                // number overflows and, like text that isn't a whole number, gives 0.
                return src != null ? Convert.ToUInt64(src) : 0;
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// Text that does not parse gives 0.
        /// </summary>
        public static int ToInt32TryParse(this object src)
        {
            try
            {
                if (src == null)
                {
                    return 0;
                }

                int.TryParse(src.ToString(), out int result);
                return result;
            }
            catch
            {
                return 0;
            }
        }
    }
}
