/*
 * Checks with NUnit that Parser.ParseToRawTokens cuts two arithmetic strings into the expected
 * tokens, comparing the counts first and then each token in order. The second case shows spaces
 * being dropped, brackets and operators split off from the numbers next to them, and '<<' kept as
 * a single token.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NUnit.Framework;
using com.callevio.joy.eip.LibScripter;

namespace EIP.Script.test
{
    [TestFixture]
    public class TestParsing
    {
        [Test]
        public void TestFirstStringTokenParse()
        {
            Parser TestParser = new Parser();
            String TestString = "(2+3) * 45";
            String[] ExpectedTokens = new String[] { "(", "2", "+", "3", ")", "*", "45" };
            List<String> Tokens = TestParser.ParseToRawTokens(TestString);
            // Counts are compared first so that a length mismatch fails here, before the indexed
            // loop can run past ExpectedTokens.
            Assert.AreEqual(ExpectedTokens.Length, Tokens.Count);
            int i = 0;
            foreach (var tok in Tokens)
            {
                Assert.AreEqual(tok, ExpectedTokens[i++]);
            }

            TestString = "((23 << 8) + 22) - 20";
            ExpectedTokens = new String[] { "(", "(", "23", "<<", "8", ")", "+", "22", ")", "-", "20" };
            Tokens = TestParser.ParseToRawTokens(TestString);
            Assert.AreEqual(ExpectedTokens.Length, Tokens.Count);
            i = 0;
            foreach (var tok in Tokens)
            {
                Assert.AreEqual(tok, ExpectedTokens[i++]);
            }
        }
    }
}
