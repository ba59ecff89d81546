/*
 * Prepares and launches a 3D paint-deposition simulation, and sets up the data recorder. Simulate
 * turns the selected parts into Surface vertex lists and sizes the shared static Grids bounding
 * box and cell counts from them. It then shifts every vertex into grid-centred coordinates, builds
 * the thickness array, Display and Solver, and runs an Engine that receives this object. The Grids
 * values written by CalculateGridSize are read by every later step, so that step must come first.
 * SubscribeToControllers separately fills a recorder sink with controller signals, and AddRecord
 * replaces the active profile's recorded data.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using OpenTK;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using System.IO;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using RobotStudio.API.Internal;
using System.Xml.Serialization;
using System.Threading.Tasks;

namespace DRAVEVIO.Robotics.RobotStudioPaint.Deposition
{
  public class PTSAPI
  {
    /// <summary>
    /// Created for each Simulate call inside a using block, so after Simulate returns this field
    /// refers to an engine that has already been disposed.
    /// </summary>
    private Engine _myEngine = null;
    PaintViewParameters paintViewParameters;
    internal PaintViewParameters PaintViewParameters
    {
      get { return paintViewParameters; }
      set { paintViewParameters = value; }
    }
    Profile activeProfile;
    public Profile ActiveProfile
    {
      get { return activeProfile; }
      set { activeProfile = value; }
    }
    private Solver _mySolver = null;
    private Display _myDisplay = null;
    /// <summary>
    /// Settings read throughout the simulation, such as unit length and the bell-to-surface
    /// distance; starts as a new DataA and can be replaced through Da.
    /// </summary>
    private DataA _da = new DataA();
    private IList<Surface> _mySurfaceList = null;
    /// <summary>
    /// Thickness grid indexed [i][j][k] with sizes LL+2, MM+2 and NN+2, one ghost layer on each
    /// side to match Solver's layout; it survives between runs unless ReInitializeArray finds it
    /// stale.
    /// </summary>
    private float[][][] _thickness;



    /// <summary>
    /// Only stores the profile and view parameters; the surfaces, grid, solver and display stay
    /// null until Simulate or PrintData builds them.
    /// </summary>
    public PTSAPI(Profile activeProfile, PaintViewParameters paintViewParameters)
    {
      this.activeProfile = activeProfile;
      this.paintViewParameters = paintViewParameters;
    }

    public float[][][] Thickness
    {
      get { return _thickness; }
      set { _thickness = value; }
    }

    public DataA Da
    {
      get { return _da; }
      set { _da = value; }
    }

    internal Solver MySolver
    {
      get { return _mySolver; }
      set { _mySolver = value; }
    }

    public IList<Surface> MySurfaceList
    {
      get { return _mySurfaceList; }
    }

    internal Display MyDisplay
    {
      get { return _myDisplay; }
      set { _myDisplay = value; }
    }

    # region Start
    /// <summary>
    /// This function will start the 3D solver program
    /// </summary>
    public void Simulate()
    {
      // With SelectedParts null nothing happens; with an empty list the preparation block is
      // skipped but the engine still runs on whatever grid state already exists.
      if (_da.SelectedParts != null)
      {
        #region Preparation of data structure

        // Convert the 3D mesh surface to triangles and store it in a list of lists.

        if (_da.SelectedParts.Count > 0)
        {
          _mySurfaceList = new List<Surface>();

          // Triangle conversion of polygons
          for (int i = 0; i < _da.SelectedParts.Count; i++)
          {
            // Each Surface lifts its vertices by UnitLength * BufferZ1, and the same amount is
            // passed to RelocateTarget below.
            _mySurfaceList.Add(new Surface(_da.SelectedParts[i] as Part, _da.UnitLength * Grids.BufferZ1));
          }

          // Must run before the re-centring loop and ReInitializeArray, because both read the
          // Grids bounds and counts it writes.
          CalculateGridSize(_mySurfaceList);

          foreach (Surface surface in _mySurfaceList)
          {
            List<List<Vector3>> convertedList = new List<List<Vector3>>();
            // Each inner list holds every vertex of one mesh face, three per triangle, so this
            // loop runs once per face rather than once per triangle.
            foreach (List<Vector3> triangle in surface.FaceList)
            {
              List<Vector3> triangleConverted = new List<Vector3>();

              foreach (Vector3 point in triangle)
              {
                // X and Y are measured from the box centre and Z from the box floor; for example,
                // a box starting at x = 2 with width 4 maps x = 3 to -1.
                triangleConverted.Add(new Vector3(
                   (float)(point.X - Grids.BoundingBoxPosition.x - Grids.BoundingBoxSize.X * 0.5f),
                   (float)(point.Y - Grids.BoundingBoxPosition.y - Grids.BoundingBoxSize.Y * 0.5f),
                   (float)(point.Z - Grids.BoundingBoxPosition.z)));
              }
              convertedList.Add(triangleConverted);
            }

            // From here on each Surface holds grid-relative coordinates instead of station
            // coordinates.
            surface.FaceList = convertedList;
          }

          // RelocateTarget receives the same Z lift given to each Surface plus the bell-to-surface
          // distance.
          activeProfile.RecordedData.RelocateTarget(_da.UnitLength * Grids.BufferZ1, _da.DistanceBellSurface);
          activeProfile.RecordedData.GetBrushValue();
          Helper.DeleteSprayFanFilesAndFolder();
          // Runs after CalculateGridSize so the thickness array and the Solver are sized from the
          // new LL, MM and NN.
          ReInitializeArray();
        }
        #endregion

        #region Execute the thread.
        // The Engine receives this object, so it can reach the solver, display, thickness array
        // and settings built above; it is disposed when Run returns.
        using (_myEngine = new Engine(this))
        {
          _myEngine.Run(200d);
        }
        #endregion
      }
    }
    #endregion

    /// <summary>
    /// This function calculates how large the simulation grid in FluidSolver is going to be.
    /// </summary>
    /// <param name="list"></param>
    private void CalculateGridSize(IList<Surface> list)
    {
      // Sentinels start at ±999999, so the first vertex inside that range replaces every bound.
      double minX = 999999;
      double minY = 999999;
      double minZ = 999999;
      double maxX = -999999;
      double maxY = -999999;
      double maxZ = -999999;

      #region Calculate the dimenson of the bounding box to get the LL, MM, NN
      foreach (Surface surface in list)
      {
        foreach (List<Vector3> triangle in surface.FaceList)
        {
          foreach (Vector3 point in triangle)
          {
            if (minX > point.X)
            {
              minX = point.X;
            }
            if (minY > point.Y)
            {
              minY = point.Y;
            }
            if (minZ > point.Z)
            {
              minZ = point.Z;
            }
            if (maxX < point.X)
            {
              maxX = point.X;
            }
            if (maxY < point.Y)
            {
              maxY = point.Y;
            }
            if (maxZ < point.Z)
            {
              maxZ = point.Z;
            }
          }
        }
      }
      // Grids is shared static state; Simulate's re-centring and ReInitializeArray read these
      // values afterwards.
      Grids.BoundingBoxPosition = new DRAVEVIO.Robotics.Math.Vector3(minX, minY, minZ);
      Grids.BoundingBoxSize = new Vector3((float)(maxX - minX), (float)(maxY - minY), (float)(maxZ - minZ));

      // Each count truncates the box size measured in unit lengths and adds buffer cells on both
      // sides; NN also adds cells for the bell distance. Example: a width of 0.505 with UnitLength
      // 0.01 gives 50 cells plus 2 * BufferX.
      Grids.LL = (int)((Grids.BoundingBoxSize.X / _da.UnitLength)) + Grids.BufferX * 2;
      Grids.MM = (int)((Grids.BoundingBoxSize.Y / _da.UnitLength)) + Grids.BufferY * 2;
      Grids.NN = (int)((Grids.BoundingBoxSize.Z / _da.UnitLength)) + Grids.BufferZ1 * 2 + (int)(_da.DistanceBellSurface / _da.UnitLength);
      #endregion

      // Odd counts are raised to the next even number, for example LL 51 becomes 52; even counts
      // are kept as they are.
      if (Grids.LL % 2 == 1)
      {
        Grids.LL++;
      }
      if (Grids.MM % 2 == 1)
      {
        Grids.MM++;
      }
      if (Grids.NN % 2 == 1)
      {
        Grids.NN++;
      }
    }

    private void ReInitializeArray()
    {
      // The old array is kept, so thickness carries over between runs, only when it exists,
      // IsFreshStart is false and all three sizes still equal LL+2, MM+2 and NN+2; otherwise a new
      // zeroed array replaces it.
      if (_thickness == null ||
        _da.IsFreshStart ||
        _thickness.GetLength(0) != Grids.LL + 2 ||
        _thickness[0].GetLength(0) != Grids.MM + 2 ||
        _thickness[0][0].GetLength(0) != Grids.NN + 2)
      {
        _thickness = new float[Grids.LL + 2][][];

        // Each parallel iteration fills only its own slot i, so no two threads write the same
        // element.
        Parallel.For(0, Grids.LL + 2, i =>
        {
          _thickness[i] = new float[Grids.MM + 2][];
          for (int j = 0; j < Grids.MM + 2; j++)
          {
            _thickness[i][j] = new float[Grids.NN + 2];
          }
        });
       }

      // Display and Solver are rebuilt on every call, even when the thickness array is reused, so
      // the solver's scratch arrays start at zero each run.
      _myDisplay = new Display(this);
      _mySolver = new Solver(this, Grids.LL, Grids.MM, Grids.NN);

      
    }

    #region File OP

    /// <summary>
    /// Sized to the grid's X and Y extent including the ghost layers.
    /// </summary>
    private float[,] GetThicknessDataIn2D()
    {
      float[,] data = new float[Grids.LL + 2, Grids.MM + 2];

      return data;
    }

    public float[,] GetSprayPatternIn2D()
    {
      float[,] src = GetThicknessDataIn2D();
      if (src == null)
      {
        return null;
      }

      // Crops a 100 by 100 window centred on the grid. Example: LL + 2 = 52 gives row = 26 - 50 +
      // i, so only i from 24 to 75 falls inside the grid.
      const int MainSpraySize = 100;
      float[,] thicknessData = new float[MainSpraySize, MainSpraySize];
      try
      {
        for (int i = 0; i < MainSpraySize; i++)
        {
          for (int j = 0; j < MainSpraySize; j++)
          {
            thicknessData[i, j] = 0; // assign default value

            int row = (Grids.LL + 2) / 2 - MainSpraySize / 2 + i;
            int column = (Grids.MM + 2) / 2 - MainSpraySize / 2 + j;

            // Cells outside the grid keep the default 0, so a grid smaller than the window comes
            // back padded with zeros.
            if (row < Grids.LL + 2 && column < Grids.MM + 2 && row >= 0 && column >= 0)
            {
              thicknessData[i, j] = src[row, column];
            }
          }
        }
        return thicknessData;
      }
      catch (Exception ep)
      {
        // Any exception is shown to the user and null is returned, the same result as a missing
        // source array.
        MessageBox.Show(ep.Message.ToString(), "GetSprayPatternIn2D");
        return null;
      }
    }

    public void SaveThicknessDataIn2DToFile(string fileName)
    {
      float[,] paintData = GetThicknessDataIn2D();
      if (paintData == null)
      {
        return;
      }

      // GetLength returns the count, so the header and the loops cover every row and column the
      // array holds.
      int length = paintData.GetLength(0);
      int width = paintData.GetLength(1);

      // File layout: length, width and unit length each on its own line, then one line per row
      // with every value followed by a tab.
      TextWriter tw = new StreamWriter(fileName);
      // Write parameter length, width and unit length first.
      tw.WriteLine(length);
      tw.WriteLine(width);
      tw.WriteLine(_da.UnitLength);
      // Write data
      for (int i = 0; i < length; i++)
      {
        // Starting from null works because C# string concatenation treats null as an empty string.
        string row = null;
        for (int j = 0; j < width; j++)
        {
          row = row + paintData[i, j] + "\t";
        }
        tw.WriteLine(row);
      }
      tw.Close();
      tw.Dispose();
    }
    #endregion

    public void PrintData()
    {
      if (_da != null)
      {
        // Each value comes before its label, and everything goes on one line passed to the display
        // log.
        string data =
            _da.BellRadius + " BellRadius " + _da.Diff + " Diff " +
            _da.Visc + " Visc " + _da.DistanceBellSurface + " DistanceBellSurface " +
            _da.ForceCenterGravity + " ForceCenterGravity " + _da.ForceCenterPathDir + " ForceCenterPathDir " +
            _da.ForceHoleTangent + " ForceHoleTangent " + _da.ForceHoleVertical + " ForceHoleVertical " +
            _da.UnitLength + " UnitLength " + _da.VirtualRadius + " VirtualRadius ";

        // A Display is created on demand, so PrintData also works before Simulate has built one.
        if (MyDisplay == null)
        {
          MyDisplay = new Display(this);
        }
        _myDisplay.AddLog(data);
      }
    }

    #region data record
    public void SubscribeToControllers()
    {
      try
      {
        // Without an active station there are no controllers to read, so the method returns
        // without touching the recorder.
        Station st = Project.ActiveProject as Station;
        if (st == null)
        {
          return;
        }

        string sinkName = "RsPaintTextSink";
        // An existing sink with the same name is emptied and removed first, so one sink of this
        // name is registered and it holds only the signals gathered by this call.
        if (Simulator.DataRecorder.Sinks.Contains(sinkName))
        {
          DataRecorderTextSink existSink = (DataRecorderTextSink)(Simulator.DataRecorder.Sinks[sinkName]);
          existSink.Signals.Clear();
          Simulator.DataRecorder.Sinks.Remove(existSink);
        }
        // The sink is registered before any signals are gathered; if an exception stops the loop,
        // the recorder keeps this sink with the signals added so far.
        DataRecorderTextSink sink = new DataRecorderTextSink(sinkName, this);

        Simulator.DataRecorder.Sinks.Add(sink);

        BuiltInControllerSourceSignals builtInControllerSignals = st.BuiltInDataRecorderSignals.ControllerSignals;
        foreach (RsIrc5Controller controller in st.Irc5Controllers)
        {
          string controllerSystemId = controller.SystemId;
          foreach (RsTask task in controller.Tasks)
          {
            // Only motion tasks whose mechanism is a robot contribute signals; all other tasks are
            // skipped.
            if (task.IsMotionTask)
            {
              Mechanism mechanism = task.Mechanism;
              if (mechanism.MechanismType == MechanismType.Robot)
              {
                DataRecorderSignal ioSignal = builtInControllerSignals.GetIOSignal(controllerSystemId, "A1Brush");
                if (ioSignal != null)
                {
                  // Each signal is added only when the controller provides it and the sink does
                  // not already hold it, so tasks or controllers that share a signal never add it
                  // twice.
                  if (!sink.Signals.Contains(ioSignal))
                  {
                    sink.Signals.Add(ioSignal);
                  }
                }
                RsMechanicalUnit[] mUnit = controller.FindMechanicalUnitsByMechanism(mechanism);
                // Joint signals come from the first mechanical unit found for the robot mechanism;
                // joints 1 to 6 are requested and any that are missing are skipped.
                string mUnitName = mUnit[0].Name;

                for (int i = 1; i <= 6; i++)
                {
                  DataRecorderSignal jointSignalByMechanicalUnit = builtInControllerSignals.GetJointSignalByMechanicalUnit(controllerSystemId, mUnitName, i);
                  if (jointSignalByMechanicalUnit != null)
                  {
                    if (!sink.Signals.Contains(jointSignalByMechanicalUnit))
                    {
                      sink.Signals.Add(jointSignalByMechanicalUnit);
                    }
                  }
                }


                DRAVEVIO.Robotics.Math.Matrix4 matrix4 = default(DRAVEVIO.Robotics.Math.Matrix4);
                Mechanism mUnitMechanism = mechanism.GetTrackAndOffset(out matrix4);
                // When GetTrackAndOffset returns a mechanism, only joint 1 of that mechanism's
                // first mechanical unit is recorded.
                if (mUnitMechanism != null)
                {
                  RsMechanicalUnit[] muList = controller.FindMechanicalUnitsByMechanism(mUnitMechanism);
                  DataRecorderSignal jointSignalByMechanicalUnit = builtInControllerSignals.GetJointSignalByMechanicalUnit(controllerSystemId, muList[0].Name, 1);
                  if (jointSignalByMechanicalUnit != null)
                  {
                    if (!sink.Signals.Contains(jointSignalByMechanicalUnit))
                    {
                      sink.Signals.Add(jointSignalByMechanicalUnit);
                    }
                  }

                }

                DataRecorderSignal extSignal = builtInControllerSignals.GetMotionSignal(controllerSystemId, mUnitName, BuiltInDataRecorderMotionSignal.AbstractTasksSelectedMechunitMotionOffsLocationExtjoint1);
                if (extSignal != null)
                {
                  if (!sink.Signals.Contains(extSignal))
                  {
                    sink.Signals.Add(extSignal);
                  }
                }

                DataRecorderSignal timestampSignal = builtInControllerSignals.GetMotionSignal(controllerSystemId, mUnitName, BuiltInDataRecorderMotionSignal.ControllerTimestampJointTarget);
                if (timestampSignal != null)
                {
                  if (!sink.Signals.Contains(timestampSignal))
                  {
                    sink.Signals.Add(timestampSignal);
                  }
                }
                DataRecorderSignal c_1_Connected = builtInControllerSignals.GetIOSignal(controllerSystemId, "c1Connected");
                if (c_1_Connected != null)
                {
                  if (!sink.Signals.Contains(c_1_Connected))
                  {
                    sink.Signals.Add(c_1_Connected);
                  }
                }

                DataRecorderSignal c_1_WaitWobj = builtInControllerSignals.GetIOSignal(controllerSystemId, "c1WaitWObj");
                if (c_1_WaitWobj != null)
                {
                  if (!sink.Signals.Contains(c_1_WaitWobj))
                  {
                    sink.Signals.Add(c_1_WaitWobj);
                  }
                }

                DataRecorderSignal c_1_Speed = builtInControllerSignals.GetIOSignal(controllerSystemId, "c1Speed");
                if (c_1_Speed != null)
                {
                  if (!sink.Signals.Contains(c_1_Speed))
                  {
                    sink.Signals.Add(c_1_Speed);
                  }
                }
              }
            }
          }
        }
      }
      catch (Exception ep)
      {
        MessageBox.Show(ep.Message.ToString(), "SubscribeToControllers");
      }
    }

    #region apply info
    public void AddRecord(Record newRecord)
    {
      // Without an active profile the record is dropped.
      if (activeProfile != null)
      {
        activeProfile.RecordedData = newRecord;
      }
    }
    #endregion
    #endregion
  }
}
