using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using RevitServices.Persistence;
using Xunit;

// The nodes share the host's current document, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QuasarII.Tests
{
    /// <summary>
    /// Builds models in the Revit stand-in, as a host would before running nodes.
    /// </summary>
    internal static class Model
    {
        public static Document Current()
        {
            var doc = new Document();
            DocumentManager.Instance.CurrentDBDocument = doc;
            return doc;
        }

        public static BoundingBoxXYZ Box(double x0, double y0, double z0, double x1, double y1, double z1) =>
            new BoundingBoxXYZ { Min = new XYZ(x0, y0, z0), Max = new XYZ(x1, y1, z1) };

        /// <summary>A placed, bounded room with its location point at the box's lower corner.</summary>
        public static Room PlacedRoom(Document doc, string name, BoundingBoxXYZ box, Level level = null) => new Room(doc)
        {
            Name = name,
            Number = name.Length.ToString(),
            Box = box,
            Location = new LocationPoint(box.Min),
            LevelId = level?.Id ?? ElementId.InvalidElementId
        };
    }
}
