/*
 * Converts ADF rules between an in-memory model and a compact hex buffer, and builds the
 * version-specific global data that both directions need. InitialiseADF reads the XML definition
 * file at ADFCodecDefPath for one ADFVersion and gathers its parts into an ADFGlobalData: criteria
 * limits, condition captions, barcode types, key code groups, the action library and the simple
 * rule buffers. GetADFRuleSets parses a buffer against that data, resolving barcode and action
 * numbers to definitions, and GetADFBuffer writes rule sets back in the same layout. The size
 * helpers measure that written form. The class is a lazily created singleton, and rule library
 * calls are passed to ADFRuleLibrary.Instance, which receives its library path from this class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.IO;
using PelveMex.Properties;


namespace PelveMex
{
    /// <summary>
    /// Holds the two file paths as state shared by every caller of the singleton. ADFCodecDefPath
    /// must name an existing definition file before any InitialiseADF or size call, because each
    /// loader below reads that file afresh on every call.
    /// </summary>
    public class ADFRuleMachine
    {
        /// <summary>
        /// Kept here and also copied into ADFRuleLibrary.Instance by the ADFLibraryPath setter.
        /// </summary>
        private string _ADFLibraryPath;
        /// <summary>
        /// Path of the XML definition file; since the loaders reread it on each call, a new value
        /// takes effect at the next InitialiseADF.
        /// </summary>
        private string _ADFCodecDefPath;

        #region "Initialise"

        /// <summary>
        /// Private, so the only instance is the one Nested creates. Registering the code pages
        /// provider makes Encoding.GetEncoding(1252) available to GetBSTRinHex and GetStringFromHex
        /// on runtimes that ship without the legacy code pages.
        /// </summary>
        private ADFRuleMachine()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }

        public static ADFRuleMachine Instance
        {
            get
            {
                // The instance is created the first time this getter touches Nested.
                return ADFRuleMachine.Nested.instance;
            }
        }

        public string ADFLibraryPath
        {
            get
            {
                return this._ADFLibraryPath;
            }
            set
            {
                this._ADFLibraryPath = value;
                // Setting the path here also sets it on the rule library singleton, so both
                // classes work on the same library location.
                ADFRuleLibrary.Instance.LibraryPath = this._ADFLibraryPath;
            }
        }

        public string ADFCodecDefPath
        {
            get
            {
                return this._ADFCodecDefPath;
            }
            set
            {
                // The path is not checked here; a missing file only shows up later, when a loader
                // throws its "was not found" exception.
                this._ADFCodecDefPath = value;
            }
        }

        /// <summary>
        /// Initialise the ADF
        /// </summary>
        public NGSolutionGlobals.ADFGlobalData InitialiseADF(string ADFVersion, List<string> SupportedCodeTypes, int ActionMemoryPerRuleMax, int CriteriaMemoryPerRuleMax, int TotalMemoryMax)
        {
            // A null version is rejected at once; an unknown but non-null version reaches the
            // loaders, which throw because no matching ADFVersion element exists.
            if (ADFVersion == null)
            {
                throw new Exception(Properties.PelveMexRes.InvalidAdfVersion);
            }

            // Upper limits come from the version's miscellaneous section and are parsed as decimal
            // text, e.g. an element holding 40 gives 40.
            int BarcodeLengthMax = GetCriteriaUpperLimit(ADFVersion, "MaxBarcodeLength");
            int StringMatchMaxLength = GetCriteriaUpperLimit(ADFVersion, "StringToMatchMaxLength");
            int StringMatchMaxPosition = GetCriteriaUpperLimit(ADFVersion, "StringToMatchMaxPosition");

            // Each dictionary maps a condition index to its localised caption.
            Dictionary<int, string> BarcodeLengthOptions = GetCriteriaConditions(ADFVersion, "CodeLengthConditions");
            Dictionary<int, string> StringAtPositionOptions = GetCriteriaConditions(ADFVersion, "StringPositionConditions");

            Dictionary<int, NGSolutionGlobals.ADFBarcode> BarcodeTypes = new Dictionary<int, NGSolutionGlobals.ADFBarcode>();
            List<NGSolutionGlobals.ADFBarcode> barcodeList = GetBarcodeList(ADFVersion);
            if (barcodeList != null)
            {
                foreach (NGSolutionGlobals.ADFBarcode barcode in barcodeList)
                {
                    // An empty SupportedCodeTypes list means no filter. The parser later looks
                    // barcode numbers up in this dictionary, so a type filtered out here makes any
                    // buffer that uses it fail to parse.
                    if (SupportedCodeTypes.Count == 0 || SupportedCodeTypes.Contains(barcode.CodeType))
                    {
                        // Keyed by ADFValue, the number written into buffers; two kept entries
                        // with the same value make Add throw.
                        BarcodeTypes.Add(barcode.ADFValue, barcode);
                    }
                }
            }

            // Key codes must be loaded before the action library, because KEYCODE actions take
            // their KeyCodeList from these groups.
            NGSolutionGlobals.ADFKeyCodes ADFKeyCodes = GetADFKeyCodes(ADFVersion);
            NGSolutionGlobals.ADFActionLibrary ADFActionLibrary = GetADFActionLibrary(ADFVersion, ADFKeyCodes);

            if (ADFActionLibrary == null)
            {
                throw new Exception(Properties.PelveMexRes.AdfActionLibraryUnav_Message);
            }

            // The memory limits come from the caller or, in the shorter overloads, from
            // ADFConstants; the two simple rule buffers are read as raw text from the SimpleRules
            // section.
            return new NGSolutionGlobals.ADFGlobalData(BarcodeTypes, ADFKeyCodes, BarcodeLengthOptions, ADFActionLibrary, BarcodeLengthMax,
            TotalMemoryMax, ActionMemoryPerRuleMax, CriteriaMemoryPerRuleMax, StringMatchMaxLength, StringMatchMaxPosition, ADFVersion)
            {
                StringAtPositionOptions = StringAtPositionOptions,
                AppendAnEnterADFBuffer = GetSimpleRule(ADFVersion, "AppendAnEnter"),
                AppendATabADFBuffer = GetSimpleRule(ADFVersion, "AppendATab")
            };

        }

        /// <summary>
        /// Initialise the ADF
        /// </summary>
        public NGSolutionGlobals.ADFGlobalData InitialiseADF(string ADFVersion, List<string> SupportedCodeTypes)
        {
            // Uses the default memory limits from ADFConstants while still filtering barcode
            // types.
            return InitialiseADF(ADFVersion, SupportedCodeTypes, ADFConstants.ACTION_MEM_PER_RULE_MAX, ADFConstants.CRITERIA_MEM_PER_RULE_MAX, ADFConstants.TOT_MEMORY_MAX);
        }

        /// <summary>
        /// Initialise the ADF
        /// </summary>
        public NGSolutionGlobals.ADFGlobalData InitialiseADF(string ADFVersion)
        {
            // An empty SupportedCodeTypes list keeps every barcode type the definition file lists
            // for the version.
            return InitialiseADF(ADFVersion, new List<string>(), ADFConstants.ACTION_MEM_PER_RULE_MAX, ADFConstants.CRITERIA_MEM_PER_RULE_MAX, ADFConstants.TOT_MEMORY_MAX);
        }
        #endregion

        #region"ADF Get Methods"

        /// <summary>
        /// Parses a hex ADF buffer. Layout: two hex digits for the rule count, then for each rule
        /// two hex digits giving the length in hex characters of that rule's text, then the text
        /// itself: a start opcode, criteria opcodes with their operands, the end opcode and the
        /// actions. adfGlobalData must come from InitialiseADF for the buffer's version, since
        /// barcode and action numbers are resolved against it.
        /// </summary>
        public Dictionary<int, NGSolutionGlobals.ADFRuleSet> GetADFRuleSets(string ADFBuffer, ref NGSolutionGlobals.ADFGlobalData adfGlobalData)
        {
            Dictionary<int, NGSolutionGlobals.ADFRuleSet> adfRuleSets = new Dictionary<int, NGSolutionGlobals.ADFRuleSet>();
            // The result always holds set 0, even for a buffer with zero rules.
            adfRuleSets.Add(0, new NGSolutionGlobals.ADFRuleSet(0, Properties.PelveMexRes.Default, ref adfGlobalData));

            try
            {
                // Used to decide whether one or two hex digits encode each action number and which
                // definitions share a number.
                List<NGSolutionGlobals.ADFAction> ActionList = adfGlobalData.ActionLibrary.ActionListUngrouped;

                // Accepts both output formats of GetADFBuffer: the leading space lets the first
                // token also match " 0X", so "0x02 0x0A" becomes "020A"; a HexNoSpace string is
                // only trimmed and upper-cased.
                String ADFBufferString = (" " + ADFBuffer.Trim().ToUpper()).Replace(" 0X", "");
                int bufferlength = 0;
                // E.g. a buffer starting "02" holds 2 rules; two hex digits limit the count to
                // 255.
                int nRules = Convert.ToInt32(ADFBufferString.Substring(0, 2), 16);
                ADFBufferString = ADFBufferString.Remove(0, 2);
                for (int rulecount = 0; rulecount < nRules; rulecount++)
                {
                    // The length counts hex characters, not bytes, as GetADFBuffer writes it: a
                    // rule text of 10 characters is preceded by "0A".
                    bufferlength = Convert.ToInt32(ADFBufferString.Substring(0, 2), 16);
                    ADFBufferString = ADFBufferString.Remove(0, 2);
                    // Substring throws if the buffer is shorter than the stated length, which the
                    // catch below reports as an invalid buffer.
                    String rulebuffer = ADFBufferString.Substring(0, bufferlength);
                    ADFBufferString = ADFBufferString.Remove(0, bufferlength);
                    // The opcode is as long as CRITERIA_START_ID; both start identifiers are
                    // accepted, though GetADFBuffer only writes the first.
                    String opcode = rulebuffer.Substring(0, ADFConstants.CRITERIA_START_ID.Length);
                    rulebuffer = rulebuffer.Remove(0, ADFConstants.CRITERIA_START_ID.Length);

                    if (opcode == ADFConstants.CRITERIA_START_ID || opcode == ADFConstants.CRITERIA_START_ID_2)
                    {

                        // Criteria absent from the buffer must read as zero or empty, which
                        // GetADFBuffer treats as "not set" when it writes the rule back.
                        NGSolutionGlobals.ADFRule adfRule = new NGSolutionGlobals.ADFRule(ref adfGlobalData);
                        adfRule.BarcodeLength = 0;
                        adfRule.CodeLengthSelection = 0;
                        adfRule.StringToMatchPosition = 0;
                        adfRule.SetStringToMatch(string.Empty);

                        // Criteria opcodes are single characters, each followed by its own
                        // operand; the loop consumes the rule text until nothing is left.
                        while (1 <= rulebuffer.Length)
                        {
                            char first = rulebuffer.Substring(0, 1)[0];
                            rulebuffer = rulebuffer.Remove(0, 1);

                            switch (first)
                            {
                                case ADFConstants.CRITERIA_CODETYPE_ID:
                                    // Two hex digits select a barcode by ADFValue; an unknown or
                                    // filtered-out value throws KeyNotFoundException, which the
                                    // outer catch wraps. A rule may name several barcode types,
                                    // one opcode each.
                                    int barcodeADFValue = Convert.ToInt32(rulebuffer.Substring(0, 2), 16);
                                    rulebuffer = rulebuffer.Remove(0, 2);
                                    adfRule.SelectedBarcodes.Add(adfRule.GlobalData.BarcodeTypes[barcodeADFValue]);
                                    break;
                                case ADFConstants.CRITERIA_CODELENGTH_ID:
                                    // A length of zero means no length condition, so
                                    // CodeLengthSelection becomes 1 only for non-zero lengths.
                                    adfRule.BarcodeLength = Convert.ToInt32(rulebuffer.Substring(0, 2), 16);
                                    rulebuffer = rulebuffer.Remove(0, 2);
                                    adfRule.CodeLengthSelection = adfRule.BarcodeLength == 0 ? 0 : 1;
                                    break;
                                case ADFConstants.CRITERIA_STRMATCH_ANYWHERE_ID:
                                    // Position and option 0 together mean the string may match
                                    // anywhere.
                                    adfRule.StringToMatchPosition = 0;
                                    adfRule.StringToMatchPositionOption = 0;

                                    // String operands are two hex digits giving the character
                                    // count N, then 2N hex digits, one byte per character; e.g.
                                    // "024142" yields "AB" and consumes 6 characters. The same
                                    // layout is used by every string operand below.
                                    string stringHex = rulebuffer.Substring(2, Convert.ToInt32(rulebuffer.Substring(0, 2), 16) * 2);
                                    rulebuffer = rulebuffer.Remove(0, 2 + Convert.ToInt32(rulebuffer.Substring(0, 2), 16) * 2);
                                    adfRule.SetStringToMatch(GetStringFromHex(stringHex));
                                    break;
                                case ADFConstants.CRITERIA_STRMATCH_START_ID:
                                    // Position 1 means a match at the start; GetADFBuffer writes
                                    // position 1 with this opcode and other non-zero positions
                                    // with the at-position opcode.
                                    adfRule.StringToMatchPosition = 1;
                                    adfRule.StringToMatchPositionOption = 1;
                                    string stringAtStartHex = rulebuffer.Substring(2, Convert.ToInt32(rulebuffer.Substring(0, 2), 16) * 2);
                                    rulebuffer = rulebuffer.Remove(0, 2 + Convert.ToInt32(rulebuffer.Substring(0, 2), 16) * 2);
                                    adfRule.SetStringToMatch(GetStringFromHex(stringAtStartHex));
                                    break;
                                case ADFConstants.CRITERIA_STRMATCH_AT_ID:
                                    // An explicit two-digit position precedes the string operand
                                    // here.
                                    adfRule.StringToMatchPosition = Convert.ToInt32(rulebuffer.Substring(0, 2), 16);
                                    rulebuffer = rulebuffer.Remove(0, 2);
                                    adfRule.StringToMatchPositionOption = 1;
                                    string stringAtPositionHex = rulebuffer.Substring(2, Convert.ToInt32(rulebuffer.Substring(0, 2), 16) * 2);
                                    rulebuffer = rulebuffer.Remove(0, 2 + Convert.ToInt32(rulebuffer.Substring(0, 2), 16) * 2);
                                    adfRule.SetStringToMatch(GetStringFromHex(stringAtPositionHex));
                                    break;
                                case ADFConstants.CRITERIA_RULESET_ID:
                                    // The rule set number is one hex digit, so the parser reads
                                    // values 0 to 15.
                                    adfRule.ADFRuleSet = Convert.ToInt32(rulebuffer.Substring(0, 1), 16);
                                    rulebuffer = rulebuffer.Remove(0, 1);
                                    break;
                                // Everything after the end opcode is the action list, so this case
                                // consumes the rest of the rule text.
                                case ADFConstants.CRITERIA_END_ID:
                                    while (1 <= rulebuffer.Length)
                                    {
                                        // GetADFBuffer pads an odd-length rule text with one
                                        // placeholder character; when only that character remains,
                                        // the action list is complete.
                                        if (rulebuffer == ADFConstants.PLACEHOLDER_CHAR.ToString())
                                        {
                                            break;
                                        }

                                        // An action number whose hex form starts with E is written
                                        // as one digit, because GetADFBuffer trims the leading E;
                                        // so a single digit d is first tried as 0xEd, e.g. "5" is
                                        // read as 0xE5 when some action has that number.
                                        int maybeAnAction = Convert.ToInt32("E" + rulebuffer.Substring(0, 1), 16);
                                        if (ActionList.Where(c => (c.ADFValue == maybeAnAction)).Any())
                                        {
                                            rulebuffer = rulebuffer.Remove(0, 1);
                                        }
                                        else
                                        {
                                            // Otherwise two digits are read as the full number; if
                                            // neither form names an action, the buffer is
                                            // rejected.
                                            if (ActionList.Where(c => (c.ADFValue == Convert.ToInt32(rulebuffer.Substring(0, 2), 16))).Any())
                                            {
                                                maybeAnAction = Convert.ToInt32(rulebuffer.Substring(0, 2), 16);
                                                rulebuffer = rulebuffer.Remove(0, 2);
                                            }
                                            else
                                            {
                                                throw new Exception(Properties.PelveMexRes.InvalidAdfActionBuff_Message);
                                            }
                                        }

                                        IEnumerable<NGSolutionGlobals.ADFAction> matchingActions = ActionList.Where(c => (c.ADFValue == maybeAnAction));
                                        // Several definitions may share one action number, but
                                        // they must agree on ValueType so the operand can be read
                                        // one way; a mismatch throws with the number in two hex
                                        // digits.
                                        if (matchingActions.Any((NGSolutionGlobals.ADFAction c) => c.ValueType != matchingActions.First().ValueType))
                                        {
                                            throw new Exception(Properties.PelveMexRes.InvalidAdfglobaldata_Message + maybeAnAction.ToString("X2"));
                                        }

                                        NGSolutionGlobals.ADFAction adfaction = null;
                                        // A parameterless number must map to exactly one
                                        // definition, since Single throws if more share it. Clone
                                        // gives the rule its own action object.
                                        if (matchingActions.First().HaveParameter == false)
                                        {
                                            adfaction = matchingActions.Single().Clone();
                                        }
                                        else
                                        {
                                            // Candidates are tried in library order and the first
                                            // whose data type accepts the operand is used. If none
                                            // accepts it, adfaction stays null and no action is
                                            // added for this number.
                                            foreach (NGSolutionGlobals.ADFAction action in matchingActions)
                                            {
                                                if (action.ValueType == "BYTE")
                                                {
                                                    // BYTE operands are two hex digits, removed from the
                                                    // buffer only when a candidate accepts them.
                                                    int value = Convert.ToInt32(rulebuffer.Substring(0, 2), 16);
                                                    if ((action.DataType == "CONST") || (action.DataType == "ENUM"))
                                                    {
                                                        // CONST and ENUM accept only values listed in
                                                        // ActionValues.
                                                        if (action.ActionValues.Where(e => e.Value.Value == value).Any())
                                                        {
                                                            adfaction = action.Clone();
                                                            adfaction.SetCurrentValue(value);
                                                            rulebuffer = rulebuffer.Remove(0, 2);
                                                            break;
                                                        }
                                                    }
                                                    else if (action.DataType == "KEYCODE")
                                                    {
                                                        // KEYCODE accepts only values present in the key
                                                        // code group loaded for this action.
                                                        if (action.KeyCodeList.Where(e => e.Value.ADFValue == value).Any())
                                                        {
                                                            adfaction = action.Clone();
                                                            adfaction.SetCurrentValue(value);
                                                            rulebuffer = rulebuffer.Remove(0, 2);

                                                            break;
                                                        }
                                                    }
                                                    else if (action.DataType == "CHAR")
                                                    {
                                                        // CHAR accepts any byte value.
                                                        adfaction = action.Clone();
                                                        adfaction.SetCurrentValue(value);
                                                        rulebuffer = rulebuffer.Remove(0, 2);

                                                        break;
                                                    }
                                                    else if ((action.DataType == "RANGE") && (action.Min <= value && value <= action.Max))
                                                    {
                                                        // RANGE accepts values from Min to Max inclusive,
                                                        // e.g. with Min 1 and Max 10 it takes 0x0A but not
                                                        // 0x0B.
                                                        adfaction = action.Clone();
                                                        adfaction.SetCurrentValue(value);
                                                        rulebuffer = rulebuffer.Remove(0, 2);
                                                        break;
                                                    }
                                                }
                                                else if (action.ValueType == "BSTR[]")
                                                {
                                                    // The first string is consumed before the data type
                                                    // is checked, using the same count-then-bytes layout
                                                    // as the string criteria.
                                                    string firstString = rulebuffer.Substring(2, Convert.ToInt32(rulebuffer.Substring(0, 2), 16) * 2);
                                                    rulebuffer = rulebuffer.Remove(0, 2 + Convert.ToInt32(rulebuffer.Substring(0, 2), 16) * 2);

                                                    if (action.DataType == "STRING")
                                                    {
                                                        adfaction = action.Clone();
                                                        adfaction.SetCurrentValue(GetStringFromHex(firstString));
                                                        break;
                                                    }
                                                    else if (action.DataType == "STRING-PAIR")
                                                    {
                                                        adfaction = action.Clone();

                                                        // STRING-PAIR reads a second counted string straight
                                                        // after the first.
                                                        string secondString = rulebuffer.Substring(2, Convert.ToInt32(rulebuffer.Substring(0, 2), 16) * 2);
                                                        rulebuffer = rulebuffer.Remove(0, 2 + Convert.ToInt32(rulebuffer.Substring(0, 2), 16) * 2);

                                                        adfaction.SetCurrentValue(GetStringFromHex(firstString), GetStringFromHex(secondString));
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                        // Actions are added in buffer order.
                                        if (adfaction != null)
                                        {
                                            adfRule.AddAction(adfaction);
                                        }
                                    }
                                    break;
                                case 'B':
                                case 'E':
                                default:
                                    new Exception("Invalid ADF Rule Buffer: Unsupported opcode - " + first);
                                    break;
                            }
                        }
                        // Every parsed rule goes into set 0; the rule set number read from the
                        // buffer stays on the rule's ADFRuleSet property.
                        adfRuleSets[0].AddRule(ref adfRule);
                    }
                    else
                    {
                        // Thrown inside the try block, so the caller receives it wrapped in the
                        // InvalidAdfBuffer exception.
                        throw new Exception("Invalid ADF Rule : " + rulebuffer);
                    }
                }

            }
            catch (Exception ex)
            {
                // Every failure, including index errors from a truncated buffer, format errors
                // from non-hex text and unknown barcode numbers, reaches the caller as one
                // exception with the underlying exception as InnerException.
                throw new Exception(Properties.PelveMexRes.InvalidAdfBuffer, ex);
            }

            return adfRuleSets;
        }

        /// <summary>
        /// Serialises rule sets into the layout GetADFRuleSets reads: a two-digit rule count over
        /// all sets, then each rule as a two-digit length in hex characters followed by its text.
        /// FormatType Hex gives space-separated "0x" byte tokens, HexNoSpace the bare digit string.
        /// </summary>
        public string GetADFBuffer(Dictionary<int, NGSolutionGlobals.ADFRuleSet> RuleSets, NGSolutionGlobals.GlobalEnumerations.ADFBufferType FormatType)
        {

            String ADFRulesBuffer = "";
            int nrRules = 0;
            foreach (NGSolutionGlobals.ADFRuleSet rs in RuleSets.Values)
            {
                // The count covers the rules of every set, walked in dictionary order.
                nrRules = nrRules + rs.Rules.Count;
                foreach (NGSolutionGlobals.ADFRule rule in rs.Rules)
                {
                    String ruleSetIndex;
                    // Set 0 writes no rule set opcode, so a rule in set 0 parses back with
                    // ADFRuleSet 0.
                    if (rule.ADFRuleSet != 0)
                    {
                        ruleSetIndex = ADFConstants.CRITERIA_RULESET_ID + rule.ADFRuleSet.ToString("X");
                    }
                    else
                    {
                        ruleSetIndex = string.Empty;
                    }
                    String buffer;

                    buffer = "";
                    // Only CRITERIA_START_ID is ever written here.
                    buffer += ADFConstants.CRITERIA_START_ID;// rule selector
                    buffer += ruleSetIndex;

                    foreach (NGSolutionGlobals.ADFBarcode barcode in rule.SelectedBarcodes)
                    {
                        // One code type opcode with a two-digit ADFValue for each selected
                        // barcode.
                        buffer = buffer + ADFConstants.CRITERIA_CODETYPE_ID + barcode.ADFValue.ToString("X2");
                    }

                    // A zero length is left out, matching the parser's zero default.
                    String criteriaBarcodeLength = rule.BarcodeLength != 0 ? ADFConstants.CRITERIA_CODELENGTH_ID + rule.BarcodeLength.ToString("X2") : string.Empty;
                    buffer = buffer + criteriaBarcodeLength;
                    // An empty match string is left out. The position picks the opcode: 0
                    // anywhere, 1 at the start, any other value at that position, e.g. position 5
                    // writes the at-position opcode, then "05", then the counted string.
                    if (rule.StringToMatch.Length != 0)
                    {
                        switch (rule.StringToMatchPosition)
                        {
                            case 0:
                                buffer = buffer + ADFConstants.CRITERIA_STRMATCH_ANYWHERE_ID + GetBSTRinHex(rule.StringToMatch);
                                break;
                            case 1:
                                buffer = buffer + ADFConstants.CRITERIA_STRMATCH_START_ID + GetBSTRinHex(rule.StringToMatch);
                                break;
                            default:
                                buffer = buffer + ADFConstants.CRITERIA_STRMATCH_AT_ID + rule.StringToMatchPosition.ToString("X2") + GetBSTRinHex(rule.StringToMatch);
                                break;
                        }
                    }

                    // The end opcode is written even when the rule has no actions.
                    buffer = buffer + ADFConstants.CRITERIA_END_ID;
                    foreach (NGSolutionGlobals.ADFAction action in rule.ADFActions)
                    {
                        // Action numbers whose hex form starts with E lose that E and take one
                        // digit, e.g. 0xE5 becomes "5", while 0x3C stays "3C"; the parser reverses
                        // this.
                        buffer = buffer + action.ADFValue.ToString("X2").TrimStart(new char[] { 'E' });

                        if (action.ValueType == "BYTE")
                        {
                            // BYTE operands are the current value in two hex digits; other value
                            // types except BSTR[] add no operand.
                            buffer = buffer + (action.CurrentValue).ToString("X2");
                        }
                        else if (action.ValueType == "BSTR[]")
                        {
                            // String operands use GetBSTRinHex: the count, then the bytes.
                            buffer = buffer + GetBSTRinHex(action.CurrentStringValueList[0]);
                            if (action.DataType == "STRING-PAIR")
                            {
                                buffer = buffer + GetBSTRinHex(action.CurrentStringValueList[1]);
                            }
                        }
                    }
                    // Rule texts are padded to even length with the placeholder character so the
                    // whole buffer splits into bytes; e.g. a 9-character text becomes 10 and is
                    // prefixed "0A".
                    buffer = buffer + (buffer.Length % 2 == 1 ? ADFConstants.PLACEHOLDER_CHAR.ToString() : string.Empty);
                    ADFRulesBuffer = ADFRulesBuffer + (buffer.Length).ToString("X2") + buffer;

                } //END foreach (ADFRule 
            } //END foreach (ADFRuleSet 

            // The count is placed in front only after all sets have been walked.
            ADFRulesBuffer = nrRules.ToString("X2") + ADFRulesBuffer;

            // Clean ADFrulesBuffer
            string ADFRulesBufferTemp = "";
            switch (FormatType)
            {
                case NGSolutionGlobals.GlobalEnumerations.ADFBufferType.Hex:
                    // Splits the digit string into byte pairs, e.g. "010A" gives " 0x01 0x0A"; the
                    // final Trim drops the leading space.
                    for (int i = 0; i < ADFRulesBuffer.Length; i = i + 2)
                    {
                        ADFRulesBufferTemp += " 0x" + ADFRulesBuffer.Substring(i, 2);
                    }
                    break;
                case NGSolutionGlobals.GlobalEnumerations.ADFBufferType.HexNoSpace:
                    ADFRulesBufferTemp = ADFRulesBuffer;
                    break;
                default:
                    // Any other format value is rejected.
                    throw new Exception(Properties.PelveMexRes.InvalidAdfbuffertype);
            }

            return ADFRulesBufferTemp.Trim();
        }

        /// <summary>
        /// Wraps one rule set in a temporary dictionary and measures its HexNoSpace buffer; two hex
        /// digits make one byte, so the result counts the rule-count byte, each rule's length byte
        /// and any padding.
        /// </summary>
        public int GetRuleSetBufferSize(NGSolutionGlobals.ADFRuleSet adfRuleSet)
        {
            Dictionary<int, NGSolutionGlobals.ADFRuleSet> Rules = new Dictionary<int, NGSolutionGlobals.ADFRuleSet>();
            Rules.Add(0, adfRuleSet);

            return (GetADFBuffer(Rules, NGSolutionGlobals.GlobalEnumerations.ADFBufferType.HexNoSpace).Length) / 2;
        }

        /// <summary>
        /// Builds fresh global data for the rule's Version, which rereads the definition file,
        /// places the rule alone in a temporary set and subtracts the rule-count byte; the result
        /// still includes the rule's own length byte.
        /// </summary>
        public int GetRuleBufferSize(NGSolutionGlobals.ADFRule adfRule)
        {
            NGSolutionGlobals.ADFGlobalData adfGlobalData = InitialiseADF(adfRule.Version);
            NGSolutionGlobals.ADFRuleSet ruleSet = new NGSolutionGlobals.ADFRuleSet(0, Properties.PelveMexRes.Untitled, ref adfGlobalData);
            ruleSet.AddRule(ref adfRule);
            return GetRuleSetBufferSize(ruleSet) - 1;
        }

        public int GetRuleCriteriaBufferSize(NGSolutionGlobals.ADFRule adfRule)
        {
            // Measures a clone with its actions cleared so the caller's rule keeps its actions,
            // then subtracts one more byte from that size.
            NGSolutionGlobals.ADFRule criteriaRule = adfRule.Clone();
            criteriaRule.ADFActions.Clear();
            return GetRuleBufferSize(criteriaRule) - 1;

        }

        public int GetRuleActionBufferSize(NGSolutionGlobals.ADFRule adfRule)
        {
            // Action bytes are whatever the full rule takes beyond its criteria-only size, e.g. 12
            // bytes in total with 7 for criteria leaves 5.
            return GetRuleBufferSize(adfRule) - GetRuleCriteriaBufferSize(adfRule);
        }

        #endregion

        #region "Wrappers"
        //Wrappers TO ADF LIBRARY

        public List<NGSolutionGlobals.ADFRule> GetADFRuleLibrary()
        {
            // Passes through to ADFRuleLibrary.Instance, which works on the path set through
            // ADFLibraryPath.
            return ADFRuleLibrary.Instance.GetADFRuleLibrary();
        }

        /// <summary>
        /// Returns the library's success flag unchanged; the other wrappers below do the same.
        /// </summary>
        public bool SaveRuleToLibrary(List<NGSolutionGlobals.ADFRule> RulesToSave)
        {
            return ADFRuleLibrary.Instance.SaveRuleLibrary(RulesToSave);
        }

        public bool DeleteRuleFromLibrary(List<NGSolutionGlobals.ADFRule> RulesToDelete)
        {
            return ADFRuleLibrary.Instance.DeleteRuleFromLibrary(RulesToDelete);
        }

        public bool ImportFromFile(string FilePath, bool Overwrite)
        {
            return ADFRuleLibrary.Instance.ImportFromFile(FilePath, Overwrite);
        }

        public bool ExportToFile(List<NGSolutionGlobals.ADFRule> ADFRules, string FilePath)
        {
            return ADFRuleLibrary.Instance.ExportToFile(ADFRules, FilePath);
        }

        public bool ExportLibraryToFile(string FilePath, bool choice)
        {
            // choice is forwarded as given.
            return ADFRuleLibrary.Instance.ExportLibraryToFile(FilePath,choice);
        }
        #endregion

        #region "Private Methods"

        /// <summary>
        /// Returns the ADF Action Groups
        /// </summary>
        /// <param name="ADFVersion"></param>
        /// <returns></returns>
        private NGSolutionGlobals.ADFActionLibrary GetADFActionLibrary(string ADFVersion, NGSolutionGlobals.ADFKeyCodes adfKeyCodes)
        {
            // Builds the action library for one version: groups come from ADFActionGroups, actions
            // from ADFActionList, display names from ADFCodecRes when a "K_" plus text-id resource
            // exists, and per-type option data from each action's Options element.
            NGSolutionGlobals.ADFActionLibrary ADFActionLibrary = new NGSolutionGlobals.ADFActionLibrary();
            string ADFACFilePath = ADFCodecDefPath;
            if (File.Exists(ADFACFilePath))
            {
                // Selects ADFVersion elements whose version attribute equals the requested one;
                // the same lookup, duplicate check and exceptions recur in each loader below.
                IEnumerable<XElement> adfVersion = XElement.Load(ADFACFilePath).Elements("ADFVersion").
                    Where(c => (c.Attribute("version").Value == ADFVersion));

                // More than one match is reported as duplicate entries, none as an unsupported
                // version, and a missing file as not found.
                if (adfVersion.Count() > 1)
                {
                    throw new Exception(Properties.PelveMexRes.TheAdfVersion + ADFVersion + Properties.PelveMexRes.HasDuplicateEntriesI_Message + ADFACFilePath + Properties.PelveMexRes.AdfDefinitionFile);
                }
                else if (adfVersion.Any())
                {
                    //Action Groups
                    var actiongroups =
                        from item in adfVersion.First().Element("ADFActionGroups").Elements("ActionGroup")
                        select new { groupID = Convert.ToInt32(item.Value), textID = (int)item.Attribute("text-id"), name = item.Attribute("name").Value };

                    //Actions
                    var actions =
                        from item in adfVersion.First().Element("ADFActionList").Elements("ADFActionItem")
                        select new
                        {
                            // Group IDs and indexes are decimal while ActionHexValue is hex;
                            // options keeps only Options elements whose value-type is not NONE, so
                            // actions without one get no option data.
                            name = item.Element("Action").Value,
                            langID = (int)item.Element("Action").Attribute("text-id"),
                            actionHexValue = Convert.ToInt32(item.Element("ActionHexValue").Value, 16),
                            index = (int)item.Attribute("index"),
                            groupID = int.Parse(item.Element("ActionGroup").Value),
                            barcode = item.Element("Barcode").Value,
                            optionsLangID = (int)item.Element("Options").Attribute("text-id"),
                            optionsTitle = item.Element("Options").Attribute("title").Value,
                            valueType = item.Element("Options").Attribute("value-type").Value,
                            dataType = item.Element("Options").Attribute("data-type").Value,
                            options = item.Elements("Options").Where(op => (op.Attribute("value-type").Value.Trim().ToUpper() != "NONE")).Elements()
                        };

                    // Reassigned for each action with the localised name of that action's group.
                    string AGroupName = "";

                    foreach (var action in actions)
                    {
                        String ALangResourceName = "K_" + action.langID;
                        String ActionName;
                        // A missing resource falls back to the XML name, both when GetString
                        // returns null and when the lookup throws.
                        try
                        {
                            ActionName = Properties.ADFCodecRes.ResourceManager.GetString(ALangResourceName);
                            if (ActionName == null)
                            {
                                ActionName = action.name;
                            }
                        }
                        catch (Exception)
                        {
                            ActionName = action.name;
                        }
                        String OLangResourceName = "K_" + action.optionsLangID;
                        String OptionsTitle;
                        try
                        {
                            OptionsTitle = Properties.ADFCodecRes.ResourceManager.GetString(OLangResourceName);
                            if (OptionsTitle == null)
                            {
                                OptionsTitle = action.optionsTitle;
                            }
                        }
                        catch (Exception)
                        {
                            OptionsTitle = action.optionsTitle;
                        }
                        NGSolutionGlobals.ADFAction adfaction = new NGSolutionGlobals.ADFAction(action.index, ActionName, action.langID, action.barcode, action.actionHexValue, action.valueType, action.dataType, OptionsTitle, action.optionsLangID);
                        // Option children are read by data type; Single throws if a required child
                        // is missing or repeated.
                        if (action.options.Any())
                        {
                            string dataType = action.dataType.Trim().ToUpper();
                            if (dataType == "RANGE")
                            {
                                // Bounds and step are hex text, e.g. "0A" gives 10; measurement is
                                // kept as text.
                                adfaction.Min = Convert.ToInt32(action.options.Single(c => c.Name == "min").Value, 16);
                                adfaction.Max = Convert.ToInt32(action.options.Single(c => c.Name == "max").Value, 16);
                                adfaction.Stepper = Convert.ToInt32(action.options.Single(c => c.Name == "stepper").Value, 16);
                                adfaction.Measurement = action.options.Single(c => c.Name == "measurement").Value;
                            }
                            else if (dataType == "KEYCODE")
                            {
                                // The hex key code group ID must exist in adfKeyCodes, which is
                                // why InitialiseADF loads key codes first; an unknown ID throws
                                // KeyNotFoundException.
                                int KeyCodeGroupID = Convert.ToInt32(action.options.Single(c => c.Name == "keycode-group").Value, 16);
                                adfaction.KeyCodeList = adfKeyCodes.KeyCodeGroups[KeyCodeGroupID].KeyCodes;
                            }
                            else if ((dataType == "CHAR") || (dataType == "STRING") || (dataType == "STRING-PAIR"))
                            {
                                // Validation text is stored without being parsed.
                                adfaction.Validation = action.options.Single(c => c.Name == "validation").Value;
                            }
                            else
                            {
                                Dictionary<int, NGSolutionGlobals.ADFActionValue> optionValues = new Dictionary<int, NGSolutionGlobals.ADFActionValue>();
                                if (dataType == "CONST")
                                {
                                    // A CONST action gets a single allowed value with an empty
                                    // caption.
                                    int optionValue = Convert.ToInt32(action.options.Single(c => c.Name == "value").Value, 16);
                                    optionValues.Add(optionValue, new NGSolutionGlobals.ADFActionValue(optionValue, ""));
                                }
                                else if (dataType == "ENUM")
                                {
                                    foreach (XElement option in action.options.Where(c => (c.Name == "option")))
                                    {
                                        String OLangResourceName_Act = "K_" + option.Attribute("text-id").Value;
                                        String OptionCaption;
                                        try
                                        {
                                            OptionCaption = Properties.ADFCodecRes.ResourceManager.GetString(OLangResourceName_Act);
                                            if (OptionCaption == null)
                                            {
                                                OptionCaption = option.Attribute("caption").Value;
                                            }
                                        }
                                        catch (Exception)
                                        {
                                            OptionCaption = option.Attribute("caption").Value;
                                        }
                                        // ENUM options are keyed by their hex value; a repeated
                                        // value makes Add throw.
                                        optionValues.Add(Convert.ToInt32(option.Value, 16), new NGSolutionGlobals.ADFActionValue(Convert.ToInt32(option.Value, 16), OptionCaption, (int)option.Attribute("text-id")));
                                    }
                                }
                                adfaction.ActionValues = optionValues;
                            }
                        }

                        // First throws if an action names a group that ADFActionGroups does not
                        // list.
                        var agroup = (from item in actiongroups where item.groupID == action.groupID select item).First();
                        String AAGroupLangResourceName = "K_" + agroup.textID;
                        try
                        {
                            AGroupName = Properties.ADFCodecRes.ResourceManager.GetString(AAGroupLangResourceName);
                            if (AGroupName == null)
                            {
                                AGroupName = agroup.name;
                            }
                        }
                        catch (Exception)
                        {
                            AGroupName = agroup.name;
                        }

                        // The group ID, name and text ID go with every action, so the library can
                        // present actions by group.
                        ADFActionLibrary.AddADFAction(adfaction, agroup.groupID, AGroupName, agroup.textID);
                    }
                }
                else
                {
                    throw new Exception("The ADF Version " + ADFVersion + Properties.PelveMexRes.IsNotSupportedBy + ADFACFilePath + Properties.PelveMexRes.AdfDefinitionFile);
                }
            }
            else
            {
                throw new Exception(Properties.PelveMexRes.The + ADFACFilePath + Properties.PelveMexRes.WasNotFound);
            }
            return ADFActionLibrary;
        }

        /// <summary>
        /// Returns the Barcodes
        /// </summary>
        /// <returns></returns>
        private List<NGSolutionGlobals.ADFBarcode> GetBarcodeList(string ADFVersion)
        {
            // Reads the version's ADFBarcodeList entries into ADFBarcode objects in file order,
            // with localised names; InitialiseADF then filters and keys them.
            List<NGSolutionGlobals.ADFBarcode> BarcodeList = new List<NGSolutionGlobals.ADFBarcode>();
            string ADFACFilePath = ADFCodecDefPath;
            if (File.Exists(ADFACFilePath))
            {
                // The string cast yields null for a missing version attribute, so such elements
                // simply do not match.
                IEnumerable<XElement> adfVersion = XElement.Load(ADFACFilePath).Elements("ADFVersion").
                    Where(c => ((string)c.Attribute("version") == ADFVersion));

                if (adfVersion.Count() > 1)
                {
                    throw new Exception(Properties.PelveMexRes.TheAdfVersion + ADFVersion + Properties.PelveMexRes.HasDuplicateEntriesI_Message + ADFACFilePath + Properties.PelveMexRes.AdfDefinitionFile);
                }
                else if (adfVersion.Any())
                {
                    // ADFValue is hex text and becomes the number written into buffers, while
                    // index is read as decimal.
                    var infos =
                        from item in adfVersion.First().Element("ADFBarcodeList").Elements("ADFBarcode")
                        select new { index = (int)item.Attribute("index"), codeType = item.Element("CodeType").Value, textID = (int)item.Element("CodeType").Attribute("text-id"), name = item.Element("CodeType").Attribute("name").Value, value = Convert.ToInt32(item.Element("ADFValue").Value, 16), barcode = item.Element("Barcode").Value };

                    String BarcodeName;

                    foreach (var bt in infos)
                    {
                        String BarcodeLangResourceName = "K_" + bt.textID;
                        try
                        {
                            BarcodeName = Properties.ADFCodecRes.ResourceManager.GetString(BarcodeLangResourceName);
                            if (BarcodeName == null)
                            {
                                BarcodeName = bt.name;
                            }
                        }
                        catch (Exception)
                        {
                            BarcodeName = bt.name;
                        }
                        BarcodeList.Add(new NGSolutionGlobals.ADFBarcode(bt.codeType, BarcodeName, bt.textID, bt.value, bt.index, bt.barcode));
                    }
                }
                else
                {
                    throw new Exception(Properties.PelveMexRes.TheAdfVersion + ADFVersion + Properties.PelveMexRes.IsNotSupportedBy + ADFACFilePath + Properties.PelveMexRes.AdfDefinitionFile);
                }
            }
            else
            {
                throw new Exception(Properties.PelveMexRes.The + ADFACFilePath + Properties.PelveMexRes.WasNotFound);
            }
            return BarcodeList;
        }

        /// <summary>
        /// Returns the ADF Key code Groups
        /// </summary>
        /// <param name="ADFVersion"></param>
        /// <returns></returns>
        private NGSolutionGlobals.ADFKeyCodes GetADFKeyCodes(string ADFVersion)
        {
            // Builds the key code groups first, then adds each key code to the group named by its
            // action-hex-value attribute, so every referenced group must be declared in
            // ADFKeyCodeGroups.
            NGSolutionGlobals.ADFKeyCodes ADFKeyCodes = new NGSolutionGlobals.ADFKeyCodes();
            string ADFACFilePath = ADFCodecDefPath;
            if (File.Exists(ADFACFilePath))
            {
                IEnumerable<XElement> adfVersion = XElement.Load(ADFACFilePath).Elements("ADFVersion").
                    Where(c => (c.Attribute("version").Value == ADFVersion));

                if (adfVersion.Count() > 1)
                {
                    throw new Exception(Properties.PelveMexRes.TheAdfVersion + ADFVersion + Properties.PelveMexRes.HasDuplicateEntriesI_Message + ADFACFilePath + Properties.PelveMexRes.AdfDefinitionFile);
                }
                else if (adfVersion.Any())
                {
                    //Key Code Groups
                    var keyCodesGroups =
                        from item in adfVersion.First().Element("ADFKeyCodeGroups").Elements("KeyCodeGroup")
                        select new { groupID = Convert.ToInt32(item.Value, 16), textID = (int)item.Attribute("text-id"), name = item.Attribute("name").Value };

                    // Group IDs are hex text, e.g. "0A" gives group 10, and are the keys that
                    // KEYCODE actions look up.
                    foreach (var kg in keyCodesGroups)
                    {
                        String KeyCodeGroupLangResourceName = "K_" + kg.textID;
                        String KeyCodeGroupName;
                        try
                        {
                            KeyCodeGroupName = Properties.ADFCodecRes.ResourceManager.GetString(KeyCodeGroupLangResourceName);
                            if (KeyCodeGroupName == null)
                            {
                                KeyCodeGroupName = kg.name;
                            }
                        }
                        catch (Exception)
                        {
                            KeyCodeGroupName = kg.name;
                        }
                        ADFKeyCodes.AddKeyCodeGroup(kg.groupID, KeyCodeGroupName, kg.textID);
                    }

                    //Key Codes
                    var keyCodes =
                        from item in adfVersion.First().Element("KeyCodeList").Elements("KeyCode")
                        select new { name = item.Element("Name").Value, langID = (int)item.Element("Name").Attribute("text-id"), value = Convert.ToInt32(item.Element("ADFValue").Value, 16), id = (int)item.Element("KeyCodeID"), groupID = Convert.ToInt32(item.Attribute("action-hex-value").Value, 16), desc = item.Element("Description").Value, desc_LangID = (int)item.Element("Description").Attribute("text-id") };

                    string KeyCodeName;
                    string KeyCodeDescription = "";
                    // Names and descriptions are localised separately, each with its own text-id
                    // and XML fallback.
                    foreach (var kc in keyCodes)
                    {

                        String ALangResourceName = "K_" + kc.langID;
                        try
                        {
                            KeyCodeName = Properties.ADFCodecRes.ResourceManager.GetString(ALangResourceName);
                            if (KeyCodeName == null)
                            {
                                KeyCodeName = kc.name;
                            }
                        }
                        catch (Exception)
                        {
                            KeyCodeName = kc.name;
                        }
                        String ALangResourceName_Desc = "K_" + kc.desc_LangID;
                        try
                        {
                            KeyCodeDescription = Properties.ADFCodecRes.ResourceManager.GetString(ALangResourceName_Desc);
                            if (KeyCodeDescription == null)
                            {
                                KeyCodeDescription = kc.desc;
                            }
                        }
                        catch (Exception)
                        {
                            KeyCodeDescription = kc.desc;
                        }
                        // A key code whose action-hex-value names no declared group throws
                        // KeyNotFoundException; within a group, key codes are keyed by their
                        // hex-parsed ADFValue, which is what the parser compares operands against.
                        ADFKeyCodes.KeyCodeGroups[kc.groupID].AddKeyCode(kc.value, new NGSolutionGlobals.ADFKeyCode(KeyCodeName, kc.langID, kc.value, kc.id, KeyCodeDescription, kc.desc_LangID));
                    }
                }
                else
                {
                    throw new Exception(Properties.PelveMexRes.TheAdfVersion + ADFVersion + Properties.PelveMexRes.IsNotSupportedBy + ADFACFilePath + Properties.PelveMexRes.AdfDefinitionFile);
                }
            }
            else
            {
                throw new Exception(Properties.PelveMexRes.The + ADFACFilePath + Properties.PelveMexRes.WasNotFound);
            }
            return ADFKeyCodes;
        }

        /// <summary>
        /// Returns the raw text of the RuleTag element under SimpleRules, e.g. the AppendAnEnter
        /// buffer, without parsing it.
        /// </summary>
        private string GetSimpleRule(string ADFVersion, string RuleTag)
        {
            string Rule = string.Empty;
            string ADFACFilePath = ADFCodecDefPath;
            if (File.Exists(ADFACFilePath))
            {
                IEnumerable<XElement> adfVersion = XElement.Load(ADFACFilePath).Elements("ADFVersion").
                    Where(c => ((string)c.Attribute("version") == ADFVersion));

                if (adfVersion.Count() > 1)
                {
                    throw new Exception(Properties.PelveMexRes.TheAdfVersion + ADFVersion + Properties.PelveMexRes.HasDuplicateEntriesI_Message + ADFACFilePath + Properties.PelveMexRes.AdfDefinitionFile);
                }
                else if (adfVersion.Any())
                {
                    Rule = adfVersion.First().Element("SimpleRules").Element(RuleTag).Value;
                }
                else
                {
                    throw new Exception(Properties.PelveMexRes.TheAdfVersion + ADFVersion + Properties.PelveMexRes.IsNotSupportedBy + ADFACFilePath + Properties.PelveMexRes.AdfDefinitionFile);
                }
            }
            else
            {
                throw new Exception(Properties.PelveMexRes.The + ADFACFilePath + Properties.PelveMexRes.WasNotFound);
            }
            return Rule;
        }

        /// <summary>
        /// Returns the Criteria upper limits
        /// </summary>
        /// <returns></returns>
        private int GetCriteriaUpperLimit(string ADFVersion, string key)
        {
            int CodeUpperLimit = 0;
            string ADFACFilePath = ADFCodecDefPath;
            if (File.Exists(ADFACFilePath))
            {
                IEnumerable<XElement> adfVersion = XElement.Load(ADFACFilePath).Elements("ADFVersion").
                    Where(c => ((string)c.Attribute("version") == ADFVersion));

                if (adfVersion.Count() > 1)
                {
                    throw new Exception(Properties.PelveMexRes.TheAdfVersion + ADFVersion + Properties.PelveMexRes.HasDuplicateEntriesI_Message + ADFACFilePath + Properties.PelveMexRes.AdfDefinitionFile);
                }
                else if (adfVersion.Any())
                {
                    // Parsed as decimal, unlike the hex values read elsewhere in this class.
                    CodeUpperLimit = Convert.ToInt32(adfVersion.First().Element("miscellaneous").Element(key).Value);
                }
                else
                {
                    throw new Exception(Properties.PelveMexRes.TheAdfVersion + ADFVersion + Properties.PelveMexRes.IsNotSupportedBy + ADFACFilePath + Properties.PelveMexRes.AdfDefinitionFile);
                }
            }
            else
            {
                throw new Exception(Properties.PelveMexRes.The + ADFACFilePath + Properties.PelveMexRes.WasNotFound);
            }
            return CodeUpperLimit;
        }

        /// <summary>
        /// Returns the criteria conditions lists
        /// </summary>
        /// <returns></returns>
        private Dictionary<int, string> GetCriteriaConditions(string ADFVersion, string GroupTag)
        {
            // Maps each Condition's index attribute to its caption, localised through "K_" plus
            // text-id with the element text as fallback.
            Dictionary<int, string> CriteriaConditions = new Dictionary<int, string>();
            string ADFACFilePath = ADFCodecDefPath;
            if (File.Exists(ADFACFilePath))
            {
                IEnumerable<XElement> adfVersion = XElement.Load(ADFACFilePath).Elements("ADFVersion").
                    Where(c => ((string)c.Attribute("version") == ADFVersion));

                if (adfVersion.Count() > 1)
                {
                    throw new Exception(Properties.PelveMexRes.TheAdfVersion + ADFVersion + Properties.PelveMexRes.HasDuplicateEntriesI_Message + ADFACFilePath + Properties.PelveMexRes.AdfDefinitionFile);
                }
                else if (adfVersion.Any())
                {
                    // The version variable is reused to hold the Condition elements of the
                    // requested group.
                    adfVersion = adfVersion.First().Element(GroupTag).Elements("Condition");

                    string ConditionCaption;
                    foreach (var condition in adfVersion)
                    {
                        String ConditionLangResourceName = "K_" + condition.Attribute("text-id").Value;
                        try
                        {
                            ConditionCaption = Properties.ADFCodecRes.ResourceManager.GetString(ConditionLangResourceName);
                            if (ConditionCaption == null)
                            {
                                ConditionCaption = condition.Value;
                            }
                        }
                        catch (Exception)
                        {
                            ConditionCaption = condition.Value;
                        }
                        // A repeated index makes Add throw.
                        CriteriaConditions.Add((int)condition.Attribute("index"), ConditionCaption);
                    }
                }
                else
                {
                    throw new Exception(Properties.PelveMexRes.TheAdfVersion + ADFVersion + Properties.PelveMexRes.IsNotSupportedBy + ADFACFilePath + Properties.PelveMexRes.AdfDefinitionFile);
                }
            }
            else
            {
                throw new Exception(Properties.PelveMexRes.The + ADFACFilePath + Properties.PelveMexRes.WasNotFound);
            }
            return CriteriaConditions;
        }

        /// <summary>
        /// Encodes a string as a counted byte string: two hex digits for the character count, then
        /// each character's code page 1252 bytes as two hex digits; e.g. "AB" gives "024142".
        /// GetADFRuleSets reads this form back through GetStringFromHex.
        /// </summary>
        private String GetBSTRinHex(String ASCIIstr)
        {

            //ByteStreamBuffer -ASCII in HEX
            String BuffStreamASCII = ASCIIstr.Length.ToString("X2");
            try
            {
                foreach (char currChar in ASCIIstr)
                {
                    foreach (Byte CodeASCIIString in System.Text.Encoding.GetEncoding(1252).GetBytes(currChar.ToString()))
                    {
                        BuffStreamASCII += (CodeASCIIString).ToString("X2");
                    }
                }

            }
            catch (System.ArgumentOutOfRangeException)
            {
                // If encoding throws ArgumentOutOfRangeException, each character's numeric code is
                // written in hex instead.
                foreach (char currChar in ASCIIstr)
                {
                    BuffStreamASCII += Convert.ToInt32(currChar).ToString("X2");
                }
            }


            return BuffStreamASCII;
        }

        /// <summary>
        /// Reverses the byte part of GetBSTRinHex: each hex pair becomes one byte mapped through
        /// code page 1252, e.g. "4142" gives "AB". Callers strip the count prefix before calling.
        /// </summary>
        private String GetStringFromHex(String HEXstr)
        {

            // Byte Stream Buffer - the string in HEX from HEX to ASCII
            String CurrCharBuffers = "";
            try
            {
                // Expects an even number of hex digits; each pair yields one character.
                for (int charcnt = 0; charcnt < HEXstr.Length; charcnt = charcnt + 2)
                {
                    Byte HEXstrByte = Byte.Parse(HEXstr.Substring(charcnt, 2), System.Globalization.NumberStyles.HexNumber);
                    CurrCharBuffers += System.Text.Encoding.GetEncoding(1252).GetChars(new Byte[]
                {
                    HEXstrByte
                })[0]; ;
                }
            }
            catch (System.ArgumentOutOfRangeException)
            {
                // The fallback maps each byte straight to the char with the same code.
                for (int charcnt = 0; charcnt < HEXstr.Length; charcnt = charcnt + 2)
                {
                    CurrCharBuffers += ((char)Byte.Parse(HEXstr.Substring(charcnt, 2), System.Globalization.NumberStyles.HexNumber)).ToString();

                }
            }

            return CurrCharBuffers;
        }

        #endregion

        /// <summary>
        /// Holder class whose static field creates the singleton when Instance first reads it; the
        /// runtime runs this type's initialiser only once.
        /// </summary>
        private class Nested
        {
            // Explicit static constructor to tell C# compiler
            // not to mark type as beforefieldinit
            static Nested()
            {
            }

            internal static readonly ADFRuleMachine instance = new ADFRuleMachine();
        }
    }
}
