/*
 * Collects every non-type element of one category from a given Revit document, such as a linked
 * one, and returns them as Dynamo elements. The category's Id is turned into a BuiltInCategory,
 * which drives a category filter on a collector over that document. No transaction is opened
 * because nothing is changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.DesignScript.Runtime;
using Revit.Elements;
using Autodesk.Revit.DB;
using Revit.GeometryConversion;
using RevitServices.Persistence;
using RevitServices.Transactions;
using ProtoGeometry = Autodesk.DesignScript.Geometry;
using Element = Revit.Elements.Element;
using Category = Revit.Elements.Category;

namespace QuasarII
{
    public class LinkDocument
    {
        private LinkDocument()
        {
        }

        ///<summary>
        /// A node to retieve specific element from a linked document
        /// </summary>
        /// <param name="Category">Element Category to get elements</param>
        /// <param name="Document">Linked Document to look for elements</param>
        [IsVisibleInDynamoLibrary(true)]
        public static List<Element> GetElementFromLinkDocument(Category Category, Autodesk.Revit.DB.Document Document)
        {
            // Category.Id is taken as the integer value of a BuiltInCategory, so the lookup relies
            // on the category being a built-in one.
            var builtCategory = (BuiltInCategory)Enum.ToObject(typeof(BuiltInCategory), Category.Id);
            var filter = new ElementCategoryFilter(builtCategory);

            // WhereElementIsNotElementType leaves out family and system types, so only placed
            // instances come back.
            var collector = new FilteredElementCollector(Document)
                    .WherePasses(filter)
                    .WhereElementIsNotElementType()
                    .ToElements();

            // ToDSType(true) wraps each element as owned by Revit.
            return collector
                .Select<Autodesk.Revit.DB.Element, Element>(x => x.ToDSType(true))
                .ToList();
        }

    }
}
