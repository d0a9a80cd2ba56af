using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Ionic.Zip;

namespace PEMUtil
{
    internal class clZip
    {
        internal event clZipErrorHandler clZipError;

        internal virtual void OnClZipError(PemUtilErrorEventArgs e)
        {
            if (clZipError != null)
                clZipError(this, e);
        }

        internal bool Zip(string pstrZipFilename, List<clFileInfo> plstFileList)
        {
            bool bolSuccess = true;
            
            try
            {
                ZipFile file = new ZipFile();                

                //Write files to Stream
                foreach (clFileInfo objFileInfo in plstFileList)
                {
                    MemoryStream memStream = new MemoryStream();
                    memStream.Write(objFileInfo.FileData, 0, objFileInfo.FileData.Length);
                    file.AddEntry(objFileInfo.FileName, memStream);
                    file.Save(pstrZipFilename);
                }         
            }
            catch (Exception e)
            {
                bolSuccess = false;
                PemUtilErrorEventArgs objError = new PemUtilErrorEventArgs("clZip.Zip", e);
                OnClZipError(objError);
            }
            
            return bolSuccess;
        }

        internal List<clFileInfo> Unzip(string pstrPemFilename)
        {
            List<clFileInfo> lstTemp = null;
            MemoryStream memStream = new MemoryStream();

            try
            {
                //Set Stream to path of pem file
                FileStream oStream = new FileStream(pstrPemFilename, FileMode.Open);

                using (var zip = ZipFile.Read(oStream))
                {
                    lstTemp = new List<clFileInfo>();
                    foreach (ZipEntry entry in zip)
                    {
                        if (!entry.IsDirectory)
                        {
                            Console.WriteLine(entry.FileName);

                            entry.Extract(memStream);

                            clFileInfo objFileInfo = new clFileInfo();
                            objFileInfo.FileName = Path.GetFileName(entry.FileName);
                            objFileInfo.FileData = memStream.ToArray();   
                            lstTemp.Add(objFileInfo);
                        }
                    }
                }

                lstTemp = new List<clFileInfo>();
                //Read all files
                while (oStream.Position < oStream.Length)
                {
                    clFileInfo objFileInfo = new clFileInfo();

                    // Get Filename          
                    objFileInfo.FileName = NextString(oStream).Trim();

                    // Get Length of File
                    try
                    {
                        Decimal i = (NextNumber(oStream) * 1024);

                        // A stored length can never cover more bytes than are left in the stream
                        long lngRemaining = oStream.Length - oStream.Position;
                        if (i > lngRemaining)
                            i = lngRemaining;

                        if (i == Convert.ToInt32(Convert.ToString("0")))
                            i = 1;
                        byte[] a = new byte[(int)i];

                        oStream.Read(a, 0, a.Length);

                        objFileInfo.FileData = a;
                        lstTemp.Add(objFileInfo);

                        if (oStream.Position < oStream.Length) NextString(oStream);
                    }
                    catch (Exception ex1)
                    {
                        objFileInfo.FileName = string.Concat(objFileInfo.FileName, " - ", ex1.Message);
                    }
                }                
            }
            catch (Exception e)
            {                
                PemUtilErrorEventArgs objError = new PemUtilErrorEventArgs("clZip.Unzip", e);
                OnClZipError(objError);
            }                        
            
            return lstTemp;
        }

        private string NextString(Stream stmInput)
        {
            string u = "";

            for (; ; )
            {
                char ch = (char)stmInput.ReadByte();
                if (ch == '\0')
                    break;
                u += ch;
            }

            return u;
        }

        private decimal NextNumber(Stream stmInput)
        {
            uint u = 0;
            u |= ((uint)stmInput.ReadByte()) << 0;
            u |= ((uint)stmInput.ReadByte()) << 8;
            u |= ((uint)stmInput.ReadByte()) << 16;
            u |= ((uint)stmInput.ReadByte()) << 24;

            return u;
        }
    }
}
