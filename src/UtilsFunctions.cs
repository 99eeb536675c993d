/*
 * Helpers that prepare Revit rooms, spaces and bounding boxes for the view-creation nodes in
 * ViewUtility. RoomQualChecker screens the input rooms, CreateBoundingBox grows a room's box by an
 * offset that callers scale with DocUnitDivider, and BBoxToCurveLoop splits the grown box into
 * vertical side loops that serve as elevation crop shapes. GetLevelView maps each level to a plan
 * view, and the elevation code looks up a room's level in that map. GetLevelView and
 * DocUnitDivider read the current document from DocumentManager, so a Revit document must be open
 * when they run.
 */
using System.Collections.Generic;
using System.Linq;

using Autodesk.DesignScript.Runtime;
using Autodesk.DesignScript.Geometry;
using Revit;
using Revit.GeometryConversion;
using Revit.Elements;
using RevitServices.Persistence;
using RevitServices.Transactions;
using System.Windows;
using Dynamo;
using Dynamo.Wpf;
using System.Runtime.InteropServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Architecture;

using Dynamo.Graph.Nodes;
using Element = Revit.Elements.Element;
using Room = Revit.Elements.Room;
using Line = Autodesk.Revit.DB.Line;
using Curve = Autodesk.Revit.DB.Curve;
using Solid = Autodesk.Revit.DB.Solid;
using Face = Autodesk.Revit.DB.Face;

namespace QuasarII
{
    public class UtilsFunctions
    {

        private UtilsFunctions() { }

        
        /// <summary>
        /// Translate bounding box to 4 curve loops
        /// </summary>
        /// <param name="bbox">bounding box</param>
        [IsVisibleInDynamoLibrary(false)]
        public static List<CurveLoop> BBoxToCurveLoop(BoundingBoxXYZ bbox)
        {
            // Returns four loops, one for each vertical side of the box, in the order X = Min.X, Y
            // = Max.Y, X = Max.X, Y = Min.Y; no top or bottom loop is built.
            // CreateElevationsByRooms uses each loop's list index as the elevation index on the
            // marker and as the A to D suffix, so reordering the adds changes which crop shape
            // goes with which elevation.
            List<CurveLoop> CurveLoops = new List<CurveLoop>();

            // Eight corners of the box: the first four lie at Min.Z and the last four at Max.Z.
            XYZ Lfb = new XYZ(bbox.Min.X, bbox.Min.Y, bbox.Min.Z);
            XYZ Rfb = new XYZ(bbox.Max.X, bbox.Min.Y, bbox.Min.Z);

            XYZ Rrb = new XYZ(bbox.Max.X, bbox.Max.Y, bbox.Min.Z);
            XYZ Lrb = new XYZ(bbox.Min.X, bbox.Max.Y, bbox.Min.Z);

            XYZ Lft = new XYZ(bbox.Min.X, bbox.Min.Y, bbox.Max.Z);
            XYZ Rft = new XYZ(bbox.Max.X, bbox.Min.Y, bbox.Max.Z);

            XYZ Rrt = new XYZ(bbox.Max.X, bbox.Max.Y, bbox.Max.Z);
            XYZ Lrt = new XYZ(bbox.Min.X, bbox.Max.Y, bbox.Max.Z);

            // Left
            Line L1 = Autodesk.Revit.DB.Line.CreateBound(Lfb, Lrb);
            Line L2 = Autodesk.Revit.DB.Line.CreateBound(Lrb, Lrt);
            Line L3 = Autodesk.Revit.DB.Line.CreateBound(Lrt, Lft);
            Line L4 = Autodesk.Revit.DB.Line.CreateBound(Lft, Lfb);

            // Line loop is CurveLoop
            var CurveLoopListForLeft = new List<Curve>() { L1, L2,L3,L4 };
            // The four lines of each side run end to start and come back to the first corner, so
            // every loop is closed.
            CurveLoop left = CurveLoop.Create(CurveLoopListForLeft);
            CurveLoops.Add(left);

            // Back
            Line B1 = Autodesk.Revit.DB.Line.CreateBound(Lrb, Rrb);
            Line B2 = Autodesk.Revit.DB.Line.CreateBound(Rrb, Rrt);
            Line B3 = Autodesk.Revit.DB.Line.CreateBound(Rrt, Lrt);
            Line B4 = Autodesk.Revit.DB.Line.CreateBound(Lrt, Lrb);

            var CurveLoopListForBack = new List<Curve>() { B1, B2, B3, B4 };
            CurveLoop back = CurveLoop.Create(CurveLoopListForBack);
            CurveLoops.Add(back);

            // Right
            Line R1 = Autodesk.Revit.DB.Line.CreateBound(Rfb, Rrb);
            Line R2 = Autodesk.Revit.DB.Line.CreateBound(Rrb, Rrt);
            Line R3 = Autodesk.Revit.DB.Line.CreateBound(Rrt, Rft);
            Line R4 = Autodesk.Revit.DB.Line.CreateBound(Rft, Rfb);

            var CurveLoopListForRight = new List<Curve>() { R1, R2, R3, R4 };
            CurveLoop right = CurveLoop.Create(CurveLoopListForRight);
            CurveLoops.Add(right);


            // Front

            Line F1 = Autodesk.Revit.DB.Line.CreateBound(Lfb, Rfb);
            Line F2 = Autodesk.Revit.DB.Line.CreateBound(Rfb, Rft);
            Line F3 = Autodesk.Revit.DB.Line.CreateBound(Rft, Lft);
            Line F4 = Autodesk.Revit.DB.Line.CreateBound(Lft, Lfb);

            var CurveLoopListForFront = new List<Curve>() { F1, F2, F3, F4 };
            CurveLoop front = CurveLoop.Create(CurveLoopListForFront);
            CurveLoops.Add(front);

            return CurveLoops;
        }
        /// <summary>
        /// Return the list of Curveloops for creating views on 4 sides.
        /// </summary>
        /// <param name="room">Revit.Elements.Room</param>
        [IsVisibleInDynamoLibrary(false)]
        public List<CurveLoop> RoomGeoToCurveLoop(Autodesk.Revit.DB.Architecture.Room room)
        {
            // Takes the first object of the room's geometry as a Solid; if there is no object, or
            // the first one is not a Solid, solid is null.
            GeometryElement geometry = room.get_Geometry(new Autodesk.Revit.DB.Options());
            System.Collections.Generic.IEnumerator<GeometryObject> geometryObjects = geometry.GetEnumerator();

            geometryObjects.MoveNext();
            Solid solid = geometryObjects.Current as Solid;
            
            FaceArray faceArray = solid.Faces;
            int counter = 0;
            List<CurveLoop> ccLoops = new List<CurveLoop>();
            foreach (Face face in faceArray)
            {
                counter++;
                // counter is raised before the test, so the first two faces in Faces order are
                // skipped and each later face adds the first loop of its edges; a solid with 6
                // faces gives 4 loops.
                if (counter > 2)
                {
                    ccLoops.Add(face.GetEdgesAsCurveLoops()[0]);
                }
                
            }

            return ccLoops;
        }


        /// <summary>
        /// Returns a Dictionary, where keys are Level ElementIds and values are plan View ElementIds
        /// </summary>
        [IsVisibleInDynamoLibrary(false)]
        public static Dictionary<ElementId, ElementId> GetLevelView()
        {
            Document doc = DocumentManager.Instance.CurrentDBDocument;
            Dictionary<ElementId, ElementId> levelViewDict = new Dictionary<ElementId, ElementId>();
            List<View> planViews = new List<View>();

            // Levels are taken in collector order, and each one receives the first qualifying plan
            // view of that level.
            List<Autodesk.Revit.DB.Element> levels = new FilteredElementCollector(doc)
                .OfClass(typeof(Autodesk.Revit.DB.Level))
                .ToList();

            List<View> allViews = new FilteredElementCollector(doc)
                .OfClass(typeof(View))
                .Cast<View>()
                .ToList();

            // Only non-template floor, ceiling and engineering plan views are candidates, so
            // templates and other view types never appear as values.
            foreach (View v in allViews)
            {
                if (v.IsTemplate == false)
                {
                    if (v.ViewType == ViewType.FloorPlan || v.ViewType == ViewType.CeilingPlan || v.ViewType == ViewType.EngineeringPlan)
                    {
                        planViews.Add(v);
                    }
                }
            }
            foreach (Autodesk.Revit.DB.Element lvl in levels)
            {
                foreach (View view in planViews)
                {
                    // The break after the first assignment keeps the first plan view of the level,
                    // and a level is left out entirely when it has no plan view.
                    if (levelViewDict.ContainsKey(lvl.Id) == false && view.GenLevel.Id == lvl.Id)
                    {
                        // The value is the view's Id, which CreateElevationsByRooms passes to
                        // ElevationMarker.CreateElevation as its plan view argument.
                        levelViewDict[lvl.Id] = view.Id;
                        break;
                    }
                    else
                    {
                        continue;
                    }
                }
            }

            return levelViewDict;

        }
        /// <summary>
        /// Callers divide a user offset by this value to get internal feet; for example, a metric
        /// offset of 609.6 becomes 2 feet, and an imperial offset of 2 stays 2.
        /// </summary>
        [IsVisibleInDynamoLibrary(false)]
        public static double DocUnitDivider()
        {
            Document doc = DocumentManager.Instance.CurrentDBDocument;
            // Revit works in feet: imperial offsets are typed in feet and return 1, and metric
            // offsets are typed in millimetres and return 304.8 (millimetres per foot).
            if (doc.DisplayUnitSystem == DisplayUnit.IMPERIAL)
            {
                return 1;
            }
            else
            {
                return 304.8;
            }
        }

        /// <summary>
        /// Return a bounding box with offsetfact
        /// </summary>
        /// <param name="bbox">Original Autodesk BoundingBoxXYZ</param>
        /// <param name="offset">Absolute Offset in deimension units</param>
        [IsVisibleInDynamoLibrary(false)]
        public static BoundingBoxXYZ CreateBoundingBox(BoundingBoxXYZ bbox, double offset)
        {
            // Every face moves outward by offset; for example, Min (0,0,0) and Max (10,8,3) with
            // offset 1 give Min (-1,-1,-1) and Max (11,9,4), and a negative offset shrinks the box
            // instead.
            double xmin = bbox.Min.X - offset;
            double ymin = bbox.Min.Y - offset;
            double zmin = bbox.Min.Z - offset;

            double xmax = bbox.Max.X + offset;
            double ymax = bbox.Max.Y + offset;
            double zmax = bbox.Max.Z + offset;

            // Only Min and Max are set on the new box, so the Transform of the input box is not
            // carried over.
            return new BoundingBoxXYZ() { Min = new XYZ(xmin, ymin, zmin), Max = new XYZ(xmax, ymax, zmax) };
        }

        /// <summary>
        /// Return the rooms that are placed, bounded and have an area
        /// </summary>
        /// <param name="rooms">List of Rooms</param>
        [IsVisibleInDynamoLibrary(false)]
        public static List<Autodesk.Revit.DB.Architecture.Room> RoomQualChecker(List<Room> rooms)
        {
            List<Autodesk.Revit.DB.Architecture.Room> outputRooms = new List<Autodesk.Revit.DB.Architecture.Room>();

            foreach (Room ele in rooms)
            {
                
                // The wrapped element is unwrapped with as, so an element that is not a room gives
                // null here.
                Autodesk.Revit.DB.Architecture.Room room = ele.InternalElement as Autodesk.Revit.DB.Architecture.Room;
                IList<IList<BoundarySegment>> bds = room.GetBoundarySegments(new SpatialElementBoundaryOptions());
                // A room is kept only when it is placed (non-null Location), has at least one
                // boundary loop and has a positive area; kept rooms stay in input order, which the
                // ViewUtility nodes rely on when they pair names with rooms.
                if ((room.Location != null) && (bds.Count >= 1) && (room.Area > 0))
                {
                    outputRooms.Add(room);
                }
            }
            return outputRooms;
        }

        /// <summary>
        /// Return the spaces that are placed, bounded and have an area
        /// </summary>
        /// <param name="spaces">List of Spaces</param>
        [IsVisibleInDynamoLibrary(false)]
        public static List<Autodesk.Revit.DB.Mechanical.Space> SpaceQualChecker(List<Element> spaces)
        {
            List<Autodesk.Revit.DB.Mechanical.Space> outputSpaces = new List<Autodesk.Revit.DB.Mechanical.Space>();

            foreach (Element ele in spaces)
            {

                Autodesk.Revit.DB.Mechanical.Space space = ele.InternalElement as Autodesk.Revit.DB.Mechanical.Space;
                IList<IList<BoundarySegment>> bds = space.GetBoundarySegments(new SpatialElementBoundaryOptions());
                // Uses the same three tests as RoomQualChecker, applied to spaces.
                if ((space.Location != null) && (bds.Count >= 1) && (space.Area > 0))
                {
                    outputSpaces.Add(space);
                }
            }
            return outputSpaces;
        }


        /// <summary>
        /// Return a room with typed Autodesk.Revit.DB.Room class
        /// </summary>
        /// <param name="room">Room</param>
        [IsVisibleInDynamoLibrary(false)]
        public static Autodesk.Revit.DB.Architecture.Room GetRvtTypeRoom(Room room)
        {
            // This is a direct cast, so an element that is not a room throws InvalidCastException
            // rather than giving null.
            return (Autodesk.Revit.DB.Architecture.Room)room.InternalElement;
        }
    }
}
