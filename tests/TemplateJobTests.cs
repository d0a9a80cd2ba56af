/*
 * Drives the whole program through MainForm as a user would, with menu clicks, tool buttons,
 * clicks on the label and answers to dialogs, then checks the zones, the windows and the .pem
 * files written. Each instance has its own temp folder and its own MainForm. Start sets the start
 * argument and shows the form, New answers the ChooseFormat dialog, and each DialogDriver is given
 * one reply per dialog the steps raise and records their texts in Seen. Leaves, Status and the
 * zone recap list read the results back. Dispose clears each child's unsaved state before closing,
 * so no prompt blocks the teardown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PEMUtil;
using Xunit;

namespace TemplateUtility.Tests
{
    /// <summary>
    /// Each job of the program, run through MainForm and its template windows as a user would.
    /// A 4 x 2 inch label is 384 x 192 pixels at the 96 dpi of Xvfb.
    /// </summary>
    public class TemplateJobTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "jobs-" + Guid.NewGuid().ToString("N"));
        private readonly MainForm main = new MainForm();

        public TemplateJobTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            // Marking each child as MDI with no unsaved changes lets main close them without
            // asking to save; a child opened from the start argument has IsMDI false, and closing
            // one of those saves and signals, as a test below shows.
            foreach (Form child in main.MdiChildren)
            {
                ((BaseTemplate)child).IsMDI = true;
                ((BaseTemplate)child).userTemplate1.NeedSave = false;
            }
            main.Close();
            main.Dispose();
            // Removes the folder together with every file the test saved in it.
            Directory.Delete(dir, true);
        }

        private void Start(string args)
        {
            // An empty argument opens no template, while a path opens that file in a window.
            main.argsFileName = args;
            main.Show();
            // Processes pending window messages, so the form has finished showing before the test
            // goes on.
            Application.DoEvents();
        }

        /// <summary>A menu item found by its caption: a maximized template adds items to the menu bar.</summary>
        private ToolStripItem Menu(string menuKey, string itemKey)
        {
            // Single makes the lookup fail if no menu, or more than one, has the caption that
            // Ui.Text gives for the key.
            ToolStripMenuItem menu = main.MainMenuStrip.Items.OfType<ToolStripMenuItem>().Single(i => i.Text == Ui.Text(menuKey));
            return menu.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == Ui.Text(itemKey));
        }

        private BaseTemplate New(string find, string margin, string border)
        {
            // Fills in the ChooseFormat dialog: find narrows the format list, margin and border
            // are the sizes typed in, and OK accepts it.
            using (new DialogDriver(f =>
            {
                Ui.Find<TextBox>(f, "txtFind").Text = find;
                Ui.Find<TextBox>(f, "txtMargin").Text = margin;
                ((ChooseFormat)f).BorderSize = border;
                f.DialogResult = DialogResult.OK;
            }))
            {
                Menu("fileToolStripMenuItem", "newToolStripMenuItem").PerformClick();
            }
            // The new template is taken to be the last MDI child.
            return (BaseTemplate)main.MdiChildren.Last();
        }

        private string InDir(string name)
        {
            return Path.Combine(dir, name);
        }

        private static List<Zone> Leaves(BaseTemplate template)
        {
            // Keeps only zones whose Zone1Order is zero, ordered by zone number, which is how the
            // tests count and index the zones they see.
            return template.userTemplate1.m_ZoneRecapList.Where(z => z.Zone1Order == 0).OrderBy(z => z.ZoneNumber).ToList();
        }

        private static void Click(BaseTemplate template, int x, int y)
        {
            // A mouse down on a point of the label is enough to select the zone there; no mouse up
            // is sent.
            Ui.Mouse(template.userTemplate1, "OnMouseDown", x, y);
        }

        private static string Status(BaseTemplate template)
        {
            return Ui.Find<StatusStrip>(template, "statusStrip1").Items[0].Text;
        }

        /// <summary>A 4 x 2 template split once, vertically at the middle.</summary>
        private BaseTemplate SplitTemplate()
        {
            BaseTemplate template = New("LABEL 4 X 2", "", "0");
            // The point (192, 96) is the middle of the 384 x 192 label, so splitting there gives
            // the divider 0V50.000 that later tests read back.
            Click(template, 192, 96);
            Ui.Tool(template, "btnAddZoneRight").PerformClick();
            return template;
        }

        /// <summary>The split template, saved to the path.</summary>
        private BaseTemplate SavedSplitTemplate(string file)
        {
            BaseTemplate template = SplitTemplate();
            template.userTemplate1.Filename = file;
            // Save(false) writes to Filename without a dialog, whereas Save(true) opens Save As.
            template.Save(false);
            return template;
        }

        /// <summary>Answers the Save As dialog with the path, noting the name it was seeded with.</summary>
        private static Action<Form> SaveAs(string path, List<string> seeded)
        {
            return f =>
            {
                // Takes the single control whose type is exactly ComboBox with the DropDown style
                // as the file name box.
                ComboBox name = f.Controls.OfType<ComboBox>().Single(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
                // Records the name the dialog was seeded with before overwriting it with the full
                // path.
                seeded.Add(name.Text);
                name.Text = path;
                f.Controls.OfType<Button>().Single(b => b.Text == "Save").PerformClick();
            };
        }

        /// <summary>Add border on the selected zone, with the size typed in ChooseBorder.</summary>
        private static void AddBorder(BaseTemplate template, string size)
        {
            // Types the size into ChooseBorder and accepts it with OK.
            using (new DialogDriver(f => { ((ChooseBorder)f).BorderSize = size; f.DialogResult = DialogResult.OK; }))
            {
                Ui.Tool(template, "btnAddBorder").PerformClick();
            }
        }

        [Fact]
        public void StartWithoutArgumentsShowsTheMainWindowWithItsMenus()
        {
            Start("");

            // Without a start file the form is an empty MDI container with the three menus File,
            // Label and Window.
            Assert.True(main.IsMdiContainer);
            Assert.Empty(main.MdiChildren);
            Assert.Equal(Ui.Text("MainForm"), main.Text);
            Assert.Equal(new[] { "&File", "&Label", "&Window" }, main.MainMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text));
            Assert.Equal("Save &As", Menu("fileToolStripMenuItem", "saveAsToolStripMenuItem").Text);
        }

        [Fact]
        public void StartWithAPemOpensItAndClosingAfterAnEditSavesWithoutAskingAndSignals()
        {
            clPEM pem = new clPEM();
            string file = InDir("called.pem");
            pem.CreateNewPEM(file, "TAG 2 X 1");
            pem.Save(file);
            Start(" " + file);
            BaseTemplate template = (BaseTemplate)main.MdiChildren.Single();
            // A template opened from the start argument is not an MDI template.
            Assert.False(template.IsMDI);
            // The 2 x 1 tag's width is 2 in label units.
            Assert.Equal(2m, template.userTemplate1.LabelWidthUnits);
            // The point (96, 48) is the centre of the 192 x 96 tag, so adding a zone below splits
            // it at half height and the saved divider reads 0H50.000.
            Click(template, 96, 48);
            Ui.Tool(template, "btnAddZoneBelow").PerformClick();
            // The window loads its icon from the working folder, so that changes only now.
            string oldDirectory = Environment.CurrentDirectory;
            Environment.CurrentDirectory = dir;
            try
            {
                // No dialog reply is set up, so the close must save without asking; the file lands
                // as untitled.pem in dir, the working folder at that moment.
                template.Close();
            }
            finally
            {
                Environment.CurrentDirectory = oldDirectory;
            }

            Assert.Empty(main.MdiChildren);
            string saved = InDir("untitled.pem");
            clPEM read = new clPEM();
            Assert.True(read.Read(saved));
            Assert.Equal("0H50.000", read.Divider);
            // The signal file beside PEMUtil.dll names the saved path.
            Assert.Equal(saved, File.ReadAllText(Path.Combine(pem.AppPath, "emuTemp.txt")).Trim());
        }

        [Fact]
        public void StartWithAPathToNoFileSaysThereIsNoFileToLoad()
        {
            using (DialogDriver driver = new DialogDriver(DialogDriver.Reply(DialogResult.OK)))
            {
                // A path to no file shows one msgNoFileToLoad box, answered OK, and opens no
                // template.
                Start(" " + InDir("missing.pem"));
                Application.DoEvents();
                Assert.Equal(new[] { Ui.Text("msgNoFileToLoad") }, driver.Seen);
            }
            Assert.Empty(main.MdiChildren);
        }

        [Fact]
        public void NewListsTheFormatsFiltersThemAndDrawsTheLabelWithMarginAndBorder()
        {
            Start("");
            List<int> listed = new List<int>();
            using (new DialogDriver(f =>
            {
                ListBox list = Ui.Find<ListBox>(f, "lboxFormatList");
                // The list holds all four formats until txtFind is set to tag, which leaves one,
                // so the filter matches TAG 2 X 1 regardless of letter case.
                listed.Add(list.Items.Count);
                Ui.Find<TextBox>(f, "txtFind").Text = "tag";
                listed.Add(list.Items.Count);
                ((ChooseFormat)f).MarginSize = "0.1";
                ((ChooseFormat)f).BorderSize = "0.05";
                f.DialogResult = DialogResult.OK;
            }))
            {
                Menu("fileToolStripMenuItem", "newToolStripMenuItem").PerformClick();
            }
            BaseTemplate template = (BaseTemplate)main.MdiChildren.Single();

            Assert.Equal(new[] { 4, 1 }, listed);
            // The 2 x 1 tag is 192 x 96 pixels at 96 dpi.
            Assert.Equal(192, template.userTemplate1.Width);
            Assert.Equal(96, template.userTemplate1.Height);
            // A margin of 0.1 and a border of 0.05 on the tag give nine leaf zones, four of them
            // border lines.
            Assert.Equal(9, Leaves(template).Count);
            Assert.Equal(4, Leaves(template).Count(z => z.ZoneType == "Line"));
            Rule ruleTop = Ui.Find<Rule>(template, "ruleTop");
            Assert.True(ruleTop.Visible);
            // The top ruler is the label width plus 10 pixels.
            Assert.Equal(2 * 96 + 10, ruleTop.Width);
        }

        [Fact]
        public void OpenShowsTheSavedZonesAndASecondOpenOfTheSameFileIsRefused()
        {
            Start("");
            string file = InDir("open.pem");
            BaseTemplate first = SavedSplitTemplate(file);
            // The point (300, 96) lies in the right half, which is zone 1.
            Click(first, 300, 96);
            // Yes answers the prompt these steps raise.
            using (new DialogDriver(DialogDriver.Reply(DialogResult.Yes)))
            {
                // Zone 1 becomes a Line zone and zone 0 lockable, so the reopened file must show
                // Text then Line, with a lock only on zone 0.
                first.userTemplate1.UpdateZoneType(1, "Line");
                first.userTemplate1.UpdateZoneLock(0, true);
                first.Save(false);
            }
            first.Close();

            BaseTemplate opened = main.OpenFile(file, true);

            Assert.Equal(new[] { "Text", "Line" }, Leaves(opened).Select(z => z.ZoneType));
            Assert.Equal(new[] { true, false }, Leaves(opened).Select(z => z.Lockable));
            // Zone 1 starts at x 192, half of the 384-pixel width.
            Assert.Equal(192, Leaves(opened)[1].ZoneBegin.X);
            using (DialogDriver driver = new DialogDriver(DialogDriver.Reply(DialogResult.OK)))
            {
                // Opening a file that is already open in a window shows an msgFileIsAlreadyOpen
                // box, returns null and adds no window.
                Assert.Null(main.OpenFile(file, true));
                Assert.Equal(new[] { Ui.Text("msgFileIsAlreadyOpen") }, driver.Seen);
            }
            Assert.Single(main.MdiChildren);
        }

        [Fact]
        public void SaveAndSaveAsWriteFilesThatOpenAndCloseWithChangesAsks()
        {
            Start("");
            string file = InDir("first.pem");
            string other = InDir("second.pem");
            BaseTemplate template = SavedSplitTemplate(file);
            // The window title is the saved path.
            Assert.Equal(file, template.Text);
            List<string> seeded = new List<string>();
            using (new DialogDriver(SaveAs(other, seeded)))
            {
                template.Save(true);
            }

            // Save As is seeded with the current file name only, without its folder.
            Assert.Equal(new[] { "first.pem" }, seeded);
            Assert.Equal(other, template.Text);
            clPEM read = new clPEM();
            Assert.True(read.Read(other));
            // The file written by Save As holds the same vertical split.
            Assert.Equal("0V50.000", read.Divider);

            Click(template, 300, 96);
            Ui.Tool(template, "btnAddZoneBelow").PerformClick();
            // The replies come in order: Cancel to the save-changes prompt on the first close, OK
            // to the already-open box, and No on the second close, so the change is dropped.
            using (DialogDriver driver = new DialogDriver(DialogDriver.Reply(DialogResult.Cancel), DialogDriver.Reply(DialogResult.OK), DialogDriver.Reply(DialogResult.No)))
            {
                template.Close();
                Assert.Single(main.MdiChildren);
                // The window left open still holds its file.
                Assert.Null(main.OpenFile(other, true));
                Assert.Equal(Ui.Text("msgFileIsAlreadyOpen"), driver.Seen[1]);
                template.Close();
                Assert.Equal(Ui.Text("msgSaveChanges"), driver.Seen[0]);
            }
            Assert.Empty(main.MdiChildren);
            Assert.True(read.Read(other));
            // The horizontal split added after Save As was never saved, so the file still holds
            // only 0V50.000.
            Assert.Equal("0V50.000", read.Divider);
        }

        [Fact]
        public void ClosingAnUntitledTemplateWithYesSavesItOrStaysOpenWhenTheSaveDialogIsCancelled()
        {
            Start("");
            BaseTemplate template = SplitTemplate();
            // Yes to saving an untitled template leads to msgSaveSaveAs, and answering that with
            // Cancel keeps the window open.
            using (DialogDriver driver = new DialogDriver(DialogDriver.Reply(DialogResult.Yes), DialogDriver.Reply(DialogResult.Cancel)))
            {
                template.Close();
                Assert.Equal(Ui.Text("msgSaveSaveAs"), driver.Seen[1]);
            }
            Assert.Single(main.MdiChildren);

            string file = InDir("closed.pem");
            // Yes and then the Save As answer save the template to closed.pem and let the window
            // close.
            using (new DialogDriver(DialogDriver.Reply(DialogResult.Yes), SaveAs(file, new List<string>())))
            {
                template.Close();
            }
            Assert.Empty(main.MdiChildren);
            // Nothing holds the saved file any more, so it can be opened again.
            Assert.NotEqual(-1, TemplateRegistry.Register(file));
        }

        [Fact]
        public void ASaveWhoseLabelsCannotBeRebuiltLeavesTheFileAsItWas()
        {
            Start("");
            string file = InDir("zone1only.pem");
            clPEM pem = new clPEM();
            // The file has a vertical split and content for zone 1 only; saving it again from the
            // template fails in ExportDataToPem.
            pem.CreateNewPEM(file, "LABEL 4 X 2");
            pem.Divider = "0V50.000";
            pem.Labels.Single().Contents.Add(new clContent { ZoneID = "1", Data = "Lot 5" });
            pem.Save(file);
            BaseTemplate template = main.OpenFile(file, true);

            using (DialogDriver driver = new DialogDriver(DialogDriver.Reply(DialogResult.OK)))
            {
                template.Save(false);
                // The failure is reported in a box whose text starts with ExportDataToPem failed.
                Assert.StartsWith("ExportDataToPem failed", driver.Seen[0]);
            }
            clPEM read = new clPEM();
            read.Read(file);
            // The content written before the failed save is still in the file.
            Assert.Equal("Lot 5", read.Labels.Single().Contents.Single().Data);
        }

        [Fact]
        public void ClickingSelectsAZoneAndNextAndPreviousStepThroughTheZones()
        {
            Start("");
            BaseTemplate template = New("LABEL 4 X 2", "", "0");
            using (DialogDriver driver = new DialogDriver(DialogDriver.Reply(DialogResult.OK)))
            {
                // Adding a zone with nothing selected only shows msgAZoneMustBeSelected.
                Ui.Tool(template, "btnAddZoneAbove").PerformClick();
                Assert.Equal(Ui.Text("msgAZoneMustBeSelected"), driver.Seen[0]);
            }
            Click(template, 192, 96);
            Ui.Tool(template, "btnAddZoneRight").PerformClick();

            Click(template, 300, 96);
            // The click at (300, 96) selects zone 1, and the zone info tab shows its number.
            Assert.True(template.userTemplate1.m_ZoneRecapList.Single(z => z.Selected).ZoneNumber == 1);
            Assert.Equal(Ui.Text("tabZoneInfo") + " 1", Ui.Find<TabPage>(template, "tabZoneInfo").Text);
            // Next from zone 1, the last zone, reports msgLastZone in the status bar.
            Ui.Tool(template, "btnNext").PerformClick();
            Assert.Equal(Ui.Text("msgLastZone"), Status(template));
            // Previous moves to zone 0, so the tab shows 0; a second Previous then reports
            // msgFirstZone.
            Ui.Tool(template, "btnPrevious").PerformClick();
            Assert.Equal(Ui.Text("msgPrevious"), Status(template));
            Assert.Equal(Ui.Text("tabZoneInfo") + " 0", Ui.Find<TabPage>(template, "tabZoneInfo").Text);
            Ui.Tool(template, "btnPrevious").PerformClick();
            Assert.Equal(Ui.Text("msgFirstZone"), Status(template));
        }

        [Fact]
        public void AddZoneSplitsTheClickedZoneAtTheSnappedClick()
        {
            Start("");
            BaseTemplate template = New("LABEL 4 X 2", "", "0");
            ((ToolStripDropDownButton)Ui.Tool(template, "ddbSnap")).DropDownItems["Snap8"].PerformClick();

            // With Snap8 chosen, the test expects the click at x 101 to put the split at 96 and,
            // in the right zone, y 50 to put it at 48.
            Click(template, 101, 50);
            Ui.Tool(template, "btnAddZoneLeft").PerformClick();
            Click(template, 300, 50);
            Ui.Tool(template, "btnAddZoneBelow").PerformClick();

            // The leaves are the left zone starting at 0, then the right zone split into a top and
            // a bottom zone, both starting at x 96.
            Assert.Equal(new[] { 0, 96, 96 }, Leaves(template).Select(z => z.ZoneBegin.X));
            Assert.Equal(new[] { 0, 0, 48 }, Leaves(template).Select(z => z.ZoneBegin.Y));
        }

        [Fact]
        public void AddBorderPutsBorderZonesInTheZoneAndResizeMovesTheChosenSide()
        {
            Start("");
            BaseTemplate template = New("LABEL 4 X 2", "", "0");
            // Splits at y 96, half the height; the click at (192, 150) then selects the bottom
            // zone.
            Click(template, 192, 96);
            Ui.Tool(template, "btnAddZoneBelow").PerformClick();
            Click(template, 192, 150);
            AddBorder(template, "0.1");
            // A 0.1 border in the bottom zone adds four Line zones inside it, six leaves in all.
            Assert.Equal(6, Leaves(template).Count);
            Assert.Equal(4, Leaves(template).Count(z => z.ZoneType == "Line" && z.ZoneBegin.Y >= 96));

            // Selects the top zone and moves its bottom side to 0.5 inch.
            Click(template, 192, 40);
            using (new DialogDriver(f =>
            {
                Ui.Find<RadioButton>(f, "rbBottom").Checked = true;
                Ui.Find<TextBox>(f, "txtDimension").Text = "0.5";
                f.DialogResult = DialogResult.OK;
            }))
            {
                Ui.Tool(template, "btnResize").PerformClick();
            }
            // Half an inch is 48 pixels at 96 dpi, so the top zone now ends at y 48.
            Assert.Equal(48, Leaves(template)[0].ZoneEnd.Y);
        }

        [Fact]
        public void DraggingTheBarOfAClickedSplitLineMovesTheLine()
        {
            Start("");
            BaseTemplate template = SplitTemplate();

            Click(template, 192, 96);
            // Clicking on the split line puts one TemplateShape bar on the label, vertical for a
            // vertical split.
            TemplateShape bar = template.userTemplate1.Controls.OfType<TemplateShape>().Single();
            Assert.Equal(TShape.ShapeType.LineVertical, bar.Shape);
            // The bar's mouse points are in its own coordinates, so moving from x 1 to x 49 drags
            // it 48 pixels to the right.
            Ui.Mouse(bar, "OnMouseDown", 1, 10);
            Ui.Mouse(bar, "OnMouseMove", 49, 10);
            Ui.Mouse(bar, "OnMouseUp", 49, 10);

            // The line moves from 192 to 240, and 240 / 96 gives 2.5 inches as zone 1's start.
            Assert.Equal(new[] { 0, 240 }, Leaves(template).Select(z => z.ZoneBegin.X));
            Assert.Equal(2.5f, Leaves(template)[1].ZoneBeginF.X);
        }

        [Fact]
        public void UndoAndRedoASplitAndUndoingABorderRemovesItWhole()
        {
            Start("");
            BaseTemplate template = SplitTemplate();
            // Undo of the split leaves one zone; Redo brings both back.
            Ui.Tool(template, "btnUndo").PerformClick();
            Assert.Single(Leaves(template));
            Ui.Tool(template, "btnRedo").PerformClick();
            Assert.Equal(2, Leaves(template).Count);

            Click(template, 300, 96);
            AddBorder(template, "0.1");
            Assert.Equal(6, Leaves(template).Count);
            // Undo of a border asks with msgUndoABorder, and Yes takes away all four border zones
            // at once, back to two leaves.
            using (DialogDriver driver = new DialogDriver(DialogDriver.Reply(DialogResult.Yes)))
            {
                Ui.Tool(template, "btnUndo").PerformClick();
                Assert.Equal(new[] { Ui.Text("msgUndoABorder") }, driver.Seen);
            }
            Assert.Equal(2, Leaves(template).Count);
        }

        [Fact]
        public void ApplyInThePropertyBoxMakesALineZoneAndItsLockIsSaved()
        {
            Start("");
            string file = InDir("apply.pem");
            BaseTemplate template = SavedSplitTemplate(file);
            Click(template, 300, 96);
            // Makes zone 1 a locked Line zone through the property box, applied with btnApply.
            Ui.Find<ComboBox>(template, "cbType").SelectedItem = "Line";
            Ui.Find<CheckBox>(template, "cbLocked").Checked = true;
            Ui.Find<Button>(template, "btnApply").PerformClick();

            Assert.Equal("Line", Leaves(template)[1].ZoneType);
            Assert.True(Leaves(template)[1].Lockable);
            // The save asks one question here, answered Yes.
            using (new DialogDriver(DialogDriver.Reply(DialogResult.Yes)))
            {
                template.Save(false);
            }
            clPEM read = new clPEM();
            read.Read(file);
            // Line and Locked both list zone 1, the zone that was changed.
            Assert.Equal("1", read.Line);
            Assert.Equal("1", read.Locked);
        }

        [Fact]
        public void LockAsksForAMatchingPasswordAndUnlockNeedsIt()
        {
            Start("");
            string file = InDir("lock.pem");
            BaseTemplate template = SavedSplitTemplate(file);
            Action<Form> answer(string password, string confirm)
            {
                return f => { ((PreferencesDialog)f).Password = password; ((PreferencesDialog)f).Confirm = confirm; f.DialogResult = DialogResult.OK; };
            }
            // The first answer gives passwords that differ, the OK reply closes the
            // msgPasswordsDontMatch box, and the third answer gives matching ones.
            using (DialogDriver driver = new DialogDriver(answer("a", "b"), DialogDriver.Reply(DialogResult.OK), answer("pw", "pw")))
            {
                template.Lock();
                Assert.Equal(Ui.Text("msgPasswordsDontMatch"), driver.Seen[1]);
            }
            // A locked template disables adding zones.
            Assert.False(Ui.Tool(template, "btnAddZoneAbove").Enabled);
            template.Save(false);
            clPEM read = new clPEM();
            read.Read(file);
            Assert.True(read.PasswordLocked);
            Assert.Equal("pw", read.LockPassword);

            // Unlock takes only a password: x is refused with msgFileNotDocumentPassword, then pw,
            // the lock password, is accepted and editing comes back.
            using (DialogDriver driver = new DialogDriver(answer("x", ""), DialogDriver.Reply(DialogResult.OK), answer("pw", "")))
            {
                template.Unlock();
                Assert.Equal(Ui.Text("msgFileNotDocumentPassword"), driver.Seen[1]);
            }
            Assert.True(Ui.Tool(template, "btnAddZoneAbove").Enabled);
        }

        [Fact]
        public void ZoomAndRotateRedrawTheLabelAndRulersWithEditingDisabled()
        {
            Start("");
            BaseTemplate template = New("LABEL 4 X 2", "", "0");
            Rule ruleTop = Ui.Find<Rule>(template, "ruleTop");
            Rule ruleSide = Ui.Find<Rule>(template, "ruleSide");

            // Zooming in doubles the width from 384 to 768, turns editing off and widens the top
            // ruler to 2 * 394 + 10; zooming out undoes both.
            Ui.Tool(template, "btnZoomIn").PerformClick();
            Assert.Equal(768, template.userTemplate1.Width);
            Assert.Equal(2 * 394 + 10, ruleTop.Width);
            Assert.False(Ui.Tool(template, "btnAddZoneAbove").Enabled);
            Ui.Tool(template, "btnZoomOut").PerformClick();
            Assert.Equal(384, template.userTemplate1.Width);
            Assert.True(Ui.Tool(template, "btnAddZoneAbove").Enabled);

            // Rotating swaps width and height, and the rulers follow with 192 + 10 on top and 384
            // + 10 at the side.
            Ui.Tool(template, "btnRotateView").PerformClick();
            Assert.True(template.IsRotated);
            Assert.Equal(192, template.userTemplate1.Width);
            Assert.Equal(384, template.userTemplate1.Height);
            Assert.Equal(192 + 10, ruleTop.Width);
            Assert.Equal(384 + 10, ruleSide.Height);
            // A click on the rotated view selects no zone.
            Click(template, 96, 96);
            Assert.False(template.userTemplate1.IsZoneSelected);
        }

        [Fact]
        public void AFileWithDebugtriggerInItsPathShowsTheDebugListsAndTheXml()
        {
            Start("");
            // debugtrigger in the file path turns on the debug tools once the file is opened.
            string file = InDir("debugtrigger.pem");
            SavedSplitTemplate(file).Close();
            BaseTemplate template = main.OpenFile(file, true);

            // btnTest shows the debug panel, whose list starts with the header row shown.
            Ui.Tool(template, "btnTest").PerformClick();
            Assert.True(Ui.Find<Panel>(template, "pnlDebug").Visible);
            Assert.StartsWith("o\tn\tzone coord", Ui.Find<TextBox>(template, "txtDebugList").Text);
            Ui.Tool(template, "btnXml").PerformClick();

            // btnXml opens a TextOutput titled with the file path and showing the template XML;
            // Controls[0] is its text box.
            TextOutput xml = Application.OpenForms.OfType<TextOutput>().Single();
            Assert.Equal(file, xml.Text);
            Assert.Contains("<zone divider=\"0V50.000\"", xml.Controls[0].Text);
            xml.Close();
        }

        [Fact]
        public void TheWindowMenuArrangesTheOpenTemplates()
        {
            Start("");
            BaseTemplate first = New("LABEL 4 X 2", "", "0");
            BaseTemplate second = New("TAG 2 X 1", "", "0");
            // Both windows are made Normal, so their positions can be compared after arranging.
            first.WindowState = FormWindowState.Normal;
            second.WindowState = FormWindowState.Normal;

            // Tile vertical puts the windows side by side with the same top, while tile stacks
            // them with the same left.
            Menu("windowToolStripMenuItem", "tileVerticalToolStripMenuItem").PerformClick();
            Assert.Equal(first.Top, second.Top);
            Assert.NotEqual(first.Left, second.Left);
            Menu("windowToolStripMenuItem", "tileToolStripMenuItem").PerformClick();
            Assert.Equal(first.Left, second.Left);
            Assert.NotEqual(first.Top, second.Top);
        }
    }
}
