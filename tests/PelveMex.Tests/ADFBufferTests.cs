/*
 * Tests that rules survive the trip to ADF buffer text and back, through the ADFRuleMachine
 * singleton. Each test builds a rule from actions of the version 1.0 definition and turns it into
 * Hex or HexNoSpace text with GetADFBuffer. It then parses that text back with GetADFRuleSets and
 * compares the fields. The constructor loads fresh global data for each test, and the helpers pick
 * actions by data type, wrap a rule in a one-set dictionary and parse a buffer that must hold a
 * single rule. Further tests check that the reported sizes agree with the buffer length and that
 * text which isn't an ADF buffer throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NGSolutionGlobals;
using PelveMex;
using PelveMex.Properties;
using Xunit;

namespace PelveMex.Tests
{
    public class ADFBufferTests
    {
        /// <summary>
        /// Not readonly, because it is passed by ref to ADFRule, ADFRuleSet and GetADFRuleSets, and
        /// C# allows a ref to a readonly field only inside the constructor.
        /// </summary>
        private ADFGlobalData data;

        public ADFBufferTests()
        {
            // The path must be set before InitialiseADF. The definition-file tests point this
            // shared singleton at a missing file, so each test class resets it here.
            ADFRuleMachine.Instance.ADFCodecDefPath = CodecDefinitionTests.CodecDefPath;
            this.data = ADFRuleMachine.Instance.InitialiseADF("1.0");
        }

        private ADFAction Action(string dataType)
        {
            // Single throws unless the definition holds exactly one action of the data type. Clone
            // gives the test its own current values, so setting them leaves the library's shared
            // action untouched.
            return this.data.ActionLibrary.ActionListUngrouped.Single(a => a.DataType == dataType).Clone();
        }

        private Dictionary<int, ADFRuleSet> RuleSets(ADFRule rule)
        {
            // GetADFBuffer takes a dictionary of rule sets, so the rule goes into one set stored
            // under key 0.
            ADFRuleSet ruleSet = new ADFRuleSet(0, "Test", ref this.data);
            ruleSet.AddRule(ref rule);
            return new Dictionary<int, ADFRuleSet> { { 0, ruleSet } };
        }

        private ADFRule Parse(string buffer)
        {
            // Reads the set at key 0 and requires exactly one rule in it.
            return ADFRuleMachine.Instance.GetADFRuleSets(buffer, ref this.data)[0].Rules.Single();
        }

        [Fact]
        public void ARuleWithEveryActionIsBuiltAndParsedBack()
        {
            // The values are nonzero, so a field that the parser dropped and left at 0 would fail
            // the tuple check below.
            ADFRule rule = new ADFRule(ref this.data) { ADFRuleSet = 10, BarcodeLength = 12, CodeLengthSelection = 1, StringToMatchPosition = 5, StringToMatchPositionOption = 1 };
            rule.SelectedBarcodes.Add(this.data.BarcodeTypes[3]);
            rule.SetStringToMatch("A€é");
            rule.AddAction(this.Action("NONE"));
            // The values line up by index with byteTypes. RANGE 0x10 lies within 1..0xFE, 0x20 is
            // the only CONST value, 0x01 is an ENUM value and 0x1B a listed key code; 'ü' converts
            // to the int 0xFC.
            int[] values = { 0x10, 0x20, 0x01, 0x1B, 'ü' };
            string[] byteTypes = { "RANGE", "CONST", "ENUM", "KEYCODE", "CHAR" };
            // The actions are added in this order, so parsed actions 1 to 5 must match values 1 to
            // 5.
            for (int i = 0; i < byteTypes.Length; i++)
            {
                ADFAction action = this.Action(byteTypes[i]);
                action.SetCurrentValue(values[i]);
                rule.AddAction(action);
            }
            ADFAction send = this.Action("STRING");
            send.SetCurrentValue("©-ß");
            rule.AddAction(send);
            ADFAction replace = this.Action("STRING-PAIR");
            replace.SetCurrentValue("ä", "ae");
            rule.AddAction(replace);

            string hex = ADFRuleMachine.Instance.GetADFBuffer(this.RuleSets(rule), GlobalEnumerations.ADFBufferType.Hex);
            string hexNoSpace = ADFRuleMachine.Instance.GetADFBuffer(this.RuleSets(rule), GlobalEnumerations.ADFBufferType.HexNoSpace);
            // Each GetADFBuffer call gets a new dictionary from RuleSets, but both describe the
            // same rule.
            Assert.StartsWith("0x01 0x", hex);
            // Stripping every "0x" and space from the Hex form must give the HexNoSpace form
            // exactly.
            Assert.Equal(hexNoSpace, hex.Replace("0x", "").Replace(" ", ""));
            // Rule set 10 is one hex digit; "€" and "é" are one byte each in code page 1252
            Assert.Contains("11AAD0370C9050341" + "80E9", hexNoSpace);

            ADFRule parsed = this.Parse(hex);
            Assert.Equal(3, parsed.SelectedBarcodes.Single().ADFValue);
            Assert.Equal((10, 12, 1, 5, 1, "A€é"), (parsed.ADFRuleSet, parsed.BarcodeLength, parsed.CodeLengthSelection, parsed.StringToMatchPosition, parsed.StringToMatchPositionOption, parsed.StringToMatch));
            Assert.Equal(rule.ADFActions.Select(a => a.ADFValue), parsed.ADFActions.Select(a => a.ADFValue));
            // Skip(1) passes over the parameterless NONE action, and Take(5) keeps the five
            // BYTE-valued ones.
            Assert.Equal(values, parsed.ADFActions.Skip(1).Take(5).Select(a => a.CurrentValue));
            Assert.Equal(new[] { "©-ß" }, parsed.ADFActions[6].CurrentStringValueList);
            Assert.Equal(new[] { "ä", "ae" }, parsed.ADFActions[7].CurrentStringValueList);
            // Re-encoding the parsed rule must give the identical Hex text.
            Assert.Equal(hex, ADFRuleMachine.Instance.GetADFBuffer(this.RuleSets(parsed), GlobalEnumerations.ADFBufferType.Hex));
        }

        /// <summary>
        /// The position comes back as set, and the option follows from it: 0 gives option 0, while
        /// 1 and 7 give option 1.
        /// </summary>
        [Theory]
        [InlineData(0, 0, "11CO")]
        [InlineData(1, 1, "118O")]
        [InlineData(7, 1, "11907O")]
        public void EachStringPositionComesBack(int position, int option, string start)
        {
            ADFRule rule = new ADFRule(ref this.data);
            rule.SetStringToMatch("OK");
            rule.StringToMatchPosition = position;

            string hexNoSpace = ADFRuleMachine.Instance.GetADFBuffer(this.RuleSets(rule), GlobalEnumerations.ADFBufferType.HexNoSpace);
            ADFRule parsed = this.Parse(ADFRuleMachine.Instance.GetADFBuffer(this.RuleSets(rule), GlobalEnumerations.ADFBufferType.Hex));

            // Substring(4) skips the first two bytes, which the size test's layout labels the
            // count and the length.
            Assert.StartsWith(start.Replace("O", "024F"), hexNoSpace.Substring(4));
            // The test never sets StringToMatchPositionOption, which stays 0, so case 7 passing
            // shows the parser derives the option.
            Assert.Equal((position, option, "OK"), (parsed.StringToMatchPosition, parsed.StringToMatchPositionOption, parsed.StringToMatch));
        }

        [Fact]
        public void TheSizesAddUp()
        {
            ADFRule rule = new ADFRule(ref this.data);
            rule.SelectedBarcodes.Add(this.data.BarcodeTypes[1]);
            rule.AddAction(this.Action("NONE"));
            ADFAction send = this.Action("STRING");
            send.SetCurrentValue("abc");
            rule.AddAction(send);
            ADFRuleSet ruleSet = this.RuleSets(rule)[0];

            // 01 12 11D01F 1 40 03616263 E: the count, the length and 9 bytes of rule
            Assert.Equal(11, ADFRuleMachine.Instance.GetRuleSetBufferSize(ruleSet));
            // Each byte is two hex digits, so the set size equals half the HexNoSpace length.
            Assert.Equal(ADFRuleMachine.Instance.GetADFBuffer(this.RuleSets(rule), GlobalEnumerations.ADFBufferType.HexNoSpace).Length / 2, ADFRuleMachine.Instance.GetRuleSetBufferSize(ruleSet));
            // The rule size is the criteria plus the actions, 3 + 7 = 10, and the set size of 11
            // is one byte more.
            Assert.Equal(10, ADFRuleMachine.Instance.GetRuleBufferSize(rule));
            Assert.Equal(3, ADFRuleMachine.Instance.GetRuleCriteriaBufferSize(rule));
            Assert.Equal(7, ADFRuleMachine.Instance.GetRuleActionBufferSize(rule));
            Assert.Equal(2, rule.ADFActions.Count);

            // A copy's actions are its own
            rule.Clone().ADFActions[1].SetCurrentValue("abcd");
            // Because Clone copies each action, giving the copy "abcd" leaves the original's
            // action size at 7.
            Assert.Equal(7, ADFRuleMachine.Instance.GetRuleActionBufferSize(rule));
        }

        [Theory]
        [InlineData("not an ADF buffer")]
        [InlineData("0x01 0x04 0x11 0xF5")]
        public void ABufferThatIsNotADFFails(string buffer)
        {
            // Assert.Throws<Exception> needs the exact type Exception, so a subclass thrown here
            // would fail the test.
            Exception failure = Assert.Throws<Exception>(() => ADFRuleMachine.Instance.GetADFRuleSets(buffer, ref this.data));

            Assert.Equal(PelveMexRes.InvalidAdfBuffer, failure.Message);
        }
    }
}
