/*
 * NUnit tests of the script Parser. ExecuteResult captures what Execute prints and keeps its last
 * "Type: " line. The tests check that line for several expressions, check the rejection of tokens
 * out of order, and check ParseScript's reading of '<<'.
 */
using System;
using System.IO;
using System.Linq;
using com.callevio.joy.eip.LibScripter;
using NUnit.Framework;

namespace Tests
{
    [TestFixture]
    public class LibScripterTests
    {
        static string ExecuteResult(string script)
        {
            // Console.Out is swapped for a StringWriter and put back in finally, so later tests
            // print normally even when Execute throws.
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                new Parser().Execute(script);
            }
            finally
            {
                Console.SetOut(console);
            }
            // Trimming '\r' handles either line ending, and only the last line starting with
            // "Type: " is returned; Last throws if there is none.
            return output.ToString().Split('\n').Select(l => l.TrimEnd('\r')).Last(l => l.StartsWith("Type: "));
        }

        [Test]
        public void ExecutePrintsTypeAndValueOfTheTree()
        {
            // The expected value lists operands and operator names in source order without
            // parentheses, e.g. (2+3) * 45 gives 2ADD3MULTIPLY45.
            Assert.AreEqual("Type: INT16 Value: 2ADD3MULTIPLY45", ExecuteResult("(2+3) * 45"));
            Assert.AreEqual("Type: INT16 Value: 2MULTIPLY3ADD4", ExecuteResult("2 * (3 + 4)"));
            Assert.AreEqual("Type: INT16 Value: 2ADD3ADD4", ExecuteResult("2 + 3 + 4"));
            Assert.AreEqual("Type: INT16 Value: 2", ExecuteResult("2"));
        }

        [Test]
        public void ExecuteRejectsTokensOutOfOrder()
        {
            // Two numbers in a row, or an operator with no left operand, must throw.
            Assert.Throws<InvalidScriptFormatException>(() => new Parser().Execute("2 3"));
            Assert.Throws<InvalidScriptFormatException>(() => new Parser().Execute("+ 2"));
        }

        [Test]
        public void ParseScriptJoinsTwoAnglesIntoAShift()
        {
            // '<<' must be read as one shift operator, while a lone '<' at the end is rejected.
            Assert.DoesNotThrow(() => new Parser().ParseScript("(23 << 8) + 22"));
            Assert.Throws<InvalidScriptFormatException>(() => new Parser().ParseScript("23 <"));
        }
    }
}
