/*
 * Hosts a UserTemplate drawing surface in a scrollable area, framed by two Rule rulers, with a
 * PropertyBox docked to the right. Toolbar clicks forward each edit to UserTemplate and then call
 * setDebugInfo so the property box's command and undo lists stay current. Zone selection flows
 * from UserTemplate's Chosen event into propBox.UpdateGui, and property edits flow back through
 * BoxChanged into handleBoxChanges. IsLocked, IsZoomed and IsRotated are combined in
 * SetLockedButtons to decide whether editing tools are enabled. IsMDI chooses between a save
 * prompt on close and an automatic SaveForEM. Open or SetUpTemplate is called after construction
 * to fill the template.
 */
namespace TemplateUtility
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	public class BaseTemplate : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ScrollableControl scrollTemplate;
		/// <summary>
		/// Shared by every BaseTemplate and only ever incremented, so untitled numbers keep rising.
		/// If two windows were opened and closed, the third new one is still titled Untitled3.pem.
		/// </summary>
		private static int InstanceCount = 0;
		/// <summary>
		/// When true, closing asks whether to save. When false, closing saves silently through
		/// SaveForEM, and the first Save is forced into Save As.
		/// </summary>
		public bool IsMDI = true;
		/// <summary>
		/// Read back from userTemplate1.FileLocked after Open, Save, Lock and Unlock rather than
		/// set directly.
		/// </summary>
		public bool IsLocked = false;
		public bool IsZoomed = false;
		public bool IsRotated = false;
		public UserTemplate userTemplate1;
		private System.Windows.Forms.Panel pnlProp;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.StatusStrip statusStrip1;
		/// <summary>
		/// Set only after a save returns a non-empty path; passed to SaveForEM and
		/// UserTemplate.Save.
		/// </summary>
		private bool HasSaved = false;
		private System.Windows.Forms.ToolStrip toolbar;
		private System.Windows.Forms.ToolStripLabel lblToolBox;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripButton btnAddBorder;
		private System.Windows.Forms.ToolStripButton btnAddZoneBelow;
		private System.Windows.Forms.ToolStripButton btnAddZoneRight;
		private PropertyBox propBox;
		private System.Windows.Forms.ToolStripButton btnAddZoneAbove;
		private System.Windows.Forms.ToolStripButton btnAddZoneLeft;
		private System.Windows.Forms.ToolStripButton btnRotateView;
		private System.Windows.Forms.ToolStripButton btnUndo;
		private System.Windows.Forms.ToolStripButton btnRedo;
		private System.Windows.Forms.ToolStripButton btnTest;
		private System.Windows.Forms.ToolStripButton btnZoomIn;
		private System.Windows.Forms.ToolStripButton btnZoomOut;
		/// <summary>
		/// Toggled by the hidden btnTest; btnXml opens the XML viewer only while this is true.
		/// </summary>
		private bool test = false;
		private TemplateUtility.Rule ruleTop;
		private TemplateUtility.Rule ruleSide;
		private System.Windows.Forms.Panel pnlUpperLeftAnchor;
		private System.Windows.Forms.ToolStripButton btnPrevious;
		private System.Windows.Forms.ToolStripButton btnNext;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
		/// <summary>
		/// Set only through Units; its sole reader here is the ChooseBorder dialog.
		/// </summary>
		private string m_Units;
		private System.Windows.Forms.ToolStripDropDownButton ddbSnap;
		private System.Windows.Forms.ToolStripMenuItem Snap8;
		private System.Windows.Forms.ToolStripMenuItem Snap16;
		private System.Windows.Forms.ToolStripMenuItem Snap32;
		private System.Windows.Forms.ToolStripMenuItem SnapNone;
		private System.Windows.Forms.ToolStripButton btnResize;
		private System.Windows.Forms.ToolStripButton btnXml;


		/// <summary>
		/// The filename is read with Length, so it is expected non-null. An empty one yields a
		/// numbered untitled name.
		/// </summary>
		public BaseTemplate(string filename)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			LocalizeUI();
			InstanceCount++;
			if(filename.Length > 0)
			{
				this.Text = filename;
			}
			else
			{
				this.Text = "Untitled" + InstanceCount.ToString() + ".pem";
			}
			// The template's Name follows the window title and later names the XML viewer window.
			userTemplate1.Name = this.Text;
			Point newLocation = userTemplate1.Location;			
			// Moves the mouse pointer by the template's size from its Location. With the designer
			// values 45,45 and 342x189, it lands at 387,234 in screen coordinates.
			Cursor.Position = new Point(newLocation.X + userTemplate1.Width, userTemplate1.Location.Y + userTemplate1.Height);

			userTemplate1.Chosen +=new UserTemplate.ZoneChosen(ZoneClicked);
			propBox.BoxChanged +=new PropertyBox.PropertyBoxChange(handleBoxChanges);
		}
		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseTemplate));
			this.scrollTemplate = new System.Windows.Forms.ScrollableControl();
			this.ruleSide = new TemplateUtility.Rule();
			this.ruleTop = new TemplateUtility.Rule();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.userTemplate1 = new TemplateUtility.UserTemplate();
			this.pnlUpperLeftAnchor = new System.Windows.Forms.Panel();
			this.pnlProp = new System.Windows.Forms.Panel();
			this.propBox = new TemplateUtility.PropertyBox();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.toolbar = new System.Windows.Forms.ToolStrip();
			this.lblToolBox = new System.Windows.Forms.ToolStripLabel();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.btnAddZoneBelow = new System.Windows.Forms.ToolStripButton();
			this.btnAddZoneAbove = new System.Windows.Forms.ToolStripButton();
			this.btnAddZoneRight = new System.Windows.Forms.ToolStripButton();
			this.btnAddZoneLeft = new System.Windows.Forms.ToolStripButton();
			this.btnUndo = new System.Windows.Forms.ToolStripButton();
			this.btnRedo = new System.Windows.Forms.ToolStripButton();
			this.btnResize = new System.Windows.Forms.ToolStripButton();
			this.btnAddBorder = new System.Windows.Forms.ToolStripButton();
			this.ddbSnap = new System.Windows.Forms.ToolStripDropDownButton();
			this.SnapNone = new System.Windows.Forms.ToolStripMenuItem();
			this.Snap8 = new System.Windows.Forms.ToolStripMenuItem();
			this.Snap16 = new System.Windows.Forms.ToolStripMenuItem();
			this.Snap32 = new System.Windows.Forms.ToolStripMenuItem();
			this.btnRotateView = new System.Windows.Forms.ToolStripButton();
			this.btnPrevious = new System.Windows.Forms.ToolStripButton();
			this.btnNext = new System.Windows.Forms.ToolStripButton();
			this.btnZoomIn = new System.Windows.Forms.ToolStripButton();
			this.btnZoomOut = new System.Windows.Forms.ToolStripButton();
			this.btnTest = new System.Windows.Forms.ToolStripButton();
			this.btnXml = new System.Windows.Forms.ToolStripButton();
			this.scrollTemplate.SuspendLayout();
			this.statusStrip1.SuspendLayout();
			this.pnlProp.SuspendLayout();
			this.toolbar.SuspendLayout();
			this.SuspendLayout();
			// 
			// scrollTemplate
			// 
			this.scrollTemplate.AutoScroll = true;
			this.scrollTemplate.AutoScrollMargin = new System.Drawing.Size(10, 10);
			this.scrollTemplate.AutoScrollMinSize = new System.Drawing.Size(10, 10);
			this.scrollTemplate.BackColor = System.Drawing.Color.White;
			this.scrollTemplate.Controls.Add(this.ruleSide);
			this.scrollTemplate.Controls.Add(this.ruleTop);
			this.scrollTemplate.Controls.Add(this.statusStrip1);
			this.scrollTemplate.Controls.Add(this.userTemplate1);
			this.scrollTemplate.Controls.Add(this.pnlUpperLeftAnchor);
			this.scrollTemplate.Dock = System.Windows.Forms.DockStyle.Fill;
			this.scrollTemplate.Location = new System.Drawing.Point(0, 23);
			this.scrollTemplate.Margin = new System.Windows.Forms.Padding(10);
			this.scrollTemplate.Name = "scrollTemplate";
			this.scrollTemplate.Size = new System.Drawing.Size(607, 523);
			this.scrollTemplate.TabIndex = 5;
			this.scrollTemplate.Text = "scrollableControl1";
			this.scrollTemplate.Resize += new System.EventHandler(this.scrollTemplate_Resize);
			// 
			// ruleSide
			// 
			this.ruleSide.BackColor = System.Drawing.SystemColors.Control;
			this.ruleSide.Location = new System.Drawing.Point(0, 45);
			this.ruleSide.MinimumSize = new System.Drawing.Size(45, 45);
			this.ruleSide.Name = "ruleSide";
			this.ruleSide.Size = new System.Drawing.Size(400, 45);
			this.ruleSide.TabIndex = 14;
			this.ruleSide.Visible = false;
			// 
			// ruleTop
			// 
			this.ruleTop.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
			this.ruleTop.BackColor = System.Drawing.SystemColors.Control;
			this.ruleTop.Location = new System.Drawing.Point(45, 0);
			this.ruleTop.MinimumSize = new System.Drawing.Size(45, 45);
			this.ruleTop.Name = "ruleTop";
			this.ruleTop.Size = new System.Drawing.Size(400, 45);
			this.ruleTop.TabIndex = 13;
			this.ruleTop.Visible = false;
			// 
			// statusStrip1
			// 
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
			this.statusStrip1.Location = new System.Drawing.Point(0, 501);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Size = new System.Drawing.Size(607, 22);
			this.statusStrip1.TabIndex = 12;
			// 
			// toolStripStatusLabel1
			// 
			this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
			this.toolStripStatusLabel1.Size = new System.Drawing.Size(0, 17);
			// 
			// userTemplate1
			// 
			this.userTemplate1.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
			this.userTemplate1.BackColor = System.Drawing.Color.White;
			this.userTemplate1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.userTemplate1.DpiX = 96;
			this.userTemplate1.FileLocked = false;
			this.userTemplate1.Filename = null;
			this.userTemplate1.ForeColor = System.Drawing.Color.LightBlue;
			this.userTemplate1.IsRotated = false;
			this.userTemplate1.LabelHeightUnits = new decimal(new int[] {
            0,
            0,
            0,
            65536});
			this.userTemplate1.LabelWidthUnits = new decimal(new int[] {
            0,
            0,
            0,
            65536});
			this.userTemplate1.Location = new System.Drawing.Point(45, 45);
			this.userTemplate1.Margin = new System.Windows.Forms.Padding(0);
			this.userTemplate1.Name = "userTemplate1";
			this.userTemplate1.NeedSave = false;
			this.userTemplate1.Password = "";
			this.userTemplate1.Size = new System.Drawing.Size(342, 189);
			this.userTemplate1.SnapInterval = 0;
			this.userTemplate1.TabIndex = 6;
			this.userTemplate1.Units = "Inch";
			this.userTemplate1.ChildControlSelected += new TemplateUtility.UserTemplate.OnChildControlSelect(this.OnChildControlSelectHandler);
			// 
			// pnlUpperLeftAnchor
			// 
			this.pnlUpperLeftAnchor.BackColor = System.Drawing.SystemColors.Control;
			this.pnlUpperLeftAnchor.Location = new System.Drawing.Point(0, 0);
			this.pnlUpperLeftAnchor.Name = "pnlUpperLeftAnchor";
			this.pnlUpperLeftAnchor.Size = new System.Drawing.Size(45, 45);
			this.pnlUpperLeftAnchor.TabIndex = 15;
			// 
			// pnlProp
			// 
			this.pnlProp.Controls.Add(this.propBox);
			this.pnlProp.Dock = System.Windows.Forms.DockStyle.Right;
			this.pnlProp.Location = new System.Drawing.Point(612, 0);
			this.pnlProp.Name = "pnlProp";
			this.pnlProp.Size = new System.Drawing.Size(339, 546);
			this.pnlProp.TabIndex = 6;
			// 
			// propBox
			// 
			this.propBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.propBox.FileLocked = false;
			this.propBox.Location = new System.Drawing.Point(0, 0);
			this.propBox.Name = "propBox";
			this.propBox.SelectedControl = null;
			this.propBox.Size = new System.Drawing.Size(339, 546);
			this.propBox.TabIndex = 3;
			// 
			// splitter1
			// 
			this.splitter1.BackColor = System.Drawing.SystemColors.Control;
			this.splitter1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Right;
			this.splitter1.Location = new System.Drawing.Point(607, 0);
			this.splitter1.MinExtra = 15;
			this.splitter1.MinSize = 5;
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(5, 546);
			this.splitter1.TabIndex = 7;
			this.splitter1.TabStop = false;
			// 
			// toolbar
			// 
			this.toolbar.BackColor = System.Drawing.SystemColors.ControlLight;
			this.toolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblToolBox,
            this.toolStripSeparator1,
            this.btnAddZoneBelow,
            this.btnAddZoneAbove,
            this.btnAddZoneRight,
            this.btnAddZoneLeft,
            this.btnUndo,
            this.btnRedo,
            this.btnResize,
            this.btnAddBorder,
            this.ddbSnap,
            this.btnRotateView,
            this.btnPrevious,
            this.btnNext,
            this.btnZoomIn,
            this.btnZoomOut,
            this.btnTest,
            this.btnXml});
			this.toolbar.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
			this.toolbar.Location = new System.Drawing.Point(0, 0);
			this.toolbar.Name = "toolbar";
			this.toolbar.Size = new System.Drawing.Size(607, 23);
			this.toolbar.TabIndex = 14;
			this.toolbar.Text = "toolStrip1";
			// 
			// lblToolBox
			// 
			this.lblToolBox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
			this.lblToolBox.Name = "lblToolBox";
			this.lblToolBox.Size = new System.Drawing.Size(36, 15);
			this.lblToolBox.Text = "Tools";
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 23);
			// 
			// btnAddZoneBelow
			// 
			this.btnAddZoneBelow.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnAddZoneBelow.Image = ((System.Drawing.Image)(resources.GetObject("btnAddZoneBelow.Image")));
			this.btnAddZoneBelow.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnAddZoneBelow.Name = "btnAddZoneBelow";
			this.btnAddZoneBelow.Size = new System.Drawing.Size(23, 20);
			this.btnAddZoneBelow.Text = "Add Zone Below";
			this.btnAddZoneBelow.Click += new System.EventHandler(this.btnAddZoneBelow_Click);
			// 
			// btnAddZoneAbove
			// 
			this.btnAddZoneAbove.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnAddZoneAbove.Image = ((System.Drawing.Image)(resources.GetObject("btnAddZoneAbove.Image")));
			this.btnAddZoneAbove.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnAddZoneAbove.Name = "btnAddZoneAbove";
			this.btnAddZoneAbove.Size = new System.Drawing.Size(23, 20);
			this.btnAddZoneAbove.Text = "Add Zone Above";
			this.btnAddZoneAbove.Click += new System.EventHandler(this.btnAddZoneAbove_Click);
			// 
			// btnAddZoneRight
			// 
			this.btnAddZoneRight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnAddZoneRight.Image = ((System.Drawing.Image)(resources.GetObject("btnAddZoneRight.Image")));
			this.btnAddZoneRight.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnAddZoneRight.Name = "btnAddZoneRight";
			this.btnAddZoneRight.Size = new System.Drawing.Size(23, 20);
			this.btnAddZoneRight.Text = "Add Zone Right";
			this.btnAddZoneRight.Click += new System.EventHandler(this.btnAddZoneRight_Click);
			// 
			// btnAddZoneLeft
			// 
			this.btnAddZoneLeft.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnAddZoneLeft.Image = ((System.Drawing.Image)(resources.GetObject("btnAddZoneLeft.Image")));
			this.btnAddZoneLeft.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnAddZoneLeft.Name = "btnAddZoneLeft";
			this.btnAddZoneLeft.Size = new System.Drawing.Size(23, 20);
			this.btnAddZoneLeft.Text = "Add Zone Left";
			this.btnAddZoneLeft.Click += new System.EventHandler(this.btnAddZoneLeft_Click);
			// 
			// btnUndo
			// 
			this.btnUndo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnUndo.Image = ((System.Drawing.Image)(resources.GetObject("btnUndo.Image")));
			this.btnUndo.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnUndo.Name = "btnUndo";
			this.btnUndo.Size = new System.Drawing.Size(23, 20);
			this.btnUndo.Text = "Undo";
			this.btnUndo.Click += new System.EventHandler(this.btnUndo_Click);
			// 
			// btnRedo
			// 
			this.btnRedo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnRedo.Image = ((System.Drawing.Image)(resources.GetObject("btnRedo.Image")));
			this.btnRedo.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnRedo.Name = "btnRedo";
			this.btnRedo.Size = new System.Drawing.Size(23, 20);
			this.btnRedo.Text = "Redo";
			this.btnRedo.Click += new System.EventHandler(this.btnRedo_Click);
			// 
			// btnResize
			// 
			this.btnResize.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnResize.Image = ((System.Drawing.Image)(resources.GetObject("btnResize.Image")));
			this.btnResize.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnResize.Name = "btnResize";
			this.btnResize.Size = new System.Drawing.Size(23, 20);
			this.btnResize.Text = "Resize Zone";
			this.btnResize.Click += new System.EventHandler(this.btnResize_Click);
			// 
			// btnAddBorder
			// 
			this.btnAddBorder.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnAddBorder.Image = ((System.Drawing.Image)(resources.GetObject("btnAddBorder.Image")));
			this.btnAddBorder.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnAddBorder.Name = "btnAddBorder";
			this.btnAddBorder.Size = new System.Drawing.Size(23, 20);
			this.btnAddBorder.Text = "Add Border to Zone";
			this.btnAddBorder.Click += new System.EventHandler(this.btnAddBorder_Click);
			// 
			// ddbSnap
			// 
			this.ddbSnap.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.ddbSnap.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SnapNone,
            this.Snap8,
            this.Snap16,
            this.Snap32});
			this.ddbSnap.Image = ((System.Drawing.Image)(resources.GetObject("ddbSnap.Image")));
			this.ddbSnap.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ddbSnap.Name = "ddbSnap";
			this.ddbSnap.Size = new System.Drawing.Size(65, 19);
			this.ddbSnap.Text = "No Snap";
			this.ddbSnap.ToolTipText = "Choose Snap To";
			// 
			// SnapNone
			// 
			this.SnapNone.Name = "SnapNone";
			this.SnapNone.Size = new System.Drawing.Size(119, 22);
			this.SnapNone.Text = "No Snap";
			this.SnapNone.Click += new System.EventHandler(this.SnapNone_Click);
			// 
			// Snap8
			// 
			this.Snap8.Name = "Snap8";
			this.Snap8.Size = new System.Drawing.Size(119, 22);
			this.Snap8.Text = "1/8";
			this.Snap8.Click += new System.EventHandler(this.Snap8_Click);
			// 
			// Snap16
			// 
			this.Snap16.Name = "Snap16";
			this.Snap16.Size = new System.Drawing.Size(119, 22);
			this.Snap16.Text = "1/16";
			this.Snap16.Click += new System.EventHandler(this.Snap16_Click);
			// 
			// Snap32
			// 
			this.Snap32.Name = "Snap32";
			this.Snap32.Size = new System.Drawing.Size(119, 22);
			this.Snap32.Text = "1/32";
			this.Snap32.Click += new System.EventHandler(this.Snap32_Click);
			// 
			// btnRotateView
			// 
			this.btnRotateView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnRotateView.Image = ((System.Drawing.Image)(resources.GetObject("btnRotateView.Image")));
			this.btnRotateView.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnRotateView.Name = "btnRotateView";
			this.btnRotateView.Size = new System.Drawing.Size(23, 20);
			this.btnRotateView.Text = "Rotate View";
			this.btnRotateView.Visible = false;
			this.btnRotateView.Click += new System.EventHandler(this.btnRotateView_Click);
			// 
			// btnPrevious
			// 
			this.btnPrevious.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.btnPrevious.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.btnPrevious.Image = ((System.Drawing.Image)(resources.GetObject("btnPrevious.Image")));
			this.btnPrevious.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnPrevious.Name = "btnPrevious";
			this.btnPrevious.Size = new System.Drawing.Size(23, 17);
			this.btnPrevious.Text = "<";
			this.btnPrevious.ToolTipText = "Find Previous Zone";
			this.btnPrevious.Click += new System.EventHandler(this.btnPrevious_Click);
			// 
			// btnNext
			// 
			this.btnNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.btnNext.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.btnNext.Image = ((System.Drawing.Image)(resources.GetObject("btnNext.Image")));
			this.btnNext.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnNext.Name = "btnNext";
			this.btnNext.Size = new System.Drawing.Size(23, 17);
			this.btnNext.Text = ">";
			this.btnNext.ToolTipText = "Find Next Zone";
			this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
			// 
			// btnZoomIn
			// 
			this.btnZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnZoomIn.Font = new System.Drawing.Font("Arial Black", 10F, System.Drawing.FontStyle.Bold);
			this.btnZoomIn.Image = ((System.Drawing.Image)(resources.GetObject("btnZoomIn.Image")));
			this.btnZoomIn.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnZoomIn.Name = "btnZoomIn";
			this.btnZoomIn.Size = new System.Drawing.Size(23, 20);
			this.btnZoomIn.Text = "+";
			this.btnZoomIn.ToolTipText = "Zoom In";
			this.btnZoomIn.Click += new System.EventHandler(this.btnZoomIn_Click);
			// 
			// btnZoomOut
			// 
			this.btnZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnZoomOut.Font = new System.Drawing.Font("Arial Black", 10F, System.Drawing.FontStyle.Bold);
			this.btnZoomOut.Image = ((System.Drawing.Image)(resources.GetObject("btnZoomOut.Image")));
			this.btnZoomOut.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnZoomOut.Name = "btnZoomOut";
			this.btnZoomOut.Size = new System.Drawing.Size(23, 20);
			this.btnZoomOut.Text = "--";
			this.btnZoomOut.ToolTipText = "Zoom Out";
			this.btnZoomOut.Visible = false;
			this.btnZoomOut.Click += new System.EventHandler(this.btnZoomOut_Click);
			// 
			// btnTest
			// 
			this.btnTest.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.btnTest.ForeColor = System.Drawing.SystemColors.Control;
			this.btnTest.Image = ((System.Drawing.Image)(resources.GetObject("btnTest.Image")));
			this.btnTest.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnTest.Name = "btnTest";
			this.btnTest.Size = new System.Drawing.Size(23, 19);
			this.btnTest.Text = " ";
			this.btnTest.Visible = false;
			this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
			// 
			// btnXml
			// 
			this.btnXml.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.btnXml.ForeColor = System.Drawing.SystemColors.Control;
			this.btnXml.Image = ((System.Drawing.Image)(resources.GetObject("btnXml.Image")));
			this.btnXml.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnXml.Name = "btnXml";
			this.btnXml.Size = new System.Drawing.Size(23, 19);
			this.btnXml.Text = "  ";
			this.btnXml.Visible = false;
			this.btnXml.Click += new System.EventHandler(this.btnXml_Click);
			// 
			// BaseTemplate
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(951, 546);
			this.Controls.Add(this.scrollTemplate);
			this.Controls.Add(this.toolbar);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.pnlProp);
			this.Name = "BaseTemplate";
			this.ShowInTaskbar = false;
			this.Text = "BaseTemplate";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.BaseTemplate_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BaseTemplate_FormClosing);
			this.scrollTemplate.ResumeLayout(false);
			this.scrollTemplate.PerformLayout();
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.pnlProp.ResumeLayout(false);
			this.toolbar.ResumeLayout(false);
			this.toolbar.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		/// <summary>
		/// The icon file is taken from the executable's folder: the path up to and including its
		/// last backslash, followed by TUIcon2.ico.
		/// </summary>
		private void BaseTemplate_Load(object sender, System.EventArgs e)
		{
			this.Icon = new Icon(Application.ExecutablePath.Substring(0,Application.ExecutablePath.LastIndexOf('\\')+1) + "TUIcon2.ico");
			this.WindowState = FormWindowState.Maximized;
		}
		public string Units
		{
			get
			{
				return m_Units;
			}
			set
			{
				m_Units = value;
			}
		}
		private void scrollTemplate_Resize(object sender, System.EventArgs e)
		{
		}
		#region OnChildControlSelectHandler
		/// <summary>
		/// Only controls implementing ITemplateControl are passed to the property box; any other
		/// control leaves the current selection unchanged.
		/// </summary>
		private void OnChildControlSelectHandler(Control theControl)
		{
			if(theControl is ITemplateControl)
			{
				propBox.SelectedControl = (ITemplateControl)theControl;
			}
		}
		#endregion
		#region handleBoxChanges
		/// <summary>
		/// Both updates target the same zone number. The zone returned by UpdateZoneType, which
		/// runs last, is the one shown in the property box.
		/// </summary>
		private void handleBoxChanges(int number, string zoneType, bool zoneLock)
		{
			userTemplate1.UpdateZoneLock(number, zoneLock);
			Zone z = userTemplate1.UpdateZoneType(number, zoneType);
			propBox.UpdateGui(z);
			setDebugInfo();
		}
		#endregion
		#region ZoneClicked
		private void ZoneClicked(Zone theZone)
		{

			propBox.UpdateGui(theZone);
		}
		#endregion
		#region BaseTemplate_FormClosing
		/// <summary>
		/// Yes saves without Save As and No closes without saving. Cancel, or a Save dialog that is
		/// cancelled, sets e.Cancel so the form stays open and keeps its registry entry. Otherwise
		/// the entry is removed using the current title as its key, and so is the name a Save here
		/// gave the template.
		/// </summary>
		private void BaseTemplate_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			if (IsMDI)
			{
				if(userTemplate1.NeedSave)
				{
					DialogResult dlgUpdate = MessageBox.Show(string.Format(Globalization.ResourceManager.GetString("msgSaveChanges"),this.Text), Application.ProductName + " " + this.Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
					if (dlgUpdate == DialogResult.Yes)
					{
						//Save the file
						e.Cancel = userTemplate1.Save(false, HasSaved).Length == 0;

					}
					else if(dlgUpdate == DialogResult.Cancel)
					{
						e.Cancel = true;
					}
				}
			}
			else
			{
				userTemplate1.SaveForEM(HasSaved, false);
				userTemplate1.SaveSignalFile();
			}
			if (!e.Cancel)
			{
				TemplateRegistry.Unregister(this.Text);
				TemplateRegistry.Unregister(userTemplate1.Text);
			}
		}
		#endregion

		#region Toolbar button clicks
		/// <summary>
		/// "H" splits horizontally and "V" vertically. true adds the new zone above or to the left,
		/// while false adds it below or to the right, as the four buttons show.
		/// </summary>
		private void btnAddZoneAbove_Click(object sender, System.EventArgs e)
		{
			userTemplate1.SplitZone("H", true);
			setDebugInfo();
			toolStripStatusLabel1.Text = Globalization.ResourceManager.GetString("msgToMoveSplit");
		}

		private void btnAddZoneBelow_Click(object sender, System.EventArgs e)
		{
			userTemplate1.SplitZone("H", false);
			setDebugInfo();
			toolStripStatusLabel1.Text = Globalization.ResourceManager.GetString("msgToMoveSplit");
		}

		private void btnAddZoneLeft_Click(object sender, System.EventArgs e)
		{
			userTemplate1.SplitZone("V", true);
			setDebugInfo();
			toolStripStatusLabel1.Text = Globalization.ResourceManager.GetString("msgToMoveSplit");
		}

		private void btnAddZoneRight_Click(object sender, System.EventArgs e)
		{
			userTemplate1.SplitZone("V", false);			
			setDebugInfo();
			toolStripStatusLabel1.Text = Globalization.ResourceManager.GetString("msgToMoveSplit");
		}

		/// <summary>
		/// A border is added only after OK, and only when BorderSize is non-empty.
		/// </summary>
		private void btnAddBorder_Click(object sender, System.EventArgs e)
		{
			//Add Border(Margin) to the selected Zone
			if(userTemplate1.IsZoneSelected)
			{
				ChooseBorder theDialog = new ChooseBorder();
				theDialog.Units = m_Units;
				DialogResult result = theDialog.ShowDialog();
				if(result == DialogResult.OK)
				{
					if(theDialog.BorderSize != string.Empty)
					{
						// Math.Abs turns negative entries positive, so -0.1 is applied as 0.1. A
						// sum of zero, for example all fields 0, adds no border, but the debug
						// lists and status still update.
						decimal margin = Math.Abs(System.Convert.ToDecimal(theDialog.BorderSize));
						decimal top = Math.Abs(System.Convert.ToDecimal(theDialog.TopSize));
						decimal bottom = Math.Abs(System.Convert.ToDecimal(theDialog.BottomSize));
						decimal left = Math.Abs(System.Convert.ToDecimal(theDialog.LeftSize));
						decimal right = Math.Abs(System.Convert.ToDecimal(theDialog.RightSize));
						if(margin + top + bottom + left + right > 0)
						{
							userTemplate1.AddBorder("B", margin, top, bottom, left, right, false);
						}
					}
					setDebugInfo();
					toolStripStatusLabel1.Text = Globalization.ResourceManager.GetString("msgEachSide");
				}
				// Forms shown with ShowDialog are not disposed when closed, so the dialog is
				// released here on both the OK and the cancel path.
				theDialog.Dispose();
			}
			else
			{
				MessageBox.Show(Globalization.ResourceManager.GetString("msgAZoneMustBeSelected"));
			}
		}
		private void btnResize_Click(object sender, System.EventArgs e)
		{
			//resize the template
			// ResizeZone reports whether anything changed; false only produces a message.
			bool resized = userTemplate1.ResizeZone();
			if(!resized)
			{
				MessageBox.Show(Globalization.ResourceManager.GetString("msgNotResized"));
			}
		}
		private void btnNext_Click(object sender, System.EventArgs e)
		{
			// NextZone(1) steps forward and NextZone(-1) steps back. false means there was no
			// further zone, reported as the last or first zone.
			if(userTemplate1.NextZone(1))
			{
				toolStripStatusLabel1.Text = Globalization.ResourceManager.GetString("msgNext");
			}
			else
			{
				toolStripStatusLabel1.Text = Globalization.ResourceManager.GetString("msgLastZone");
			}
		}

		private void btnPrevious_Click(object sender, System.EventArgs e)
		{
			if(userTemplate1.NextZone(-1))
			{
				toolStripStatusLabel1.Text = Globalization.ResourceManager.GetString("msgPrevious");
			}
			else
			{
				toolStripStatusLabel1.Text = Globalization.ResourceManager.GetString("msgFirstZone");
			}
		}
		/// <summary>
		/// Toggles the debug view: the property box debug panel and the XML button appear or hide
		/// together.
		/// </summary>
		private void btnTest_Click(object sender, System.EventArgs e)
		{
			if(test)
			{
				test = false;
				propBox.Debug(false);	
				btnXml.Visible = false;
			}
			else
			{
				test = true;
				setDebugInfo();
				propBox.Debug(true);
				btnXml.Visible = true;
			}

		}
		private void btnRotateView_Click(object sender, System.EventArgs e)
		{
			// ZoomOut(true) returns the zoom level that both rulers are scaled to after rotating.
			userTemplate1.Rotate(false);
			int zoomlevel = userTemplate1.ZoomOut(true);
			ruleTop.ZoomInOut(zoomlevel);
			ruleSide.ZoomInOut(zoomlevel);
			// A rotated view hides both zoom buttons. Either way IsZoomed is cleared, and an
			// unrotated view shows Zoom In.
			if(userTemplate1.IsRotated)
			{
				this.IsRotated = true;
				this.IsZoomed = false;
				btnZoomIn.Visible = false;
				btnZoomOut.Visible = false;
				toolStripStatusLabel1.Text = Globalization.ResourceManager.GetString("msgChangesRotated");
			}
			else
			{
				this.IsRotated = false;
				this.IsZoomed = false;
				btnZoomIn.Visible = true;
				toolStripStatusLabel1.Text = "";
			}
			// Ruler lengths are the template's pixel width and height each divided by DpiX, so a
			// rotated template swaps the two rulers' lengths.
			ruleTop.SetRulerLength((decimal)userTemplate1.Width/userTemplate1.DpiX);
			ruleSide.SetRulerLength((decimal)userTemplate1.Height/userTemplate1.DpiX);
			setDebugInfo();
		}
		private void btnRedo_Click(object sender, System.EventArgs e)
		{
			userTemplate1.OperationRedo();
			setDebugInfo();
		}

		private void btnUndo_Click(object sender, System.EventArgs e)
		{
			userTemplate1.OperationUndo();
			setDebugInfo();
		}
		/// <summary>
		/// Zoom needs an unrotated view, so rotate is clicked until UserTemplate reports it is not
		/// rotated. Rotation is then disabled until zoom out.
		/// </summary>
		private void btnZoomIn_Click(object sender, System.EventArgs e)
		{
			while(userTemplate1.IsRotated)
			{
				btnRotateView_Click(null, null);
			}
			this.IsZoomed = true;
			btnRotateView.Enabled = false;

			int zoomlevel = userTemplate1.ZoomIn();
			ruleTop.ZoomInOut(zoomlevel);
			ruleSide.ZoomInOut(zoomlevel);
			
			btnZoomIn.Visible = false;
			btnZoomOut.Visible = true;
			// With IsZoomed set, this disables all editing tools while zoomed.
			SetLockedButtons();
			setDebugInfo();
			toolStripStatusLabel1.Text = Globalization.ResourceManager.GetString("msgChangesZoomed");

		}
		private void btnZoomOut_Click(object sender, System.EventArgs e)
		{
			this.IsZoomed = false;
			// ZoomOut(false) returns the level for the rulers. Clearing IsZoomed first lets
			// SetLockedButtons re-enable editing unless the file is locked or rotated.
			int zoomlevel = userTemplate1.ZoomOut(false);
			ruleTop.ZoomInOut(zoomlevel);
			ruleSide.ZoomInOut(zoomlevel);
			btnZoomIn.Visible = true;
			btnZoomOut.Visible = false;
			SetLockedButtons();
			setDebugInfo();
			if (!userTemplate1.IsRotated)
			{
				btnZoomIn.Visible = true;
				btnRotateView.Enabled = true;
			}
			toolStripStatusLabel1.Text = "";
		}
		#endregion

		#region Snap To toolbar
		/// <summary>
		/// 0 matches the No Snap entry. The other entries use 12, 6 and 3, halving as the fraction
		/// halves.
		/// </summary>
		private void SnapNone_Click(object sender, System.EventArgs e)
		{
			userTemplate1.SnapInterval = 0;
			ddbSnap.Text = "No Snap";
		}

		private void Snap8_Click(object sender, System.EventArgs e)
		{
			userTemplate1.SnapInterval = 12;
			ddbSnap.Text = "Snap to 1/8";
		}

		private void Snap16_Click(object sender, System.EventArgs e)
		{
			userTemplate1.SnapInterval = 6;
			ddbSnap.Text = "Snap to 1/16";
		}

		private void Snap32_Click(object sender, System.EventArgs e)
		{
			userTemplate1.SnapInterval = 3;
			ddbSnap.Text = "Snap to 1/32";
		}
		#endregion

		#region Open, Save, Lock, Unlock
		/// <summary>
		/// Does nothing unless debug mode is on, even though the button is shown only in that mode.
		/// </summary>
		private void btnXml_Click(object sender, System.EventArgs e)
		{
			//add XML document here if the debug box is displayed
			if(test)
			{
				TextOutput to1 = new TextOutput();
				to1.SetName = this.userTemplate1.Name;
				to1.SetText = this.userTemplate1.XmlDoc;
				to1.Show();
			}
		}
		public string Open(string pemFilename)
		{
			// A path containing debugtrigger reveals the hidden debug button.
			if (pemFilename.Contains("debugtrigger"))
			{
				btnTest.Visible = true;
			}
			string response = userTemplate1.Open(pemFilename);
			// When UserTemplate reports the file already open, the title, rulers and property box
			// are left untouched.
			if (response == "already open")
			{
				return response;
			}
			// The title keeps only the text after the last backslash. With no backslash,
			// LastIndexOf gives -1, so the whole name is kept.
			this.Text = pemFilename.Substring(pemFilename.LastIndexOf("\\") + 1);
			//This puts focus on an invisible control instead of the visible rulers,
			//which show as selected when the workspace is in focus.
			pnlUpperLeftAnchor.Select();
			SetRulerSize(userTemplate1.Units, userTemplate1.LabelWidthUnits, userTemplate1.LabelHeightUnits);
			// On success, the string returned by UserTemplate.Open is shown as the format name.
			SetFormatName(response);
			SetPassword(userTemplate1.Password, userTemplate1.FileLocked);
			this.IsLocked = userTemplate1.FileLocked;
			SetLockedButtons();
			toolStripStatusLabel1.Text = pemFilename + Globalization.ResourceManager.GetString("msgOpened");
			return response;
		}
		/// <summary>
		/// Any one of locked, zoomed or rotated disables every editing tool and the property box's
		/// apply. Only when all three are false are the tools enabled.
		/// </summary>
		private void SetLockedButtons()
		{
			if (IsLocked || IsZoomed || IsRotated)
			{
				btnAddBorder.Enabled = false;
				btnResize.Enabled = false;
				btnAddZoneAbove.Enabled = false;
				btnAddZoneBelow.Enabled = false;
				btnAddZoneLeft.Enabled = false;
				btnAddZoneRight.Enabled = false;
				btnUndo.Enabled = false;
				btnRedo.Enabled = false;
				ddbSnap.Enabled = false;
				propBox.SetApply(false);
			}
			else
			{
				btnAddBorder.Enabled = true;
				btnResize.Enabled = true;
				btnAddZoneAbove.Enabled = true;
				btnAddZoneBelow.Enabled = true;
				btnAddZoneLeft.Enabled = true;
				btnAddZoneRight.Enabled = true;
				btnUndo.Enabled = true;
				btnRedo.Enabled = true;
				ddbSnap.Enabled = true;
				propBox.SetApply(true);
			}
		}
		/// <summary>
		/// The view is unrotated first, so the template is saved in its normal orientation.
		/// </summary>
		public void Save(bool saveAs)
		{
			//in case this is windows mode 
			while (userTemplate1.IsRotated)
			{
				btnRotateView_Click(null, null);
			}
			// Without MDI, the first save always becomes Save As.
			if(!IsMDI && !HasSaved)
			{
				//in case this is the first time in 
				saveAs = true;
			}
			string response = string.Empty;
			if(!IsMDI)
			{
				response = userTemplate1.SaveForEM(HasSaved, true);
			}
			else
			{
				response = userTemplate1.Save(saveAs, IsMDI);
			}

			// An empty response means nothing was saved, so the title, HasSaved and lock state
			// stay as they were.
			if(response.Length > 0)
			{
				HasSaved = true;
				this.Text = response.Substring(response.LastIndexOf("\\")+1);
				IsLocked = userTemplate1.FileLocked;
				toolStripStatusLabel1.Text = response + Globalization.ResourceManager.GetString("msgSaved");
			}
		}
		/// <summary>
		/// IsLocked comes from FileLocked after the call, so a lock that did not take leaves the
		/// tools enabled and the status unchanged.
		/// </summary>
		public void Lock()
		{
			string response = userTemplate1.Lock();

			this.IsLocked = userTemplate1.FileLocked ;
			SetLockedButtons();

			//Have the propbox update its Password box
			propBox.SetPassword(response, true);
			if(IsLocked)
			{
				toolStripStatusLabel1.Text = Globalization.ResourceManager.GetString("msgFileLocked");
			}
		}
		/// <summary>
		/// Mirrors Lock: the tools are re-enabled only if FileLocked actually cleared.
		/// </summary>
		public void Unlock()
		{
			string response = userTemplate1.Unlock();

			this.IsLocked = userTemplate1.FileLocked ;
			SetLockedButtons();

			//Have the propbox update its Password box
			propBox.SetPassword(response, false);
			if(!IsLocked)
			{
				toolStripStatusLabel1.Text = Globalization.ResourceManager.GetString("msgFileUnlocked");
			}
		}
		#endregion
		/// <summary>
		/// The rulers stay hidden until this first runs. The top ruler takes the width and the side
		/// ruler the height, told apart by the last argument.
		/// </summary>
		public void SetRulerSize(string units, decimal width, decimal height)
		{
			ruleTop.SetRulerSize(units, width, true);
			ruleSide.SetRulerSize(units, height, false);
			ruleTop.Visible = true;
			ruleSide.Visible = true;
		}
		public void SetUpTemplate(float DpiX, decimal formatWidthUnits, decimal formatHeightUnits, string formatName, 
			decimal marginSize, decimal borderSize, decimal topSize, decimal bottomSize, decimal leftSize, decimal rightSize)
		{
			// New resets the template before the DPI and size are applied.
			userTemplate1.New();
			//as soon as the App receives a request to change the file, it 
			//will call the New() method of the UserTemplate
			userTemplate1.DpiX = (int)DpiX;
			
			//This if check stops the initial load widthUnits will be 0
			if(formatWidthUnits > 0)
			{
				userTemplate1.SetSize(formatWidthUnits, formatHeightUnits, formatName);
				// The margin, type "M", is added only when positive. The border, type "B", is
				// added only when its sizes sum above zero.
				if(marginSize > 0)
				{
					userTemplate1.AddBorder("M", marginSize, 0, 0, 0, 0, true);
				}
				if(borderSize + topSize + bottomSize + leftSize + rightSize > 0)
				{
					userTemplate1.AddBorder("B", borderSize, topSize, bottomSize, leftSize, rightSize, true);
				}
			}
		}
		public void SetFormatName(string formatName)
		{
			//update the property box with the new Format Name
			propBox.SetFormatName(formatName);

		}
		public void SetPassword(string password, bool fileLocked)
		{
			propBox.SetPassword(password, fileLocked);
		}
		/// <summary>
		/// Called after each edit, undo, redo, rotation and zoom, so the debug lists in the
		/// property box match the template.
		/// </summary>
		private void setDebugInfo()
		{
			propBox.SetText(userTemplate1.GetDebugList(),userTemplate1.GetCommandList(),userTemplate1.GetUndoList());
		}
		/// <summary>
		/// Replaces the designer's English texts with resource strings. The zoom buttons get only
		/// tooltips, because they display images.
		/// </summary>
		private void LocalizeUI()
		{
			lblToolBox.Text = Globalization.ResourceManager.GetString("lblToolBox");
			btnAddZoneBelow.Text = Globalization.ResourceManager.GetString("btnAddZoneBelow");
			btnAddZoneAbove.Text = Globalization.ResourceManager.GetString("btnAddZoneAbove");
			btnAddZoneRight.Text = Globalization.ResourceManager.GetString("btnAddZoneRight");
			btnAddZoneLeft.Text = Globalization.ResourceManager.GetString("btnAddZoneLeft");
			btnUndo.Text = Globalization.ResourceManager.GetString("btnUndo");
			btnRedo.Text = Globalization.ResourceManager.GetString("btnRedo");
			btnAddBorder.Text = Globalization.ResourceManager.GetString("btnAddBorder");
			btnRotateView.Text = Globalization.ResourceManager.GetString("btnRotateView");
			btnZoomIn.ToolTipText = Globalization.ResourceManager.GetString("btnZoomIn");
			btnZoomOut.ToolTipText = Globalization.ResourceManager.GetString("btnZoomOut");
		}
	}
}
