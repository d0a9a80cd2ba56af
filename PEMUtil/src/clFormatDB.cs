/*
 * Reads label formats from the easymark.xml database under the program folder and returns them as
 * FormatInfo objects, leaving out two printer types. Failures are not thrown: they go to the
 * static clFormatDBError event, and the caller gets whatever list was built before the failure.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Xml;

namespace PEMUtil
{
    public class clFormatDB
    {
        public static event clFormatDBErrorHandler clFormatDBError;

        /// <summary>
        /// Retrieves the list of formats from EasyMark.XML.
        /// </summary>
        /// <returns></returns>
        public static ArrayList GetFormats()
        {
            ArrayList al = new ArrayList();
            XmlDocument xdocSource, xdocDest;
            XmlNodeList nl;
            XmlNode nroot;
            string tstrPrinterType;

            try
            {
                xdocSource = new XmlDocument();
                // Setting XmlResolver to null stops both documents from fetching external
                // resources such as DTDs while loading.
                xdocSource.XmlResolver = null;
                xdocDest = new XmlDocument();
                xdocDest.XmlResolver = null;
                //load file
                xdocSource.Load(clConstants.gstrPath + @"\database\easymark.xml");
                //strip out empty garbage
                xdocDest.LoadXml(xdocSource.InnerXml);

                nroot = xdocDest.DocumentElement;
                //only desired formats
                nl = nroot.SelectNodes("format");

                tstrPrinterType = string.Empty;

                foreach (XmlNode n in nl)
                {
                    FormatInfo f = new FormatInfo();

                    XmlNode niType = n.SelectSingleNode("printertype");

                    // Lowercasing lets the two excluded printer types match however their case is
                    // written in the file.
                    tstrPrinterType = niType.InnerText.ToLower();

                    if (!tstrPrinterType.Equals("two-sided thermal printer") && !tstrPrinterType.Equals("mem 197 / mem 197e"))
                    {
                        // The source node is kept on the FormatInfo and exposed inside the library
                        // as NodeInfo.
                        f.mxmlNodeInfo = n;
                        f.Name = n.Attributes["name"].Value;
                        f.Units = n["units"].InnerText;
                        // Height and width come from attributes of the label child element and are
                        // parsed with the invariant culture, as the file writes them with a dot.
                        f.Height = Convert.ToDecimal(n["label"].Attributes["height"].Value, CultureInfo.InvariantCulture);
                        f.Width = Convert.ToDecimal(n["label"].Attributes["width"].Value, CultureInfo.InvariantCulture);
                        al.Add(f);
                    }
                }
            }
            catch (Exception ex)
            {
                PemUtilErrorEventArgs err = new PemUtilErrorEventArgs("clFormatDB.GetFormats", ex);
                OnFormatDBError(err);
            }

            // After an error the list holds only the formats added before it, possibly none.
            return al;
        }

        #region methods
        /// <summary>
        /// raise FormatDBError event to any subscribers.
        /// </summary>
        /// <param name="e"></param>
        internal static void OnFormatDBError(PemUtilErrorEventArgs e)
        {
            // The sender is null because the event is static, and with no subscribers the error is
            // dropped.
            if (clFormatDBError != null)
            {
                clFormatDBError(null, e);
            }
        }
        #endregion
    }
}
