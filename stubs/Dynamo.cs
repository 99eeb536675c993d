// Stand-in for Dynamo (Autodesk.DesignScript.Runtime, Autodesk.DesignScript.Geometry, Dynamo.Graph.Nodes and
// Dynamo.Wpf). Dynamo is a host program that no registry serves; this holds the attributes that mark the nodes
// and a plain geometry that keeps what the sample nodes make: rectangles centred on a horizontal plane, a
// patch's area and a thickened solid's volume.
using System;
using System.Collections.Generic;

namespace Autodesk.DesignScript.Runtime
{
    public class IsVisibleInDynamoLibraryAttribute : Attribute
    {
        public IsVisibleInDynamoLibraryAttribute(bool visible)
        {
            Visible = visible;
        }

        public bool Visible { get; }
    }

    public class MultiReturnAttribute : Attribute
    {
        public MultiReturnAttribute(string[] returnKeys)
        {
            ReturnKeys = returnKeys;
        }

        public IEnumerable<string> ReturnKeys { get; }
    }
}

namespace Dynamo.Graph.Nodes
{
    public class NodeCategoryAttribute : Attribute
    {
        public NodeCategoryAttribute(string category)
        {
            Category = category;
        }

        public string Category { get; }
    }
}

namespace Dynamo.Wpf
{
    /// <summary>Empty: the node library imports this namespace and calls nothing in it.</summary>
    public static class NamespaceMarker { }
}

namespace Autodesk.DesignScript.Geometry
{
    public class Point
    {
        public double X { get; internal set; }
        public double Y { get; internal set; }
        public double Z { get; internal set; }

        public static Point ByCoordinates(double x, double y) => new Point { X = x, Y = y };
    }

    public class Vector
    {
        public double X { get; internal set; }
        public double Y { get; internal set; }
        public double Z { get; internal set; }

        public static Vector ZAxis() => new Vector { Z = 1 };
    }

    public class Plane
    {
        public Point Origin { get; internal set; }
        public Vector Normal { get; internal set; }

        public static Plane ByOriginNormal(Point origin, Vector normal) => new Plane { Origin = origin, Normal = normal };
    }

    public abstract class Curve { }

    /// <summary>
    /// A rectangle centred on its plane's origin, its width along X and its length along Y (horizontal planes only).
    /// </summary>
    public class Rectangle : Curve
    {
        public double Width { get; internal set; }
        public double Height { get; internal set; }
        public Point[] Points { get; internal set; }

        public static Rectangle ByWidthLength(Plane plane, double width, double length)
        {
            Point o = plane.Origin;
            Point Corner(double dx, double dy) => new Point { X = o.X + dx, Y = o.Y + dy, Z = o.Z };
            return new Rectangle
            {
                Width = width,
                Height = length,
                Points = new[] { Corner(-width / 2, -length / 2), Corner(width / 2, -length / 2), Corner(width / 2, length / 2), Corner(-width / 2, length / 2) }
            };
        }
    }

    public class Surface
    {
        public double Area { get; internal set; }

        /// <summary>The patch of a closed curve; rectangles are the closed curves this stand-in knows.</summary>
        public static Surface ByPatch(Curve closedCurve)
        {
            var rectangle = (Rectangle)closedCurve;
            return new Surface { Area = rectangle.Width * rectangle.Height };
        }

        /// <summary>Thickens by the thickness on one side, or on each side when bothSides is true.</summary>
        public Solid Thicken(double thickness, bool bothSides) => new Solid { Volume = Area * thickness * (bothSides ? 2 : 1) };
    }

    public class Solid
    {
        public double Volume { get; internal set; }
    }
}
