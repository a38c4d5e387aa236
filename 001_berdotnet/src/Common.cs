/*
 * Builds folder paths next to the running assembly, creating them when they are missing, and
 * empties folders recursively; HardDrive is a plain holder of three strings. Each path method
 * starts from the directory of the executing assembly's first module and returns a path that ends
 * in a backslash. The tmp methods call their parent method first, so a single call can create both
 * folder levels.
 */
using System;
using System.IO;
using System.Windows;

namespace berdotnet
{
    class mproc
    {
        /// <summary>
        /// Only computes the path; unlike the methods below, it creates nothing on disk.
        /// </summary>
        public static string ExePath()
        {
            string ret = System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName;
            ret = System.IO.Path.GetDirectoryName(ret) + "\\";
            return ret;
        }

        public static string TemplatePath()
        {
            string ret;
            ret = System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName;
            ret = System.IO.Path.GetDirectoryName(ret) + "\\";

            string templatePath = ret + "template\\";

            if (!System.IO.Directory.Exists(templatePath))
                System.IO.Directory.CreateDirectory(templatePath);

            return templatePath;
        }

        public static string TemplateTmpPath()
        {
            // Calling TemplatePath here creates template\ first if needed, then tmp\ inside it.
            string tmpPath = TemplatePath() + "tmp\\";

            if (!System.IO.Directory.Exists(tmpPath))
                System.IO.Directory.CreateDirectory(tmpPath);

            return tmpPath;
        }

        public static string ParameterezoTemplatePath()
        {
            string ret;
            ret = System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName;
            ret = System.IO.Path.GetDirectoryName(ret) + "\\";

            string templatePath = ret + "parameterezok\\";

            if (!System.IO.Directory.Exists(templatePath))
                System.IO.Directory.CreateDirectory(templatePath);

            return templatePath;
        }

        public static string ParameterezoTmpPath()
        {
            // Same two-level pattern as TemplateTmpPath, rooted at parameterezok\ instead.
            string tmpPath = ParameterezoTemplatePath() + "tmp\\";

            if (!System.IO.Directory.Exists(tmpPath))
                System.IO.Directory.CreateDirectory(tmpPath);

            return tmpPath;
        }

        public static string ListaExportTmpPath()
        {
            string ret;
            ret = System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName;
            ret = System.IO.Path.GetDirectoryName(ret) + "\\";
            // A new Guid on each call, so every call creates and returns a different folder under
            // the executable's directory; nothing here deletes it afterwards.
            var fld = Guid.NewGuid();
            string tmpPath = ret + fld.ToString() + "\\";

            if (!System.IO.Directory.Exists(tmpPath))
                System.IO.Directory.CreateDirectory(tmpPath);

            return tmpPath;
        }

        /// <summary>
        /// Removes every file and subfolder beneath FolderName but keeps FolderName itself.
        /// </summary>
        public static void ClearFolder(string FolderName)
        {
            DirectoryInfo dir = new DirectoryInfo(FolderName);
            foreach (FileInfo fi in dir.GetFiles())
            {
                // FileInfo.Delete fails on a read-only file, so the flag is cleared first.
                fi.IsReadOnly = false;
                fi.Delete();
            }
            foreach (DirectoryInfo di in dir.GetDirectories())
            {
                // Emptied first because DirectoryInfo.Delete without arguments fails on a folder
                // that is not empty.
                ClearFolder(di.FullName);
                di.Delete();
            }
        }

    }

    /// <summary>
    /// Holds Model, Type and SerialNo strings, all null until set.
    /// </summary>
    class HardDrive
    {
        private String model = null;
        private String type = null;
        private String serialNo = null;

        public string Model { get => model; set => model = value; }
        public string Type { get => type; set => type = value; }
        public string SerialNo { get => serialNo; set => serialNo = value; }
    }
}
