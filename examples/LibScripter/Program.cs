using System;
using com.callevio.joy.eip.LibScripter;

namespace LibScripterExample
{
    /// <summary>
    /// Prints the raw tokens of a script, then what Execute prints for it.
    /// Usage: LibScripterExample.exe "(2+3) * 45"
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.WriteLine("Usage: LibScripterExample.exe script");
                return;
            }
            Parser parser = new Parser();
            Console.WriteLine("Tokens: " + string.Join(" ", parser.ParseToRawTokens(args[0])));
            try
            {
                parser.Execute(args[0]);
            }
            catch (InvalidScriptFormatException e)
            {
                Console.WriteLine("Invalid script: " + e.Message);
            }
        }
    }
}
