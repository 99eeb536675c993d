/*
 * Collects the non-type elements on one user workset of the current document and returns them as
 * Dynamo elements. One method finds the workset by its name and the other takes the workset
 * itself; both build the same workset filter. Each returns an empty list when no workset is found
 * or given.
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
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Architecture;

using Dynamo.Graph.Nodes;
using Element = Revit.Elements.Element;

namespace QuasarII
{
    public class WorksetUtility
    {

        // private constructor
        private WorksetUtility() { }

        /// <summary>
        /// Retrieve all elements by item.
        /// </summary>
        /// <param name="WorksetName">Workset Name</param>
        public static List<Element> AllElementsByWorksetName(string WorksetName)
        {
            List<Element> elements = new List<Element>();

            // Worksets
            Document doc = DocumentManager.Instance.CurrentDBDocument;
            // Only user worksets are searched, and the first one whose Name equals WorksetName
            // exactly is taken; if none matches, target is null.
            List<Autodesk.Revit.DB.Workset> worksets = new FilteredWorksetCollector(doc).OfKind(WorksetKind.UserWorkset).ToWorksets().ToList();
            Autodesk.Revit.DB.Workset target = worksets.Where(x => x.Name == WorksetName).FirstOrDefault();


            
            if (target != null)
            {
                // With false, the filter keeps the elements on the workset instead of inverting
                // the match; the next call then drops element types.
                ElementWorksetFilter ewfilter = new ElementWorksetFilter(target.Id, false);
                List<Autodesk.Revit.DB.Element> WorksetElements = new FilteredElementCollector(doc).WherePasses(ewfilter).WhereElementIsNotElementType().ToList();

                foreach (Autodesk.Revit.DB.Element ele in WorksetElements)
                {
                    // ToDSType(true) wraps each element for Dynamo and marks it as owned by Revit
                    // rather than by Dynamo.
                    elements.Add(ele.ToDSType(true));
                }             
            }
            return elements;
        }


        /// <summary>
        /// Retrieve all elements by item.
        /// </summary>
        /// <param name="workset">workset</param>
        public static List<Element> AllElementsOfWorkset(Autodesk.Revit.DB.Workset workset)
        {
            List<Element> elements = new List<Element>();

            // Worksets
            Document doc = DocumentManager.Instance.CurrentDBDocument;


            // A null workset gives an empty list; otherwise this uses the same filter and wrapping
            // as AllElementsByWorksetName.
            if (workset != null)
            {
                ElementWorksetFilter ewfilter = new ElementWorksetFilter(workset.Id, false);
                List<Autodesk.Revit.DB.Element> WorksetElements = new FilteredElementCollector(doc).WherePasses(ewfilter).WhereElementIsNotElementType().ToList();

                foreach (Autodesk.Revit.DB.Element ele in WorksetElements)
                {
                    elements.Add(ele.ToDSType(true));
                }
            }
            return elements;
        }
    }

}
