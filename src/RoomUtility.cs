/*
 * Dynamo nodes for rooms in the current document. CenterRoom moves each room's location point in
 * plan to the centroid of its first solid. RoomTagToRoom moves chosen tags in one view onto their
 * room's location point. CollectRoomsByStatus sorts every room into four lists. Both move nodes
 * make all their edits inside one transaction, opened by EnsureInTransaction and closed by
 * TransactionTaskDone. The query node reads only and opens none. Running CenterRoom before
 * RoomTagToRoom lands the tags on the centroids, because tags follow the room's current point.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.DesignScript.Runtime;
using Revit.Elements;
using Revit.Elements.Views;
using Revit.GeometryConversion;
using Revit.GeometryReferences;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using RevitServices.Persistence;
using RevitServices.Transactions;
using Dynamo.Graph.Nodes;
using Autodesk.Revit.DB.Architecture;
using Element = Revit.Elements.Element;

namespace QuasarII
{
    public class RoomUtility
    {
        private RoomUtility()
        {
        }

        /// <summary>
        /// A node to center rooms based on their enclosure
        /// </summary>
        /// <param name="Rooms">A list of rooms</param>

        [IsVisibleInDynamoLibrary(true)]
        [NodeCategory("Actions")]
        public static List<Revit.Elements.Room> CenterRoom(List<Revit.Elements.Room> Rooms)
        {
            Document doc = DocumentManager.Instance.CurrentDBDocument;
            List<Revit.Elements.Room> moved = new List<Revit.Elements.Room>();
            // UtilsFunctions.RoomQualChecker turns the Dynamo inputs into the native rooms that
            // the loop moves.
            List<Autodesk.Revit.DB.Architecture.Room> RoomIn = UtilsFunctions.RoomQualChecker(Rooms);
            // The transaction must be open before any Location.Move. Every move in the loop shares
            // it.
            TransactionManager.Instance.EnsureInTransaction(doc);

            foreach (Autodesk.Revit.DB.Architecture.Room room in RoomIn)
            {
                if (room != null)
                {
                    LocationPoint roomLocation = room.Location as LocationPoint;
                    // A null view asks for the model bounding box. Rooms with no box or no
                    // location point are skipped without being moved.
                    BoundingBoxXYZ bounding = room.get_BoundingBox(null);

                    if (bounding != null && roomLocation != null)
                    {
                        XYZ basePt = roomLocation.Point;
                        GeometryElement geometry = room.get_Geometry(new Options());
                        // Only the first Solid found in the room geometry is used for the
                        // centroid. Other geometry objects are passed over.
                        Solid geoSol = null;

                        // Find the first Solid geometry in the element's geometry
                        foreach (GeometryObject gO in geometry)
                        {
                            Solid sol = gO as Solid;
                            if (sol != null)
                            {
                                geoSol = sol;
                                break;
                            }
                        }

                        // A room with no solid is neither moved nor returned, so the output list
                        // can be shorter than the input.
                        if (geoSol != null)
                        {
                            // Calculate the centroid of the solid
                            XYZ centroid = geoSol.ComputeCentroid();
                            // X and Y move to the solid centroid; centring is in plan, so Z stays.
                            XYZ moveVector = new XYZ(centroid.X - basePt.X, centroid.Y - basePt.Y, 0);
                            room.Location.Move(moveVector);

                            moved.Add(room.ToDSType(true) as Revit.Elements.Room);
                        }
                    }
                }

            }

            // Closing the transaction here commits all moves made in the loop together.
            TransactionManager.Instance.TransactionTaskDone();

            return moved;
        }

        /// <summary>
        /// A node to center room tags based on their overlaps with their respective rooms in a given view
        /// </summary>
        /// <param name="view">A view refrence form Dynamo</param>
        /// <param name="RoomTags">A list of Room Tags</param>
        [IsVisibleInDynamoLibrary(true)]
        [NodeCategory("Actions")]
        public static List<Element> RoomTagToRoom(Element view, List<Element> RoomTags)
        {
            List<Element> moved = new List<Element>();
            Document doc = DocumentManager.Instance.CurrentDBDocument;

            ElementCategoryFilter RoomTagCategoryFilter = new ElementCategoryFilter(BuiltInCategory.OST_RoomTags);

            // The collector is scoped to the given view's id. OfClass plus the room tag category
            // filter narrows it to room tags shown in that view.
            FilteredElementCollector collector = new FilteredElementCollector(doc, view.InternalElement.Id); collector.OfClass(typeof(SpatialElementTag));
            List<Autodesk.Revit.DB.Element> elements = collector.WherePasses(RoomTagCategoryFilter).ToList<Autodesk.Revit.DB.Element>();

            TransactionManager.Instance.EnsureInTransaction(doc);
            // Every element kept by the room tag category filter is cast to RoomTag.
            foreach (RoomTag tag in elements)
            {
                // Tags whose room is gone, whose view differs from the input view, or that are not
                // in the input list are skipped.
                if (tag.Room != null && view.InternalElement.Id == tag.View.Id && RoomTags.Any(t => t.InternalElement.Id == tag.Id))
                {
                    LocationPoint RoomTagLocation = tag.Location as LocationPoint;
                    LocationPoint RoomLocation = tag.Room.Location as LocationPoint;

                    // The tag moves onto the room's location point, not a centroid. For example, a
                    // room at (5, 5, 0) and a tag at (3, 6, 0) give a move of (2, -1, 0).
                    XYZ moveVector = RoomLocation.Point - RoomTagLocation.Point;
                    tag.Location.Move(moveVector);

                    moved.Add(tag.ToDSType(true));
                }
            }

            TransactionManager.Instance.TransactionTaskDone();
            return moved;

        }

        /// <summary>
        /// Collect Rooms by boundaries status
        /// </summary>

        [IsVisibleInDynamoLibrary(true)]
        [NodeCategory("Query")]
        [MultiReturn(new[] { "Placed", "Unplaced", "NotEnclosed", "Redundent"})]
        public static Dictionary<string, List<Element>> CollectRoomsByStatus()
        {
            var result = new Dictionary<string, List<Element>>();
            Document doc = DocumentManager.Instance.CurrentDBDocument;
            var placedRooms = new List<Element>();
            var unplacedRooms = new List<Element>();
            var notEnclosedRooms = new List<Element>();
            var redundantRooms = new List<Element>();

            // All rooms in the document are collected, placed or not, with no view scoping.
            var rooms = new FilteredElementCollector(doc)
                .OfCategory(BuiltInCategory.OST_Rooms).Cast<Autodesk.Revit.DB.Architecture.Room>().ToList();

            foreach (var room in rooms)
            {
                var segments = room.GetBoundarySegments(new SpatialElementBoundaryOptions());
                var dsRoom = room.ToDSType(true);
                // The checks run in order: no location, then no boundary segments, then zero area.
                // Each room lands in exactly one list, and only rooms passing all three count as
                // Placed.
                if (room.Location == null)
                {
                    unplacedRooms.Add(dsRoom);
                }
                else if (segments.Count < 1)
                {
                    notEnclosedRooms.Add(dsRoom);
                }
                else if (room.Area == 0)
                {
                    redundantRooms.Add(dsRoom);
                }
                else
                {
                    placedRooms.Add(dsRoom);
                }
            }

            // These keys must match the MultiReturn names exactly, including "Redundent", so
            // Dynamo can map each list to its output port.
            result.Add("Placed", placedRooms);
            result.Add("Unplaced", unplacedRooms);
            result.Add("NotEnclosed", notEnclosedRooms);
            result.Add("Redundent", redundantRooms);
            return result;
        }
    }
}// end of namespace
