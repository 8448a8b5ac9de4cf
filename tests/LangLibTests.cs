/*
 * NUnit tests of LangImporter.Instance.Import. Each test empties the shared Labels, imports a file
 * over two default labels and compares the dictionary that results. They check that file lines
 * replace or add labels, and that a missing file leaves the defaults.
 */
using System.Collections.Generic;
using System.IO;
using LangLib;
using NUnit.Framework;

namespace Tests
{
    [TestFixture]
    public class LangLibTests
    {
        static Dictionary<string, string> Import(string file)
        {
            // Instance is one shared object, so Labels is reset before each import to keep an
            // earlier test's labels out of this result.
            LangImporter.Instance.Labels = new Dictionary<string, string>();
            Dictionary<string, string> defaults = new Dictionary<string, string>();
            defaults.Add("Title", "USB Sync");
            defaults.Add("Sync", "Sync Log Files");
            LangImporter.Instance.Import(file, defaults);
            return LangImporter.Instance.Labels;
        }

        [Test]
        public void FileLinesOverwriteAndAddToTheDefaults()
        {
            string file = Path.GetTempFileName();
            // The line without '=' is expected to be skipped, Title replaced, Delete added and
            // Sync kept from the defaults.
            File.WriteAllText(file, "Title=Log Sync\nbroken line\nDelete=Delete when Synced\n");
            Dictionary<string, string> labels = Import(file);
            File.Delete(file);
            Assert.AreEqual(new Dictionary<string, string> { { "Title", "Log Sync" }, { "Sync", "Sync Log Files" }, { "Delete", "Delete when Synced" } }, labels);
        }

        [Test]
        public void MissingFileLeavesTheDefaults()
        {
            // The path names no existing file, so the result must equal the two defaults alone.
            Dictionary<string, string> labels = Import(Path.Combine(Path.GetTempPath(), "no-such-labels.txt"));
            Assert.AreEqual(new Dictionary<string, string> { { "Title", "USB Sync" }, { "Sync", "Sync Log Files" } }, labels);
        }
    }
}
