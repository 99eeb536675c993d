// Stand-in for Dynamo for Revit (Revit.Elements, Revit.Elements.Views, Revit.GeometryConversion,
// Revit.GeometryReferences, RevitServices.Persistence and RevitServices.Transactions). It is a host program that
// no registry serves; this holds the wrappers that Dynamo hands to nodes, the current document that the host
// sets, and the transaction that is open on it between EnsureInTransaction and TransactionTaskDone.
using Autodesk.Revit.DB;

namespace Revit.Elements
{
    public class Element
    {
        public Element(Autodesk.Revit.DB.Element element)
        {
            InternalElement = element;
        }

        public Autodesk.Revit.DB.Element InternalElement { get; }
    }

    public class Room : Element
    {
        public Room(Autodesk.Revit.DB.Architecture.Room room) : base(room) { }
    }

    public class Category
    {
        public Category(Autodesk.Revit.DB.Category category)
        {
            Id = category.Id.IntegerValue;
            Name = category.Name;
        }

        public int Id { get; }
        public string Name { get; }
    }

    public static class ElementWrapper
    {
        /// <summary>Wraps a Revit element in the matching wrapper: Room, Views.View, else Element.</summary>
        public static Element ToDSType(this Autodesk.Revit.DB.Element element, bool isRevitOwned) => element switch
        {
            Autodesk.Revit.DB.Architecture.Room room => new Room(room),
            Autodesk.Revit.DB.View view => new Views.View(view),
            _ => new Element(element)
        };
    }
}

namespace Revit.Elements.Views
{
    public class View : Element
    {
        public View(Autodesk.Revit.DB.View view) : base(view) { }
    }
}

namespace Revit.GeometryConversion
{
    /// <summary>Empty: the node library imports this namespace and calls nothing in it.</summary>
    public static class NamespaceMarker { }
}

namespace Revit.GeometryReferences
{
    /// <summary>Empty: the node library imports this namespace and calls nothing in it.</summary>
    public static class NamespaceMarker { }
}

namespace RevitServices.Persistence
{
    public class DocumentManager
    {
        private DocumentManager() { }

        public static DocumentManager Instance { get; } = new DocumentManager();

        /// <summary>The document the nodes work on; the host sets it.</summary>
        public Document CurrentDBDocument { get; set; }
    }
}

namespace RevitServices.Transactions
{
    public class TransactionManager
    {
        private Document document;

        private TransactionManager() { }

        public static TransactionManager Instance { get; } = new TransactionManager();

        public void EnsureInTransaction(Document document)
        {
            this.document = document;
            document.IsModifiable = true;
        }

        public void TransactionTaskDone()
        {
            if (document != null)
            {
                document.IsModifiable = false;
                document = null;
            }
        }
    }
}
