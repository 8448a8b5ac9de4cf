using System;
using System.Collections.Generic;
using LangLib;

namespace LangLibExample
{
    /// <summary>
    /// Imports a key=value label file over one default label and prints every label.
    /// Usage: LangLibExample.exe labels.txt
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.WriteLine("Usage: LangLibExample.exe labels.txt");
                return;
            }
            Dictionary<string, string> defaults = new Dictionary<string, string>();
            defaults.Add("Title", "USB Sync");
            LangImporter.Instance.Import(args[0], defaults);
            foreach (KeyValuePair<string, string> label in LangImporter.Instance.Labels)
            {
                Console.WriteLine(label.Key + " = " + label.Value);
            }
        }
    }
}
