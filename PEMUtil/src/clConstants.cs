/*
 * Holds the running assembly's folder, with the file URI prefix removed, for locating the
 * database.
 */
using System;
using System.IO;
using System.Reflection;

namespace PEMUtil
{
    class clConstants
    {
        public static string gstrPath = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath);
        private clConstants()
        {
        }
    }
}
