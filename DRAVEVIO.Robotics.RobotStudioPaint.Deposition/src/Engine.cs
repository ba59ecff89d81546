/*
 * Runs a grid-based fluid simulation of paint deposition inside an OpenTK game window and draws
 * the result. Each update frame turns the next recorded target into force and density sources in
 * the previous-step arrays, lets the solver advance velocity and then density, and adds the new
 * density into the thickness grid held by the api object. Each render frame sets the camera from
 * the display's state and draws whatever the display's flags turn on. Every field array is sized
 * from the static Grids.LL, MM and NN plus one border cell on each side, so indices run from 0 to
 * size + 1. Key C resets the simulation and F1 opens an options form on a separate thread, and
 * unloading saves the view as an image whose path is stored on the active profile.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;

using OpenTK;
using OpenTK.Audio;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using OpenTK.Input;
using QuickFont;
using System.Threading.Tasks;
using System.IO;

namespace DRAVEVIO.Robotics.RobotStudioPaint.Deposition
{
    // Class which contains information about the solver and the rendering of the target.
    class Engine : GameWindow
    {
        /// <summary>
        /// Id the game window is loaded or not.
        /// </summary>
        static volatile bool blnIsGameWindowLoaded = true;
        /// <summary>
        /// Velocity vector, x component.
        /// </summary>
        float[][][] _u;
        /// <summary>
        /// Velocity vector, y component.
        /// </summary>
        float[][][] _v;
        /// <summary>
        /// Velocity vector, z component.
        /// </summary>
        float[][][] _w;
        /// <summary>
        /// Previous Velocity vector, x component.
        /// </summary>
        float[][][] _u_prev;
        /// <summary>
        /// Previous Velocity vector, y component.
        /// </summary>
        float[][][] _v_prev;
        /// <summary>
        /// Previous Velocity vector, z component.
        /// </summary>
        float[][][] _w_prev;
        /// <summary>
        /// Density
        /// </summary>
        float[][][] _dens;
        /// <summary>
        /// Previous Density
        /// </summary>
        float[][][] _dens_prev;
        /// <summary>
        /// Index of time targets.
        /// </summary>
        int _timeStampIndex;
        /// <summary>
        /// Index of frame
        /// </summary>
        int _frameIndex;
        /// <summary>
        /// Time taken by the PTS Solver to run
        /// </summary>
        double timeTaken;

        /// <summary>
        /// Time taken by the PTS Solver to run
        /// </summary>
        Stopwatch stopWatch = new Stopwatch();
        /// <summary>
        /// Percemtage of simulation completed
        /// </summary>
        double percentage;

        Stopwatch sw1 = new Stopwatch();
        Stopwatch sw2 = new Stopwatch();
        Stopwatch sw3 = new Stopwatch();
        Stopwatch sw4 = new Stopwatch();
        private bool isloaded;

        /// <summary>
        /// Stores the paint view parameters
        /// </summary>
        private PaintViewParameters paintViewParameters;

        /// <summary>
        /// Keyboard Shortcut form
        /// </summary>
        private OptionsForm keyboardShortcutForm;

        /// <summary>
        /// Delegate type for ShortcutsInvoker, so that KeyFunction can start the options form
        /// through BeginInvoke and ShortcutsCallback can finish it with EndInvoke.
        /// </summary>
        public delegate void AsyncMethodCaller();

        /// <summary>
        /// Id the game window is loaded or not.
        /// </summary>
        public static bool IsGameWindowLoaded
        {
            // Reads the volatile static flag that OnLoad sets to true and OnUnload sets to false,
            // so it can be checked without an Engine instance.
            get { return blnIsGameWindowLoaded; }
        }

        // Class with PTS supporting Code
        private PTSAPI _api;

        /// <summary>
        /// Constructor for Engine Class
        /// </summary>
        public Engine(PTSAPI api)
            : base(800, 600, new GraphicsMode(new ColorFormat(8, 8, 8, 8), 24, 8))
        {
            // Any exception in the setup below is shown in a message box and not rethrown, so the
            // constructor still returns normally.
            try
            {
                Title = "DRAVEVIO Paint Simulator";
                // With VSync off, buffer swaps do not wait for the display refresh.
                VSync = VSyncMode.Off;
                _api = api;
                // Both counters start at zero, and key C sets them back to zero the same way.
                _timeStampIndex = 0;
                _frameIndex = 0;
                // Velocity - X component
                _u = new float[Grids.LL + 2][][];
                // Velocity - Y component
                _v = new float[Grids.LL + 2][][];
                // Velocity - Z component
                _w = new float[Grids.LL + 2][][];
                // Previous Velocity 
                _u_prev = new float[Grids.LL + 2][][];
                // Previous Velocity 
                _v_prev = new float[Grids.LL + 2][][];
                // Previous Velocity 
                _w_prev = new float[Grids.LL + 2][][];
                // Density
                _dens = new float[Grids.LL + 2][][];
                // Previous Density
                _dens_prev = new float[Grids.LL + 2][][];

                // Each parallel iteration fills only its own outer slot i, so iterations never
                // write the same element. As an example, LL = MM = NN = 50 gives 52 × 52 × 52 =
                // 140608 zero-initialised floats in each of the eight fields.
                Parallel.For(0, Grids.LL + 2, i =>
                {
                    _u[i] = new float[Grids.MM + 2][];
                    _v[i] = new float[Grids.MM + 2][];
                    _w[i] = new float[Grids.MM + 2][];
                    _u_prev[i] = new float[Grids.MM + 2][];
                    _v_prev[i] = new float[Grids.MM + 2][];
                    _w_prev[i] = new float[Grids.MM + 2][];
                    _dens[i] = new float[Grids.MM + 2][];
                    _dens_prev[i] = new float[Grids.MM + 2][];
                    // Jagged arrays need every row allocated on its own; the innermost length NN +
                    // 2 holds the z cells, including both borders.
                    for (int j = 0; j < Grids.MM + 2; j++)
                    {
                        _u[i][j] = new float[Grids.NN + 2];
                        _v[i][j] = new float[Grids.NN + 2];
                        _w[i][j] = new float[Grids.NN + 2];
                        _u_prev[i][j] = new float[Grids.NN + 2];
                        _v_prev[i][j] = new float[Grids.NN + 2];
                        _w_prev[i][j] = new float[Grids.NN + 2];
                        _dens[i][j] = new float[Grids.NN + 2];
                        _dens_prev[i][j] = new float[Grids.NN + 2];
                    }
                });

                // The view is marked as changed before the parameters go to the display, and they
                // are kept here so the F1 options form edits the same settings.
                paintViewParameters = api.PaintViewParameters;
                paintViewParameters.ViewChanged = true;
                api.MyDisplay.ApplyOptions(paintViewParameters);
            }
            catch (Exception ex)
            {
                // The message-box caption names the method, so a failure can be traced to the
                // constructor.
                MessageBox.Show(ex.Message.ToString(), "Engine Constructor");
            }
        }

        /// <summary>
        /// Runs once the OpenGL context exists, so the GL state, input hooks and font setup must
        /// stay here and not in the constructor.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            GL.ShadeModel(ShadingModel.Smooth);
            GL.ClearColor(Color4.Black);
            GL.Enable(EnableCap.DepthTest);

            // Lequal lets a fragment at the same depth as one already drawn pass the depth test.
            GL.DepthFunc(DepthFunction.Lequal);
            GL.Hint(HintTarget.PerspectiveCorrectionHint, HintMode.Nicest);

            GL.Color4(0f, 0f, 0f, 1f);
            // Keys act on release. Mouse presses and releases both go through one handler, which
            // passes them to the display.
            Keyboard.KeyUp += KeyFunction;
            Mouse.ButtonDown += MouseFunction;
            Mouse.ButtonUp += MouseFunction;
            // Font setup needs a live GL context, which is why it is called here and not earlier.
            _api.MyDisplay.InitializeFonts();
            blnIsGameWindowLoaded = true;
        }

        /// <summary>
        /// Before the window closes, clears the display text, passes a null key event to the
        /// display, and runs one more update and render. The update advances the simulation by one
        /// target and adds to the thickness grid.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                _api.MyDisplay.ClearText();
                _api.MyDisplay.KeyFunction(this, null);
                // Because these calls pass null event arguments, OnRenderFrame skips SwapBuffers.
                OnUpdateFrame(null);
                OnRenderFrame(null);
            }
            catch (Exception ex)
            {
                // Failures are reported and then ignored, so base.OnClosing below still runs.
                MessageBox.Show(ex.Message.ToString(), "OnUnload");
            }
            base.OnClosing(e);
        }

        /// <summary>
        /// The loaded flag is cleared first, so IsGameWindowLoaded reads false even if saving the
        /// image throws.
        /// </summary>
        protected override void OnUnload(EventArgs e)
        {
            try
            {
                blnIsGameWindowLoaded = false;

                // The folder sits under the user's personal documents folder.
                string myDocuments = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "RobotStudio", "Paint", "ThicknessResult");


                // The file name is built from the current month, day, year, hour, minute and
                // second joined with underscores, without zero padding, and it ends in .jpg.
                string filePath = Path.Combine(myDocuments, DateTime.Now.Month + "_" + DateTime.Now.Day + "_" + DateTime.Now.Year + "_" + DateTime.Now.Hour + "_" + DateTime.Now.Minute + "_" + DateTime.Now.Second + ".jpg");
                // The folder is created on demand so the capture has somewhere to write.
                if (!Directory.Exists(myDocuments))
                {
                    Directory.CreateDirectory(myDocuments);
                }
                // The path is stored on the profile before the capture runs, so the profile holds
                // it even if the capture fails.
                _api.ActiveProfile.ImageFilePath = filePath;
                TextureMapping.CaptureScreenImage(this.Width, this.Height, filePath, _api.Da.SelectedParts);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "OnUnload");
            }
        }

        /// <summary>
        /// Rebuilds the projection for the new window size. The field of view is PI/4 (45 degrees),
        /// and the aspect ratio is computed as a float, so 800 × 600 gives 1.333. The near plane is
        /// 0.0001 and the far plane is 64.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            GL.Viewport(0, 0, Width, Height);
            GL.MatrixMode(MatrixMode.Projection);
            OpenTK.Matrix4 projection = OpenTK.Matrix4.CreatePerspectiveFieldOfView((float)System.Math.PI / 4, Width / (float)Height, 0.0001f, 64.0f);
            GL.LoadMatrix(ref projection);
            GL.MatrixMode(MatrixMode.Modelview);

            // The look-at matrix is loaded only once the display exists. OnRenderFrame rebuilds it
            // every frame anyway, with zoom and rotation added.
            if (_api != null && _api.MyDisplay != null)
            {
                OpenTK.Matrix4 lookat = OpenTK.Matrix4.LookAt(_api.MyDisplay.EyePosition, _api.MyDisplay.CubeCenter, _api.MyDisplay.UpDirection);
                GL.LoadMatrix(ref lookat);
            }

            isloaded = false;
            // Tells QuickFont the viewport has changed, so text is laid out for the new size.
            QFont.InvalidateViewport();
        }

        // Function for Updating the frame - VALUE - It PrepareS parameters for next OnRenderFrame.
        protected override void OnUpdateFrame(FrameEventArgs e)
        {
            // The null guard covers only camera input; the simulation step below uses _api without
            // a check.
            if (_api != null && _api.MyDisplay != null)
            {
                // 0.001 is the marker OnRenderFrame writes when SetView resets the view. The first
                // update after that takes the current mouse position as the previous one, so the
                // camera does not jump.
                if (_api.MyDisplay.PreviousMouseX == 0.001f)
                {
                    _api.MyDisplay.PreviousMouseX = Mouse.X;
                }
                if (_api.MyDisplay.PreviousMouseY == 0.001f)
                {
                    _api.MyDisplay.PreviousMouseY = Mouse.Y;
                }
                if (_api.MyDisplay.PreviousMouseW == 0.001f)
                {
                    _api.MyDisplay.PreviousMouseW = Mouse.Wheel;
                }
                // Rotates only while the first button is held alone, at 0.9 degrees per pixel. A
                // drag of 10 pixels to the right adds 9 to CameraRotX.
                if (_api.MyDisplay.Mouse_down[0] && !_api.MyDisplay.Mouse_down[1] && !_api.MyDisplay.Mouse_down[2])
                {
                    _api.MyDisplay.CameraRotX += ((float)Mouse.X - _api.MyDisplay.PreviousMouseX) * 0.9f;
                    _api.MyDisplay.CameraRotY += ((float)Mouse.Y - _api.MyDisplay.PreviousMouseY) * 0.9f;
                }

                // The previous position is updated every frame, even without a drag, so a drag
                // that starts later measures from where the mouse is now.
                _api.MyDisplay.PreviousMouseX = Mouse.X;
                _api.MyDisplay.PreviousMouseY = Mouse.Y;

                // Escape exits and returns at once, so no simulation step runs in this frame.
                if (Keyboard[OpenTK.Input.Key.Escape])
                {
                    Exit();
                    return;
                }
                // The indexer reports whether the key is down now, not a press event, so the
                // toggle runs on every update frame in which F11 is held.
                if (Keyboard[OpenTK.Input.Key.F11])
                {
                    if (WindowState != WindowState.Fullscreen)
                        WindowState = WindowState.Fullscreen;
                    else
                        WindowState = WindowState.Normal;
                }

                // Wraps only the X rotation, one step per frame: 365 becomes 5 and -370 becomes
                // -10. CameraRotY is not wrapped.
                if (_api.MyDisplay.CameraRotX > 360.0f)
                {
                    _api.MyDisplay.CameraRotX -= 360.0f;
                }
                else if (_api.MyDisplay.CameraRotX < -360.0f)
                {
                    _api.MyDisplay.CameraRotX += 360.0f;
                }

                // Each wheel unit moves the zoom by 0.1; a change of +3 adds 0.3. OnRenderFrame
                // adds the zoom to the eye's Z coordinate.
                _api.MyDisplay.CameraZoom += ((float)Mouse.Wheel - _api.MyDisplay.PreviousMouseW) * 0.1f;

                _api.MyDisplay.PreviousMouseW = Mouse.Wheel;
            }

            _frameIndex++;
            // Refills the previous-step arrays with this frame's sources. After the last target it
            // still clears them and sets the gravity force, so later steps add no new paint.
            GetForceAndSourceInput(_dens_prev, _u_prev, _v_prev, _w_prev);
            // The velocity step runs first, so the density step receives the velocity arrays as
            // they are after this frame's velocity update.
            _api.MySolver.VelocityStep(_u, _v, _w, _u_prev, _v_prev, _w_prev);
            _api.MySolver.DensityStep(_dens, _dens_prev, _u, _v, _w);
            // Adds this frame's density to the running thickness, border cells included, so
            // _api.Thickness must have the same dimensions as the fields. Each parallel i touches
            // only its own slice.
            Parallel.For(0, Grids.LL + 2, i =>
            {
                for (int j = 0; j <= Grids.MM + 1; j++)
                {
                    for (int k = 0; k <= Grids.NN + 1; k++)
                    {
                        _api.Thickness[i][j][k] += _dens[i][j][k];
                    }
                }
            });

            // Progress counts the targets used so far against count - 1. With 50 targets and index
            // 25, it is 2500 / 49 ≈ 51.02. After the last target the index equals count, so the
            // value goes above 100, which GetStatusMessage reports as complete.
            percentage = (_timeStampIndex * 100) / Convert.ToDouble(_api.ActiveProfile.RecordedData.TargetList.Count - 1);
        }

        // Renders the Display, on the basis of values given by OnUpdateFrame.
        protected override void OnRenderFrame(FrameEventArgs e)
        {

            // Colour and depth are both cleared, so each frame is drawn from scratch.
            GL.Clear(ClearBufferMask.ColorBufferBit | ClearBufferMask.DepthBufferBit);

            // A view reset zeroes rotation and zoom and sets the mouse markers back to 0.001, so
            // the next update starts a fresh drag. Clearing SetView makes the reset happen once.
            if (_api.MyDisplay.SetView)
            {
                _api.MyDisplay.PreviousMouseX = 0.001f;
                _api.MyDisplay.PreviousMouseY = 0.001f;
                _api.MyDisplay.PreviousMouseW = 0.001f;
                _api.MyDisplay.CameraRotX = 0.0f;
                _api.MyDisplay.CameraRotY = 0.0f;
                _api.MyDisplay.CameraZoom = 0.0f;
                _api.MyDisplay.SetView = false;
            }

            // The eye moves along Z by CameraZoom, and the target point stays at the cube centre.
            OpenTK.Matrix4 lookat = OpenTK.Matrix4.LookAt(
                _api.MyDisplay.EyePosition.X,
                _api.MyDisplay.EyePosition.Y,
                _api.MyDisplay.EyePosition.Z + _api.MyDisplay.CameraZoom,
                _api.MyDisplay.CubeCenter.X,
                _api.MyDisplay.CubeCenter.Y,
                _api.MyDisplay.CubeCenter.Z,
                _api.MyDisplay.UpDirection.X,
                _api.MyDisplay.UpDirection.Y,
                _api.MyDisplay.UpDirection.Z);

            GL.MatrixMode(MatrixMode.Modelview);
            GL.LoadMatrix(ref lookat);
            // The angles are in degrees and are multiplied onto the model-view matrix after the
            // look-at, so they turn the drawn scene rather than move the eye.
            GL.Rotate(_api.MyDisplay.CameraRotX, _api.MyDisplay.RotateDirX);
            GL.Rotate(_api.MyDisplay.CameraRotY, _api.MyDisplay.RotateDirY);

            // The draw calls run against the model-view matrix set above.
            DisplayFunction();

            // A null argument comes from OnClosing, and in that case no buffer swap is done.
            if (e != null)
                this.SwapBuffers();
        }

        /// <summary>
        /// Assigns velocity and density based on target positions.
        /// </summary>
        /// <param name="d">Density storage array</param>
        /// <param name="u">Velocity X storage array</param>
        /// <param name="v">Velocity Y storage array</param>
        /// <param name="w">Velocity Z storage array</param>
        /// <returns> GetForceAndSourceInput function returns false when no target is left, otherwise true</returns>
        private bool GetForceAndSourceInput(float[][][] d, float[][][] u, float[][][] v, float[][][] w)
        {
            // Clears every cell, borders included. Each cell's z force is set to
            // ForceCenterGravity, so every frame starts with a uniform z force and no density
            // before the target adds its share.
            try
            {
                for (int i = 0; i <= Grids.LL + 1; i++)
                {
                    for (int j = 0; j <= Grids.MM + 1; j++)
                    {
                        for (int k = 0; k <= Grids.NN + 1; k++)
                        {
                            u[i][j][k] = 0;
                            v[i][j][k] = 0;
                            w[i][j][k] = _api.Da.ForceCenterGravity;
                            d[i][j][k] = 0;
                        }
                    }
                }
                // Loading data from Target List
                if (_timeStampIndex > _api.ActiveProfile.RecordedData.TargetList.Count - 1)
                {
                    return false;
                }

                // One target is consumed per frame, and the index moves on only after its sources
                // are placed.
                Target currentTarget = _api.ActiveProfile.RecordedData.TargetList[_timeStampIndex];

                AssignPositions(currentTarget, d, u, v, w);

                _timeStampIndex++;
            }
            catch (Exception ex)
            {
                // On an exception the method falls through and returns true, just as on success.
                MessageBox.Show(ex.Message.ToString(), "GetForceAndSourceInput");
            }
            return true;
        }

        /// <summary>
        /// Assigns starting positions of paint bucket when the target is active.
        /// </summary>
        /// <param name="target">current target</param>
        /// <param name="d">Density storage array</param>
        /// <param name="u">Velocity X storage array</param>
        /// <param name="v">Velocity Y storage array</param>
        /// <param name="w">Velocity Z storage array</param>
        private void AssignPositions(Target target, float[][][] d, float[][][] u, float[][][] v, float[][][] w)
        {
            // ii, jj and kk hold an offset inside the spray ellipse first, and later that offset
            // moved to grid coordinates.
            double ii = 0.0;
            double jj = 0.0;
            double kk = 0.0;
            //Converting the target's position to  dimentions of the grid.
            double i0 = (target.Source.Translation.x / _api.Da.UnitLength) + (Grids.LL + 2) / 2;
            double j0 = (target.Source.Translation.y / _api.Da.UnitLength) + (Grids.MM + 2) / 2;
            double k0 = (target.Source.Translation.z / _api.Da.UnitLength) - 0.0;
            double fu = 0.0;
            double fv = 0.0;
            double fw = 0.0;
            // The spray radii in cells are half the oval width and half the oval length, divided
            // by UnitLength and scaled by 0.001. OvalWidth 200 with UnitLength 0.01 gives 100 /
            // 0.01 × 0.001 = 10 cells.
            float tmctRadius = ((target.OvalWidth * 0.5f) / _api.Da.UnitLength) * 0.001f;
            float tmctMaximumRadius = ((target.OvalLength * 0.5f) / _api.Da.UnitLength) * 0.001f;

            // These loops traverse all positions in the ellipsoidal bounding box area of the target and marks the area as either entry
            // or exit of paint.
            _api.ActiveProfile.RecordedData.EmitterPositions[target.Index] = new List<OpenTK.Vector3>();
            // Walks a box of 2r + 1 by 2R + 1 cells. With r = 10, i runs 0..20 and ii = i - r + 1
            // runs -9..11.
            for (int i = 0; i <= tmctRadius * 2; i++)
            {
                for (int j = 0; j <= tmctMaximumRadius * 2; j++)
                {
                    ii = i - tmctRadius + 1;
                    jj = j - tmctMaximumRadius + 1;
                    kk = 1.0;

                    // Polar coordinates of the offset. newRadialDistance is the ellipse radius at
                    // that angle, r·R / sqrt((R cos θ)² + (r sin θ)²), which gives r along ii (θ =
                    // 0) and R along jj (θ = 90°).
                    double radialDistance = System.Math.Sqrt((ii * ii) + (jj * jj));
                    double angle = System.Math.Atan2(jj, ii);
                    double newRadialDistance = 0.0;

                    // If either radius is 0 the boundary stays 0, while the loop's offset is at
                    // least 1 from the centre, so no cell is emitted.
                    if (tmctRadius != 0 && tmctMaximumRadius != 0)
                    {
                        newRadialDistance = (tmctRadius * tmctMaximumRadius) /
                            System.Math.Sqrt((tmctMaximumRadius * System.Math.Cos(angle) * tmctMaximumRadius * System.Math.Cos(angle)) + (tmctRadius * System.Math.Sin(angle) * tmctRadius * System.Math.Sin(angle)));
                    }
                    if (radialDistance <= newRadialDistance)
                    {
                        double flowVelocity = _api.Da.ForceHoleVertical;
                        // The target's quaternion, with zero translation, rotates the local offset
                        // (ii, jj, 1) into grid axes. That offset is then added to the target's
                        // cell, so the ellipse sits one unit along the tool's local z.
                        DRAVEVIO.Robotics.Math.Matrix4 rotationQuaternionMatrix = new DRAVEVIO.Robotics.Math.Matrix4(new DRAVEVIO.Robotics.Math.Vector3(0, 0, 0), target.Matrix.Quaternion);
                        DRAVEVIO.Robotics.Math.Matrix4 previousPositionMatrix = new DRAVEVIO.Robotics.Math.Matrix4(new DRAVEVIO.Robotics.Math.Vector3(ii, jj, kk), new DRAVEVIO.Robotics.Math.Quaternion(1, 0, 0, 0));

                        DRAVEVIO.Robotics.Math.Matrix4 globalPositionMatrix = rotationQuaternionMatrix.Multiply(previousPositionMatrix);

                        ii = i0 + globalPositionMatrix.Translation.x;
                        jj = j0 + globalPositionMatrix.Translation.y;
                        kk = k0 + globalPositionMatrix.Translation.z;

                        // The nozzle force (0, 0, ForceHoleVertical) is rotated by the same
                        // quaternion and then negated, so it points against the tool's local +z.
                        // The initial fvz of 5.0 is always overwritten.
                        DRAVEVIO.Robotics.Math.Matrix4 initialVelocityVector = new DRAVEVIO.Robotics.Math.Matrix4(new DRAVEVIO.Robotics.Math.Vector3(fu, fv, flowVelocity), new DRAVEVIO.Robotics.Math.Quaternion(1, 0, 0, 0));
                        DRAVEVIO.Robotics.Math.Matrix4 globalVelocityVector = rotationQuaternionMatrix.Multiply(initialVelocityVector);
                        double fvx = 0.0;
                        double fvy = 0.0;
                        double fvz = 5.0;
                        double source = 0.0;

                        fvx = -globalVelocityVector.Translation.x;
                        fvy = -globalVelocityVector.Translation.y;
                        fvz = -globalVelocityVector.Translation.z;

                        // BrushOff targets deposit nothing and add no emitter points. Their list
                        // was replaced with an empty one above, so it stays empty.
                        if (!target.BrushOff)
                        {
                            // Adds two points per cell in world units, by taking off the centring
                            // and multiplying by UnitLength: the emission point and that point
                            // plus the force vector. The list therefore holds start and end points
                            // in pairs.
                            _api.ActiveProfile.RecordedData.EmitterPositions[target.Index].Add(new OpenTK.Vector3((float)(ii - (Grids.LL + 2) / 2) * _api.Da.UnitLength, (float)(jj - (Grids.MM + 2) / 2) * _api.Da.UnitLength, (float)(kk * _api.Da.UnitLength)));
                            _api.ActiveProfile.RecordedData.EmitterPositions[target.Index].Add(new OpenTK.Vector3((float)(ii + fvx - (Grids.LL + 2) / 2) * _api.Da.UnitLength, (float)(jj + fvy - (Grids.MM + 2) / 2) * _api.Da.UnitLength,
                                (float)((kk + fvz) * _api.Da.UnitLength)));
                            // Radial position scaled to 0..10, where 10 is the ellipse edge. Its
                            // integer part picks the two spray-pattern entries to blend.
                            float normalizedDistance = (float)(radialDistance / newRadialDistance * 10.0);
                            float factor = 1.0f;
                            int index = (int)(normalizedDistance);

                            // At exactly the edge, index 10 is lowered to 9 so that index + 1
                            // stays within 10. The blend then gives all its weight to entry 10.
                            if (index == 10)
                            {
                                index = index - 1;
                            }
                            if (index > 10)
                            {
                                index = 0;
                            }

                            // Linear interpolation between neighbouring pattern entries. A value
                            // of 3.4 gives 0.6 × p[3] + 0.4 × p[4]. QuickRunSprayPattern must hold
                            // at least 11 entries.
                            factor = _api.Da.QuickRunSprayPattern[index] * (index + 1 - normalizedDistance) +
                                _api.Da.QuickRunSprayPattern[index + 1] * (normalizedDistance - index);

                            // The cell's source strength is Source × factor × 0.01.
                            source = _api.Da.Source * (factor) * 0.01f;
                            AssignForceAndSource(ii, jj, kk, fvx, fvy, fvz, source, tmctMaximumRadius, d, u, v, w);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Assigns Velocity and Source on the basis of the indivisual target's position.
        /// </summary>
        /// <param name="i0">current target's position in x axis.</param>
        /// <param name="j0">current target's position in y axis.</param>
        /// <param name="k0">current target's position in z axis.</param>
        /// <param name="fu">current target's velocity in x axis.</param>
        /// <param name="fv">current target's velocity in y axis.</param>
        /// <param name="fw">current target's velocity in z axis.</param>
        /// <param name="source">Source of the current target, and area around.</param>
        /// <param name="cellRadius">Radius of the cell.</param>
        /// <param name="d">Density storage array</param>
        /// <param name="u">Velocity X storage array</param>
        /// <param name="v">Velocity Y storage array</param>
        /// <param name="w">Velocity Z storage array</param>
        private void AssignForceAndSource(double i0, double j0, double k0, double fu, double fv, double fw,
            double source, double cellRadius, float[][][] d, float[][][] u, float[][][] v, float[][][] w)
        {
            // The floor and ceiling corners bound the fractional cell position. For an integer
            // coordinate they are the same cell, its fractional weight is 0, and the whole value
            // lands on that one cell.
            int i, j, k, i1, j1, k1;
            i = (int)System.Math.Floor(i0);
            j = (int)System.Math.Floor(j0);
            k = (int)System.Math.Floor(k0);
            i1 = (int)System.Math.Ceiling(i0);
            j1 = (int)System.Math.Ceiling(j0);
            k1 = (int)System.Math.Ceiling(k0);

            //Parameters for bilinear filtering
            double s1 = i0 - i;
            // Trilinear weights for the eight surrounding corners. i0 = 3.25 gives i = 3, i1 = 4,
            // s1 = 0.25 and s0 = 0.75, and all eight products sum to 1.
            double s0 = 1 - s1;
            double t1 = j0 - j;
            double t0 = 1 - t1;
            double u1 = k0 - k;
            double u0 = 1 - u1;

            // Sets the solver's working window to ±20 cells in i and j around this cell, with the
            // full interior range in k. Each call overwrites the window, so after AssignPositions
            // it is centred on the last cell emitted.
            _api.MySolver.IStart = i - 20;
            _api.MySolver.IEnd = i + 20;
            _api.MySolver.JStart = j - 20;
            _api.MySolver.JEnd = j + 20;
            _api.MySolver.KStart = 1;
            _api.MySolver.KEnd = Grids.NN;

            // The window is clamped to the interior cells 1..LL and 1..MM, so the border cells
            // stay outside it.
            if (_api.MySolver.IStart < 1)
            {
                _api.MySolver.IStart = 1;
            }
            if (_api.MySolver.IEnd > Grids.LL)
            {
                _api.MySolver.IEnd = Grids.LL;
            }

            if (_api.MySolver.JStart < 1)
            {
                _api.MySolver.JStart = 1;
            }
            if (_api.MySolver.JEnd > Grids.MM)
            {
                _api.MySolver.JEnd = Grids.MM;
            }

            // The whole deposit is skipped unless all eight corners lie inside 0..size + 1;
            // nothing is ever written partly.
            if (i >= 0 && i1 <= Grids.LL + 1 && j >= 0 && j1 <= Grids.MM + 1 && k >= 0 && k1 <= Grids.NN + 1)
            {
                // Each corner gets the x force multiplied by its weight. Values are added, not
                // assigned, so overlapping cells from the same target build up.
                u[i][j][k] += (float)(fu * s0 * t0 * u0);
                u[i1][j][k] += (float)(fu * s1 * t0 * u0);
                u[i][j1][k] += (float)(fu * s0 * t1 * u0);
                u[i1][j1][k] += (float)(fu * s1 * t1 * u0);

                u[i][j][k1] += (float)(fu * s0 * t0 * u1);
                u[i1][j][k1] += (float)(fu * s1 * t0 * u1);
                u[i][j1][k1] += (float)(fu * s0 * t1 * u1);
                u[i1][j1][k1] += (float)(fu * s1 * t1 * u1);

                // The y force is spread with the same eight weights.
                v[i][j][k] += (float)(fv * s0 * t0 * u0);
                v[i1][j][k] += (float)(fv * s1 * t0 * u0);
                v[i][j1][k] += (float)(fv * s0 * t1 * u0);
                v[i1][j1][k] += (float)(fv * s1 * t1 * u0);
                v[i][j][k1] += (float)(fv * s0 * t0 * u1);
                v[i1][j][k1] += (float)(fv * s1 * t0 * u1);
                v[i][j1][k1] += (float)(fv * s0 * t1 * u1);
                v[i1][j1][k1] += (float)(fv * s1 * t1 * u1);

                // The z force is added on top of the ForceCenterGravity already stored in every
                // cell.
                w[i][j][k] += (float)(fw * s0 * t0 * u0);
                w[i1][j][k] += (float)(fw * s1 * t0 * u0);
                w[i][j1][k] += (float)(fw * s0 * t1 * u0);
                w[i1][j1][k] += (float)(fw * s1 * t1 * u0);
                w[i][j][k1] += (float)(fw * s0 * t0 * u1);
                w[i1][j][k1] += (float)(fw * s1 * t0 * u1);
                w[i][j1][k1] += (float)(fw * s0 * t1 * u1);
                w[i1][j1][k1] += (float)(fw * s1 * t1 * u1);

                // The paint source is spread the same way. The eight shares sum back to the full
                // source value.
                d[i][j][k] += (float)(source * s0 * t0 * u0);
                d[i1][j][k] += (float)(source * s1 * t0 * u0);
                d[i][j1][k] += (float)(source * s0 * t1 * u0);
                d[i1][j1][k] += (float)(source * s1 * t1 * u0);
                d[i][j][k1] += (float)(source * s0 * t0 * u1);
                d[i1][j][k1] += (float)(source * s1 * t0 * u1);
                d[i][j1][k1] += (float)(source * s0 * t1 * u1);
                d[i1][j1][k1] += (float)(source * s1 * t1 * u1);
            }
        }
        private void MouseFunction(object sender, MouseButtonEventArgs button)
        {
            // Mouse state is kept by the display; OnUpdateFrame reads it back through Mouse_down.
            _api.MyDisplay.MouseFunction(sender, button);
        }

        /// <summary>
        /// Called when a key is released
        /// </summary>
        /// <param name="sender">The control that generated the event.</param>
        /// <param name="e"><see cref="OpenTK.Input.KeyboardKeyEventArgs"/> that contains the event data.</param>
        private void KeyFunction(object sender, KeyboardKeyEventArgs e)
        {
            // C zeroes every field and the accumulated thickness in parallel, clears the display's
            // maximum-thickness values and mouse state, and rewinds both counters. Percentage is
            // recomputed on the next update. The key is then also passed on to the display below.
            if (e.Key == OpenTK.Input.Key.C)
            {
                Parallel.For(0, Grids.LL + 2, i =>
                {
                    for (int j = 0; j <= Grids.MM + 1; j++)
                    {
                        for (int k = 0; k <= Grids.NN + 1; k++)
                        {
                            _u[i][j][k] = _v[i][j][k] = _w[i][j][k] = _u_prev[i][j][k] = _v_prev[i][j][k] = _w_prev[i][j][k] = _dens[i][j][k] = _dens_prev[i][j][k] = _api.Thickness[i][j][k] = 0.0f;
                        }
                    }
                });
                _api.MyDisplay.MaxRawThicknessdata = 0.0f;
                _api.MyDisplay.MaxSmoothedThicknessData = 0.0f;
                _api.MyDisplay.Mouse_down = new bool[3];
                _timeStampIndex = 0;
                _frameIndex = 0;
            }
            if (e.Key == OpenTK.Input.Key.F1)
            {
                // A new form is opened only when none exists or the last one is hidden.
                // BeginInvoke runs ShortcutsInvoker on a pool thread, so its modal ShowDialog does
                // not block the game loop, and ShortcutsCallback calls EndInvoke when the form
                // closes.
                if (keyboardShortcutForm == null || !keyboardShortcutForm.Visible)
                {
                    AsyncMethodCaller caller = new AsyncMethodCaller(ShortcutsInvoker);
                    caller.BeginInvoke(ShortcutsCallback, null);
                }
                // F1 returns here and is not passed on to the display.
                return;
            }

            // Every key other than F1 reaches the display's own handler, including C after its
            // reset above.
            _api.MyDisplay.KeyFunction(sender, e);
        }

        /// <summary>
        /// Delegate for the asyncronous call for keyboard shortcut form.
        /// </summary>
        void ShortcutsInvoker()
        {
            // The form is given the parameters kept by the constructor, and its event pushes any
            // changes back to the display through the handler below.
            keyboardShortcutForm = new OptionsForm(paintViewParameters);
            keyboardShortcutForm.OptionsDelegateEventHandler +=
                new OptionsForm.OptionsDelegate(keyboardShortcutForm_MydelegateEventHandler);
            keyboardShortcutForm.ShowDialog();
        }

        /// <summary>
        /// Used to update the view parameters from keyboard shortcut form
        /// </summary>
        void keyboardShortcutForm_MydelegateEventHandler()
        {
            // Reapplies the shared view parameters, so changes made in the form take effect on the
            // next render.
            _api.MyDisplay.ApplyOptions(paintViewParameters);
        }

        /// <summary>
        /// OnComplete Event.
        /// </summary>
        /// <param name="result">Result of the asynchronous call.</param>
        void ShortcutsCallback(IAsyncResult result)
        {
            ((AsyncMethodCaller)((System.Runtime.Remoting.Messaging.AsyncResult)result).AsyncDelegate).EndInvoke(result);
        }

        /// <summary>
        /// Called to render and update the current frame depending on the flags active in the Solver Class.
        /// </summary>
        private void DisplayFunction()
        {
            // Each layer is drawn only when its display flag is on, in this fixed order. An
            // exception shows a message box on the frame where it occurs.
            try
            {
                if (_api.MyDisplay.ShowBoundingBox)
                {
                    _api.MyDisplay.DrawBoundingBox();
                }
                if (_api.MyDisplay.ShowDensity)
                {
                    _api.MyDisplay.DrawDensity(_dens);
                }
                if (_api.MyDisplay.ShowCubesOfPath)
                {
                    _api.MyDisplay.DrawCubesOfPath();
                }
                if (_api.MyDisplay.ShowThickness)
                {
                    _api.MyDisplay.DrawThickness(_api.Thickness);
                }
                if (_api.MyDisplay.ShowMeshModel)
                {
                    _api.MyDisplay.DrawMeshModel();
                }
                if (_api.MyDisplay.ShowPath)
                {
                    _api.MyDisplay.DrawPath();
                }
                if (_api.MyDisplay.ShowEmitter)
                {
                    _api.MyDisplay.DrawEmitter();
                }
                if (_api.MyDisplay.ShowHelp)
                {
                    _api.MyDisplay.DrawHelpText();
                }
                if (_api.MyDisplay.ShowOrientationChange)
                {
                    _api.MyDisplay.DrawOrientationChange("c://Temp//TargetChange.txt");
                }
                string statusMessage = GetStatusMessage();
                string remainingTimeMessage = "";
                // The remaining-time line is passed empty, so only the status message carries
                // progress.
                _api.MyDisplay.DrawText(statusMessage, remainingTimeMessage, Height, Width);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "display_func");
            }
        }

        /// <summary>
        /// Maps progress to text: exactly 0 means starting, 100 or more means done, and anything
        /// else is rounded to two places, so 51.0204 shows as 51.02.
        /// </summary>
        private string GetStatusMessage()
        {
            string message = string.Empty;
            if (percentage == 0)
            {
                message = "Starting Simulation...";
            }
            else if (percentage >= 100)
            {
                message = "Simulation Completed Successfully.";
            }
            else
            {
                message = string.Format("Simulation is in progress. {0}% Completed...", System.Math.Round(percentage, 2));
            }
            return message;
        }

        /// <summary>
        /// Projects remaining time from elapsed time and progress. 50000 ms at 25% gives 50000 × 75
        /// / 25 = 150000 ms, or 150 s. Minutes = 2.5, which Convert.ToInt32 rounds to the even
        /// value 2, and seconds = 150 % 60 = 30.
        /// </summary>
        private string GetTimeMessage()
        {
            string message = string.Empty;

            // The stopwatch is stopped on each call, so the elapsed time is frozen at that moment.
            stopWatch.Stop();
            timeTaken = stopWatch.ElapsedMilliseconds * (100 - percentage) / percentage;

            timeTaken /= 1000.0;
            double minutes = timeTaken / 60.0;
            // Below one minute the minute count is 0, so the seconds-only message is chosen.
            int totalMinutes = minutes < 1 ? 0 : Convert.ToInt32(minutes);
            int totalSeconds = Convert.ToInt32(timeTaken % 60);

            if (percentage == 0)
            {
                message = "Calculating Time...";
            }
            else if (percentage >= 100)
            {
                message = string.Empty;
            }
            else if (totalMinutes > 0)
            {
                message = string.Format("Time Remaining: Approximately {0} minutes {1} seconds", totalMinutes, totalSeconds);
            }
            else
            {
                message = string.Format("Time Remaining: Approximately {0} seconds", totalSeconds);
            }
            return message;
        }
    }
}
