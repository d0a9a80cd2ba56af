/*
 * Holds one content entry of a label: a zone id, the ha, st, va and rot strings, and its text.
 * clPEM reads these from and writes them to content elements in TEMP.XML.
 */
namespace PEMUtil
{
    public class clContent
    {
        #region Class Globals

        /// <summary>
        /// Every field starts as an empty string, never null. SaveAttributes in clPEM calls Equals
        /// on ZoneID, Ha, St, Va and Rot to skip empty ones, so a null set through a property makes
        /// that call throw.
        /// </summary>
        internal string mstrZoneID = string.Empty;
        internal string mstrHa = string.Empty;
        internal string mstrSt = string.Empty;
        internal string mstrVa = string.Empty;
        internal string mstrRot = string.Empty;
        internal string mstrData = string.Empty;

        #endregion

        #region Public Subs

        public string ZoneID
        {
            get { return mstrZoneID; }
            set { mstrZoneID = value; }
        }

        public string Ha
        {
            get { return mstrHa; }
            set { mstrHa= value; }
        }

        public string St
        {
            get { return mstrSt; }
            set { mstrSt= value; }
        }

        public string Va
        {
            get { return mstrVa; }
            set { mstrVa= value; }
        }

        public string Rot
        {
            get { return mstrRot; }
            set { mstrRot= value; }
        }

        /// <summary>
        /// Data is the inner text of the content element: it is read from InnerText on load and
        /// assigned to InnerText on save.
        /// </summary>
        public string Data
        {
            get { return mstrData; }
            set { mstrData = value; }
        }
        #endregion
    }
}
