namespace NGSolutionGlobals
{
    using System.Collections.Generic;

    /// <summary>
    /// The key code groups of an ADF version
    /// </summary>
    public class ADFKeyCodes
    {
        /// <summary>
        /// Gets the key code groups by their group id
        /// </summary>
        public Dictionary<int, ADFKeyCodeGroup> KeyCodeGroups { get; } = new Dictionary<int, ADFKeyCodeGroup>();

        /// <summary>
        /// Adds an empty key code group
        /// </summary>
        public void AddKeyCodeGroup(int groupID, string name, int textID)
        {
            this.KeyCodeGroups.Add(groupID, new ADFKeyCodeGroup());
        }
    }
}
