/*
 * Moves a list of spaces into a target zone inside the current Dynamo transaction. Each space is
 * first taken out of any zone it already belongs to. All of them are then added to the target in
 * one AddSpaces call, and the zone is returned.
 */
using System.Collections.Generic;
using Autodesk.DesignScript.Runtime;
using Autodesk.DesignScript.Geometry;
using Revit;
using Revit.GeometryConversion;
using Revit.Elements;
using RevitServices.Persistence;
using RevitServices.Transactions;
using Dynamo;
using Dynamo.Wpf;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Architecture;

using Dynamo.Graph.Nodes;
using Element = Revit.Elements.Element;

namespace QuasarII
{
    /// <summary>
    /// Utility to manipulate zones.
    /// </summary>
    public class ZoneUtility
    {

        // Private Constructor
        private ZoneUtility() { }

        /// <summary>
        /// Adding space to zone.
        /// </summary>

        [NodeCategory("Query")]
        [IsVisibleInDynamoLibrary(true)]
        public static Autodesk.Revit.DB.Mechanical.Zone AddSpacesToZone(Autodesk.Revit.DB.Mechanical.Zone zone, List<Element> Spaces)
        {
            Document doc = DocumentManager.Instance.CurrentDBDocument;
            TransactionManager.Instance.EnsureInTransaction(doc);
            SpaceSet spaceSet = new SpaceSet();
            foreach (Element ele in Spaces)
            {
                // This is a direct cast, so any element that is not a space throws
                // InvalidCastException.
                Autodesk.Revit.DB.Mechanical.Space toInsert = (Autodesk.Revit.DB.Mechanical.Space)ele.InternalElement;
                Autodesk.Revit.DB.Mechanical.Zone prevZone = toInsert.Zone;
                // Removing the space from its old zone first leaves it in the target zone only; a
                // space already in the target is removed here and then added back by AddSpaces.
                if (prevZone != null)
                {
                    // Remove space
                    SpaceSet spaceSetToRemove = new SpaceSet();
                    spaceSetToRemove.Insert(toInsert);
                    prevZone.RemoveSpaces(spaceSetToRemove);

                }
                spaceSet.Insert(toInsert);
            }
            // The whole set is added after the loop, so every space has already left its previous
            // zone when AddSpaces runs.
            zone.AddSpaces(spaceSet);
            TransactionManager.Instance.TransactionTaskDone();
            return zone;


        }

    }
}
