/*
 * Declares an empty class with only a private constructor, so nothing can create it.
 */
using Autodesk.DesignScript.Runtime;
using Revit.Elements;
using Autodesk.Revit.DB;
using Revit.GeometryConversion;
using RevitServices.Persistence;
using RevitServices.Transactions;
using ProtoGeometry = Autodesk.DesignScript.Geometry;

namespace QuasarII
{
    public class RvtNodes
    {
        private RvtNodes()
        {
        }

    }// end of class
}
