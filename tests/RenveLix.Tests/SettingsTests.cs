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
    }
}
