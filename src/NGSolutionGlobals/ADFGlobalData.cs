namespace NGSolutionGlobals
{
    using System.Collections.Generic;

    /// <summary>
    /// The ADF codec definition of a version that the rules of that version share
    /// </summary>
    public class ADFGlobalData
    {
        /// <summary>
        /// Creates the global data of an ADF version
        /// </summary>
        public ADFGlobalData(Dictionary<int, ADFBarcode> barcodeTypes, ADFKeyCodes keyCodes, Dictionary<int, string> barcodeLengthOptions, ADFActionLibrary actionLibrary, int barcodeLengthMax,
            int totalMemoryMax, int actionMemoryPerRuleMax, int criteriaMemoryPerRuleMax, int stringMatchMaxLength, int stringMatchMaxPosition, string version)
        {
            this.BarcodeTypes = barcodeTypes;
            this.ActionLibrary = actionLibrary;
            this.TotalMemory = totalMemoryMax;
            this.TotalADFMemoryLeft = totalMemoryMax;
            this.ActionMemoryPerRuleMax = actionMemoryPerRuleMax;
            this.CriteriaMemoryPerRuleMax = criteriaMemoryPerRuleMax;
            this.Version = version;
        }

        /// <summary>
        /// Gets the barcode types by their ADF value
        /// </summary>
        public Dictionary<int, ADFBarcode> BarcodeTypes { get; private set; }

        /// <summary>
        /// Gets the actions of the version
        /// </summary>
        public ADFActionLibrary ActionLibrary { get; private set; }

        /// <summary>
        /// Gets the ADF version
        /// </summary>
        public string Version { get; private set; }

        /// <summary>
        /// Gets or sets the options of the string to match position by their index
        /// </summary>
        public Dictionary<int, string> StringAtPositionOptions { get; set; }

        /// <summary>
        /// Gets or sets the buffer of the rule that appends an Enter
        /// </summary>
        public string AppendAnEnterADFBuffer { get; set; }

        /// <summary>
        /// Gets or sets the buffer of the rule that appends a Tab
        /// </summary>
        public string AppendATabADFBuffer { get; set; }

        /// <summary>
        /// Gets or sets the memory for the actions of a rule
        /// </summary>
        public int ActionMemoryPerRuleMax { get; set; }

        /// <summary>
        /// Gets or sets the memory for the criteria of a rule
        /// </summary>
        public int CriteriaMemoryPerRuleMax { get; set; }

        /// <summary>
        /// Gets or sets the total ADF memory
        /// </summary>
        public int TotalMemory { get; set; }

        /// <summary>
        /// Gets or sets the ADF memory left
        /// </summary>
        public int TotalADFMemoryLeft { get; set; }
    }
}
