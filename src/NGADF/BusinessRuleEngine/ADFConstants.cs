namespace PelveMex
{
    using System;

    /// <summary>
    /// ADF constants that are used within the rule engine
    /// </summary>
    public class ADFConstants
    {
        /// <summary>
        /// Memory allocation for action specification within a rule
        /// </summary>
        public const int ACTION_MEM_PER_RULE_MAX = 50;

        /// <summary>
        /// Memory allocation for criteria specification within a rule
        /// </summary>
        public const int CRITERIA_MEM_PER_RULE_MAX = 50;

        /// <summary>
        /// Memory allocation for each Rule
        /// </summary>
        public const int TOT_MEMORY_MAX = 256;

        /// <summary>
        /// The start address of the advanced decoder
        /// </summary>
        public const string PREFIX = "2188";

        /// <summary>
        /// LSB offset address of buffer
        /// </summary>
        public const string ARRAY_OFFSET_LSB = "00";

        /// <summary>
        /// MSB offset address of buffer
        /// </summary>
        public const string ARRAY_OFFSET_MSB = "00";

        /// <summary>
        /// A byte length
        /// </summary>
        public const int BYTE_LENGTH = 2;

        /// <summary>
        /// A nibble length
        /// </summary>
        public const int NIBBLE_LENGTH = 1;

        /// <summary>
        /// The criteria ruleset id in hex of 'A' as per PRG base
        /// </summary>
        public const char CRITERIA_RULESET_ID = 'A';

        /// <summary>
        /// The criteria codetype id in hex of 'D' as per PRG base
        /// </summary>
        public const char CRITERIA_CODETYPE_ID = 'D';

        /// <summary>
        /// The criteria codelength id in hex of '7' as per PRG base
        /// </summary>
        public const char CRITERIA_CODELENGTH_ID = '7';

        /// <summary>
        /// The criteria string marker start position id in hex of '8' as per PRG base
        /// </summary>
        public const char CRITERIA_STRMATCH_START_ID = '8';

        /// <summary>
        /// The criteria string marker at position id in hex of '9' as per PRG base
        /// </summary>
        public const char CRITERIA_STRMATCH_AT_ID = '9';

        /// <summary>
        /// The criteria string marker anywhere id in hex of 'C' as per PRG base
        /// </summary>
        public const char CRITERIA_STRMATCH_ANYWHERE_ID = 'C';

        /// <summary>
        /// The criteria element start identifier string as per PRG base
        /// </summary>
        public const string CRITERIA_START_ID = "11";

        /// <summary>
        /// Additional data string before the criteria element start identifier string as per PRG base
        /// </summary>
        public const string CRITERIA_START_ID_2 = "10";

        /// <summary>
        /// The criteria element end identifier string as per PRG base
        /// </summary>
        public const char CRITERIA_END_ID = 'F';

        /// <summary>
        /// Identifier of the Action element end identifier as per PRG base
        /// </summary>
        public const char PLACEHOLDER_CHAR = 'E';

        /// <summary>
        /// Denotes the lang id attribute type
        /// </summary>
        public const string LANG_ID = "text-id";

        /// <summary>
        /// This indicates the action group tag
        /// </summary>
        public const string ADF_ACTION_GROUPS = "ADFActionGroups";

        /// <summary>
        /// Denotes the actiongroup tag
        /// </summary>
        public const string ADF_ACTION_GROUP = "ActionGroup";

        /// <summary>
        /// Denotes the adfaction item tag
        /// </summary>
        public const string ADF_ACTION_ITEM = "ADFActionItem";

        /// <summary>
        /// Denotes the barcode list item tag
        /// </summary>
        public const string ADF_BARCODE_LIST_ITEM = "ADFBarcode";

        /// <summary>
        /// This indicates the element that act upon code length args provided
        /// </summary>
        public const string ADF_CODE_LENGTH_CONDITION = "CodeLengthCondition";
    }
}
