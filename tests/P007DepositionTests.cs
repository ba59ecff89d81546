using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudioPaint.Deposition;
using Xunit;

public class P007DepositionTests
{
    static float[][][] Field(int n) => Enumerable.Range(0, n + 2).Select(i => Enumerable.Range(0, n + 2).Select(j => new float[n + 2]).ToArray()).ToArray();

    [Fact]
    public void SolverRunLeavesThicknessWhereTheSprayHits()
    {
        const int n = 12;
        var api = new PTSAPI(new Profile(), new PaintViewParameters());
        api.Da.SetData(0.01f, null);
        api.Da.SetPhysicsEngineParameters(0, 0, 0, 0.0001f, 0.0001f, 0, 0.1f);
        var solver = new Solver(api, n, n, n);
        float[][][] u = Field(n), v = Field(n), w = Field(n), u0 = Field(n), v0 = Field(n), w0 = Field(n), d = Field(n), d0 = Field(n), thickness = Field(n);
        for (int frame = 0; frame < 20; frame++)
        {
            // Each frame the gun at cell (4, 4, 10) emits paint and blows it down, as Engine's update does.
            foreach (var f in new[] { u0, v0, w0, d0 }) foreach (var plane in f) foreach (var row in plane) System.Array.Clear(row, 0, row.Length);
            d0[4][4][10] = api.Da.Source;
            w0[4][4][10] = -1f;
            solver.VelocityStep(u, v, w, u0, v0, w0);
            solver.DensityStep(d, d0, u, v, w);
            for (int i = 0; i < n + 2; i++) for (int j = 0; j < n + 2; j++) for (int k = 0; k < n + 2; k++) thickness[i][j][k] += d[i][j][k];
        }
        float Column(int i, int j) => Enumerable.Range(1, n).Sum(k => thickness[i][j][k]);
        Assert.True(Column(4, 4) > 0);
        Assert.True(Column(4, 4) > 100 * Column(11, 11));
        Assert.True(Enumerable.Range(1, 9).Sum(k => thickness[4][4][k]) > 0, "paint reached the cells below the gun");
        // Paint is a density: no cell, the walls' ghost cells included, holds a negative amount.
        Assert.All(thickness.SelectMany(plane => plane).SelectMany(row => row), t => Assert.True(t >= 0));
    }

    [Fact]
    public void ClosingTheSimulatorSavesTheThicknessPictureAndMapsItOnThePart()
    {
        // OpenTK names the simulator's X window after the entry assembly, which the test runner lacks; in a domain
        // named after this assembly it finds this one instead. The domain is not unloaded: under Mono that breaks the runtime's
        // type tables for the tests after it.
        var domain = AppDomain.CreateDomain(typeof(P007DepositionTests).Assembly.ManifestModule.Name, null, AppDomain.CurrentDomain.SetupInformation);
        domain.DoCallBack(SimulateOnTheBoxAndClose);
        var picture = (string)domain.GetData("picture");
        Assert.True((bool)domain.GetData("mapped"));
        Assert.True(File.Exists(picture));
        File.Delete(picture);
    }

    // The deposition dialog's Run Simulation on the example station's box; the user closes the simulator's window.
    static void SimulateOnTheBoxAndClose()
    {
        var box = (Part)P001StartTests.NewStation().GraphicComponents["Box"];
        var profile = new Profile { RecordedData = new DRAVEVIO.Robotics.RobotStudioPaint.Deposition.Record { TargetList = new List<Target>() } };
        var api = new PTSAPI(profile, new PaintViewParameters());
        api.Da.SetData(0.1f, new List<ProjectObject> { box });
        api.Da.SetPhysicsEngineParameters(1f, 1f, -5f, 0.001f, 0.001f, api.Da.UnitLength * 1f, 0f);
        api.Da.SetSprayPattern(0f, 0f, null);
        var engine = typeof(PTSAPI).GetField("_myEngine", BindingFlags.Instance | BindingFlags.NonPublic);
        new System.Threading.Thread(() =>
        {
            while (engine.GetValue(api) == null) System.Threading.Thread.Sleep(50);
            // Sends the window its close message, as the window's close button does.
            ((OpenTK.GameWindow)engine.GetValue(api)).Exit();
        }) { IsBackground = true }.Start();
        api.Simulate();
        AppDomain.CurrentDomain.SetData("picture", profile.ImageFilePath);
        AppDomain.CurrentDomain.SetData("mapped", box.Material?.Texture != null);
    }
}
