using System;

namespace PribeTix.Extension.Net40
{
    public static class ConvertExtension
    {
        /// <summary>
        /// Converts the text to T; text that does not convert throws.
        /// </summary>
        public static T To<T>(this string value)
        {
            return (T)Convert.ChangeType(value, typeof(T));
        }
    }
}
