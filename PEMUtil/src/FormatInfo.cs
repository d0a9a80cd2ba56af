/*
 * Holds one label format's name, measuring units, size and source XML node as filled in by
 * clFormatDB, and builds a display string from them.
 */
using System;
using System.Xml;

namespace PEMUtil
{
    public class FormatInfo
    {
        internal string mstrName;
        internal string mstrUnits;
        internal decimal mdecHeight;
        internal decimal mdecWidth;
        internal XmlNode mxmlNodeInfo;

        public string Name
        {
            get
            {
                return mstrName;
            }
            set
            {
                mstrName = value;
            }
        }
        public string Units
        {
            get
            {
                return mstrUnits;
            }
            set
            {
                mstrUnits = value;
            }
        }
        public decimal Height
        {
            get
            {
                return mdecHeight;
            }
            set
            {
                mdecHeight = value;
            }
        }
        public decimal Width
        {
            get
            {
                return mdecWidth;
            }
            set
            {
                mdecWidth = value;
            }
        }
        public string Display
        {
            get
            {
                // Both sizes are rounded to two decimals and always shown with two, so Name "Std",
                // Width 4 and Height 2.5 give "Std (4.00 x 2.50)".
                return mstrName + " (" + Math.Round(mdecWidth, 2).ToString("F2") + " x " + Math.Round(mdecHeight, 2).ToString("F2") + ")";
            }
        }
        /// <summary>
        /// Read-only and internal, so only this library sees the XML element the format was read
        /// from.
        /// </summary>
        internal XmlNode NodeInfo
        {
            get
            {
                return mxmlNodeInfo;
            }
        }
    }
}
