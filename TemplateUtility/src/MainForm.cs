/*
 * The program's main window: an MDI container whose File, Label and Window menus and toolbar act
 * on BaseTemplate child windows. New builds a template from the format chosen in ChooseFormat,
 * Open reads a .pem file into a new child, and Save, Save As, Close, Lock and Unlock go to the
 * active child. A file named on the command line (argsFileName, set by Program) is opened at
 * start in a child whose IsMDI is false, the mode used when another program calls this one.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace TemplateUtility
{
    public class MainForm : Form
    {
        /// <summary>
        /// The command-line arguments, each with a leading space; trimmed before use.
        /// </summary>
        public string argsFileName = "";

        /// <summary>
        /// Each menu item and the toolbar button with the same command are wired in
        /// InitializeComponent to one shared click handler, so New, Open, Save, Lock and Unlock act
        /// the same from either place.
        /// </summary>
        private MenuStrip menuStrip;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem newToolStripMenuItem;
        private ToolStripMenuItem openToolStripMenuItem;
        private ToolStripMenuItem saveToolStripMenuItem;
        private ToolStripMenuItem saveAsToolStripMenuItem;
        private ToolStripMenuItem ClosetoolStripMenuItem;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem labelToolStripMenuItem;
        private ToolStripMenuItem lockProtectedAreasToolStripMenuItem;
        private ToolStripMenuItem unlockProtectedAreasToolStripMenuItem;
        private ToolStripMenuItem windowToolStripMenuItem;
        private ToolStripMenuItem cascadeToolStripMenuItem;
        private ToolStripMenuItem tileToolStripMenuItem;
        private ToolStripMenuItem tileVerticalToolStripMenuItem;
        private ToolStripMenuItem arrangeToolStripMenuItem;
        private ToolStrip toolStrip;
        private ToolStripButton newToolStripButton;
        private ToolStripButton openToolStripButton;
        private ToolStripButton saveToolStripButton;
        private ToolStripButton lockStripButton;
        private ToolStripButton unlockStripButton;

        public MainForm()
        {
            InitializeComponent();
            // LocalizeUI must run after InitializeComponent, because it replaces the English
            // captions set there with resource strings; in the other order the literal captions
            // would be the ones left showing.
            LocalizeUI();
        }

        /// <summary>
        /// The menus and toolbar are built in code. The toolbar is added to Controls before the
        /// menu strip, and both dock at the top, so the menu ends up above the toolbar.
        /// MainMenuStrip makes this strip the form's main menu, the one that MDI children's menus
        /// merge into.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuStrip = new MenuStrip();
            this.fileToolStripMenuItem = new ToolStripMenuItem("&File");
            this.newToolStripMenuItem = new ToolStripMenuItem("&New", null, new EventHandler(this.New_Click));
            this.openToolStripMenuItem = new ToolStripMenuItem("&Open", null, new EventHandler(this.Open_Click));
            this.saveToolStripMenuItem = new ToolStripMenuItem("&Save", null, new EventHandler(this.Save_Click));
            this.saveAsToolStripMenuItem = new ToolStripMenuItem("Save &As", null, new EventHandler(this.SaveAs_Click));
            this.ClosetoolStripMenuItem = new ToolStripMenuItem("&Close", null, new EventHandler(this.Close_Click));
            this.exitToolStripMenuItem = new ToolStripMenuItem("E&xit", null, new EventHandler(this.Exit_Click));
            this.labelToolStripMenuItem = new ToolStripMenuItem("&Label");
            this.lockProtectedAreasToolStripMenuItem = new ToolStripMenuItem("&Lock protected areas", null, new EventHandler(this.Lock_Click));
            this.unlockProtectedAreasToolStripMenuItem = new ToolStripMenuItem("&Unlock protected areas", null, new EventHandler(this.Unlock_Click));
            this.windowToolStripMenuItem = new ToolStripMenuItem("&Window");
            this.cascadeToolStripMenuItem = new ToolStripMenuItem("&Cascade", null, new EventHandler(this.Cascade_Click));
            this.tileToolStripMenuItem = new ToolStripMenuItem("Tile &Horizontal", null, new EventHandler(this.TileHorizontal_Click));
            this.tileVerticalToolStripMenuItem = new ToolStripMenuItem("Tile &Vertical", null, new EventHandler(this.TileVertical_Click));
            this.arrangeToolStripMenuItem = new ToolStripMenuItem("&Arrange", null, new EventHandler(this.Arrange_Click));
            this.toolStrip = new ToolStrip();
            this.newToolStripButton = new ToolStripButton("New", null, new EventHandler(this.New_Click));
            this.openToolStripButton = new ToolStripButton("Open", null, new EventHandler(this.Open_Click));
            this.saveToolStripButton = new ToolStripButton("Save", null, new EventHandler(this.Save_Click));
            this.lockStripButton = new ToolStripButton("Lock", null, new EventHandler(this.Lock_Click));
            this.unlockStripButton = new ToolStripButton("Unlock", null, new EventHandler(this.Unlock_Click));
            this.menuStrip.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            //
            // menuStrip
            //
            this.fileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.newToolStripMenuItem, this.openToolStripMenuItem, this.saveToolStripMenuItem,
                this.saveAsToolStripMenuItem, this.ClosetoolStripMenuItem, new ToolStripSeparator(),
                this.exitToolStripMenuItem});
            this.labelToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.lockProtectedAreasToolStripMenuItem, this.unlockProtectedAreasToolStripMenuItem});
            this.windowToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.cascadeToolStripMenuItem, this.tileToolStripMenuItem,
                this.tileVerticalToolStripMenuItem, this.arrangeToolStripMenuItem});
            this.menuStrip.Items.AddRange(new ToolStripItem[] {
                this.fileToolStripMenuItem, this.labelToolStripMenuItem, this.windowToolStripMenuItem});
            this.menuStrip.Name = "menuStrip";
            //
            // toolStrip
            //
            this.toolStrip.Items.AddRange(new ToolStripItem[] {
                this.newToolStripButton, this.openToolStripButton, this.saveToolStripButton,
                new ToolStripSeparator(), this.lockStripButton, this.unlockStripButton});
            this.toolStrip.Name = "toolStrip";
            //
            // MainForm
            //
            this.ClientSize = new Size(1000, 700);
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.menuStrip);
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStrip;
            this.Name = "MainForm";
            this.Text = "Template Utility";
            this.Load += new EventHandler(this.MainForm_Load);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// A file named on the command line opens at start; a name that is no file says so.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            // Joined arguments trim down to one name, so a path that arrived split at its spaces
            // survives whole: " my" + " label.pem" gives " my label.pem", which trims to "my
            // label.pem". With no arguments the result is empty and nothing happens.
            string fileName = argsFileName.Trim();
            if (fileName.Length > 0)
            {
                if (File.Exists(fileName))
                {
                    // Passes false, while the Open menu passes true; the child's IsMDI records
                    // which of the two paths opened it.
                    OpenFile(fileName, false);
                }
                else
                {
                    MessageBox.Show(Globalization.ResourceManager.GetString("msgNoFileToLoad"));
                }
            }
        }

        /// <summary>
        /// Opens the file in a new template window. When the file is already open the message says
        /// so and the new window is dropped without closing, so the open one stays registered.
        /// </summary>
        public BaseTemplate OpenFile(string fileName, bool isMDI)
        {
            // MdiParent and IsMDI are set before Open reads the file, so both are already in place
            // while Open runs.
            BaseTemplate template = new BaseTemplate(fileName);
            template.MdiParent = this;
            template.IsMDI = isMDI;
            // Only the exact string "already open" counts as a refusal; any other return value
            // falls through and the window is shown. Callers must allow for the null return.
            if (template.Open(fileName) == "already open")
            {
                MessageBox.Show(Globalization.ResourceManager.GetString("msgFileIsAlreadyOpen"));
                template.Dispose();
                return null;
            }
            template.Show();
            return template;
        }

        /// <summary>
        /// The as cast yields null when no child is active or the active child is not a
        /// BaseTemplate; each command handler below checks for null before using it.
        /// </summary>
        private BaseTemplate ActiveTemplate
        {
            get { return this.ActiveMdiChild as BaseTemplate; }
        }

        #region menu and toolbar clicks
        private void New_Click(object sender, EventArgs e)
        {
            ChooseFormat theDialog = new ChooseFormat();
            if (theDialog.ShowDialog(this) == DialogResult.OK)
            {
                // The template is built with an empty file name instead of a path, and its layout
                // comes from the dialog's choices below.
                BaseTemplate template = new BaseTemplate("");
                template.MdiParent = this;
                template.Units = theDialog.Units;
                float dpiX;
                // The horizontal DPI is read from a temporary Graphics of this form, which the
                // using block disposes at once; only the number is kept and passed to
                // SetUpTemplate with the sizes.
                using (Graphics gfx = this.CreateGraphics())
                {
                    dpiX = gfx.DpiX;
                }
                // Each margin, border and side size goes through Convert.ToDecimal; a value it
                // cannot convert throws here, with no try around it.
                template.SetUpTemplate(dpiX, theDialog.FormatWidth, theDialog.FormatHeight, theDialog.FormatName,
                    Convert.ToDecimal(theDialog.MarginSize), Convert.ToDecimal(theDialog.BorderSize),
                    Convert.ToDecimal(theDialog.TopSize), Convert.ToDecimal(theDialog.BottomSize),
                    Convert.ToDecimal(theDialog.LeftSize), Convert.ToDecimal(theDialog.RightSize));
                // Ruler size and format name are set after SetUpTemplate and before Show, so the
                // window first appears with both in place.
                template.SetRulerSize(theDialog.FormatUnits, theDialog.FormatWidth, theDialog.FormatHeight);
                template.SetFormatName(theDialog.FormatName);
                template.Show();
            }
            // A dialog shown with ShowDialog is only hidden when it closes, so it is disposed here
            // whether OK or Cancel was chosen; its values are read before this, inside the if.
            theDialog.Dispose();
        }

        private void Open_Click(object sender, EventArgs e)
        {
            OpenFileDialog openDialog = new OpenFileDialog();
            // The filter offers only .pem files; the title text comes from the resources.
            openDialog.Filter = "Template (*.pem)|*.pem";
            openDialog.Title = Globalization.ResourceManager.GetString("msgOpen");
            if (openDialog.ShowDialog(this) == DialogResult.OK)
            {
                // The returned window is not used, so a null return for a file that is already
                // open needs no handling here.
                OpenFile(openDialog.FileName, true);
            }
            openDialog.Dispose();
        }

        private void Save_Click(object sender, EventArgs e)
        {
            if (ActiveTemplate != null)
            {
                // Save passes false and Save As passes true; that flag is the only difference
                // between the two commands at this level.
                ActiveTemplate.Save(false);
            }
        }

        private void SaveAs_Click(object sender, EventArgs e)
        {
            if (ActiveTemplate != null)
            {
                ActiveTemplate.Save(true);
            }
        }

        private void Close_Click(object sender, EventArgs e)
        {
            if (ActiveTemplate != null)
            {
                // Closes only the active child; the other template windows stay open.
                ActiveTemplate.Close();
            }
        }

        private void Exit_Click(object sender, EventArgs e)
        {
            // Closing the main form also closes its MDI children, and each child gets its own
            // closing events first.
            this.Close();
        }

        private void Lock_Click(object sender, EventArgs e)
        {
            if (ActiveTemplate != null)
            {
                ActiveTemplate.Lock();
            }
        }

        private void Unlock_Click(object sender, EventArgs e)
        {
            if (ActiveTemplate != null)
            {
                ActiveTemplate.Unlock();
            }
        }

        private void Cascade_Click(object sender, EventArgs e)
        {
            this.LayoutMdi(MdiLayout.Cascade);
        }

        private void TileHorizontal_Click(object sender, EventArgs e)
        {
            this.LayoutMdi(MdiLayout.TileHorizontal);
        }

        private void TileVertical_Click(object sender, EventArgs e)
        {
            this.LayoutMdi(MdiLayout.TileVertical);
        }

        private void Arrange_Click(object sender, EventArgs e)
        {
            // ArrangeIcons moves only minimized children, lining up their icons; windows that are
            // not minimized stay where they are.
            this.LayoutMdi(MdiLayout.ArrangeIcons);
        }
        #endregion

        private void LocalizeUI()
        {
            // Each caption is looked up under a key equal to its field name, and the form's
            // caption under "MainForm"; a new menu item or button needs a matching resource key.
            Text = Globalization.ResourceManager.GetString("MainForm");
            fileToolStripMenuItem.Text = Globalization.ResourceManager.GetString("fileToolStripMenuItem");
            newToolStripMenuItem.Text = Globalization.ResourceManager.GetString("newToolStripMenuItem");
            openToolStripMenuItem.Text = Globalization.ResourceManager.GetString("openToolStripMenuItem");
            saveToolStripMenuItem.Text = Globalization.ResourceManager.GetString("saveToolStripMenuItem");
            saveAsToolStripMenuItem.Text = Globalization.ResourceManager.GetString("saveAsToolStripMenuItem");
            ClosetoolStripMenuItem.Text = Globalization.ResourceManager.GetString("ClosetoolStripMenuItem");
            exitToolStripMenuItem.Text = Globalization.ResourceManager.GetString("exitToolStripMenuItem");
            labelToolStripMenuItem.Text = Globalization.ResourceManager.GetString("labelToolStripMenuItem");
            lockProtectedAreasToolStripMenuItem.Text = Globalization.ResourceManager.GetString("lockProtectedAreasToolStripMenuItem");
            unlockProtectedAreasToolStripMenuItem.Text = Globalization.ResourceManager.GetString("unlockProtectedAreasToolStripMenuItem");
            windowToolStripMenuItem.Text = Globalization.ResourceManager.GetString("windowToolStripMenuItem");
            cascadeToolStripMenuItem.Text = Globalization.ResourceManager.GetString("cascadeToolStripMenuItem");
            tileToolStripMenuItem.Text = Globalization.ResourceManager.GetString("tileToolStripMenuItem");
            tileVerticalToolStripMenuItem.Text = Globalization.ResourceManager.GetString("tileVerticalToolStripMenuItem");
            arrangeToolStripMenuItem.Text = Globalization.ResourceManager.GetString("arrangeToolStripMenuItem");
            newToolStripButton.Text = Globalization.ResourceManager.GetString("newToolStripButton");
            openToolStripButton.Text = Globalization.ResourceManager.GetString("openToolStripButton");
            saveToolStripButton.Text = Globalization.ResourceManager.GetString("saveToolStripButton");
            lockStripButton.Text = Globalization.ResourceManager.GetString("lockStripButton");
            unlockStripButton.Text = Globalization.ResourceManager.GetString("unlockStripButton");
        }
    }
}
