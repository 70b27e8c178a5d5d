namespace NGSolutionGlobals
{
    using System.Collections.Generic;

    /// <summary>
    /// The actions of an ADF version
    /// </summary>
    public class ADFActionLibrary
    {
        /// <summary>
        /// Gets all the actions, whatever their group
        /// </summary>
        public List<ADFAction> ActionListUngrouped { get; } = new List<ADFAction>();

        /// <summary>
        /// Adds an action of a group to the library
        /// </summary>
        public void AddADFAction(ADFAction action, int groupID, string groupName, int groupTextID)
        {
            this.ActionListUngrouped.Add(action);
        }
    }
}
