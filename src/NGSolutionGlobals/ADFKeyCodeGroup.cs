namespace NGSolutionGlobals
{
    using System.Collections.Generic;

    /// <summary>
    /// A group of key codes of the ADF codec definition
    /// </summary>
    public class ADFKeyCodeGroup
    {
        /// <summary>
        /// Gets the key codes of the group by their ADF value
        /// </summary>
        public Dictionary<int, ADFKeyCode> KeyCodes { get; } = new Dictionary<int, ADFKeyCode>();

        /// <summary>
        /// Adds a key code to the group
        /// </summary>
        public void AddKeyCode(int adfValue, ADFKeyCode keyCode)
        {
            this.KeyCodes.Add(adfValue, keyCode);
        }
    }
}
