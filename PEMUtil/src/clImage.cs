/*
 * Plain data holder pairing an image's numeric type and ID with its file name, which stays null
 * until set.
 */
using System;

namespace PEMUtil
{
    public class clImage
    {
        internal int mintType = 0;
        internal int mintID = 0;
        internal string mstrFilename = null;

        public int Type { get { return mintType; } set { mintType = value; } }
        public int ID { get { return mintID; } set { mintID = value; } }
        public string Filename { get { return mstrFilename; } set { mstrFilename = value; } }
    }
}
