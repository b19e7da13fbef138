namespace PribeTix.Api.Model
{
    /// <summary>
    /// Both properties default to null; callers must handle unset Key or Value.
    /// </summary>
    public class KeyValue
    {
        /// <summary>
        /// 键
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// 值
        /// </summary>
        public string Value { get; set; }
    }

}
