using System.Collections.Generic;


using Autodesk.DesignScript.Runtime;
using Autodesk.DesignScript.Geometry;
using Revit;
using Revit.GeometryConversion;
using Revit.Elements;
using RevitServices.Persistence;
using Dynamo;
using Dynamo.Wpf;

using Dynamo.Graph.Nodes;

namespace QuasarII
{
    /// <summary>
    /// These are provided as references and will not be available in Dynamo visual programming interface.
    /// </summary>
    public class Samples
    {
        //private constructor so that the functions won't be available when load
        private Samples() { }
        /// <summary>
        /// Return the sum of two doubles.
        /// </summary>
        /// <param name="x">x value</param>
        /// <param name="y">y value</param>
        /// <returns>x + y</returns>
        [NodeCategory("Actions")]
        [IsVisibleInDynamoLibrary(false)]
        public static double Plus(double x, double y)
        {
            return x + y;
        }

        /// <summary>
        /// Create a rectangular grid
        /// </summary>
        /// <param name="xCount">The amount of grids in x dimension</param>
        /// <param name="yCount">The amount of grids in y dimension</param>
        /// <returns>list of Rectangles</returns>
        [NodeCategory("Create")]
        [IsVisibleInDynamoLibrary(false)]
        public static List<Rectangle> RectangularGrid(int xCount = 5, int yCount = 5)
        {
            // Rows step in Y and columns in X, both starting at 1, e.g. xCount=2, yCount=3 gives
            // centres (1..2, 1), (1..2, 2) and (1..2, 3).
            double incrementX = 0; double incrementY = 0;
            List<Rectangle> rectangles = new List<Rectangle>();
            for (int i = 0; i < yCount; i++)
            {
                incrementY += 1;
                incrementX = 0;
                for (int j = 0; j < xCount; j++)
                {
                    incrementX += 1;
                    Point basePoint = Point.ByCoordinates(incrementX, incrementY);
                    Vector normal = Vector.ZAxis();
                    Plane pl = Plane.ByOriginNormal(basePoint, normal);
                    // Each 1x1 rectangle is centred on its plane origin, so neighbouring cells
                    // touch edge to edge at unit spacing.
                    Rectangle rec = Rectangle.ByWidthLength(pl, 1, 1);
                    rectangles.Add(rec);
                }
            }
            return rectangles;
        }

        /// <summary>
        /// Return the sum and the product of two doubles.
        /// </summary>
        /// <param name="a">a value</param>
        /// <param name="b">b value</param>
        /// <returns>a + b as plus, a * b as multi</returns>
        [NodeCategory("Query")]
        [MultiReturn(new[] { "plus", "multi" })]
        [IsVisibleInDynamoLibrary(false)]
        public static Dictionary<string, object> MultiReturn(double a, double b)
        {
            Dictionary<string, object> outPut = new Dictionary<string, object>();
            var plusOutput = a + b;
            var multiOutput = a * b;
            outPut.Add("plus", plusOutput);
            outPut.Add("multi", multiOutput);
            return outPut;
        }

        /// <summary>
        /// Create a cube
        /// </summary>
        /// <param name="plane">base plane</param>
        /// <param name="x">x length</param>
        /// <param name="y">y length</param>
        /// <param name="z">z length</param>

        /// <returns>cube solid</returns>
        [NodeCategory("Create")]
        [IsVisibleInDynamoLibrary(false)]
        public static Solid CreateCube(double x, double y, double z, Autodesk.DesignScript.Geometry.Plane plane)
        {
            Rectangle bottom = Rectangle.ByWidthLength(plane, x, y);
            Surface surface = Surface.ByPatch(bottom);
            // The false argument makes the surface thicken to one side only, so the cube grows
            // from the base plane by z.
            return surface.Thicken(z, false);

        }


    }
}
