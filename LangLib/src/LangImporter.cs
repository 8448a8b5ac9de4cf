using System;
using System.IO;
using System.Collections.Generic;

namespace LangLib
{
	public class LangImporter 
	{
		// LangImporter should not be instantiable directly. 
		// Use the LangImporter.Instance property to obtain an instance of LangImporter
		private LangImporter()
		{
			Labels = new Dictionary<string, string>();
		}
		
		// Singleton instance property.
		public static LangImporter Instance
		{
			get
			{
				// Lock synchronization object
				lock (padlock)
				{
					// On the first use, a new LangImporter is instantiated.
					// On all subsequent uses, the existing instance is returned.
					if (instance == null)
					{
						instance = new LangImporter();
					}
					return instance;
				}
			}
		}
		
		// Import language tokens fresh from lang file -- or overwite existing ones from input file
		public void Import(String filepath, Dictionary<string, string> inLabels)
		{
			// Import in-game lang tokens first because they need to be overwritten
			foreach (KeyValuePair<string, string> label in inLabels)
			{
				// Default labels are merged before the file so that file entries with the same key
				// win.
				if (Labels.ContainsKey(label.Key)) 
				{
					Labels[label.Key] = label.Value;
				}
				else 
				{
					Labels.Add(label.Key, label.Value);
				}
			}
			
			// Import from filepath
			string line;
			try
			{
				using (StreamReader sr = new StreamReader(filepath))
				{
					while ((line = sr.ReadLine()) != null)
					{
						try 
						{
							// Split stops at the first '=', so "a=b=c" stores "b=c"; a line with
							// no '=' throws on arr[1] and is reported, then skipped.
							string[] arr = line.Split(new char[] { '=' }, 2);
							if (!Labels.ContainsKey(arr[0])) 
							{
								Labels.Add(arr[0], arr[1]);
							}
							else 
							{
								Labels[arr[0]] = arr[1];
							}
						}
						catch(Exception e2)
						{
							Console.WriteLine(e2.Message);
						}
					}
				}
			}
			catch (Exception e)
			{
				// A missing or unreadable file leaves the defaults from inLabels in place, since
				// they were merged before opening it.
				Console.WriteLine("The file could not be read:");
				Console.WriteLine(e.Message);
			}
		}
		
		/// <summary>
		/// Created lazily under padlock by Instance, so concurrent first calls share one object.
		/// </summary>
		static LangImporter instance = null;
		static readonly object padlock = new object();
		
		public Dictionary<string, string> Labels;

	}
}
