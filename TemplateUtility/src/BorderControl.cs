/*
 * Lets the user enter an element's border size either as decimal text or as a point width picked
 * from picture drop-downs, and hands the result back as strings. Typing or picking the overall
 * size copies the value to the top, bottom, left and right fields, and each side can then be
 * changed on its own. The unit combo decides which set of controls is visible. In points mode
 * every pick is turned into the matching decimal text, so the size properties always read decimal
 * strings. The constructor must build the designer controls before the drop-down lists are filled.
 */
namespace TemplateUtility {
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	public class BorderControl : System.Windows.Forms.UserControl {
		/// <summary>
		/// One label array per drop-down, each seven entries long; an entry's index is the index
		/// convertPointsToDecimal turns into decimal text and the index into the image arrays.
		/// </summary>
		private string[] pointChoices;
		private string[] pointChoicesTop;
		private string[] pointChoicesRight;
		private string[] pointChoicesBottom;
		private string[] pointChoicesLeft;
		/// <summary>
		/// Images for the overall drop-down and for the four side drop-downs; both are filled from
		/// the same seven image-list entries in the same order.
		/// </summary>
		private System.Drawing.Image[] pointImages;
		private System.Drawing.Image[] pointImagesSide;
		/// <summary>
		/// Font shared by all five DrawItem handlers, created in preparePointDropdowns.
		/// </summary>
		public System.Drawing.Font pointFont;

		/// <summary>
		/// Container that owns the image list and is disposed in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private NumericTextBox txtRight;
		private NumericTextBox txtLeft;
		private NumericTextBox txtBottom;
		private NumericTextBox txtTop;
		private System.Windows.Forms.Label lblRightPoints;
		private System.Windows.Forms.Label lblLeftPoints;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private NumericTextBox txtBorderSize;
		private System.Windows.Forms.Label lblEnterBorderSize;
		private System.Windows.Forms.ComboBox cbUnits;
		private System.Windows.Forms.ComboBox cbPoints;
		private System.Windows.Forms.ComboBox cbPointsTop;
		private System.Windows.Forms.ComboBox cbPointsLeft;
		private System.Windows.Forms.ComboBox cbPointsRight;
		private System.Windows.Forms.ComboBox cbPointsBottom;
		private System.Windows.Forms.ImageList pointsImages;
		private System.Windows.Forms.Label lblLeftDecimal;
		private System.Windows.Forms.Label lblRightDecimal;
		private System.Windows.Forms.Label lblDimensionError;

		/// <summary>
		/// InitializeComponent must come first, because preparePointDropdowns reads the combo boxes
		/// and the pointsImages list it creates.
		/// </summary>
		public BorderControl() {
			InitializeComponent();
			LocalizeUI();
			preparePointDropdowns();
		}

		/// <summary>
		/// Reads empty or whitespace-only text as "0", so callers always get a value; any other
		/// text is stored as given. Writing here raises TextChanged, which copies the text into all
		/// four side boxes, so set this before TopSize and the others or their values are
		/// overwritten.
		/// </summary>
		public string BorderSize {
			get {
				return ZeroIfBlank(this.txtBorderSize.Text);
			}
			set {
				this.txtBorderSize.Text = EmptyIfBlank(value);
			}
		}

		/// <summary>
		/// Same blank-to-"0" rule as BorderSize, for the top box only; writing it leaves the other
		/// boxes unchanged.
		/// </summary>
		public string TopSize {
			get {
				return ZeroIfBlank(this.txtTop.Text);
			}
			set {
				this.txtTop.Text = EmptyIfBlank(value);
			}
		}

		public string BottomSize {
			get {
				return ZeroIfBlank(this.txtBottom.Text);
			}
			set {
				this.txtBottom.Text = EmptyIfBlank(value);
			}
		}

		public string LeftSize {
			get {
				return ZeroIfBlank(this.txtLeft.Text);
			}
			set {
				this.txtLeft.Text = EmptyIfBlank(value);
			}
		}

		public string RightSize {
			get {
				return ZeroIfBlank(this.txtRight.Text);
			}
			set {
				this.txtRight.Text = EmptyIfBlank(value);
			}
		}

		/// <summary>
		/// Holds "decimal" or "points" when set through the combo; the Units setter stores whatever
		/// string it is given.
		/// </summary>
		private string m_Units = "decimal";
		public string Units {
			get {
				return m_Units;
			}
			set {
				m_Units = value;
				// Only the exact, case-sensitive "points" picks points mode; any other value, null
				// included, falls to decimal. Setting SelectedIndex raises
				// cbUnits_SelectedIndexChanged when the index actually changes, which writes
				// m_Units again and toggles the controls a second time.
				if (m_Units == "points") {
					cbUnits.SelectedIndex = 1;
					setDecimalVisible(false);
				} else {
					cbUnits.SelectedIndex = 0;
					setDecimalVisible(true);
				}
			}
		}

		#region Events

		/// <summary>
		/// Only the overall box is wired to this handler, so a typed overall size fans out to the
		/// four sides, but editing a side never flows back.
		/// </summary>
		private void txtBorderSize_TextChanged(object sender, System.EventArgs e) {
			this.txtTop.Text = this.txtBorderSize.Text;
			this.txtBottom.Text = this.txtBorderSize.Text;
			this.txtLeft.Text = this.txtBorderSize.Text;
			this.txtRight.Text = this.txtBorderSize.Text;
		}

		/// <summary>
		/// Index 0 is "decimal" and 1 is "points", following the order of cbUnits' items.
		/// </summary>
		private void cbUnits_SelectedIndexChanged(object sender, System.EventArgs e) {
			if (cbUnits.SelectedIndex == 0) { 
				m_Units = "decimal"; 
				setDecimalVisible(true);
			}
			else {
				m_Units = "points";
				setDecimalVisible(false); 
			}
		}

		/// <summary>
		/// Example: picking index 3 (" 1 1/2") writes "0.021" to the overall box, whose TextChanged
		/// copies it to the sides. Setting each side combo to index 3 raises their handlers, which
		/// write the same "0.021" into their own boxes. The final call copies the overall text to
		/// the sides once more, so all five boxes agree.
		/// </summary>
		private void cbPoints_SelectedIndexChanged(object sender, System.EventArgs e) {
			this.txtBorderSize.Text = convertPointsToDecimal(cbPoints.SelectedIndex);
			cbPointsTop.SelectedIndex = cbPoints.SelectedIndex;
			cbPointsRight.SelectedIndex = cbPoints.SelectedIndex;
			cbPointsBottom.SelectedIndex = cbPoints.SelectedIndex;
			cbPointsLeft.SelectedIndex = cbPoints.SelectedIndex;
			txtBorderSize_TextChanged(null, null);
		}

		/// <summary>
		/// A side pick changes only that side's text; the overall box and the other sides keep
		/// their values.
		/// </summary>
		private void cbPointsTop_SelectedIndexChanged(object sender, System.EventArgs e) {
			this.txtTop.Text = convertPointsToDecimal(cbPointsTop.SelectedIndex);
		}

		private void cbPointsRight_SelectedIndexChanged(object sender, System.EventArgs e) {
			this.txtRight.Text = convertPointsToDecimal(cbPointsRight.SelectedIndex);
		}

		private void cbPointsBottom_SelectedIndexChanged(object sender, System.EventArgs e) {
			this.txtBottom.Text = convertPointsToDecimal(cbPointsBottom.SelectedIndex);
		}

		private void cbPointsLeft_SelectedIndexChanged(object sender, System.EventArgs e) {
			this.txtLeft.Text = convertPointsToDecimal(cbPointsLeft.SelectedIndex);
		}

		/// <summary>
		/// With owner drawing every row is painted here. First comes a bisque background, then the
		/// label in blue at x = twice the image width (a 16-pixel-wide image puts text at x = 32),
		/// then the image at the row's left edge.
		/// </summary>
		private void cbPoints_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e) {
			// give it a bright default color
			e.Graphics.FillRectangle(Brushes.Bisque, e.Bounds);
			// draw the text of the listitem and the image at defined with e.Bounds;
			e.Graphics.DrawString(pointChoices[e.Index], pointFont,
				System.Drawing.Brushes.Blue, new Point(pointImages[e.Index].Width*2, e.Bounds.Y));
			e.Graphics.DrawImage(pointImages[e.Index], new Point(e.Bounds.X, e.Bounds.Y));

			// Rows without focus are painted again on white, so only the focused row keeps the
			// bisque background.
			if ((e.State & DrawItemState.Focus) == 0) {
				// draw rectangle for other elements
				e.Graphics.FillRectangle(Brushes.White, e.Bounds);
				// draw the text of the listitem and the image at defined with
				// e.Bounds;
				e.Graphics.DrawString(pointChoices[e.Index], pointFont,
					System.Drawing.Brushes.Blue, new Point(pointImages[e.Index].Width*2, e.Bounds.Y));
				e.Graphics.DrawImage(pointImages[e.Index], new Point(e.Bounds.X, e.Bounds.Y));
			}
		}

		/// <summary>
		/// Same drawing as cbPoints_DrawItem, but with the top list's labels and the side image
		/// array; the right, bottom and left handlers below differ only in which label array they
		/// read.
		/// </summary>
		private void cbPointsTop_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e) {
			// give it a bright default color
			e.Graphics.FillRectangle(Brushes.Bisque, e.Bounds);
			// draw the text of the listitem and the image at defined with e.Bounds;
			e.Graphics.DrawString(pointChoicesTop[e.Index], pointFont,
				System.Drawing.Brushes.Blue, new Point(pointImagesSide[e.Index].Width*2, e.Bounds.Y));
			e.Graphics.DrawImage(pointImagesSide[e.Index], new Point(e.Bounds.X, e.Bounds.Y));

			if ((e.State & DrawItemState.Focus) == 0) {
				// draw rectangle for other elements
				e.Graphics.FillRectangle(Brushes.White, e.Bounds);
				// draw the text of the listitem and the image at defined with
				// e.Bounds;
				e.Graphics.DrawString(pointChoicesTop[e.Index], pointFont,
					System.Drawing.Brushes.Blue, new Point(pointImagesSide[e.Index].Width*2, e.Bounds.Y));
				e.Graphics.DrawImage(pointImagesSide[e.Index], new Point(e.Bounds.X, e.Bounds.Y));
			}
		}

		/// <summary>
		/// Right-side version of the same row drawing, reading pointChoicesRight.
		/// </summary>
		private void cbPointsRight_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e) {
			// give it a bright default color
			e.Graphics.FillRectangle(Brushes.Bisque, e.Bounds);
			// draw the text of the listitem and the image at defined with e.Bounds;
			e.Graphics.DrawString(pointChoicesRight[e.Index], pointFont,
				System.Drawing.Brushes.Blue, new Point(pointImagesSide[e.Index].Width*2, e.Bounds.Y));
			e.Graphics.DrawImage(pointImagesSide[e.Index], new Point(e.Bounds.X, e.Bounds.Y));

			if ((e.State & DrawItemState.Focus) == 0) {
				// draw rectangle for other elements
				e.Graphics.FillRectangle(Brushes.White, e.Bounds);
				// draw the text of the listitem and the image at defined with
				// e.Bounds;
				e.Graphics.DrawString(pointChoicesRight[e.Index], pointFont,
					System.Drawing.Brushes.Blue, new Point(pointImagesSide[e.Index].Width*2, e.Bounds.Y));
				e.Graphics.DrawImage(pointImagesSide[e.Index], new Point(e.Bounds.X, e.Bounds.Y));
			}
		}

		private void cbPointsBottom_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e) {
			// give it a bright default color
			e.Graphics.FillRectangle(Brushes.Bisque, e.Bounds);
			// draw the text of the listitem and the image at defined with e.Bounds;
			e.Graphics.DrawString(pointChoicesBottom[e.Index], pointFont,
				System.Drawing.Brushes.Blue, new Point(pointImagesSide[e.Index].Width*2, e.Bounds.Y));
			e.Graphics.DrawImage(pointImagesSide[e.Index], new Point(e.Bounds.X, e.Bounds.Y));

			if ((e.State & DrawItemState.Focus) == 0) {
				// draw rectangle for other elements
				e.Graphics.FillRectangle(Brushes.White, e.Bounds);
				// draw the text of the listitem and the image at defined with
				// e.Bounds;
				e.Graphics.DrawString(pointChoicesBottom[e.Index], pointFont,
					System.Drawing.Brushes.Blue, new Point(pointImagesSide[e.Index].Width*2, e.Bounds.Y));
				e.Graphics.DrawImage(pointImagesSide[e.Index], new Point(e.Bounds.X, e.Bounds.Y));
			}
		}

		private void cbPointsLeft_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e) {
			// give it a bright default color
			e.Graphics.FillRectangle(Brushes.Bisque, e.Bounds);
			// draw the text of the listitem and the image at defined with e.Bounds;
			e.Graphics.DrawString(pointChoicesLeft[e.Index], pointFont,
				System.Drawing.Brushes.Blue, new Point(pointImagesSide[e.Index].Width*2, e.Bounds.Y));
			e.Graphics.DrawImage(pointImagesSide[e.Index], new Point(e.Bounds.X, e.Bounds.Y));

			if ((e.State & DrawItemState.Focus) == 0) {
				// draw rectangle for other elements
				e.Graphics.FillRectangle(Brushes.White, e.Bounds);
				// draw the text of the listitem and the image at defined with
				// e.Bounds;
				e.Graphics.DrawString(pointChoicesLeft[e.Index], pointFont,
					System.Drawing.Brushes.Blue, new Point(pointImagesSide[e.Index].Width*2, e.Bounds.Y));
				e.Graphics.DrawImage(pointImagesSide[e.Index], new Point(e.Bounds.X, e.Bounds.Y));
			}
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Returns the text unchanged unless it is empty or whitespace only, which becomes "0"; for
		/// example "  " gives "0" and " 0.5" stays " 0.5", untrimmed. A null argument throws from
		/// Trim.
		/// </summary>
		private string ZeroIfBlank(string size) {
			string newSize = string.Empty;
			if (size.Trim().Length > 0) { newSize = size; }
			else {newSize = "0";}
			return newSize;
		}

		/// <summary>
		/// Keeps any text with a non-space character unchanged, so "0" stays "0", and turns empty
		/// or whitespace-only text into an empty string. A null argument throws from Trim.
		/// </summary>
		private string EmptyIfBlank(string size) {
			string newSize = string.Empty;
			if (size.Trim().Length > 0) { newSize = size; }
			else {newSize = "";}
			return newSize;
		}		

		/// <summary>
		/// true shows the decimal text boxes and their Left/Right labels and hides the five point
		/// combos and their labels; false does the reverse. The Top and Bottom labels are not
		/// touched and stay visible in both modes.
		/// </summary>
		private void setDecimalVisible(bool visibleState) {
			this.txtBorderSize.Visible = visibleState;
			this.txtTop.Visible = visibleState;
			this.txtRight.Visible = visibleState;
			this.txtBottom.Visible = visibleState;
			this.txtLeft.Visible = visibleState;
			this.lblLeftDecimal.Visible = visibleState;
			this.lblRightDecimal.Visible = visibleState;
			this.cbPoints.Visible = !visibleState;
			this.cbPointsTop.Visible = !visibleState;
			this.cbPointsRight.Visible = !visibleState;
			this.cbPointsBottom.Visible = !visibleState;
			this.cbPointsLeft.Visible = !visibleState;
			this.lblLeftPoints.Visible = !visibleState;
			this.lblRightPoints.Visible = !visibleState;
		}

		/// <summary>
		/// Maps a drop-down index to decimal text: 0 gives "0", 1 (" 1/2") gives "0.007", 2 (" 1")
		/// gives "0.014", and so on up to 6 (" 4"), which gives "0.056". Any other index, such as
		/// -1 when nothing is selected, gives "", which the size getters then read as "0".
		/// </summary>
		private string convertPointsToDecimal(int index) {
			switch (index) {
				case 0 : return "0";
				case 1 : return "0.007";
				case 2 : return "0.014";
				case 3 : return "0.021";
				case 4 : return "0.028";
				case 5 : return "0.042";
				case 6 : return "0.056";
				default : return "";
			}
		}

		#endregion

		#region prepare to use points images

		/// <summary>
		/// Each combo gets its own array, because combos bound to one shared list through the same
		/// BindingContext would share a current position and move together. Image indexes 0 to 6
		/// must exist in pointsImages or the Images lookups throw.
		/// </summary>
		private void preparePointDropdowns() {
			pointFont = new Font("Microsoft Sans Serif", 8);
			pointChoices = new string[7];
			pointChoices[0] = " ";
			pointChoices[1] = " 1/2";
			pointChoices[2] = " 1";
			pointChoices[3] = " 1 1/2";
			pointChoices[4] = " 2";
			pointChoices[5] = " 3";
			pointChoices[6] = " 4";
			cbPoints.DataSource = pointChoices;

			pointChoicesTop = new string[7];
			pointChoicesTop[0] = " ";
			pointChoicesTop[1] = " 1/2";
			pointChoicesTop[2] = " 1";
			pointChoicesTop[3] = " 1 1/2";
			pointChoicesTop[4] = " 2";
			pointChoicesTop[5] = " 3";
			pointChoicesTop[6] = " 4";
			cbPointsTop.DataSource = pointChoicesTop;

			pointChoicesRight = new string[7];
			pointChoicesRight[0] = " ";
			pointChoicesRight[1] = " 1/2";
			pointChoicesRight[2] = " 1";
			pointChoicesRight[3] = " 1 1/2";
			pointChoicesRight[4] = " 2";
			pointChoicesRight[5] = " 3";
			pointChoicesRight[6] = " 4";
			cbPointsRight.DataSource = pointChoicesRight;

			pointChoicesBottom = new string[7];
			pointChoicesBottom[0] = " ";
			pointChoicesBottom[1] = " 1/2";
			pointChoicesBottom[2] = " 1";
			pointChoicesBottom[3] = " 1 1/2";
			pointChoicesBottom[4] = " 2";
			pointChoicesBottom[5] = " 3";
			pointChoicesBottom[6] = " 4";
			cbPointsBottom.DataSource = pointChoicesBottom;

			pointChoicesLeft = new string[7];
			pointChoicesLeft[0] = " ";
			pointChoicesLeft[1] = " 1/2";
			pointChoicesLeft[2] = " 1";
			pointChoicesLeft[3] = " 1 1/2";
			pointChoicesLeft[4] = " 2";
			pointChoicesLeft[5] = " 3";
			pointChoicesLeft[6] = " 4";
			cbPointsLeft.DataSource = pointChoicesLeft;

			pointImages = new Image[7];
			pointImages[0] = pointsImages.Images[0];
			pointImages[1] = pointsImages.Images[1];
			pointImages[2] = pointsImages.Images[2];
			pointImages[3] = pointsImages.Images[3];
			pointImages[4] = pointsImages.Images[4];
			pointImages[5] = pointsImages.Images[5];
			pointImages[6] = pointsImages.Images[6];

			pointImagesSide = new Image[7];
			pointImagesSide[0] = pointsImages.Images[0];
			pointImagesSide[1] = pointsImages.Images[1];
			pointImagesSide[2] = pointsImages.Images[2];
			pointImagesSide[3] = pointsImages.Images[3];
			pointImagesSide[4] = pointsImages.Images[4];
			pointImagesSide[5] = pointsImages.Images[5];
			pointImagesSide[6] = pointsImages.Images[6];
		}
		#endregion

		#region localization

		private void LocalizeUI(){
		}

		#endregion

		#region Component Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// Managed components are released only when disposing is true, that is, on an explicit
			// Dispose rather than during finalization.
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
				pointFont.Dispose();
			}
			base.Dispose( disposing );
		}


		/// <summary>
		/// Builds and places the controls, loads the image list from resources and wires the
		/// handlers. TextChanged goes on the overall box only, SelectedIndexChanged on the unit and
		/// point combos, and DrawItem on the five owner-drawn point combos. The point combos start
		/// hidden, as decimal mode needs.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BorderControl));
			this.txtRight = new NumericTextBox();
			this.txtLeft = new NumericTextBox();
			this.txtBottom = new NumericTextBox();
			this.txtTop = new NumericTextBox();
			this.lblRightPoints = new System.Windows.Forms.Label();
			this.lblLeftPoints = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.txtBorderSize = new NumericTextBox();
			this.lblEnterBorderSize = new System.Windows.Forms.Label();
			this.cbUnits = new System.Windows.Forms.ComboBox();
			this.cbPoints = new System.Windows.Forms.ComboBox();
			this.cbPointsTop = new System.Windows.Forms.ComboBox();
			this.cbPointsLeft = new System.Windows.Forms.ComboBox();
			this.cbPointsRight = new System.Windows.Forms.ComboBox();
			this.cbPointsBottom = new System.Windows.Forms.ComboBox();
			this.pointsImages = new System.Windows.Forms.ImageList(this.components);
			this.lblLeftDecimal = new System.Windows.Forms.Label();
			this.lblRightDecimal = new System.Windows.Forms.Label();
			this.lblDimensionError = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// txtRight
			// 
			this.txtRight.Location = new System.Drawing.Point(239, 77);
			this.txtRight.Name = "txtRight";
			this.txtRight.Size = new System.Drawing.Size(48, 20);
			this.txtRight.TabIndex = 4;
			// 
			// txtLeft
			// 
			this.txtLeft.Location = new System.Drawing.Point(118, 76);
			this.txtLeft.Name = "txtLeft";
			this.txtLeft.Size = new System.Drawing.Size(48, 20);
			this.txtLeft.TabIndex = 3;
			// 
			// txtBottom
			// 
			this.txtBottom.Location = new System.Drawing.Point(172, 102);
			this.txtBottom.Name = "txtBottom";
			this.txtBottom.Size = new System.Drawing.Size(48, 20);
			this.txtBottom.TabIndex = 5;
			// 
			// txtTop
			// 
			this.txtTop.Location = new System.Drawing.Point(172, 50);
			this.txtTop.Name = "txtTop";
			this.txtTop.Size = new System.Drawing.Size(48, 20);
			this.txtTop.TabIndex = 2;
			// 
			// lblRightPoints
			// 
			this.lblRightPoints.AutoSize = true;
			this.lblRightPoints.Location = new System.Drawing.Point(352, 80);
			this.lblRightPoints.Name = "lblRightPoints";
			this.lblRightPoints.Size = new System.Drawing.Size(32, 13);
			this.lblRightPoints.TabIndex = 0;
			this.lblRightPoints.Text = "Right";
			this.lblRightPoints.Visible = false;
			// 
			// lblLeftPoints
			// 
			this.lblLeftPoints.AutoSize = true;
			this.lblLeftPoints.Location = new System.Drawing.Point(26, 79);
			this.lblLeftPoints.Name = "lblLeftPoints";
			this.lblLeftPoints.Size = new System.Drawing.Size(25, 13);
			this.lblLeftPoints.TabIndex = 0;
			this.lblLeftPoints.Text = "Left";
			this.lblLeftPoints.Visible = false;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(178, 126);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(40, 13);
			this.label2.TabIndex = 0;
			this.label2.Text = "Bottom";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(181, 34);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(26, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Top";
			// 
			// txtBorderSize
			// 
			this.txtBorderSize.Location = new System.Drawing.Point(193, 7);
			this.txtBorderSize.Name = "txtBorderSize";
			this.txtBorderSize.Size = new System.Drawing.Size(52, 20);
			this.txtBorderSize.TabIndex = 1;
			this.txtBorderSize.TextChanged += new System.EventHandler(this.txtBorderSize_TextChanged);
			// 
			// lblEnterBorderSize
			// 
			this.lblEnterBorderSize.AutoSize = true;
			this.lblEnterBorderSize.Location = new System.Drawing.Point(5, 11);
			this.lblEnterBorderSize.Name = "lblEnterBorderSize";
			this.lblEnterBorderSize.Size = new System.Drawing.Size(86, 13);
			this.lblEnterBorderSize.TabIndex = 0;
			this.lblEnterBorderSize.Text = "Enter border size";
			// 
			// cbUnits
			// 
			this.cbUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbUnits.FormattingEnabled = true;
			this.cbUnits.Items.AddRange(new object[] {
            "decimal",
            "points"});
			this.cbUnits.Location = new System.Drawing.Point(107, 6);
			this.cbUnits.Name = "cbUnits";
			this.cbUnits.Size = new System.Drawing.Size(65, 21);
			this.cbUnits.TabIndex = 6;
			this.cbUnits.SelectedIndexChanged += new System.EventHandler(this.cbUnits_SelectedIndexChanged);
			// 
			// cbPoints
			// 
			this.cbPoints.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cbPoints.DropDownHeight = 120;
			this.cbPoints.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPoints.FormattingEnabled = true;
			this.cbPoints.IntegralHeight = false;
			this.cbPoints.ItemHeight = 20;
			this.cbPoints.Items.AddRange(new object[] {
            "1/2",
            "1",
            "1 1/2",
            "2",
            "3",
            "4"});
			this.cbPoints.Location = new System.Drawing.Point(193, 7);
			this.cbPoints.Name = "cbPoints";
			this.cbPoints.Size = new System.Drawing.Size(155, 26);
			this.cbPoints.TabIndex = 7;
			this.cbPoints.Visible = false;
			this.cbPoints.SelectedIndexChanged += new System.EventHandler(this.cbPoints_SelectedIndexChanged);
			this.cbPoints.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cbPoints_DrawItem);
			// 
			// cbPointsTop
			// 
			this.cbPointsTop.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cbPointsTop.DropDownHeight = 120;
			this.cbPointsTop.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPointsTop.FormattingEnabled = true;
			this.cbPointsTop.IntegralHeight = false;
			this.cbPointsTop.ItemHeight = 20;
			this.cbPointsTop.Items.AddRange(new object[] {
            "",
            "1/2",
            "1",
            "1 1/2",
            "2",
            "3",
            "4"});
			this.cbPointsTop.Location = new System.Drawing.Point(126, 49);
			this.cbPointsTop.Name = "cbPointsTop";
			this.cbPointsTop.Size = new System.Drawing.Size(140, 26);
			this.cbPointsTop.TabIndex = 8;
			this.cbPointsTop.Visible = false;
			this.cbPointsTop.SelectedIndexChanged += new System.EventHandler(this.cbPointsTop_SelectedIndexChanged);
			this.cbPointsTop.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cbPointsTop_DrawItem);
			// 
			// cbPointsLeft
			// 
			this.cbPointsLeft.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cbPointsLeft.DropDownHeight = 120;
			this.cbPointsLeft.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPointsLeft.FormattingEnabled = true;
			this.cbPointsLeft.IntegralHeight = false;
			this.cbPointsLeft.ItemHeight = 20;
			this.cbPointsLeft.Items.AddRange(new object[] {
            "",
            "1/2",
            "1",
            "1 1/2",
            "2",
            "3",
            "4"});
			this.cbPointsLeft.Location = new System.Drawing.Point(57, 76);
			this.cbPointsLeft.Name = "cbPointsLeft";
			this.cbPointsLeft.Size = new System.Drawing.Size(140, 26);
			this.cbPointsLeft.TabIndex = 9;
			this.cbPointsLeft.Visible = false;
			this.cbPointsLeft.SelectedIndexChanged += new System.EventHandler(this.cbPointsLeft_SelectedIndexChanged);
			this.cbPointsLeft.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cbPointsLeft_DrawItem);
			// 
			// cbPointsRight
			// 
			this.cbPointsRight.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cbPointsRight.DropDownHeight = 120;
			this.cbPointsRight.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPointsRight.FormattingEnabled = true;
			this.cbPointsRight.IntegralHeight = false;
			this.cbPointsRight.ItemHeight = 20;
			this.cbPointsRight.Items.AddRange(new object[] {
            "",
            "1/2",
            "1",
            "1 1/2",
            "2",
            "3",
            "4"});
			this.cbPointsRight.Location = new System.Drawing.Point(206, 76);
			this.cbPointsRight.Name = "cbPointsRight";
			this.cbPointsRight.Size = new System.Drawing.Size(140, 26);
			this.cbPointsRight.TabIndex = 10;
			this.cbPointsRight.Visible = false;
			this.cbPointsRight.SelectedIndexChanged += new System.EventHandler(this.cbPointsRight_SelectedIndexChanged);
			this.cbPointsRight.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cbPointsRight_DrawItem);
			// 
			// cbPointsBottom
			// 
			this.cbPointsBottom.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cbPointsBottom.DropDownHeight = 120;
			this.cbPointsBottom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPointsBottom.FormattingEnabled = true;
			this.cbPointsBottom.IntegralHeight = false;
			this.cbPointsBottom.ItemHeight = 20;
			this.cbPointsBottom.Items.AddRange(new object[] {
            "",
            "1/2",
            "1",
            "1 1/2",
            "2",
            "3",
            "4"});
			this.cbPointsBottom.Location = new System.Drawing.Point(126, 101);
			this.cbPointsBottom.Name = "cbPointsBottom";
			this.cbPointsBottom.Size = new System.Drawing.Size(140, 26);
			this.cbPointsBottom.TabIndex = 11;
			this.cbPointsBottom.Visible = false;
			this.cbPointsBottom.SelectedIndexChanged += new System.EventHandler(this.cbPointsBottom_SelectedIndexChanged);
			this.cbPointsBottom.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cbPointsBottom_DrawItem);
			// 
			// pointsImages
			// 
			this.pointsImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("pointsImages.ImageStream")));
			this.pointsImages.TransparentColor = System.Drawing.Color.Transparent;
			this.pointsImages.Images.SetKeyName(0, "0points.bmp");
			this.pointsImages.Images.SetKeyName(1, "halfpoint.bmp");
			this.pointsImages.Images.SetKeyName(2, "1point.bmp");
			this.pointsImages.Images.SetKeyName(3, "1pointhalf.bmp");
			this.pointsImages.Images.SetKeyName(4, "2points.bmp");
			this.pointsImages.Images.SetKeyName(5, "3points.bmp");
			this.pointsImages.Images.SetKeyName(6, "4points.bmp");
			// 
			// lblLeftDecimal
			// 
			this.lblLeftDecimal.AutoSize = true;
			this.lblLeftDecimal.Location = new System.Drawing.Point(87, 80);
			this.lblLeftDecimal.Name = "lblLeftDecimal";
			this.lblLeftDecimal.Size = new System.Drawing.Size(25, 13);
			this.lblLeftDecimal.TabIndex = 12;
			this.lblLeftDecimal.Text = "Left";
			this.lblLeftDecimal.Visible = false;
			// 
			// lblRightDecimal
			// 
			this.lblRightDecimal.AutoSize = true;
			this.lblRightDecimal.Location = new System.Drawing.Point(293, 80);
			this.lblRightDecimal.Name = "lblRightDecimal";
			this.lblRightDecimal.Size = new System.Drawing.Size(32, 13);
			this.lblRightDecimal.TabIndex = 13;
			this.lblRightDecimal.Text = "Right";
			this.lblRightDecimal.Visible = false;
			// 
			// lblDimensionError
			// 
			this.lblDimensionError.AutoSize = true;
			this.lblDimensionError.Location = new System.Drawing.Point(29, 143);
			this.lblDimensionError.Name = "lblDimensionError";
			this.lblDimensionError.Size = new System.Drawing.Size(0, 13);
			this.lblDimensionError.TabIndex = 14;
			// 
			// BorderControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Controls.Add(this.lblDimensionError);
			this.Controls.Add(this.lblRightDecimal);
			this.Controls.Add(this.lblLeftDecimal);
			this.Controls.Add(this.cbPointsBottom);
			this.Controls.Add(this.cbPointsRight);
			this.Controls.Add(this.cbPointsLeft);
			this.Controls.Add(this.cbPointsTop);
			this.Controls.Add(this.cbPoints);
			this.Controls.Add(this.cbUnits);
			this.Controls.Add(this.txtRight);
			this.Controls.Add(this.txtLeft);
			this.Controls.Add(this.txtBottom);
			this.Controls.Add(this.txtTop);
			this.Controls.Add(this.lblRightPoints);
			this.Controls.Add(this.lblLeftPoints);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.txtBorderSize);
			this.Controls.Add(this.lblEnterBorderSize);
			this.Name = "BorderControl";
			this.Size = new System.Drawing.Size(396, 162);
			this.ResumeLayout(false);
			this.PerformLayout();

		}


		#endregion
	}
}
