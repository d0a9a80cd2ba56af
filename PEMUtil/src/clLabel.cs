/*
 * Holds one label's ID, range, back-label and slave numbers and its list of content items, and
 * works out whether the label has a range worth printing.
 */
using System;
using System.Collections.Generic;

namespace PEMUtil
{
    public class clLabel
    {
        internal int mintID = 0;
        /// <summary>
        /// Defaults to -1, the same value RangeID returns when the label has nothing to print.
        /// </summary>
        internal int mintRangeID = -1;
        internal int mintBackLabel = 0;
        internal int mintSlave = 0;
        internal List<clContent> mlstContents = new List<clContent>();

        public int ID { get { return mintID; } set { mintID = value; } }
        public int RangeID
        {
            get
            {
                // A label with no contents at all reports no range.
                if (mlstContents.Count == 0)
                {
                    return -1;
                }
                else
                {
                    //see if its print ONLY blank data, if so..do NOT print it
                    bool blnIsBlankLabel = true;
                    // Any item whose Data differs from "[eot]", ignoring case, makes the label
                    // printable: contents "[EOT]" and "Lot 5" give the stored range, while two
                    // "[eot]" items give -1.
                    foreach (clContent c in mlstContents)
                    {
                        if (!c.Data.ToLower().Equals("[eot]"))
                        {
                            blnIsBlankLabel = false;
                        }
                    }

                    if (blnIsBlankLabel)
                    {
                        return -1;
                    }
                    else
                    {
                        return mintRangeID;
                    }
                }
            }
            set
            {
                mintRangeID = value;
            }
        }
        public int BackLabel { get { return mintBackLabel; } set { mintBackLabel = value; } }
        public int Slave { get { return mintSlave; } set { mintSlave = value; } }

        public List<clContent> Contents { get { return mlstContents; } set { mlstContents = value; } }
    }
}
