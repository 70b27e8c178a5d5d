/*
 * Decodes an ADF buffer given on the command line into rule sets, using the codec definition
 * beside the executable and the rule library path, then names the first set's rules and appends
 * them to the library. It prints each rule's criteria and actions, then the rule sets encoded back
 * as hex with and without spaces. Finally it saves the library and lists its rule names.
 */
namespace ADFExample
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using NGSolutionGlobals;
    using PelveMex;

    /// <summary>
    /// Parses an ADF buffer, prints its rules and the buffers built back from them, and saves the rules to a rule library
    /// </summary>
    public class Program
    {
        /// <summary>
        /// Usage: ADFExample library-file adf-buffer
        /// </summary>
        public static int Main(string[] args)
        {
            ADFRuleMachine.Instance.ADFCodecDefPath = Path.Combine(AppContext.BaseDirectory, "ADFCodecDef.xml");
            ADFRuleMachine.Instance.ADFLibraryPath = args[0];
            ADFGlobalData globalData = ADFRuleMachine.Instance.InitialiseADF("1.0");

            Dictionary<int, ADFRuleSet> ruleSets;
            try
            {
                // A buffer that fails to parse prints the exception message and exits with 1
                // before the library is touched.
                ruleSets = ADFRuleMachine.Instance.GetADFRuleSets(args[1], ref globalData);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
                return 1;
            }

            // A library file that does not exist yet starts as an empty list.
            List<ADFRule> library = File.Exists(args[0]) ? ADFRuleMachine.Instance.GetADFRuleLibrary() : new List<ADFRule>();
            // Only the rule set at key 0 is read; a result without that key throws
            // KeyNotFoundException.
            foreach (ADFRule rule in ruleSets[0].Rules)
            {
                // Each rule is named before it is added, so every later name is chosen against the
                // rules named so far.
                rule.Name = ADFRuleLibrary.Instance.GetNewADFRuleName("Rule", library);
                library.Add(rule);
                Console.WriteLine(rule.Name + ": barcodes " + string.Join(",", rule.SelectedBarcodes.Select(b => b.CodeType)) + "; length " + rule.BarcodeLength
                    + "; string \"" + rule.StringToMatch + "\" at " + rule.StringToMatchPosition);
                foreach (ADFAction action in rule.ADFActions)
                {
                    // BYTE actions print their value as two hex digits, so 13 gives "0D"; other
                    // actions print each current string in quotes.
                    string value = action.ValueType == "BYTE" ? action.CurrentValue.ToString("X2") : string.Join(" ", action.CurrentStringValueList.Select(s => "\"" + s + "\""));
                    Console.WriteLine("  action " + action.ADFValue.ToString("X2") + " " + action.DataType + " " + value);
                }
            }

            Console.WriteLine("Hex: " + ADFRuleMachine.Instance.GetADFBuffer(ruleSets, GlobalEnumerations.ADFBufferType.Hex));
            Console.WriteLine("HexNoSpace: " + ADFRuleMachine.Instance.GetADFBuffer(ruleSets, GlobalEnumerations.ADFBufferType.HexNoSpace));
            ADFRuleMachine.Instance.SaveRuleToLibrary(library);
            // The library is read back after saving.
            Console.WriteLine("Library: " + string.Join(", ", ADFRuleMachine.Instance.GetADFRuleLibrary().Select(r => r.Name)));
            return 0;
        }
    }
}
