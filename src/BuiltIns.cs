using Autodesk.DesignScript.Runtime;
using System;

using System.Collections.Generic;
using System.Linq;

using Revit.Elements;
using Autodesk.Revit.DB;
using Revit.GeometryConversion;
using RevitServices.Persistence;
using RevitServices.Transactions;
using ProtoGeometry = Autodesk.DesignScript.Geometry;
using Element = Revit.Elements.Element;

namespace QuasarII
{
    /// <summary>
    /// A class for Operating with Revit Element BuiltIn Parameters.
    /// </summary>
    public class BuiltIns
    {

        private BuiltIns()
        {
        }

        /// <summary>
        /// A node which retieves a list of BuiltIn Parameters from a Revit element
        /// </summary>
        /// <param name="Element">Revit Element to find built in parameters from</param>
        /// <param name="ParameterNames">Name of Builtin Parameter to search for</param>
        [IsVisibleInDynamoLibrary(true)]
        public static Dictionary<string, BuiltInParameter> GetBuiltInParameterName(Element Element, List<string> ParameterNames)
        {
            // Every BuiltInParameter value is tried against the element for each requested name,
            // so cost grows with the enum size times the name count.
            var builtIns = new Dictionary<string, BuiltInParameter>();
            foreach (BuiltInParameter builtInParam in Enum.GetValues(typeof(BuiltInParameter)))
            {
                foreach (var name in ParameterNames)
                {
                    // get_Parameter returns null for parameters the element does not carry; the
                    // check keeps Definition from being read on null.
                    if (Element.InternalElement.get_Parameter(builtInParam) != null)
                    {
                        if (Element.InternalElement.get_Parameter(builtInParam).Definition.Name == name)
                        {
                            // A later enum value with the same display name overwrites an earlier
                            // one, so each name maps to the last match found.
                            builtIns[name] = builtInParam;
                        }
                    }
                }
            }

            // Names that match no parameter on the element are simply absent from the result.
            return builtIns;
        }

        /// <summary>
        /// A node which retieves a list of Enum for Builtin Categories from a list of Revit Categories
        /// </summary>
        /// <param name="categories">A list of Revit Category to get their BuiltIn Enum for them</param>
        [IsVisibleInDynamoLibrary(true)]
        public static Dictionary<string, BuiltInCategory> GetBuiltInCategory(List<Revit.Elements.Category> categories)
        {
            var enums = new Dictionary<string, BuiltInCategory>();
            // Each enum value is turned into an ElementId and its integer compared with the
            // category Id, so only categories backed by a built-in enum are returned.
            foreach (BuiltInCategory builtInCategory in Enum.GetValues(typeof(BuiltInCategory)))
            {
                ElementId ID = new ElementId(builtInCategory);
                foreach (var cat in categories)
                {
                    if (cat.Id == ID.IntegerValue)
                    {
                        // Keyed by category name, so two input categories sharing a name keep only
                        // the last enum written.
                        enums[cat.Name] = builtInCategory;
                    }

                    else
                    {
                        continue;
                    }
                }


            }

            return enums;
        }
    }
}
