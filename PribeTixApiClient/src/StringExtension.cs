namespace PribeTix.Extension
{
    public static class StringExtension
    {
        /// <summary>
        /// string.Format with this string as the format.
        /// </summary>
        public static string ToFromat(this string format, params object[] args)
        {
            return string.Format(format, args);
        }
    }
}
