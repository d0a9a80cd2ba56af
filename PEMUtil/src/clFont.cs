/*
 * Holds a font's ID, style flags, point size, color and name as integers and a string.
 */
using System;

namespace PEMUtil
{
    public class clFont
    {
        internal int mintID;
        internal int mintWeight;
        internal int mintPitch;
        internal int mintItalic;
        internal int mintUnderline;
        internal int mintStrikeout;
        internal int mintPtSize;
        internal int mintColor;
        internal string mstrName = string.Empty;

        public int ID { get { return mintID; } set { mintID = value; } }
        public int Weight { get { return mintWeight; } set { mintWeight = value; } }
        public int Pitch { get { return mintPitch; } set { mintPitch = value; } }
        public int Italic { get { return mintItalic; } set { mintItalic = value; } }
        public int Underline { get { return mintUnderline; } set { mintUnderline = value; } }
        public int Strikeout { get { return mintStrikeout; } set { mintStrikeout = value; } }
        public int PtSize { get { return mintPtSize; } set { mintPtSize = value; } }
        /// <summary>
        /// Derived from the point size times 20, so a 12-point font reports 240. It has no setter.
        /// </summary>
        public int Height { get { return mintPtSize * 20; } }
        public int Color { get { return mintColor; } set { mintColor = value; } }
        /// <summary>
        /// The name is trimmed both when stored and when read, so callers never see surrounding
        /// spaces.
        /// </summary>
        public string Name { get { return mstrName.Trim(); } set { mstrName = value.Trim(); } }
    }
}
