using System.Collections.Generic;
using System.Linq;

using Autodesk.DesignScript.Runtime;
using Revit.Elements;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Revit.GeometryConversion;
using RevitServices.Persistence;
using RevitServices.Transactions;
using ProtoGeometry = Autodesk.DesignScript.Geometry;
using Dynamo.Graph.Nodes;
using Element = Revit.Elements.Element;

namespace QuasarII
{
    public class MEPSpaces
    {
        private MEPSpaces()
        {
        }

        /// <summary>
        /// A node to get spaces by filtering MEP zones
        /// </summary>
        /// <param name="zone">An MEP Zone to use as an input filter to retrieve spaces</param>
        [IsVisibleInDynamoLibrary(true)]
        [NodeCategory("Query")]
        public static List<Element> GetSpacesByZone(Zone zone)
        {
            List<Element> Elements = new List<Element>();
            SpaceSet spaceSet = zone.Spaces;
            // Every space in the zone is wrapped in turn, so the result follows the zone's own
            // order.
            foreach (Space space in spaceSet)
            {
                Elements.Add(space.ToDSType(true));
            }
            return Elements;
        }

        /// <summary>
        /// A node used to center MEP spaces according to their room boundaries
        /// </summary>
        /// <param name="Spaces">MEP Spaces to center according to their room boundaries</param>
        [IsVisibleInDynamoLibrary(true)]
        [NodeCategory("Actions")]
        public static List<Element> CenterSpace(List<Element> Spaces)
        {
            Document doc = DocumentManager.Instance.CurrentDBDocument;
            List<Element> moved = new List<Element>();
            // Only spaces passing the checker are processed; null entries are still skipped below.
            var spaces = UtilsFunctions.SpaceQualChecker(Spaces);
            TransactionManager.Instance.EnsureInTransaction(doc);

            foreach (Space space in spaces)
            {
                if (space != null)
                {
                    LocationPoint spaceLocation = space.Location as LocationPoint;
                    BoundingBoxXYZ bounding = space.get_BoundingBox(null);

                    // Spaces without a bounding box or a point location, such as unplaced ones,
                    // are left unmoved and not returned.
                    if (bounding != null && spaceLocation != null)
                    {
                        XYZ basePt = spaceLocation.Point;
                        GeometryElement geometry = space.get_Geometry(new Options());
                        Solid geoSol = null;

                        // Only the first solid in the geometry is used for the centroid.
                        foreach (GeometryObject gO in geometry)
                        {
                            Solid sol = gO as Solid;
                            if (sol != null)
                            {
                                geoSol = sol;
                                break;
                            }
                        }

                        if (geoSol != null)
                        {
                            XYZ centroid = geoSol.ComputeCentroid();
                            // X and Y are the offset from the location to the centroid; centring is
                            // in plan, so Z stays.
                            XYZ moveVector = new XYZ(centroid.X - basePt.X, centroid.Y - basePt.Y, 0);
                            space.Location.Move(moveVector);

                            moved.Add(space.ToDSType(true));
                        }
                    }

                }
            }
            TransactionManager.Instance.TransactionTaskDone();
            return moved;
        }

        /// <summary>
        /// A node to center MEP space tags inside their spaces
        /// </summary>
        /// <param name="view">Current view reference form Dynamo</param>
        /// <param name="SpaceTags">A List of Space Tags to center inside their spaces</param>
        [IsVisibleInDynamoLibrary(true)]
        [NodeCategory("Actions")]
        public static List<Element> SpaceTagToSpace(Element view, List<Element> SpaceTags)
        {
            List<Element> moved = new List<Element>();
            Document doc = DocumentManager.Instance.CurrentDBDocument;

            ElementCategoryFilter spaceTagCategoryFilter = new ElementCategoryFilter(BuiltInCategory.OST_MEPSpaceTags);

            // Only tags owned by this view are collected, and the view id is compared again below.
            FilteredElementCollector collector = new FilteredElementCollector(doc, view.InternalElement.Id); collector.OfClass(typeof(SpatialElementTag));
            List<Autodesk.Revit.DB.Element> elements = collector.WherePasses(spaceTagCategoryFilter).ToList<Autodesk.Revit.DB.Element>();

            TransactionManager.Instance.EnsureInTransaction(doc);
            // The cast assumes every collected tag is a SpaceTag, which the category filter is
            // meant to ensure.
            foreach (SpaceTag tag in elements)
            {
                if (tag.Space != null && view.InternalElement.Id == tag.View.Id && SpaceTags.Any(t => t.InternalElement.Id == tag.Id))
                {
                    LocationPoint SpaceTagLocation = tag.Location as LocationPoint;
                    LocationPoint SpaceLocation = tag.Space.Location as LocationPoint;

                    // Moving by the difference puts the tag point exactly on the space location
                    // point.
                    XYZ moveVector = SpaceLocation.Point - SpaceTagLocation.Point;
                    tag.Location.Move(moveVector);

                    moved.Add(tag.ToDSType(true));
                }
            }

            TransactionManager.Instance.TransactionTaskDone();
            return moved;

        }

        /// <summary>
        /// A node to make MEP spaces names the same as their Room names, and numbering them with the room numbering.
        /// </summary>
        /// <param name="Spaces">List of MEP spaces selected to rename.</param>
        [IsVisibleInDynamoLibrary(true)]
        [NodeCategory("Actions")]
        public static List<Element> SpaceNameNumbering(List<Element> Spaces)
        {
            List<Element> renamed = new List<Element>();
            Document doc = DocumentManager.Instance.CurrentDBDocument;
            var SpacesCheck = UtilsFunctions.SpaceQualChecker(Spaces);

            TransactionManager.Instance.EnsureInTransaction(doc);

            foreach (var space in SpacesCheck)
            {
                // Room values are read from the space's "Room Number" and "Room Name" parameters.
                var RmNum = space.LookupParameter("Room Number").AsString();
                var RmName = space.LookupParameter("Room Name").AsString();

                // Empty or missing room values are skipped so a space not inside a room keeps its
                // current name and number.
                if (!string.IsNullOrEmpty(RmName) && !string.IsNullOrEmpty(RmNum))
                {
                    space.Name = RmName;
                    space.Number = RmNum;

                    renamed.Add(space.ToDSType(true));
                }
            }

            TransactionManager.Instance.TransactionTaskDone();

            return renamed;
        }
    }
}
