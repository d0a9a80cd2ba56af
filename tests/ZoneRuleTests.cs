/*
 * Checks the zone rules of LabelZone on a label of 400 x 200 pixels and 4 x 2 units, so 100 pixels
 * make one unit on both axes. Each test builds a fresh label with NewLabel, applies SplitZone or
 * MoveSplit, and then inspects the leaf zones that Leaves returns. The tests check how the leaves
 * are numbered, where they start and end, and their sizes. They also check that GetSplitStrings
 * produces a string that LoadString turns back into the same zones.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Xunit;

namespace TemplateUtility.Tests
{
    /// <summary>
    /// The rules the zone jobs rest on, on a 4 x 2 inch label of 400 x 200 pixels.
    /// </summary>
    public class ZoneRuleTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test passes its own name to LoadString
        /// and SplitZone.
        /// </summary>
        private readonly string name = "rules-" + Guid.NewGuid().ToString("N");

        /// <summary>
        /// An empty split string starts the label as one zone that covers the whole label.
        /// </summary>
        private LabelZone NewLabel()
        {
            LabelZone label = new LabelZone();
            label.LabelWidthPixels = 400;
            label.LabelHeightPixels = 200;
            label.LabelWidthUnits = 4;
            label.LabelHeightUnits = 2;
            label.ZoneEnd = new Point(400, 200);
            label.ZoneEndF = new PointF(4, 2);
            label.LoadString("", name);
            return label;
        }

        /// <summary>
        /// Keeps the recaps whose Zone1Order is 0, which the tests treat as undivided zones, sorted
        /// by ZoneNumber.
        /// </summary>
        private static List<Zone> Leaves(LabelZone label)
        {
            return label.GetAllZoneRecaps().Where(z => z.Zone1Order == 0).OrderBy(z => z.ZoneNumber).ToList();
        }

        [Fact]
        public void SplittingNumbersTheNewZoneAfterTheSplitOneAndRenumbersTheRest()
        {
            LabelZone label = NewLabel();
            Assert.True(label.SplitZone(0, "V", 50m, false, name, null));
            // The V split cuts the label at x = 200. The H split then cuts the left zone at y =
            // 100, so the new bottom zone becomes 1 and the right zone moves to 2.
            Assert.True(label.SplitZone(0, "H", 50m, false, name, null));

            Assert.Equal(new[] { 0, 1, 2 }, Leaves(label).Select(z => z.ZoneNumber));
            Assert.Equal(new[] { new Point(0, 0), new Point(0, 100), new Point(200, 0) }, Leaves(label).Select(z => z.ZoneBegin));
            // Splitting a zone number that does not exist returns false and changes no numbers.
            Assert.False(label.SplitZone(7, "V", 50m, false, name, null));
            Assert.Equal(new[] { 0, 1, 2 }, Leaves(label).Select(z => z.ZoneNumber));
        }

        [Fact]
        public void SplitStringsSavedAndLoadedRebuildTheSameZones()
        {
            LabelZone label = NewLabel();
            label.SplitZone(0, "V", 50m, false, name, null);
            label.SplitZone(1, "H", 25m, false, name, null);
            string splits = label.GetSplitStrings();

            LabelZone loaded = NewLabel();
            Assert.True(loaded.LoadString(splits, name));

            // Each split is written as the zone number, the direction letter and the percent with
            // three decimals, and splits are separated by semicolons.
            Assert.Equal("0V50.000;1H25.000", splits);
            Assert.Equal(Leaves(label).Select(z => z.ZoneBeginF), Leaves(loaded).Select(z => z.ZoneBeginF));
            Assert.Equal(Leaves(label).Select(z => z.ZoneEnd), Leaves(loaded).Select(z => z.ZoneEnd));
        }

        [Fact]
        public void ASplitMovesOnlyWithinItsZoneAndRefitsBothSides()
        {
            LabelZone label = NewLabel();
            label.SplitZone(0, "V", 50m, false, name, null);
            int order = label.GetAllZoneRecaps().Single(z => z.Zone1Order > 0).Order;

            // A target of x = 500 lies past the zone's far edge at 400, so the move returns null
            // and the split stays at 200.
            Assert.Null(label.MoveSplit(order, new Point(500, 10), new PointF(5f, 0.1f)));
            Assert.Equal(200, Leaves(label)[1].ZoneBegin.X);
            Assert.NotNull(label.MoveSplit(order, new Point(100, 10), new PointF(1f, 0.1f)));
            // Moving the split to x = 100 leaves widths of 100 and 300, which is stored as 25
            // percent of 400.
            Assert.Equal(new[] { 100, 300 }, Leaves(label).Select(z => z.ZoneEnd.X - z.ZoneBegin.X));
            Assert.Equal("0V25.000", label.GetSplitStrings());
        }

        [Fact]
        public void ABorderGroupAddsLineSidesCappedAtAFifthWhileAMarginAddsTextSides()
        {
            LabelZone border = NewLabel();
            Assert.True(border.SplitZone(0, "B", 1m, true, name, null));
            List<Zone> sides = Leaves(border);
            Assert.Equal(4, sides.Count(z => z.ZoneType == "Line"));
            Zone inside = sides.Single(z => z.ZoneType == "Text");
            // Each side is capped at a fifth of the zone as it stands when that side is cut.
            Assert.Equal(new PointF(0.64f, 0.32f), inside.ZoneBeginF);
            Assert.Equal(new PointF(3.2f, 1.6f), inside.ZoneEndF);
            // Read in reverse, the B entries give begin and then end, so the group's operations
            // are bracketed by these two markers.
            Assert.Equal(new[] { "begin", "end" }, border.m_OperationsStack.Where(o => o.OperationType == "B").Select(o => o.OtherString).Reverse());

            LabelZone margin = NewLabel();
            Assert.True(margin.SplitZone(0, "M", 0.1m, false, name, null));
            // The margin gives four side zones plus the inner zone.
            Assert.Equal(5, Leaves(margin).Count);
            Assert.All(Leaves(margin), z => Assert.Equal("Text", z.ZoneType));
        }
    }
}
