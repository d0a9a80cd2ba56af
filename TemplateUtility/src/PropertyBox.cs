/*
 * Right-hand panel of a template window. It shows the format name, the lock password (masked) and
 * the chosen zone: its number on the tab, its type (Text or Line) and lock flag, which can be
 * changed, its content and its size in label units. Apply raises BoxChanged with the shown zone's
 * number, type and lock flag. A debug area under the tab shows the zone, command and undo lists
 * while Debug(true) is in force.
 */
using System.Drawing;
using System.Windows.Forms;

namespace TemplateUtility
{
    public class PropertyBox : UserControl
    {
        /// <summary>
        /// The type argument is cbType's selected item, which is null when no entry is selected.
        /// </summary>
        public delegate void PropertyBoxChange(int number, string zoneType, bool zoneLock);
        public event PropertyBoxChange BoxChanged;

        private bool m_FileLocked;
        private ITemplateControl m_SelectedControl;
        /// <summary>
        /// Number of the zone shown, or -1 while no zone is shown; Apply raises BoxChanged only for
        /// a shown zone.
        /// </summary>
        private int m_ZoneNumber = -1;

        private TabControl tabControl;
        private TabPage tabZoneInfo;
        private Label lblFormat;
        private TextBox txtFormat;
        private Label lblPassword;
        private TextBox txtPassword;
        private Label lblType;
        private ComboBox cbType;
        private CheckBox cbLocked;
        private Label lblContent;
        private TextBox txtContent;
        private System.Windows.Forms.GroupBox gbDimensions;
        private Label lblWidth;
        private TextBox txtWidth;
        private Label txtWidthUnit;
        private Label lblHeight;
        private TextBox txtHeight;
        private Label txtHeightUnit;
        private Button btnApply;
        private Panel pnlDebug;
        private TextBox txtDebugList;
        private TextBox txtCommandList;
        private TextBox txtUndoList;

        public PropertyBox()
        {
            InitializeComponent();
            LocalizeUI();
        }

        /// <summary>
        /// pnlDebug is added to Controls before tabControl, so the Top-docked tab claims its 300
        /// pixels first and the Fill-docked debug panel takes the space below it. Inside the panel
        /// the lists are added in reverse order, so with Top docking txtDebugList lands at the top,
        /// then the command list, then the undo list, each 80 pixels high. Swapping the Add calls
        /// would reverse these orders.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl = new TabControl();
            this.tabZoneInfo = new TabPage();
            this.lblFormat = new Label();
            this.txtFormat = new TextBox();
            this.lblPassword = new Label();
            this.txtPassword = new TextBox();
            this.lblType = new Label();
            this.cbType = new ComboBox();
            this.cbLocked = new CheckBox();
            this.lblContent = new Label();
            this.txtContent = new TextBox();
            this.gbDimensions = new System.Windows.Forms.GroupBox();
            this.lblWidth = new Label();
            this.txtWidth = new TextBox();
            this.txtWidthUnit = new Label();
            this.lblHeight = new Label();
            this.txtHeight = new TextBox();
            this.txtHeightUnit = new Label();
            this.btnApply = new Button();
            this.pnlDebug = new Panel();
            this.txtDebugList = new TextBox();
            this.txtCommandList = new TextBox();
            this.txtUndoList = new TextBox();
            this.tabControl.SuspendLayout();
            this.tabZoneInfo.SuspendLayout();
            this.gbDimensions.SuspendLayout();
            this.pnlDebug.SuspendLayout();
            this.SuspendLayout();
            //
            // tabControl
            //
            this.tabControl.Controls.Add(this.tabZoneInfo);
            this.tabControl.Dock = DockStyle.Top;
            this.tabControl.Name = "tabControl";
            this.tabControl.Size = new Size(339, 300);
            //
            // tabZoneInfo
            //
            this.tabZoneInfo.Controls.Add(this.lblFormat);
            this.tabZoneInfo.Controls.Add(this.txtFormat);
            this.tabZoneInfo.Controls.Add(this.lblPassword);
            this.tabZoneInfo.Controls.Add(this.txtPassword);
            this.tabZoneInfo.Controls.Add(this.lblType);
            this.tabZoneInfo.Controls.Add(this.cbType);
            this.tabZoneInfo.Controls.Add(this.cbLocked);
            this.tabZoneInfo.Controls.Add(this.lblContent);
            this.tabZoneInfo.Controls.Add(this.txtContent);
            this.tabZoneInfo.Controls.Add(this.gbDimensions);
            this.tabZoneInfo.Controls.Add(this.btnApply);
            this.tabZoneInfo.Name = "tabZoneInfo";
            this.tabZoneInfo.Text = "Zone Info";
            //
            // lblFormat
            //
            this.lblFormat.AutoSize = true;
            this.lblFormat.Location = new Point(8, 15);
            this.lblFormat.Name = "lblFormat";
            this.lblFormat.Text = "Edit format:";
            //
            // txtFormat
            //
            this.txtFormat.Location = new Point(100, 12);
            this.txtFormat.Name = "txtFormat";
            this.txtFormat.ReadOnly = true;
            this.txtFormat.Size = new Size(200, 20);
            //
            // lblPassword
            //
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new Point(8, 43);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Text = "Password:";
            //
            // txtPassword
            //
            this.txtPassword.Location = new Point(100, 40);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.ReadOnly = true;
            this.txtPassword.Size = new Size(200, 20);
            this.txtPassword.UseSystemPasswordChar = true;
            //
            // lblType
            //
            this.lblType.AutoSize = true;
            this.lblType.Location = new Point(8, 71);
            this.lblType.Name = "lblType";
            this.lblType.Text = "Type:";
            //
            // cbType
            //
            this.cbType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbType.Items.AddRange(new object[] { "Text", "Line" });
            this.cbType.Location = new Point(100, 68);
            this.cbType.Name = "cbType";
            this.cbType.Size = new Size(100, 21);
            //
            // cbLocked
            //
            this.cbLocked.AutoSize = true;
            this.cbLocked.Location = new Point(210, 70);
            this.cbLocked.Name = "cbLocked";
            this.cbLocked.Text = "Locked";
            //
            // lblContent
            //
            this.lblContent.AutoSize = true;
            this.lblContent.Location = new Point(8, 99);
            this.lblContent.Name = "lblContent";
            this.lblContent.Text = "Content:";
            //
            // txtContent
            //
            this.txtContent.Location = new Point(100, 96);
            this.txtContent.Name = "txtContent";
            this.txtContent.ReadOnly = true;
            this.txtContent.Size = new Size(200, 20);
            //
            // gbDimensions
            //
            this.gbDimensions.Controls.Add(this.lblWidth);
            this.gbDimensions.Controls.Add(this.txtWidth);
            this.gbDimensions.Controls.Add(this.txtWidthUnit);
            this.gbDimensions.Controls.Add(this.lblHeight);
            this.gbDimensions.Controls.Add(this.txtHeight);
            this.gbDimensions.Controls.Add(this.txtHeightUnit);
            this.gbDimensions.Location = new Point(8, 126);
            this.gbDimensions.Name = "gbDimensions";
            this.gbDimensions.Size = new Size(292, 80);
            this.gbDimensions.Text = "Dimensions";
            //
            // lblWidth
            //
            this.lblWidth.AutoSize = true;
            this.lblWidth.Location = new Point(8, 23);
            this.lblWidth.Name = "lblWidth";
            this.lblWidth.Text = "Width:";
            //
            // txtWidth
            //
            this.txtWidth.Location = new Point(92, 20);
            this.txtWidth.Name = "txtWidth";
            this.txtWidth.ReadOnly = true;
            this.txtWidth.Size = new Size(80, 20);
            //
            // txtWidthUnit
            //
            this.txtWidthUnit.AutoSize = true;
            this.txtWidthUnit.Location = new Point(180, 23);
            this.txtWidthUnit.Name = "txtWidthUnit";
            this.txtWidthUnit.Text = "width unit";
            //
            // lblHeight
            //
            this.lblHeight.AutoSize = true;
            this.lblHeight.Location = new Point(8, 51);
            this.lblHeight.Name = "lblHeight";
            this.lblHeight.Text = "Height:";
            //
            // txtHeight
            //
            this.txtHeight.Location = new Point(92, 48);
            this.txtHeight.Name = "txtHeight";
            this.txtHeight.ReadOnly = true;
            this.txtHeight.Size = new Size(80, 20);
            //
            // txtHeightUnit
            //
            this.txtHeightUnit.AutoSize = true;
            this.txtHeightUnit.Location = new Point(180, 51);
            this.txtHeightUnit.Name = "txtHeightUnit";
            this.txtHeightUnit.Text = "height unit";
            //
            // btnApply
            //
            this.btnApply.Location = new Point(100, 216);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new Size(75, 23);
            this.btnApply.Text = "Apply";
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            //
            // pnlDebug
            //
            this.pnlDebug.Controls.Add(this.txtUndoList);
            this.pnlDebug.Controls.Add(this.txtCommandList);
            this.pnlDebug.Controls.Add(this.txtDebugList);
            this.pnlDebug.Dock = DockStyle.Fill;
            this.pnlDebug.Name = "pnlDebug";
            this.pnlDebug.Visible = false;
            //
            // txtDebugList, txtCommandList, txtUndoList
            //
            foreach (TextBox list in new TextBox[] { this.txtDebugList, this.txtCommandList, this.txtUndoList })
            {
                list.Dock = DockStyle.Top;
                list.Height = 80;
                list.Multiline = true;
                list.ReadOnly = true;
                list.ScrollBars = ScrollBars.Both;
                list.WordWrap = false;
            }
            this.txtDebugList.Name = "txtDebugList";
            this.txtCommandList.Name = "txtCommandList";
            this.txtUndoList.Name = "txtUndoList";
            //
            // PropertyBox
            //
            this.Controls.Add(this.pnlDebug);
            this.Controls.Add(this.tabControl);
            this.Name = "PropertyBox";
            this.Size = new Size(339, 546);
            this.pnlDebug.ResumeLayout(false);
            this.pnlDebug.PerformLayout();
            this.gbDimensions.ResumeLayout(false);
            this.gbDimensions.PerformLayout();
            this.tabZoneInfo.ResumeLayout(false);
            this.tabZoneInfo.PerformLayout();
            this.tabControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        public bool FileLocked
        {
            get { return m_FileLocked; }
            set { m_FileLocked = value; }
        }

        public ITemplateControl SelectedControl
        {
            get { return m_SelectedControl; }
            set { m_SelectedControl = value; }
        }

        /// <summary>
        /// Shows the zone's number, type, lock flag, content and size; null clears them all.
        /// </summary>
        public void UpdateGui(Zone theZone)
        {
            if (theZone == null)
            {
                // The -1 makes Apply do nothing until another zone is shown.
                m_ZoneNumber = -1;
                tabZoneInfo.Text = Globalization.ResourceManager.GetString("tabZoneInfo");
                cbType.SelectedIndex = -1;
                cbLocked.Checked = false;
                txtContent.Text = string.Empty;
                txtWidth.Text = string.Empty;
                txtHeight.Text = string.Empty;
                return;
            }
            m_ZoneNumber = theZone.ZoneNumber;
            // The zone number is appended to the localized caption: zone 3 gives the caption
            // followed by " 3".
            tabZoneInfo.Text = Globalization.ResourceManager.GetString("tabZoneInfo") + " " + theZone.ZoneNumber;
            // Matches by string against the "Text" and "Line" items, so the zone's type must be
            // spelled exactly like an entry.
            cbType.SelectedItem = theZone.ZoneType;
            cbLocked.Checked = theZone.Lockable;
            txtContent.Text = theZone.ZoneContent;
            // Width is end X minus begin X, formatted with three decimals and group separators in
            // the current culture: a begin of 10 and an end of 1244.5 show as "1,234.500".
            txtWidth.Text = (theZone.ZoneEndF.X - theZone.ZoneBeginF.X).ToString("N3");
            txtHeight.Text = (theZone.ZoneEndF.Y - theZone.ZoneBeginF.Y).ToString("N3");
        }

        public void SetApply(bool enabled)
        {
            btnApply.Enabled = enabled;
        }

        public void SetFormatName(string formatName)
        {
            txtFormat.Text = formatName;
        }

        public void SetPassword(string password, bool fileLocked)
        {
            // The box is read-only and masked, so the password is only displayed here; nothing in
            // this class reads it back.
            txtPassword.Text = password;
            m_FileLocked = fileLocked;
        }

        public void Debug(bool show)
        {
            pnlDebug.Visible = show;
        }

        public void SetText(string debugList, string commandList, string undoList)
        {
            txtDebugList.Text = debugList;
            txtCommandList.Text = commandList;
            txtUndoList.Text = undoList;
        }

        private void btnApply_Click(object sender, System.EventArgs e)
        {
            // Both checks are needed. A number of -1 means no zone is shown, and invoking a
            // BoxChanged that has no subscribers would throw.
            if ((m_ZoneNumber >= 0) && (BoxChanged != null))
            {
                // The cast holds because only strings are put into cbType; a null selection passes
                // through as null.
                BoxChanged(m_ZoneNumber, (string)cbType.SelectedItem, cbLocked.Checked);
            }
        }

        private void LocalizeUI()
        {
            // Uses the same key as UpdateGui, so the tab reads the same before any zone is shown
            // and after the shown zone is cleared.
            tabZoneInfo.Text = Globalization.ResourceManager.GetString("tabZoneInfo");
            lblType.Text = Globalization.ResourceManager.GetString("lblType");
            cbLocked.Text = Globalization.ResourceManager.GetString("cbLocked");
            btnApply.Text = Globalization.ResourceManager.GetString("btnApply");
            lblFormat.Text = Globalization.ResourceManager.GetString("lblFormat");
            lblPassword.Text = Globalization.ResourceManager.GetString("lblPassword");
            lblContent.Text = Globalization.ResourceManager.GetString("lblContent");
            gbDimensions.Text = Globalization.ResourceManager.GetString("gbDimensions");
            lblWidth.Text = Globalization.ResourceManager.GetString("lblWidth");
            lblHeight.Text = Globalization.ResourceManager.GetString("lblHeight");
            txtWidthUnit.Text = Globalization.ResourceManager.GetString("txtWidthUnit");
            txtHeightUnit.Text = Globalization.ResourceManager.GetString("txtHeightUnit");
        }
    }
}
