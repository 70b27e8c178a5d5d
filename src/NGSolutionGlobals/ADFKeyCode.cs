namespace NGSolutionGlobals
{
    /// <summary>
    /// A key of the ADF codec definition that a KEYCODE action sends
    /// </summary>
    public class ADFKeyCode
    {
        /// <summary>
        /// Creates a key code read from the ADF codec definition
        /// </summary>
        public ADFKeyCode(string name, int textID, int adfValue, int keyCodeID, string description, int descriptionTextID)
        {
            this.ADFValue = adfValue;
        }

        /// <summary>
        /// Gets the value of the key in an ADF buffer
        /// </summary>
        public int ADFValue { get; private set; }
    }
}
