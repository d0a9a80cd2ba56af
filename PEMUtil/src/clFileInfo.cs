/*
 * Pairs an archive entry name with its raw bytes; clPEM keeps a list of these as the contents of a
 * PEM archive.
 */
namespace PEMUtil
{
    public class clFileInfo
    {
        #region Class Globals

        internal string mstrFileName;
        /// <summary>
        /// Holds the whole entry in memory; clPEM replaces this array when it rewrites TEMP.XML.
        /// </summary>
        internal byte[] mbytFileData;

        #endregion

        #region Public Properties

        public string FileName
        {
            get { return mstrFileName; }
            set { mstrFileName = value; }
        }
        public byte[] FileData
        {
            get { return mbytFileData; }
            set { mbytFileData = value; }
        }

        #endregion
    }
}
