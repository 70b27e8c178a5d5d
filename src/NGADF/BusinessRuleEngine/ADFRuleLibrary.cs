namespace PelveMex
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;
    using System.Xml;
    using NGSolutionGlobals;
    using NGValidator;
    using Resources = PelveMex.Properties.PelveMexRes;

    /// <summary>
    /// Provides an abstraction over the functionality of the rule library. Rule library has the ability to save and load rule from/to xml buffer serialized file. 
    /// This file maintains remembers both criteria and action rules defined as part of the adf business process
    /// </summary>
    /// <remarks>
    /// The rule library is a text file that contains the xml buffer serialized content of adf rule data structure collection specified as part of the adf
    /// rule definition and management process. Once the user has created a rule using the adf rule definition user interface the same can be persisted 
    /// in the rule library file for the future use independent of the current rule set state of the rule machine.
    /// </remarks>
    public class ADFRuleLibrary : IADFRuleLibrary
    {
        /// <summary>
        /// Provides the file path to the rule library xml file in the local storage
        /// </summary>
        private string filePath = Resources.AdfRuleLibraryAdf_Message;

        /// <summary>
        /// Constructor for ADFRuleLibrary Obj
        /// </summary>
        private ADFRuleLibrary()
        {
        }

        /// <summary>
        /// Gets the singleton instance of the rule library
        /// </summary>
        /// <remarks>
        /// The singleton template is used to enforce only one instance of the rule library to be created within a rule engine uses based 
        /// context of the application domain
        /// </remarks>
        public static ADFRuleLibrary Instance
        {
            get
            {
                // The explicit static constructor in Nested defers creating the instance until
                // Instance is first read, and the runtime guarantees it is created once.
                return Nested.instance;
            }
        }

        /// <summary>
        /// Check-in point for exposing/setting the rule library xml file full path
        /// </summary>
        /// <remarks>
        /// It is quite possible that the ADFLibrary object is used at any point other than default file path where the default file path 
        /// may not exist and the user needs to specify an explict file path to save/load/delete rules
        /// </remarks>
        public string LibraryPath
        {
            // The default path comes from a resource string; a relative value resolves against the
            // current working directory.
            get
            {
                return this.filePath;
            }

            set
            {
                // No check is made here; a bad path surfaces only when a load, save or copy is
                // attempted.
                this.filePath = value;
            }
        }

        /// <summary>
        /// Checks whether if a file by name fileName exists and if so, depending upon the user switch overwrite, whether to overwrite the existing file or save it with a new name
        /// </summary>
        /// <param name="fileName">
        /// The input file name including its absolute path in the local file system
        /// </param>
        /// <param name="overwrite">
        /// User switch specifying whether to overwritten an existing file
        /// </param>
        /// <returns>
        /// The file name that could be used to save the file where fileName is blindly accepted if the file doesn't exist
        /// </returns>
        private string FileExistenceCheck(string fileName, bool overwrite)
        {
            System.IO.FileInfo fileInfo = new FileInfo(fileName);
            // With overwrite set, the existing file is deleted here, before the caller has written
            // anything new.
            if (fileInfo.Exists & overwrite)
            {
                File.Delete(fileName);
                return fileName;
            }
            else if (fileInfo.Exists)
            {
                // Twelve digits, month-day-year then 24-hour hour-minute-second, are inserted
                // before the extension. Two calls within the same second produce the same name.
                string currentTimeStamp = DateTime.Now.ToString("MMddyyHHmmss");
                string updatedfileName = Path.GetFileNameWithoutExtension(fileName) + currentTimeStamp + Path.GetExtension(fileName);
                return Path.Combine(fileInfo.DirectoryName, updatedfileName);
            }
            else
            {
                // File doesn't exist, save now
                return fileName;
            }
        }

        /// <summary>
        /// Gets the collection of ADF rules that are persisted in the rule library
        /// </summary>
        /// <param name="filePath">
        /// The full path of the rule library xml file
        /// </param>
        /// <returns>
        /// List of ADF rules which is null is the rule library is empty;exception is thrown otherwise
        /// </returns>
        /// <exception cref="ADFRuleLibraryLoadingFailedException">
        /// An exception of type RuleLibraryLoadingFailedException that wraps on exceptions that are caught is thrown
        /// </exception>
        public List<ADFRule> GetADFRuleLibrary(string filePath)
        {
            List<ADFRule> adfRuleLibrary = new List<ADFRule>();
            XmlDocument ruleLibraryDoc = new XmlDocument();
            // With no resolver, external entities and DTD references in the file are not fetched.
            ruleLibraryDoc.XmlResolver = null;
            try
            {
                if (File.Exists(filePath))
                {
                    string libraryBuffer = File.ReadAllText(filePath);
                    ruleLibraryDoc.LoadXml(libraryBuffer);
                    XmlElement ruleLibraryRootNode = ruleLibraryDoc.DocumentElement;

                    if (ruleLibraryRootNode.LocalName != "ADFRuleLibrary")
                    {
                        throw new ADFRuleLibraryLoadingFailedException(Resources.InvalidAdfrulelibrar_Message);
                    }
                    else if (ruleLibraryRootNode.Attributes["version"].Value != "1.0")
                    {
                        throw new ADFRuleLibraryLoadingFailedException(Resources.VersionMismatch);
                    }
                    else
                    {
                        // GetElementsByTagName matches library elements at any depth below the
                        // root, not just direct children.
                        XmlNodeList libraryRootNodes = ruleLibraryRootNode.GetElementsByTagName("library");
                        if (libraryRootNodes.Count < 1)
                        {
                            // A root with no library element yields an empty list, not null.
                            return adfRuleLibrary;
                        }
                        else
                        {
                            foreach (System.Xml.XmlNode libraryRootNode in libraryRootNodes)
                            {
                                // Each library element is parsed with its own global data built
                                // from its version attribute.
                                ADFGlobalData libraryGlobalData = ADFRuleMachine.Instance.InitialiseADF(libraryRootNode.Attributes["version"].Value);
                                // The per-rule and total memory limits are raised before
                                // GetADFRuleSets runs, so the stored buffer is parsed against
                                // these values rather than the ones InitialiseADF set.
                                libraryGlobalData.ActionMemoryPerRuleMax = 200;
                                libraryGlobalData.CriteriaMemoryPerRuleMax = 200;
                                libraryGlobalData.TotalMemory = int.MaxValue;
                                libraryGlobalData.TotalADFMemoryLeft = int.MaxValue;
                                Dictionary<int, ADFRuleSet> libraryRuleSets = ADFRuleMachine.Instance.GetADFRuleSets(libraryRootNode.SelectSingleNode("adf-buffer").InnerText + " ", ref libraryGlobalData);

                                XmlNodeList ruleNodes = libraryRootNode.SelectNodes("rule-names/*");
                                int ruleIndex = 0;
                                // Names are matched to rules by position. Rules beyond the stored
                                // names become Untitled, and surplus names are ignored. Only rule
                                // set 0 is read; if it is absent the lookup throws and the general
                                // catch wraps it.
                                foreach (ADFRule aRule in libraryRuleSets[0].Rules)
                                {
                                    if (ruleNodes.Count >= (ruleIndex + 1))
                                    {
                                        aRule.Name = ruleNodes[ruleIndex].InnerText;
                                        ruleIndex++;
                                    }
                                    else
                                    {
                                        aRule.Name = Resources.Untitled;
                                    }
                                }

                                adfRuleLibrary.AddRange(libraryRuleSets[0].Rules);
                            }
                        }
                    }
                }
                else
                {
                    throw new ADFRuleLibraryLoadingFailedException(Resources.TheFile + filePath + " " + Resources.DoesNotExistPleaseC_Message);
                }
            }
            catch (ADFRuleLibraryLoadingFailedException loadTrapper)
            {
                // This method returns a list or throws; it never hands back null.
                adfRuleLibrary = null;
                // Loading failures are wrapped once more, carrying the inner message and stack
                // trace in the new message.
                throw new ADFRuleLibraryLoadingFailedException(Resources.LibraryLoadingFailed_Message + " " + loadTrapper.Message + "\n" + loadTrapper.StackTrace, loadTrapper);
            }
            catch (Exception exLoadingTrapper)
            {
                adfRuleLibrary = null;
                throw new ADFRuleLibraryLoadingFailedException(Resources.UnknownExceptionOccu_Message + " " + exLoadingTrapper.Message + "\n" + exLoadingTrapper.StackTrace, exLoadingTrapper);
            }

            return adfRuleLibrary;
        }

        /// <summary>
        /// Gets the rule library, containing persisted rules
        /// </summary>
        /// <returns>
        /// Returns the collection of persisted ADF rules in the rule library; return null otherwise
        /// </returns>
        public List<ADFRule> GetADFRuleLibrary()
        {
            // Reads from whatever LibraryPath holds at the moment of the call.
            return this.GetADFRuleLibrary(this.LibraryPath);
        }

        /// <summary>
        /// Save the rule in the rule library after marshalling the collection of ADF rules as a buffer and serializing the same into a file
        /// </summary>
        /// <param name="RuleToSave">
        /// Collection of ADF rules to be saved in the rule library file
        /// </param>
        /// <returns>
        /// Returns true if the rules have been successfully saved in the rule library; otherwise returns false
        /// </returns>
        public bool SaveRuleLibrary(List<ADFRule> RuleToSave)
        {
            bool saveResult = false;
            string libraryFilePath = this.LibraryPath;
            try
            {
                // Writes to LibraryPath, so the library file is replaced by exactly the given
                // rules.
                this.ExportToFile(RuleToSave, libraryFilePath);
                saveResult = true;
            }
            catch (IOException ioTrapper)
            {
                throw ioTrapper;
            }
            catch (IndexOutOfRangeException indexTrapper)
            {
                saveResult = false;
                throw new SaveRuleToLibraryFailedException(Resources.SavingRulesToLibrary_Message + indexTrapper.Message + "\n" + indexTrapper.StackTrace, indexTrapper);
            }
            catch (SaveRuleToLibraryFailedException savefailTrapper)
            {
                saveResult = false;
                throw new SaveRuleToLibraryFailedException(Resources.SavingRulesToLibrary_Message + savefailTrapper.Message + "\n" + savefailTrapper.StackTrace, savefailTrapper.InnerException);
            }
            catch (Exception exSaveTrapper)
            {
                saveResult = false;
                throw new SaveRuleToLibraryFailedException(Resources.UnknownExceptionOccu_Message + " " + exSaveTrapper.Message + "\n" + exSaveTrapper.StackTrace, exSaveTrapper);
            }

            return saveResult;
        }

        /// <summary>
        /// Imports the rule from a rule library at a given path specified by FilePath and save it in the rule library of the current rule machine
        /// </summary>
        /// <param name="FilePath">
        /// The full path of the file for importing
        /// </param>
        /// <param name="Overwrite">
        /// User switch to specify whether to overwrite the current rule library with the imported rules
        /// </param>
        /// <returns>
        /// Returns true if the import was successful; otherwise returns false
        /// </returns>
        public bool ImportFromFile(string FilePath, bool Overwrite)
        {
            bool importStatus = false;
            List<ADFRule> currentRuleLibrary = new List<ADFRule>();
            try
            {
                // The current library must already exist; otherwise the FileNotFoundException is
                // wrapped as an import failure below.
                if (!File.Exists(this.LibraryPath))
                {
                    throw new FileNotFoundException(Resources.File + " " + this.LibraryPath + " " + Resources.NotFound);
                }

                currentRuleLibrary = this.GetADFRuleLibrary(this.LibraryPath);

                // The imported file is loaded once; a load failure aborts the import before
                // anything is saved.
                foreach (ADFRule aRule in this.GetADFRuleLibrary(FilePath))
                {
                    if (Overwrite)
                    {
                        // Overwrite replaces only the first rule with the same name, and the
                        // imported rule is appended at the end rather than taking the old
                        // position.
                        int indexofRule = -1;
                        for (int ruleIndex = 0; ruleIndex < currentRuleLibrary.Count; ruleIndex++)
                        {
                            if (currentRuleLibrary[ruleIndex].Name == aRule.Name)
                            {
                                indexofRule = ruleIndex;
                                break;
                            }
                        }

                        if (indexofRule >= 0)
                        {
                            currentRuleLibrary.RemoveAt(indexofRule);
                        }

                        currentRuleLibrary.Add(aRule);
                    }
                    else
                    {
                        // Names are made unique against the list as it grows, so two imported
                        // rules with the same name also end up distinct.
                        aRule.Name = this.GetNewADFRuleName(aRule.Name, currentRuleLibrary);
                        currentRuleLibrary.Add(aRule);
                    }
                }

                // Nothing reaches disk until every imported rule has been merged.
                importStatus = this.SaveRuleLibrary(currentRuleLibrary);
            }
            catch (FileNotFoundException fileTrapper)
            {
                importStatus = false;
                throw new ImportFromFileFailedException(Resources.ImportFromFileFailed_Message + fileTrapper.Message + "\n" + fileTrapper.StackTrace, fileTrapper);
            }
            catch (ImportFromFileFailedException importTrapper)
            {
                importStatus = false;
                throw new ImportFromFileFailedException(Resources.ImportFromTheFileFai_Message + " " + importTrapper.Message + "\n" + importTrapper.StackTrace, importTrapper.InnerException);
            }
            catch (Exception exImportTrapper)
            {
                importStatus = false;
                throw new ImportFromFileFailedException(Resources.UnknownExceptionOccu_Message + " " + exImportTrapper.Message + "\n" + exImportTrapper.StackTrace, exImportTrapper);
            }

            return importStatus;
        }

        /// <summary>
        /// Export a collection of rules to an external file specified by the full path since FilePath
        /// </summary>
        /// <param name="RulesToSave">
        /// Collection of ADF rules to be saved in the file
        /// </param>
        /// <param name="FilePath">
        /// The full path of the file
        /// </param>
        /// <returns>
        /// Returns true if the file save operation has been successful; returns false otherwise
        /// </returns>
        public bool ExportToFile(List<ADFRule> RulesToSave, string FilePath)
        {
            try
            {
                // Create collections to store marshalled rule buffer of each rule set
                Dictionary<string, string> ruleSetMarshalledBufferCollection = new Dictionary<string, string>();
                Dictionary<string, List<string>> ruleSetMarshalledNameListCollection = new Dictionary<string, List<string>>();

                Dictionary<string, List<ADFRule>> ruleSetVersionWiseRules = new Dictionary<string, List<ADFRule>>();
                foreach (ADFRule ruleToSave in RulesToSave)
                {
                    // Rules are grouped by GlobalData.Version, keeping their order within each
                    // group; a null Version makes the dictionary throw.
                    if (ruleSetVersionWiseRules.ContainsKey(ruleToSave.GlobalData.Version) == false)
                    {
                        ruleSetVersionWiseRules.Add(ruleToSave.GlobalData.Version, new List<ADFRule>());
                    }

                    ruleSetVersionWiseRules[ruleToSave.GlobalData.Version].Add(ruleToSave);
                }

                // There could be multiple rule sets with multiple version categories
                foreach (var ruleSetVersion in ruleSetVersionWiseRules.Values)
                {
                    // Rules of one version are marshalled in chunks of at most 100 per rule set.
                    // For example, 250 rules give passes 0, 1 and 2 with ranges starting at 0, 100
                    // and 200 and counts 100, 100 and 50.
                    for (int ruleSetIndex = 0; ruleSetIndex <= (ruleSetVersion.Count / 100); ruleSetIndex++)
                    {
                        // Every chunk of a group reuses the global data of the group's first rule,
                        // which is sound only because all rules here share one Version string.
                        ADFGlobalData ruleSetGlobalData = ruleSetVersion[0].GlobalData;
                        Dictionary<int, ADFRuleSet> ruleSet = new Dictionary<int, ADFRuleSet>();
                        ruleSet.Add(0, new ADFRuleSet(0, Resources.Default, ref ruleSetGlobalData));
                        // The count is 100 while more rules lie beyond the next boundary;
                        // otherwise it is whatever remains after ruleSetIndex * 100.
                        ruleSet[0].Rules = ruleSetVersion.GetRange((ruleSetIndex * 100), ruleSetVersion.Count > ((ruleSetIndex + 1) * 100) ? 100 : ruleSetVersion.Count - (ruleSetIndex * 100));

                        string ruleSetBuffer = ADFRuleMachine.Instance.GetADFBuffer(ruleSet, NGSolutionGlobals.GlobalEnumerations.ADFBufferType.NGSettingCode);

                        // The key is the version padded to six characters, then "-" and the chunk
                        // index, so version "1.0" chunk 0 gives "1.0   -0". Each version and chunk
                        // pair must be unique or Add throws.
                        ruleSetMarshalledBufferCollection.Add(ruleSetVersion[0].GlobalData.Version.PadRight(6) + "-" + ruleSetIndex.ToString(), ruleSetBuffer);
                        ruleSetMarshalledNameListCollection.Add(ruleSetVersion[0].GlobalData.Version.PadRight(6) + "-" + ruleSetIndex.ToString(), new List<string>(ruleSet[0].Rules.Select(rule => rule.Name)));
                    }
                }

                // The file is opened only once every rule is marshalled, so a failure keeps its old content
                string savePath = this.FileExistenceCheck(FilePath, true);
                // FileMode.Create truncates or creates the target file.
                FileStream exportFile = new FileStream(savePath, FileMode.Create);

                // XML dom serialisation methods
                Xmlwrite.XMLDomMethodSerialize(exportFile, ruleSetMarshalledBufferCollection, ruleSetMarshalledNameListCollection);
                // The method's result is whatever Validator.AddSelfHash reports for the written
                // file.
                return Validator.AddSelfHash(savePath);
            }
            // File handle may go for a toss
            catch (IOException ioTrapper)
            {
                throw ioTrapper;
            }
            
            catch (IndexOutOfRangeException indexTrapper)
            {
                throw new ExportToFileFailedException(Resources.ExportToFileFailed + indexTrapper.Message + "\n" + indexTrapper.StackTrace, indexTrapper);
            }
            catch (SaveRuleToLibraryFailedException saveTrapper)
            {
                throw new ExportToFileFailedException(Resources.ExportToFileFailed + saveTrapper.Message + "\n" + saveTrapper.StackTrace, saveTrapper);
            }
            catch (ExportToFileFailedException exportTrapper)
            {
                throw new ExportToFileFailedException(Resources.ExportToFileFailed + exportTrapper.Message + "\n" + exportTrapper.StackTrace, exportTrapper);
            }
            catch (Exception exTrapper)
            {
                throw new ExportToFileFailedException(Resources.UnknownExceptionOccu_Message + " " + exTrapper.Message + "\n" + exTrapper.StackTrace, exTrapper);
            }
        }

        /// <summary>
        /// Exports the rule library to the specific file name provided
        /// </summary>
        /// <param name="FilePath">
        /// The full path and file name of the file that the rule library is being exported
        /// </param>
        /// <param name="choice">
        /// User switch specifying whether to overwrite the existing file
        /// </param>
        /// <returns>
        /// Returns true if the file export succeeded; returns false otherwise
        /// </returns>
        public bool ExportLibraryToFile(string FilePath, bool choice)
        {
            bool exportStatus = false;
            try
            {
                FileInfo libExportFile = new FileInfo(this.LibraryPath);
                if (choice)
                {
                    // With choice set, CopyTo replaces an existing target.
                    libExportFile.CopyTo(FilePath, choice);
                }
                else
                {
                    // Without choice, a taken name is swapped for a timestamped one; CopyTo still
                    // throws if that name exists too.
                    string savePath = this.FileExistenceCheck(FilePath, false);
                    libExportFile.CopyTo(savePath, choice);
                }

                exportStatus = true;
            }
            catch (ExportLibraryToFileFailedException exportTrapper)
            {
                exportStatus = false;
                throw new ExportLibraryToFileFailedException(Resources.ExportLibraryToFileF_Message + " " + exportTrapper.Message + "\n" + exportTrapper.StackTrace, exportTrapper.InnerException);
            }
            catch (Exception ex)
            {
                exportStatus = false;
                throw new ExportLibraryToFileFailedException(Resources.UnknownExceptionOccu_Message + " " + ex.Message + "\n" + ex.StackTrace, ex);
            }

            return exportStatus;
        }

        /// <summary>
        /// Deletes the ADF rule from the rule library
        /// </summary>
        /// <param name="RulesToDelete">
        /// The collection of rules to be deleted
        /// </param>
        /// <returns>
        /// Returns true if the rule deletion was successful; returns false otherwise
        /// </returns>
        public bool DeleteRuleFromLibrary(List<ADFRule> RulesToDelete)
        {
            bool deleteResult = false;
            try
            {
                // An empty request is rejected as IndexOutOfRangeException so the catch below
                // reports it as a delete failure.
                if (RulesToDelete.Count == 0)
                {
                    throw new IndexOutOfRangeException(Resources.ZeroRulesEnteredToDe_Message);
                }

                List<ADFRule> nonDeletedRules = new List<ADFRule>();
                List<ADFRule> rulesInLibrary = new List<ADFRule>();

                // Several rules may have the same name, so the first of them goes for each rule to delete
                foreach (ADFRule ruleFromLibrary in this.GetADFRuleLibrary())
                {
                    rulesInLibrary.Add(ruleFromLibrary);
                }

                foreach (ADFRule removeRules in RulesToDelete)
                {
                    // Rules are matched by name only; any other difference between rules is
                    // ignored.
                    int indexofRule = rulesInLibrary.FindIndex(ruleInLibrary => ruleInLibrary.Name == removeRules.Name);
                    if (indexofRule >= 0)
                    {
                        rulesInLibrary.RemoveAt(indexofRule);
                    }
                    else
                    {
                        // One unknown name aborts the whole delete before anything is saved; the
                        // general catch wraps this exception again.
                        throw new DeleteRuleFromLibraryFailedException(Resources.The + removeRules.Name + Resources.DoesNotExistInTheLib_Message);
                    }
                }

                foreach (ADFRule ruleInLibrary in rulesInLibrary)
                {
                    nonDeletedRules.Add(ruleInLibrary);
                }

                // The library file is rewritten with the remaining rules, so deleting every rule
                // leaves an empty library.
                deleteResult = this.SaveRuleLibrary(nonDeletedRules);

                if (!deleteResult)
                {
                    throw new SaveRuleToLibraryFailedException(Resources.SavingRuleToTheLibra_Message);
                }
            }
            catch (IndexOutOfRangeException indexTrapper)
            {
                deleteResult = false;
                throw new DeleteRuleFromLibraryFailedException(Resources.DeletionOfRulesFromT_Message + " " + indexTrapper.Message + "\n" + indexTrapper.StackTrace, indexTrapper);
            }
            catch (ADFRuleLibraryLoadingFailedException loadingTrapper)
            {
                deleteResult = false;
                throw new DeleteRuleFromLibraryFailedException(Resources.DeletionOfRulesFromT_Message + " " + loadingTrapper.Message + "\n" + loadingTrapper.StackTrace, loadingTrapper);
            }
            catch (SaveRuleToLibraryFailedException saveTrapper)
            {
                deleteResult = false;
                throw new DeleteRuleFromLibraryFailedException(Resources.DeletionOfRulesFromT_Message + " " + saveTrapper.Message + "\n" + saveTrapper.StackTrace, saveTrapper.InnerException);
            }
            catch (Exception exTrapper)
            {
                deleteResult = false;
                throw new DeleteRuleFromLibraryFailedException(Resources.UnknownExceptionOccu_Message + " " + exTrapper.Message + "\n" + exTrapper.StackTrace, exTrapper);
            }

            return deleteResult;
        }

        /// <summary>
        /// Generates a meaning full and sample name for a new rule
        /// </summary>
        /// <param name="Name">
        /// User supplied preception of the name of the rule
        /// </param>
        /// <param name="SourceRuleList">
        /// Existing names of the rules
        /// </param>
        /// <returns>
        /// Returns a new rule name based on the current context
        /// </returns>
        public string GetNewADFRuleName(string Name, List<ADFRule> SourceRuleList)
        {
            // A blank or whitespace name becomes the NewRule resource; a null name throws.
            if (Name.Trim() == "")
            {
                Name = Resources.NewRule;
            }

            string newName = Name;
            bool nameExists = true;
            int newNameCounter = 0;

            // A numeric suffix after the last underscore is stripped before probing, so "Scan_3"
            // restarts from "Scan". The underscore must lie beyond index 1, so "A_2" is kept
            // whole, and a suffix of 0 or non-digits leaves the name as it is.
            if (Name.LastIndexOf('_') > 1 && Name.LastIndexOf('_') + 1 < Name.Length)
            {
                int.TryParse(Name.Substring(Name.LastIndexOf('_') + 1), out newNameCounter);
                if (newNameCounter > 0)
                {
                    Name = Name.Substring(0,Name.LastIndexOf('_'));
                }
            }

            // Candidates are the base name, then "_1" up to "_Count", so "Scan" with "Scan" and
            // "Scan_1" taken yields "Scan_2".
            for (int nameSuffix = 0; nameSuffix <= SourceRuleList.Count; nameSuffix++)
            {
                nameExists = true;
                newName = Name + ((nameSuffix == 0) ? "" : "_" + nameSuffix.ToString());
                
                // If no rule has this name then the list is free else go on to the next iteration
                if (SourceRuleList.Count((ADFRule n) => { return n.Name == newName; }) == 0)
                {
                    nameExists = false;
                    break;
                }
            }

            if (!nameExists)
            {
                return newName;
            }

            return newName + "_" + DateTime.Now.ToString("mmssffffff");
        }

        /// <summary>
        /// Nested class that is responsible for creating singleton instance of the ADF rule library
        /// </summary>
        private class Nested
        {
            /// <summary>
            /// An instance of the ADF rule library object
            /// </summary>
            internal static readonly ADFRuleLibrary instance = new ADFRuleLibrary();

            /// <summary>
            /// Explicit static constructor so the instance is created lazily
            /// </summary>
            static Nested()
            {
            }
        }
    }
}
