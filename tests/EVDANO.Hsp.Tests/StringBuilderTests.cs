/*
 * Checks that values appended to one string by the StringBuilder helpers read back in the order
 * they were written. Each type is read two ways: a form that returns a bool and fills a ref
 * variable, and a form that returns the value. Each read takes its entry from the front of the
 * source, so reads must follow the order of writes. A second test shows that when the source holds
 * no readable entry, the readers return false or a sentinel, and the source, i and s are left
 * unchanged.
 */
using Xunit;

namespace EVDANO.Hsp.Tests
{
    public class StringBuilderTests
    {
        [Fact]
        public void EachValueReadsBackWithBothForms()
        {
            // Each Add call appends to data through ref, so the order of these calls sets the
            // order the readers must follow.
            string data = "";
            Util.StringBuilder.AddIntValue(ref data, 42);
            Util.StringBuilder.AddLongValue(ref data, 9000000000L);
            Util.StringBuilder.AddDoubleValue(ref data, 2.5);
            Util.StringBuilder.AddBoolValue(ref data, true);
            Util.StringBuilder.AddBoolValue(ref data, false);
            // A '$' inside a string value must survive the round trip.
            Util.StringBuilder.AddStringValue(ref data, "a$b");

            // The first pass reads from the string that Util.GetSystemString returns. The second
            // pass reads data directly.
            string source = Util.GetSystemString(data);
            int i = 0;
            long l = 0;
            double d = 0;
            bool b = false;
            string s = null;
            Assert.True(Util.StringBuilder.GetIntValue(ref source, ref i));
            Assert.True(Util.StringBuilder.GetLongValue(ref source, ref l));
            Assert.True(Util.StringBuilder.GetDoubleValue(ref source, ref d));
            Assert.True(Util.StringBuilder.GetBoolValue(ref source, ref b));
            Assert.True(b);
            Assert.True(Util.StringBuilder.GetBoolValue(ref source, ref b));
            Assert.False(b);
            Assert.True(Util.StringBuilder.GetStringValue(ref source, ref s));
            Assert.Equal(42, i);
            Assert.Equal(9000000000L, l);
            Assert.Equal(2.5, d);
            Assert.Equal("a$b", s);
            // Every entry has been consumed, so nothing is left in source.
            Assert.Equal("", source);

            source = data;
            Assert.Equal(42, Util.StringBuilder.GetIntValue(ref source));
            Assert.Equal(9000000000L, Util.StringBuilder.GetLongValue(ref source));
            Assert.Equal(2.5, Util.StringBuilder.GetDoubleValue(ref source));
            Assert.True(Util.StringBuilder.GetBoolValue(ref source));
            Assert.False(Util.StringBuilder.GetBoolValue(ref source));
            Assert.Equal("a$b", Util.StringBuilder.GetStringValue(ref source));
            Assert.Equal("", source);
        }

        [Fact]
        public void TheEndOfInputAnswersFalseOrItsSentinel()
        {
            string source = "7";
            // Starting values that differ from the defaults show that a failed read leaves the ref
            // targets unchanged.
            int i = 5;
            long l = 5;
            double d = 5;
            bool b = true;
            string s = "kept";
            Assert.False(Util.StringBuilder.GetIntValue(ref source, ref i));
            Assert.False(Util.StringBuilder.GetLongValue(ref source, ref l));
            Assert.False(Util.StringBuilder.GetDoubleValue(ref source, ref d));
            Assert.False(Util.StringBuilder.GetBoolValue(ref source, ref b));
            Assert.False(Util.StringBuilder.GetStringValue(ref source, ref s));
            Assert.Equal(5, i);
            Assert.Equal("kept", s);

            // The value-returning forms answer -1, false or null instead, and source still holds
            // "7" after all ten reads.
            Assert.Equal(-1, Util.StringBuilder.GetIntValue(ref source));
            Assert.Equal(-1L, Util.StringBuilder.GetLongValue(ref source));
            Assert.Equal(-1d, Util.StringBuilder.GetDoubleValue(ref source));
            Assert.False(Util.StringBuilder.GetBoolValue(ref source));
            Assert.Null(Util.StringBuilder.GetStringValue(ref source));
            Assert.Equal("7", source);
        }
    }
}
