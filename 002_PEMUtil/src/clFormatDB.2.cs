using System;
using System.Collections;
using System.IO;
using System.Xml;

namespace PEMUtil
{
    public class clFormatDB
    {
        #region Events

        public static event clFormatDBErrorHandler clFormatDbError;

        private static void OnClFormatDbError(PemUtilErrorEventArgs e)
        {
            if (clFormatDbError != null)
                clFormatDbError(null, e);
        }

        #endregion 

        #region Public Subs

        public static bool BuildPemFormatCacheFile()
        {
            bool bolSuccess = true;
            string strCacheFile = clConstants.gstrPath + "\\TemplateInfo.xml";
            XmlDocument xmlDoc = new XmlDocument();
            try
            {              
                xmlDoc.LoadXml("<rootNode/>");
                XmlNode nodeRoot = xmlDoc.DocumentElement;
            }
            catch (Exception ex1)
            {
                bolSuccess = false;                
                PemUtilErrorEventArgs eargs = new PemUtilErrorEventArgs("clFormatDB.BuildPemFormatCacheFile", ex1);
                OnClFormatDbError(eargs); //Bubble the event up to the original caller.                
            }
            return bolSuccess;
        }

        public static ArrayList GetFormats()
        {
            ArrayList aFormats = null;
            string strCacheFile = clConstants.gstrPath + "\\TemplateInfo.xml";
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            try
            {                
                FileStream fs = new FileStream(strCacheFile, FileMode.Open, FileAccess.Read);                      
                xmlDoc.Load(fs);
                XmlNode nodeRoot = xmlDoc.DocumentElement;

                aFormats = new ArrayList();

                foreach (XmlNode n in nodeRoot)
                {
                    string strName;
                    strName = n.SelectSingleNode("format").Attributes["name"].Value;

                    FormatInfo objFormat = new FormatInfo(strName, n);
                    aFormats.Add(objFormat);
                }
            }
            catch (Exception ex1)
            {                
                PemUtilErrorEventArgs eargs = new PemUtilErrorEventArgs("clFormatDB.GetFormats", ex1);
                OnClFormatDbError(eargs); //Bubble the event up to the original caller.                
            }
            return aFormats;
        }

        #endregion        
    }
}
