/*
 * Tests the SubstringAt and ReplaceAt extensions with end markers longer than one character.
 */
using StringSpace;
using Xunit;

namespace ICalc.Tests
{
    public class StrTests
    {
        [Fact]
        public void SubstringAtKeepsTheWholeTextBeforeALongEndMarker()
        {
            Assert.Equal("bcde", "a<!bcde-->f".SubstringAt("<!", "-->"));
            // With no start marker present, the result runs from the start of the text up to the
            // end marker.
            Assert.Equal("abc", "abc]]d".SubstringAt("[[", "]]"));
        }

        [Fact]
        public void ReplaceAtReplacesALongEndMarkerWhole()
        {
            Assert.Equal("a[X]d", "a[b]]d".ReplaceAt("[", "]]", "[X]"));
        }
    }
}
