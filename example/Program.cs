// Does Dynamo's part and no more: makes a small model in the Revit stand-in, sets it as the current document
// and runs nodes one after another, as a Dynamo graph would, printing what each returned.
using System;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using QuasarII;
using RevitServices.Persistence;
using static Revit.Elements.ElementWrapper;

var doc = new Document();
var level = new Level(doc) { Name = "Level 1" };
var plan = new ViewPlan(doc) { Name = "Level 1 Plan", LevelId = level.Id };
doc.ActiveView = plan;
var office = new Room(doc)
{
    Name = "Office", Number = "101", LevelId = level.Id, Location = new LocationPoint(new XYZ(2, 2, 0)),
    Box = new BoundingBoxXYZ { Min = new XYZ(0, 0, 0), Max = new XYZ(10, 8, 3) }
};
new Room(doc) { Name = "Store", Number = "102", LevelId = level.Id };
var officeTag = new RoomTag(doc, plan, office, new XYZ(9, 7, 0));
DocumentManager.Instance.CurrentDBDocument = doc;

var byStatus = RoomUtility.CollectRoomsByStatus();
foreach (var status in byStatus)
{
    Console.WriteLine($"CollectRoomsByStatus {status.Key}: {string.Join(", ", status.Value.Select(r => r.InternalElement.Name))}");
}

var tags = RoomUtility.RoomTagToRoom(ViewUtility.ActiveView(), new() { officeTag.ToDSType(true) });
foreach (var tag in tags)
{
    var point = ((LocationPoint)tag.InternalElement.Location).Point;
    Console.WriteLine($"RoomTagToRoom: tag {tag.InternalElement.Id.IntegerValue} now at ({point.X}, {point.Y})");
}

var views = ViewUtility.AllViewsByViewTypeName("FloorPlan");
Console.WriteLine($"AllViewsByViewTypeName FloorPlan: {string.Join(", ", views.Select(v => v.InternalElement.Name))}");
