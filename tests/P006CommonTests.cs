/*
 * Checks the common helpers: module bodies copied between files line by line, a Matrix4 written to
 * and read back from XML attributes, station lookups by controller, task, part and unique id, and
 * component naming when no station is active. The station tests set Project.ActiveProject, which
 * is why the class is in the Station collection.
 */
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using Xunit;

[Collection("Station")]
public class P006CommonTests
{
    [Fact]
    public void ModuleDataIsCopiedIntoAnotherModuleUnderItsHeader()
    {
        var dir = Path.Combine(Path.GetTempPath(), "p006module");
        // The directory is reused between runs. CreateDirectory accepts an existing one, and
        // WriteAllLines overwrites both files.
        Directory.CreateDirectory(dir);
        File.WriteAllLines(Path.Combine(dir, "Source.mod"), new[] { "MODULE Source", "  PERS num n1:=1;", "ENDMODULE" });
        File.WriteAllLines(Path.Combine(dir, "Target.mod"), new[] { "%%%", "MODULE Target(SYSMODULE)", "  PERS num old:=0;", "ENDMODULE" });

        // Returns the lines after the MODULE header up to and including ENDMODULE. A missing file
        // gives an empty array.
        string[] content = Helper.GetModuleContentFromFile(Path.Combine(dir, "Source.mod"));
        // The copied lines replace the target's body under its header, and the "%%%" line before
        // the header is dropped.
        Helper.InsertLinesInFile(Path.Combine(dir, "Target.mod"), content);

        Assert.Equal(new[] { "  PERS num n1:=1;", "ENDMODULE" }, content);
        Assert.Equal(new[] { "MODULE Target(SYSMODULE)", "  PERS num n1:=1;", "ENDMODULE" }, File.ReadAllLines(Path.Combine(dir, "Target.mod")));
        Assert.Empty(Helper.GetModuleContentFromFile(Path.Combine(dir, "Missing.mod")));
    }

    [Fact]
    public void FrameRoundTripsThroughXml()
    {
        var dom = new XmlDocument();
        var root = dom.CreateElement("Frame");
        dom.AppendChild(root);
        var frame = new Matrix4(new Vector3(0.1, 0.2, 0.3), new Vector3(0.4, -0.5, 0.6));

        XmlHelper.AddAttributeMatrix4(dom, root, frame);

        // The matrix is compared with a tolerance after going through attribute text.
        Assert.True(XmlHelper.ReadAttributeMatrix4(root).AlmostEquals(frame));
    }

    [Fact]
    public void StationQueriesFindControllersTasksAndParts()
    {
        var station = new Station();
        Project.ActiveProject = station;
        var controller = new RsIrc5Controller { Name = "PaintController" };
        controller.Tasks.Add(new RsTask { Name = "T_ROB1" });
        station.Irc5Controllers.Add(controller);
        station.GraphicComponents.Add(new Part { Name = "Box" });

        Assert.Same(controller, StationHelper.GetIrc5Controller("PaintController"));
        Assert.Equal("T_ROB1", StationHelper.GetRSTaskFromControllerTaskName("PaintController", "T_ROB1").Name);
        // A task name the controller lacks gives null.
        Assert.Null(StationHelper.GetRSTaskFromControllerTaskName("PaintController", "T_ROB2"));
        Assert.Equal("Box", StationHelper.GetPartByName("Box").Name);
        Assert.Single(StationHelper.GetObjectFromUniqueId(controller.Tasks[0].UniqueId));
    }

    [Fact]
    public void ComponentNameIsKeptWhenNoStationIsOpen()
    {
        Project.ActiveProject = null;
        // Runs on a worker thread with a five-second wait, so a hang fails the test instead of
        // blocking it. With no active project the name comes back unchanged.
        var name = Task.Run(() => StationHelper.CreateValidName_GraphicComponent("Box"));
        Assert.True(name.Wait(5000));
        Assert.Equal("Box", name.Result);
    }
}
