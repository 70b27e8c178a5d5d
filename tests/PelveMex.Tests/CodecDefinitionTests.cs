/*
 * Checks how InitialiseADF turns the version 1.0 codec definition beside the test assembly into
 * global data. It covers the barcode types, the position options, the eight actions and their
 * parameters, and the two stored simple-rule buffers. It also covers filtering by code type and
 * the messages for an unknown version, a null version and a missing file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NGSolutionGlobals;
using PelveMex;
using PelveMex.Properties;
using Xunit;

// ADFRuleMachine and ADFRuleLibrary are singletons whose paths the tests set
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PelveMex.Tests
{
    public class CodecDefinitionTests
    {
        /// <summary>
        /// This file sits in the test output folder, and the other test classes read the path from
        /// here too.
        /// </summary>
        public static readonly string CodecDefPath = Path.Combine(AppContext.BaseDirectory, "ADFCodecDef.xml");

        public CodecDefinitionTests()
        {
            // Resets the shared singleton path that the missing-file test leaves pointing at a
            // file that doesn't exist.
            ADFRuleMachine.Instance.ADFCodecDefPath = CodecDefPath;
        }

        [Fact]
        public void InitialiseADFReadsTheShippedDefinition()
        {
            ADFGlobalData data = ADFRuleMachine.Instance.InitialiseADF("1.0");

            Assert.Equal("1.0", data.Version);
            // The keys are the barcodes' ADF values, so CODE39 is 1, EAN13 is 2 and CODE128 is 3.
            Assert.Equal(new[] { "CODE39", "EAN13", "CODE128" }, data.BarcodeTypes.Values.Select(b => b.CodeType));
            Assert.Equal(new[] { 1, 2, 3 }, data.BarcodeTypes.Keys);
            Assert.Equal(new[] { "Anywhere", "At position" }, data.StringAtPositionOptions.Values);

            List<ADFAction> actions = data.ActionLibrary.ActionListUngrouped;
            Assert.Equal(new[] { "NONE", "RANGE", "CONST", "ENUM", "KEYCODE", "CHAR", "STRING", "STRING-PAIR" }, actions.Select(a => a.DataType));
            Assert.False(actions[0].HaveParameter);
            // HaveParameter is false only where ValueType, trimmed and upper-cased, is NONE.
            Assert.True(actions.Skip(1).All(a => a.HaveParameter));
            // The RANGE action runs from 1 to 0xFE in steps of 1.
            Assert.Equal((1, 0xFE, 1, "characters"), (actions[1].Min, actions[1].Max, actions[1].Stepper, actions[1].Measurement));
            Assert.Equal(new[] { 0x20 }, actions[2].ActionValues.Keys);
            Assert.Equal(new[] { 0, 1 }, actions[3].ActionValues.Values.Select(v => v.Value));
            Assert.Equal(new[] { 0x09, 0x0D, 0x1B }, actions[4].KeyCodeList.Values.Select(k => k.ADFValue));
            Assert.Equal("^.$", actions[5].Validation);

            // The simple rules are buffers of this version: one rule that sends the Enter or the Tab key
            foreach ((string buffer, int key) in new[] { (data.AppendAnEnterADFBuffer, 0x0D), (data.AppendATabADFBuffer, 0x09) })
            {
                // Each stored buffer must parse into set 0 holding exactly one rule with exactly
                // one action.
                ADFRule rule = ADFRuleMachine.Instance.GetADFRuleSets(buffer, ref data)[0].Rules.Single();
                ADFAction action = rule.ADFActions.Single();
                Assert.Equal(("KEYCODE", key), (action.DataType, action.CurrentValue));
            }
        }

        [Fact]
        public void InitialiseADFKeepsOnlyTheSupportedCodeTypes()
        {
            // The code type list filters the barcodes, so CODE39 drops out and the others keep
            // their values 2 and 3.
            ADFGlobalData data = ADFRuleMachine.Instance.InitialiseADF("1.0", new List<string> { "EAN13", "CODE128" });

            Assert.Equal(new[] { 2, 3 }, data.BarcodeTypes.Keys);
        }

        [Fact]
        public void InitialiseADFFailsOnAnUnknownVersionANullVersionAndAMissingFile()
        {
            Exception unknown = Assert.Throws<Exception>(() => ADFRuleMachine.Instance.InitialiseADF("9.9"));
            // This message names both the version and the definition path.
            Assert.Equal("The ADF version 9.9 is not supported by the " + CodecDefPath + " ADF definition file.", unknown.Message);

            Exception nullVersion = Assert.Throws<Exception>(() => ADFRuleMachine.Instance.InitialiseADF(null));
            // A null version gets the resource message rather than the formatted unknown-version
            // text.
            Assert.Equal(PelveMexRes.InvalidAdfVersion, nullVersion.Message);

            // A new GUID under the temp folder names a file that doesn't exist.
            string missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            ADFRuleMachine.Instance.ADFCodecDefPath = missing;
            Exception missingFile = Assert.Throws<Exception>(() => ADFRuleMachine.Instance.InitialiseADF("1.0"));
            Assert.Equal("The " + missing + " was not found.", missingFile.Message);
        }
    }
}
