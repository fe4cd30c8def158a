using System.Reflection;
using Xunit;

namespace RenveLix.Tests
{
    public class SettingsTests
    {
        // A definitions-file pattern row is the step time, then one 32-bit word per driver: bit n of
        // the word in channel column d is head d * 100 + n + 1 (LightbarData.deBinary); a 0 word adds none.
        [Fact]
        public void PatternRowWordsBecomeDriverHeads()
        {
            var pattern = new PatternData("#PATTERN \"Test\"");
            typeof(PatternData).GetMethod("addPatternRow", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(pattern, new object[] { "{100, 0x80000005, 0b11, 0}," });
            Assert.Equal(100, (int)pattern.Heads[0].Time);
            Assert.Equal("1,3,32,101-102", pattern.Heads[0].Heads1);
        }

        // A lightbar pattern equals its clone, row for row, and not one with its rows' times swapped.
        [Fact]
        public void LightbarPatternEqualsItsCloneOnly()
        {
            var data = new LightbarData { PatternTitle = "Test", Children = new System.Collections.Generic.List<LightbarPattern> { new LightbarPattern("0x3", 100), new LightbarPattern("0x4", 200) } };
            LightbarData clone = data.Clone();
            Assert.True(data.Equals(clone));
            clone.Children[1].SummaryTime = "200";
            clone.Children[2].SummaryTime = "100";
            Assert.False(data.Equals(clone));
        }
    }
}
