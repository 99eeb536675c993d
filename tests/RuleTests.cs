/*
 * Checks the filters that keep only usable rooms and spaces: one placed, bounded item with
 * non-zero area is kept, and one item failing each rule is dropped.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using Revit.Elements;
using Xunit;

namespace QuasarII.Tests
{
    /// <summary>
    /// The rules the nodes rest on.
    /// </summary>
    public class RuleTests
    {
        [Fact]
        public void RoomQualCheckerDropsUnplacedUnboundedAndZeroAreaRooms()
        {
            var doc = Model.Current();
            var good = Model.PlacedRoom(doc, "Good", Model.Box(0, 0, 0, 4, 4, 3));
            // The second room has a box but no location, the third a location but no box, and the
            // fourth a box flat in y, so zero area.
            var rooms = new List<Autodesk.Revit.DB.Architecture.Room>
            {
                good,
                new Autodesk.Revit.DB.Architecture.Room(doc) { Box = Model.Box(0, 0, 0, 4, 4, 3) },
                new Autodesk.Revit.DB.Architecture.Room(doc) { Location = new LocationPoint(new XYZ(0, 0, 0)) },
                Model.PlacedRoom(doc, "Flat", Model.Box(0, 0, 0, 4, 0, 3))
            };

            var kept = UtilsFunctions.RoomQualChecker(rooms.Select(r => (Revit.Elements.Room)r.ToDSType(true)).ToList());

            // The checker hands back the underlying Revit rooms, not Dynamo wrappers.
            Assert.Equal(new[] { good }, kept);
        }

        [Fact]
        public void SpaceQualCheckerDropsUnplacedUnboundedAndZeroAreaSpaces()
        {
            var doc = Model.Current();
            var good = new Space(doc) { Location = new LocationPoint(new XYZ(0, 0, 0)), Box = Model.Box(0, 0, 0, 4, 4, 3) };
            // Same three failures as for rooms: no location, no box, and a box of zero width in x.
            var spaces = new List<Space>
            {
                good,
                new Space(doc) { Box = Model.Box(0, 0, 0, 4, 4, 3) },
                new Space(doc) { Location = new LocationPoint(new XYZ(0, 0, 0)) },
                new Space(doc) { Location = new LocationPoint(new XYZ(0, 0, 0)), Box = Model.Box(0, 0, 0, 0, 4, 3) }
            };

            var kept = UtilsFunctions.SpaceQualChecker(spaces.Select(s => s.ToDSType(true)).ToList());

            // Only the good space survives, unwrapped.
            Assert.Equal(new[] { good }, kept);
        }
    }
}
