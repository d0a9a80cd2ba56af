/*
 * Reads every entry of a zip archive into memory and writes a list of in-memory files back out as
 * an archive, using DotNetZip. Errors inside the work go to the clZipError event instead of being
 * thrown.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using Ionic.Zip;

namespace PEMUtil
{
    class clZip
    {
        #region Events
        internal event clZipErrorHandler clZipError;
        internal virtual void OnZipError(PemUtilErrorEventArgs e)
        {
            if (clZipError != null)
            {
                clZipError(this, e);
            }
        }
        #endregion

        /// <summary>
        /// Made new by every Unzip call, so each call returns the files of its own archive only.
        /// </summary>
        private List<clFileInfo> mlstFiles = new List<clFileInfo>();

        internal List<clFileInfo> Unzip(string pstrZipFilename)
        {
            mlstFiles = new List<clFileInfo>();
            // ZipFile.Read sits outside the try, so an archive that cannot be opened throws to the
            // caller instead of raising clZipError.
            using (ZipFile zip1 = ZipFile.Read(pstrZipFilename))
            {
                clFileInfo fi;
                MemoryStream ms;
                try
                {
                    foreach (ZipEntry e in zip1)
                    {
                        fi = new clFileInfo();
                        fi.FileName = e.FileName;
                        ms = new MemoryStream();
                        // Each entry is extracted whole into a memory stream and kept as a byte
                        // array.
                        e.Extract(ms);
                        fi.FileData = ms.ToArray();

                        mlstFiles.Add(fi);
                    }
                }
                catch (Exception ex)
                {
                    PemUtilErrorEventArgs err = new PemUtilErrorEventArgs("clZip.Unzip", ex);
                    OnZipError(err);
                }
            }

            return mlstFiles;
        }

        internal bool Zip(string pstrZipFilename, List<clFileInfo> pobjFiles)
        {
            bool blnRetVal = false;

            try
            {
                using (ZipFile zip = new ZipFile())
                {
                    string tstrPath = System.IO.Path.GetTempPath();
                    // Any temp.xml entry is rewritten through this fixed path in the user's temp
                    // folder, and the file is removed after the archive is saved.
                    string tstrTempFile = tstrPath + @"\TEMP.xml";

                    foreach (clFileInfo fi in pobjFiles)
                    {
                        zip.UseUnicodeAsNecessary = true;
                        // Files with no data are left out of the archive.
                        if (fi.FileData.Length > 0)
                        {
                            if (fi.FileName.ToLower().Equals("temp.xml"))
                            {
                                //TEMP.XML is UTF encoded.  instead of changing my current zip dll to a version to handle it, just write a temp UTF file
                                // The bytes are decoded as UTF-8 and written back as UTF-16 text,
                                // so the archived TEMP.xml is a UTF-16 file whatever its input
                                // was.
                                var file = new StreamWriter(tstrTempFile, false, System.Text.Encoding.Unicode);
                                file.Write(System.Text.Encoding.UTF8.GetString(fi.FileData));
                                file.Close();

                                // The empty directory path puts the file at the archive root under
                                // the temp file's own name, TEMP.xml.
                                zip.AddFile(tstrTempFile, "");
                            }
                            else
                            {
                                Stream stream = new MemoryStream(fi.FileData);
                                zip.AddEntry(fi.FileName, stream);
                            }
                        }
                    }

                    zip.Save(pstrZipFilename);
                    System.IO.File.Delete(tstrTempFile);
                }

                // True only when every step, including the save, finished without an exception.
                blnRetVal = true;
            }
            catch (Exception ex)
            {
                PemUtilErrorEventArgs err = new PemUtilErrorEventArgs("clZip.Zip", ex);
                OnZipError(err);
            }

            return blnRetVal;
        }
    }
}
