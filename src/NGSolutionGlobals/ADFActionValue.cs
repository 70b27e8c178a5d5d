namespace NGSolutionGlobals
{
    /// <summary>
    /// A value that a CONST or ENUM action can take
    /// </summary>
    public class ADFActionValue
    {
        /// <summary>
        /// Creates an action value
        /// </summary>
        public ADFActionValue(int value, string caption)
        {
            this.Value = value;
        }

        /// <summary>
        /// Creates an action value with the text id of its caption
        /// </summary>
        public ADFActionValue(int value, string caption, int textID) : this(value, caption)
        {
        }

        /// <summary>
        /// Gets the value in an ADF buffer
        /// </summary>
        public int Value { get; private set; }
    }
}
