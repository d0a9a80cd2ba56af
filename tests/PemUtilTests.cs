/*
 * Checks the PEMUtil library on its own: the format list read from easymark.xml beside the
 * library, and clPEM creating, saving, reading and signalling template files. Each test instance
 * works in its own temp folder, created in the constructor and deleted with its contents in
 * Dispose. NewPem hooks clPemError so the method name of each raised error lands in errors, which
 * tests compare with the names they expect or require to stay empty. Saved templates are zip files
 * holding one XML entry, which some tests open with Ionic.Zip to inspect or rewrite.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Threading;
using Ionic.Zip;
using PEMUtil;
using Xunit;

namespace TemplateUtility.Tests
{
    public class PemUtilTests : IDisposable
    {
        /// <summary>
        /// A new GUID for each instance keeps tests from sharing files with one another or with
        /// leftovers of earlier runs.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "pemtests-" + Guid.NewGuid().ToString("N"));
        private readonly List<string> errors = new List<string>();

        public PemUtilTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        private clPEM NewPem()
        {
            clPEM pem = new clPEM();
            // Errors are recorded rather than shown, so a failing call shows up as its method
            // name, such as clPEM.Read.
            pem.clPemError += (s, e) => errors.Add(e.MethodName);
            return pem;
        }

        private static string FormatFile
        {
            // The format list file read by clFormatDB, in a database folder beside the clPEM
            // assembly; one test overwrites and then deletes it.
            get { return Path.Combine(Path.GetDirectoryName(typeof(clPEM).Assembly.Location), "database", "easymark.xml"); }
        }

        [Fact]
        public void GetFormatsListsTheShippedFormatsLeavingOutTwoPrinterTypes()
        {
            ArrayList formats = clFormatDB.GetFormats();

            List<string> names = formats.Cast<FormatInfo>().Select(f => f.Name).ToList();
            // Four formats are expected, in this order; the test's name holds that two printer
            // types are kept out of the list.
            Assert.Equal(new[] { "LABEL 4 X 2", "LABEL 4 X 6", "SHELF 3 X 1.25", "TAG 2 X 1" }, names);
            FormatInfo shelf = (FormatInfo)formats[2];
            Assert.Equal("Inch", shelf.Units);
            Assert.Equal(3m, shelf.Width);
            Assert.Equal(1.25m, shelf.Height);
            // Display adds width and height with two decimals to the name, so 3 and 1.25 become
            // (3.00 x 1.25).
            Assert.Equal("SHELF 3 X 1.25 (3.00 x 1.25)", shelf.Display);
        }

        [Fact]
        public void SizesWrittenWithADotReadTheSameUnderACommaCulture()
        {
            string file = Path.Combine(dir, "shelf.pem");
            clPEM pem = NewPem();
            pem.CreateNewPEM(file, "SHELF 3 X 1.25");
            pem.Save(file);
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // Under de-DE the decimal separator is a comma, so the checks below show that sizes
            // written with a dot are still parsed as 1.25, both in the format list and in a saved
            // file.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal(1.25m, ((FormatInfo)clFormatDB.GetFormats()[2]).Height);
                clPEM read = NewPem();
                Assert.True(read.Read(file));
                Assert.Equal(1.25m, read.LabelHeight);
                // The shelf format's single font is expected at 8 points.
                Assert.Equal(8, read.Fonts.Single().PtSize);
            }
            finally
            {
                // The culture goes back in finally, so a failed assertion cannot leave the thread
                // on de-DE for later tests.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void GetFormatsOfABrokenOrMissingFileRaisesTheErrorAndKeepsWhatWasRead()
        {
            // Put back from the shipped copy, so even a run stopped half-way leaves no broken file.
            string shipped = Path.Combine(new clPEM().AppPath, "..", "..", "..", "..", "TemplateUtility", "database", "easymark.xml");
            // Collects the method names raised on clFormatDB's static error event during this test
            // only.
            List<string> dbErrors = new List<string>();
            // The New dialogs of other tests leave their message-box handlers on the static event.
            FieldInfo handlers = typeof(clFormatDB).GetField("clFormatDBError", BindingFlags.NonPublic | BindingFlags.Static);
            object others = handlers.GetValue(null);
            // Clearing the field detaches the handlers held there; they are put back in finally.
            handlers.SetValue(null, null);
            clFormatDBErrorHandler handler = (s, e) => dbErrors.Add(e.MethodName);
            clFormatDB.clFormatDBError += handler;
            try
            {
                // Format A has units and a label size, while B has neither; the test expects A to
                // be kept and one error to be raised for the file.
                File.WriteAllText(FormatFile, "<formats><format name=\"A\"><printertype>P</printertype><units>Inch</units><label width=\"1\" height=\"2\" /></format>"
                    + "<format name=\"B\"><printertype>P</printertype></format></formats>");
                ArrayList broken = clFormatDB.GetFormats();
                File.Delete(FormatFile);
                // With the file deleted, GetFormats returns an empty list and raises the error a
                // second time.
                ArrayList missing = clFormatDB.GetFormats();

                Assert.Equal(new[] { "A" }, broken.Cast<FormatInfo>().Select(f => f.Name));
                Assert.Empty(missing);
                Assert.Equal(new[] { "clFormatDB.GetFormats", "clFormatDB.GetFormats" }, dbErrors);
            }
            finally
            {
                handlers.SetValue(null, others);
                // Copies the shipped file back over FormatFile whatever the outcome of the checks.
                File.Copy(shipped, FormatFile, true);
            }
        }

        [Fact]
        public void ANewFileSavedAndReadBackKeepsFormatZoneFieldsLockAndLabels()
        {
            string file = Path.Combine(dir, "new.pem");
            clPEM pem = NewPem();
            Assert.True(pem.CreateNewPEM(file, "LABEL 4 X 6"));
            // Every zone string and both lock fields are set before saving, so the round trip
            // below covers each of them.
            pem.Divider = "0V50.000;1H25.000";
            pem.Line = "2";
            pem.Locked = "0;1";
            pem.Header = "1";
            pem.Image = "";
            pem.LockPassword = "secret";
            pem.PasswordLocked = true;
            clLabel label = pem.Labels.Single();
            label.RangeID = 3;
            label.Contents.Add(new clContent { ZoneID = "0", Ha = "1", St = "2", Data = "Lot 5" });
            // The second content holds the literal text [eot], which must come back unchanged.
            label.Contents.Add(new clContent { ZoneID = "1", Data = "[eot]" });
            Assert.True(pem.Save(file));

            string xml;
            using (ZipFile zip = ZipFile.Read(file))
            {
                ZipEntry entry = zip.Entries.Single();
                // The saved file must be a zip with exactly one entry, named temp.xml in any
                // letter case.
                Assert.Equal("temp.xml", entry.FileName.ToLower());
                MemoryStream ms = new MemoryStream();
                entry.Extract(ms);
                // StreamReader picks the entry's encoding from its byte order mark before the text
                // is checked.
                xml = new StreamReader(new MemoryStream(ms.ToArray()), true).ReadToEnd();
            }
            // The lock password and the lock flag are attributes of the format element, with
            // locked written as 1 when PasswordLocked is true.
            Assert.Contains("<format name=\"LABEL 4 X 6\" lock-password=\"secret\" locked=\"1\">", xml);
            Assert.Contains("<zone divider=\"0V50.000;1H25.000\" line=\"2\" locked=\"0;1\" header=\"1\" image=\"\" />", xml);
            Assert.Contains("name=\"Sans\"", xml);
            // A template without images still writes an empty images element.
            Assert.Contains("<images />", xml);

            clPEM read = NewPem();
            Assert.True(read.Read(file));
            Assert.Equal("LABEL 4 X 6", read.FormatName);
            Assert.Equal("Inch", read.Units);
            Assert.Equal(4m, read.LabelWidth);
            Assert.Equal(6m, read.LabelHeight);
            Assert.Equal("0V50.000;1H25.000", read.Divider);
            Assert.Equal("2", read.Line);
            Assert.Equal("0;1", read.Locked);
            Assert.Equal("1", read.Header);
            Assert.Equal("", read.Image);
            Assert.Equal("secret", read.LockPassword);
            Assert.True(read.PasswordLocked);
            clLabel readLabel = read.Labels.Single();
            Assert.Equal(3, readLabel.RangeID);
            Assert.Equal(new[] { "Lot 5", "[eot]" }, readLabel.Contents.Select(c => c.Data));
            Assert.Equal("2", readLabel.Contents[0].St);
            clFont font = read.Fonts.Single();
            Assert.Equal("Sans", font.Name);
            // The new 4 x 6 label's one font is Sans at 12 points, against 8 points on the shelf
            // format.
            Assert.Equal(12, font.PtSize);
            Assert.Empty(errors);
        }

        [Fact]
        public void AddImageNeedsAFileFirstThenTravelsInTheZip()
        {
            string image = Path.Combine(dir, "logo.bmp");
            byte[] bytes = { 66, 77, 1, 2, 3, 4 };
            File.WriteAllBytes(image, bytes);
            string file = Path.Combine(dir, "image.pem");

            clPEM pem = NewPem();
            // Before CreateNewPEM there is no template to add to, so AddImage returns false and
            // raises one error.
            Assert.False(pem.AddImage(image, 7, 1));
            Assert.Equal(new[] { "clPEM.AddImage" }, errors);
            errors.Clear();

            pem.CreateNewPEM(file, "TAG 2 X 1");
            Assert.True(pem.AddImage(image, 7, 1));
            // The image file is closed again once its bytes are read.
            File.Open(image, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
            Assert.True(pem.Save(file));

            clPEM read = NewPem();
            Assert.True(read.Read(file));
            clImage readImage = read.Images.Single();
            // Only the file name is stored, not the temp folder path, together with the ID and
            // type passed to AddImage.
            Assert.Equal("logo.bmp", readImage.Filename);
            Assert.Equal(7, readImage.ID);
            Assert.Equal(1, readImage.Type);
            // The image's bytes travel in the zip and come back under Files with that same name.
            Assert.Equal(bytes, read.Files.Single(f => f.FileName == "logo.bmp").FileData);
            Assert.Empty(errors);
        }

        [Fact]
        public void ReadingAgainOrStartingANewFileForgetsTheEarlierFile()
        {
            string image = Path.Combine(dir, "logo.bmp");
            File.WriteAllBytes(image, new byte[] { 66, 77 });
            string withImage = Path.Combine(dir, "with-image.pem");
            string plain = Path.Combine(dir, "plain.pem");
            clPEM pem = NewPem();
            pem.CreateNewPEM(plain, "TAG 2 X 1");
            pem.Save(plain);
            pem.CreateNewPEM(withImage, "TAG 2 X 1");
            pem.AddImage(image, 1, 1);
            pem.Save(withImage);

            clPEM read = NewPem();
            read.Read(withImage);
            // Reading the same file twice must replace, not add to, the images, labels and fonts
            // of the first read.
            read.Read(withImage);
            Assert.Single(read.Images);
            Assert.Single(read.Labels);
            Assert.Single(read.Fonts);
            // CreateNewPEM drops the image but starts the new template with one label.
            read.CreateNewPEM(Path.Combine(dir, "new.pem"), "TAG 2 X 1");
            Assert.Empty(read.Images);
            Assert.Single(read.Labels);
            read.Read(plain);
            // After the plain file is read, Files holds a single entry, so nothing is left from
            // the file that had an image.
            Assert.Single(read.Files);
            Assert.Empty(errors);
        }

        [Fact]
        public void AUtf8TemplateReadsItsTextUnchanged()
        {
            string file = Path.Combine(dir, "utf8.pem");
            clPEM pem = NewPem();
            pem.CreateNewPEM(file, "TAG 2 X 1");
            pem.Labels.Single().Contents.Add(new clContent { ZoneID = "0", Data = "1+1 = 2 \u00b0C" });
            pem.Save(file);
            using (ZipFile zip = ZipFile.Read(file))
            {
                MemoryStream ms = new MemoryStream();
                zip.Entries.Single().Extract(ms);
                string xml = new StreamReader(new MemoryStream(ms.ToArray()), true).ReadToEnd();
                zip.RemoveEntry(zip.Entries.Single());
                // Rewrites the entry as UTF-8 without a byte order mark, with the declared
                // encoding changed from utf-16 to utf-8 to match, so Read must decode the degree
                // sign from UTF-8.
                zip.AddEntry("TEMP.XML", new MemoryStream(new UTF8Encoding(false).GetBytes(xml.Replace("utf-16", "utf-8"))));
                zip.Save();
            }

            clPEM read = NewPem();
            Assert.True(read.Read(file));
            // The plus sign, the equals sign and the degree sign must all come through exactly as
            // written.
            Assert.Equal("1+1 = 2 \u00b0C", read.Labels.Single().Contents.Single().Data);
        }

        [Fact]
        public void WriteSignalFileNamesTheSavedFileBesideTheLibrary()
        {
            string file = Path.Combine(dir, "signal.pem");
            clPEM pem = NewPem();
            pem.CreateNewPEM(file, "TAG 2 X 1");
            pem.Save(file);

            // The signal file must name the path the template was last saved to.
            Assert.True(pem.WriteSignalFile());

            string signal = Path.Combine(pem.AppPath, "emuTemp.txt");
            // AppPath is the folder that holds PEMUtil.dll, and emuTemp.txt is written there.
            Assert.True(File.Exists(Path.Combine(pem.AppPath, "PEMUtil.dll")));
            Assert.Equal(file, File.ReadAllText(signal).Trim());
        }

        [Fact]
        public void ReadOfAFileThatIsNoPemRaisesTheErrorAndReturnsFalse()
        {
            string file = Path.Combine(dir, "plain.pem");
            // Plain text is no zip, so Read fails, returns false and raises one error named
            // clPEM.Read.
            File.WriteAllText(file, "not a zip");
            clPEM pem = NewPem();

            Assert.False(pem.Read(file));
            Assert.Equal(new[] { "clPEM.Read" }, errors);
        }
    }
}
