namespace NGSolutionGlobals
{
    /// <summary>
    /// A barcode type of the ADF codec definition that a rule can select as a criteria
    /// </summary>
    public class ADFBarcode
    {
        /// <summary>
        /// Creates a barcode type read from the ADF codec definition
        /// </summary>
        public ADFBarcode(string codeType, string name, int textID, int adfValue, int index, string barcode)
        {
            this.CodeType = codeType;
            this.ADFValue = adfValue;
        }

        /// <summary>
        /// Gets the code type of the barcode
        /// </summary>
        public string CodeType { get; private set; }

        /// <summary>
        /// Gets the value of the barcode in an ADF buffer
        /// </summary>
        public int ADFValue { get; private set; }
    }
}
