/*
 * Exercises the rule library file through the ADFRuleMachine and ADFRuleLibrary singletons:
 * saving, loading, deleting, importing, exporting and naming rules. Each test gets its own temp
 * folder, and its library.adf path is set on the machine before the version 1.0 data loads.
 * Dispose deletes the folder afterwards. Every rule holds a single KEYCODE action. Names turns a
 * loaded list into "name:key" strings, so one comparison checks order, names and key values
 * together.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NGSolutionGlobals;
using PelveMex;
using PelveMex.Properties;
using Xunit;

namespace PelveMex.Tests
{
    public class RuleLibraryTests : IDisposable
    {
        /// <summary>
        /// A GUID folder per test class instance keeps each test's library and exports apart.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        private readonly string libraryPath;
        private ADFGlobalData data;

        public RuleLibraryTests()
        {
            Directory.CreateDirectory(this.folder);
            // Only the path is set here; the file exists only once a test saves or writes it,
            // which the null case at the end relies on.
            this.libraryPath = Path.Combine(this.folder, "library.adf");
            ADFRuleMachine.Instance.ADFCodecDefPath = CodecDefinitionTests.CodecDefPath;
            ADFRuleMachine.Instance.ADFLibraryPath = this.libraryPath;
            this.data = ADFRuleMachine.Instance.InitialiseADF("1.0");
        }

        public void Dispose()
        {
            // The recursive delete also removes exports and copies written beside the library.
            Directory.Delete(this.folder, true);
        }

        /// <summary>
        /// A rule that sends a key, named by its name
        /// </summary>
        private ADFRule Rule(string name, int key)
        {
            // Tests that match by name only pass key 0.
            ADFRule rule = new ADFRule(ref this.data) { Name = name };
            ADFAction action = this.data.ActionLibrary.ActionListUngrouped.Single(a => a.DataType == "KEYCODE").Clone();
            action.SetCurrentValue(key);
            rule.AddAction(action);
            return rule;
        }

        private static string[] Names(List<ADFRule> rules)
        {
            // Single throws unless a loaded rule has exactly one action, so the strings also show
            // that actions survive the save.
            return rules.Select(r => r.Name + ":" + r.ADFActions.Single().CurrentValue).ToArray();
        }

        [Fact]
        public void SavedRulesLoadBackWithTheirNames()
        {
            Assert.True(ADFRuleMachine.Instance.SaveRuleToLibrary(new List<ADFRule> { this.Rule("Enter", 0x0D), this.Rule("Tab", 0x09) }));

            Assert.Equal(new[] { "Enter:13", "Tab:9" }, Names(ADFRuleMachine.Instance.GetADFRuleLibrary()));
            // Reading the file directly through ADFRuleLibrary with its path gives the same list
            // as the machine.
            Assert.Equal(new[] { "Enter:13", "Tab:9" }, Names(ADFRuleLibrary.Instance.GetADFRuleLibrary(this.libraryPath)));

            // A save that fails to marshal its rules keeps the library as it was
            ADFRule unset = new ADFRule(ref this.data) { Name = "Send" };
            // This STRING action has no string set, so marshalling fails, the save throws and the
            // line after shows the file unchanged.
            unset.AddAction(this.data.ActionLibrary.ActionListUngrouped.Single(a => a.DataType == "STRING").Clone());
            Assert.Throws<SaveRuleToLibraryFailedException>(() => ADFRuleMachine.Instance.SaveRuleToLibrary(new List<ADFRule> { unset }));
            Assert.Equal(new[] { "Enter:13", "Tab:9" }, Names(ADFRuleMachine.Instance.GetADFRuleLibrary()));
        }

        [Fact]
        public void ARuleWithoutANameLoadsUntitled()
        {
            // The buffer holds two rules but only one rule-name. Names go by position: the first
            // rule takes "Tab" and the second loads as Untitled.
            File.WriteAllText(this.libraryPath, "<ADFRuleLibrary version=\"1.0\"><library version=\"1.0\"><adf-buffer>0x02 0x08 0x11 0xF3 0x20 0x9E 0x08 0x11 0xF3 0x20 0xDE</adf-buffer><rule-names><rule-name>Tab</rule-name></rule-names></library></ADFRuleLibrary>");

            Assert.Equal(new[] { "Tab:9", PelveMexRes.Untitled + ":13" }, Names(ADFRuleMachine.Instance.GetADFRuleLibrary()));
        }

        [Fact]
        public void DeleteRemovesTheNamedRulesOnly()
        {
            // Two rules share the name Tab, with keys 9 and 27.
            ADFRuleMachine.Instance.SaveRuleToLibrary(new List<ADFRule> { this.Rule("Enter", 0x0D), this.Rule("Tab", 0x09), this.Rule("Escape", 0x1B), this.Rule("Tab", 0x1B) });

            // Of two rules with the same name, one goes at a time
            Assert.True(ADFRuleMachine.Instance.DeleteRuleFromLibrary(new List<ADFRule> { this.Rule("Tab", 0) }));
            // Deletion matches by name, not key, so the first Tab (key 9) goes even though key 0
            // was passed.
            Assert.Equal(new[] { "Enter:13", "Escape:27", "Tab:27" }, Names(ADFRuleMachine.Instance.GetADFRuleLibrary()));
            Assert.True(ADFRuleMachine.Instance.DeleteRuleFromLibrary(new List<ADFRule> { this.Rule("Tab", 0) }));
            Assert.Equal(new[] { "Enter:13", "Escape:27" }, Names(ADFRuleMachine.Instance.GetADFRuleLibrary()));

            // An empty list throws, and so does a name no longer in the library; the count that
            // follows shows neither failure removed anything.
            Assert.Throws<DeleteRuleFromLibraryFailedException>(() => ADFRuleMachine.Instance.DeleteRuleFromLibrary(new List<ADFRule>()));
            Assert.Throws<DeleteRuleFromLibraryFailedException>(() => ADFRuleMachine.Instance.DeleteRuleFromLibrary(new List<ADFRule> { this.Rule("Tab", 0) }));
            Assert.Equal(2, ADFRuleMachine.Instance.GetADFRuleLibrary().Count);
        }

        [Fact]
        public void ImportReplacesOrRenamesTheRulesOfTheSameName()
        {
            string importPath = Path.Combine(this.folder, "import.adf");
            // The import file holds Enter and Escape, both with key 27.
            ADFRuleMachine.Instance.ExportToFile(new List<ADFRule> { this.Rule("Enter", 0x1B), this.Rule("Escape", 0x1B) }, importPath);
            ADFRuleMachine.Instance.SaveRuleToLibrary(new List<ADFRule> { this.Rule("Enter", 0x0D), this.Rule("Tab", 0x09) });

            Assert.True(ADFRuleMachine.Instance.ImportFromFile(importPath, false));
            // Without replacing, the clashing Enter is added as Enter_1 and Escape keeps its name,
            // both after the existing rules.
            Assert.Equal(new[] { "Enter:13", "Tab:9", "Enter_1:27", "Escape:27" }, Names(ADFRuleMachine.Instance.GetADFRuleLibrary()));

            Assert.True(ADFRuleMachine.Instance.ImportFromFile(importPath, true));
            // With replacing, the old Enter:13 and Escape:27 leave their places and the imported
            // ones follow at the end. Enter_1 stays because its name differs.
            Assert.Equal(new[] { "Tab:9", "Enter_1:27", "Enter:27", "Escape:27" }, Names(ADFRuleMachine.Instance.GetADFRuleLibrary()));

            ADFRuleMachine.Instance.ADFLibraryPath = Path.Combine(this.folder, "missing.adf");
            // With the library path on a file that doesn't exist, the import throws
            // ImportFromFileFailedException.
            Assert.Throws<ImportFromFileFailedException>(() => ADFRuleMachine.Instance.ImportFromFile(importPath, true));
        }

        [Fact]
        public void AnExportedRuleFileCarriesItsHashAndLoadsBack()
        {
            string exportPath = Path.Combine(this.folder, "export.adf");

            Assert.True(ADFRuleMachine.Instance.ExportToFile(new List<ADFRule> { this.Rule("Enter", 0x0D), this.Rule("Tab", 0x09) }, exportPath));

            // The export ends with the closing hash comment: SHA-256 gives 32 bytes, which
            // Convert.ToHexString writes as 64 uppercase hex digits.
            Assert.Matches("<!--[0-9A-F]{64}-->$", File.ReadAllText(exportPath));
            // The file still loads with the hash comment after its root element.
            Assert.Equal(new[] { "Enter:13", "Tab:9" }, Names(ADFRuleLibrary.Instance.GetADFRuleLibrary(exportPath)));
        }

        [Fact]
        public void ExportLibraryOverwritesOrCopiesBesideTheFile()
        {
            ADFRuleMachine.Instance.SaveRuleToLibrary(new List<ADFRule> { this.Rule("Enter", 0x0D), this.Rule("Tab", 0x09) });
            string outFolder = Directory.CreateDirectory(Path.Combine(this.folder, "out")).FullName;
            string exportPath = Path.Combine(outFolder, "lib.adf");
            // The "old" content makes an overwrite visible.
            File.WriteAllText(exportPath, "old");

            Assert.True(ADFRuleMachine.Instance.ExportLibraryToFile(exportPath, true));
            // Overwriting copies the library file exactly.
            Assert.Equal(File.ReadAllText(this.libraryPath), File.ReadAllText(exportPath));

            Assert.True(ADFRuleMachine.Instance.ExportLibraryToFile(exportPath, false));
            // Without overwriting, the old file stays and exactly one new file appears beside it,
            // named lib plus 12 digits.
            string copy = Directory.GetFiles(outFolder).Single(f => f != exportPath);
            Assert.Matches(@"lib\d{12}\.adf$", copy);
            Assert.Equal(new[] { "Enter:13", "Tab:9" }, Names(ADFRuleLibrary.Instance.GetADFRuleLibrary(copy)));
        }

        [Fact]
        public void NewRuleNamesTakeTheNextFreeSuffix()
        {
            List<ADFRule> rules = new List<ADFRule> { this.Rule("Enter", 0), this.Rule("Enter_1", 0), this.Rule(PelveMexRes.NewRule, 0) };

            // A name that no rule uses comes back unchanged.
            Assert.Equal("Tab", ADFRuleLibrary.Instance.GetNewADFRuleName("Tab", rules));
            Assert.Equal("Enter_2", ADFRuleLibrary.Instance.GetNewADFRuleName("Enter", rules));
            // A name that already carries a suffix gets the next free one after its base, Enter_2,
            // just as plain Enter does.
            Assert.Equal("Enter_2", ADFRuleLibrary.Instance.GetNewADFRuleName("Enter_1", rules));
            // A blank name falls back to the new-rule text, which is taken, so it gets _1.
            Assert.Equal(PelveMexRes.NewRule + "_1", ADFRuleLibrary.Instance.GetNewADFRuleName(" ", rules));
        }

        [Theory]
        [InlineData(null)]
        [InlineData("<rules version=\"1.0\" />")]
        [InlineData("<ADFRuleLibrary version=\"2.0\" />")]
        public void AMissingOrForeignLibraryFailsToLoad(string content)
        {
            // For null no file is written, so the library is missing. The other two cases have the
            // wrong root element or the wrong version.
            if (content != null)
            {
                File.WriteAllText(this.libraryPath, content);
            }

            // All three cases fail with ADFRuleLibraryLoadingFailedException.
            Assert.Throws<ADFRuleLibraryLoadingFailedException>(() => ADFRuleMachine.Instance.GetADFRuleLibrary());
        }
    }
}
