/*
 * Loads, edits and saves a PEM archive: a zip whose TEMP.XML entry describes a label format, its
 * zone, and labels with content, images and fonts. Read unzips every entry into Files through
 * clZip, and PullAttributes parses TEMP.XML into the fields and the Labels, Images and Fonts
 * lists. CreateNewPEM instead builds a fresh TEMP.XML in memory from a named format. Callers then
 * edit those lists and properties, and Save runs SaveAttributes to rewrite TEMP.XML from them
 * before zipping Files to disk. Each public method that returns bool catches its errors, raises
 * clPemError (zip errors are forwarded there too) and returns false.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text;
using System.Xml;
using System.IO;
using Ionic.Zip;
using System.Diagnostics;
using System.Globalization;

namespace PEMUtil
{
    public class clPEM
    {
        #region Class Globals

        /// <summary>
        /// The zip helper belongs to this object; the constructor wires its error event to
        /// clPemError, so zip failures reach the same subscribers as parse failures.
        /// </summary>
        internal clZip mobjZip = new clZip();
        /// <summary>
        /// Apart from the archive path, these strings mirror attributes of the zone and format
        /// elements in TEMP.XML: PullAttributes fills them and SaveAttributes writes them back.
        /// </summary>
        internal string mstrPEMFilename, mstrDivider = string.Empty, mstrLine = string.Empty, mstrLocked = string.Empty;
        internal string mstrHeader = string.Empty, mstrImage = string.Empty, mstrPassword = string.Empty;
        /// <summary>
        /// Stays null until Read or CreateNewPEM runs, so FileCount, AddImage and Save depend on
        /// one of those being called first.
        /// </summary>
        internal List<clFileInfo> mlstFiles;
        internal List<clImage> mlstImages = new List<clImage>();
        internal List<clFont> mlstFonts = new List<clFont>();
        /// <summary>
        /// Set only from the width and height attributes of the label element under format, parsed
        /// with the invariant culture.
        /// </summary>
        internal decimal mdecLabelWidth, mdecLabelHeight;
        internal string mstrFormatName = string.Empty, mstrUnits = string.Empty;
        internal List<clLabel> mlstLabels = new List<clLabel>();
        /// <summary>
        /// Mirrors the locked attribute of the format element; it is true only when that attribute
        /// reads exactly "1".
        /// </summary>
        internal bool mbolLocked;
        /// <summary>
        /// Text of TEMP.XML as last parsed or saved. PullAttributes and SaveAttributes refresh it.
        /// </summary>
        internal string mXmlDoc = string.Empty;

        #endregion

        #region Public Properties

        public string PEMFilename
        {
            get { return mstrPEMFilename; }
        }
        /// <summary>
        /// Throws a NullReferenceException when no archive has been read or created, because
        /// mlstFiles is still null.
        /// </summary>
        public int FileCount
        {
            get { return mlstFiles.Count; }
        }
        public List<clFileInfo> Files
        {
            get { return mlstFiles; }
        }
        public string Divider
        {
            get { return mstrDivider; }
            set { mstrDivider = value; }
        }
        public string Line
        {
            get { return mstrLine; }
            set { mstrLine = value; }
        }
        public string Locked
        {
            get { return mstrLocked; }
            set { mstrLocked = value; }
        }
        public string Header
        {
            get { return mstrHeader; }
            set { mstrHeader = value; }
        }
        public string Image
        {
            get { return mstrImage; }
            set { mstrImage = value; }
        }
        /// <summary>
        /// SaveAttributes rebuilds the labels element entirely from this list, so replacing or
        /// editing it decides every label that gets saved.
        /// </summary>
        public List<clLabel> Labels
        {
            get { return mlstLabels; }
            set { mlstLabels = value; }
        }
        public string LockPassword
        {
            get { return mstrPassword; }
            set { mstrPassword = value; }
        }
        /// <summary>
        /// Exposes clConstants.gstrPath, the folder where WriteSignalFile writes emuTemp.txt and
        /// SaveAttributes writes debug.xml.
        /// </summary>
        public string AppPath
        {
            get { return clConstants.gstrPath; }
        }
        /// <summary>
        /// Read-only; it changes only when TEMP.XML is parsed again.
        /// </summary>
        public decimal LabelWidth
        {
            get { return mdecLabelWidth; }
        }
        public decimal LabelHeight
        {
            get { return mdecLabelHeight; }
        }
        public List<clImage> Images
        {
            get { return mlstImages; }
            set { mlstImages = value; }
        }
        public List<clFont> Fonts
        {
            get { return mlstFonts; }
            set { mlstFonts = value; }
        }
        public string FormatName
        {
            get { return mstrFormatName; }
        }
        public string Units
        {
            get { return mstrUnits; }
        }
        /// <summary>
        /// SaveAttributes writes this flag as locked "1" or "0" on every format element.
        /// </summary>
        public bool PasswordLocked
        {
            get { return mbolLocked; }
            set { mbolLocked = value; }
        }        
        /// <summary>
        /// Reflects the document as last parsed or saved, not property edits made since then.
        /// </summary>
        public string XmlDoc
        {
            get { return mXmlDoc; }
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised for every error caught in this class and for errors forwarded from clZip.
        /// </summary>
        public event clPemErrorHandler clPemError;

        /// <summary>
        /// Raises clPemError only when a handler is attached; without one, errors show only through
        /// the false return values.
        /// </summary>
        internal virtual void OnPemError(PemUtilErrorEventArgs e)
        {
            if (clPemError != null)
                clPemError(this, e);
        }

        #endregion 

        #region Public Subs

        public clPEM()
        {
            // This subscription is what lets zip errors from Read and Save surface through
            // clPemError.
            mobjZip.clZipError += new clZipErrorHandler(mobjZip_clZipError);
        }
        void mobjZip_clZipError(object sender, PemUtilErrorEventArgs e)
        {
            OnPemError(e); //Bubble the event up to the main caller.
        }
        /// <summary>
        /// Opens an existing archive: it resets the label, image and font lists, unzips every entry
        /// into Files, and parses the entry named TEMP.XML in any letter case. It returns false if
        /// anything throws or parsing fails. If there is no TEMP.XML entry, the lists stay empty
        /// and it returns true.
        /// </summary>
        public bool Read(string pstrPEMFilename)
        {
            // Starts true, so an archive without a TEMP.XML entry still counts as read.
            bool bolSuccess = true;

            try
            {
                // Clears the previous list in place, which also empties any Files reference a
                // caller kept, before Unzip supplies a new list.
                if (mlstFiles != null) { mlstFiles.Clear(); }
                mlstLabels = new List<clLabel>();
                mlstImages = new List<clImage>();
                mlstFonts = new List<clFont>();
                // The trimmed path becomes the current one, which WriteSignalFile later writes
                // out.
                mstrPEMFilename = pstrPEMFilename.Trim();
                mlstFiles = mobjZip.Unzip(mstrPEMFilename);

                foreach (clFileInfo objFileInfo in mlstFiles)
                {
                    // Each matching entry is parsed and overwrites bolSuccess, so with several
                    // matches only the last one decides the return value.
                    if (objFileInfo.FileName.ToLower().Equals("temp.xml"))
                        bolSuccess = PullAttributes(objFileInfo.FileData);
                }                
            }
            catch (Exception e)
            {
                bolSuccess = false;
                PemUtilErrorEventArgs objError = new PemUtilErrorEventArgs("clPEM.Read", e);
                OnPemError(objError);
            }                    
            
            return bolSuccess;
        }
        /// <summary>
        /// Rewrites TEMP.XML from the current properties and lists, then zips all Files to the
        /// given path. The zip step is skipped when SaveAttributes fails, and Read or CreateNewPEM
        /// must have run first because SaveAttributes walks mlstFiles.
        /// </summary>
        public bool Save(string pstrPEMFilename)
        {            
            bool bolSuccess = true;
            try
            {
                // The new path becomes the current one. WriteSignalFile then reports it, and a
                // name containing debug.pem triggers the debug dump in SaveAttributes.
                mstrPEMFilename = pstrPEMFilename.Trim();

                bolSuccess = SaveAttributes();
                if (bolSuccess) bolSuccess = mobjZip.Zip(mstrPEMFilename, mlstFiles);            
            }
            catch (Exception e)
            {
                bolSuccess = false;
                PemUtilErrorEventArgs objError = new PemUtilErrorEventArgs("clPEM.Save", e);
                OnPemError(objError);
            }
            return bolSuccess;
        }
        /// <summary>
        /// Builds a new TEMP.XML in memory under a dalneto root: version 3.0, a copy of the named
        /// format's node, empty fonts, images, series and barcodes elements, and a labels element
        /// with one default label. This TEMP.XML becomes the only entry in Files and is parsed like
        /// a read archive. Nothing is written to disk until Save.
        /// </summary>
        public bool CreateNewPEM(string pstrPemFilename, string pstrFormatName)
        {            
            bool bolSuccess = true;
            try
            {
                // Unlike in Read, the path is stored without trimming.
                mstrPEMFilename = pstrPemFilename;
                mlstLabels = new List<clLabel>();
                mlstImages = new List<clImage>();
                mlstFonts = new List<clFont>();

                XmlDocument xmlDoc = new XmlDocument();
                // DocumentElement is already the dalneto root, so the SelectSingleNode below
                // returns that same node.
                xmlDoc.LoadXml("<dalneto/>");
                XmlNode nodeRoot = xmlDoc.DocumentElement;
                nodeRoot = nodeRoot.SelectSingleNode("//dalneto");
                CreateElement(ref nodeRoot, ref xmlDoc, "version", "3.0");

                ArrayList aFormats = clFormatDB.GetFormats();
                // Names are compared case-sensitively and only the first match is imported; if
                // none matches, the document has no format node.
                foreach (FormatInfo objFormat in aFormats)
                {
                    if (objFormat.Name.Equals(pstrFormatName))
                    {
                        XmlNode objNode = objFormat.NodeInfo;
                        // ImportNode with deep set to true copies the format node and its
                        // descendants into this document, which AppendChild needs because the
                        // source node belongs to another document.
                        XmlNode nodeImported = xmlDoc.ImportNode(objNode, true);
                        xmlDoc.DocumentElement.AppendChild(nodeImported);
                        break;
                    }
                }

                // These children are appended after the imported format. CreateLabelsElement adds
                // a default label with id 0 and range-id -1.
                CreateElement(ref nodeRoot, ref xmlDoc, "fonts", "");
                CreateElement(ref nodeRoot, ref xmlDoc, "images", "");
                CreateElement(ref nodeRoot, ref xmlDoc, "series", "");
                CreateElement(ref nodeRoot, ref xmlDoc, "barcodes", "");
                CreateLabelsElement(ref nodeRoot, ref xmlDoc);

                XmlNode objFonts = nodeRoot.SelectSingleNode("//fonts");
                // //font finds the first font element in document order, which must come from the
                // imported format because the fonts element just created is empty. If the format
                // has none, objFont is null and the next line throws into the catch.
                XmlNode objFont = nodeRoot.SelectSingleNode("//font");
                XmlNode nodeCopy = objFont.CloneNode(true);

                // The starting font takes its color, name and point size from that format font,
                // with fixed values of weight 400, pitch 34 and no italic, underline or strikeout.
                clFont objNewFont = new clFont();

                objNewFont.ID = 0;
                // A missing attribute yields an empty string, on which Convert.ToInt32 throws a
                // FormatException, so creation ends with false.
                objNewFont.Color = Convert.ToInt32(PullAttributeValue(objFont, "color"));
                objNewFont.Name = PullAttributeValue(objFont, "name");
                objNewFont.Weight = 400;
                objNewFont.Pitch = 34;
                objNewFont.Italic = 0;
                objNewFont.Underline = 0;
                objNewFont.Strikeout = 0;
                objNewFont.PtSize = Convert.ToInt32(PullAttributeValue(objFont, "point-size"));
                // This font is added before PullAttributes runs; PullAttributes then appends any
                // fonts it finds under the first fonts element in document order.
                mlstFonts.Add(objNewFont);

                MemoryStream memStream = new MemoryStream();
                xmlDoc.Save(memStream);
                clFileInfo objFileInfo = new clFileInfo();
                // The upper-case name still matches the lower-cased temp.xml comparisons in Read
                // and SaveAttributes.
                objFileInfo.FileName = "TEMP.XML";
                objFileInfo.FileData = memStream.ToArray();
                mlstFiles = new List<clFileInfo>();
                mlstFiles.Add(objFileInfo);
                // PullAttributes fills the lists and the label size from the new document. Its own
                // failures go to clPemError without changing this method's result.
                PullAttributes(objFileInfo.FileData);
            }
            catch (Exception e)
            {
                bolSuccess = false;
                PemUtilErrorEventArgs objError = new PemUtilErrorEventArgs("clPEM.CreateNewPEM", e);
                OnPemError(objError);
            }

            return bolSuccess;
        }
        /// <summary>
        /// Copies an image file into Files under its bare file name and records a clImage with the
        /// given id and type; the images element in the XML is rewritten only on the next Save. An
        /// archive must be loaded or created first. A path that does not exist adds nothing and
        /// returns true.
        /// </summary>
        public bool AddImage(string pstrPathFilename, int pintID, int pintType)
        {            
            bool bolSuccess = true;
            try
            {
                FileInfo f = new FileInfo(pstrPathFilename);
                if (f.Exists)
                {
                    // Opening and closing the file at once makes an unreadable or locked file
                    // throw here, before any object is created.
                    f.OpenRead().Close();

                    // Create FileInfo Object
                    clFileInfo objFileInfo = new clFileInfo();
                    clImage objImage = new clImage();

                    // Only the name without its folder is kept, so the zip entry and the filename
                    // attribute written later share one name. Files with equal names from
                    // different folders end up under the same name.
                    objFileInfo.FileName = f.Name;
                    objImage.Filename = f.Name;
                    objImage.ID = pintID;
                    objImage.Type = pintType;

                    using (FileStream fs = File.OpenRead(pstrPathFilename))
                    {
                        // Pull byte array from file
                        byte[] bytImage = new byte[fs.Length];
                        fs.Read(bytImage, 0, bytImage.Length);
                        objFileInfo.FileData = bytImage;
                    }

                    // Add the Image and the File to the globals
                    if (mlstFiles == null)
                    {
                        bolSuccess = false;                        
                        PemUtilErrorEventArgs objError = new PemUtilErrorEventArgs("clPEM.AddImage", new Exception("Need to pick a PEM file first."));
                        OnPemError(objError);
                    }
                    else
                    {
                        // Nothing checks for an existing entry, so adding the same file twice adds
                        // two entries and two clImage records.
                        mlstFiles.Add(objFileInfo);
                        mlstImages.Add(objImage);
                    }
                }
            }
            catch (Exception e)
            {
                bolSuccess = false;
                PemUtilErrorEventArgs objError = new PemUtilErrorEventArgs("clPEM.AddImage", e);
                OnPemError(objError);
            }            
                       
        	return bolSuccess;
        }
        /// <summary>
        /// Writes the current archive path, or an empty line when none is set, as the single line
        /// of emuTemp.txt in the application folder. Any previous copy is deleted first.
        /// </summary>
        public bool WriteSignalFile()
        {
            bool bolSuccess = true;
            // The folder and file name are joined with a backslash, the same way SaveAttributes
            // builds the debug.xml path.
            string strFileName = clConstants.gstrPath + "\\emuTemp.txt";
            try
            {                
                if (File.Exists(strFileName)) { File.Delete(strFileName); }
                
                using (StreamWriter sw = new StreamWriter(strFileName))
                {
                    if (mstrPEMFilename != null) { sw.WriteLine(mstrPEMFilename); }
                    else { sw.WriteLine(""); }
                    sw.Close();
                }
            }
            catch (Exception e)
            {                
                bolSuccess = false;
                PemUtilErrorEventArgs objError = new PemUtilErrorEventArgs("clPEM.WriteSignalFile", e);
                OnPemError(objError);
            }
            
            return bolSuccess;
        }

        #endregion

        #region Private Subs

        /// <summary>
        /// Parses TEMP.XML bytes into the label size, format values, zone strings and the Labels,
        /// Images and Fonts lists. The lists are only appended to, so callers reset them first, as
        /// Read and CreateNewPEM do. It returns false after raising clPemError when there is more
        /// than one zone or any step throws, and values set before the failure stay set.
        /// </summary>
        internal bool PullAttributes(byte[] pstmFileData)
        {
            bool bolSuccess = true;
            try
            {
                XmlDocument xmlPem = new XmlDocument();
                XmlDocument xmlPem1 = new XmlDocument();
                xmlPem.XmlResolver = null;
                xmlPem1.XmlResolver = null;
                Encoding enc;
                string strDoc;
                System.IO.Stream stmMemory, stmFile;
                // This code gets the xml out of the byte array in memory with
                // explicit conversion to unicode in order to handle both unicode and
                // utf8 encoded xml files. The encoding is supposed to be specified on
                // the first line but when that fails it still works
                try
                {
                    enc = Encoding.UTF8;
                    strDoc = enc.GetString(pstmFileData);
                    // The UTF-8 text is re-encoded as UTF-16 bytes without a byte order mark,
                    // leaving the XML reader to detect the encoding from the first bytes.
                    stmMemory = new MemoryStream(new UnicodeEncoding().GetBytes(strDoc));
                    xmlPem.Load(stmMemory);
                }
                catch
                {
                    // The fallback loads the original bytes unchanged and lets the XML reader work
                    // out their encoding itself.
                    stmFile = new MemoryStream(pstmFileData);
                    xmlPem.Load(stmFile);
                }

                // The text is parsed again into xmlPem1, and every query below runs against that
                // copy.
                xmlPem1.LoadXml(xmlPem.InnerXml);
                XmlNode xmlRoot = xmlPem1.DocumentElement;
                // //label matches label elements anywhere, but only the first one whose parent is
                // format supplies the size; the labels list is read separately further down.
                XmlNodeList nodeList = xmlRoot.SelectNodes("//label");
                mXmlDoc = xmlPem.InnerXml;

                // Get data from label nodes:
                foreach (XmlNode nodeLabel in nodeList)
                {                   
                    if (nodeLabel.ParentNode.Name.Equals("format"))
                    {
                        // With the invariant culture, "2.5" parses as two and a half whatever the
                        // machine locale. A missing attribute gives an empty string, which throws.
                        mdecLabelWidth = Convert.ToDecimal(PullAttributeValue(nodeLabel, "width"), CultureInfo.InvariantCulture);
                        mdecLabelHeight = Convert.ToDecimal(PullAttributeValue(nodeLabel, "height"), CultureInfo.InvariantCulture);
                        break;
                    }
                }

                // Get format node stuff.
                nodeList = xmlRoot.SelectNodes("//format");
                // Format values are read only when exactly one format element exists; otherwise
                // they keep their previous values.
                if (nodeList.Count.Equals(1))
                {
                    foreach (XmlNode objNode in nodeList)
                    {                        
                        mstrPassword = PullAttributeValue(objNode, "lock-password");
                        mstrFormatName = PullAttributeValue(objNode, "name");
                        // A format element with no units child passes null to PullElementValue,
                        // which throws and fails the whole parse.
                        mstrUnits = PullElementValue(objNode.SelectSingleNode("units"));

                        // Only the exact string "1" locks the format; "true", "01" or a missing
                        // attribute leave it unlocked.
                        if (PullAttributeValue(objNode, "locked").Equals("1"))
                            mbolLocked = true;
                        else
                            mbolLocked = false;
                    }
                }

                // Get zone values
                nodeList = xmlRoot.SelectNodes("//zone");
                // More than one zone ends parsing here, before labels, images and fonts are read,
                // so those lists stay as the caller left them.
                if (nodeList.Count > 1)
                {
                    bolSuccess = false;
                    Exception objError = new Exception("More than 1 zone in file.");
                    PemUtilErrorEventArgs objErrors = new PemUtilErrorEventArgs("clPEM.PullAttributes", objError);
                    OnPemError(objErrors);
                    return false;
                }

                // When there is no zone at all, the zone strings keep their previous values.
                if (nodeList.Count.Equals(1))
                {
                    foreach (XmlNode objNode in nodeList)
                    {
                        mstrDivider = PullAttributeValue(objNode, "divider");
                        mstrLine = PullAttributeValue(objNode, "line");
                        mstrLocked = PullAttributeValue(objNode, "locked");
                        mstrHeader = PullAttributeValue(objNode, "header");
                        mstrImage = PullAttributeValue(objNode, "image");
                    }
                }

                // Get label values
                XmlNode nodeLabels = xmlRoot.SelectSingleNode("labels");
                nodeList = nodeLabels.SelectNodes("label");
                foreach (XmlNode nodeLabel in nodeList)
                {
                    clLabel objLabel = new clLabel();
                    // id and range-id must be present and numeric, while back-label and slave are
                    // optional and keep whatever clLabel starts with when they are absent.
                    objLabel.ID = Convert.ToInt32(PullAttributeValue(nodeLabel, "id"));
                    objLabel.RangeID = Convert.ToInt32(PullAttributeValue(nodeLabel, "range-id"));
                    string sBackLabel = PullAttributeValue(nodeLabel, "back-label");
                    if (sBackLabel != string.Empty) objLabel.BackLabel = Convert.ToInt32(sBackLabel);
                    string sSlave = PullAttributeValue(nodeLabel, "slave");
                    if (sSlave != string.Empty) objLabel.Slave = Convert.ToInt32(sSlave);

                    XmlNodeList nodeListContents = nodeLabel.SelectNodes("content");
                    if (nodeListContents.Count > 0)
                    {
                        foreach (XmlNode nodeContent in nodeListContents)
                        {
                            clContent objContent = new clContent();
                            objContent.ZoneID = PullAttributeValue(nodeContent, "zone-id");
                            objContent.Ha = PullAttributeValue(nodeContent, "ha");
                            objContent.St = PullAttributeValue(nodeContent, "st");
                            objContent.Va = PullAttributeValue(nodeContent, "va");
                            objContent.Rot = PullAttributeValue(nodeContent, "rot");
                            // InnerText joins all text beneath the content element, so any nested
                            // markup is flattened into Data.
                            if (nodeContent.InnerText != null)
                                objContent.Data = nodeContent.InnerText;
                            objLabel.Contents.Add(objContent);
                        }
                    }
                    mlstLabels.Add(objLabel);
                }

                // Get Image Values
                nodeList = xmlRoot.SelectNodes("//image");
                if (nodeList.Count > 0)
                {
                    foreach (XmlNode nodeImage in nodeList)
                    {
                        clImage objImage = new clImage();
                        objImage.ID = Convert.ToInt32(PullAttributeValue(nodeImage, "id"));
                        objImage.Type = Convert.ToInt32(PullAttributeValue(nodeImage, "type"));
                        objImage.Filename = PullAttributeValue(nodeImage, "filename");
                                                     
                        mlstImages.Add(objImage);
                    }
                }

                // Get Font Values
                XmlNode nodeFonts = xmlRoot.SelectSingleNode("//fonts");
                nodeList = nodeFonts.SelectNodes("font");
                if (nodeList.Count > 0)
                {
                    foreach (XmlNode nodeFont in nodeList)
                    {
                        clFont objFont = new clFont();
                        objFont.ID = Convert.ToInt32(PullAttributeValue(nodeFont, "id"));
                        objFont.Color = Convert.ToInt32(PullAttributeValue(nodeFont, "color"));
                        objFont.Name = PullAttributeValue(nodeFont, "name");
                        objFont.Weight = Convert.ToInt32(PullAttributeValue(nodeFont, "weight"));
                        objFont.Pitch = Convert.ToInt32(PullAttributeValue(nodeFont, "pitch"));
                        objFont.Italic = Convert.ToInt32(PullAttributeValue(nodeFont, "italic"));
                        objFont.Underline = Convert.ToInt32(PullAttributeValue(nodeFont, "underline"));
                        objFont.Strikeout = Convert.ToInt32(PullAttributeValue(nodeFont, "strikeout"));                        
                        // Sizes are stored negated. Abs turns "-10.0" back into 10, and the cast
                        // to int truncates, so "-10.5" also gives 10.
                        objFont.PtSize = (int)System.Math.Abs(Convert.ToDecimal(PullAttributeValue(nodeFont, "ptsize"), CultureInfo.InvariantCulture));
                        mlstFonts.Add(objFont);
                    }
                }
            }
            catch (Exception e)
            {
                // Throw Error
                bolSuccess = false;
                PemUtilErrorEventArgs objError = new PemUtilErrorEventArgs("clPEM.PullAttributes", e);
                OnPemError(objError);
            }

            return bolSuccess;
        }

        /// <summary>
        /// Rewrites the TEMP.XML entry in Files from the current fields and lists: the format lock
        /// values, one zone's attributes, and fully rebuilt labels, images and fonts elements.
        /// Other elements are kept as loaded. The entry's bytes and XmlDoc are replaced only at the
        /// end, so any exception leaves them unchanged, raises clPemError and returns false.
        /// </summary>
        internal bool SaveAttributes()
        {
            bool bolSuccess = true;
            try
            {
                XmlNode nodeRoot;
                // Find the Labels element.
                foreach (clFileInfo f in mlstFiles)
                {
                    if (f.FileName.ToLower().Equals("temp.xml"))
                    {
                        // These bytes are loaded directly, without the UTF-8 to UTF-16 re-encoding
                        // that PullAttributes tries first.
                        MemoryStream stmFile = new MemoryStream(f.FileData);
                        XmlDocument xmlPem = new XmlDocument();
                        XmlDocument xmlPem1 = new XmlDocument();
                        xmlPem.XmlResolver = null;
                        xmlPem1.XmlResolver = null;
                        xmlPem.Load(stmFile);
                        xmlPem1.LoadXml(xmlPem.InnerXml);

                        nodeRoot = xmlPem1.DocumentElement;

                        // Find Format Node
                        XmlNodeList nodeList = nodeRoot.SelectNodes("//format");
                        // Every format element gets the password and the lock flag, and the
                        // attributes are created when missing.
                        foreach (XmlNode nodeFormat in nodeList)
                        {
                            if (nodeFormat.Attributes["lock-password"] == null)
                            {
                                nodeFormat.Attributes.Append(xmlPem1.CreateAttribute("lock-password"));
                            }
                            nodeFormat.Attributes["lock-password"].Value = mstrPassword;
                            if (nodeFormat.Attributes["locked"] == null)
                            {
                                nodeFormat.Attributes.Append(xmlPem1.CreateAttribute("locked"));
                            }
                            if (mbolLocked == false)
                            {
                                nodeFormat.Attributes["locked"].Value = "0";
                            }
                            else
                            {
                                nodeFormat.Attributes["locked"].Value = "1";
                            }
                        }

                        // Create Zones Node if not existent
                        nodeList = nodeRoot.SelectNodes("//zones");
                        // When no zones element exists, one is created with an empty zone under
                        // the root's direct format child. This throws if format is not a direct
                        // child of the root.
                        if (nodeList.Count.Equals(0))
                        {
                            XmlNode nodeFormat = nodeRoot.SelectSingleNode("format");
                            CreateElement(ref nodeFormat, ref xmlPem1, "zones", "");
                            XmlNode nodeZones = nodeRoot.SelectSingleNode("//zones");
                            CreateElement(ref nodeZones, ref xmlPem1, "zone", "");                            
                        }
                        else
                        { // Remove all Zone nodes for overwrite
                            foreach (XmlNode nodeZones in nodeList)
                            {
                                // Replacing the inner XML drops every existing zone and its
                                // attributes, leaving one empty zone per zones element to be
                                // filled from the fields below.
                                nodeZones.InnerXml = "<zone />";      
                            }
                        }
                        
                        // Create Zone Node if not existant
                        nodeList = nodeRoot.SelectNodes("//zone");
                        if (nodeList.Count.Equals(0))
                        {
                            XmlNode nodeZones = nodeRoot.SelectSingleNode("zones");
                            CreateElement(ref nodeZones, ref xmlPem1, "zone", "");
                            nodeList = nodeRoot.SelectNodes("//zone");
                        }          
                        // Update XML 
                        foreach (XmlNode nodeZone in nodeList) {                            
                            if (nodeZone.Attributes["divider"] == null)
                                nodeZone.Attributes.Append(xmlPem1.CreateAttribute("divider"));
                            nodeZone.Attributes["divider"].Value = mstrDivider;
                            if (nodeZone.Attributes["line"] == null)
                                nodeZone.Attributes.Append(xmlPem1.CreateAttribute("line"));
                            nodeZone.Attributes["line"].Value = mstrLine;
                            if (nodeZone.Attributes["locked"] == null)
                                nodeZone.Attributes.Append(xmlPem1.CreateAttribute("locked"));
                            nodeZone.Attributes["locked"].Value = mstrLocked;
                            if (nodeZone.Attributes["header"] == null)
                                nodeZone.Attributes.Append(xmlPem1.CreateAttribute("header"));
                            nodeZone.Attributes["header"].Value = mstrHeader;

                            if (nodeZone.Attributes["image"] == null)
                                nodeZone.Attributes.Append(xmlPem1.CreateAttribute("image"));
                                // The image value is assigned on every zone, whether or not the
                                // attribute was just created.
                                nodeZone.Attributes["image"].Value = mstrImage;
                        }

                        #region Label Element

                        // Find or create the labels element and rewrite its label nodes
                        nodeList = nodeRoot.SelectNodes("labels");
                        if (nodeList.Count.Equals(0))
                        {                            
                            CreateLabelsElement(ref nodeRoot, ref xmlPem1);        
                            nodeList = nodeRoot.SelectNodes("//labels");
                        }                            

                        foreach (XmlNode nodeLabels in nodeList) {
                            // zone-id becomes "0" when there is no divider and "1" otherwise. An
                            // existing labels element must already have zone-id and number
                            // attributes, or the indexer returns null and the save fails.
                            if (mstrDivider.Equals(string.Empty))
                                nodeLabels.Attributes["zone-id"].Value = "0";
                            else                            
                                nodeLabels.Attributes["zone-id"].Value = "1";

                            // Both branches give the label count as text, for example "3" for
                            // three labels and "0" for an empty list.
                            if(mlstLabels.Count > 0)
                                nodeLabels.Attributes["number"].Value = mlstLabels.Count.ToString();                            
                            else
                                nodeLabels.Attributes["number"].Value = "0";

                            // Removing every child node, including comments and text, leaves the
                            // element to be rebuilt purely from mlstLabels in list order.
                            while (nodeLabels.ChildNodes.Count > 0)
                                nodeLabels.RemoveChild(nodeLabels.ChildNodes[0]); // <label />

                            foreach (clLabel objLabel in mlstLabels) {
                                XmlNode nodeLabel = xmlPem1.CreateNode(XmlNodeType.Element, "label", "");

                                // id, range-id, back-label and slave are always written on each
                                // label, while content attributes below are written only when
                                // non-empty.
                                nodeLabel.Attributes.Append(xmlPem1.CreateAttribute("id"));
                                nodeLabel.Attributes["id"].Value = objLabel.ID.ToString();

                                nodeLabel.Attributes.Append(xmlPem1.CreateAttribute("range-id"));
                                nodeLabel.Attributes["range-id"].Value = objLabel.RangeID.ToString();

                                nodeLabel.Attributes.Append(xmlPem1.CreateAttribute("back-label"));
                                nodeLabel.Attributes["back-label"].Value = objLabel.BackLabel.ToString();
                                
                                nodeLabel.Attributes.Append(xmlPem1.CreateAttribute("slave"));
                                nodeLabel.Attributes["slave"].Value = objLabel.Slave.ToString();                                
                                
                                foreach (clContent objContent in objLabel.Contents) {
                                    XmlNode nodeContent = xmlPem1.CreateNode(XmlNodeType.Element, "content", "");                                    

                                    if (!objContent.ZoneID.Equals("")) {
                                        nodeContent.Attributes.Append(xmlPem1.CreateAttribute("zone-id"));
                                        nodeContent.Attributes["zone-id"].Value = objContent.ZoneID;
                                    }

                                    if (!objContent.Ha.Equals("")) {
                                        nodeContent.Attributes.Append(xmlPem1.CreateAttribute("ha"));
                                        nodeContent.Attributes["ha"].Value = objContent.Ha;
                                    }

                                    if (!objContent.St.Equals("")) {
                                        nodeContent.Attributes.Append(xmlPem1.CreateAttribute("st"));
                                        nodeContent.Attributes["st"].Value = objContent.St;
                                    }

                                    if (!objContent.Va.Equals("")) {
                                        nodeContent.Attributes.Append(xmlPem1.CreateAttribute("va"));
                                        nodeContent.Attributes["va"].Value = objContent.Va;
                                    }

                                    if (!objContent.Rot.Equals("")) {
                                        nodeContent.Attributes.Append(xmlPem1.CreateAttribute("rot"));
                                        nodeContent.Attributes["rot"].Value = objContent.Rot;
                                    }
                                                                        
                                    // The data is stored as a text node, so characters such as <
                                    // and & are escaped when the document is saved.
                                    nodeContent.InnerText = objContent.Data;
                                    
                                    nodeLabel.AppendChild(nodeContent);
                                }                                

                                nodeLabels.AppendChild(nodeLabel);
                            }
                        }
                        #endregion

                        #region Image Element
                        
                        // As with labels, only a direct images child of the root is found; when it
                        // is absent, a new one is appended as the last child of the root.
                        nodeList = nodeRoot.SelectNodes("images");
                        if (nodeList.Count.Equals(0))
                        {                            
                            CreateElement(ref nodeRoot, ref xmlPem1,"images","");
                            nodeList = nodeRoot.SelectNodes("//images");
                        }                            

                        foreach (XmlNode nodeImgs in nodeList) {
                            // RemoveAll clears both the children and the attributes of the images
                            // element, so any attributes it carried are lost in either branch.
                            if(mlstImages.Count.Equals(0))
                                nodeImgs.RemoveAll();
                            else {
                                if (nodeImgs.ChildNodes.Count > 0) // <image>
                                    nodeImgs.RemoveAll();

                                // Images are written in list order, and the filename attribute is
                                // left out when the name is empty.
                                foreach (clImage objImage in mlstImages) {                                            
                                    XmlNode nodeImage = xmlPem1.CreateNode(XmlNodeType.Element, "image", "");

                                    if (!objImage.Type.Equals(""))
                                    {
                                        nodeImage.Attributes.Append(xmlPem1.CreateAttribute("type"));
                                        nodeImage.Attributes["type"].Value = objImage.Type.ToString();
                                    }

                                    if (!objImage.ID.Equals(""))
                                    {
                                        nodeImage.Attributes.Append(xmlPem1.CreateAttribute("id"));
                                        nodeImage.Attributes["id"].Value = objImage.ID.ToString();
                                    }

                                    if (!objImage.Filename.Equals(""))
                                    {
                                        nodeImage.Attributes.Append(xmlPem1.CreateAttribute("filename"));
                                        nodeImage.Attributes["filename"].Value = objImage.Filename;
                                    }
                                                                                                        
                                    nodeImgs.AppendChild(nodeImage);
                                }                                                                                                                                    
                            }
                        }

                        #endregion

                        #region Fonts Element

                        // Fonts follow the same steps as images: find or append a direct fonts
                        // child, clear it, and rebuild it from mlstFonts.
                        nodeList = nodeRoot.SelectNodes("fonts");
                        if (nodeList.Count.Equals(0))
                        {
                            CreateElement(ref nodeRoot, ref xmlPem1, "fonts", "");
                            nodeList = nodeRoot.SelectNodes("//fonts");
                        }                            

                        foreach (XmlNode nodeFonts in nodeList) {
                            if (mlstFonts.Count.Equals(0))
                                nodeFonts.RemoveAll();
                            else {
                                if (nodeFonts.ChildNodes.Count > 0)
                                    nodeFonts.RemoveAll();

                                foreach (clFont objFont in mlstFonts) {
                                    XmlNode nodeFont = xmlPem1.CreateNode(XmlNodeType.Element, "font", "");

                                    if (!objFont.ID.Equals(null))
                                    {
                                        nodeFont.Attributes.Append(xmlPem1.CreateAttribute("id"));
                                        nodeFont.Attributes["id"].Value = objFont.ID.ToString();
                                    }

                                    if (!objFont.Color.Equals(null))
                                    {
                                        nodeFont.Attributes.Append(xmlPem1.CreateAttribute("color"));
                                        nodeFont.Attributes["color"].Value = objFont.Color.ToString();
                                    }

                                    if (!objFont.Name.Equals(""))
                                    {
                                        nodeFont.Attributes.Append(xmlPem1.CreateAttribute("name"));
                                        nodeFont.Attributes["name"].Value = objFont.Name;
                                    }

                                    if (!objFont.Height.Equals(null))
                                    {
                                        nodeFont.Attributes.Append(xmlPem1.CreateAttribute("height"));
                                        // Height is written negated, for example 12 becomes "-12".
                                        nodeFont.Attributes["height"].Value = (objFont.Height * -1).ToString();
                                    }

                                    if (!objFont.Weight.Equals(null))
                                    {
                                        nodeFont.Attributes.Append(xmlPem1.CreateAttribute("weight"));
                                        nodeFont.Attributes["weight"].Value = objFont.Weight.ToString();
                                    }

                                    if (!objFont.Pitch.Equals(null))
                                    {
                                        nodeFont.Attributes.Append(xmlPem1.CreateAttribute("pitch"));
                                        nodeFont.Attributes["pitch"].Value = objFont.Pitch.ToString();
                                    }

                                    if (!objFont.Italic.Equals(null))
                                    {
                                        nodeFont.Attributes.Append(xmlPem1.CreateAttribute("italic"));
                                        nodeFont.Attributes["italic"].Value = objFont.Italic.ToString();
                                    }

                                    if (!objFont.Underline.Equals(null))
                                    {
                                        nodeFont.Attributes.Append(xmlPem1.CreateAttribute("underline"));
                                        nodeFont.Attributes["underline"].Value = objFont.Underline.ToString();
                                    }

                                    if (!objFont.Strikeout.Equals(null))
                                    {
                                        nodeFont.Attributes.Append(xmlPem1.CreateAttribute("strikeout"));
                                        nodeFont.Attributes["strikeout"].Value = objFont.Strikeout.ToString();
                                    }

                                    if (!objFont.PtSize.Equals(null))
                                    {
                                        nodeFont.Attributes.Append(xmlPem1.CreateAttribute("ptsize"));
                                        // Point size is written negated with one decimal in the
                                        // invariant culture: PtSize 10 becomes "-10.0", which
                                        // PullAttributes reads back as 10 through Abs. PtSize 0
                                        // gives ".0", which also reads back as 0.
                                        nodeFont.Attributes["ptsize"].Value = (objFont.PtSize * -1).ToString("#.0", CultureInfo.InvariantCulture); 
                                    }   

                                    nodeFonts.AppendChild(nodeFont);
                                }                                                            
                            }
                        }

                        #endregion

                        // Save XML Doc here and write back to the file data
                        MemoryStream memStream = new MemoryStream();
                        // Only the in-memory entry changes here; the archive on disk changes when
                        // Save zips Files.
                        xmlPem1.Save(memStream);
                        mXmlDoc = xmlPem1.InnerXml;
                        f.FileData = memStream.ToArray();

                        // For a path containing debug.pem, the document as first loaded, before
                        // these edits, is also written to debug.xml in the application folder.
                        if (mstrPEMFilename.Contains("debug.pem"))
                            xmlPem.Save(clConstants.gstrPath + "\\debug.xml");
                    }
                }
            }
            catch (Exception e)
            {
                // Throw Error
                bolSuccess = false;
                PemUtilErrorEventArgs objError = new PemUtilErrorEventArgs("clPEM.SaveAttributes", e);
                OnPemError(objError);
            }
        	return bolSuccess;
        }

        /// <summary>
        /// Returns an empty string when the attribute is absent, so an attribute present with an
        /// empty value looks the same as a missing one. A null node throws.
        /// </summary>
        internal string PullAttributeValue(XmlNode pxmlNode, string pstrField)
        {
            // This is a helper function to return a value if an attribute exists
            // It saves testing for null in all the code
            if (pxmlNode.Attributes[pstrField] != null)
                return pxmlNode.Attributes[pstrField].Value;
            else
                return string.Empty;
        }

        /// <summary>
        /// A null node throws here, as happens in PullAttributes when a format has no units child.
        /// </summary>
        internal string PullElementValue(XmlNode pxmlNode)
        {
            // This is a helper function to return a value if an element exists
            // It saves testing for null in all the code
            string strResult = string.Empty;
            if (pxmlNode.InnerText != null)
                strResult = pxmlNode.InnerText;
            return strResult;
        }

        // This function creates a new child element of the type specified.
        private void CreateElement(ref XmlNode pxmlNode, ref XmlDocument pxmlDoc, string pstrElementName, string pstrElementValue)
        {
            // The element is created with no namespace and appended as the last child. An empty
            // value leaves it without a text node, for example <fonts />.
            XmlNode nodeNew = pxmlDoc.CreateNode(XmlNodeType.Element, pstrElementName, "");
            if (!pstrElementValue.Equals(""))
            {
                nodeNew.InnerText = pstrElementValue;
            }
            pxmlNode.AppendChild(nodeNew);
        }

        // This function creates attributes
        private void CreateAttribute(ref XmlNode pxmlNode, ref XmlDocument pxmlDoc, string pstrAttName, string pstrAttValue) {
            // Append adds the attribute and the indexer then finds it by name to set its value.
            // The node must be an element, since other node types have no attribute collection.
            pxmlNode.Attributes.Append(pxmlDoc.CreateAttribute(pstrAttName));
            pxmlNode.Attributes[pstrAttName].Value = pstrAttValue;
        }

        /// <summary>
        /// Appends a labels element whose default attributes are all "0" except zone-id "1", plus
        /// one default label. //labels returns the first labels element in the whole document,
        /// which is the new one only when no other precedes it.
        /// </summary>
        private void CreateLabelsElement(ref XmlNode nderoot, ref XmlDocument pxmlDoc1)
        {
            CreateElement(ref nderoot, ref pxmlDoc1, "labels", "");
            XmlNode node = nderoot.SelectSingleNode("//labels");
            CreateAttribute(ref node, ref pxmlDoc1, "zone-id", "1");
            CreateAttribute(ref node, ref pxmlDoc1, "fm", "0");
            CreateAttribute(ref node, ref pxmlDoc1, "fmstyle", "0");
            CreateAttribute(ref node, ref pxmlDoc1, "fmorientation", "0");
            CreateAttribute(ref node, ref pxmlDoc1, "tsalign", "0");
            CreateAttribute(ref node, ref pxmlDoc1, "tsinverted", "0");
            CreateAttribute(ref node, ref pxmlDoc1, "tsprint", "0");
            CreateAttribute(ref node, ref pxmlDoc1, "tsslave", "0");
            CreateAttribute(ref node, ref pxmlDoc1, "number", "0");
            CreateLabelElement(ref node, ref pxmlDoc1);
        }

        /// <summary>
        /// Adds a label with id 0, range-id -1, back-label 0 and slave 0. SelectSingleNode takes
        /// the first direct label child, which is the new one only when the node had no label
        /// before.
        /// </summary>
        private void CreateLabelElement(ref XmlNode pndeNode, ref XmlDocument pxmlDoc1)
        {
            CreateElement(ref pndeNode, ref pxmlDoc1, "label", "");
            XmlNode node = pndeNode.SelectSingleNode("label");
            CreateAttribute(ref node, ref pxmlDoc1, "id", "0");
            CreateAttribute(ref node, ref pxmlDoc1, "range-id", "-1");
            CreateAttribute(ref node, ref pxmlDoc1, "back-label", "0");
            CreateAttribute(ref node, ref pxmlDoc1, "slave", "0");
        }
        #endregion
    }
}
