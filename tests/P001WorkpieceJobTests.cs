using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Paint.RSPaintPP;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Ribbon;
using Xunit;

/// <summary>The workpiece in the 001 add-in's jobs, each started from its ribbon command behind the licence check.</summary>
[Collection("Station")]
public class P001WorkpieceJobTests : System.IDisposable
{
    public void Dispose() => PaintAddin.CloseProcessPac();

    [Fact]
    public void LoadProgramPutsTheWorkpieceWhereTheProgramSays()
    {
        var box = P001JobTests.OpenPaintSystem().GraphicComponents["Box"];
        var file = Path.Combine(Path.GetTempPath(), "Lid" + System.Guid.NewGuid().ToString("N").Substring(0, 6) + ".mod");
        File.WriteAllText(file, "MODULE Lid\n\tCONST string Lid_WorkPiece:=\"Box\";\n\tCONST string Lid_WorkPiecePos:=\"[0.2,1.5,0.1],[0,0,90]\";\n  PROC mainLid()\n  ENDPROC\nENDMODULE\n");
        P001JobTests.Run(TabPaintingDef.Rbn_PaintProgramGroup_ID, TabPaintingDef.Rbn_PaintProgram_Load_ID);
        var editor = PaintAddin.PropertiesToolWindow.SettingEditor;
        // What the browse button does once the file dialog returns the file: it reads the module's name and constants.
        var flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        P001JobTests.Field<TextBox>(editor, "tbProgramLoad").Text = Path.GetFileName(file);
        editor.GetType().GetField("fileName", flags).SetValue(editor, file);
        editor.GetType().GetField("moduleNameLoaded", flags).SetValue(editor, "Lid");
        editor.GetType().GetMethod("GetBrushSpecificationFromFile", flags).Invoke(editor, new object[] { file, "Lid" });
        editor.GetType().GetMethod("Validate", flags).Invoke(editor, null);
        P001JobTests.Field<Button>(editor, "btnApply").PerformClick();
        // Moved to [0.2,1.5,0.1] and turned 90 degrees about Z: its X axis along the station's Y.
        Assert.True(box.Transform.Matrix.Translation.AlmostEquals(new Vector3(0.2, 1.5, 0.1)));
        Assert.True(box.Transform.Matrix.GetAxisVector(Axis.X).AlmostEquals(new Vector3(0, 1, 0)));
    }
}
