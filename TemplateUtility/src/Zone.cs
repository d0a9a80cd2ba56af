/*
 * Keeps a label layout as a binary tree of Zone nodes: a node with a nonzero m_SplitPercent owns
 * exactly two children in m_ZoneList, and a node with zero percent is a leaf that holds content.
 * Every public operation starts at the root and recurses, checking ZoneList[0] before ZoneList[1]
 * and stopping at the first match, so the order and the zone number act as search keys. Splits and
 * split moves compute line positions through SplitPoints, hand the new bounds down to the
 * children, and refit deeper levels with ResplitChildren. Each recorded change pushes an Operation
 * onto opstak, a single stack shared by reference with every node a split creates.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace TemplateUtility
{
    public partial class Zone
    {
        #region MEMBER VARIABLES...
        /// <summary>
        /// Label size in pixels, copied to each child when a split creates it; MoveThisSplit and
        /// SplitThisZone divide by it to turn pixel positions into label percentages.
        /// </summary>
        private int m_LabelWidthPixels = 0;
        private int m_LabelHeightPixels = 0;
        /// <summary>
        /// Label size in the units of the F coordinates; ResplitChildren and SplitThisZone divide
        /// by it when they work out percentages from PointF positions.
        /// </summary>
        private decimal m_LabelWidthUnits = 0.0M;
        private decimal m_LabelHeightUnits = 0.0M;
        /// <summary>
        /// Leaves start as Text; a band split may turn one of the new children into Line.
        /// </summary>
        private string m_ZoneType = "Text";
        /// <summary>
        /// Set to "V" or "H" once the node is split, since SplitAndAddNewZones maps the band types
        /// to these two, and empty on a leaf; MoveThisSplit and ResplitChildren act only on these
        /// two values.
        /// </summary>
        private string m_SplitType = String.Empty;
        private string m_SplitString = String.Empty;
        /// <summary>
        /// A split keeps this number on the first child and gives the second child this value plus
        /// one, so a split node and its first child share a number.
        /// </summary>
        private int m_ZoneNumber = 0;
        /// <summary>
        /// Zero marks a leaf; most lookups test this field to choose between matching this node and
        /// recursing into its two children.
        /// </summary>
        private decimal m_SplitPercent = 0.000M;
        private bool m_Lockable = false;
        private bool m_Selected = false;
        private bool m_Header = false;
        private bool m_Image = false;
        private string m_ZoneContent = String.Empty;
        private string m_ZoneContentHa = String.Empty;
        private string m_ZoneContentSt = String.Empty;
        private string m_ZoneContentVa = String.Empty;
        private string m_ZoneContentRot = String.Empty;
        /// <summary>
        /// Zone number written into m_SplitString by MoveThisSplit and ResplitChildren; it is set
        /// from pZoneNumber when this node is split and to each child's own number when the child
        /// is created.
        /// </summary>
        private int m_SplitZoneNumber = 0;
        /// <summary>
        /// Parallel lists: SplitAndAddNewZones copies the labels to both children and gives each
        /// child a content list of the parent's length, filling one of them with nulls, so index i
        /// pairs across the lists.
        /// </summary>
        private List<object> m_ZoneLabel_List = new List<object>();
        private List<object> m_ZoneContent_List = new List<object>();
        /// <summary>
        /// Zone corners in pixels; the F fields below hold the same rectangle and split line in
        /// label units, and both sets are updated side by side.
        /// </summary>
        private Point m_ZoneBegin = new Point(0, 0);
        private Point m_ZoneEnd = new Point(0, 0);
        /// <summary>
        /// Split line end points, all zero on a leaf; for a V split both ends share one X, and for
        /// an H split they share one Y.
        /// </summary>
        private Point m_LineBegin = new Point(0, 0);
        private Point m_LineEnd = new Point(0, 0);
        private PointF m_ZoneBeginF = new PointF(0.00f, 0.00f);
        private PointF m_ZoneEndF = new PointF(0.00f, 0.00f);
        private PointF m_LineBeginF = new PointF(0.00f, 0.00f);
        private PointF m_LineEndF = new PointF(0.00f, 0.00f);
        /// <summary>
        /// Holds either no children or exactly two; every recursive method checks Count == 2 before
        /// indexing.
        /// </summary>
        private List<Zone> m_ZoneList = new List<Zone>();
        /// <summary>
        /// Assigned from the parent when a split creates children, so the whole tree pushes onto
        /// one stack. The root must be given a stack before any recorded change. Copies built by
        /// GetZoneRecap and the empty zones returned by failed lookups have none.
        /// </summary>
        public Stack<Operation> opstak;
        /// <summary>
        /// Key of a node within the tree; new children take pNextZoneOrderNumber and the value
        /// after it.
        /// </summary>
        private int m_Order = 0;
        private int m_Zone1Order = 0;    // the 'left' or 'top' half consisting of zone1 and more...
        private int m_Zone2Order = 0;    // the 'right' or 'bottom' half consisting of zone2 and more...
        private int m_ParentOrder = 0;   // the parent/grandparent of this order...
        #endregion

        #region accessors...
        public int LabelWidthPixels
        {
            get { return m_LabelWidthPixels; }
            set { m_LabelWidthPixels = value; }
        }
        public int LabelHeightPixels
        {
            get { return m_LabelHeightPixels; }
            set { m_LabelHeightPixels = value; }
        }
        public decimal LabelWidthUnits
        {
            get { return m_LabelWidthUnits; }
            set { m_LabelWidthUnits = value; }
        }
        public decimal LabelHeightUnits
        {
            get { return m_LabelHeightUnits; }
            set { m_LabelHeightUnits = value; }
        }
        public bool Lockable
        {
            get { return m_Lockable; }
            set { m_Lockable = value; }
        }
        public bool Header
        {
            get { return m_Header; }
            set { m_Header = value; }
        }
        public bool Image
        {
            get { return m_Image; }
            set { m_Image = value; }
        }
        public bool Selected
        {
            get { return m_Selected; }
            set { m_Selected = value; }
        }
        public string ZoneType
        {
            get { return m_ZoneType; }
            set { m_ZoneType = value; }
        }
        public string SplitType
        {
            get { return m_SplitType; }
            set { m_SplitType = value; }
        }
        /// <summary>
        /// The setter is empty, so assignments are dropped; the list can be changed only through
        /// the reference the getter returns.
        /// </summary>
        public List<object> ZoneLabel_List
        {
            get { return (m_ZoneLabel_List); }
            set { }
        }
        /// <summary>
        /// As with ZoneLabel_List, assigning to this property does nothing.
        /// </summary>
        public List<object> ZoneContent_List
        {
            get { return (m_ZoneContent_List); }
            set { }
        }
        public string ZoneContent
        {
            get { return m_ZoneContent; }
            set { m_ZoneContent = value; }
        }
        public string ZoneContentHa
        {
            get { return m_ZoneContentHa; }
            set { m_ZoneContentHa = value; }
        }
        public string ZoneContentSt
        {
            get { return m_ZoneContentSt; }
            set { m_ZoneContentSt = value; }
        }
        public string ZoneContentVa
        {
            get { return m_ZoneContentVa; }
            set { m_ZoneContentVa = value; }
        }
        public string ZoneContentRot
        {
            get { return m_ZoneContentRot; }
            set { m_ZoneContentRot = value; }
        }
        public string SplitString
        {
            get { return m_SplitString; }
            set { m_SplitString = value; }
        }
        public decimal SplitPercent
        {
            get { return m_SplitPercent; }
            set { m_SplitPercent = value; }
        }
        public int SplitZoneNumber
        {
            get { return m_SplitZoneNumber; }
            set { m_SplitZoneNumber = value; }
        }
        public int ZoneNumber
        {
            get { return m_ZoneNumber; }
            set { m_ZoneNumber = value; }
        }
        public Point ZoneBegin
        {
            get { return m_ZoneBegin; }
            set { m_ZoneBegin = value; }
        }
        public Point ZoneEnd
        {
            get { return m_ZoneEnd; }
            set { m_ZoneEnd = value; }
        }
        public Point LineBegin
        {
            get { return m_LineBegin; }
            set { m_LineBegin = value; }
        }
        public Point LineEnd
        {
            get { return m_LineEnd; }
            set { m_LineEnd = value; }
        }
        public PointF ZoneBeginF
        {
            get { return m_ZoneBeginF; }
            set { m_ZoneBeginF = value; }
        }
        public PointF ZoneEndF
        {
            get { return m_ZoneEndF; }
            set { m_ZoneEndF = value; }
        }
        public PointF LineBeginF
        {
            get { return m_LineBeginF; }
            set { m_LineBeginF = value; }
        }
        public PointF LineEndF
        {
            get { return m_LineEndF; }
            set { m_LineEndF = value; }
        }
        public int Order
        {
            get { return m_Order; }
            set { m_Order = value; }
        }
        public int ParentOrder
        {
            get { return m_ParentOrder; }
            set { m_ParentOrder = value; }
        }
        public int Zone1Order
        {
            get { return m_Zone1Order; }
            set { m_Zone1Order = value; }
        }
        public int Zone2Order
        {
            get { return m_Zone2Order; }
            set { m_Zone2Order = value; }
        }
        public List<Zone> ZoneList
        {
            get { return m_ZoneList; }
            set { m_ZoneList = value; }
        }
        #endregion
        #region public methods...
        /// <summary>
        /// Renumbers the whole subtree: every number above pZoneNumber moves down by one, and equal
        /// or lower numbers stay. Example: Decrease(2) on zones 1, 3 and 4 gives 1, 2 and 3.
        /// </summary>
        public void Decrease(int pZoneNumber)
        {
            if (m_ZoneNumber > pZoneNumber) { m_ZoneNumber--; }
            if (m_ZoneList.Count == 2)
            {
                m_ZoneList[0].Decrease(pZoneNumber);
                m_ZoneList[1].Decrease(pZoneNumber);
            }
        }
        /// <summary>
        /// Finds the node whose first child has order pOrder and collapses that split, dropping
        /// both children with their subtrees and clearing its line. Returns the node's old split
        /// string; an empty result means no match and makes the search go on into ZoneList[1].
        /// </summary>
        public string DeleteZone(int pOrder)
        {
            string removedString = String.Empty;
            if (m_Zone1Order == pOrder)
            {
                // A node whose m_Zone1Order matches but whose percent is zero is left unchanged
                // and yields an empty string.
                if (m_SplitPercent > 0)
                {
                    m_ZoneList.Clear();
                    m_SplitPercent = 0.000M;
                    m_SplitType = String.Empty;
                    m_Zone1Order = 0;
                    m_Zone2Order = 0;
                    m_LineBegin = new Point(0, 0);
                    m_LineEnd = new Point(0, 0);
                    m_LineBeginF = new PointF(0, 0);
                    m_LineEndF = new PointF(0, 0);
                    removedString = m_SplitString;
                    m_SplitString = String.Empty;
                }
            }
            else
            {
                if (m_ZoneList.Count == 2)
                {
                    removedString = m_ZoneList[0].DeleteZone(pOrder);
                    if (removedString == String.Empty)
                        removedString = m_ZoneList[1].DeleteZone(pOrder);
                }
            }
            return (removedString);
        }
        /// <summary>
        /// Builds the split recipe of the subtree in pre-order: one "numberTYPEpercent;" entry per
        /// split node, followed by its children's entries, while a leaf gives an empty string.
        /// Example: zone 1 split V with a stored percent of 50, whose first child is split H at 30,
        /// gives "1V50.000;1H30.000;" because that child keeps number 1.
        /// </summary>
        public string GetSplitString()
        {
            string splitString = String.Empty;
            if (m_SplitPercent > 0)
            {
                // The number text comes from ToString("N3"), so it always has three decimals with
                // the current culture's separators; a 0.### format has no effect on a string
                // argument.
                splitString = String.Format("{0}{1}{2:0.###};", m_ZoneNumber, m_SplitType, m_SplitPercent.ToString("N3"));
                if (m_ZoneList.Count == 2)
                {
                    // Children are visited in ascending order of their own m_Zone1Order. A leaf
                    // child has 0 and adds nothing here, so this choice matters only for split
                    // children.
                    if (m_ZoneList[0].m_Zone1Order < m_ZoneList[1].m_Zone1Order)
                    {
                        splitString += m_ZoneList[0].GetSplitString();
                        splitString += m_ZoneList[1].GetSplitString();
                    }
                    else
                    {
                        splitString += m_ZoneList[1].GetSplitString();
                        splitString += m_ZoneList[0].GetSplitString();
                    }
                }
            }
            return (splitString);
        }
        /// <summary>
        /// Flattens the subtree into a list of detached copies, with the children's entries before
        /// the node's own, so the root's copy comes last. The copies carry bounds, split data,
        /// flags and content but no children and no opstak; their two lists are new lists that hold
        /// the same elements.
        /// </summary>
        public List<Zone> GetZoneRecap()
        {
            List<Zone> l = new List<Zone>();
            Zone zone = new Zone();
            if (m_SplitPercent > 0)   // then its NOT the last zone...
            {
                if (m_ZoneList.Count == 2)
                {
                    // Uses the same child ordering as GetSplitString, except that a tie, such as
                    // two leaves both at 0, puts ZoneList[0] first.
                    if (m_ZoneList[0].m_Zone1Order <= m_ZoneList[1].m_Zone1Order)
                    {
                        l = m_ZoneList[0].GetZoneRecap();
                        List<Zone> r = m_ZoneList[1].GetZoneRecap();
                        foreach (Zone z in r)
                            l.Add(z);
                    }
                    else
                    {
                        l = m_ZoneList[1].GetZoneRecap();
                        List<Zone> r = m_ZoneList[0].GetZoneRecap();
                        foreach (Zone z in r)
                            l.Add(z);
                    }
                }
            }
            zone.Order = m_Order;
            zone.ZoneNumber = m_ZoneNumber;
            zone.SplitType = m_SplitType;
            zone.ZoneBegin = m_ZoneBegin;
            zone.ZoneEnd = m_ZoneEnd;
            zone.LineBegin = m_LineBegin;
            zone.LineEnd = m_LineEnd;
            zone.ZoneBeginF = m_ZoneBeginF;
            zone.ZoneEndF = m_ZoneEndF;
            zone.LineBeginF = m_LineBeginF;
            zone.LineEndF = m_LineEndF;
            zone.Zone1Order = m_Zone1Order;
            zone.Zone2Order = m_Zone2Order;
            zone.LabelWidthPixels = m_LabelWidthPixels;
            zone.LabelHeightPixels = m_LabelHeightPixels;
            zone.LabelWidthUnits = m_LabelWidthUnits;
            zone.LabelHeightUnits = m_LabelHeightUnits;
            zone.Lockable = m_Lockable;
            zone.Header = m_Header;
            zone.Image = m_Image;
            zone.SplitPercent = m_SplitPercent;
            zone.SplitString = m_SplitString;
            zone.ZoneContent = m_ZoneContent;
            zone.ZoneContentSt = m_ZoneContentSt;
            zone.ZoneContentHa = m_ZoneContentHa;
            zone.ZoneContentVa = m_ZoneContentVa;
            zone.ZoneContentRot = m_ZoneContentRot;
            foreach (object o in m_ZoneLabel_List)
                zone.ZoneLabel_List.Add(o);
            foreach (object o in m_ZoneContent_List)
                zone.ZoneContent_List.Add(o);
            zone.ZoneType = m_ZoneType;
            l.Add(zone);
            return (l);
        }
        /// <summary>
        /// Hit-tests in label units and returns the order of the leaf that contains cursorF, or -1.
        /// The point must lie more than 0.01 inside every edge, so a click on or beside a split
        /// line matches no leaf. Example: a leaf spanning X 1.0 to 2.0 accepts 1.5 but not 1.005.
        /// Split nodes themselves are never returned.
        /// </summary>
        public int GetOrderByCursor(PointF cursorF)
        {
            int order = -1;
            if (m_SplitPercent == 0)
            {
                if (cursorF.X > this.ZoneBeginF.X + 0.01f)
                {
                    if (cursorF.X < this.ZoneEndF.X - 0.01f)
                    {
                        if (cursorF.Y > this.ZoneBeginF.Y + 0.01f)
                        {
                            if (cursorF.Y < this.ZoneEndF.Y - 0.01f)
                            {
                                order = this.Order;
                            }
                        }
                    }
                }
            }
            else  // its a split zone...
            {
                if (m_ZoneList.Count == 2)
                {
                    order = m_ZoneList[0].GetOrderByCursor(cursorF);
                    if (order == -1)
                    {
                        order = m_ZoneList[1].GetOrderByCursor(cursorF);
                    }
                }
            }
            return (order);
        }
        /// <summary>
        /// Pixel version of GetOrderByCursor that returns a zone number. Edges are inclusive after
        /// a one-pixel inset, so a leaf from X 0 to 100 accepts 1 through 99 and rejects 0 and 100.
        /// </summary>
        public int GetZoneNumberByCursor(Point cursor)
        {
            int zonenumber = -1;
            if (m_SplitPercent == 0)
            {
                if (cursor.X >= this.ZoneBegin.X + 1)
                {
                    if (cursor.X <= this.ZoneEnd.X - 1)
                    {
                        if (cursor.Y >= this.ZoneBegin.Y + 1)
                        {
                            if (cursor.Y <= this.ZoneEnd.Y - 1)
                            {
                                zonenumber = this.ZoneNumber;
                            }
                        }
                    }
                }
            }
            else  // its a split zone...
            {
                if (m_ZoneList.Count == 2)
                {
                    zonenumber = m_ZoneList[0].GetZoneNumberByCursor(cursor);
                    if (zonenumber == -1)
                    {
                        zonenumber = m_ZoneList[1].GetZoneNumberByCursor(cursor);
                    }
                }
            }
            return (zonenumber);
        }
        /// <summary>
        /// Uses the same hit test as GetOrderByCursor but returns the leaf itself, so callers can
        /// change it directly; returns null when no leaf contains the point.
        /// </summary>
        public Zone GetZoneByCursor(PointF cursorF)
        {
            Zone zone = null;
            if (m_SplitPercent == 0)
            {
                if (cursorF.X > this.ZoneBeginF.X + 0.01f)
                {
                    if (cursorF.X < this.ZoneEndF.X - 0.01f)
                    {
                        if (cursorF.Y > this.ZoneBeginF.Y + 0.01f)
                        {
                            if (cursorF.Y < this.ZoneEndF.Y - 0.01f)
                            {
                                zone = this;
                            }
                        }
                    }
                }
            }
            else  // its a split zone...
            {
                if (m_ZoneList.Count == 2)
                {
                    zone = m_ZoneList[0].GetZoneByCursor(cursorF);
                    if (zone == null)
                    {
                        zone = m_ZoneList[1].GetZoneByCursor(cursorF);
                    }
                }
            }
            return (zone);
        }
        /// <summary>
        /// Matches any node, split or leaf, by order. When nothing matches it returns a new empty
        /// Zone, whose Order is 0, rather than null; callers and the recursion here detect success
        /// by comparing Order with the key.
        /// </summary>
        public Zone FindZoneByOrder(int order)
        {
            Zone temp = new Zone();
            if (m_Order == order)
            {
                temp = this;
            }
            else
            {
                if (m_ZoneList.Count == 2)
                {
                    temp = m_ZoneList[0].FindZoneByOrder(order);
                    if (temp.Order != order)
                    {
                        temp = m_ZoneList[1].FindZoneByOrder(order);
                    }
                }
            }
            return (temp);
        }
        /// <summary>
        /// Counts the node with this order plus every node below it; -1 is used inside the
        /// recursion to mean count everything. Example: a node split once into two leaves gives 3,
        /// a leaf gives 1, and an order that no node has gives 0.
        /// </summary>
        public int CountZonesForOrder(int order)
        {
            int ctr = 0;
            if (m_Order == order || order == -1)
            {
                ctr++;
                if (m_ZoneList.Count == 2)
                {
                    ctr += m_ZoneList[0].CountZonesForOrder(-1);
                    ctr += m_ZoneList[1].CountZonesForOrder(-1);
                }

            }
            else
            {
                if (m_ZoneList.Count == 2)
                {
                    // ctr is always 0 at this first test; the second test skips ZoneList[1] once
                    // ZoneList[0] has found the order.
                    if (ctr == 0)
                        ctr += m_ZoneList[0].CountZonesForOrder(order);
                    if (ctr == 0)
                        ctr += m_ZoneList[1].CountZonesForOrder(order);
                }
            }
            return (ctr);
        }
        /// <summary>
        /// Like FindZoneByOrder, but only leaves match, so asking for a split node's order returns
        /// an empty Zone.
        /// </summary>
        public Zone GetZoneByOrder(int order)
        {
            Zone temp = new Zone();
            if (m_SplitPercent == 0 && m_Order == order)
            {
                temp = this;
            }
            else
            {
                if (m_ZoneList.Count == 2)
                {
                    temp = m_ZoneList[0].GetZoneByOrder(order);
                    if (temp.Order != order)
                    {
                        temp = m_ZoneList[1].GetZoneByOrder(order);
                    }
                }
            }
            return (temp);
        }
        /// <summary>
        /// Only leaves match, because a split node has the same number as its first child and would
        /// otherwise be returned first. When nothing matches, the result is an empty Zone as in
        /// FindZoneByOrder.
        /// </summary>
        public Zone GetZoneByNumber(int number)
        {
            Zone temp = new Zone();
            if (m_SplitPercent == 0 && m_ZoneNumber == number)
            {
                temp = this;
            }
            else
            {
                if (m_ZoneList.Count == 2)
                {
                    temp = m_ZoneList[0].GetZoneByNumber(number);
                    if (temp.ZoneNumber != number)
                    {
                        temp = m_ZoneList[1].GetZoneByNumber(number);
                    }
                }
            }
            return (temp);
        }
        /// <summary>
        /// Counterpart of Decrease: numbers above pZoneNumber move up by one across the subtree,
        /// which leaves pZoneNumber+1 free, the number SplitAndAddNewZones gives a new second
        /// child. Example: Increase(3) turns 4 and 5 into 5 and 6.
        /// </summary>
        public void Increase(int pZoneNumber)
        {
            if (m_ZoneNumber > pZoneNumber) { m_ZoneNumber++; }
            if (m_ZoneList.Count == 2)
            {
                m_ZoneList[0].Increase(pZoneNumber);
                m_ZoneList[1].Increase(pZoneNumber);
            }
        }
        /// <summary>
        /// Finds the node with order pOrder, split or not, and hands it to MoveThisSplit. Returns
        /// null when no node has that order or when the point lies outside the node; otherwise
        /// returns the node.
        /// </summary>
        public Zone MoveSplit(int pOrder, Point begin, PointF beginF)
        {
            Zone zone = null;
            if (this.Order == pOrder)
            {
                zone = this.MoveThisSplit(begin, beginF);
            }
            else
            {
                if (this.ZoneList.Count == 2)
                {
                    zone = this.ZoneList[0].MoveSplit(pOrder, begin, beginF);
                    if (zone == null)
                    {
                        zone = this.ZoneList[1].MoveSplit(pOrder, begin, beginF);
                    }
                }
            }
            return (zone);
        }
        /// <summary>
        /// Moves this node's split line to the given point, which must lie inside the zone with
        /// edges included; otherwise returns null and changes nothing. The new percent is the
        /// distance from the zone start to the line as a share of the whole label width or height,
        /// measured in pixels and rounded to three places. Example: label 400 px wide, zone
        /// starting at X 100, line moved to X 200 gives 50 - 25 = 25.000.
        /// </summary>
        public Zone MoveThisSplit(Point begin, PointF beginF)
        {
            bool canMove = false;
            decimal result = 0.0M;
            if (beginF.X >= this.ZoneBeginF.X)
            {
                if (beginF.X <= this.ZoneEndF.X)
                {
                    if (beginF.Y >= this.ZoneBeginF.Y)
                    {
                        if (beginF.Y <= this.ZoneEndF.Y)
                        {
                            result = 0.0M;
                            // Captures the eight line coordinates, pixels then units, before they
                            // change, so the M record holds the old and new values in the same
                            // comma-separated layout.
                            string oldPointsStr = String.Format("{0},{1},{2},{3},{4},{5},{6},{7}",
                            this.m_LineBegin.X, this.m_LineBegin.Y, this.m_LineEnd.X, this.m_LineEnd.Y,
                            this.m_LineBeginF.X, this.m_LineBeginF.Y, this.m_LineEndF.X, this.m_LineEndF.Y);
                            if (this.SplitType == "V")
                            {
                                // Only the X of the line moves; its Y ends still span the zone.
                                m_LineBegin.X = begin.X;
                                m_LineEnd.X = begin.X;
                                m_LineBeginF.X = beginF.X;
                                m_LineEndF.X = beginF.X;
                                result = Convert.ToDecimal(begin.X) * 100.000M / Convert.ToDecimal(this.LabelWidthPixels);
                                result = Math.Round(result - Convert.ToDecimal(this.ZoneBegin.X) * 100.000M / Convert.ToDecimal(this.LabelWidthPixels), 3);
                                canMove = true;
                            }
                            else if (this.SplitType == "H")
                            {
                                m_LineBegin.Y = begin.Y;
                                m_LineEnd.Y = begin.Y;
                                m_LineBeginF.Y = beginF.Y;
                                m_LineEndF.Y = beginF.Y;
                                result = Convert.ToDecimal(begin.Y) * 100.000M / Convert.ToDecimal(this.LabelHeightPixels);
                                result = Math.Round(result - Convert.ToDecimal(this.ZoneBegin.Y) * 100.000M / Convert.ToDecimal(this.LabelHeightPixels), 3);
                                canMove = true;
                            }
                            // A leaf, or a node whose SplitType is neither V nor H, skips this
                            // block but still returns this, which ends MoveSplit's search with
                            // nothing changed.
                            if (canMove)
                            {
                                // Unlike the strings built by ResplitChildren and GetSplitString,
                                // this one has no trailing semicolon.
                                m_SplitString = String.Format("{0}{1}{2:0.###}", m_SplitZoneNumber.ToString(), m_SplitType, result.ToString("N3"));
                                m_SplitPercent = result;
                                string pointsStr = String.Format("{0},{1},{2},{3},{4},{5},{6},{7}",
                                    this.m_LineBegin.X, this.m_LineBegin.Y, this.m_LineEnd.X, this.m_LineEnd.Y,
                                    this.m_LineBeginF.X, this.m_LineBeginF.Y, this.m_LineEndF.X, this.m_LineEndF.Y);
                                Operation op = new Operation("M", this.m_Order, oldPointsStr, pointsStr, "");
                                opstak.Push(op);
                                // The children are refitted only after the line fields are
                                // updated, because their new bounds come from those fields: the
                                // first child ends at the line and the second starts at it.
                                this.ZoneList[0].ZoneBegin = this.m_ZoneBegin;
                                this.ZoneList[0].ZoneBeginF = this.m_ZoneBeginF;
                                this.ZoneList[0].ZoneEnd = this.m_LineEnd;
                                this.ZoneList[0].ZoneEndF = this.m_LineEndF;
                                this.ZoneList[1].ZoneBegin = this.m_LineBegin;
                                this.ZoneList[1].ZoneBeginF = this.m_LineBeginF;
                                this.ZoneList[1].ZoneEnd = this.m_ZoneEnd;
                                this.ZoneList[1].ZoneEndF = this.m_ZoneEndF;
                                // Moving this line can leave a grandchild's line outside its
                                // resized parent; ResplitChildren pulls such a line back inside.
                                this.ZoneList[0].ResplitChildren();
                                this.ZoneList[1].ResplitChildren();
                            }
                            return this;
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Refits a split node to the bounds its parent has just set and passes the change down.
        /// The line is stretched across the zone and recentred if it no longer lies strictly
        /// inside, and the percent and split string are recomputed from unit positions. Leaves,
        /// whose m_Zone1Order is 0, are left alone, and nothing is pushed onto opstak.
        /// </summary>
        public void ResplitChildren()
        {
            if (m_Zone1Order > 0)  // its a split zone...
            {
                decimal val1 = 0.00M;
                decimal val2 = 0.00M;
                if (m_SplitType == "H")
                {
                    // Stretches the horizontal line to the zone's new left and right edges.
                    m_LineBegin.X = m_ZoneBegin.X;
                    m_LineEnd.X = m_ZoneEnd.X;
                    m_LineBeginF.X = m_ZoneBeginF.X;
                    m_LineEndF.X = m_ZoneEndF.X;
                    // A line on or beyond either zone edge would leave a child with no height, so
                    // the line moves to the middle. Example: a zone from Y 1.0 to 3.0 with the
                    // line at 0.5 moves the line to 2.0; the pixel ends use integer division, so Y
                    // 0 to 101 puts them at 50.
                    if (m_ZoneBeginF.Y >= m_LineBeginF.Y || m_ZoneEndF.Y <= m_LineEndF.Y)
                    {
                        m_LineBeginF.Y = ((m_ZoneEndF.Y - m_ZoneBeginF.Y) / 2) + m_ZoneBeginF.Y;
                        m_LineEndF.Y = ((m_ZoneEndF.Y - m_ZoneBeginF.Y) / 2) + m_ZoneBeginF.Y;
                        m_LineBegin.Y = ((m_ZoneEnd.Y - m_ZoneBegin.Y) / 2) + m_ZoneBegin.Y;
                        m_LineEnd.Y = ((m_ZoneEnd.Y - m_ZoneBegin.Y) / 2) + m_ZoneBegin.Y;
                    }
                    // The percent is the line's offset from the zone top as a share of the label
                    // height. Example: label 4 units high, zone top at 1, line at 2 gives (0.5 -
                    // 0.25) * 100 = 25.
                    val1 = Convert.ToDecimal(ZoneBeginF.Y) / LabelHeightUnits;
                    val2 = Convert.ToDecimal(LineBeginF.Y) / LabelHeightUnits;
                    m_SplitPercent = (val2 - val1) * 100;
                    m_SplitString = String.Format("{0}{1}{2:0.###};", m_SplitZoneNumber, m_SplitType, m_SplitPercent.ToString("N3"));
                }
                if (m_SplitType == "V")
                {
                    // Vertical mirror of the H branch above, working on X and the label width.
                    m_LineBegin.Y = m_ZoneBegin.Y;
                    m_LineEnd.Y = m_ZoneEnd.Y;
                    m_LineBeginF.Y = m_ZoneBeginF.Y;
                    m_LineEndF.Y = m_ZoneEndF.Y;
                    if (m_ZoneBeginF.X >= m_LineBeginF.X || m_ZoneEndF.X <= m_LineEndF.X)
                    {
                        m_LineBeginF.X = ((m_ZoneEndF.X - m_ZoneBeginF.X) / 2) + m_ZoneBeginF.X;
                        m_LineEndF.X = ((m_ZoneEndF.X - m_ZoneBeginF.X) / 2) + m_ZoneBeginF.X;
                        m_LineBegin.X = ((m_ZoneEnd.X - m_ZoneBegin.X) / 2) + m_ZoneBegin.X;
                        m_LineEnd.X = ((m_ZoneEnd.X - m_ZoneBegin.X) / 2) + m_ZoneBegin.X;
                    }
                    val1 = Convert.ToDecimal(ZoneBeginF.X) / LabelWidthUnits;
                    val2 = Convert.ToDecimal(LineBeginF.X) / LabelWidthUnits;
                    m_SplitPercent = (val2 - val1) * 100;
                    m_SplitString = String.Format("{0}{1}{2:0.###};", m_SplitZoneNumber, m_SplitType, m_SplitPercent.ToString("N3"));
                }
                // Hands the bounds down as in MoveThisSplit, then recurses to refit every deeper
                // split.
                this.ZoneList[0].ZoneBegin = this.m_ZoneBegin;
                this.ZoneList[0].ZoneBeginF = this.m_ZoneBeginF;
                this.ZoneList[0].ZoneEnd = this.m_LineEnd;
                this.ZoneList[0].ZoneEndF = this.m_LineEndF;
                this.ZoneList[1].ZoneBegin = this.m_LineBegin;
                this.ZoneList[1].ZoneBeginF = this.m_LineBeginF;
                this.ZoneList[1].ZoneEnd = this.m_ZoneEnd;
                this.ZoneList[1].ZoneEndF = this.m_ZoneEndF;
                this.ZoneList[0].ResplitChildren();
                this.ZoneList[1].ResplitChildren();
            }
        }

        /// <summary>
        /// Returns a text dump of the subtree in pre-order, one line per node with order, number,
        /// split type and percent, pixel corners, line ends, child count and child orders.
        /// </summary>
        public string ShowProperties()
        {
            string property = String.Empty;
            // The percent is passed as a string, so the 0.### format has no effect and the full
            // decimal text appears.
            property = String.Format("O:{3}, Z:{0}, ST:{1}, S%:{2:0.###}, zbxy:{7}-{8}, zexy:{9}-{10}, lbxy:{11}-{12}, lexy:{13}-{14}, zc:{4}(z1:{5},z2:{6});\r\n", 
                this.m_ZoneNumber.ToString(), this.m_SplitType, this.m_SplitPercent.ToString(), this.m_Order, 
                this.m_ZoneList.Count, this.m_Zone1Order, this.m_Zone2Order, this.ZoneBegin.X, this.ZoneBegin.Y,
                this.ZoneEnd.X, this.ZoneEnd.Y, this.LineBegin.X, this.LineBegin.Y, this.LineEnd.X, this.LineEnd.Y);
            if (this.m_ZoneList.Count == 2)
            {
                property += this.m_ZoneList[0].ShowProperties();
                property += this.m_ZoneList[1].ShowProperties();
            }
            return (property);
        }
        /// <summary>
        /// Puts a tab-separated header and value row for this node ahead of the children's dump;
        /// the children are written in ShowProperties' comma form.
        /// </summary>
        public string ShowPropertiesTabbed()
        {
            string property = String.Empty;
            property = String.Format("O\tZ\tST\tS%\tzbxy\tzexy\tlbxy\tlexy\tzc\t(z1:{5},z2:{6});\r\n{3}\t{0}\t{1}\t{2:0.###}\t{7}-{8}\t{9}-{10}\t{11}-{12}\t{13}-{14}\t{4}(z1:{5},z2:{6});\r\n",
                this.m_ZoneNumber.ToString(), this.m_SplitType, this.m_SplitPercent.ToString(), this.m_Order, this.m_ZoneList.Count,
                this.m_Zone1Order, this.m_Zone2Order, this.ZoneBegin.X, this.ZoneBegin.Y,
                this.ZoneEnd.X, this.ZoneEnd.Y, this.LineBegin.X, this.LineBegin.Y, this.LineEnd.X, this.LineEnd.Y);
            if (this.m_ZoneList.Count == 2)
            {
                property += this.m_ZoneList[0].ShowProperties();
                property += this.m_ZoneList[1].ShowProperties();
            }
            return (property);
        }
        /// <summary>
        /// Splits with SubtractZoneOffset set to true, so for H and V splits pSplitPercent is read
        /// as a position on the whole label.
        /// </summary>
        public bool SplitThisZone(int pZoneNumber, string pSplitType, decimal pSplitPercent, bool pWithMove, string templateName, int pNextZoneOrderNumber)
        {
            return SplitThisZone(pZoneNumber, pSplitType, pSplitPercent, pWithMove, templateName, pNextZoneOrderNumber, true);
        }

        /// <summary>
        /// Searches for the leaf with number pZoneNumber and splits it. H and V cut at
        /// pSplitPercent. The band types treat pSplitPercent as a band size in label units, cap it,
        /// and convert it to a label percentage before calling SplitAndAddNewZones. Returns true
        /// once the leaf is found, and false when it is missing or when it is Lockable in a
        /// template that TemplateRegistry reports as locked.
        /// </summary>
        public bool SplitThisZone(int pZoneNumber, string pSplitType, decimal pSplitPercent, bool pWithMove, string templateName, int pNextZoneOrderNumber, bool SubtractZoneOffset)
        {
            bool bFound = false;

            // Split nodes never match, even though the first child carries the same number, so the
            // search goes down to the leaf.
            if (this.m_ZoneNumber == pZoneNumber && this.m_SplitPercent == 0)
            {
                //Its a locked label/zone
                if (this.Lockable && TemplateRegistry.IsLocked(templateName))
                {
                    bFound = false;
                }
                else
                {
                    // dblZoneOffset becomes the zone's start as a fraction of the label size;
                    // SplitAndAddNewZones uses it to convert between label-relative and
                    // zone-relative percentages.
                    decimal dblZoneOffset = 0.001M;
                    decimal dblCutValue = 0.001M;
                    decimal v = 0.001M;
                    decimal dblCutDivisor;
                    // Picks the divisor: top and bottom bands use the label height, and left and
                    // right bands use the label width; H and V set theirs again below.
                    switch (pSplitType)
                    {
                        case "BB":
                        case "BT":
                        case "MB":
                        case "MT":
                            dblCutDivisor = this.LabelHeightUnits;
                            break;
                        case "BL":
                        case "BR":
                        case "ML":
                        case "MR":
                            dblCutDivisor = this.LabelWidthUnits;
                            break;
                        default:
                            v = (decimal)this.ZoneBeginF.X;
                            dblCutDivisor = this.LabelWidthUnits;
                            break;
                    }

                    // A pSplitType outside these cases splits nothing, yet bFound below is still
                    // set to true.
                    switch (pSplitType)
                    {
                        // Example: label 4 units high and zone starting at Y 1.0 give an offset of
                        // 0.25. With pSplitPercent 60 and SubtractZoneOffset true, the stored
                        // percent is 35 and the line sits at 60 percent of the label, at Y 2.4.
                        case "H":
                            v = (decimal)this.ZoneBeginF.Y;
                            dblCutDivisor = this.LabelHeightUnits;
                            dblZoneOffset = v / dblCutDivisor;
                            SplitAndAddNewZones(pZoneNumber, pSplitType, pSplitPercent, pWithMove, pNextZoneOrderNumber, SubtractZoneOffset, dblZoneOffset);
                            break;

                        case "V":
                            v = (decimal)this.ZoneBeginF.X;
                            dblCutDivisor = this.LabelWidthUnits;
                            dblZoneOffset = v / dblCutDivisor;
                            SplitAndAddNewZones(pZoneNumber, pSplitType, pSplitPercent, pWithMove, pNextZoneOrderNumber, SubtractZoneOffset, dblZoneOffset);
                            break;

                        // Bottom band: the band's share of the zone's own height is capped at 20
                        // percent. Example: a zone from Y 1 to 4 units (3 high) with pSplitPercent
                        // 0.5 gives 16.7, so 0.5 is kept; 1.0 would give 33.3 and be cut to 0.6.
                        case "BB":
                            v = (decimal)this.ZoneBeginF.Y;
                            dblZoneOffset = v / dblCutDivisor;
                            // A zone of zero height in units makes this decimal division throw a
                            // DivideByZeroException.
                            if ((pSplitPercent * 100M / (decimal)(this.ZoneEndF.Y - this.ZoneBeginF.Y)) > 20.0M)
                            {
                                //Its greater then the allowable 20%
                                dblCutValue = ((20.0M * (decimal)(this.ZoneEndF.Y - this.ZoneBeginF.Y)) / 100M);
                            }
                            else
                            {
                                dblCutValue = pSplitPercent;
                            }
                            // Converts to a label percentage: the zone bottom minus the band.
                            // Example: label 400 px and 4 units high, zone ending at 400 px, band
                            // 0.5 gives 100 - 12.5 = 87.5, so the line lands at Y 3.5 and the band
                            // becomes the second child.
                            dblCutValue = (this.ZoneEnd.Y * 100M / this.LabelHeightPixels) - (dblCutValue * 100M / this.LabelHeightUnits);
                            // pWithMove false keeps the content in the first, upper child;
                            // SplitAndAddNewZones then turns the lower band into a Line zone.
                            SplitAndAddNewZones(pZoneNumber, pSplitType, dblCutValue, false, pNextZoneOrderNumber, true, dblZoneOffset);
                            break;

                        // Top band: the same cap applies, but the band is measured down from the
                        // zone top, and pWithMove true sends the content to the lower child,
                        // leaving the upper band to become Line.
                        case "BT":
                            v = (decimal)this.ZoneBeginF.Y;
                            dblZoneOffset = v / dblCutDivisor;
                            if ((pSplitPercent * 100M / (decimal)(this.ZoneEndF.Y - this.ZoneBeginF.Y)) > 20.0M)
                            {
                                //Its greater then the allowable 20%
                                dblCutValue = ((20.0M * (decimal)(this.ZoneEndF.Y - this.ZoneBeginF.Y)) / 100M);
                            }
                            else
                            {
                                dblCutValue = pSplitPercent;
                            }
                            dblCutValue = (this.ZoneBegin.Y * 100M / this.LabelHeightPixels) + (dblCutValue * 100M / this.LabelHeightUnits);
                            SplitAndAddNewZones(pZoneNumber, pSplitType, dblCutValue, true, pNextZoneOrderNumber, true, dblZoneOffset);
                            break;

                        // Right and left bands repeat BB and BT on the X axis, using the zone
                        // width for the cap and the label width for the conversion.
                        case "BR":
                            v = (decimal)this.ZoneBeginF.X;
                            dblZoneOffset = v / dblCutDivisor;
                            if ((pSplitPercent * 100M / (decimal)(this.ZoneEndF.X - this.ZoneBeginF.X)) > 20.0M)
                            {
                                //Its greater then the allowable 20%
                                dblCutValue = ((20.0M * (decimal)(this.ZoneEndF.X - this.ZoneBeginF.X)) / 100M);
                            }
                            else
                            {
                                dblCutValue = pSplitPercent;
                            }
                            dblCutValue = (this.ZoneEnd.X * 100M / this.LabelWidthPixels) - (dblCutValue * 100M / this.LabelWidthUnits);
                            SplitAndAddNewZones(pZoneNumber, pSplitType, dblCutValue, false, pNextZoneOrderNumber, true, dblZoneOffset);
                            break;

                        case "BL":
                            v = (decimal)this.ZoneBeginF.X;
                            dblZoneOffset = v / dblCutDivisor;
                            if ((pSplitPercent * 100M / (decimal)(this.ZoneEndF.X - this.ZoneBeginF.X)) > 20.0M)
                            {
                                //Its greater then the allowable 20%
                                dblCutValue = ((20.0M * (decimal)(this.ZoneEndF.X - this.ZoneBeginF.X)) / 100M);
                            }
                            else
                            {
                                dblCutValue = pSplitPercent;
                            }
                            dblCutValue = (this.ZoneBegin.X * 100M / this.LabelWidthPixels) + (dblCutValue * 100M / this.LabelWidthUnits);
                            SplitAndAddNewZones(pZoneNumber, pSplitType, dblCutValue, true, pNextZoneOrderNumber, true, dblZoneOffset);
                            break;

                        // Makes the same cut as BB, but neither child is turned into a Line zone.
                        case "MB":
                            v = (decimal)this.ZoneBeginF.Y;
                            dblZoneOffset = v / dblCutDivisor;
                            if ((pSplitPercent * 100M / (decimal)(this.ZoneEndF.Y - this.ZoneBeginF.Y)) > 20.0M)
                            {
                                //Its greater then the allowable 20%
                                dblCutValue = ((20.0M * (decimal)(this.ZoneEndF.Y - this.ZoneBeginF.Y)) / 100M);
                            }
                            else
                            {
                                dblCutValue = pSplitPercent;
                            }
                            dblCutValue = (this.ZoneEnd.Y * 100M / this.LabelHeightPixels) - (dblCutValue * 100M / this.LabelHeightUnits);
                            SplitAndAddNewZones(pZoneNumber, pSplitType, dblCutValue, false, pNextZoneOrderNumber, true, dblZoneOffset);
                            break;

                        // Here the 20 percent cap comes from the whole label height, not the
                        // zone's height: with a 4-unit label, any band above 0.8 units becomes
                        // 0.8.
                        case "MT":
                            v = (decimal)this.ZoneBeginF.Y;
                            dblZoneOffset = v / dblCutDivisor;
                            if ((pSplitPercent * 100M / this.LabelHeightUnits) > 20.0M)
                            {
                                //Its greater then the allowable 20%
                                dblCutValue = ((20.0M * this.LabelHeightUnits) / 100M);
                            }
                            else
                            {
                                dblCutValue = pSplitPercent;
                            }
                            dblCutValue = (this.ZoneBegin.Y * 100M / this.LabelHeightPixels) + (dblCutValue * 100M / this.LabelHeightUnits);
                            SplitAndAddNewZones(pZoneNumber, pSplitType, dblCutValue, true, pNextZoneOrderNumber, true, dblZoneOffset);
                            break;

                        // MR and ML mirror MB and MT on the X axis, capped at 20 percent of the
                        // label width.
                        case "MR":
                            v = (decimal)this.ZoneBeginF.X;
                            dblZoneOffset = v / dblCutDivisor;
                            if ((pSplitPercent * 100M / this.LabelWidthUnits) > 20.0M)
                            {
                                //Its greater then the allowable 20%
                                dblCutValue = ((20.0M * this.LabelWidthUnits) / 100M);
                            }
                            else
                            {
                                dblCutValue = pSplitPercent;
                            }
                            dblCutValue = (this.ZoneEnd.X * 100M / this.LabelWidthPixels) - (dblCutValue * 100M / this.LabelWidthUnits);
                            SplitAndAddNewZones(pZoneNumber, pSplitType, dblCutValue, false, pNextZoneOrderNumber, true, dblZoneOffset);
                            break;

                        case "ML":
                            dblZoneOffset = (decimal)this.ZoneBeginF.X / dblCutDivisor;
                            if ((pSplitPercent * 100M / this.LabelWidthUnits) > 20.0M)
                            {
                                //Its greater then the allowable 20%
                                dblCutValue = ((20.0M * this.LabelWidthUnits) / 100M);
                            }
                            else
                            {
                                dblCutValue = pSplitPercent;
                            }
                            dblCutValue = (this.ZoneBegin.X * 100M / this.LabelWidthPixels) + (dblCutValue * 100M / this.LabelWidthUnits);
                            SplitAndAddNewZones(pZoneNumber, pSplitType, dblCutValue, true, pNextZoneOrderNumber, true, dblZoneOffset);
                            break;
                    }
                    bFound = true;
                }
            }
            else if (this.m_ZoneList.Count == 2)
            {
                //We need to wait for a return on true so we do not split more than one zone per command
                bFound = this.m_ZoneList[0].SplitThisZone(pZoneNumber, pSplitType, pSplitPercent, pWithMove, templateName, pNextZoneOrderNumber, SubtractZoneOffset);
                if (!bFound)
                {
                    bFound = this.m_ZoneList[1].SplitThisZone(pZoneNumber, pSplitType, pSplitPercent, pWithMove, templateName, pNextZoneOrderNumber, SubtractZoneOffset);
                }
            }
            return bFound;
        }
        /// <summary>
        /// Turns this leaf into a split node: it sets the H or V type and the percent, records the
        /// split, computes the line and appends two new children whose bounds meet at that line.
        /// pSplitPercent is label-relative when SubtractZoneOffset is true and zone-relative when
        /// it is false; either way dblOtherCut ends up label-relative, because SplitPoints places
        /// the line on the whole label.
        /// </summary>
        private void SplitAndAddNewZones(int pZoneNumber, string pSplitType, decimal pSplitPercent, bool pWithMove, int pNextZoneOrderNumber, bool SubtractZoneOffset, decimal labelToZoneOffset)
        {
            decimal splitdecimalPercent = pSplitPercent;
            decimal dblOtherCut = 0.00M;
            // Set to 1 for BT and BL and to 2 for BB and BR; the matching child is turned into a
            // Line zone below, and 0 leaves both children unchanged.
            int lineChild = 0;
            switch (pSplitType)
            {
                case "V":
                    this.m_SplitType = "V";
                    break;
                case "H":
                    this.m_SplitType = "H";
                    break;
                case "BB":
                    this.m_SplitType = "H";
                    lineChild = 2;
                    break;
                case "BT":
                    this.m_SplitType = "H";
                    lineChild = 1;
                    break;
                case "BR":
                    lineChild = 2;
                    this.m_SplitType = "V";
                    break;
                case "BL":
                    this.m_SplitType = "V";
                    lineChild = 1;
                    break;
                case "MB":
                    this.m_SplitType = "H";
                    break;
                case "MT":
                    this.m_SplitType = "H";
                    break;
                case "MR":
                    this.m_SplitType = "V";
                    break;
                case "ML":
                    this.m_SplitType = "V";
                    break;
                default:
                    this.m_SplitType = pSplitType;
                    break;
            }
            m_SplitZoneNumber = pZoneNumber;
            // Label-relative input: the stored percent drops the zone offset. Example: zone offset
            // 0.25 and pSplitPercent 87.5 store 62.5 and place the line at 87.5.
            if (SubtractZoneOffset)
            {
                splitdecimalPercent = pSplitPercent - (labelToZoneOffset * 100);
                m_SplitString = String.Format("{0}{1}{2:0.###}", pZoneNumber.ToString(), m_SplitType, splitdecimalPercent.ToString("N3"));
                m_SplitPercent = splitdecimalPercent;
                dblOtherCut = pSplitPercent;
            }
            else
            {
                // Zone-relative input: the percent is stored as given, and the offset is added
                // back to place the line. Example: 35 with offset 0.25 stores 35 and places the
                // line at 60.
                splitdecimalPercent = pSplitPercent + (labelToZoneOffset * 100);
                m_SplitString = String.Format("{0}{1}{2:0.###}", pZoneNumber.ToString(), m_SplitType, pSplitPercent.ToString("N3"));
                m_SplitPercent = pSplitPercent;
                dblOtherCut = splitdecimalPercent;
            }
            //quick undo what we did...
            Operation zOP = new Operation("S", this.Order, "", m_SplitString, pWithMove.ToString());
            this.opstak.Push(zOP);
            // SplitPoints keeps its results in static fields that the next call overwrites, so
            // each result is read straight after its own call, pixels first and then units.
            SplitPoints.CalcSplitPoints(this.LabelWidthPixels, this.LabelHeightPixels, this.ZoneBegin, this.ZoneEnd, m_SplitType, dblOtherCut);
            this.LineBegin = SplitPoints.lineBegin;
            this.LineEnd = SplitPoints.lineEnd;
            SplitPoints.CalcSplitPoints(this.LabelWidthUnits, this.LabelHeightUnits, this.ZoneBeginF, this.ZoneEndF, m_SplitType, dblOtherCut);
            this.LineBeginF = SplitPoints.lineBeginF;
            this.LineEndF = SplitPoints.lineEndF;

            //  ORDER 1: zone1Order, zone2Order, parentOrder()
            Zone zone1 = new Zone();
            // The caller must leave both pNextZoneOrderNumber and the value after it unused,
            // because the second child takes the next one.
            zone1.Order = pNextZoneOrderNumber;
            zone1.ParentOrder = this.Order;
            zone1.ZoneType = "Text";
            zone1.ZoneContent = "[eot]";
            zone1.ZoneContentSt = "0";
            // The first child keeps this node's number, and the second takes that number plus one.
            zone1.ZoneNumber = this.m_ZoneNumber;
            zone1.SplitZoneNumber = this.m_ZoneNumber;
            zone1.ZoneBegin = this.ZoneBegin;
            zone1.ZoneEnd = this.LineEnd;
            zone1.ZoneBeginF = this.ZoneBeginF;
            zone1.ZoneEndF = this.LineEndF;
            zone1.LabelWidthPixels = this.LabelWidthPixels;
            zone1.LabelHeightPixels = this.LabelHeightPixels;
            zone1.LabelWidthUnits = this.LabelWidthUnits;
            zone1.LabelHeightUnits = this.LabelHeightUnits;
            foreach (object o in m_ZoneLabel_List)
                zone1.ZoneLabel_List.Add(o);
            //COPY DATA...
            if (pWithMove == false)
            {
                // The lock, header and image flags travel with the content. The child that does
                // not receive content keeps false for all three and the default Text type with
                // "[eot]".
                zone1.Lockable = this.Lockable;
                zone1.Header = this.Header;
                zone1.Image = this.Image;
                zone1.ZoneContent = this.ZoneContent;
                zone1.ZoneContentHa = this.ZoneContentHa;
                zone1.ZoneContentSt = this.ZoneContentSt;
                zone1.ZoneContentVa = this.ZoneContentVa;
                zone1.ZoneContentRot = this.ZoneContentRot;
                foreach (object o in m_ZoneContent_List)
                    zone1.ZoneContent_List.Add(o);
                zone1.ZoneType = this.ZoneType;
            }
            else   // we're splitting then moving contents down/right... so zone1 (top/left) should be empty...
            {
                foreach (object o in m_ZoneContent_List)
                {
                    // The nulls keep the empty child's content list as long as this node's list,
                    // so indexes still pair with the labels.
                    zone1.ZoneContent_List.Add(null);
                }
            }
            // The T record is pushed after the S record, so it sits above it on opstak; its old
            // value is the type zone1 has at this point.
            if (lineChild == 1)
            {
                Operation zT = new Operation("T", zone1.Order, zone1.ZoneType, "Line", "");
                this.opstak.Push(zT);
                zone1.ZoneType = "Line";
            }
            // A nonzero m_Zone1Order is what ResplitChildren reads as a split node.
            this.m_Zone1Order = zone1.Order;
            // Sharing the same stack object means the children's later changes are recorded
            // alongside this node's changes.
            zone1.opstak = this.opstak;
            this.m_ZoneList.Add(zone1);

            // ORDER 2: zone1Order, zone2Order, parentOrder()
            Zone zone2 = new Zone();
            zone2.Order = zone1.Order + 1;
            zone2.ParentOrder = this.Order;
            zone2.ZoneType = "Text";
            zone2.ZoneContent = "[eot]";
            zone2.ZoneContentSt = "0";
            zone2.ZoneNumber = this.m_ZoneNumber + 1;
            zone2.SplitZoneNumber = this.m_ZoneNumber + 1;
            zone2.ZoneBegin = this.LineBegin;
            zone2.ZoneEnd = this.ZoneEnd;
            zone2.ZoneBeginF = this.LineBeginF;
            zone2.ZoneEndF = this.ZoneEndF;
            zone2.LabelWidthPixels = this.LabelWidthPixels;
            zone2.LabelHeightPixels = this.LabelHeightPixels;
            zone2.LabelWidthUnits = this.LabelWidthUnits;
            zone2.LabelHeightUnits = this.LabelHeightUnits;
            foreach (object o in m_ZoneLabel_List)
                zone2.ZoneLabel_List.Add(o);
            if (pWithMove == false)
            {
                foreach (object o in m_ZoneContent_List)
                    zone2.ZoneContent_List.Add(null);
            }
            else
            {
                zone2.Lockable = this.Lockable;
                zone2.Header = this.Header;
                zone2.Image = this.Image;
                zone2.ZoneContent = this.ZoneContent;
                zone2.ZoneContentHa = this.ZoneContentHa;
                zone2.ZoneContentSt = this.ZoneContentSt;
                zone2.ZoneContentVa = this.ZoneContentVa;
                zone2.ZoneContentRot = this.ZoneContentRot;
                foreach (object o in m_ZoneContent_List)
                    zone2.ZoneContent_List.Add(o);
                zone2.ZoneType = this.ZoneType;
            }
            // BB and BR turn the second child, the lower or right one, into a Line zone.
            if (lineChild == 2)
            {
                Operation zT = new Operation("T", zone2.Order, zone2.ZoneType, "Line", "");
                this.opstak.Push(zT);
                zone2.ZoneType = "Line";
            }
            this.m_Zone2Order = zone2.Order;
            zone2.opstak = this.opstak;
            this.m_ZoneList.Add(zone2);
        }
        /// <summary>
        /// Finds the node with this order, split or not, and removes its split, discarding both
        /// children and everything beneath them. Returns that node, or null when no order matches.
        /// The recorded S operation carries the current split string as both values, with move as
        /// text.
        /// </summary>
        public Zone UndoZoneSplitByOrder(int order, bool move)
        {
            Zone theZone = null;
            if (this.m_Order == order)
            {
                Operation zOP = new Operation("S", m_Order, m_SplitString, m_SplitString, move.ToString());
                this.opstak.Push(zOP);
                // Clearing the list and zeroing the percent together turn the node back into a
                // leaf for every lookup that tests either field.
                this.m_ZoneList.Clear();
                this.m_Zone1Order = 0;
                this.m_Zone2Order = 0;
                this.m_SplitPercent = 0.000M;
                this.m_SplitString = String.Empty;
                this.m_SplitType = String.Empty;
                this.m_LineBegin = new Point(0, 0);
                this.m_LineEnd = new Point(0, 0);
                this.m_LineBeginF = new PointF(0, 0);
                this.m_LineEndF = new PointF(0, 0);
                theZone = this;
            }
            else   // this.zone not in the tree, try its children...
            {
                if (this.m_ZoneList.Count == 2)
                {
                    theZone = this.m_ZoneList[0].UndoZoneSplitByOrder(order, move);
                    if (theZone == null)
                    {
                        theZone = this.m_ZoneList[1].UndoZoneSplitByOrder(order, move);
                    }
                }
            }
            return (theZone);
        }
        /// <summary>
        /// Sets the lock flag on the leaf with this order and returns it, or returns null if no
        /// leaf matches. An L record is pushed only when the value changes, so setting the same
        /// value records nothing.
        /// </summary>
        public Zone UpdateZoneLockByOrder(int order, bool lockable)
        {
            Zone theZone = null;
            if (this.m_SplitPercent == 0 && this.m_Order == order)
            {
                if (this.Lockable != lockable)
                {
                    Operation o = new Operation("L", this.Order, this.Lockable.ToString(), lockable.ToString(), "");
                    this.opstak.Push(o);
                }
                this.Lockable = lockable;
                theZone = this;
            }
            else   // this.zone not in the tree, try its children...
            {
                if (this.m_ZoneList.Count == 2)
                {
                    theZone = this.m_ZoneList[0].UpdateZoneLockByOrder(order, lockable);
                    if (theZone == null)
                    {
                        theZone = this.m_ZoneList[1].UpdateZoneLockByOrder(order, lockable);
                    }
                }
            }
            return (theZone);
        }
        /// <summary>
        /// Sets the header flag on the matching leaf; unlike the lock update, an H record is pushed
        /// even when the value is unchanged.
        /// </summary>
        public Zone UpdateZoneHeaderByOrder(int order, bool header)
        {
            Zone theZone = null;
            if (this.m_SplitPercent == 0 && this.m_Order == order)
            {
                Operation o = new Operation("H", this.Order, this.Header.ToString(), header.ToString(), "");
                this.opstak.Push(o);
                this.Header = header;
                theZone = this;
            }
            else   // this.zone not in the tree, try its children...
            {
                if (this.m_ZoneList.Count == 2)
                {
                    theZone = this.m_ZoneList[0].UpdateZoneHeaderByOrder(order, header);
                    if (theZone == null)
                    {
                        theZone = this.m_ZoneList[1].UpdateZoneHeaderByOrder(order, header);
                    }
                }
            }
            return (theZone);
        }
        public Zone UpdateZoneImageByOrder(int order, bool image)
        {
            Zone theZone = null;
            if (this.m_SplitPercent == 0 && this.m_Order == order)
            {
                Operation o = new Operation("I", this.Order, this.Image.ToString(), image.ToString(), "");
                this.opstak.Push(o);
                this.Image = image;
                theZone = this;
            }
            else   // this.zone not in the tree, try its children...
            {
                if (this.m_ZoneList.Count == 2)
                {
                    theZone = this.m_ZoneList[0].UpdateZoneImageByOrder(order, image);
                    if (theZone == null)
                    {
                        theZone = this.m_ZoneList[1].UpdateZoneImageByOrder(order, image);
                    }
                }
            }
            return (theZone);
        }
        /// <summary>
        /// Changes the type of the matching leaf; as in the lock update, the T record is pushed
        /// only when the type differs.
        /// </summary>
        public Zone UpdateZoneTypeByOrder(int order, string pType)
        {
            Zone theZone = null;
            if (this.m_SplitPercent == 0 && this.m_Order == order)
            {
                if (this.ZoneType != pType)
                {
                    Operation o = new Operation("T", this.Order, this.ZoneType, pType, "");
                    this.opstak.Push(o);
                }
                this.ZoneType = pType;
                theZone = this;
            }
            else   // this.zone not in the tree, try its children...
            {
                if (this.m_ZoneList.Count == 2)
                {
                    theZone = this.m_ZoneList[0].UpdateZoneTypeByOrder(order, pType);
                    if (theZone == null)
                    {
                        theZone = this.m_ZoneList[1].UpdateZoneTypeByOrder(order, pType);
                    }
                }
            }
            return (theZone);
        }
        /// <summary>
        /// Replaces the matching leaf's content and its four layout strings, always pushing a C
        /// record.
        /// </summary>
        public Zone UpdateZoneContentByOrder(int order, string ha, string st, string va, string rot, string data)
        {
            Zone theZone = null;
            if (this.m_SplitPercent == 0 && this.m_Order == order)
            {
                // The old and new values are each packed as ha;st;va;rot;data, so the defaults a
                // new child gets (st "0", data "[eot]", the rest empty) pack as ";0;;;[eot]".
                Operation o = new Operation("C", this.Order, 
                    this.ZoneContentHa + ";" + this.ZoneContentSt + ";" + this.ZoneContentVa + ";" + this.ZoneContentRot + ";" + this.ZoneContent,
                    ha + ";" + st + ";" + va + ";" + rot + ";" + data, "");
                this.opstak.Push(o);
                this.ZoneContent = data;
                this.ZoneContentHa = ha;
                this.ZoneContentSt = st;
                this.ZoneContentVa = va;
                this.ZoneContentRot = rot;
                theZone = this;
            }
            else   // this.zone not in the tree, try its children...
            {
                if (this.m_ZoneList.Count == 2)
                {
                    theZone = this.m_ZoneList[0].UpdateZoneContentByOrder(order, ha, st, va, rot, data);
                    if (theZone == null)
                    {
                        theZone = this.m_ZoneList[1].UpdateZoneContentByOrder(order, ha, st, va, rot, data);
                    }
                }
            }
            return (theZone);
        }
        /// <summary>
        /// Appends a label and its content to the matching leaf's two lists, keeping them the same
        /// length; nothing is pushed onto opstak.
        /// </summary>
        public Zone UpdateZoneContentListByOrder(int order, Object label, Object content)
        {
            Zone theZone = null;
            if (this.m_SplitPercent == 0 && this.m_Order == order)
            {
                m_ZoneLabel_List.Add(label);
                m_ZoneContent_List.Add(content);
                theZone = this;
            }
            else   // this.zone not in the tree, try its children...
            {
                if (this.m_ZoneList.Count == 2)
                {
                    theZone = this.m_ZoneList[0].UpdateZoneContentListByOrder(order, label, content);
                    if (theZone == null)
                    {
                        theZone = this.m_ZoneList[1].UpdateZoneContentListByOrder(order, label, content);
                    }
                }
            }
            return (theZone);
        }
        /// <summary>
        /// Short debug text with the split number, zone number, order, parent order and split
        /// string.
        /// </summary>
        public override string ToString()
        {
            return (String.Format("sz={0}, z={1}, o={2}, po={3}, ss={4}",
                this.SplitZoneNumber.ToString(), this.ZoneNumber.ToString(), this.Order.ToString(), this.ParentOrder.ToString(), this.m_SplitString));
        }
        #endregion
    }
}
