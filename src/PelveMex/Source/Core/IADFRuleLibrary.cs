/*
 * Declares what a rule library offers over lists of ADFRule: reading the rules, with or without a
 * file path, and importing, deleting, saving and exporting them, each reporting success as a bool.
 */
using System.Security;
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.XPath;
using NGSolutionGlobals;

namespace PelveMex
{
    internal interface IADFRuleLibrary
    {
        string LibraryPath { get; set; }
        List<ADFRule> GetADFRuleLibrary();
        List<ADFRule> GetADFRuleLibrary(string filePath);
        bool ImportFromFile(string FilePath, bool Overwrite);
        bool DeleteRuleFromLibrary(List<ADFRule> RulesToDelete);
        /// <summary>
        /// Unlike ImportFromFile's Overwrite, the meaning of choice is not given by the signature;
        /// it is left to the implementing class.
        /// </summary>
        bool ExportLibraryToFile(string FilePath, bool choice);
        bool SaveRuleLibrary(List<ADFRule> RuleToSave);
        bool ExportToFile(List<ADFRule> RulesToSave, string FilePath);
    }
}
