/*
 * Lets a user lay out a label as a tree of zones divided by split lines, and shows it on screen in
 * inches with optional zoom and rotation. Every edit goes through m_LabelZone, which records
 * Operation objects on stacks that OperationUndo and OperationRedo replay. Painting, hit testing
 * and selection all read m_ZoneRecapList, a flat copy rebuilt from m_LabelZone after each change.
 * m_Cursor and m_CursorF hold the last click and act as the current selection for SplitZone,
 * AddBorder and ResizeZone. Open fills the shared clPEM object, and Save and SaveForEM copy the
 * zones back into that same object through ExportZoneDataToPem before writing it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using PEMUtil;

namespace TemplateUtility
{
    /// <summary>
    /// puts shapes (borders, lines, margins, and zones) on a picture of a label. 
    /// Accepts zone details and labels from the pem file.
    /// </summary>
    public class UserTemplate : UserControl
    {
        #region members and props

        /// <summary>
        /// Set true when a mouse-down hits a split line and a drag bar is created. While it is
        /// true, the next mouse-down disposes the bar instead of selecting a zone.
        /// MoveLine_Released clears it once the bar is dropped.
        /// </summary>
        private bool m_ActiveLine;
        /// <summary>
        /// Set once a margin split succeeds in AddBorder. After that, a border on a new template is
        /// requested at 2 instead of 0, and the new-zone count is no longer reduced by one.
        /// </summary>
        private bool m_HasMargin;
        /// <summary>
        /// View rotation in degrees, stepped by Rotate through 0, 90, 180 and 270. Any nonzero
        /// value makes IsRotated true, which blocks mouse editing.
        /// </summary>
        private int m_Rotation;
        /// <summary>
        /// Running counter that gives each highlight bar a distinct name (Shape0, Shape1, ...).
        /// Nothing in the control resets it.
        /// </summary>
        private int m_ShapeCount;
        /// <summary>
        /// Last IndexOnTemplate handed out in UserTemplate_ControlAdded. New sets it back to 0, so
        /// the next child added gets 1.
        /// </summary>
        private int m_MaxIndex;
        private string m_FullFilePath;
        private bool m_FileLocked;
        /// <summary>
        /// True only while Open is running. During that time, controls added in
        /// UserTemplate_ControlAdded are wired to the picker but are not selected or reported.
        /// </summary>
        private bool m_Opening;
        private bool m_NeedSave;
        /// <summary>
        /// Becomes true after the first successful write through Save or SaveForEM. SaveSignalFile
        /// does nothing until then.
        /// </summary>
        private bool m_EverSaved;
        /// <summary>
        /// True while OperationUndo unwinds a border group. The nested undo calls then skip pushing
        /// their operations onto the redo stack.
        /// </summary>
        private bool m_UndoingABorder;
        /// <summary>
        /// Grid step in pixels used by CalculateSnapTo. Zero or a negative value turns snapping
        /// off.
        /// </summary>
        private int m_SnapInterval;
        private int m_LastOrder;
        private System.ComponentModel.IContainer components;
        private string m_SplitString = "";
        /// <summary>
        /// Zoom factor, only ever 1 or 2 because ZoomIn and ZoomOut step only between those values.
        /// It scales the paint transform and the pixel sizes set through SetSize.
        /// </summary>
        private int m_Zoom = 1;
        /// <summary>
        /// Wires child controls and raises Released when a dragged bar is dropped;
        /// MoveLine_Released handles that event.
        /// </summary>
        private GroupBox m_Picker = new GroupBox();
        /// <summary>
        /// The single file object for the life of the control. Open reads into it and
        /// ExportZoneDataToPem writes back into it, so labels and settings not rebuilt by the
        /// export carry over from the file that was read.
        /// </summary>
        private clPEM m_Pemfile = new clPEM();
        /// <summary>
        /// XML text of the file as last read or saved. The XmlDoc property returns it indented.
        /// </summary>
        private string m_XmlDoc = string.Empty;
        private string m_FormatName = string.Empty;
        private string m_Password = string.Empty;
        /// <summary>
        /// m_Cursor is the last mouse-down in control pixels, and (0,0) means no zone is selected.
        /// IsZoneSelected, AddBorder, SplitZone and ResizeZone all test for that origin, and it is
        /// also the starting value.
        /// </summary>
        private Point m_LastCursor = new Point();
        private Point m_Cursor = new Point();
        /// <summary>
        /// Label-unit versions of the two cursors, rounded to 3 decimals. For example, a label 4
        /// units wide drawn 384 pixels wide gives 96 pixels per unit, so a click at X=150 becomes
        /// 1.563.
        /// </summary>
        private PointF m_LastCursorF = new PointF();
        private PointF m_CursorF = new PointF();
        /// <summary>
        /// Holds the zone tree, the operation stack, the redo stack and the label size in pixels
        /// and units.
        /// </summary>
        private LabelZone m_LabelZone = new LabelZone();
        /// <summary>
        /// Must be rebuilt with GetAllZoneRecaps after any change to m_LabelZone. Paint, hit tests
        /// and selection read only this list, so a change without a rebuild is invisible on screen.
        /// </summary>
        public List<Zone> m_ZoneRecapList = new List<Zone>();
        /// <summary>
        /// Zone found under the last click, or picked by NextZone or ResizeZone. NextZone steps
        /// from its ZoneNumber.
        /// </summary>
        private Zone m_LastZone = new Zone();
        /// <summary>
        /// Recap with the highest Zone1Order, chosen by SetLastLine.
        /// </summary>
        private Zone m_LastLine = new Zone();

        /// <summary>
        /// Raised with the picker's selected control when a child control is clicked.
        /// </summary>
        public delegate void OnChildControlSelect(Control theControl);
        /// <summary>
        /// Raised with the zone from m_LabelZone whose order matches the clicked or stepped-to
        /// recap.
        /// </summary>
        public delegate void ZoneChosen(Zone theZone);

        public string Filename
        {
            get { return m_FullFilePath; }
            set { m_FullFilePath = value; }
        }

        public string Password
        {
            get { return m_Password; }
            set { m_Password = value; }
        }

        public bool FileLocked
        {
            get { return m_FileLocked; }
            set { m_FileLocked = value; }
        }

        public Zone LastZone
        {
            get { return m_LastZone; }
            // Assignments are ignored, so LastZone changes only through clicks, NextZone and
            // ResizeZone.
            set { }
        }

        public bool NeedSave
        {
            get { return m_NeedSave; }
            set { m_NeedSave = value; }
        }
        public bool IsRotated
        {
            get
            {
                // Any nonzero angle counts as rotated, including 180.
                if (m_Rotation > 0)
                {
                    return true;
                }
                return false;
            }
            set { }
        }

        public bool IsZoneSelected
        {
            get
            {
                // The origin is the no-selection value, so a click recorded at exactly (0,0) reads
                // as no selection.
                if ((m_Cursor.X == 0) && (m_Cursor.Y == 0))
                {
                    return false;
                }
                return true;
            }
        }

        private decimal m_LabelWidthUnits = 0.0M;
        public decimal LabelWidthUnits
        {
            get { return m_LabelWidthUnits; }
            set { m_LabelWidthUnits = value; }
        }

        private decimal m_LabelHeightUnits = 0.0M;
        public decimal LabelHeightUnits
        {
            get { return m_LabelHeightUnits; }
            set { m_LabelHeightUnits = value; }
        }

        private string m_Units = "Inch";
        public string Units
        {
            get { return m_Units; }
            set { m_Units = value; }
        }

        private int m_DpiX = 96;
        public int DpiX
        {
            get { return m_DpiX; }
            set { m_DpiX = value; }
        }

        public int SnapInterval
        {
            get { return m_SnapInterval; }
            set { m_SnapInterval = value; }
        }

        public string XmlDoc
        {
            get
            {
                // Returns a fixed text instead of passing an empty string to LoadXml.
                if (m_XmlDoc == "")
                {
                    return "no document yet";
                }
                XmlDocument docXml = new XmlDocument();
                // With the resolver set to null, LoadXml does not fetch external DTDs or entities.
                docXml.XmlResolver = null;
                docXml.LoadXml(m_XmlDoc);
                StringBuilder sb = new StringBuilder();
                System.IO.StringWriter sw = new System.IO.StringWriter(sb);
                XmlTextWriter xtw = null;
                try
                {
                    xtw = new XmlTextWriter(sw);
                    // Indented output only changes the layout for display; the stored m_XmlDoc
                    // text stays as read.
                    xtw.Formatting = Formatting.Indented;
                    docXml.WriteTo(xtw);
                }
                finally
                {
                    if (xtw != null)
                    {
                        xtw.Close();
                    }
                }
                // Closing the writer in the finally block flushes it into sb before the text is
                // read.
                return sb.ToString();
            }
        }

        public event OnChildControlSelect ChildControlSelected;
        public event ZoneChosen Chosen;
        #endregion

        #region construction
        public UserTemplate()
        {
            this.InitializeComponent();
            // A drop of a drag bar comes back through MoveLine_Released, and errors raised by
            // clPEM are shown in a message box by Handle_PemError.
            m_Picker.Released += new GroupBox.ControlReleased(this.MoveLine_Released);
            m_Pemfile.clPemError += new PEMUtil.clPemErrorHandler(this.Handle_PemError);

            // Selectable lets the control take focus when clicked.
            this.SetStyle(System.Windows.Forms.ControlStyles.Selectable, true);
            this.ForeColor = System.Drawing.Color.LightBlue;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        }

        /// <summary>
        /// Resets only the child index counter; zones, file state and stacks are untouched.
        /// </summary>
        public void New()
        {
            m_MaxIndex = 0;
        }
        #endregion

        #region events
        private void Handle_PemError(object sender, PEMUtil.PemUtilErrorEventArgs e)
        {
            // Shows the failing method's name, the exception message and its inner exception in
            // one box.
            MessageBox.Show("UT Template PEM Error:: " + e.MethodName + Environment.NewLine + "Message:" +
                e.IndvException.Message + Environment.NewLine + "Inner Exception:" + e.IndvException.InnerException);
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics gfx = e.Graphics;
            // DpiX is re-read from the device on every paint, and SetSize and ResizeZone later use
            // it to turn units into pixels. Until the first paint it keeps its default of 96.
            m_DpiX = System.Convert.ToInt32(gfx.DpiX);
            // Inch page units let the zones' F coordinates, which are label units, be drawn
            // directly, with pen widths also in inches.
            gfx.PageUnit = GraphicsUnit.Inch;
            gfx.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            gfx.ScaleTransform(m_Zoom, m_Zoom);
            if (m_Rotation > 0)
            {
                // Rotation is about the centre of the control, with both half-sizes converted
                // through DpiX. For 90 or 270 on a non-square label, Rotate has already swapped
                // width and height, so the back-translation uses (-ty,-tx). For example, a 384×192
                // label at 96 dpi rotated 90 gives a 192×384 control with tx=1 and ty=2;
                // translating by (-2,-1), rotating, then translating by (1,2) brings the label
                // centre (2,1) to the control centre (1,2).
                float tx = (this.Size.Width / gfx.DpiX) / 2;
                float ty = (this.Size.Height  / gfx.DpiX) / 2;
                gfx.TranslateTransform(tx, ty);
                gfx.RotateTransform(m_Rotation, System.Drawing.Drawing2D.MatrixOrder.Prepend);
                if ((this.Size.Width == this.Size.Height) || (m_Rotation == 180))
                {
                    gfx.TranslateTransform(-tx, -ty);
                }
                else
                {
                    gfx.TranslateTransform(-ty, -tx);
                }
            }
            // The zones are painted before base.OnPaint raises the Paint event, so subscribers
            // draw on top of them.
            PaintLines(gfx);
            base.OnPaint(e);
        }

        private void ChildControl_Click(object sender, EventArgs e)
        {
            // m_NeedSave is set only when a handler is attached.
            if (ChildControlSelected != null)
            {
                ChildControlSelected(m_Picker.SelectedControl);
                m_NeedSave = true;
            }
        }

        private void ChildControl_DoubleClick(object sender, EventArgs e)
        {
        }

        private void TextBox_LostFocus(object sender, EventArgs e)
        {
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // A rotated view or a locked file ignores the mouse-down entirely, so the selection
            // and cursors stay as they were.
            if (IsRotated || m_FileLocked)
            {
                return;
            }
            base.OnMouseDown(e);
            // The previous click is kept in the Last fields before the new one overwrites the
            // cursors.
            m_LastCursor = m_Cursor;
            m_Cursor = new Point(e.X, e.Y);
            m_LastCursorF = m_CursorF;
            // Pixels become label units by dividing by the pixels per unit taken from the label
            // width, then rounding to 3 decimals.
            m_CursorF = new PointF((float)Math.Round((float)e.X / (float)((decimal)m_LabelZone.LabelWidthPixels / m_LabelZone.LabelWidthUnits), 3),
                    (float)Math.Round((float)e.Y / (float)((decimal)m_LabelZone.LabelWidthPixels / m_LabelZone.LabelWidthUnits), 3));
            // Lines are hit-tested only at zoom 1 and when no bar is active. If a line is hit, a
            // bar is shown and zone selection is skipped for this click.
            if ((m_Zoom == 1) && !m_ActiveLine)
            {
                WasALineClicked();
                if (m_ActiveLine)
                {
                    return;
                }
            }
            if (!m_ActiveLine)
            {
                // Marks exactly the recap whose Order matches the clicked order as selected and
                // clears all others. Chosen is invoked directly, so a handler must be attached
                // before zones are clicked.
                int order = m_LabelZone.GetOrderByCursor(m_CursorF);
                m_LastZone = m_LabelZone.GetZoneByCursor(m_CursorF);
                foreach (Zone z in m_ZoneRecapList)
                {
                    if (z.Order == order)
                    {
                        z.Selected = true;
                        Chosen(m_LabelZone.GetZoneByOrder(z.Order));
                        this.Invalidate();
                    }
                    else
                    {
                        z.Selected = false;
                    }
                }
            }
            else
            {
                // A second click while a bar is active throws that bar away and clears the picker.
                // The zone selection is not changed.
                if (m_Picker.SelectedControl != null)
                {
                    m_Picker.SelectedControl.Dispose();
                }
                m_Picker.Remove();
                m_ActiveLine = false;
            }
        }

        private void UserTemplate_Click(object sender, EventArgs e)
        {
            // A click on the template background clears the picker's selection.
            m_Picker.Remove();
        }

        private void UserTemplate_ControlAdded(object sender, ControlEventArgs e)
        {
            // Only ITemplateControl children are numbered and wired. The counter is incremented
            // first, so numbering starts at 1 after New.
            if (e.Control is ITemplateControl)
            {
                m_MaxIndex++;
                (e.Control as ITemplateControl).IndexOnTemplate = m_MaxIndex;
                m_Picker.WireControl(e.Control);
                // Outside Open, the new child is selected at once and reported through
                // ChildControl_Click, which also marks the template as changed.
                if (!m_Opening)
                {
                    m_Picker.SelectControl(e.Control, null);
                    ChildControl_Click(e.Control, null);
                }
            }
        }

        private void UserTemplate_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// splitType "B" puts a border around the selected zone, or around the whole label (inside
        /// any margin) when newTemplate is true. Any other value makes a margin on zone 0 with all
        /// four sides equal to borderSize. On success, it counts the sides with a positive size and
        /// advances the registry order counter once per new zone, or one fewer when there is no
        /// margin. For example, a border with top 0.1, bottom 0.1 and no left or right side, on a
        /// template without a margin, advances the counter once.
        /// </summary>
        public void AddBorder(string splitType, decimal borderSize, decimal topSize, decimal bottomSize, decimal leftSize, decimal rightSize, bool newTemplate)
        {
            // Without newTemplate, a border needs a selected zone. The margin path is also stopped
            // here when no zone is selected.
            if ((m_Cursor.X == 0) && (m_Cursor.Y == 0) && ! newTemplate)
            {
                System.Windows.Forms.MessageBox.Show(Globalization.ResourceManager.GetString("msgAZoneMustBeSelected"));
                return;
            }
            bool ok = false;
            decimal[] sizes = new decimal[] { topSize, bottomSize, leftSize, rightSize };
            if (splitType == "B")
            {
                if (newTemplate)
                {
                    if (m_HasMargin)
                    {
                        // With a margin already present, the border is requested at 2 rather than
                        // 0.
                        ok = m_LabelZone.SplitZone(2, splitType, borderSize, true, this.Name, sizes);
                    }
                    else
                    {
                        ok = m_LabelZone.SplitZone(0, splitType, borderSize, true, this.Name, sizes);
                    }
                }
                else if ((m_Cursor.X == 0) && (m_Cursor.Y == 0))
                {
                    MessageBox.Show(Globalization.ResourceManager.GetString("msgAZoneMustBeSelected"));
                }
                else
                {
                    // Uses the Point overload, which resolves the zone under the selected pixel.
                    ok = m_LabelZone.SplitZone(m_Cursor, splitType, borderSize, true, this.Name, sizes);
                }
            }
            else
            {
                ok = m_LabelZone.SplitZone(0, splitType, borderSize, false, this.Name, sizes);
                if (ok)
                {
                    m_HasMargin = true;
                }
                // The sides are overwritten only so that the count below sees four equal margin
                // sides. For example, a borderSize of 0.05 counts four new zones.
                sizes[0] = borderSize;
                sizes[1] = borderSize;
                sizes[2] = borderSize;
                sizes[3] = borderSize;
            }
            if (ok)
            {
                int newZones = 0;
                foreach (decimal size in sizes)
                {
                    if (size > 0)
                    {
                        newZones++;
                    }
                }
                // The count is reduced by one only when no margin exists.
                if (!m_HasMargin)
                {
                    newZones--;
                }
                if (newZones > 0)
                    for (int ix = 0; ix < newZones; ix++)
                    {
                        // The returned value is discarded; each call just advances this template's
                        // order counter in step with the zones LabelZone created. OperationUndo
                        // steps it back with BackOrders.
                        TemplateRegistry.GetNextOrder(this.Name);
                    }
                // SetLastLine also rebuilds m_ZoneRecapList, so the new border lines appear in the
                // next paint.
                SetLastLine();
                m_NeedSave = true;
                this.Invalidate();
            }
            else
            {
                MessageBox.Show(Globalization.ResourceManager.GetString("msgTheBorderOrMarginWasNotCreated"));
            }
            return;
        }

        /// <summary>
        /// Short four-column listing with order, number, and zone and line coordinates.
        /// </summary>
        public string GetDebugList()
        {
            return GetDebugList(false);
        }

        /// <summary>
        /// One line per entry in opstak, using each Operation's ToString.
        /// </summary>
        public string GetCommandList()
        {
            string commandList = "Command Stack\r\n";
            foreach (Operation op in m_LabelZone.opstak)
            {
                commandList += string.Format("{0}\r\n", op.ToString());
            }
            return commandList;
        }

        public string GetUndoList()
        {
            // Prints the allowClearUndoStack flag first, then every entry on the redo stack from
            // top to bottom.
            string undoList = string.Format("Undo Stack a={0}\r\n", m_LabelZone.m_allowClearUndoStack.ToString());
            foreach (Operation op in m_LabelZone.m_OperationsUndoStack)
            {
                undoList += string.Format("{0}\r\n", op.ToString());
            }
            return undoList;
        }

        public Control GetSelectedControl()
        {
            return m_Picker.SelectedControl;
        }

        /// <summary>
        /// Looks up the zone numbered ZoneNumber + increment, for example zone 4 from zone 5 with
        /// -1. A result with LabelHeightUnits of 0 counts as not found, and false is returned with
        /// nothing changed. On success it selects that zone's recap, raises Chosen, and moves both
        /// cursors inside the zone so later split or resize calls act on it.
        /// </summary>
        public bool NextZone(int increment)
        {
            Zone newZone = m_LabelZone.GetZoneByNumber(this.m_LastZone.ZoneNumber + increment);
            if (newZone.LabelHeightUnits > 0)
            {
                foreach (Zone z in m_ZoneRecapList)
                {
                    z.Selected = false;
                }
                foreach (Zone z in m_ZoneRecapList)
                {
                    if (z.Order == newZone.Order)
                    {
                        z.Selected = true;
                        m_LastZone = z;
                        Chosen(m_LabelZone.GetZoneByOrder(z.Order));
                        this.Invalidate();
                        break;
                    }
                }
                // The 2-pixel offset puts the cursor inside the zone rather than on its edge, so
                // cursor lookups resolve to this zone.
                m_Cursor.X = newZone.ZoneBegin.X + 2;
                m_Cursor.Y = newZone.ZoneBegin.Y + 2;
                m_CursorF = new PointF((float)Math.Round((float)m_Cursor.X / (float)((decimal)m_LabelZone.LabelWidthPixels / m_LabelZone.LabelWidthUnits), 3),
                        (float)Math.Round((float)m_Cursor.Y / (float)((decimal)m_LabelZone.LabelWidthPixels / m_LabelZone.LabelWidthUnits), 3));
                // Called for its listing only; the result is discarded.
                GetDebugList(true);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Opens and shows the zones and graphics from the opened .pem file
        /// </summary>
        /// <param name="fileName">.pem file to open</param>
        /// <returns>format name for the caller to use</returns>
        public string Open(string fileName)
        {
            // Register returns a negative number when the name is already registered. In that case
            // nothing is read and "already open" is returned.
            m_FullFilePath = fileName;
            // The part after the last backslash becomes both the window text and the registry key.
            this.Text = fileName.Substring(fileName.LastIndexOf(@"\") + 1);
            int opennumber = TemplateRegistry.Register(this.Text);
            if (opennumber >= 0)
            {

                try
                {
                    m_Opening = true;
                    if (m_Pemfile.Read(fileName))
                    {
                        // The file counts as unlocked only when it has no password and is not
                        // marked password locked. LoadPEMFile then copies the lock state from the
                        // registry into m_FileLocked.
                        if ((m_Pemfile.LockPassword == "") && (!m_Pemfile.PasswordLocked))
                        {
                            TemplateRegistry.SetLock(this.Text, false);
                        }
                        else
                        {
                            TemplateRegistry.SetLock(this.Text, true);
                        }
                        LoadPEMFile(m_Pemfile);
                    }
                    // Loading calls SetSize, which sets m_NeedSave, so the flag is cleared after a
                    // successful load.
                    m_NeedSave = false;
                    m_Opening = false;
                }
                catch (System.Exception ex)
                {
                    // On an exception the user sees the message, and the method still repaints and
                    // returns FormatName.
                    System.Windows.Forms.MessageBox.Show("UT Template Open Exception: " + ex.Message);
                }
                finally
                {
                    m_Opening = false;
                }
                this.Invalidate();
                // FormatName is returned even when Read failed, so the caller sees whatever the
                // file object held before.
                return m_Pemfile.FormatName;
            }
            return "already open";
        }
        /// <summary>
        /// Pops the newest Operation from m_OperationsStack, keeps it on m_OperationsUndoStack for
        /// redo unless a border group is being unwound, and reverses it with the LabelZone method
        /// for its type, using OldString. A "B" entry with "end" asks for confirmation, then undoes
        /// every inner operation recursively until the matching "begin". That "begin" marker is
        /// dropped and the redo stack is cleared, so an undone border cannot be redone. Afterwards
        /// the recap list is rebuilt and the template is marked changed.
        /// </summary>
        public void OperationUndo()
        {
            bool isAddOn = false;
            Operation op = null;
            Operation opPeek = new Operation();
            if (m_LabelZone.m_OperationsStack.Count > 0)
            {
                opPeek = m_LabelZone.m_OperationsStack.Peek();
            }
            if (!isAddOn)
                if ((opPeek.OperationType == "B") && (opPeek.OtherString == "end"))
                {
                    // Answering No leaves both stacks exactly as they were.
                    DialogResult result = System.Windows.Forms.MessageBox.Show((Globalization.ResourceManager.GetString("msgUndoABorder")), Application.ProductName + " " + this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    if (result == DialogResult.Yes)
                    {
                    }
                    else if (result == DialogResult.No)
                    {
                        return;
                    }
                }
            if (m_LabelZone.m_OperationsStack.Count > 0)
            {
                // An empty stack leaves op null, and the method ends without any change.
                op = m_LabelZone.m_OperationsStack.Pop();
            }
            if (op != null)
            {
                Zone z = null;
                // Border markers are never kept for redo here. Other operations are kept unless a
                // border group is being unwound.
                if (op.OperationType == "B") //also used for "W"
                {
                    if (isAddOn)
                    {
                        m_LabelZone.m_OperationsUndoStack.Push(op);
                    }
                }
                else
                    if (isAddOn)
                    {
                        m_LabelZone.m_OperationsUndoStack.Push(op);
                    }
                    else
                        if (!m_UndoingABorder)
                        {
                            m_LabelZone.m_OperationsUndoStack.Push(op);
                        }
                switch (op.OperationType)
                {
                    case "S":
                        // OtherString carries the flag passed to UndoZoneSplitByOrder. Decrease
                        // renumbers from the restored zone's number, and BackOrders steps the
                        // registry counter back to match.
                        z = m_LabelZone.UndoZoneSplitByOrder(op.Order, System.Convert.ToBoolean(op.OtherString));
                        m_LabelZone.Decrease(z.ZoneNumber);
                        TemplateRegistry.BackOrders(this.Name);
                        break;
                    case "T":
                        z = m_LabelZone.UpdateZoneTypeByOrder(op.Order, op.OldString);
                        break;
                    case "L":
                        z = m_LabelZone.UpdateZoneLockByOrder(op.Order, System.Convert.ToBoolean(op.OldString));
                        break;
                    case "H":
                        z = m_LabelZone.UpdateZoneHeaderByOrder(op.Order, System.Convert.ToBoolean(op.OldString));
                        break;
                    case "I":
                        z = m_LabelZone.UpdateZoneImageByOrder(op.Order, System.Convert.ToBoolean(op.OldString));
                        break;
                    case "C":
                        // OldString holds five ';'-separated fields in the order
                        // UpdateZoneContentByOrder takes them. Fewer than five fields throws
                        // IndexOutOfRangeException.
                        string[] contents = op.OldString.Split(';');
                        z = m_LabelZone.UpdateZoneContentByOrder(op.Order, contents[0], contents[1], contents[2], contents[3], contents[4]);
                        break; 
                    case "M":
                        string[] nearCursor;
                        // OldString is a comma list: fields 0 and 1 are the pixel point and fields
                        // 4 and 5 the label-unit point; fields 2 and 3 are not read.
                        nearCursor = op.OldString.Split(',');
                        z = m_LabelZone.MoveSplit(op.Order,
                            new Point(System.Convert.ToInt16(nearCursor[0]), System.Convert.ToInt16(nearCursor[1])),
                            new PointF((float)System.Convert.ToDecimal(nearCursor[4]), (float)System.Convert.ToDecimal(nearCursor[5])));
                        break;
                    case "B":
                        // Only an "end" marker starts the group unwind; any other "B" entry just
                        // ends the switch.
                        if (op.OtherString == "end")
                        {
                            m_UndoingABorder = true;
                        }
                        else
                            break;
                        // Peeks at each entry under the popped marker. Non-"B" entries are undone
                        // by a recursive call, which pops them itself. The loop stops at a "begin"
                        // marker or an empty stack.
                        while (true)
                        {
                            Operation another = null;
                            if (m_LabelZone.m_OperationsStack.Count > 0)
                            {
                                another = m_LabelZone.m_OperationsStack.Peek();
                            }
                            if (another != null)
                            {
                                if (another.OperationType != "B")
                                {
                                    OperationUndo();
                                }
                                else if (another.OtherString == "begin")
                                {
                                    if (isAddOn)
                                    {
                                        this.m_LabelZone.m_OperationsUndoStack.Push(another);
                                    }
                                    else
                                    {
                                        // Clearing the redo stack here drops every operation kept
                                        // before this border, not just the border's own.
                                        this.m_LabelZone.m_OperationsUndoStack.Clear();
                                    }
                                    if (m_LabelZone.m_OperationsStack.Count > 0)
                                    {
                                        m_LabelZone.m_OperationsStack.Pop();
                                    }
                                    break; //while true
                                }
                            }
                            else
                            {
                                break; //while true
                            }
                            if (op.OperationType != "B")
                            {
                                break; //while true
                            }
                        }
                        if (!isAddOn)
                        {
                            // Turned off only after the whole group is unwound, so every nested
                            // call above skipped the redo push.
                            m_UndoingABorder = false;
                        }
                        break;

                }

                // After a reversal that returned a zone, one more entry is discarded from the top
                // of m_OperationsStack. The "B" case leaves z null and discards nothing.
                if (z != null)
                {
                    if (m_LabelZone.m_OperationsStack.Count > 0)
                    {
                        m_LabelZone.m_OperationsStack.Pop();
                    }
                }
                m_ZoneRecapList = m_LabelZone.GetAllZoneRecaps();
                this.Invalidate();
                m_NeedSave = true;
            }
        }

        /// <summary>
        /// Pops the newest entry from the redo stack and reapplies it using NewString.
        /// m_allowClearUndoStack is held false during the replay and set back to true at the end,
        /// even when the redo stack was empty.
        /// </summary>
        public void OperationRedo()
        {
            m_LabelZone.m_allowClearUndoStack = false;
            Operation op = new Operation();
            if (m_LabelZone.m_OperationsUndoStack.Count > 0)
            {
                op = m_LabelZone.m_OperationsUndoStack.Pop();
                char divider;
                switch (op.OperationType)
                {
                    case "S":
                        // NewString is a ';' list of splits, each written as a number, then V or
                        // H, then a location. For example, "3V50.5;7H25" replays
                        // SplitZone(3,"V",50.5,…) then SplitZone(7,"H",25,…). Empty entries, such
                        // as after a trailing ';', are skipped.
                        string[] splits = op.NewString.Split(';');
                        bool isAddOn = false;
                        foreach (string split in splits)
                        {
                            string[] spl;
                            // Any entry containing V is treated as vertical, and everything else
                            // as horizontal.
                            if (split.Contains("V"))
                            {
                                divider = 'V';
                            }
                            else
                            {
                                divider = 'H';
                            }
                            spl = split.Split(divider);
                            if (spl[0].Length > 0)
                            {
                                m_LabelZone.SplitZone(System.Convert.ToInt32(spl[0]), divider.ToString(), System.Convert.ToDecimal(spl[1]), System.Convert.ToBoolean(op.OtherString), this.Name, isAddOn, null);
                            }
                        }
                        break;
                    case "T":
                        m_LabelZone.UpdateZoneTypeByOrder(op.Order, op.NewString);
                        break;
                    case "L":
                        m_LabelZone.UpdateZoneLockByOrder(op.Order, System.Convert.ToBoolean(op.NewString));
                        break;
                    case "H":
                        m_LabelZone.UpdateZoneHeaderByOrder(op.Order, System.Convert.ToBoolean(op.NewString));
                        break;
                    case "I":
                        m_LabelZone.UpdateZoneImageByOrder(op.Order, System.Convert.ToBoolean(op.NewString));
                        break;
                    case "C":
                        string[] contents = op.NewString.Split(';');
                        m_LabelZone.UpdateZoneContentByOrder(op.Order, contents[0], contents[1], contents[2], contents[3], contents[4]);
                        break;
                    case "M":
                        // Same comma layout as in undo: fields 0 and 1 are the pixel point, fields
                        // 4 and 5 the unit point, taken here from NewString.
                        string[] nearCursor = op.NewString.Split(',');
                        m_LabelZone.MoveSplit(op.Order,
                            new Point(System.Convert.ToInt16(nearCursor[0]), System.Convert.ToInt16(nearCursor[1])),
                            new PointF((float)System.Convert.ToDecimal(nearCursor[4]), (float)System.Convert.ToDecimal(nearCursor[5])));
                        break;
                    case "B":
                        // A redone border is bracketed in opstak by a new "begin" marker pushed
                        // here and an "end" marker pushed after the loop below.
                        Operation ops0 = new Operation("B", op.Order, "", "", "begin");
                        m_LabelZone.opstak.Push(ops0);
                        break;
                }
                if (op.OperationType == "B")
                {
                    // Replays the non-"B" entries from the redo stack one by one through recursive
                    // calls, keeping the clear flag false after each. The loop stops when it pops
                    // the next "B" entry or the stack is empty.
                    while (true)
                    {
                        Operation another = null;
                        if (m_LabelZone.m_OperationsUndoStack.Count > 0)
                        {
                            another = m_LabelZone.m_OperationsUndoStack.Peek();
                        }
                        if (another != null)
                        {
                            if (another.OperationType != "B")
                            {
                                OperationRedo();
                                m_LabelZone.m_allowClearUndoStack = false;
                            }
                            else
                            {
                                if (m_LabelZone.m_OperationsUndoStack.Count > 0)
                                {
                                    another = m_LabelZone.m_OperationsUndoStack.Pop();
                                }
                                break;
                            }
                        }
                        else
                        {
                            break;
                        }
                        if (op.OperationType != "B")
                        {
                            break;
                        }
                    }
                    Operation opsn = new Operation("B", op.Order, "", "", "end");
                    m_LabelZone.opstak.Push(opsn);
                }
                m_ZoneRecapList = m_LabelZone.GetAllZoneRecaps();
                this.Invalidate();
                m_NeedSave = true;
            }
            m_LabelZone.m_allowClearUndoStack = true;
        }

        #region zone splitting
        /// <summary>
        /// Shows the selected zone's current width and height to 3 decimals and asks for a new size
        /// for one side. It finds the split line through the midpoint of that side and moves it so
        /// the zone gets the requested size. For example, with ZoneBegin.Y=96, ZoneEnd.Y=288, DpiX
        /// 96 and 1.5 entered for the bottom, the new line is at 96+144=240. Returns false only
        /// when MoveSplit fails.
        /// </summary>
        public bool ResizeZone()
        {
            bool ok = true;
            if ((m_Cursor.X == 0) && (m_Cursor.Y == 0))
            {
                System.Windows.Forms.MessageBox.Show(Globalization.ResourceManager.GetString("msgAZoneMustBeSelected"));
                return true;
            }
            int order = m_LabelZone.GetOrderByCursor(m_CursorF);
            if (order >= 0)
            {
                m_LastZone = m_LabelZone.GetZoneByCursor(m_CursorF);
                Zone theZone = m_LastZone;
                float dx = theZone.ZoneEndF.X - theZone.ZoneBeginF.X;
                float dy = theZone.ZoneEndF.Y - theZone.ZoneBeginF.Y;
                Point top = new Point();
                Point right = new Point();
                Point bottom = new Point();
                Point left = new Point();
                // Midpoints of the four sides in pixels, used to find the line on the chosen side.
                top.X = (theZone.ZoneEnd.X - theZone.ZoneBegin.X) / 2 + theZone.ZoneBegin.X;
                top.Y = theZone.ZoneBegin.Y;
                right.X = theZone.ZoneEnd.X;
                right.Y = (theZone.ZoneEnd.Y - theZone.ZoneBegin.Y) / 2 + theZone.ZoneBegin.Y;
                bottom.X = top.X;
                bottom.Y = theZone.ZoneEnd.Y;
                left.X = theZone.ZoneBegin.X;
                left.Y = right.Y;
                SizeAZone theForm = new SizeAZone();
                theForm.SetSize(dx.ToString("N3"), dy.ToString("N3"));
                DialogResult theResult = theForm.ShowDialog();

                if (theResult == DialogResult.OK)
                {
                    // An empty or non-positive size ends without a change. Text that isn't a
                    // number throws FormatException from ToDecimal.
                    if (theForm.Dimension != string.Empty)
                        if (System.Convert.ToDecimal(theForm.Dimension) > 0)
                        {
                            Zone z = new Zone();
                            Point snappedPoint = new Point();
                            int newLocation = 0;
                            // Top and left measure back from the zone's end, while right and
                            // bottom measure forward from its begin. When several sides are
                            // chosen, the last one that has a line wins.
                            if (theForm.ChoseTop)
                            {
                                Zone hit = WasCursorInALine(top);
                                // A side with no split line, such as the label edge, leaves
                                // newLocation and z as they were, so nothing moves.
                                if (hit != null)
                                {
                                    z = hit;
                                    newLocation = theZone.ZoneEnd.Y - System.Convert.ToInt16(System.Convert.ToDecimal(theForm.Dimension) * DpiX);
                                    // The point sits one pixel inside the zone on the fixed axis,
                                    // so MoveSplit gets a location within the zone's span.
                                    snappedPoint.X = theZone.ZoneBegin.X + 1;
                                    snappedPoint.Y = newLocation;
                                }
                            }
                            if (theForm.ChoseRight)
                            {
                                Zone hit = WasCursorInALine(right);
                                if (hit != null)
                                {
                                    z = hit;
                                    newLocation = theZone.ZoneBegin.X + System.Convert.ToInt16(System.Convert.ToDecimal(theForm.Dimension) * DpiX);
                                    snappedPoint.X = newLocation;
                                    snappedPoint.Y = theZone.ZoneBegin.Y + 1;
                                }
                            }
                            if (theForm.ChoseBottom)
                            {
                                Zone hit = WasCursorInALine(bottom);
                                if (hit != null)
                                {
                                    z = hit;
                                    newLocation = theZone.ZoneBegin.Y + System.Convert.ToInt16(System.Convert.ToDecimal(theForm.Dimension) * DpiX);
                                    snappedPoint.X = theZone.ZoneBegin.X + 1;
                                    snappedPoint.Y = newLocation;
                                }
                            }
                            if (theForm.ChoseLeft)
                            {
                                Zone hit = WasCursorInALine(left);
                                if (hit != null)
                                {
                                    z = hit;
                                    newLocation = theZone.ZoneEnd.X - System.Convert.ToInt16(System.Convert.ToDecimal(theForm.Dimension) * DpiX);
                                    snappedPoint.X = newLocation;
                                    snappedPoint.Y = theZone.ZoneBegin.Y + 1;
                                }
                            }
                            if (newLocation != 0)
                            {
                                // Converts the new pixel location to label units with the same
                                // width-based divisor and 3-decimal rounding as a mouse click.
                                PointF pf = new PointF((float)Math.Round((float)snappedPoint.X / (float)((decimal)m_LabelZone.LabelWidthPixels / m_LabelZone.LabelWidthUnits), 3),
                                    (float)Math.Round((float)snappedPoint.Y / (float)((decimal)m_LabelZone.LabelWidthPixels / m_LabelZone.LabelWidthUnits), 3));
                                Zone z1 = m_LabelZone.MoveSplit(z.Order, snappedPoint, pf);
                                if (z1 != null)
                                {
                                    // Only a successful move rebuilds the recap list and marks the
                                    // template changed.
                                    m_ZoneRecapList = m_LabelZone.GetAllZoneRecaps();
                                    m_NeedSave = true;
                                    GetDebugList(true);
                                    ok = true;
                                }
                                else
                                {
                                    ok = false;
                                }
                                this.Invalidate();
                            }
                        }
                }
                // The dialog is disposed only on the branch that found a zone.
                theForm.Dispose();
            }
            return ok;
        }

        /// <summary>
        /// Clears the selection, sets the control back to the unrotated pixel size, then steps the
        /// angle. At 90 or 270 the width and height are swapped, and OnPaint rotates the drawing to
        /// fit.
        /// </summary>
        public void Rotate(bool reset)
        {
            foreach (Zone z in m_ZoneRecapList)
            {
                z.Selected = false;
            }
            this.Width = m_LabelZone.LabelWidthPixels;
            this.Height = m_LabelZone.LabelHeightPixels;
            if (reset)
            {
                m_Rotation = 0;
            }
            else
            {
                // Each call adds 90, and 360 wraps to 0. For example, 270 becomes 0.
                m_Rotation = m_Rotation + 90;
                if (m_Rotation >= 360) { m_Rotation = 0; }
            }
            if ((m_Rotation == 90) || (m_Rotation == 270))
            {
                this.Width = m_LabelZone.LabelHeightPixels;
                this.Height = m_LabelZone.LabelWidthPixels;
            }
            this.Invalidate();
        }

        /// <summary>
        /// With needDialog, the user picks a path as in Save As. Without it, the template is named
        /// untitled.pem, and a template never saved gets a path in the current directory. It then
        /// exports the zones, asks about lockable zones in a file without a password lock, writes
        /// the file and re-registers the name if it changed. A failed export returns an empty
        /// string without writing.
        /// </summary>
        public string SaveForEM(bool hasSaved, bool needDialog)
        {
            if (needDialog)
            {
                SaveFileDialog saveDialog = new SaveFileDialog();
                saveDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                saveDialog.FileName = "untitled.pem";
                saveDialog.Filter = "Dalneto EASY-MARK (*.pem)|*.pem";
                saveDialog.Title = Globalization.ResourceManager.GetString("msgSaveSaveAs");
                saveDialog.FilterIndex = 1;
                saveDialog.DefaultExt = "pem";
                if (saveDialog.ShowDialog(this) == DialogResult.OK)
                {
                    m_FullFilePath = saveDialog.FileName;
                    string chosenName = saveDialog.FileName.Substring(saveDialog.FileName.LastIndexOf(@"\") + 1);
                    // A negative result from Reregister keeps the old text, but Name is set from
                    // Text either way.
                    int registered = TemplateRegistry.Reregister(this.Text, chosenName);
                    if (registered >= 0)
                    {
                        this.Text = chosenName;
                    }
                    this.Name = this.Text;
                }
                else
                {
                    return "";
                }
            }
            else
            {
                if (!hasSaved)
                {
                    m_FullFilePath = System.IO.Path.Combine(Environment.CurrentDirectory, "untitled.pem");
                }
                this.Text = "untitled.pem";
            }
            if (!ExportZoneDataToPem())
                return "";
            // Some zones are marked lockable while the file isn't password locked. Answering No
            // returns the path without writing, and m_NeedSave stays set.
            if (!m_Pemfile.PasswordLocked && (m_Pemfile.Locked.Length > 0))
            {
                DialogResult result = MessageBox.Show(Globalization.ResourceManager.GetString("msgSaveUnlockedFile"), Application.ProductName + " " + this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (result == DialogResult.No)
                {
                    return m_FullFilePath;
                }
            }
            if (m_Pemfile.Save(m_FullFilePath))
            {
                m_NeedSave = false;
                m_EverSaved = true;
                string savedName = m_FullFilePath.Substring(m_FullFilePath.LastIndexOf(@"\") + 1);
                if (this.Text != savedName)
                {
                    // The registry entry follows the saved name so that a later Open of the same
                    // file reads as already open.
                    int registered = TemplateRegistry.Reregister(this.Text, savedName);
                    if (registered >= 0)
                    {
                        this.Text = savedName;
                    }
                }
                this.Name = this.Text;
            }
            // Refreshed from the file object even when Save returned false.
            m_XmlDoc = m_Pemfile.XmlDoc;
            return m_FullFilePath;
        }

        /// <summary>
        /// Shows a dialog when SaveAs is set or no path exists yet. useFilename seeds the dialog
        /// with the current folder and name. Returns an empty string on cancel or a failed export,
        /// otherwise the path, whether or not the write succeeded.
        /// </summary>
        public string Save(bool SaveAs, bool useFilename)
        {
            if (SaveAs || (m_FullFilePath == null))
            {
                SaveFileDialog saveDialog = new SaveFileDialog();
                if ((m_FullFilePath != null) && useFilename)
                {
                    // Path splits at the host's separator, so a path without a backslash works too.
                    saveDialog.InitialDirectory = System.IO.Path.GetDirectoryName(m_FullFilePath);
                    saveDialog.FileName = System.IO.Path.GetFileName(m_FullFilePath);
                }
                else
                {
                    saveDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                }
                saveDialog.Filter = "Dalneto EASY-MARK (*.pem)|*.pem";
                saveDialog.Title = Globalization.ResourceManager.GetString("msgSaveSaveAs");
                saveDialog.FilterIndex = 1;
                saveDialog.DefaultExt = "pem";
                if (saveDialog.ShowDialog(this) == DialogResult.OK)
                {
                    m_FullFilePath = saveDialog.FileName;
                    string chosenName = saveDialog.FileName.Substring(saveDialog.FileName.LastIndexOf(@"\") + 1);
                    int registered = TemplateRegistry.Reregister(this.Text, chosenName);
                    if (registered >= 0)
                    {
                        this.Text = chosenName;
                    }
                    this.Name = this.Text;
                }
                else
                {
                    return "";
                }
            }
            if (!ExportZoneDataToPem())
                return "";
            // Same lockable-zone check as SaveForEM; No returns the path without writing.
            if (!m_Pemfile.PasswordLocked && (m_Pemfile.Locked.Length > 0))
            {
                DialogResult result = MessageBox.Show(Globalization.ResourceManager.GetString("msgSaveUnlockedFile"), Application.ProductName + " " + this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (result == DialogResult.No)
                {
                    return m_FullFilePath;
                }
            }
            if (m_Pemfile.Save(m_FullFilePath))
            {
                m_NeedSave = false;
                m_EverSaved = true;
                string savedName = m_FullFilePath.Substring(m_FullFilePath.LastIndexOf(@"\") + 1);
                if (this.Text != savedName)
                {
                    int registered = TemplateRegistry.Reregister(this.Text, savedName);
                    if (registered >= 0)
                    {
                        this.Text = savedName;
                    }
                }
                this.Name = this.Text;
            }
            m_XmlDoc = m_Pemfile.XmlDoc;
            return m_FullFilePath;
        }

        /// <summary>
        /// Checks the raw point and the grid-snapped point, both halved when zoomed, against the line
        /// rectangle of every recap with Zone1Order above 0, and returns the first recap that
        /// contains either point. For example, with a snap of 8, (101,50) is also tested as
        /// (104,48). Returns null when nothing contains either point.
        /// </summary>
        private Zone WasCursorInALine(Point cursor)
        {
            Point lineCursor = new Point();
            lineCursor.X = CalculateSnapTo(cursor.X);
            lineCursor.Y = CalculateSnapTo(cursor.Y);
            Point c = cursor;

            if (m_Zoom != 1)
            {
                c.X = cursor.X / 2;
                c.Y = cursor.Y / 2;
                lineCursor.X = CalculateSnapTo(c.X);
                lineCursor.Y = CalculateSnapTo(c.Y);
            }

            foreach (Zone z in this.m_ZoneRecapList)
            {
                if (z.Zone1Order > 0)
                {
                    if ((z.LineBegin.X <= c.X) && (c.X <= z.LineEnd.X) &&
                        (z.LineBegin.Y <= c.Y) && (c.Y <= z.LineEnd.Y))
                    {
                        return z;
                    }
                    else if ((z.LineBegin.X <= lineCursor.X) && (lineCursor.X <= z.LineEnd.X) &&
                             (z.LineBegin.Y <= lineCursor.Y) && (lineCursor.Y <= z.LineEnd.Y))
                    {
                        return z;
                    }
                }
            }

            return null;
        }
        /// <summary>
        /// Uses the point of the last mouse-down, which is where a drag bar was created.
        /// </summary>
        private Zone WasCursorInALine()
        {
            return WasCursorInALine(m_Cursor);
        }

        /// <summary>
        /// Finds the line again from the mouse-down point, snaps the new position only on the axis
        /// the line moves along (X for a V split), converts it to units and moves the split. The
        /// list is rebuilt even when no line was found.
        /// </summary>
        private void MoveLine_Released(Point begin, Point end)
        //calls when a movable line is finished moving up or down
        {
            // Cleared first, so the next click selects zones again.
            m_ActiveLine = false;
            Zone lastMovingLine = WasCursorInALine();
            if (lastMovingLine != null)
            {
                Point cursor = begin;
                if (lastMovingLine.SplitType == "V")
                    cursor.X = CalculateSnapTo(cursor.X);
                else
                    cursor.Y = CalculateSnapTo(cursor.Y);
                PointF pf = new PointF((float)Math.Round((float)cursor.X / (float)((decimal)m_LabelZone.LabelWidthPixels / m_LabelZone.LabelWidthUnits), 3),
                    (float)Math.Round((float)cursor.Y / (float)((decimal)m_LabelZone.LabelWidthPixels / m_LabelZone.LabelWidthUnits), 3));
                lastMovingLine = m_LabelZone.MoveSplit(lastMovingLine.Order, cursor, pf);
            }
            m_ZoneRecapList = m_LabelZone.GetAllZoneRecaps();
            GetDebugList(true);
            this.Invalidate();
        }

        /// <summary>
        /// A recap with a positive LineEndF.Y draws its split line in light blue 0.01 inch wide. A
        /// "Line" zone is filled black, or gray and 0.01 inch larger on each side when selected.
        /// Any other selected zone is filled light green with the same enlargement. Zones with at
        /// least 5 characters of content not starting with "[eot]" get a letter at their top-left
        /// corner: t, h for a header, or i for an image, with image taking precedence.
        /// </summary>
        private void PaintLines(Graphics dc)
        {
            Pen penBlue = new Pen(Color.LightBlue, 0.01F);
            Pen penBlack = new Pen(Color.Black, 0.01F);
            Brush brush = Brushes.Black;
            Brush brushGreen = Brushes.LightGreen;
            Brush brushSelected = Brushes.Gray;
            string headImageText;
            foreach (Zone z in this.m_ZoneRecapList)
            {
                if (z.LineEndF.Y > 0)    //draw lines AND rectangles
                {
                    dc.DrawLine(penBlue, z.LineBeginF, z.LineEndF);
                }
                else if (z.ZoneType == "Line")
                {
                    if (z.Selected)
                    {
                        dc.FillRectangle(brushSelected, new RectangleF(z.ZoneBeginF.X - 0.01F,
                            z.ZoneBeginF.Y - 0.01F,
                            z.ZoneEndF.X - z.ZoneBeginF.X + 0.02F,
                            z.ZoneEndF.Y - z.ZoneBeginF.Y + 0.02F));
                    }
                    else
                    {
                        dc.FillRectangle(brush, new RectangleF(z.ZoneBeginF.X,
                            z.ZoneBeginF.Y,
                            z.ZoneEndF.X - z.ZoneBeginF.X,
                            z.ZoneEndF.Y - z.ZoneBeginF.Y));
                    }
                }
                else
                {
                    if (z.Selected)
                    {
                        dc.FillRectangle(brushGreen, new RectangleF(z.ZoneBeginF.X - 0.01F,
                            z.ZoneBeginF.Y - 0.01F,
                            z.ZoneEndF.X - z.ZoneBeginF.X + 0.02F,
                            z.ZoneEndF.Y - z.ZoneBeginF.Y + 0.02F));
                    }
                    // The length test stops short content, and the "[eot]" test skips zones
                    // holding the empty-content marker.
                    if (!z.ZoneContent.StartsWith("[eot]") && (z.ZoneContent.Length >= 5))
                    {
                        headImageText = "t";
                        if (z.Header)
                        {
                            headImageText = "h";
                        }
                        if (z.Image)
                        {
                            headImageText = "i";
                        }
                        dc.DrawString(headImageText, this.Font, Brushes.Black,
                            z.ZoneBeginF.X - 0.01F,
                            z.ZoneBeginF.Y - 0.01F);
                    }
                }
            }
            penBlue.Dispose();
            penBlack.Dispose();
        }

        /// <summary>
        /// Rebuilds the recap list first, so the hit test sees the current lines. A hit turns on
        /// m_ActiveLine and adds a drag bar over the line.
        /// </summary>
        private void WasALineClicked()
        {
            SetLastLine();
            Zone splitLine = WasCursorInALine();
            if (splitLine != null)
            {
                m_ActiveLine = true;
                HighlightLine(splitLine);
            }
        }

        /// <summary>
        /// Writes "bx,by/ex,ey" and pads or cuts it to 16 characters, so the debug columns line up.
        /// </summary>
        private string MakePoint16(float bx, float by, float ex, float ey)
        {
            string point16 = string.Format("{0},{1}/{2},{3}", bx, by, ex, ey);
            point16 = MakeSize(point16, 16);
            return point16;
        }
        /// <summary>
        /// Pads with 42 spaces, then cuts to len. Longer input is truncated, and a len above the
        /// input length plus 42 throws.
        /// </summary>
        private string MakeSize(string inString, int len)
        {
            string holdAlign = inString + "                                          ";
            holdAlign = holdAlign.Substring(0, len);
            return holdAlign;
        }
        /// <summary>
        /// Rebuilds the recap list and keeps the recap with the highest Zone1Order, with ties going
        /// to the first one found. When no recap has a Zone1Order above 0, m_LastLine and
        /// m_LastOrder keep their old values.
        /// </summary>
        private void SetLastLine()
        {
            m_ZoneRecapList = m_LabelZone.GetAllZoneRecaps();
            int lastLineOrder = 0;
            foreach (Zone zone in m_ZoneRecapList)
            {
                if (zone.Zone1Order > lastLineOrder)
                {
                    lastLineOrder = zone.Zone1Order;
                    m_LastOrder = zone.Order;
                    m_LastLine = zone;
                }
            }
        }
        /// <summary>
        /// Builds a 4-pixel-thick bar over the line, starting one pixel in from the line's start.
        /// Its limits are the zone's begin and end on the axis the bar moves along. Coordinates are
        /// multiplied by the zoom.
        /// </summary>
        private TemplateShape HighlightLine(Zone splitLine)
        {
            TemplateShape bar = new TemplateShape();
            Point barBegin = new Point();
            Point barEnd = new Point();
            Point zoneBegin = new Point();
            Point zoneEnd = new Point();
            if (m_Zoom == 1)
            {
                barBegin = splitLine.LineBegin;
                barEnd = splitLine.LineEnd;
                zoneBegin = splitLine.ZoneBegin;
                zoneEnd = splitLine.ZoneEnd;
            }
            else
            {
                barBegin.X = splitLine.LineBegin.X * m_Zoom;
                barBegin.Y = splitLine.LineBegin.Y * m_Zoom;
                barEnd.X = splitLine.LineEnd.X * m_Zoom;
                barEnd.Y = splitLine.LineEnd.Y * m_Zoom;
                zoneBegin.X = splitLine.ZoneBegin.X * m_Zoom;
                zoneBegin.Y = splitLine.ZoneBegin.Y * m_Zoom;
                zoneEnd.X = splitLine.ZoneEnd.X * m_Zoom;
                zoneEnd.Y = splitLine.ZoneEnd.Y * m_Zoom;
            }

            if (splitLine.SplitType == "V")
            {
                bar.Shape = TShape.ShapeType.LineVertical;
                bar.Left = barBegin.X;
                bar.Top = barBegin.Y + 1;
                bar.Width = 4;
                bar.Height = barEnd.Y - barBegin.Y - 1;
                bar.LowLimit = zoneBegin.X;
                bar.HighLimit = zoneEnd.X;
            }
            else
            {
                bar.Shape = TShape.ShapeType.LineHorizontal;
                bar.Left = barBegin.X + 1;
                bar.Top = barBegin.Y;
                bar.Width = barEnd.X - barBegin.X - 1;
                bar.Height = 4;
                bar.LowLimit = zoneBegin.Y;
                bar.HighLimit = zoneEnd.Y;
            }
            bar.Visible = true;
            bar.Name = "Shape" + m_ShapeCount;
            m_ShapeCount++;
            // Adding the bar raises ControlAdded, which numbers it, wires it to the picker and
            // selects it before the Click handler below is attached.
            this.Controls.Add(bar);
            bar.Click += new EventHandler(ChildControl_Click);
            bar.BringToFront();
            return bar;
        }

        /// <summary>
        /// Adding the text box goes through the same ControlAdded numbering and wiring as a bar,
        /// and its clicks then report through ChildControl_Click.
        /// </summary>
        private TemplateTextBox FinalAddTextBox(TemplateTextBox textbox)
        {
            this.Controls.Add(textbox);
            textbox.Click += new EventHandler(ChildControl_Click);
            return textbox;
        }

        /// <summary>
        /// The size is set first so the root zone spans the label before the divider string
        /// rebuilds the splits. Then the type, lock, header and image flags are applied by zone
        /// number from ';' lists, and the labels after that. Each failed zone lookup is reported in
        /// its own message box, and loading carries on.
        /// </summary>
        private void LoadPEMFile(clPEM pemfile)
        {
            Zone returnedZone = null;

            this.m_XmlDoc = pemfile.XmlDoc;
            m_FormatName = m_Pemfile.FormatName;
            m_SplitString = m_Pemfile.Divider;
            // Takes the width and height from the file, with DpiX and zoom as they are at that
            // moment.
            SetSize(m_Pemfile.LabelWidth, m_Pemfile.LabelHeight);
            LoadSplitString(pemfile.Divider);
            m_Units = m_Pemfile.Units;
            m_Password = m_Pemfile.LockPassword;
            // The lock comes from the registry, which Open set from the file's password fields
            // just before.
            m_FileLocked = TemplateRegistry.IsLocked(this.Text);

            //type
            string line = m_Pemfile.Line;
            string[] items = line.Split(';');
            foreach (string item in items)
            {
                if (item.Length > 0)
                {
                    returnedZone = m_LabelZone.UpdateZoneTypeByZoneNumber(System.Convert.ToInt32(item), "Line");
                    if (returnedZone == null)
                    {
                        MessageBox.Show("UT Template Load PEM File, UpdateZoneTypeByZoneNumber: There was an error updating the type in zone " + item);
                    }
                }
            }

            //locked
            line = m_Pemfile.Locked;
            items = line.Split(';');
            foreach (string item in items)
            {
                if (item.Length > 0)
                {
                    returnedZone = m_LabelZone.UpdateZoneLockByZoneNumber(System.Convert.ToInt32(item), true);
                    if (returnedZone == null)
                    {
                        MessageBox.Show("UT Template Load PEM File, UpdateZoneLockByZoneNumber: There was an error updating lockable in zone " + item);
                    }
                }
            }
            //header
            line = m_Pemfile.Header;
            items = line.Split(';');
            foreach (string item in items)
            {
                if (item.Length > 0)
                {
                    returnedZone = m_LabelZone.UpdateZoneHeaderByZoneNumber(System.Convert.ToInt32(item), true);
                    if (returnedZone == null)
                    {
                        MessageBox.Show("UT Template Load PEM File, UpdateZoneHeaderByZoneNumber: There was an error updating header in zone " + item);
                    }
                }
            }

            //image
            line = m_Pemfile.Image;
            // An image list containing '-' is skipped as a whole, so no zone gets the image flag.
            if (!line.Contains("-"))
            {
                items = line.Split(';');
                foreach (string item in items)
                {
                    if (item.Length > 0)
                    {
                        returnedZone = m_LabelZone.UpdateZoneImageByZoneNumber(System.Convert.ToInt32(item), true);
                        if (returnedZone == null)
                        {
                            MessageBox.Show("UT Template Load PEM File, UpdateZoneImageByZoneNumber: There was an error updating image in zone " + item);
                        }
                    }
                }
            }


            //labels
            clLabel label1;
            List<clContent> contents;

            try
            {
                if (m_Pemfile.Labels != null)
                {
                    int idCount = 0;
                    // Labels are placed by ID. A gap is filled with empty labels, each with
                    // RangeID 0, registered with null content on the zones named in the next
                    // label's contents. For example, IDs 0 and 3 make idCount 1 when label 3
                    // arrives, so labels 1 and 2 are added first, then label 3, and idCount ends
                    // at 4.
                    foreach (clLabel label in m_Pemfile.Labels)
                    {
                        if (label != null)
                        {
                            label1 = new clLabel();
                            label1.ID = label.ID;
                            label1.RangeID = label.RangeID;
                            label1.BackLabel = label.BackLabel;
                            label1.Slave = label.Slave;
                            contents = label.Contents;
                            if (label.ID != idCount)
                            {
                                for (; label.ID > idCount; ++idCount)
                                {
                                    clLabel label2 = new clLabel();
                                    label2.ID = idCount;
                                    label2.RangeID = 0;

                                    foreach (clContent content1 in contents)
                                    {
                                        if (content1.ZoneID.Length > 0)
                                        {
                                            returnedZone = m_LabelZone.UpdateZoneContentListByZoneNumber(System.Convert.ToInt32(content1.ZoneID), label2, null);
                                        }
                                        if (returnedZone == null)
                                        {
                                            MessageBox.Show("UT Template Load PEM File, UpdateZoneContentListByZoneNumber: There was an error updating the content list in zone " + content1.ZoneID);
                                        }
                                    }
                                }
                            }

                            foreach (clContent content0 in contents)
                            {
                                if (content0.ZoneID.Length > 0)
                                {
                                    returnedZone = m_LabelZone.UpdateZoneContentListByZoneNumber(System.Convert.ToInt32(content0.ZoneID), label1, content0);
                                }
                                if (returnedZone == null)
                                {
                                    MessageBox.Show("UT Template Load PEM File, UpdateZoneContentListByZoneNumber: There was an error updating the content list in zone " + content0.ZoneID);
                                }
                            }


                            // Only label 0's contents also become the zones' displayed content
                            // fields.
                            if (label.ID == 0)
                            {
                                foreach (clContent content in contents)
                                {
                                    if (content.ZoneID.Length > 0)
                                    {
                                        returnedZone = m_LabelZone.UpdateZoneContentByZoneNumber(System.Convert.ToInt32(content.ZoneID), content.Ha, content.St, content.Va, content.Rot, content.Data);
                                        if (returnedZone == null)
                                        {
                                            MessageBox.Show("UT Template Load PEM File, UpdateZoneContentByZoneNumber: There was an error updating the content in zone " + content.ZoneID);
                                        }
                                    }
                                }
                            }
                        }
                        // Also incremented for a null entry, so that entry's slot counts as used.
                        ++idCount;
                    }
                }
            }
            catch (System.Exception ex)
            {
                // An exception stops the remaining labels, but the recap list is still rebuilt and
                // repainted.
                System.Windows.Forms.MessageBox.Show("LoadPEMFile failed " + ex.Message);
            }

            m_ZoneRecapList = m_LabelZone.GetAllZoneRecaps();
            GetDebugList(true);
            this.Invalidate();
        }

        private void LoadSplitString(string splitString)
        {
            // The divider string recreates the splits through LoadString, and SetLastLine then
            // rebuilds the recap list.
            m_LabelZone.LoadString(splitString, this.Name);
            SetLastLine();
            this.Invalidate();
        }

        /// <summary>
        /// Loops until the password and its confirmation match. confirm starts as "xx" so the
        /// dialog shows at least once, and an existing password is prefilled. A match locks the
        /// file and marks it changed when the lock or password changes. A blank password asks
        /// first, and No reshows the dialog. A mismatch shows a message and reshows it. Cancel
        /// clears the lock flag and ends the loop. Returns m_Password.
        /// </summary>
        public string Lock()
        {
            PreferencesDialog theForm = new PreferencesDialog();
            theForm.ShowConfirm(true);
            string password = string.Empty;
            string confirm = "xx";
            while (password != confirm)
            {
                if (m_Password != string.Empty)
                {
                    theForm.Password = m_Password;
                    theForm.Confirm = m_Password;
                }
                DialogResult theResult = theForm.ShowDialog();
                password = theForm.Password;
                confirm = theForm.Confirm;
                if (theResult == DialogResult.OK)
                {
                    if (password == confirm)
                    {
                        if (password == string.Empty)
                        {
                            DialogResult result = System.Windows.Forms.MessageBox.Show((Globalization.ResourceManager.GetString("msgSureLockWithBlankPassword")), Application.ProductName + " " + this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                            if (result == DialogResult.Yes)
                            {
                                if ((!m_FileLocked)
                                    || (m_Password != password))
                                {
                                    m_NeedSave = true;
                                }
                                m_Password = password;
                                m_FileLocked = true;
                                TemplateRegistry.SetLock(this.Name, true);
                            }
                            else if (result == DialogResult.No)
                            {
                                // Making the two values differ again keeps the loop running.
                                confirm = "xx";
                            }
                        }
                        else
                        {
                            if ((!m_FileLocked)
                                || (m_Password != password))
                            {
                                m_NeedSave = true;
                            }
                            m_Password = password;
                            m_FileLocked = true;
                            TemplateRegistry.SetLock(this.Name, true);
                        }
                    }
                    else
                    {
                        MessageBox.Show(Globalization.ResourceManager.GetString("msgPasswordsDontMatch"));
                    }
                }
                else
                {
                    m_FileLocked = false;
                    MessageBox.Show(Globalization.ResourceManager.GetString("msgFileNotLocked"));
                    // Making password equal confirm ends the loop after a cancel.
                    password = confirm;
                }
            }
            theForm.Dispose();
            return m_Password;
        }

        /// <summary>
        /// Converts units to pixels as units × DpiX × zoom. For example, 4 × 2 at 96 dpi and zoom 1
        /// gives 384 × 192. It resets the root zone to cover the whole label in both pixels and
        /// units, and marks the template changed.
        /// </summary>
        public void SetSize(decimal labelWidth, decimal labelHeight, string formatName)
        {
            m_LabelWidthUnits = labelWidth;
            m_LabelHeightUnits = labelHeight;
            this.Width = System.Convert.ToInt32(labelWidth * m_DpiX * m_Zoom);
            this.Height = System.Convert.ToInt32(labelHeight * m_DpiX * m_Zoom);
            m_LabelZone.LabelWidthPixels = this.Width;
            m_LabelZone.LabelHeightPixels = this.Height;
            m_LabelZone.LabelWidthUnits = labelWidth;
            m_LabelZone.LabelHeightUnits = labelHeight;
            m_LabelZone.ZoneBegin = new Point(0, 0);
            m_LabelZone.ZoneEnd = new Point(this.Width, this.Height);
            m_LabelZone.ZoneBeginF = new PointF(0F, 0F);
            m_LabelZone.ZoneEndF = new PointF((float)labelWidth, (float)labelHeight);
            m_FormatName = formatName;
            m_NeedSave = true;
        }

        private void SetSize(decimal labelWidth, decimal labelHeight)
        {
            SetSize(labelWidth, labelHeight, "");
        }

        /// <summary>
        /// Takes pixels directly and leaves the unit sizes alone, so zooming changes pixels per
        /// unit while the label keeps its size in units.
        /// </summary>
        private void SetSize(int labelWidth, int labelHeight, string formatName)
        {
            this.Width = labelWidth;
            this.Height = labelHeight;
            //Unscaled vars. Constant
            m_LabelZone.LabelWidthPixels = this.Width;
            m_LabelZone.LabelHeightPixels = this.Height;
            m_LabelZone.ZoneBegin = new Point(0, 0);
            m_LabelZone.ZoneEnd = new Point(this.Width, this.Height);
            m_FormatName = formatName;
            m_NeedSave = true;
        }

        /// <summary>
        /// Snaps the cursor on the split axis and stores the snapped value back in m_Cursor. It
        /// then gives LabelZone the divider as a percentage of the control size, to 3 decimals. For
        /// example, width 384 and X 96 give 25.000. At zoom 2, width 768 and X 192 give the same
        /// 25, and the cursor is halved before the call.
        /// </summary>
        public void SplitZone(string splitType, bool withMove)
        {
            bool ok = false;
            if ((m_Cursor.X == 0) && (m_Cursor.Y == 0))
            {
                MessageBox.Show((Globalization.ResourceManager.GetString("msgAZoneMustBeSelected")));
                return;
            }
            decimal dividerLocation = 0.0M;
            if (splitType == "V")
            {
                m_Cursor.X = CalculateSnapTo(m_Cursor.X);
                dividerLocation = Math.Round((decimal)m_Cursor.X / ((decimal)this.Width / 100.00M), 3);
            }
            else
            {
                m_Cursor.Y = CalculateSnapTo(m_Cursor.Y);
                dividerLocation = Math.Round((decimal)m_Cursor.Y / ((decimal)this.Height / 100.00M), 3);
            }
            if (m_Zoom == 1)
            {
                ok = m_LabelZone.SplitZone(m_Cursor, splitType, dividerLocation, withMove, this.Name, null);
            }
            else
            {
                Point cursor = new Point();
                cursor.X = m_Cursor.X / m_Zoom;
                cursor.Y = m_Cursor.Y / m_Zoom;
                ok = m_LabelZone.SplitZone(cursor, splitType, dividerLocation, withMove, this.Name, null);
            }
            if (ok)
            {
                SetLastLine();
                m_NeedSave = true;
                this.Invalidate();
            }
            else
            {
                MessageBox.Show((Globalization.ResourceManager.GetString("msgTheZoneWasNotSplit")));
            }
        }
        /// <summary>
        /// Prompts only when the file is locked and has a password; otherwise it just clears the
        /// flag. A wrong password shows a message, empties the field and asks again. Cancel leaves
        /// the file locked. Returns m_Password, which this method never changes.
        /// </summary>
        public string Unlock()
        {
            if ((m_FileLocked) && (m_Password != string.Empty))
            {
                string password = string.Empty;
                PreferencesDialog theForm = new PreferencesDialog();
                theForm.ShowConfirm(false);
                bool doit = true;
                while (doit)
                {
                    DialogResult theResult = theForm.ShowDialog();
                    if (theResult == DialogResult.OK)
                    {
                        password = theForm.Password;
                        if (m_Password == password)
                        {
                            m_FileLocked = false;
                            TemplateRegistry.SetLock(this.Name, false);
                            doit = false;
                        }
                        else
                        {
                            System.Windows.Forms.MessageBox.Show((Globalization.ResourceManager.GetString("msgFileNotDocumentPassword")));
                            theForm.Password = string.Empty;
                        }
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show((Globalization.ResourceManager.GetString("msgFileNotUnlocked")));
                        doit = false;
                    }
                }
                theForm.Dispose();
            }
            else
            {
                m_FileLocked = false;
            }
            return m_Password;
        }

        /// <summary>
        /// Changes the lock flag by zone number. A null result shows a message and the template
        /// stays unmarked; a non-null result marks it changed.
        /// </summary>
        public Zone UpdateZoneLock(int zoneNumber, bool zoneLock)
        {
            Zone theZone = m_LabelZone.UpdateZoneLockByZoneNumber(zoneNumber, zoneLock);
            if (theZone == null)
            {
                MessageBox.Show("UT UpdateZoneLock, UpdateZoneLockByZoneNumber: There was an error updating the lock in zone " + zoneNumber);
            }
            else
            {
                m_NeedSave = true;
            }
            return theZone;
        }

        /// <summary>
        /// Same pattern as UpdateZoneLock, for the zone type; a change also rebuilds the recap list
        /// and repaints.
        /// </summary>
        public Zone UpdateZoneType(int zoneNumber, string zoneType)
        {
            Zone theZone = m_LabelZone.UpdateZoneTypeByZoneNumber(zoneNumber, zoneType);
            if (theZone == null)
            {
                MessageBox.Show("UT UpdateZoneLock, UpdateZoneTypeByZoneNumber: There was an error updating the type in zone " + zoneNumber);
            }
            else
            {
                m_NeedSave = true;
                // Painting reads only the recap list, so it is rebuilt for the new type to show.
                m_ZoneRecapList = m_LabelZone.GetAllZoneRecaps();
                this.Invalidate();
            }
            return theZone;
        }
        /// <summary>
        /// Works only from zoom 1. It doubles the control and LabelZone pixel sizes, so 384 × 192
        /// becomes 768 × 384. Returns the zoom in effect.
        /// </summary>
        public int ZoomIn()
        {
            if (m_Zoom == 1)
            {
                m_Zoom = m_Zoom * 2;
                SetSize(this.Width * m_Zoom, this.Height * m_Zoom, m_FormatName);
                this.Invalidate();
            }
            return m_Zoom;
        }

        /// <summary>
        /// With reset, it halves the size until the zoom is 1. Without reset, it steps back only
        /// from 2. Each halving uses the zoom in effect before it is divided.
        /// </summary>
        public int ZoomOut(bool reset)
        {
            if (reset)
            {
                while (m_Zoom > 1)
                {
                    SetSize(this.Width / m_Zoom, this.Height / m_Zoom, m_FormatName);
                    m_Zoom = m_Zoom / 2;
                }
            }
            else
            if (m_Zoom == 2)
            {
                SetSize(this.Width / m_Zoom, this.Height / m_Zoom, m_FormatName);
                m_Zoom = m_Zoom / 2;
            }
            this.Invalidate();
            return m_Zoom;
        }

        /// <summary>
        /// Rounds to the nearest multiple of the interval, with halves rounded away from zero. For
        /// example, with 10, 25 gives 30 and 24 gives 20. The product goes through ToInt16, so
        /// results outside the short range throw OverflowException.
        /// </summary>
        private int CalculateSnapTo(int xory)
        {
            if (m_SnapInterval > 0)
            {
                return System.Convert.ToInt16(Math.Round(System.Convert.ToDecimal(xory) / System.Convert.ToDecimal(m_SnapInterval), 0, MidpointRounding.AwayFromZero) * m_SnapInterval);
            }
            return xory;
        }

        /// <summary>
        /// Creates a new file object when none has a file name yet, stores the split strings, then
        /// rebuilds the label list from the zones sorted by ZoneNumber. After that it writes the
        /// ';' lists of line, lockable, header and image zone numbers, and the lock fields.
        /// Returns false, after a message, when the label rebuild fails.
        /// </summary>
        private bool ExportZoneDataToPem()
        {
            if (m_Pemfile.PEMFilename == null)
            {
                m_Pemfile.CreateNewPEM(m_FullFilePath, m_FormatName);
            }

            m_Pemfile.Divider = m_LabelZone.GetSplitStrings();
            m_ZoneRecapList = m_LabelZone.GetAllZoneRecaps();
            // The sort puts zone 0 first, which must supply the labels before other zones add
            // contents to them.
            m_ZoneRecapList.Sort(
                delegate(Zone z1, Zone z2)
                {
                    return z1.ZoneNumber.CompareTo(z2.ZoneNumber);
                }
            );

            GetDebugList(true);
            string line = string.Empty;
            string locked = string.Empty;
            string header = string.Empty;
            string image = string.Empty;
            try
            {
                m_Pemfile.Labels.Clear();
                foreach (Zone z in m_ZoneRecapList)
                {
                    // Only zones with Zone1Order 0 contribute labels, contents and flags.
                    if (z.Zone1Order == 0)
                    {
                        if (z.ZoneNumber == 0)
                        {
                            for (int i = 0; i <= z.ZoneLabel_List.Count - 1; i++)
                            {
                                // Zone 0's labels become the file's labels with their contents
                                // emptied. Each later zone then appends its content for label i.
                                m_Pemfile.Labels.Add((clLabel)z.ZoneLabel_List[i]);
                                m_Pemfile.Labels[i].Contents.Clear();
                            }
                        }

                        for (int i = 0; i <= z.ZoneContent_List.Count - 1; i++)
                        {
                            m_Pemfile.Labels[i].Contents.Add((clContent)z.ZoneContent_List[i]);
                            // Contents is indexed by ZoneNumber right after the append, which
                            // holds only while zones are numbered without gaps in sorted order. A
                            // missing content becomes an "[eot]" placeholder with St "0".
                            if (m_Pemfile.Labels[i].Contents[z.ZoneNumber] == null)
                            {
                                m_Pemfile.Labels[i].Contents[z.ZoneNumber] = new clContent();
                                m_Pemfile.Labels[i].Contents[z.ZoneNumber].ZoneID = z.ZoneNumber.ToString();
                                m_Pemfile.Labels[i].Contents[z.ZoneNumber].Data = "[eot]";
                                m_Pemfile.Labels[i].Contents[z.ZoneNumber].St = "0";
                            }
                            else
                            {
                                m_Pemfile.Labels[i].Contents[z.ZoneNumber].ZoneID = z.ZoneNumber.ToString();
                            }
                        }
                    }
                }
                int thecount = m_Pemfile.Labels.Count;
                {
                    // Removes every label whose contents are all "[eot]", working backwards so
                    // RemoveAt doesn't shift labels not yet checked. A label with no contents is
                    // kept.
                    for (int i = thecount - 1; i >= 0; i--)
                    {
                        bool alleot = false;
                        for (int ii = 0; ii <= m_Pemfile.Labels[i].Contents.Count - 1; ii++)
                        {
                            if (m_Pemfile.Labels[i].Contents[ii].Data == "[eot]")
                            {
                                alleot = true;
                            }
                            else
                            {
                                alleot = false;
                                break;
                            }
                        }
                        if (alleot)
                        {
                            m_Pemfile.Labels.RemoveAt(i);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // An exception stops the label rebuild and the export, so nothing is saved.
                System.Windows.Forms.MessageBox.Show("ExportDataToPem failed " + ex.Message);
                return false;
            }

            foreach (Zone z in m_ZoneRecapList)
            {
                if (z.Zone1Order == 0)
                {
                    if (z.ZoneType == "Line")
                    {
                        line = line + z.ZoneNumber + ";";
                    }
                    if (z.Lockable)
                    {
                        locked = locked + z.ZoneNumber + ";";
                    }
                    if (z.Header)
                    {
                        header = header + z.ZoneNumber + ";";
                    }
                    if (z.Image)
                    {
                        image = image + z.ZoneNumber + ";";
                    }
                }
            }
            // Trailing ';' is dropped from each list, so lockable zones 2 and 5 give "2;5".
            if (line.EndsWith(";"))
            {
                line = line.Substring(0, line.Length - 1);
            }
            m_Pemfile.Line = line;
            if (locked.EndsWith(";"))
            {
                locked = locked.Substring(0, locked.Length - 1);
            }
            m_Pemfile.Locked = locked;
            if (header.EndsWith(";"))
            {
                header = header.Substring(0, header.Length - 1);
            }
            m_Pemfile.Header = header;
            if (image.EndsWith(";"))
            {
                image = image.Substring(0, image.Length - 1);
            }
            m_Pemfile.Image = image;

            // A non-empty password forces PasswordLocked on, even when the lock flag is off.
            m_Pemfile.PasswordLocked = m_FileLocked;
            m_Pemfile.LockPassword = m_Password;
            if (m_Password != string.Empty)
            {
                m_Pemfile.PasswordLocked = true;
            }
            return true;
        }

        /// <summary>
        /// Writes the signal file only after at least one successful save in this session.
        /// </summary>
        public void SaveSignalFile()
        {
            if (m_EverSaved)
            {
                m_Pemfile.WriteSignalFile();
            }
        }

        /// <summary>
        /// Builds a tab-separated table from the current recap list. Full detail adds the split
        /// string, type, pixel size, lockable flag, Ha and St, and up to 5 characters of content.
        /// </summary>
        private string GetDebugList(bool fullDetailWanted)
        {
            string debugList = "o\tn\tzone coord\tline coord\r\n";
            if (fullDetailWanted)
            {
                debugList = "o\tn\tzone coord and line coord\t\tsplit string, zone type, label size, locked\r\n";
            }
            foreach (Zone z in m_ZoneRecapList)
            {
                if (fullDetailWanted)
                {
                    debugList += string.Format("{0}\t{1}\t{2}\t{3}{4}\t{5}\t{6}x{7}\t{8}\t{9}\t{10}\r\n", z.Order, z.ZoneNumber,
                        MakePoint16(z.ZoneBeginF.X, z.ZoneBeginF.Y, z.ZoneEndF.X, z.ZoneEndF.Y),
                        MakePoint16(z.LineBeginF.X, z.LineBeginF.Y, z.LineEndF.X, z.LineEndF.Y),
                        MakeSize(z.SplitString, 10), z.ZoneType, z.LabelWidthPixels, z.LabelHeightPixels, z.Lockable.ToString(),
                        z.ZoneContentHa + "," + z.ZoneContentSt, z.ZoneContent.Substring(0,Math.Min(z.ZoneContent.Length,5)));
                }
                else
                {
                    debugList += string.Format("{0}\t{1}\t{2}\t{3}\r\n", z.Order, z.ZoneNumber,
                        MakePoint16(z.ZoneBeginF.X, z.ZoneBeginF.Y, z.ZoneEndF.X, z.ZoneEndF.Y),
                        MakePoint16(z.LineBeginF.X, z.LineBeginF.Y, z.LineEndF.X, z.LineEndF.Y));
                }
            }

            return debugList;
        }

        /// <summary>
        /// Disposes the designer container when disposing is true, then hands off to the base
        /// class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup. The constructor runs afterwards and overrides the fore color set here.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ForeColor = System.Drawing.SystemColors.Control;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "UserTemplate";
            this.Size = new System.Drawing.Size(267, 145);
            this.Load += new System.EventHandler(this.UserTemplate_Load);
            this.Click += new System.EventHandler(this.UserTemplate_Click);
            this.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.UserTemplate_ControlAdded);
            this.ResumeLayout(false);
        }
        #endregion
        #endregion
    }//UserTemplate
}
