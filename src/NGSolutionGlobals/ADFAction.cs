namespace NGSolutionGlobals
{
    using System.Collections.Generic;

    /// <summary>
    /// An action of the ADF codec definition, with the current value that it takes in a rule
    /// </summary>
    public class ADFAction
    {
        /// <summary>
        /// Creates an action read from the ADF codec definition
        /// </summary>
        public ADFAction(int index, string name, int textID, string barcode, int adfValue, string valueType, string dataType, string optionsTitle, int optionsTextID)
        {
            this.ADFValue = adfValue;
            this.ValueType = valueType;
            this.DataType = dataType;
            this.CurrentStringValueList = new List<string>();
        }

        /// <summary>
        /// Gets the value of the action in an ADF buffer
        /// </summary>
        public int ADFValue { get; private set; }

        /// <summary>
        /// Gets the value type of the parameter: NONE, BYTE or BSTR[]
        /// </summary>
        public string ValueType { get; private set; }

        /// <summary>
        /// Gets the data type of the parameter: CONST, ENUM, KEYCODE, CHAR, RANGE, STRING or STRING-PAIR
        /// </summary>
        public string DataType { get; private set; }

        /// <summary>
        /// Gets whether the action takes a parameter
        /// </summary>
        public bool HaveParameter
        {
            get { return this.ValueType.Trim().ToUpper() != "NONE"; }
        }

        /// <summary>
        /// Gets or sets the lowest value of a RANGE action
        /// </summary>
        public int Min { get; set; }

        /// <summary>
        /// Gets or sets the highest value of a RANGE action
        /// </summary>
        public int Max { get; set; }

        /// <summary>
        /// Gets or sets the step of a RANGE action
        /// </summary>
        public int Stepper { get; set; }

        /// <summary>
        /// Gets or sets the unit of a RANGE action
        /// </summary>
        public string Measurement { get; set; }

        /// <summary>
        /// Gets or sets the validation of a CHAR, STRING or STRING-PAIR action
        /// </summary>
        public string Validation { get; set; }

        /// <summary>
        /// Gets or sets the values of a CONST or ENUM action
        /// </summary>
        public Dictionary<int, ADFActionValue> ActionValues { get; set; }

        /// <summary>
        /// Gets or sets the keys of a KEYCODE action
        /// </summary>
        public Dictionary<int, ADFKeyCode> KeyCodeList { get; set; }

        /// <summary>
        /// Gets the current value of a BYTE action
        /// </summary>
        public int CurrentValue { get; private set; }

        /// <summary>
        /// Gets the current strings of a BSTR[] action
        /// </summary>
        public List<string> CurrentStringValueList { get; private set; }

        /// <summary>
        /// Sets the current value of a BYTE action
        /// </summary>
        public void SetCurrentValue(int value)
        {
            this.CurrentValue = value;
        }

        /// <summary>
        /// Sets the current string of a STRING action
        /// </summary>
        public void SetCurrentValue(string value)
        {
            this.CurrentStringValueList = new List<string> { value };
        }

        /// <summary>
        /// Sets the current strings of a STRING-PAIR action
        /// </summary>
        public void SetCurrentValue(string firstValue, string secondValue)
        {
            this.CurrentStringValueList = new List<string> { firstValue, secondValue };
        }

        /// <summary>
        /// Creates a copy of the action that keeps its own current values
        /// </summary>
        public ADFAction Clone()
        {
            ADFAction action = (ADFAction)this.MemberwiseClone();
            action.CurrentStringValueList = new List<string>(this.CurrentStringValueList);
            return action;
        }
    }
}
