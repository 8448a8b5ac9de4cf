using System.Drawing;
using System.IO;

namespace DataLoggerForms.Properties
{
    /// <summary>
    /// The program's resources, read from the files embedded in the assembly
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// The window icon (a blank placeholder)
        /// </summary>
        internal static Icon World_ORG_BLK
        {
            get
            {
                using (Stream stream = typeof(Resources).Assembly.GetManifestResourceStream("DataLoggerForms.Properties.World_ORG_BLK.ico"))
                {
                    return new Icon(stream);
                }
            }
        }
    }
}
