/*
 * Converts a split percentage measured on the whole label into the two end points of a split line,
 * once in pixels and once in label units. Results are left in static fields that each call
 * overwrites, so a caller reads them straight after the matching call.
 */
using System;
using System.Drawing;

namespace TemplateUtility
{
    partial class Zone
    {
        /// <summary>
        /// Nested in Zone and private, so only Zone can reach it.
        /// </summary>
        private static class SplitPoints
        {
            public static string splitType = String.Empty;
            public static Point lineBegin = new Point(0, 0);
            public static Point lineEnd = new Point(0, 0);
            public static PointF lineBeginF = new PointF(0, 0);
            public static PointF lineEndF = new PointF(0, 0);
            /// <summary>
            /// Any split other than "V" is treated as horizontal. For V, the line's X is the
            /// percentage of the label width and the Y ends come from begin and end; for H the
            /// roles swap. Example: a label 400 px wide at 87.5 percent gives X 350.
            /// </summary>
            public static void CalcSplitPoints(int labelWidth, int labelHeight, Point begin, Point end, string split, decimal percent)
            {
                splitType = split;
                if (split == "V")
                {
                    lineBegin = VerticalSplitBegin(labelWidth, begin, percent);
                    lineEnd = VerticalSplitEnd(labelWidth, end, percent);
                }
                else
                {
                    lineBegin = HorizontalSplitBegin(labelHeight, begin, percent);
                    lineEnd = HorizontalSplitEnd(labelHeight, end, percent);
                }
            }
            /// <summary>
            /// Unit version of the method above; only the F fields change, so the pixel results
            /// from the other overload stay intact.
            /// </summary>
            public static void CalcSplitPoints(decimal labelWidth, decimal labelHeight, PointF begin, PointF end, string split, decimal percent)
            {
                splitType = split;
                if (split == "V")
                {
                    lineBeginF = VerticalSplitBegin(labelWidth, begin, percent);
                    lineEndF = VerticalSplitEnd(labelWidth, end, percent);
                }
                else
                {
                    lineBeginF = HorizontalSplitBegin(labelHeight, begin, percent);
                    lineEndF = HorizontalSplitEnd(labelHeight, end, percent);
                }
            }
            private static Point VerticalSplitBegin(int labelWidth, Point begin, decimal percent)
            {
                Point begin2 = new Point();
                // Convert.ToInt32 rounds a decimal to the nearest integer with halves going to
                // even, so 400 * 0.30125 = 120.5 gives 120.
                begin2.X = Convert.ToInt32(labelWidth * (percent / 100M));
                begin2.Y = begin.Y;
                return (begin2);
            }
            private static Point VerticalSplitEnd(int labelWidth, Point end, decimal percent)
            {
                Point end2 = new Point();
                end2.X = Convert.ToInt32(labelWidth * (percent / 100M));
                end2.Y = end.Y;
                return (end2);
            }
            /// <summary>
            /// Horizontal lines keep the zone's X ends and take their Y from the label height.
            /// </summary>
            private static Point HorizontalSplitBegin(int labelHeight, Point begin, decimal percent)
            {
                Point begin2 = new Point();
                begin2.X = begin.X;
                begin2.Y = Convert.ToInt32(labelHeight * (percent / 100M));
                return (begin2);
            }
            private static Point HorizontalSplitEnd(int labelHeight, Point end, decimal percent)
            {
                Point end2 = new Point();
                end2.X = end.X;
                end2.Y = Convert.ToInt32(labelHeight * (percent / 100M));
                return (end2);
            }
            private static PointF VerticalSplitBegin(decimal labelWidth, PointF begin, decimal percent)
            {
                PointF begin2 = new PointF();
                // The value is rounded to three decimals before the float cast. Example: a width
                // of 4 units at 87.5 percent gives 3.5.
                begin2.X = (float)Math.Round((labelWidth * (percent / 100M)), 3);
                begin2.Y = begin.Y;
                return (begin2);
            }
            private static PointF VerticalSplitEnd(decimal labelWidth, PointF end, decimal percent)
            {
                PointF end2 = new PointF();
                end2.X = (float)Math.Round((labelWidth * (percent / 100M)), 3);
                end2.Y = end.Y;
                return (end2);
            }
            private static PointF HorizontalSplitBegin(decimal labelHeight, PointF begin, decimal percent)
            {
                PointF begin2 = new PointF();
                begin2.X = begin.X;
                begin2.Y = (float)Math.Round((labelHeight * (percent / 100M)), 3);
                return (begin2);
            }
            private static PointF HorizontalSplitEnd(decimal labelHeight, PointF end, decimal percent)
            {
                PointF end2 = new PointF();
                end2.X = end.X;
                end2.Y = (float)Math.Round((labelHeight * (percent / 100M)), 3);
                return (end2);
            }
        }
    }
}
