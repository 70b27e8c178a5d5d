namespace NGSolutionGlobals
{
    using System.Collections.Generic;

    /// <summary>
    /// A set of ADF rules of one version
    /// </summary>
    public class ADFRuleSet
    {
        /// <summary>
        /// Creates an empty rule set
        /// </summary>
        public ADFRuleSet(int index, string name, ref ADFGlobalData globalData)
        {
            this.Rules = new List<ADFRule>();
        }

        /// <summary>
        /// Gets or sets the rules of the set
        /// </summary>
        public List<ADFRule> Rules { get; set; }

        /// <summary>
        /// Adds a rule to the set
        /// </summary>
        public void AddRule(ref ADFRule rule)
        {
            this.Rules.Add(rule);
        }
    }
}
