/*
 * Holds the root of a binary tree of zones for one template and edits it. Zones can be split
 * vertically or horizontally or carved into border and margin strips, and the whole layout can be
 * saved as, and rebuilt from, a semicolon-separated split string. Lookups by zone number are
 * turned into node orders through a recap list of all zones, and the base class's order-based
 * update methods make the change. Every split first raises the numbers of later zones, then asks
 * the child subtrees or the root itself to split, and lowers them again if the split fails. Border
 * and margin groups push begin and end markers onto the operation stack around their splits.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace TemplateUtility
{
    class LabelZone : Zone
    {
        public Stack<Operation> m_OperationsStack = new Stack<Operation>();
        public Stack<Operation> m_OperationsUndoStack = new Stack<Operation>();
        /// <summary>
        /// When this is false, a successful split leaves m_OperationsUndoStack intact instead of
        /// clearing it.
        /// </summary>
        public bool m_allowClearUndoStack = true;

        public LabelZone()
        {
            // The inherited opstak now refers to the same stack object, so anything pushed through
            // it appears in m_OperationsStack.
            opstak = m_OperationsStack;
        }

        /// <summary>
        /// Returns all zone objects.
        /// </summary>
        /// <returns>list of zone objects.</returns>
        public List<Zone> GetAllZoneRecaps()
        {
            return GetZoneRecap();
        }

        /// <summary>
        /// Updates the lock setting on a zone object given a zone number.
        /// </summary>
        /// <param name="zone">zone number</param>
        /// <param name="locked">lock setting</param>
        /// <returns>zone object</returns>
        public Zone UpdateZoneLockByZoneNumber(int zone, bool locked)
        {
            // A zone number that is not found as a leaf yields order -1, which is passed unchanged
            // to the order-based update; the header, image, type and content variants below follow
            // the same pattern.
            int order = GetOrderByZone(zone);
            return UpdateZoneLockByOrder(order, locked);
        }

        public Zone UpdateZoneHeaderByZoneNumber(int zone, bool header)
        {
            int order = GetOrderByZone(zone);
            return UpdateZoneHeaderByOrder(order, header);
        }

        public Zone UpdateZoneImageByZoneNumber(int zone, bool image)
        {
            int order = GetOrderByZone(zone);
            return UpdateZoneImageByOrder(order, image);
        }

        /// <summary>
        /// Updates the type of a zone object given a zone number.
        /// </summary>
        /// <param name="zone">zone number</param>
        /// <param name="type">zone type</param>
        /// <returns>zone object</returns>
        public Zone UpdateZoneTypeByZoneNumber(int zone, string type)
        {
            int order = GetOrderByZone(zone);
            return UpdateZoneTypeByOrder(order, type);
        }

        /// <summary>
        /// Updates the content of a zone object given a zone number,
        /// </summary>
        /// <param name="zone">zone number</param>
        /// <param name="ha">horizontal alignment</param>
        /// <param name="st">start type</param>
        /// <param name="va">vertical alignment</param>
        /// <param name="rot">rotation</param>
        /// <param name="data">data string</param>
        /// <returns>zone object</returns>
        public Zone UpdateZoneContentByZoneNumber(int zone, string ha, string st, string va, string rot, string data)
        {
            int order = GetOrderByZone(zone);
            return UpdateZoneContentByOrder(order, ha, st, va, rot, data);
        }

        public Zone UpdateZoneContentListByZoneNumber(int zone, object label, object content)
        {
            int order = GetOrderByZone(zone);
            return UpdateZoneContentListByOrder(order, label, content);
        }

        /// <summary>
        /// Gets the node order by zone number
        /// </summary>
        /// <param name="zone">zone number</param>
        /// <returns>node order, -1 if not found</returns>
        public int GetOrderByZone(int zone)
        {
            int order = -1;
            List<Zone> zones = GetAllZoneRecaps();
            // Only leaf zones count: a zone whose LineEnd.X is 0 is taken as unsplit, so split
            // nodes carrying the same number are skipped, and the first match wins.
            foreach (Zone Z in zones)
            {
                if (Z.ZoneNumber == zone)
                {
                    if (Z.LineEnd.X == 0)// *** leaf node ***
                    {
                        order = Z.Order;
                        break;
                    }
                }
            }
            return order;
        }

        public string GetSplitStrings()
        {
            string splitStrings = String.Empty;
            List<Zone> zones = GetAllZoneRecaps();
            // Ordering by Zone1Order fixes the sequence in which the pieces appear, which is the
            // sequence in which LoadString later applies them.
            zones.Sort(
                delegate(Zone z1, Zone z2)
                {
                    return (z1.Zone1Order).CompareTo(z2.Zone1Order);
                }
            );
            foreach (Zone Z in zones)
            {
                if (Z.SplitString.Length > 0)
                    splitStrings += Z.SplitString + ";";
            }
            if (splitStrings.EndsWith(";"))
            {
                splitStrings = splitStrings.Substring(0, splitStrings.Length - 1);
            }
            // Collapses the doubled separator left when a SplitString itself ends in a semicolon:
            // for example "0V0.5;" and "1H0.3" join to "0V0.5;;1H0.3", which becomes
            // "0V0.5;1H0.3".
            splitStrings = splitStrings.Replace(";;", ";");
            return splitStrings;
        }

        public bool LoadString(string pSplitString, string templateName)
        {
            bool success = true;
            bool performed = false;
            bool first = true;
            
            // The tree and the template's order counter are reset before the early return, so an
            // empty string leaves an unsplit root and reports success.
            ClearTree(templateName);

            if (pSplitString.Length == 0)
                return true;

            // *** single split ***
            string[] strs;
            char t;
            int next;
            string[] splitStrings = pSplitString.Split(';');
            bool subtract = false;
            foreach (string str in splitStrings)
            {
                // Each nonempty piece must hold V or H between a zone number and a decimal split
                // value. For example, "2H0.25" splits zone 2 horizontally at 0.25. A piece with
                // neither letter has no value after Split to parse.
                if (str.Contains("V")) t = 'V';
                else t = 'H';
                strs = str.Split(t);
                next = TemplateRegistry.GetNextOrder(templateName);
                if (first)
                {
                    // The first piece splits the root itself with a freshly fetched order, because
                    // the tree is empty after ClearTree; later pieces go through SplitZone, which
                    // also renumbers zones and may clear the undo stack.
                    if (strs[0].Length > 0)
                        performed = SplitThisZone(Convert.ToInt32(strs[0]), t.ToString(), Convert.ToDecimal(strs[1]), false, templateName, next, subtract);
                    // *** no matching zone number found ***
                    if (performed == false)
                        success = false;
                    first = false;
                }
                else
                {
                    // An empty piece skips the split and leaves performed at the previous piece's
                    // result; any failed piece makes the overall result false, but the remaining
                    // pieces are still applied.
                    if (strs[0].Length > 0)
                        performed = SplitZone(Convert.ToInt32(strs[0]), t.ToString(), Convert.ToDecimal(strs[1]), false, templateName, subtract, null);
                    // *** no matching zone number found ***
                    if (performed == false)
                        success = false;
                }
            }
            return success;
        }

        public bool SplitZone(System.Drawing.Point pCursor, String pSplitType, Decimal pSplitPercent, bool withMove, string templateName, Decimal[] borders)
        {
            bool success = false;
            // FindZoneByCursor returns -1 when no zone is under the point, and the split is then
            // skipped with false.
            int zoneNumber = FindZoneByCursor(pCursor);
            if (zoneNumber > -1)
                success = SplitZone(zoneNumber, pSplitType, pSplitPercent, withMove, templateName, true, borders);
            return success;
        }

        public bool SplitZone(int pZoneNumber, string pSplitType, Decimal pSplitPercent, bool withMove, string templateName, Decimal[] borders)
        {
            // This overload always subtracts the zone offset; LoadString calls the seven-argument
            // form to turn that off.
            return SplitZone(pZoneNumber, pSplitType, pSplitPercent, withMove, templateName, true, borders);
        }

        /// <summary>
        /// Given a zone number and a split type, find the zone and zooms it into the 2 desired sized.
        /// Usually the 1st zone is left (vertical split) and top (horizontal split).
        /// Please note that zones must start with zone 0.
        /// </summary>
        /// <param name="pZoneNumber">zone to zoom into</param>
        /// <param name="pSplitType">split type, V or H</param>
        /// <param name="pSplitPercent">percent split, default = 0.50;</param>
        /// <param name="withMove">true will move contol points even if they can't be split</param>
        /// <param name="templateName">template name</param>
        /// <returns>True if executed, else false</returns>
        public bool SplitZone(int pZoneNumber, string pSplitType, Decimal pSplitPercent, bool withMove, string templateName, bool SubtractZoneOffset, Decimal[] borders)
        {
            bool success = false;
            if ((pSplitType == "V") || (pSplitType == "H"))
            {

                // Zones numbered above pZoneNumber are raised by one before the split, and
                // DecreaseZoneNumbers reverses that if the split fails.
                IncreaseZoneNumbers(pZoneNumber);
                success = SplitZoneByNumber(pZoneNumber, pSplitType, pSplitPercent, withMove, templateName, SubtractZoneOffset);
                if (success)
                {
                    if (m_allowClearUndoStack)
                        m_OperationsUndoStack.Clear();
                }
                else
                {
                    // *** undo the increase ***
                    DecreaseZoneNumbers(pZoneNumber);
                }
            }
            else
            {
                int count = 0;
                // Border and margin groups allocate their order numbers up front, two per split,
                // so successive splits get next, next + 2, next + 4 and next + 6. next2 keeps the
                // first value to tag the begin and end markers.
                int next = TemplateRegistry.GetNextOrder(templateName);
                int next2 = next;
                int count2 = 0;
                if (pSplitType == "B")
                {
                    Decimal top = pSplitPercent;
                    Decimal bottom = pSplitPercent;
                    Decimal left = pSplitPercent;
                    Decimal right = pSplitPercent;
                    // borders is read as top, bottom, left, right, and without it every side uses
                    // pSplitPercent; a side of zero or less is skipped.
                    if (borders != null)
                    {
                        top = borders[0];
                        bottom = borders[1];
                        left = borders[2];
                        right = borders[3];
                    }
                    Operation op = new Operation("B", next2, "", "", "begin");
                    m_OperationsStack.Push(op);
                    if (bottom > 0)
                    {
                        IncreaseZoneNumbers(pZoneNumber);
                        success = SplitZoneByNumber(pZoneNumber, "BB", bottom, withMove, templateName, next, SubtractZoneOffset);
                        count++;
                        next += 2;
                    }
                    if (top > 0)
                    {
                        IncreaseZoneNumbers(pZoneNumber);
                        // success is overwritten by each side split, so the group reports the
                        // result of the last side performed. If no side is positive, success stays
                        // false, count stays 0, and only the begin and end markers are pushed.
                        success = SplitZoneByNumber(pZoneNumber, "BT", top, withMove, templateName, next, SubtractZoneOffset);
                        count++;
                        next += 2;
                        // The later splits target pZoneNumber + count2, which is one higher once
                        // the BT split has run. With zone 2 and all four sides positive, the
                        // splits go to zones 2, 2, 3 and 3.
                        count2++;
                    }
                    if (right > 0)
                    {
                        IncreaseZoneNumbers(pZoneNumber + count2);
                        success = SplitZoneByNumber(pZoneNumber + count2, "BR", right, withMove, templateName, next, SubtractZoneOffset);
                        count++;
                        next += 2;
                    }
                    if (left > 0)
                    {
                        IncreaseZoneNumbers(pZoneNumber + count2);
                        success = SplitZoneByNumber(pZoneNumber + count2, "BL", left, withMove, templateName, next, SubtractZoneOffset);
                        count++;
                    }
                    op = new Operation("B", next2, "", "", "end");
                    m_OperationsStack.Push(op);
                }
                else
                {
                    bool tempSuccess;
                    Operation op;
                    // Margin mode applies the same value to all four sides: two splits on
                    // pZoneNumber, then two on pZoneNumber + 1.
                    if (pSplitPercent > 0)
                    {
                        op = new Operation("B", next2, "", "", "begin");
                        m_OperationsStack.Push(op);
                        IncreaseZoneNumbers(pZoneNumber);
                        tempSuccess = SplitZoneByNumber(pZoneNumber, "MB", pSplitPercent, withMove, templateName, next, SubtractZoneOffset);

                        // success starts as the MB result and can only be lowered afterwards, by a
                        // failing MT, MR or ML split.
                        success = tempSuccess;
                        count++;
                        next += 2;
                        IncreaseZoneNumbers(pZoneNumber);
                        tempSuccess = SplitZoneByNumber(pZoneNumber, "MT", pSplitPercent, withMove, templateName, next, SubtractZoneOffset);
                        if (!tempSuccess)
                        {
                            success = tempSuccess;
                        }
                        count++;
                        next += 2;
                        IncreaseZoneNumbers(pZoneNumber + 1);
                        tempSuccess = SplitZoneByNumber(pZoneNumber + 1, "MR", pSplitPercent, withMove, templateName, next, SubtractZoneOffset);
                        if (!tempSuccess)
                        {
                            success = tempSuccess;
                        }
                        count++;
                        next += 2;
                        IncreaseZoneNumbers(pZoneNumber + 1);
                        tempSuccess = SplitZoneByNumber(pZoneNumber + 1, "ML", pSplitPercent, withMove, templateName, next, SubtractZoneOffset);
                        if (!tempSuccess)
                        {
                            success = tempSuccess;
                        }
                        count++;
                    }
                    op = new Operation("B", next2, "", "", "end");
                    m_OperationsStack.Push(op);
                }
                if (success)
                {
                    if (m_allowClearUndoStack)
                        m_OperationsUndoStack.Clear();
                }
                else
                {
                    // On failure the renumbering is reversed with one DecreaseZoneNumbers call per
                    // split attempted, matching the IncreaseZoneNumbers call made before each.
                    for (int index = 0; index <= count - 1; index++)
                    {
                        // *** undo the increase ***
                        DecreaseZoneNumbers(pZoneNumber);
                    }
                }
            }
            return success;
        }

        private void ClearTree(string templateName)
        {
            // Returns the root to an unsplit state and restarts the template's order numbering.
            SplitPercent = 0;
            SplitType = String.Empty;
            SplitString = String.Empty;
            Zone1Order = 0;
            Zone2Order = 0;

            ZoneList.Clear();
            TemplateRegistry.ResetOrders(templateName);
        }

        /// <summary>
        /// Decrease the zone numbers for all zones greater than pZoneNumber by one.
        /// </summary>
        /// <param name="pZoneNumber">zone number</param>
        private void DecreaseZoneNumbers(int pZoneNumber)
        {
            // Renumbering reaches only the zones inside the two child subtrees; an unsplit root
            // has no children and is left unchanged.
            if (ZoneList.Count == 2)
            {
                ZoneList[0].Decrease(pZoneNumber);
                ZoneList[1].Decrease(pZoneNumber);
            }
        }

        /// <summary>
        /// Delete a node by an order.
        /// </summary>
        /// <param name="pOrder">order to delete</param>
        /// <returns>formatted zone string</returns>
        private String Delete(int pOrder)
        {
            string returnvalue = string.Empty;
            if (ZoneList.Count == 2)
            {
                // The first subtree is searched before the second, and an empty result means the
                // order was not found there.
                returnvalue = ZoneList[0].DeleteZone(pOrder);
                if (returnvalue == string.Empty)
                    returnvalue = ZoneList[1].DeleteZone(pOrder);
                // *** delete head node *** clear 
                if ((returnvalue == string.Empty) && (pOrder == 1) && (SplitPercent > 0))
                {
                    // Order 1 with a nonzero split percent is treated as the root's own split: the
                    // children are dropped, the root's geometry is zeroed, and its former
                    // SplitString is returned.
                    ZoneList.Clear();
                    SplitPercent = 0;
                    SplitType = String.Empty;
                    Zone1Order = 0;
                    Zone2Order = 0;
                    LineBegin = new Point(0, 0);
                    LineEnd = new Point(0, 0);
                    LineBeginF = new PointF(0.0f, 0.0f);
                    LineEndF = new PointF(0.0f, 0.0f);
                    returnvalue = SplitString;
                    SplitString = String.Empty;
                }
            }
            return returnvalue;
        }

        /// <summary>
        /// Returns the 0-index zone number given the cursor point.
        /// </summary>
        /// <param name="cursor">cursor point</param>
        /// <returns>0-index zone number</returns>
        private int FindZoneByCursor(Point cursor)
        {
            return GetZoneNumberByCursor(cursor);
        }

        /// <summary>
        /// Increase the zone numbers for all zones greater than pZoneNumber by one.
        /// </summary>
        /// <param name="pZoneNumber">zone number</param>
        private void IncreaseZoneNumbers(int pZoneNumber)
        {
            // As with DecreaseZoneNumbers, this acts only when the root has two children.
            if (ZoneList.Count == 2)
            {
                ZoneList[0].Increase(pZoneNumber);
                ZoneList[1].Increase(pZoneNumber);
            }
        }

        private bool SplitZoneByNumber(int pZoneNumber, string pSplitType, Decimal pSplitPercent, bool pWithMove, string templateName, bool SubtractZoneOffset)
        {
            // Fetches the template's next free order when the caller has not reserved one.
            int next = TemplateRegistry.GetNextOrder(templateName);
            return SplitZoneByNumber(pZoneNumber, pSplitType, pSplitPercent, pWithMove, templateName, next, SubtractZoneOffset);
        }

        /// <summary>
        /// Given a zone number and a split type, find the zone and zooms it into the 2 desired sized.
        /// Usually the 1st zone is left (vertical split) and top (horizontal split).
        /// Please note that zones must start with zone 0.
        /// </summary>
        /// <param name="pZoneNumber">zone number, 0-index</param>
        /// <param name="pSplitType">split type, V or H</param>
        /// <param name="pSplitPercent">percent split, default = 0.50;</param>
        /// <param name="pWithMove">true will move contol points even if they can't be split</param>
        /// <param name="templateName">template name</param>
        /// <returns>True if executed, else false</returns>
        private bool SplitZoneByNumber(int pZoneNumber, string pSplitType, Decimal pSplitPercent, bool pWithMove, string templateName, int pNextZoneOrderNumber, bool SubtractZoneOffset)
        {
            bool success = false;
            // A split root hands the request to its first child, then to the second if the first
            // did not split the zone; an unsplit root splits itself.
            if (ZoneList.Count == 2)
            {

                success = ZoneList[0].SplitThisZone(pZoneNumber, pSplitType, pSplitPercent, pWithMove,
                                            templateName, pNextZoneOrderNumber, SubtractZoneOffset);
                if (!success)
                {
                    success = ZoneList[1].SplitThisZone(pZoneNumber, pSplitType, pSplitPercent, pWithMove,
                                                templateName, pNextZoneOrderNumber, SubtractZoneOffset);
                }
            }
            else
            {
                success = SplitThisZone(pZoneNumber, pSplitType, pSplitPercent, pWithMove,
                                        templateName, pNextZoneOrderNumber, SubtractZoneOffset);
            }

            return success;
        }
    }
}
