using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DesignScript.Runtime;
using Autodesk.DesignScript.Geometry;
using Revit;
using Revit.GeometryConversion;
using Revit.Elements;
using RevitServices.Persistence;
using RevitServices.Transactions;
using Dynamo;
using Dynamo.Wpf;
using System.Runtime.InteropServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Architecture;

using Dynamo.Graph.Nodes;
using Element = Revit.Elements.Element;
using Room = Revit.Elements.Room;
using Parameter = Autodesk.Revit.DB.Parameter;

namespace QuasarII
{
    /// <summary>
    /// This class provides queries relating to Project Browser Views
    /// </summary>
    public class ViewUtility
    {
        //private constructor
        private ViewUtility() { }
        /// <summary>
        /// Return Active View from documentmanager. This is the view that has been activated in Project Browser.
        /// </summary>
        [NodeCategory("Query")]
        [IsVisibleInDynamoLibrary(true)]
        public static Element ActiveView()
        {

            // ToDSType(true) marks the wrapper as owned by Revit, so Dynamo disposing it never
            // deletes the underlying view.
            return DocumentManager.Instance.CurrentDBDocument.ActiveView.ToDSType(true);
        }

        /// <summary>
        /// Query all views in the document with type keyword.
        /// </summary>
        /// <param name="viewType"></param>
        [NodeCategory("Query")]
        [IsVisibleInDynamoLibrary(true)]
        public static List<Element> AllViewsByViewTypeName(string viewType)
        {
            List<Element> elements = new List<Element>();
            // Enum.Parse is case-sensitive here and throws on any name that is not a ViewType
            // member, e.g. "FloorPlan" works but "floorplan" does not.
            ViewType _viewType = (ViewType)Enum.Parse(typeof(ViewType), viewType);
            Document doc = DocumentManager.Instance.CurrentDBDocument;
            // Element types are excluded so only placed views are returned; templates are still
            // included because they are View instances too.
            var views = new FilteredElementCollector(doc)
                .OfClass(typeof(View))
                .WhereElementIsNotElementType()
                .Cast<View>()
                .Where(x => x.ViewType == _viewType).ToList();
            foreach (View view in views)
            {
                elements.Add(view.ToDSType(true));
            }
            return elements;

        }

        /// <summary>
        /// Create a Plan View based on the Room Boundary Element
        /// </summary>
        /// <param name="Rooms">Rooms</param>
        /// <param name="Names">List of View Names</param>
        /// <param name="viewFamilyType"></param>
        /// <param name="Scale">View Scale</param>
        /// <param name="Offset">Crop Region Offset</param>
        [NodeCategory("Create")]
        [IsVisibleInDynamoLibrary(true)]
        public static List<Element> CreatePlanViewsByRooms(List<Room> Rooms, List<string> Names, Element viewFamilyType, int Scale, double Offset)
        {

            Document doc = DocumentManager.Instance.CurrentDBDocument;
            List<Element> dynViews = new List<Element>();

            // Rooms that are unplaced, unbounded or have zero area are dropped here, so the lists
            // below can be shorter than the input.
            List<Autodesk.Revit.DB.Architecture.Room> qualRooms = UtilsFunctions.RoomQualChecker(Rooms);

            // Get vft
            ViewFamilyType vft = viewFamilyType.InternalElement as Autodesk.Revit.DB.ViewFamilyType;

            // Zip stops at the shorter list, so extra names or rooms are ignored; the name of a
            // dropped room is dropped with it, so each name stays with its own room.
            TransactionManager.Instance.EnsureInTransaction(doc);
            foreach (var roomNamePair in qualRooms.Zip(Names.Where((name, i) => i < Rooms.Count && qualRooms.Contains(Rooms[i].InternalElement)), Tuple.Create))
            {

                // Create a View
                View newView = ViewPlan.Create(doc, vft.Id, roomNamePair.Item1.LevelId);

                // Offset is divided by DocUnitDivider, so with metric display units 304.8 mm
                // becomes 1 internal foot; imperial offsets are used as given in feet.
                newView.CropBox = UtilsFunctions.CreateBoundingBox(roomNamePair.Item1.get_BoundingBox(null), Offset / UtilsFunctions.DocUnitDivider());
                newView.Scale = Scale;
                // The crop box is applied only once CropBoxActive is true, and hiding it keeps the
                // region boundary out of the drawing.
                newView.CropBoxActive = true;
                newView.CropBoxVisible = false;
                newView.DisplayStyle = DisplayStyle.ShadingWithEdges;
                // Revit rejects duplicate view names, so a name already in use makes this
                // assignment throw.
                newView.Name = roomNamePair.Item2;
                Parameter detailLevelParam = newView.get_Parameter(BuiltInParameter.VIEW_DETAIL_LEVEL);
                // The raw integer 1 is written to the detail level parameter rather than a named
                // enum value.
                detailLevelParam.Set(1);
                dynViews.Add(newView.ToDSType(true));
            }
            TransactionManager.Instance.TransactionTaskDone();
            return dynViews;

        }

        /// <summary>
        /// Create 3D Iso View based on the Room Boundary Element
        /// </summary>
        /// <param name="Rooms">Rooms</param>
        /// <param name="Names">View Names</param>
        /// <param name="viewFamilyType"></param>
        /// <param name="Scale">View Scale</param>
        /// <param name="Offset">Section Box Offset</param>
        [NodeCategory("Create")]
        [IsVisibleInDynamoLibrary(true)]
        public static List<Element> CreateThreeDViewsByRooms(List<Room> Rooms, List<string> Names, Element viewFamilyType, int Scale, double Offset)
        {

            Document doc = DocumentManager.Instance.CurrentDBDocument;
            List<Element> dynViews = new List<Element>();
            List<Autodesk.Revit.DB.Architecture.Room> qualRooms = UtilsFunctions.RoomQualChecker(Rooms);


            // Get vft
            ViewFamilyType vft = viewFamilyType.InternalElement as Autodesk.Revit.DB.ViewFamilyType;

            // All isometric views are created inside one transaction, which is closed after the
            // loop.
            TransactionManager.Instance.EnsureInTransaction(doc);

            // The name of a dropped room is dropped with it, so each name stays with its own room.
            foreach (var roomNamePair in qualRooms.Zip(Names.Where((name, i) => i < Rooms.Count && qualRooms.Contains(Rooms[i].InternalElement)), Tuple.Create))
            {
                View3D newView = View3D.CreateIsometric(doc, vft.Id);
                // The section box uses the room's world-aligned bounding box grown by the offset
                // on every side, top and bottom included.
                newView.SetSectionBox(UtilsFunctions.CreateBoundingBox(roomNamePair.Item1.get_BoundingBox(null), Offset / UtilsFunctions.DocUnitDivider()));
                newView.Scale = Scale;
                newView.DisplayStyle = DisplayStyle.ShadingWithEdges;
                newView.Name = roomNamePair.Item2;
                dynViews.Add(newView.ToDSType(true));
            }

            TransactionManager.Instance.TransactionTaskDone();
            return dynViews;

        }

        /// <summary>
        /// Create Elevation Views on each side of the room
        /// </summary>
        /// <param name="Rooms">Rooms</param>
        /// <param name="viewFamilyType">ViewFamilyType</param>
        /// <param name="Scale">View Scale</param>
        /// <param name="Offset">Section Box Offset</param>
        [NodeCategory("Create")]
        [IsVisibleInDynamoLibrary(true)]
        public static List<List<Element>> CreateElevationsByRooms(List<Room> Rooms, Element viewFamilyType, int Scale, double Offset)
        {
            Document doc = DocumentManager.Instance.CurrentDBDocument;
            List<List<Element>> dynViews = new List<List<Element>>();
            // Every room gets its own marker and a list of four elevations, so the result is a
            // list of lists in room order.
            List<Autodesk.Revit.DB.Architecture.Room> qualRooms = UtilsFunctions.RoomQualChecker(Rooms);

            // Get vft
            ViewFamilyType vft = viewFamilyType.InternalElement as Autodesk.Revit.DB.ViewFamilyType;

            // Maps marker slot index 0-3 to the side suffix used in view names, e.g. "101_Office -
            // A".
            SortedDictionary<int, string> SideMap = new SortedDictionary<int, string>()
            {
                {0, "A"},
                {1, "B"},
                {2, "C"},
                {3, "D"}
            };

            TransactionManager.Instance.EnsureInTransaction(doc);
            foreach (Autodesk.Revit.DB.Architecture.Room qualRoom in qualRooms)
            {
                List<Element> elevationByRoom = new List<Element>();
                // Rooms that pass RoomQualChecker have a location, and this cast relies on it
                // being a LocationPoint.
                LocationPoint lp = qualRoom.Location as LocationPoint;
                XYZ centerPt = lp.Point;
                // The marker is placed at the room's location point, which is not necessarily the
                // centre of its bounding box.
                ElevationMarker marker = ElevationMarker.CreateElevationMarker(doc, vft.Id, centerPt, Scale);

                BoundingBoxXYZ roomBbox = UtilsFunctions.CreateBoundingBox(qualRoom.get_BoundingBox(null), Offset / UtilsFunctions.DocUnitDivider());
                // LookupParameter finds parameters by their display name, so a project in another
                // UI language can return null here.
                string roomName = string.Format("{0}_{1}", qualRoom.LookupParameter("Number").AsString(), qualRoom.LookupParameter("Name").AsString());
                // The loops come back ordered left, back, right, front, and that list position
                // becomes the marker slot index below.
                List<CurveLoop> ccLoops = UtilsFunctions.BBoxToCurveLoop(roomBbox);
                foreach (CurveLoop ccLoop in ccLoops)
                {
                    // IndexOf runs a linear search on each pass; it gives 0-3 only because the
                    // four loops are distinct objects.
                    int index = ccLoops.IndexOf(ccLoop);
                    // GetLevelView rebuilds its dictionary with two collectors on every side, and
                    // the indexer throws when the room's level has no plan view.
                    ElementId lvlId = UtilsFunctions.GetLevelView()[qualRoom.Level.Id];
                    ViewSection elevView = marker.CreateElevation(doc, lvlId, index);
                    elevView.Name = roomName + " - " + SideMap[index];

                    ViewCropRegionShapeManager ViewCropRegionManager = elevView.GetCropRegionShapeManager();
                    // The crop shape must lie in the elevation's view plane, so each loop has to
                    // match the side its slot index looks at.
                    ViewCropRegionManager.SetCropShape(ccLoop);

                    elevationByRoom.Add(elevView.ToDSType(true));

                }
                dynViews.Add(elevationByRoom);
            }
            TransactionManager.Instance.TransactionTaskDone();
            return dynViews;

        }
    }
}
