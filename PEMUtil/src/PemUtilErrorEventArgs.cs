/*
 * Carries the name of the method that failed and the exception it caught, and is passed to the
 * error events of clFormatDB and clZip.
 */
using System;

namespace PEMUtil
{
    public class PemUtilErrorEventArgs
    {
        private string mstrMethodName = string.Empty;
        private Exception mexTemp;

        public PemUtilErrorEventArgs(string pstrMethodName, Exception pexTemp)
        {
            this.MethodName = pstrMethodName;
            this.IndvException = pexTemp;
        }

        public string MethodName { get { return mstrMethodName; } set { mstrMethodName = value; } }
        public Exception IndvException { get { return mexTemp; } set { mexTemp = value; } }
    }
}
