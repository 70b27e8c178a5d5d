namespace NGSolutionGlobals
{
    using System.Collections.Generic;

    /// <summary>
    /// An ADF rule: the criteria that a barcode must meet and the actions that format its data
    /// </summary>
    public class ADFRule
    {
        /// <summary>
        /// Creates an empty rule of the version of the global data
        /// </summary>
        public ADFRule(ref ADFGlobalData globalData)
        {
            // Version reads through this data, so the rule's version is always the one of the data
            // it was created with.
            this.GlobalData = globalData;
            // Starts empty, not null; the buffer tests show an unset string is written and parsed
            // back as no string to match.
            this.StringToMatch = string.Empty;
            this.SelectedBarcodes = new List<ADFBarcode>();
            this.ADFActions = new List<ADFAction>();
        }

        /// <summary>
        /// Gets the global data of the rule's version
        /// </summary>
        public ADFGlobalData GlobalData { get; private set; }

        /// <summary>
        /// Gets the ADF version of the rule
        /// </summary>
        public string Version
        {
            get { return this.GlobalData.Version; }
        }

        /// <summary>
        /// Gets or sets the name of the rule
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the barcode length to match; 0 for any length
        /// </summary>
        public int BarcodeLength { get; set; }

        /// <summary>
        /// Gets or sets the index of the code length condition
        /// </summary>
        public int CodeLengthSelection { get; set; }

        /// <summary>
        /// Gets or sets the position of the string to match: 0 anywhere, 1 at the start, else at that position
        /// </summary>
        public int StringToMatchPosition { get; set; }

        /// <summary>
        /// Gets or sets the index of the string position condition
        /// </summary>
        public int StringToMatchPositionOption { get; set; }

        /// <summary>
        /// Gets or sets the rule set index of the rule
        /// </summary>
        public int ADFRuleSet { get; set; }

        /// <summary>
        /// Gets the string to match
        /// </summary>
        public string StringToMatch { get; private set; }

        /// <summary>
        /// Gets the barcode types that the rule matches
        /// </summary>
        public List<ADFBarcode> SelectedBarcodes { get; private set; }

        /// <summary>
        /// Gets the actions of the rule
        /// </summary>
        public List<ADFAction> ADFActions { get; private set; }

        /// <summary>
        /// Sets the string to match
        /// </summary>
        public void SetStringToMatch(string stringToMatch)
        {
            this.StringToMatch = stringToMatch;
        }

        /// <summary>
        /// Adds an action to the rule
        /// </summary>
        public void AddAction(ADFAction action)
        {
            // Actions keep the order they are added in, and the buffer tests parse them back in
            // that order.
            this.ADFActions.Add(action);
        }

        /// <summary>
        /// Creates a copy of the rule with its own barcode list and copies of its actions
        /// </summary>
        public ADFRule Clone()
        {
            // MemberwiseClone shares both lists with the original, so they are replaced below.
            ADFRule rule = (ADFRule)this.MemberwiseClone();
            // The copy gets its own list, but it holds the same ADFBarcode objects as the
            // original.
            rule.SelectedBarcodes = new List<ADFBarcode>(this.SelectedBarcodes);
            // Each action is cloned, so setting a value on the copy leaves the original's buffer
            // size unchanged.
            rule.ADFActions = this.ADFActions.ConvertAll(action => action.Clone());
            return rule;
        }
    }
}
