// Stand-in for Revit's API (Autodesk.Revit.DB, Autodesk.Revit.DB.Architecture, Autodesk.Revit.DB.Mechanical
// and Autodesk.Revit.UI). Revit is a host program that no registry serves, so this is a plain in-memory model
// that holds the types and members the node library calls, plus the constructors and settable properties that
// a host, the example or a test needs to build a model. Rooms and spaces take their shape from a box.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    /// <summary>
    /// An in-memory imitation of the Revit model. Each element registers itself with its document
    /// when it is constructed, parameters read and write the element's own properties through
    /// delegates, and collectors narrow the document's element list lazily. The BuiltInCategory and
    /// BuiltInParameter members here get consecutive values of their own, not the values Revit
    /// gives them.
    /// </summary>
    public enum BuiltInCategory
    {
        OST_Walls = -2000100, OST_Levels, OST_Grids, OST_Views, OST_Rooms, OST_RoomTags,
        OST_MEPSpaces, OST_MEPSpaceTags, OST_HVAC_Zones, OST_Elev, OST_Filters
    }

    public enum BuiltInParameter
    {
        VIEW_DETAIL_LEVEL = -1000100, ROOM_NAME, ROOM_NUMBER, SPACE_ROOM_NAME, SPACE_ROOM_NUMBER, ALL_MODEL_TYPE_NAME
    }

    public enum ViewType { Undefined, FloorPlan, CeilingPlan, EngineeringPlan, Elevation, Section, ThreeD }

    public enum DisplayStyle { Undefined, Wireframe, HLR, Shading, ShadingWithEdges }

    public enum DisplayUnit { METRIC, IMPERIAL }

    public enum WorksetKind { UserWorkset, StandardWorkset, ViewWorkset }

    public record ElementId(int IntegerValue)
    {
        public static readonly ElementId InvalidElementId = new ElementId(-1);

        public ElementId(BuiltInCategory category) : this((int)category) { }

        public ElementId(BuiltInParameter parameter) : this((int)parameter) { }
    }

    public record WorksetId(int IntegerValue);

    public record XYZ(double X, double Y, double Z)
    {
        public static XYZ operator +(XYZ a, XYZ b) => new XYZ(a.X + b.X, a.Y + b.Y, a.Z + b.Z);

        public static XYZ operator -(XYZ a, XYZ b) => new XYZ(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
    }

    public class BoundingBoxXYZ
    {
        public XYZ Min { get; set; }
        public XYZ Max { get; set; }
    }

    /// <summary>
    /// A model: its elements, with ids in the order they were made, and its worksets.
    /// </summary>
    public class Document
    {
        private readonly List<Element> elements = new List<Element>();
        internal readonly List<Workset> Worksets = new List<Workset>();

        public Document()
        {
            new Workset(this, "Workset1");
        }

        public View ActiveView { get; set; }
        public DisplayUnit DisplayUnitSystem { get; set; }

        /// <summary>True between TransactionManager.EnsureInTransaction and TransactionTaskDone.</summary>
        public bool IsModifiable { get; internal set; }

        internal IEnumerable<Element> Elements => elements;

        internal ElementId Add(Element element)
        {
            elements.Add(element);
            return new ElementId(elements.Count);
        }

        public Element GetElement(ElementId id) => elements.FirstOrDefault(e => e.Id == id);

        internal void EnsureModifiable()
        {
            if (!IsModifiable)
            {
                throw new InvalidOperationException("Attempt to modify the model outside of a transaction.");
            }
        }
    }

    public class Category
    {
        public Category(BuiltInCategory category)
        {
            Id = new ElementId(category);
            Name = category.ToString().Substring(4);
        }

        public ElementId Id { get; }
        public string Name { get; }
    }

    public class Definition
    {
        public string Name { get; internal set; }
    }

    /// <summary>
    /// A parameter reads and writes the element's own state, so a name and a built-in id lead to the same value.
    /// </summary>
    public class Parameter
    {
        private readonly Func<object> read;
        private readonly Action<int> write;

        internal Parameter(BuiltInParameter builtIn, string name, Func<object> read, Action<int> write = null)
        {
            BuiltIn = builtIn;
            Id = new ElementId(builtIn);
            Definition = new Definition { Name = name };
            this.read = read;
            this.write = write;
        }

        internal BuiltInParameter BuiltIn { get; }
        public ElementId Id { get; }
        public Definition Definition { get; }

        public string AsString() => read() as string;

        /// <summary>
        /// Writes the value without checking for an open transaction and always returns true,
        /// unlike Revit, which throws when the document is not modifiable.
        /// </summary>
        public bool Set(int value)
        {
            write(value);
            return true;
        }
    }

    public class Element
    {
        internal readonly List<Parameter> Parameters = new List<Parameter>();

        public Element(Document document)
        {
            Document = document;
            WorksetId = document.Worksets[0].Id;
            Id = document.Add(this);
        }

        public Document Document { get; }
        public ElementId Id { get; }
        public virtual string Name { get; set; } = "";
        public Category Category { get; set; }
        public Location Location { get; set; }
        public ElementId LevelId { get; set; } = ElementId.InvalidElementId;
        public ElementId OwnerViewId { get; set; } = ElementId.InvalidElementId;
        public ElementId TypeId { get; set; } = ElementId.InvalidElementId;
        public WorksetId WorksetId { get; set; }

        public ElementId GetTypeId() => TypeId;

        public Parameter get_Parameter(BuiltInParameter parameter) => Parameters.FirstOrDefault(p => p.BuiltIn == parameter);

        public Parameter LookupParameter(string name) => Parameters.FirstOrDefault(p => p.Definition.Name == name);

        /// <summary>
        /// In this stub only a room or space overrides this, so every other element gives null,
        /// unlike Revit, which gives a box for most model elements.
        /// </summary>
        public virtual BoundingBoxXYZ get_BoundingBox(View view) => null;

        public virtual GeometryElement get_Geometry(Options options) => null;

        public bool IsHidden(View view) => view.HiddenIds.Contains(Id);
    }

    /// <summary>
    /// A type; its "Type Name" parameter is its Name.
    /// </summary>
    public class ElementType : Element
    {
        public ElementType(Document document) : base(document)
        {
            Parameters.Add(new Parameter(BuiltInParameter.ALL_MODEL_TYPE_NAME, "Type Name", () => Name));
        }
    }

    public class ViewFamilyType : ElementType
    {
        public ViewFamilyType(Document document) : base(document) { }
    }

    public class Level : Element
    {
        public Level(Document document) : base(document)
        {
            Category = new Category(BuiltInCategory.OST_Levels);
        }
    }

    public class Grid : Element
    {
        public Grid(Document document) : base(document)
        {
            Category = new Category(BuiltInCategory.OST_Grids);
        }
    }

    public abstract class Location
    {
        public abstract bool Move(XYZ translation);
    }

    public class LocationPoint : Location
    {
        public LocationPoint(XYZ point)
        {
            Point = point;
        }

        public XYZ Point { get; set; }

        public override bool Move(XYZ translation)
        {
            Point += translation;
            return true;
        }
    }

    public class Options { }

    public abstract class GeometryObject { }

    public abstract class Curve : GeometryObject
    {
        private protected XYZ[] ends;

        public XYZ GetEndPoint(int index) => ends[index];
    }

    public class Line : Curve
    {
        public static Line CreateBound(XYZ start, XYZ end) => new Line { ends = new[] { start, end } };
    }

    public class CurveLoop : IEnumerable<Curve>
    {
        private readonly List<Curve> curves;

        private CurveLoop(IEnumerable<Curve> curves)
        {
            this.curves = curves.ToList();
        }

        /// <summary>
        /// Takes the curves as given without checking that they join end to end, unlike Revit,
        /// which throws for curves that do not form a contiguous loop.
        /// </summary>
        public static CurveLoop Create(IList<Curve> curves) => new CurveLoop(curves);

        /// <summary>The closed loop of lines through the points.</summary>
        internal static CurveLoop Through(params XYZ[] points) =>
            new CurveLoop(points.Select((p, i) => Line.CreateBound(p, points[(i + 1) % points.Length])));

        public IEnumerator<Curve> GetEnumerator() => curves.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Face : GeometryObject
    {
        private readonly CurveLoop outer;

        internal Face(CurveLoop outer)
        {
            this.outer = outer;
        }

        public IList<CurveLoop> GetEdgesAsCurveLoops() => new List<CurveLoop> { outer };
    }

    public class FaceArray : List<Face> { }

    /// <summary>
    /// A box-shaped solid: its faces are the bottom, the top, then the four sides.
    /// </summary>
    public class Solid : GeometryObject
    {
        private readonly BoundingBoxXYZ box;

        internal Solid(BoundingBoxXYZ box)
        {
            this.box = box;
            XYZ[] bottom = SpatialElement.Corners(box, box.Min.Z), top = SpatialElement.Corners(box, box.Max.Z);
            Faces.Add(new Face(CurveLoop.Through(bottom)));
            Faces.Add(new Face(CurveLoop.Through(top)));
            for (int i = 0; i < 4; i++)
            {
                Faces.Add(new Face(CurveLoop.Through(bottom[i], bottom[(i + 1) % 4], top[(i + 1) % 4], top[i])));
            }
        }

        public FaceArray Faces { get; } = new FaceArray();

        public XYZ ComputeCentroid() =>
            new XYZ((box.Min.X + box.Max.X) / 2, (box.Min.Y + box.Max.Y) / 2, (box.Min.Z + box.Max.Z) / 2);
    }

    public class GeometryElement : GeometryObject, IEnumerable<GeometryObject>
    {
        private readonly List<GeometryObject> objects;

        internal GeometryElement(params GeometryObject[] objects)
        {
            this.objects = objects.ToList();
        }

        public IEnumerator<GeometryObject> GetEnumerator() => objects.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class SpatialElementBoundaryOptions { }

    public class BoundarySegment
    {
        private readonly Curve curve;

        internal BoundarySegment(Curve curve)
        {
            this.curve = curve;
        }

        public Curve GetCurve() => curve;
    }

    /// <summary>
    /// A room or space. Box is its shape: with no box it has no boundary, with no Location it is unplaced.
    /// </summary>
    public class SpatialElement : Element
    {
        public SpatialElement(Document document) : base(document)
        {
            Parameters.Add(new Parameter(BuiltInParameter.ROOM_NAME, "Name", () => Name));
            Parameters.Add(new Parameter(BuiltInParameter.ROOM_NUMBER, "Number", () => Number));
        }

        public string Number { get; set; } = "";
        public BoundingBoxXYZ Box { get; set; }
        public double Area => Box == null ? 0 : (Box.Max.X - Box.Min.X) * (Box.Max.Y - Box.Min.Y);
        public Level Level => Document.GetElement(LevelId) as Level;

        internal static XYZ[] Corners(BoundingBoxXYZ box, double z) => new[]
        {
            new XYZ(box.Min.X, box.Min.Y, z), new XYZ(box.Max.X, box.Min.Y, z),
            new XYZ(box.Max.X, box.Max.Y, z), new XYZ(box.Min.X, box.Max.Y, z)
        };

        internal bool Contains(XYZ p) => Box != null && Location != null
            && p.X >= Box.Min.X && p.X <= Box.Max.X && p.Y >= Box.Min.Y && p.Y <= Box.Max.Y
            && p.Z >= Box.Min.Z && p.Z <= Box.Max.Z;

        public IList<IList<BoundarySegment>> GetBoundarySegments(SpatialElementBoundaryOptions options)
        {
            var loops = new List<IList<BoundarySegment>>();
            if (Box != null)
            {
                loops.Add(CurveLoop.Through(Corners(Box, Box.Min.Z)).Select(c => new BoundarySegment(c)).ToList());
            }
            return loops;
        }

        public override BoundingBoxXYZ get_BoundingBox(View view) =>
            Box == null ? null : new BoundingBoxXYZ { Min = Box.Min, Max = Box.Max };

        public override GeometryElement get_Geometry(Options options) =>
            Box == null ? new GeometryElement() : new GeometryElement(new Solid(Box));
    }

    public class SpatialElementTag : Element
    {
        public SpatialElementTag(Document document, View view, XYZ point) : base(document)
        {
            View = view;
            OwnerViewId = view.Id;
            Location = new LocationPoint(point);
        }

        public View View { get; }
    }

    /// <summary>
    /// This stub holds no settings, unlike Revit's class, which carries colours, patterns and line
    /// weights for the overridden elements.
    /// </summary>
    public class OverrideGraphicSettings { }

    public class ViewCropRegionShapeManager
    {
        private readonly List<CurveLoop> shape = new List<CurveLoop>();

        public IList<CurveLoop> GetCropShape() => shape.ToList();

        public void SetCropShape(CurveLoop boundary)
        {
            shape.Clear();
            shape.Add(boundary);
        }
    }

    /// <summary>
    /// A view with its filters (each with overrides and visibility), hidden elements, crop and display settings.
    /// </summary>
    public class View : Element
    {
        private readonly List<ElementId> filters = new List<ElementId>();
        private readonly Dictionary<ElementId, OverrideGraphicSettings> overrides = new Dictionary<ElementId, OverrideGraphicSettings>();
        private readonly Dictionary<ElementId, bool> visibility = new Dictionary<ElementId, bool>();
        private readonly ViewCropRegionShapeManager cropShape = new ViewCropRegionShapeManager();
        internal readonly HashSet<ElementId> HiddenIds = new HashSet<ElementId>();

        public View(Document document, ViewType viewType) : base(document)
        {
            ViewType = viewType;
            Category = new Category(BuiltInCategory.OST_Views);
            Parameters.Add(new Parameter(BuiltInParameter.VIEW_DETAIL_LEVEL, "Detail Level", () => DetailLevel, v => DetailLevel = v));
        }

        public ViewType ViewType { get; }
        public bool IsTemplate { get; set; }
        public Level GenLevel { get; set; }
        public BoundingBoxXYZ CropBox { get; set; }
        public bool CropBoxActive { get; set; }
        public bool CropBoxVisible { get; set; } = true;
        public int Scale { get; set; } = 100;
        public DisplayStyle DisplayStyle { get; set; } = DisplayStyle.HLR;
        public int DetailLevel { get; set; }

        public ViewCropRegionShapeManager GetCropRegionShapeManager() => cropShape;

        public ICollection<ElementId> GetFilters() => filters.ToList();

        public void AddFilter(ElementId filterId)
        {
            if (!filters.Contains(filterId))
            {
                filters.Add(filterId);
                overrides[filterId] = new OverrideGraphicSettings();
                visibility[filterId] = true;
            }
        }

        public OverrideGraphicSettings GetFilterOverrides(ElementId filterId) => overrides[filterId];

        public void SetFilterOverrides(ElementId filterId, OverrideGraphicSettings settings)
        {
            AddFilter(filterId);
            overrides[filterId] = settings;
        }

        public bool GetFilterVisibility(ElementId filterId) => visibility[filterId];

        public void SetFilterVisibility(ElementId filterId, bool visible)
        {
            if (!filters.Contains(filterId))
            {
                throw new ArgumentException("The filter is not applied to this view.");
            }
            visibility[filterId] = visible;
        }

        /// <summary>
        /// Hiding, unhiding and the view's setters change the view without checking for an open
        /// transaction, unlike Revit, which throws outside one.
        /// </summary>
        public void HideElements(ICollection<ElementId> elementIds) => HiddenIds.UnionWith(elementIds);

        public void UnhideElements(ICollection<ElementId> elementIds) => HiddenIds.ExceptWith(elementIds);
    }

    public class ViewPlan : View
    {
        public ViewPlan(Document document, ViewType viewType = ViewType.FloorPlan) : base(document, viewType) { }

        public static ViewPlan Create(Document document, ElementId viewFamilyTypeId, ElementId levelId)
        {
            document.EnsureModifiable();
            return new ViewPlan(document) { LevelId = levelId, GenLevel = document.GetElement(levelId) as Level, TypeId = viewFamilyTypeId };
        }
    }

    public class View3D : View
    {
        private BoundingBoxXYZ sectionBox;

        public View3D(Document document) : base(document, ViewType.ThreeD) { }

        public static View3D CreateIsometric(Document document, ElementId viewFamilyTypeId)
        {
            document.EnsureModifiable();
            return new View3D(document) { TypeId = viewFamilyTypeId };
        }

        public BoundingBoxXYZ GetSectionBox() => sectionBox;

        public void SetSectionBox(BoundingBoxXYZ box) => sectionBox = box;
    }

    /// <summary>
    /// An elevation; PlanViewId is the plan view its marker made it in.
    /// </summary>
    public class ViewSection : View
    {
        public ViewSection(Document document, ElementId planViewId) : base(document, ViewType.Elevation)
        {
            PlanViewId = planViewId;
        }

        public ElementId PlanViewId { get; }
    }

    /// <summary>
    /// A marker holds up to four elevations, one at each index 0 to 3.
    /// </summary>
    public class ElevationMarker : Element
    {
        private readonly ViewSection[] elevations = new ViewSection[4];
        private int scale;

        private ElevationMarker(Document document) : base(document)
        {
            Category = new Category(BuiltInCategory.OST_Elev);
        }

        public static ElevationMarker CreateElevationMarker(Document document, ElementId viewFamilyTypeId, XYZ origin, int initialViewScale)
        {
            document.EnsureModifiable();
            return new ElevationMarker(document) { TypeId = viewFamilyTypeId, Location = new LocationPoint(origin), scale = initialViewScale };
        }

        public ViewSection CreateElevation(Document document, ElementId viewPlanId, int index)
        {
            document.EnsureModifiable();
            if (index < 0 || index > 3 || elevations[index] != null)
            {
                throw new ArgumentException("The index is not an available slot of the marker.");
            }
            return elevations[index] = new ViewSection(document, viewPlanId) { Scale = scale, TypeId = TypeId };
        }
    }

    public abstract class ElementFilter
    {
        public abstract bool PassesFilter(Element element);
    }

    public class ElementCategoryFilter : ElementFilter
    {
        private readonly ElementId categoryId;

        public ElementCategoryFilter(BuiltInCategory category)
        {
            categoryId = new ElementId(category);
        }

        public override bool PassesFilter(Element element) => element.Category?.Id == categoryId;
    }

    public class ElementWorksetFilter : ElementFilter
    {
        private readonly WorksetId worksetId;
        private readonly bool inverted;

        public ElementWorksetFilter(WorksetId worksetId, bool inverted)
        {
            this.worksetId = worksetId;
            this.inverted = inverted;
        }

        public override bool PassesFilter(Element element) => (element.WorksetId == worksetId) != inverted;
    }

    public class FilterRule
    {
        private readonly Func<Element, bool> test;

        internal FilterRule(Func<Element, bool> test)
        {
            this.test = test;
        }

        internal bool Passes(Element element) => test(element);
    }

    public static class ParameterFilterRuleFactory
    {
        /// <summary>
        /// Passes an element whose parameter, or its type's, does not end with the value.
        /// </summary>
        public static FilterRule CreateNotEndsWithRule(ElementId parameter, string value, bool caseSensitive) => new FilterRule(element =>
        {
            Element type = element.Document.GetElement(element.GetTypeId());
            Parameter found = element.Parameters.Concat(type?.Parameters ?? new List<Parameter>()).FirstOrDefault(p => p.Id == parameter);
            return found != null && !found.AsString().EndsWith(value, caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);
        });
    }

    public class ElementParameterFilter : ElementFilter
    {
        private readonly List<FilterRule> rules;

        public ElementParameterFilter(IList<FilterRule> rules)
        {
            this.rules = rules.ToList();
        }

        public override bool PassesFilter(Element element) => rules.All(r => r.Passes(element));
    }

    public class FilterElement : Element
    {
        public FilterElement(Document document) : base(document)
        {
            Category = new Category(BuiltInCategory.OST_Filters);
        }
    }

    public class ParameterFilterElement : FilterElement
    {
        private ElementFilter filter;

        private ParameterFilterElement(Document document) : base(document) { }

        /// <summary>
        /// The categories argument is ignored here, unlike Revit, which stores the categories with
        /// the filter and checks that they are valid for it.
        /// </summary>
        public static ParameterFilterElement Create(Document document, string name, ICollection<ElementId> categories, ElementFilter elementFilter)
        {
            document.EnsureModifiable();
            return new ParameterFilterElement(document) { Name = name, filter = elementFilter };
        }

        public ElementFilter GetElementFilter() => filter;
    }

    /// <summary>
    /// Narrows the document's elements in place; each method returns the same collector.
    /// </summary>
    public class FilteredElementCollector : IEnumerable<Element>
    {
        private IEnumerable<Element> elements;

        /// <summary>
        /// A collector can be enumerated here with no filter applied, unlike Revit, which throws
        /// until at least one filter has been applied.
        /// </summary>
        public FilteredElementCollector(Document document)
        {
            elements = document.Elements;
        }

        /// <summary>
        /// This keeps only elements whose owner view is this view, such as tags, unlike Revit,
        /// which gathers every element visible in the view.
        /// </summary>
        public FilteredElementCollector(Document document, ElementId viewId) : this(document)
        {
            Where(e => e.OwnerViewId == viewId);
        }

        private FilteredElementCollector Where(Func<Element, bool> passes)
        {
            elements = elements.Where(passes);
            return this;
        }

        public FilteredElementCollector OfClass(Type type) => Where(type.IsInstanceOfType);

        public FilteredElementCollector OfCategory(BuiltInCategory category) => WherePasses(new ElementCategoryFilter(category));

        public FilteredElementCollector WherePasses(ElementFilter filter) => Where(filter.PassesFilter);

        public FilteredElementCollector WhereElementIsNotElementType() => Where(e => !(e is ElementType));

        public IList<Element> ToElements() => elements.ToList();

        public IEnumerator<Element> GetEnumerator() => elements.ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Workset
    {
        public Workset(Document document, string name, WorksetKind kind = WorksetKind.UserWorkset)
        {
            Id = new WorksetId(document.Worksets.Count + 1);
            Name = name;
            Kind = kind;
            document.Worksets.Add(this);
        }

        public WorksetId Id { get; }
        public string Name { get; }
        public WorksetKind Kind { get; }
    }

    public class FilteredWorksetCollector
    {
        private IEnumerable<Workset> worksets;

        public FilteredWorksetCollector(Document document)
        {
            worksets = document.Worksets;
        }

        public FilteredWorksetCollector OfKind(WorksetKind kind)
        {
            worksets = worksets.Where(w => w.Kind == kind);
            return this;
        }

        public IList<Workset> ToWorksets() => worksets.ToList();
    }
}

namespace Autodesk.Revit.DB.Architecture
{
    public class Room : SpatialElement
    {
        public Room(Document document) : base(document)
        {
            Category = new Category(BuiltInCategory.OST_Rooms);
        }
    }

    public class RoomTag : SpatialElementTag
    {
        public RoomTag(Document document, View view, Room room, XYZ point) : base(document, view, point)
        {
            Category = new Category(BuiltInCategory.OST_RoomTags);
            Room = room;
        }

        public Room Room { get; }
    }
}

namespace Autodesk.Revit.DB.Mechanical
{
    using Autodesk.Revit.DB.Architecture;

    /// <summary>
    /// A space; its "Room Name" and "Room Number" are those of the placed room whose box holds its location point,
    /// and have no value when no room holds it.
    /// </summary>
    public class Space : SpatialElement
    {
        public Space(Document document) : base(document)
        {
            Category = new Category(BuiltInCategory.OST_MEPSpaces);
            Parameters.Add(new Parameter(BuiltInParameter.SPACE_ROOM_NAME, "Room Name", () => Room?.Name));
            Parameters.Add(new Parameter(BuiltInParameter.SPACE_ROOM_NUMBER, "Room Number", () => Room?.Number));
        }

        public Zone Zone { get; internal set; }

        public Room Room => Location is LocationPoint point
            ? new FilteredElementCollector(Document).OfClass(typeof(Room)).Cast<Room>().FirstOrDefault(r => r.Contains(point.Point))
            : null;
    }

    public class SpaceTag : SpatialElementTag
    {
        public SpaceTag(Document document, View view, Space space, XYZ point) : base(document, view, point)
        {
            Category = new Category(BuiltInCategory.OST_MEPSpaceTags);
            Space = space;
        }

        public Space Space { get; }
    }

    public class SpaceSet : IEnumerable<Space>
    {
        private readonly List<Space> spaces = new List<Space>();

        public bool Insert(Space space)
        {
            if (spaces.Contains(space))
            {
                return false;
            }
            spaces.Add(space);
            return true;
        }

        public IEnumerator<Space> GetEnumerator() => spaces.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Zone : Element
    {
        private readonly List<Space> spaces = new List<Space>();

        public Zone(Document document) : base(document)
        {
            Category = new Category(BuiltInCategory.OST_HVAC_Zones);
        }

        public SpaceSet Spaces
        {
            get
            {
                var set = new SpaceSet();
                spaces.ForEach(s => set.Insert(s));
                return set;
            }
        }

        public bool AddSpaces(SpaceSet spaceSet)
        {
            foreach (Space space in spaceSet)
            {
                spaces.Add(space);
                space.Zone = this;
            }
            return true;
        }

        public bool RemoveSpaces(SpaceSet spaceSet)
        {
            foreach (Space space in spaceSet)
            {
                spaces.Remove(space);
                space.Zone = null;
            }
            return true;
        }
    }
}

namespace Autodesk.Revit.UI
{
    /// <summary>Empty: the node library imports this namespace and calls nothing in it.</summary>
    public static class NamespaceMarker { }
}
