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
using Element = Revit.Elements.Element;
using View = Autodesk.Revit.DB.View;


namespace QuasarII
{
    public class ElementGraphics
    {

        private ElementGraphics()
        {
        }

        /// <summary>
        /// A node which that copy filters from one view and apply it to another view
        /// </summary>
        /// <param name="FromView">The source view</param>
        /// <param name="ToViews">The destination views</param>

        [IsVisibleInDynamoLibrary(true)]
        public static List<Element> CopyFiltersFromView(Revit.Elements.Views.View FromView, List<Revit.Elements.Views.View> ToViews)
        {
            // The three lists are filled in step and stay index-aligned, so the Zip calls below
            // pair each filter with its own settings and visibility.
            var filterIds = new List<ElementId>();
            var overrideSettings = new List<OverrideGraphicSettings>();
            var visibility = new List<bool>();
            var result = new List<Element>();

            var view = FromView.InternalElement as View;

            foreach (var filterId in view.GetFilters())
            {
                filterIds.Add(filterId);
                overrideSettings.Add(view.GetFilterOverrides(filterId));
                visibility.Add(view.GetFilterVisibility(filterId));
            }

            // One transaction covers every target view; nothing is written before all source data
            // has been read.
            TransactionManager.Instance.EnsureInTransaction(DocumentManager.Instance.CurrentDBDocument);

            foreach (var ToView in ToViews)
            {

                var targetView = ToView.InternalElement as View;

                // SetFilterOverrides on a view that lacks the filter is expected to add it, so the
                // overrides are applied before the visibility.
                foreach (var (filterId, settings) in filterIds.Zip(overrideSettings, Tuple.Create))
                {
                    targetView.SetFilterOverrides(filterId, settings);
                }

                foreach (var (filterId, vis) in filterIds.Zip(visibility, Tuple.Create))
                {
                    targetView.SetFilterVisibility(filterId, vis);
                }

                // The input wrapper is returned as given, so the output order matches ToViews.
                result.Add(ToView);

            }

            // End the transaction for ToViews
            TransactionManager.Instance.TransactionTaskDone();
            return result;
        }

        /// <summary>
        /// A node which that hide/unhide a list of elements in a list of view
        /// </summary>
        /// <param name="Elements">Revit elements that needs to be hid/unhid</param>
        /// <param name="Views">The views HideUnhideElementsInView will operate on</param>
        /// <param name="HideUnhide">Defines if we need to hide or unhide the elements.</param>

        [IsVisibleInDynamoLibrary(true)]
        public static string HideUnhideElementsInViews(List<Element> Elements, List<Element> Views, bool HideUnhide)
        {
            //Instantiate new list to store IDs
            var Ids = new List<ElementId>();

            // The following code hid/Unhides the elements in selected Views
            TransactionManager.Instance.EnsureInTransaction(DocumentManager.Instance.CurrentDBDocument);

            // All ids are gathered first so each view gets a single hide or unhide call for the
            // whole set.
            foreach (var element in Elements) //loop that iterate throw user selected elements
            {
                Ids.Add(element.InternalElement.Id); // grab ids of the native revit elements and add them to a list
            }

            foreach (var element in Views) //loop that iterate throw user selected views
            {
                // True hides and false unhides; the same id list is used for every view.
                if (HideUnhide)
                {
                    var view = element.InternalElement as View; // grab views and convert them to native revit views
                    view.HideElements(Ids);
                }
                else
                {
                    var view = element.InternalElement as View; // grab views and convert them to native revit views
                    view.UnhideElements(Ids);
                }
            }

            TransactionManager.Instance.TransactionTaskDone();

            // Report back results. Beautiful. 
            return $"{Elements.Count} Element(s), {(HideUnhide ? "Hid" : "Unhid")} in {Views.Count} View(s).";

        }

        /// <summary>
        /// A node which that hide/unhide Grid and levels in a view
        /// </summary>
        /// <param name="Hide">Defines if we need to hide or unhide the grids and levels.</param>
        [IsVisibleInDynamoLibrary(true)]
        public static string HideUnhideLinkLevelGrid(bool Hide)
        {
            // The filter is found by this exact name, so renaming it here leaves the filter made
            // on earlier runs unused and builds a second one.
            var FilterName = "LinkLevelGrid_QuasarIIPackage";
            var Doc = DocumentManager.Instance.CurrentDBDocument;
            var View = Doc.ActiveView;
            bool SkipVisFilter = false;
            // Filter visibility is the inverse of Hide: true hides the matching elements by making
            // the filter not visible.
            var visual = !Hide;

            TransactionManager.Instance.EnsureInTransaction(Doc);

            //Check for the filter
            var Existing_Filters = new FilteredElementCollector(Doc).OfClass(typeof(FilterElement)).ToElements();
            var view_Filters = View.GetFilters();

            var view_FiltersName = new List<string>();
            foreach (ElementId aFilter in view_Filters)
            {
                view_FiltersName.Add(Doc.GetElement(aFilter).Name);
            }

            // Both branches set SkipVisFilter, so a filter with this name in the document is
            // reused and a new one is only created when none exists.
            foreach (var aFilter in Existing_Filters)
            {
                if (FilterName == aFilter.Name && !view_FiltersName.Contains(FilterName))
                {
                    View.AddFilter(aFilter.Id);
                    View.SetFilterVisibility(aFilter.Id, visual);

                    SkipVisFilter = true;
                }

                if (FilterName == aFilter.Name && view_FiltersName.Contains(FilterName))
                {
                    View.SetFilterVisibility(aFilter.Id, visual); 

                    SkipVisFilter = true;
                }
            }

            // create a new filter if no filter is found

            if (SkipVisFilter == false)
            {
                //Filtering Grids and Levels
                var Grids = new FilteredElementCollector(Doc).OfClass(typeof(Autodesk.Revit.DB.Grid)).ToElements();
                var Levels = new FilteredElementCollector(Doc).OfClass(typeof(Autodesk.Revit.DB.Level)).ToElements();

                // First() throws when the document has no grids or no levels, so at least one of
                // each is required.
                var GridLevelCategories = new List<ElementId>
                { Grids.First().Category.Id, Levels.First().Category.Id }; // gather Grids and Levels categories

                var GridTypeIds = new HashSet<ElementId>();
                var LevelTypeIds = new HashSet<ElementId>();

                // Every grid and every level has its type id collected.
                foreach (var grid in Grids)
                {
                    GridTypeIds.Add(grid.GetTypeId()); //find grid type id and add to hash set
                }
                foreach (var level in Levels)
                {
                    LevelTypeIds.Add(level.GetTypeId()); //find level type id and add to hash set		
                }

                //Renaming the types 

                var GridTypes = new List<Autodesk.Revit.DB.Element>();
                var LevelTypes = new List<Autodesk.Revit.DB.Element>();
                var AllTypes = new List<Autodesk.Revit.DB.Element>();

                // Every grid type and every level type is gathered.
                foreach (var gridTypeId in GridTypeIds)
                {
                    GridTypes.Add(Doc.GetElement(gridTypeId)); //get grid types by id 
                }
                foreach (var levelTypeId in LevelTypeIds)
                {
                    LevelTypes.Add(Doc.GetElement(levelTypeId)); //get level types by id	
                }

                AllTypes.AddRange(GridTypes);
                AllTypes.AddRange(LevelTypes);

                // Types already carrying the suffix are left alone, so repeated runs do not stack
                // "_quasar2".
                foreach (var ele in AllTypes)
                {
                    if (!ele.LookupParameter("Type Name").AsString().Contains("_quasar2"))
                    {
                        ele.Name = ele.LookupParameter("Type Name").AsString() + "_quasar2";
                    }
                }

                var filterRules = new List<FilterRule>();

                var parameterId = AllTypes.First().LookupParameter("Type Name").Id;

                // The rule keeps elements whose type name does not end with "_quasar2", so only
                // the renamed types escape the filter's visibility.
                var filterRule = ParameterFilterRuleFactory.CreateNotEndsWithRule(parameterId, "_quasar2", false);
                filterRules.Add(filterRule);

                var parameterFilter = new ElementParameterFilter(filterRules);
                // The filter is scoped to the grid and level categories taken from the first grid
                // and level.
                var FinalFilter = ParameterFilterElement.Create(Doc, FilterName, GridLevelCategories, parameterFilter);

                var NewOvr = new OverrideGraphicSettings();

                // Default overrides are applied so the filter has no graphic effect beyond its
                // visibility.
                View.SetFilterOverrides(FinalFilter.Id, NewOvr);
                View.SetFilterVisibility(FinalFilter.Id, visual);
            }

            TransactionManager.Instance.TransactionTaskDone();

            // The message is based on visual, which is the inverse of Hide.
            return visual ? "Unhid Grids & Levels." : "Hid Grids & Levels.";

        }
    }
}// end of namespace
