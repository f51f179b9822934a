using System;
using System.IO;
using System.Web;

namespace GARRETRA.OCT.Web.Utilities
{
    /// <summary>
    /// OlapAnalyzerEnvironment provides and ensures paths to needed folders on the WOA server.
    /// </summary>
    public class WOAEnvironment
    {
        /// <summary>
        /// Default location of WOA App path on the server.
        /// </summary>
        protected const string BASE_WOA_APP_PATH = "GARRETRA\\OLAP Analyzer";
        /// <summary>
        /// Default location of WOA App path on the server.
        /// </summary>
        protected const string WOA_APP_PATH = BASE_WOA_APP_PATH + "\\1.0";
        /// <summary>
        /// Get a path in which to create temporary files.
        /// </summary>
        public static string TempFolder
        {
            // The path is mapped and created on every read, in a local of its own so that requests
            // read at the same time keep their own; it depends on the current request and needs an
            // HttpContext.
            get
            {
                string tempFolder = HttpContext.Current.Server.MapPath("Temp");
                EnsureFolderPathExists(tempFolder);
                return tempFolder;
            }
        }


        /// <summary>
        /// Creates a folder at a given path. If the folder exists, then nothing occurs.
        /// </summary>
        /// <param name="path">The path to create.</param>
        public static void EnsureFolderPathExists(string path)
        {
            // Creates missing ancestors first, recursing to the root, so the whole chain exists
            // before the leaf is created.
            DirectoryInfo di = new DirectoryInfo(path);
            DirectoryInfo diParent = di.Parent;
            if ( diParent != null )
            {
                EnsureFolderPathExists(diParent.FullName);
            }
            if ( ! di.Exists )
            {
                di.Create();
            }
        }

        /// <summary>
        /// Deletes all files in the given temp folder.
        /// </summary>
        public static void CleanUpTempDirectory(string tempFolder)
        {
            // Deletes only files at the top level; subfolders and their contents are kept. A
            // missing folder throws.
            DirectoryInfo d = new DirectoryInfo(tempFolder);
            FileInfo[] files = d.GetFiles();

            foreach ( FileInfo fi in files )
            {
                fi.Delete();
            }
        }
    }
}
