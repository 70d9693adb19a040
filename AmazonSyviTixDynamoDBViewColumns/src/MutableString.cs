namespace Amazon.SyviTix.Util
{
    /// <summary>
    /// A string that a grid row can edit.
    /// </summary>
    public class MutableString
    {
        /// <summary>
        /// Creates an empty string.
        /// </summary>
        public MutableString()
            : this(string.Empty)
        {
        }

        /// <summary>
        /// Creates a string with this value.
        /// </summary>
        public MutableString(string value)
        {
            this.Value = value;
        }

        /// <summary>
        /// The string.
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Returns Value.
        /// </summary>
        public override string ToString()
        {
            return this.Value;
        }
    }
}
