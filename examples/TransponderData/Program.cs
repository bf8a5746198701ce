/*
 * Builds one TransponderData, copies it with FromOther, subscribes to the copy's change event and
 * edits two fields. It then prints the event count and the result of each section comparison.
 * Last, it fills a ShipTypeManager through its language callback and looks up one inland type.
 */
using System;
using Teldanor.AIS.Types;

// Fills a TransponderData, copies it, changes the copy and shows which sections differ; then
// builds the ship type catalogue with the language texts handed in here.
class Program
{
    static void Main()
    {
        TransponderData voyage = new TransponderData { ShipName = "RIJNSTROOM", ShipLength = 110.5, ShipBeam = 11.4 };
        voyage.ETA = new ETA(12, 24, 14, 30);
        voyage.PersonsOnBoard = new PersonsOnBoard(3, 1, 12);
        voyage.InternalAntennaFromBack = 30;
        voyage.InternalAntennaFromStarboard = 4;
        Console.WriteLine($"{voyage.ShipName}: ETA {voyage.ETA.toString()}, persons on board {voyage.PersonsOnBoard.Total}, antenna {voyage.InternalAntennaFromBow} m from bow, {voyage.InternalAntennaFromPortBeam:F1} m from port");

        TransponderData copy = new TransponderData();
        copy.FromOther(voyage);
        int changes = 0;
        // The handler is attached after FromOther, so events raised while copying are not counted;
        // only the edits below can be.
        copy.ChangedAisData += () => changes++;
        copy.Destination = "BASEL";
        copy.AssistingTugs = 1;
        Console.WriteLine($"after changing destination and tugs: {changes} change event(s); VSD same {copy.CompareVSD(voyage)}, SSD same {copy.CompareSSD(voyage)}, inland VSD same {copy.CompareIWWVSD(voyage)}, inland SSD same {copy.CompareIWWSSD(voyage)}");

        ShipTypeManager shipTypes = new ShipTypeManager();
        // Every id other than 2113 gets the text "text" followed by the id.
        shipTypes.OnGetLanguage += id => id == 2113 ? "Motor freighter" : "text " + id;
        shipTypes.Init();
        ShipType eri = shipTypes.ERITypes.Find(t => t.ERICode == 8000);
        Console.WriteLine($"{shipTypes.ERITypes.Count} inland and {shipTypes.IMOTypes.Count} IMO ship types; inland 8000 is \"{eri.ERIText}\", IMO {eri.IMOCode}: {eri.IMOTextCategory} / {eri.IMOTextType}");
    }
}
