/*
 * Checks each Dynamo node of the package by building a small model through the Model helpers,
 * which also make it the host's current document, then calling the node with wrapped elements and
 * inspecting the Revit objects it returns or changes. Many tests add decoys next to the expected
 * elements, such as a type of the right category, an unlisted tag or a view of another type, so
 * each assertion also proves what the node leaves out. Results are unwrapped through
 * InternalElement and compared with the objects the test made.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using Revit.Elements;
using Xunit;
using Element = Revit.Elements.Element;
using Room = Autodesk.Revit.DB.Architecture.Room;
using View = Autodesk.Revit.DB.View;

namespace QuasarII.Tests
{
    /// <summary>
    /// One test for each node, run as Dynamo calls it on a model the test makes.
    /// </summary>
    public class NodeTests
    {
        /// <summary>
        /// Reads the point of an element placed by a LocationPoint; the cast throws for any other
        /// kind of location, so use it only on point-placed elements such as tags.
        /// </summary>
        private static XYZ PointOf(Element element) => ((LocationPoint)element.InternalElement.Location).Point;

        [Fact]
        public void GetBuiltInParameterNameMapsEachNameTheElementHas()
        {
            // Model.PlacedRoom gives the room a name and a number, so those two names resolve
            // while "Missing" has no parameter to map.
            var room = Model.PlacedRoom(Model.Current(), "Office", Model.Box(0, 0, 0, 4, 4, 3));

            var found = BuiltIns.GetBuiltInParameterName(room.ToDSType(true), new List<string> { "Name", "Number", "Missing" });

            // The result holds only names found on the element; the unmatched name is left out
            // rather than mapped to a default.
            Assert.Equal(new Dictionary<string, BuiltInParameter> { ["Name"] = BuiltInParameter.ROOM_NAME, ["Number"] = BuiltInParameter.ROOM_NUMBER }, found);
        }

        [Fact]
        public void GetBuiltInCategoryMapsEachCategoryNameToItsEnum()
        {
            // Categories are built straight from their built-in enums, and the expected keys are
            // the category names the wrapper reports for them.
            var categories = new List<Revit.Elements.Category>
            {
                new Revit.Elements.Category(new Autodesk.Revit.DB.Category(BuiltInCategory.OST_Rooms)),
                new Revit.Elements.Category(new Autodesk.Revit.DB.Category(BuiltInCategory.OST_Grids))
            };

            var found = BuiltIns.GetBuiltInCategory(categories);

            Assert.Equal(new Dictionary<string, BuiltInCategory> { ["Rooms"] = BuiltInCategory.OST_Rooms, ["Grids"] = BuiltInCategory.OST_Grids }, found);
        }

        [Fact]
        public void GetElementFromLinkDocumentReturnsTheLinkedInstancesOfTheCategory()
        {
            // The host document is set first so the link document below is a separate one; the
            // node must read from the document it is given, not the current one.
            Model.Current();
            var link = new Document();
            var walls = new Autodesk.Revit.DB.Category(BuiltInCategory.OST_Walls);
            var wall = new Autodesk.Revit.DB.Element(link) { Category = walls };
            // A type of the same category and a room are added as decoys: only the wall instance
            // should come back.
            new ElementType(link) { Category = walls };
            Model.PlacedRoom(link, "Office", Model.Box(0, 0, 0, 4, 4, 3));

            var found = LinkDocument.GetElementFromLinkDocument(new Revit.Elements.Category(walls), link);

            Assert.Equal(new[] { wall }, found.Select(e => e.InternalElement));
        }

        [Fact]
        public void CopyFiltersFromViewGivesEveryTargetTheSourceFilters()
        {
            var doc = Model.Current();
            var source = new ViewPlan(doc);
            var targets = new[] { new ViewPlan(doc), new ViewPlan(doc) };
            var shown = new FilterElement(doc);
            var hidden = new FilterElement(doc);
            var shownOverrides = new OverrideGraphicSettings();
            // The source holds two filters, the second hidden; the second target starts with the
            // first filter hidden, so the copy must overwrite existing settings, not only add
            // missing ones.
            source.SetFilterOverrides(shown.Id, shownOverrides);
            source.SetFilterOverrides(hidden.Id, new OverrideGraphicSettings());
            source.SetFilterVisibility(hidden.Id, false);
            targets[1].SetFilterOverrides(shown.Id, new OverrideGraphicSettings());
            targets[1].SetFilterVisibility(shown.Id, false);

            var result = ElementGraphics.CopyFiltersFromView(new Revit.Elements.Views.View(source), targets.Select(v => new Revit.Elements.Views.View(v)).ToList());

            // The node returns the targets it was given, in order.
            Assert.Equal(targets, result.Select(v => v.InternalElement));
            foreach (var target in targets)
            {
                Assert.Equal(new[] { shown.Id, hidden.Id }, target.GetFilters());
                // The same overrides instance is expected, so the source's object is passed
                // through rather than rebuilt.
                Assert.Same(shownOverrides, target.GetFilterOverrides(shown.Id));
                Assert.True(target.GetFilterVisibility(shown.Id));
                Assert.False(target.GetFilterVisibility(hidden.Id));
            }
        }

        [Fact]
        public void HideUnhideElementsInViewsHidesThenShowsTheElements()
        {
            var doc = Model.Current();
            var views = new List<Element> { new ViewPlan(doc).ToDSType(true), new View3D(doc).ToDSType(true) };
            var elements = new List<Element> { new Grid(doc).ToDSType(true), new Level(doc).ToDSType(true) };

            // The message reports the counts of elements and views; true hides and false unhides,
            // checked for every element in every view.
            Assert.Equal("2 Element(s), Hid in 2 View(s).", ElementGraphics.HideUnhideElementsInViews(elements, views, true));
            Assert.All(views, v => Assert.All(elements, e => Assert.True(e.InternalElement.IsHidden((View)v.InternalElement))));

            Assert.Equal("2 Element(s), Unhid in 2 View(s).", ElementGraphics.HideUnhideElementsInViews(elements, views, false));
            Assert.All(views, v => Assert.All(elements, e => Assert.False(e.InternalElement.IsHidden((View)v.InternalElement))));
        }

        [Fact]
        public void GetSpacesByZoneReturnsTheZoneSpaces()
        {
            var doc = Model.Current();
            var zone = new Zone(doc);
            var spaces = new SpaceSet();
            spaces.Insert(new Space(doc));
            spaces.Insert(new Space(doc));
            // A third space outside the zone must not appear in the result.
            new Space(doc);
            zone.AddSpaces(spaces);

            Assert.Equal(spaces, MEPSpaces.GetSpacesByZone(zone).Select(e => e.InternalElement));
        }

        [Fact]
        public void SpaceTagToSpaceMovesTheViewTagsOntoTheirSpace()
        {
            var doc = Model.Current();
            var view = new ViewPlan(doc);
            // The tags are placed at (4, 4, 0) while the space's location point is (2, 3, 0), so a
            // move is visible.
            var space = new Space(doc) { Location = new LocationPoint(new XYZ(2, 3, 0)), Box = Model.Box(0, 0, 0, 5, 5, 3) };
            var tag = new SpaceTag(doc, view, space, new XYZ(4, 4, 0));
            var elsewhere = new SpaceTag(doc, new ViewPlan(doc), space, new XYZ(4, 4, 0));
            var unlisted = new SpaceTag(doc, view, space, new XYZ(4, 4, 0));

            // Only tags owned by the given view are moved and returned: the tag from another view
            // is dropped and keeps its point, as does the tag left off the list.
            var moved = MEPSpaces.SpaceTagToSpace(view.ToDSType(true), new List<Element> { tag.ToDSType(true), elsewhere.ToDSType(true) });

            Assert.Equal(new[] { tag }, moved.Select(e => e.InternalElement));
            // The moved tag lands on the space's location point, not the centre of its box, which
            // would be (2.5, 2.5).
            Assert.Equal(new XYZ(2, 3, 0), PointOf(moved[0]));
            Assert.Equal(new XYZ(4, 4, 0), ((LocationPoint)elsewhere.Location).Point);
            Assert.Equal(new XYZ(4, 4, 0), ((LocationPoint)unlisted.Location).Point);
        }

        [Fact]
        public void SpaceNameNumberingTakesTheNameAndNumberOfTheRoomAround()
        {
            var doc = Model.Current();
            // The room spans 0 to 10 in plan; its number is "6" because Model.PlacedRoom sets it
            // to the length of "Office".
            Model.PlacedRoom(doc, "Office", Model.Box(0, 0, 0, 10, 10, 3));
            var inRoom = new Space(doc) { Name = "Space 1", Number = "1", Location = new LocationPoint(new XYZ(5, 5, 0)), Box = Model.Box(2, 2, 0, 8, 8, 3) };
            // This space at x = 25 lies outside the room, so it keeps its own name and number and
            // is left out of the result.
            var outside = new Space(doc) { Name = "Space 2", Number = "2", Location = new LocationPoint(new XYZ(25, 5, 0)), Box = Model.Box(20, 0, 0, 30, 10, 3) };

            var renamed = MEPSpaces.SpaceNameNumbering(new List<Element> { inRoom.ToDSType(true), outside.ToDSType(true) });

            Assert.Equal(new[] { inRoom }, renamed.Select(e => e.InternalElement));
            Assert.Equal(("Office", "6"), (inRoom.Name, inRoom.Number));
            Assert.Equal(("Space 2", "2"), (outside.Name, outside.Number));
        }

        [Fact]
        public void RoomTagToRoomMovesTheViewTagsOntoTheirRoom()
        {
            var doc = Model.Current();
            var view = new ViewPlan(doc);
            // PlacedRoom puts the room's location at its box minimum, (1, 1, 0), which is where
            // the tag should end up.
            var room = Model.PlacedRoom(doc, "Office", Model.Box(1, 1, 0, 5, 5, 3));
            var tag = new RoomTag(doc, view, room, new XYZ(4, 4, 0));
            var elsewhere = new RoomTag(doc, new ViewPlan(doc), room, new XYZ(4, 4, 0));
            var unlisted = new RoomTag(doc, view, room, new XYZ(4, 4, 0));

            var moved = RoomUtility.RoomTagToRoom(view.ToDSType(true), new List<Element> { tag.ToDSType(true), elsewhere.ToDSType(true) });

            Assert.Equal(new[] { tag }, moved.Select(e => e.InternalElement));
            Assert.Equal(new XYZ(1, 1, 0), PointOf(moved[0]));
            Assert.Equal(new XYZ(4, 4, 0), ((LocationPoint)elsewhere.Location).Point);
            Assert.Equal(new XYZ(4, 4, 0), ((LocationPoint)unlisted.Location).Point);
        }

        [Fact]
        public void CollectRoomsByStatusSortsEachRoomByItsState()
        {
            var doc = Model.Current();
            // Each room matches one status: placed with a box; no location (unplaced); a location
            // but no box (not enclosed); placed but with a zero-width box, so zero area
            // (redundant).
            var placed = Model.PlacedRoom(doc, "Placed", Model.Box(0, 0, 0, 4, 4, 3));
            var unplaced = new Room(doc);
            var notEnclosed = new Room(doc) { Location = new LocationPoint(new XYZ(0, 0, 0)) };
            var redundant = Model.PlacedRoom(doc, "Redundant", Model.Box(0, 0, 0, 0, 4, 3));

            var byStatus = RoomUtility.CollectRoomsByStatus();

            // Keys are compared in order and spelled as the node returns them.
            Assert.Equal(new[] { "Placed", "Unplaced", "NotEnclosed", "Redundent" }, byStatus.Keys);
            // Each status lists exactly one room, the matching one, in the order of the keys.
            Assert.Equal(new Autodesk.Revit.DB.Element[] { placed, unplaced, notEnclosed, redundant }, byStatus.Values.Select(rooms => Assert.Single(rooms).InternalElement));
            // Entries come back wrapped as Dynamo rooms, not as plain elements.
            Assert.IsType<Revit.Elements.Room>(byStatus["Placed"][0]);
        }

        [Fact]
        public void ActiveViewWrapsTheDocumentActiveView()
        {
            var doc = Model.Current();
            // The active view must be set on the document first, since the node reads it from the
            // current document.
            doc.ActiveView = new ViewPlan(doc);

            var active = ViewUtility.ActiveView();

            Assert.IsType<Revit.Elements.Views.View>(active);
            // The wrapper holds the document's own view object, not another instance.
            Assert.Same(doc.ActiveView, active.InternalElement);
        }

        [Fact]
        public void AllViewsByViewTypeNameReturnsTheViewsOfThatType()
        {
            var doc = Model.Current();
            var plans = new[] { new ViewPlan(doc), new ViewPlan(doc) };
            // A ceiling plan and a 3D view are decoys; a ViewPlan made without a type is expected
            // to count as a floor plan.
            new ViewPlan(doc, ViewType.CeilingPlan);
            new View3D(doc);

            Assert.Equal(plans, ViewUtility.AllViewsByViewTypeName("FloorPlan").Select(v => v.InternalElement));
        }

        [Fact]
        public void AllElementsByWorksetNameReturnsTheInstancesOfThatWorkset()
        {
            var doc = Model.Current();
            var mep = new Workset(doc, "MEP");
            new Workset(doc, "Shared Levels", WorksetKind.StandardWorkset);
            var inMep = new Grid(doc) { WorksetId = mep.Id };
            // A type in the MEP workset is excluded, since only instances count; the grid outside
            // the workset is excluded too.
            new ElementType(doc) { WorksetId = mep.Id };
            new Grid(doc);

            Assert.Equal(new[] { inMep }, WorksetUtility.AllElementsByWorksetName("MEP").Select(e => e.InternalElement));
            // A workset holding nothing and a name no workset has both give an empty list rather
            // than an error.
            Assert.Empty(WorksetUtility.AllElementsByWorksetName("Shared Levels"));
            Assert.Empty(WorksetUtility.AllElementsByWorksetName("Unknown"));
        }

        [Fact]
        public void AllElementsOfWorksetReturnsTheInstancesOfThatWorkset()
        {
            var doc = Model.Current();
            var mep = new Workset(doc, "MEP");
            var inMep = new Level(doc) { WorksetId = mep.Id };
            // A level left outside the workset must not be returned.
            new Level(doc);

            Assert.Equal(new[] { inMep }, WorksetUtility.AllElementsOfWorkset(mep).Select(e => e.InternalElement));
        }

        [Fact]
        public void AddSpacesToZoneMovesTheSpacesOutOfTheirOldZone()
        {
            var doc = Model.Current();
            var oldZone = new Zone(doc);
            var zone = new Zone(doc);
            var moved = new Space(doc);
            var stays = new Space(doc);
            var set = new SpaceSet();
            set.Insert(moved);
            set.Insert(stays);
            // Both spaces start in the old zone; only one is moved, so the old zone must keep the
            // other.
            oldZone.AddSpaces(set);

            var result = ZoneUtility.AddSpacesToZone(zone, new List<Element> { moved.ToDSType(true) });

            // The node returns the target zone itself.
            Assert.Same(zone, result);
            Assert.Same(zone, moved.Zone);
            Assert.Equal(new[] { moved }, zone.Spaces);
            Assert.Equal(new[] { stays }, oldZone.Spaces);
        }

        [Fact]
        public void HideUnhideLinkLevelGridHidesOnlyTheLinkedGridsAndLevels()
        {
            var doc = Model.Current();
            doc.ActiveView = new ViewPlan(doc);
            // Host grid and level types get renamed by the node, so their names are checked after
            // the call.
            var types = new[] { new ElementType(doc) { Name = "Grid A" }, new ElementType(doc) { Name = "Grid B" }, new ElementType(doc) { Name = "Level Head" } };
            var own = new Autodesk.Revit.DB.Element[] { new Grid(doc) { TypeId = types[0].Id }, new Grid(doc) { TypeId = types[1].Id }, new Level(doc) { TypeId = types[2].Id } };
            var link = new Document();
            // The linked grid's type shares a name with a host type, so the filter can tell them
            // apart only by the suffix the node adds to host type names.
            var linked = new Grid(link) { TypeId = new ElementType(link) { Name = "Grid A" }.Id };

            Assert.Equal("Hid Grids & Levels.", ElementGraphics.HideUnhideLinkLevelGrid(true));

            // Each host type name gains the suffix, which the filter then excludes.
            Assert.Equal(new[] { "Grid A_quasar2", "Grid B_quasar2", "Level Head_quasar2" }, types.Select(t => t.LookupParameter("Type Name").AsString()));
            // Exactly one filter element exists after hiding, under a fixed name.
            var filter = (ParameterFilterElement)Assert.Single(new FilteredElementCollector(doc).OfClass(typeof(FilterElement)));
            Assert.Equal("LinkLevelGrid_QuasarIIPackage", filter.Name);
            Assert.False(doc.ActiveView.GetFilterVisibility(filter.Id));
            // Host elements fail the filter and the linked grid passes it, so hiding the filter
            // hides only linked grids and levels.
            Assert.DoesNotContain(own, e => filter.GetElementFilter().PassesFilter(e));
            Assert.True(filter.GetElementFilter().PassesFilter(linked));

            // A fresh active view checks that unhiding acts on the current view, and the second
            // call reuses the existing filter instead of adding another.
            doc.ActiveView = new ViewPlan(doc);
            Assert.Equal("Unhid Grids & Levels.", ElementGraphics.HideUnhideLinkLevelGrid(false));
            Assert.Single(new FilteredElementCollector(doc).OfClass(typeof(FilterElement)));
            Assert.True(doc.ActiveView.GetFilterVisibility(filter.Id));
        }

        [Fact]
        public void CenterSpaceMovesTheSpaceToItsCentreInPlan()
        {
            var doc = Model.Current();
            // The box spans 0 to 4 in x and 0 to 6 in y, so its centre in plan is (2, 3); the
            // point's z of 10 is kept, not the box's mid-height of 11.5.
            var space = new Space(doc) { Location = new LocationPoint(new XYZ(1, 1, 10)), Box = Model.Box(0, 0, 10, 4, 6, 13) };

            var moved = MEPSpaces.CenterSpace(new List<Element> { space.ToDSType(true) });

            Assert.Equal(new[] { space }, moved.Select(e => e.InternalElement));
            Assert.Equal(new XYZ(2, 3, 10), ((LocationPoint)space.Location).Point);
        }

        [Fact]
        public void CenterRoomMovesTheRoomToItsCentreInPlan()
        {
            var doc = Model.Current();
            // Same numbers as the space test: box centre (2, 3) in plan, z kept at 10.
            var room = Model.PlacedRoom(doc, "Office", Model.Box(0, 0, 10, 4, 6, 13));

            var moved = RoomUtility.CenterRoom(new List<Revit.Elements.Room> { (Revit.Elements.Room)room.ToDSType(true) });

            Assert.Equal(new[] { room }, moved.Select(e => e.InternalElement));
            Assert.Equal(new XYZ(2, 3, 10), ((LocationPoint)room.Location).Point);
        }

        /// <summary>A placed room, an unplaced one and a second placed one, on one level.</summary>
        private static List<Revit.Elements.Room> ThreeRooms(Document doc, Level level) => new[]
        {
            Model.PlacedRoom(doc, "A", Model.Box(0, 0, 0, 4, 4, 3), level),
            new Room(doc) { LevelId = level.Id },
            Model.PlacedRoom(doc, "C", Model.Box(10, 0, 0, 12, 4, 3), level)
        }.Select(r => (Revit.Elements.Room)r.ToDSType(true)).ToList();

        [Fact]
        public void CreatePlanViewsByRoomsCropsANamedPlanToEachRoomWithTheOffsetInMillimetres()
        {
            var doc = Model.Current();
            // Metric display units make the node read the offset as millimetres; 304.8 converts to
            // 1 in model units, as the crop box below shows.
            doc.DisplayUnitSystem = DisplayUnit.METRIC;
            var level = new Level(doc);
            // ThreeRooms gives a placed room "A", an unplaced room and a placed room "C", all on
            // this level.
            var rooms = ThreeRooms(doc, level);

            var views = ViewUtility.CreatePlanViewsByRooms(rooms, new List<string> { "a", "b", "c" }, new ViewFamilyType(doc).ToDSType(true), 50, 304.8)
                .Select(v => (ViewPlan)v.InternalElement).ToList();

            // Names pair with rooms by index; the unplaced second room gets no view, so its name
            // "b" is dropped.
            Assert.Equal(new[] { "a", "c" }, views.Select(v => v.Name));
            // views[1] belongs to room C, whose box (10, 0, 0)-(12, 4, 3) grows by one on every
            // side to (9, -1, -1)-(13, 5, 4).
            Assert.Equal((new XYZ(9, -1, -1), new XYZ(13, 5, 4)), (views[1].CropBox.Min, views[1].CropBox.Max));
            // Each plan is on the room's level, at the given scale, with the crop box on but
            // hidden, and detail level 1.
            Assert.All(views, v => Assert.Equal((level, 50, true, false, 1), (v.GenLevel, v.Scale, v.CropBoxActive, v.CropBoxVisible, v.DetailLevel)));
            // The document is no longer modifiable after the call, so the node has closed its
            // transaction.
            Assert.False(doc.IsModifiable);
        }

        [Fact]
        public void CreateThreeDViewsByRoomsBoxesANamedViewToEachRoomWithTheOffsetInFeet()
        {
            var doc = Model.Current();
            // Imperial units take the offset as feet, so 2 is used as is.
            doc.DisplayUnitSystem = DisplayUnit.IMPERIAL;
            var rooms = ThreeRooms(doc, new Level(doc));

            var views = ViewUtility.CreateThreeDViewsByRooms(rooms, new List<string> { "a", "b", "c" }, new ViewFamilyType(doc).ToDSType(true), 50, 2)
                .Select(v => (View3D)v.InternalElement).ToList();

            Assert.Equal(new[] { "a", "c" }, views.Select(v => v.Name));
            // Room C's box (10, 0, 0)-(12, 4, 3) grows by 2 on every side to (8, -2, -2)-(14, 6,
            // 5) and becomes the section box.
            Assert.Equal((new XYZ(8, -2, -2), new XYZ(14, 6, 5)), (views[1].GetSectionBox().Min, views[1].GetSectionBox().Max));
        }

        [Fact]
        public void CreateElevationsByRoomsMakesFourElevationsInThePlanOfTheRoomLevel()
        {
            var doc = Model.Current();
            var ground = new Level(doc);
            var upper = new Level(doc);
            // Two plans on different levels: the elevations must go in the plan of the room's
            // level, upper, not the first plan found.
            new ViewPlan(doc) { GenLevel = ground };
            var upperPlan = new ViewPlan(doc) { GenLevel = upper };
            var room = Model.PlacedRoom(doc, "Office", Model.Box(0, 0, 10, 4, 4, 13), upper);

            // One list comes back per room, holding that room's elevations.
            var elevations = Assert.Single(ViewUtility.CreateElevationsByRooms(new List<Revit.Elements.Room> { (Revit.Elements.Room)room.ToDSType(true) }, new ViewFamilyType(doc).ToDSType(true), 50, 0))
                .Select(v => (ViewSection)v.InternalElement).ToList();

            // Names join the room number "6", an underscore, the room name and a letter for each
            // of the four sides.
            Assert.Equal(new[] { "6_Office - A", "6_Office - B", "6_Office - C", "6_Office - D" }, elevations.Select(v => v.Name));
            Assert.All(elevations, v => Assert.Equal((upperPlan.Id, 50), (v.PlanViewId, v.Scale)));
        }

        [Fact]
        public void RectangularGridLaysXCountCellsAlongXAndYCountAlongY()
        {
            // Two columns along x and three rows along y; counting distinct cell centres on each
            // axis checks the layout.
            var cells = Samples.RectangularGrid(2, 3);

            Assert.Equal(2, cells.Select(c => c.Points.Average(p => p.X)).Distinct().Count());
            Assert.Equal(3, cells.Select(c => c.Points.Average(p => p.Y)).Distinct().Count());
            // Every cell is a unit square.
            Assert.All(cells, c => Assert.Equal((1, 1), (c.Width, c.Height)));
        }

        [Fact]
        public void SamplesAddMultiplyAndBuildACube()
        {
            var plane = Autodesk.DesignScript.Geometry.Plane.ByOriginNormal(Autodesk.DesignScript.Geometry.Point.ByCoordinates(0, 0), Autodesk.DesignScript.Geometry.Vector.ZAxis());

            Assert.Equal(5, Samples.Plus(2, 3));
            // MultiReturn gives the sum and the product under fixed keys, as doubles.
            Assert.Equal(new Dictionary<string, object> { ["plus"] = 5.0, ["multi"] = 6.0 }, Samples.MultiReturn(2, 3));
            // A 2 by 3 by 4 cube on a plane through the origin has volume 24.
            Assert.Equal(24, Samples.CreateCube(2, 3, 4, plane).Volume);
        }
    }
}
