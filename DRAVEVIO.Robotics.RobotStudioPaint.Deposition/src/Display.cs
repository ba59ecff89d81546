using System;
using System.Collections.Generic;
using OpenTK;
using System.Drawing;
using DRAVEVIO.Robotics.Math;
using System.Drawing.Imaging;
using OpenTK.Graphics.OpenGL;
using QuickFont;
using OpenTK.Input;
using DRAVEVIO.Robotics.RobotStudio;
using System.Windows.Forms;
using Vector3 = OpenTK.Vector3;

namespace DRAVEVIO.Robotics.RobotStudioPaint.Deposition
{
	#region Display Class
	/// <summary>
	/// Display Class
	/// </summary>
	class Display
	{
		// Function and data members...
		public Display(PTSAPI api)
		{
			// Store the reference 
            _api = api;

            _maxRawThicknessdata = 0;
            _maxSmoothedThicknessData = 0;
            _showThickness = true;
            _showSmoothedData = true;
            _setView = true;

			_previousMouseX = 0;
			_previousMouseY = 0;
			_previousMouseW = 0;
			_rotateDirX = Vector3.UnitZ;
			_rotateDirY = Vector3.UnitX;
			mouse_down = new bool[3];

			_colors[0] = Color.GreenYellow;
			_colors[1] = Color.RosyBrown;
			_colors[2] = Color.SeaGreen;
			_colors[3] = Color.LightBlue;
			_colors[4] = Color.SkyBlue;
			_colors[5] = Color.MediumPurple;
			_colors[6] = Color.Navy;
			_colors[7] = Color.Plum;
			_colors[8] = Color.Violet;
			_colors[9] = Color.Sienna;
			_colors[10] = Color.Salmon;
			_colors[11] = Color.Tomato;
			_colors[12] = Color.Turquoise;
			_colors[13] = Color.RosyBrown;
			_colors[14] = Color.YellowGreen;
			_colors[15] = Color.Purple;
			_colors[16] = Color.PowderBlue;
			_colors[17] = Color.SlateBlue;
			_colors[18] = Color.Silver;
			_colors[19] = Color.SeaGreen;

            // world surface...
            float maxCellCount = System.Math.Max(System.Math.Max(Grids.LL, Grids.MM), Grids.NN);
            // The eye distance is the largest grid dimension in world units. For example, 40 cells
            // of 0.01 gives 0.4.
            float maxSize = _api.Da.UnitLength * maxCellCount;
            // The eye is placed above the cube centre, looking down with Y as up.
            _eyePosition = new Vector3(_cubeCenter.X, _cubeCenter.Y, _cubeCenter.Z + maxSize); // location of eye
            _upDirection = new Vector3(0.0f, 1.0f, 0.0f); // direction we think is "up" in world space(generally y axis)

            // MyDisplay may still be null while this display is being constructed.
            if (_api.MyDisplay != null)
            {
                _api.MyDisplay.RotateDirX = Vector3.UnitZ;
                _api.MyDisplay.RotateDirY = Vector3.UnitX;
            }
        }

		public Vector3 RotateDirX
		{
			get { return _rotateDirX; }
			set { _rotateDirX = value; }
		}

		public Vector3 RotateDirY
		{
			get { return _rotateDirY; }
			set { _rotateDirY = value; }
		}

		public int[,,] Profile
		{
			get { return _profile; }
			set { _profile = value; }
		}

		public System.Drawing.Bitmap ColorMap
		{
			get { return _colorMap; }
			set { _colorMap = value; }
		}

		public bool ShowOrientationChange
		{
			get { return _showOrientationChange; }
			set { _showOrientationChange = value; }
		}

		private Color[] _colors = new Color[20];

		private int[,,] _profile = new int[3, 4, 3];


		public bool Show3D
		{
			get { return _show3D; }
			set { _show3D = value;  }
		}

		public bool ShowVelocity
		{
			get { return _showVelocity; }
			set { _showVelocity = value; }
		}

		public bool ShowDensity
		{
			get { return _showDensity; }
			set { _showDensity = value; }
		}

		public bool ShowThickness
		{
			get { return _showThickness; }
			set { _showThickness = value; }
		}

		public bool ShowBoundingBox
		{
			get { return _showBoundingBox; }
			set { _showBoundingBox = value; }
		}

		public bool ShowMeshModel
		{
			get { return _showMeshModel; }
			set { _showMeshModel = value; }
		}

		public bool ShowCubesOfMeshModel
		{
			get { return _showCubesOfMeshModel; }
			set { _showCubesOfMeshModel = value; }
		}

		public bool ShowPath
		{
			get { return _showPath; }
			set { _showPath = value; }
		}

		public bool ShowPolygons
		{
			get { return _showPolygons; }
			set { _showPolygons = value; }
		}

		public bool ShowCubesOfPath
		{
			get { return _showCubesOfPath; }
			set { _showCubesOfPath = value; }
		}

		public bool ShowSmoothedData
		{
			get { return _showSmoothedData; }
			set { _showSmoothedData = value; }
		}

		public bool ShowHelp
		{
			get { return _showHelp; }
			set { _showHelp = value; }
		}

		public bool ShowEmitter
		{
			get { return _showEmitter; }
			set { _showEmitter = value; }
		}

		public bool SetView
		{
			get { return _setView; }
			set { _setView = value; }
		}

		public bool[] Mouse_down
		{
			get { return mouse_down; }
			set { mouse_down = value; }
		}

		public float PreviousMouseX
		{
			get { return _previousMouseX; }
			set { _previousMouseX = value; }
		}

		public float PreviousMouseY
		{
			get { return _previousMouseY; }
			set { _previousMouseY = value; }
		}

		public float PreviousMouseW
		{
			get { return _previousMouseW; }
			set { _previousMouseW = value; }
		}

		public float MaxSmoothedThicknessData
		{
			get { return _maxSmoothedThicknessData; }
			set { _maxSmoothedThicknessData = value; }
		}

		public float MaxRawThicknessdata
		{
			get { return _maxRawThicknessdata; }
			set { _maxRawThicknessdata = value; }
		}

		public float CameraZoom
		{
			get { return _cameraZoom; }
			set { _cameraZoom = value; }
		}

		public float CameraRotX
		{
			get { return _cameraRotX; }
			set { _cameraRotX = value; }
		}

		public float CameraRotY
		{
			get { return _cameraRotY; }
			set { _cameraRotY = value; }
		}

		public Vector3 EyePosition
		{
			get { return _eyePosition; }
			set { _eyePosition = value; }
		}

		public Vector3 CubeCenter
		{
			get { return _cubeCenter; }
			set { _cubeCenter = value; }
		}

		public Vector3 UpDirection
		{
			get { return _upDirection; }
			set { _upDirection = value; }
		}
	

		#region MouseFunction

		/// <summary>
		/// This is capture the mouse which button( left,right or middle) is pressed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="button"></param>
		internal void MouseFunction(Object sender, MouseButtonEventArgs button)
		{
            // Each event clears the flags of the two other buttons. Only the most recently pressed
            // button is held as down.
            if ((button.Button == MouseButton.Left) && (button.IsPressed))
            {
                mouse_down[0] = true;
            }
            else
            {
                mouse_down[0] = false;
            }

            if ((button.Button == MouseButton.Middle) && (button.IsPressed))
            {
                mouse_down[1] = true;
            }
            else
            {
                mouse_down[1] = false;
            }

            if ((button.Button == MouseButton.Right) && (button.IsPressed))
            {
                mouse_down[2] = true;
            }
            else
            {
                mouse_down[2] = false;
            }
		}

		#endregion MouseFunction


        #region KeyFunction

        /// <summary>
        /// Capture the keyboard key event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		internal void KeyFunction(Object sender, KeyboardKeyEventArgs e)
		{
		    // world surface...
            float maxCellCount = System.Math.Max(System.Math.Max(Grids.LL, Grids.MM), Grids.NN);
            float maxSize = _api.Da.UnitLength * maxCellCount;

            //resetting Parameters
            if ((sender == null) && (e == null))
            {
                _eyePosition = new Vector3(_cubeCenter.X, _cubeCenter.Y, _cubeCenter.Z + maxSize); // location of eye
                _upDirection = new Vector3(0.0f, 1.0f, 0.0f); // direction we think is "up" in world space(generally y axis)


                _api.MyDisplay.RotateDirX = Vector3.UnitZ;
                _api.MyDisplay.RotateDirY = Vector3.UnitX;

                //Do not shoe in 3D.
                _show3D = false;

                //Do not Show air flow density cube.
                _showDensity = false;

                //Do not Show emitter line on screen
                _showEmitter = false;

                //Do not Show BELL Path cube
                _showCubesOfPath = false;

                //Do not put cubes around Robot arms 
                 _showCubesOfMeshModel = false;

                //Do not show Bounding Box.
                _showBoundingBox = false;

                //Do not draw Robot.
                _showMeshModel = false;

                //Do not show Air Flow Velocity.
                _showVelocity = false;

                 //Do not Show Robot polygon edge
                _showPolygons = false;

                //Do not show Path of BELL     
                _showPath = false;

                //Draw Thickness of paint with colors.
                _showThickness = true;

                _setView = true;

                return;
            }

			// Sanity check - e can be null if we are coming from the Operations mode
			if(e == null)
			{
				return;
			}

            // The eye distance is at least the bounding box's Y and Z extent, so the part fits in
            // view. X is not considered.
            if (Grids.BoundingBoxSize.Y > maxSize)
            {
                maxSize = Grids.BoundingBoxSize.Y;
            }

            if (Grids.BoundingBoxSize.Z > maxSize)
            {
                maxSize = Grids.BoundingBoxSize.Z;
            }

            if (e.Key == Key.A)
			{
                _showCubesOfPath =!_showCubesOfPath;
			}
            else if (e.Key == Key.B)   
			{
                // The back view looks up from below the centre with Y flipped, so the image is not
                // mirrored.
                _eyePosition = new Vector3(_cubeCenter.X , _cubeCenter.Y , _cubeCenter.Z  - maxSize); // location of eye
                _upDirection = new Vector3(0.0f, -1.0f, 0.0f); // direction we think is "up" in world space(generally y axis)
                _rotateDirX = Vector3.UnitZ;
                _rotateDirY = Vector3.UnitX ;

                _setView = true;
			}
            else if (e.Key == Key.D)
			{
               _showDensity = !_showDensity; 
			}
			else if (e.Key == Key.E)   
			{
                _show3D= !_show3D;
			}
            else if (e.Key == Key.F)   
			{
                _eyePosition = new Vector3(_cubeCenter.X, _cubeCenter.Y - maxSize, _cubeCenter.Z + maxSize); // location of eye
                _upDirection = new Vector3(0.0f, 1.0f, 0.0f); // direction we think is "up" in world space(generally y axis)
                _api.MyDisplay.RotateDirX = Vector3.UnitZ;
                _api.MyDisplay.RotateDirY = Vector3.UnitX;
                _setView = true;
                
			}
            else if (e.Key == Key.G)   
			{
               _showCubesOfMeshModel = !_showCubesOfMeshModel;
			}
            else if (e.Key == Key.H)
            {
                _showHelp = !_showHelp; 
            }
            else if (e.Key == Key.I)
            {
                _showSmoothedData = !_showSmoothedData;
            }
            else if (e.Key == Key.K)
            {
                _showThickness = !_showThickness;
            }
            else if (e.Key == Key.L)   
            {
                // Side views use Z as up, and the eye is raised diagonally by the same distance in
                // X and Z.
                _eyePosition = new Vector3(_cubeCenter.X - maxSize, _cubeCenter.Y , _cubeCenter.Z + maxSize); // location of eye
                _upDirection = new Vector3(0.0f, 0.0f, 1.0f); // direction we think is "up" in world space(generally y axis)
                _api.MyDisplay.RotateDirX = Vector3.UnitZ;
                _api.MyDisplay.RotateDirY = Vector3.UnitX;
                _setView = true;
                
            }
            else if (e.Key == Key.M)   
			{
               _showMeshModel = !_showMeshModel;   
			}
            else if (e.Key == Key.N)  
			{
                _showEmitter =!_showEmitter;
			}
            else if (e.Key == Key.P)   
			{
                _showPath =!_showPath;
			}
            else if (e.Key == Key.Q)
			{
				// Ends the whole process with exit code 1, with no further cleanup in this class.
				Environment.Exit (1);
			}
            else if (e.Key == Key.R)   
			{
                _eyePosition = new Vector3(_cubeCenter.X + maxSize, _cubeCenter.Y, _cubeCenter.Z + maxSize); // location of eye
                _upDirection = new Vector3(0.0f, 0.0f, 1.0f); // direction we think is "up" in world space(generally y axis)
                _api.MyDisplay.RotateDirX = Vector3.UnitZ;
                _api.MyDisplay.RotateDirY = Vector3.UnitX;
                _setView = true;
              
			}
			else if (e.Key == Key.S)   
			{
				// log Change in orientation of XYZ axis at each target position during deposition.
				_saveOrientationChange = true;              
			}
            else if (e.Key == Key.T)   
			{
                _eyePosition = new Vector3(_cubeCenter.X, _cubeCenter.Y, _cubeCenter.Z + maxSize); // location of eye
                _upDirection = new Vector3(0.0f, 1.0f, 0.0f); // direction we think is "up" in world space(generally y axis)
                _api.MyDisplay.RotateDirX = Vector3.UnitZ;
                _api.MyDisplay.RotateDirY = Vector3.UnitX ;
                _setView = true;
               
			}
			else if (e.Key == Key.U)   
			{
               _showBoundingBox = !_showBoundingBox;
			}
            else if (e.Key == Key.V)   
			{
                _showVelocity = !_showVelocity;
			}
			else if (e.Key == Key.Y)   
			{
			   _showPolygons = !_showPolygons; 
			}
       
			else if(e.Key == Key.W)
			{
				//can be used for interactive debugging of a single target. Used in SetProfile method;
				_keyedIndex1 = _keyedIndex1+1;
			}
			else if(e.Key == Key.O)
			{
				//can be used for interactive debugging of a single target. Used in SetProfile method;
				_keyedIndex2 = _keyedIndex2+1;
			}
			
		}

        #endregion KeyFunction


        #region ApplyOptions

        /// <summary>
        /// Apply all the display setting and options which is available in Paint result 3D graphics page.
        /// </summary>
        /// <param name="parameters"></param>
        internal void ApplyOptions(PaintViewParameters parameters)
        {
             // world surface...
            float maxCellCount = System.Math.Max(System.Math.Max(Grids.LL, Grids.MM), Grids.NN);
            float maxSize = _api.Da.UnitLength * maxCellCount;

            if (Grids.BoundingBoxSize.Y > maxSize)
            {
                maxSize = Grids.BoundingBoxSize.Y;
            }

            if (Grids.BoundingBoxSize.Z > maxSize)
            {
                maxSize = Grids.BoundingBoxSize.Z;
            }
            //Dispay Settings
            _show3D = parameters.ThreeDView;
            // Every display flag is overwritten from the parameters. The camera moves only when
            // ViewChanged is set.
            _showSmoothedData = parameters.SmoothedData;
            _showMeshModel = parameters.MeshModel;
            _showEmitter = parameters.Emitter;
            _showDensity = parameters.Density;
            _showCubesOfPath = parameters.CubesOfPath;
            _showThickness = parameters.Thickness;
            _showPath = parameters.Path;
            _showBoundingBox = parameters.BoundingBox;

            if (parameters.ViewChanged)
            {
                // View presets use the same eye positions as the keyboard views: T for top, L for
                // left, R for right, F for front and B for back.
                if (parameters.TypeOfView == View.Top)
                {
                    _eyePosition = new Vector3(_cubeCenter.X , _cubeCenter.Y, _cubeCenter.Z + maxSize); // location of eye
                    _upDirection = new Vector3(0.0f, 1.0f, 0.0f); // direction we think is "up" in world space(generally y axis)
                    _api.MyDisplay.RotateDirX = Vector3.UnitZ;
                    _api.MyDisplay.RotateDirY = Vector3.UnitX;
                    _setView = true;
                }
                else if (parameters.TypeOfView == View.Left)
                {
                    _eyePosition = new Vector3(_cubeCenter.X - maxSize, _cubeCenter.Y, _cubeCenter.Z + maxSize); // location of eye
                    _upDirection = new Vector3(0.0f, 0.0f, 1.0f); // direction we think is "up" in world space(generally y axis)
                    _api.MyDisplay.RotateDirX = Vector3.UnitZ;
                    _api.MyDisplay.RotateDirY = Vector3.UnitX;
                    _setView = true;

                }
                else if (parameters.TypeOfView == View.Right)
                {
                    _eyePosition = new Vector3(_cubeCenter.X + maxSize, _cubeCenter.Y, _cubeCenter.Z + maxSize); // location of eye
                    _upDirection = new Vector3(0.0f, 0.0f, 1.0f); // direction we think is "up" in world space(generally y axis)
                    _api.MyDisplay.RotateDirX = Vector3.UnitZ;
                    _api.MyDisplay.RotateDirY = Vector3.UnitX;
                    _setView = true;
                }
                else if (parameters.TypeOfView == View.Front)
                {
                    _eyePosition = new Vector3(_cubeCenter.X, _cubeCenter.Y - maxSize, _cubeCenter.Z + maxSize); // location of eye
                    _upDirection = new Vector3(0.0f, 1.0f, 0.0f); // direction we think is "up" in world space(generally y axis)
                    _api.MyDisplay.RotateDirX = Vector3.UnitZ;
                    _api.MyDisplay.RotateDirY = Vector3.UnitX ;
                    _setView = true;

                }
                else if (parameters.TypeOfView == View.Back)
                {
                    _eyePosition = new Vector3(_cubeCenter.X, _cubeCenter.Y, _cubeCenter.Z - maxSize); // location of eye
                    _upDirection = new Vector3(0.0f, -1.0f, 0.0f); // direction we think is "up" in world space(generally y axis)
                    _rotateDirX = Vector3.UnitZ;
                    _rotateDirY = Vector3.UnitX;
                    _setView = true;

                }
            }
        }

        #endregion ApplyOptions


        internal void DrawOrientationChange(string fileName)
        {
            // At least two targets are needed to show a change between them.
            if (_api.ActiveProfile.RecordedData.TargetList.Count < 2)
            {
                return;
            }

            DRAVEVIO.Robotics.Math.Vector3 px;
            px = new DRAVEVIO.Robotics.Math.Vector3();
            DRAVEVIO.Robotics.Math.Vector3 py;
            py = new DRAVEVIO.Robotics.Math.Vector3();
            DRAVEVIO.Robotics.Math.Vector3 pz;
            pz = new DRAVEVIO.Robotics.Math.Vector3();

            for (int i = 0; i < _api.ActiveProfile.RecordedData.TargetList.Count; i++)
            {
                Target tl = _api.ActiveProfile.RecordedData.TargetList[i];
                DRAVEVIO.Robotics.Math.Vector3 xAxis = tl.Matrix.GetAxisVector(Axis.X);
                DRAVEVIO.Robotics.Math.Vector3 yAxis = tl.Matrix.GetAxisVector(Axis.Y);
                DRAVEVIO.Robotics.Math.Vector3 zAxis = tl.Matrix.GetAxisVector(Axis.Z);

                // The distance between consecutive unit axis vectors ranges from 0 to 2. It grows
                // with the angle turned, so it serves as the length of the drawn tick after
                // scaling by 0.01.
                double angleX = 1 * (xAxis - px).Length();
                double angleY = 1 * (yAxis - py).Length();
                double angleZ = 1 * (zAxis - pz).Length();

                angleX = angleX * 0.01;
                angleY = angleY * 0.01;
                angleZ = angleZ * 0.01;

                // The first target is skipped because its previous axes are still zero vectors,
                // which would give a length of 1 instead of a change.
                if (i > 0)
                {
                    GL.Color3(Color.Red);
                    GL.Begin(BeginMode.Lines);
                    GL.Vertex3(tl.Matrix.Translation.x, tl.Matrix.Translation.y, tl.Matrix.Translation.z);
                    GL.Vertex3(tl.Matrix.Translation.x + xAxis.x * angleX, tl.Matrix.Translation.y + xAxis.y * angleX, tl.Matrix.Translation.z + xAxis.z * angleX);
                    GL.End();

                    GL.Color3(Color.Green);
                    GL.Begin(BeginMode.Lines);
                    GL.Vertex3(tl.Matrix.Translation.x, tl.Matrix.Translation.y, tl.Matrix.Translation.z);
                    GL.Vertex3(tl.Matrix.Translation.x + yAxis.x * angleY, tl.Matrix.Translation.y + yAxis.y * angleY, tl.Matrix.Translation.z + yAxis.z * angleY);
                    GL.End();

                    GL.Color3(Color.Blue);
                    GL.Begin(BeginMode.Lines);
                    GL.Vertex3(tl.Matrix.Translation.x, tl.Matrix.Translation.y, tl.Matrix.Translation.z);
                    GL.Vertex3(tl.Matrix.Translation.x + zAxis.x * angleZ, tl.Matrix.Translation.y + zAxis.y * angleZ, tl.Matrix.Translation.z + zAxis.z * angleZ);
                    GL.End();
                }

                px = xAxis;
                py = yAxis;
                pz = zAxis;
            }
        }
		
        /// <summary>
        /// Method to draw the Emitter location in each position of bell while progressing deposition.
        /// </summary>
        internal void DrawEmitter()
		{
			// Path
			GL.Color3(Color.Red);
			foreach (List<Vector3> positions in _api.ActiveProfile.RecordedData.EmitterPositions)
			{
				// The count is stepped by 2, so segments join points 0–1, 2–3 and so on, leaving
				// gaps between pairs. A trailing odd point is never drawn.
				for (int count = 0; count < positions.Count - 1; count++, count++) // draw alternating lines
				{
					Vector3 p1 = positions[count];
					Vector3 p2 = positions[count + 1];

					GL.Begin(BeginMode.LineStrip);
					GL.Vertex3(p1.X, p1.Y, p1.Z);
					GL.Vertex3(p2.X, p2.Y, p2.Z);
					GL.End();
				}
			}
		}

		/// <summary>
		/// Method to draw Bell position Axis in each points.
		/// </summary>
		internal void DrawPath()
		{
			if (_api.ActiveProfile.RecordedData.TargetList == null)
			{
				return;
			}

			// One line strip is drawn per system, built from the targets whose Index matches it,
			// in list order.
			for (int i = 0; i < _api.ActiveProfile.RecordedData.TotalSystems; i++)
			{
				GL.Begin(BeginMode.LineStrip);
				for (int count = 0; count < _api.ActiveProfile.RecordedData.TargetList.Count; count++)
				{
					Target tl = _api.ActiveProfile.RecordedData.TargetList[count];

					if (tl.Index == i)
					{
						// Brush-off targets are red. Other targets take the system colour, but
						// only for indices below 20. Beyond that, the colour set by the previous
						// vertex carries over.
						if (tl.BrushOff)
						{
							GL.Color3(Color.Red);
						}

						else if (tl.Index < _colors.Length)
						{
							GL.Color3(_colors[i]);
						}

						GL.Vertex3(tl.Matrix.Translation.x, tl.Matrix.Translation.y, tl.Matrix.Translation.z);
					}
				}
				GL.End();
			}
		}

		/// <summary>
		/// Method to display the direction of air flow cube with color.
		/// </summary>
		/// <param name="dens">data array which holds the air flow direction value in each cube.</param>
		internal void DrawDensity(float[][][] dens)
		{
			float x, y, z;
            float l = _api.Da.UnitLength;

            int i, j, k;
            float d1, d2, d3, d4, d5, d6, d7, d8;
            Vector3 worldsize = new Vector3(_api.Da.UnitLength * (Grids.LL + 2), _api.Da.UnitLength * (Grids.MM + 2), _api.Da.UnitLength * (Grids.NN + 2));
		    GL.Color3(1.0f, 1.0f, 1.0f);
			GL.LineWidth(1.0f);
			GL.Begin(BeginMode.Lines);

			// Loops run up to and including LL, MM and NN but read index + 1. Each density
			// dimension must therefore hold at least LL + 2, MM + 2 and NN + 2 entries.
			for (i = 0; i <= Grids.LL; i++)
			{
				// Cell corners are offset half a cell and centred on the origin in X and Y, using
				// LL + 2 cells of width. For example, with LL = 8 and l = 0.01, i = 0 gives -0.005
				// - 0.05 = -0.055.
				x = (i - 0.5f) * l - worldsize.X * 0.5f;
				for (j = 0; j <= Grids.MM; j++)
				{
					y = (j - 0.5f) * l - worldsize.Y * 0.5f;
					for (k = 0; k <= Grids.NN; k++)
					{
						z = (k - 0.5f) * l;
						// Scales the raw density into a usable grey level and line width. Products
						// above 1 saturate to white in the colour.
						float densityScale = 2900.0f;
						d1 = dens[i][j][k] * densityScale;
						d2 = dens[i][j + 1][k] * densityScale;
						d3 = dens[i + 1][j][k] * densityScale;
						d4 = dens[i + 1][j + 1][k] * densityScale;
						d5 = dens[i][j][k + 1] * densityScale;
						d6 = dens[i][j + 1][k + 1] * densityScale;
						d7 = dens[i + 1][j][k + 1] * densityScale;
						d8 = dens[i + 1][j + 1][k + 1] * densityScale;

						// Cubes whose eight scaled corners sum below 0.1 are not drawn.
						if(d1+d2+d3+d4+d5+d6+d7+d8 < 0.1)
							continue; //skip cubes with very low density

					

						//Bottom
						GL.LineWidth(d1);
						GL.Color3(d1,d1,d1); GL.Vertex3(x, y, z);
						GL.LineWidth(d3);
						GL.Color3(d3,d3,d3); GL.Vertex3(x + l, y, z);

						GL.LineWidth(d3);
						GL.Color3(d3,d3,d3); GL.Vertex3(x + l, y, z);
						GL.LineWidth(d4);
						GL.Color3(d4,d4,d4); GL.Vertex3(x + l, y + l, z);

						GL.LineWidth(d4);
						GL.Color3(d4,d4,d4); GL.Vertex3(x + l, y + l, z);
						GL.LineWidth(d2);
						GL.Color3(d2,d2,d2); GL.Vertex3(x, y + l, z);

						GL.LineWidth(d2);
						GL.Color3(d2,d2,d2); GL.Vertex3(x, y + l, z);
						GL.LineWidth(d1);
						GL.Color3(d1,d1,d1); GL.Vertex3(x, y, z);

						//Top
						GL.LineWidth(d5);
						GL.Color3(d5,d5,d5); GL.Vertex3(x, y, z + l);
						GL.LineWidth(d7);
						GL.Color3(d7,d7,d7); GL.Vertex3(x + l, y, z + l);

						GL.LineWidth(d7);
						GL.Color3(d7,d7,d7); GL.Vertex3(x + l, y, z + l);
						GL.LineWidth(d8);
						GL.Color3(d8,d8,d8); GL.Vertex3(x + l, y + l, z + l);

						GL.LineWidth(d8);
						GL.Color3(d8,d8,d8); GL.Vertex3(x + l, y + l, z + l);
						GL.LineWidth(d6);
						GL.Color3(d6,d6,d6); GL.Vertex3(x, y + l, z + l);

						GL.LineWidth(d6);
						GL.Color3(d6,d6,d6); GL.Vertex3(x, y + l, z + l);
						GL.LineWidth(d5);
						GL.Color3(d5,d5,d5); GL.Vertex3(x, y, z + l);

						//z
						GL.LineWidth(d1);
						GL.Color3(d1,d1,d1); GL.Vertex3(x, y, z);
						GL.LineWidth(d5);
						GL.Color3(d5,d5,d5); GL.Vertex3(x, y, z + l); 

						GL.LineWidth(d6);
						GL.Color3(d6,d6,d6); GL.Vertex3(x, y + l, z + l);
						GL.LineWidth(d2);
						GL.Color3(d2,d2,d2); GL.Vertex3(x, y + l, z);

						GL.LineWidth(d3);
						GL.Color3(d3,d3,d3); GL.Vertex3(x + l, y, z);
						GL.LineWidth(d7);
						GL.Color3(d7,d7,d7); GL.Vertex3(x + l, y, z + l);

						GL.LineWidth(d8);
						GL.Color3(d8,d8,d8); GL.Vertex3(x + l, y + l, z + l);
						GL.LineWidth(d4);
						GL.Color3(d4,d4,d4); GL.Vertex3(x + l, y + l, z);

						continue;
					}
				}
			}

			GL.End();

		}

		/// <summary>
		/// Method to draw Velocity of air flow around bell.
		/// </summary>
		/// <param name="u">velocity method array in x axis </param>
		/// <param name="v">velocity method array in y axis</param>
		/// <param name="w">velocity method array in z axis</param>
		internal void DrawVelocity(float[][][] u, float[][][] v, float[][][] w)
		{
			float x, y, z;
            float l = _api.Da.UnitLength;

            Vector3 worldsize = new Vector3(_api.Da.UnitLength * (Grids.LL + 2), _api.Da.UnitLength * (Grids.MM + 2), _api.Da.UnitLength * (Grids.NN + 2));
            
			GL.Color3(1.0f, 1.0f, 1.0f);
			GL.LineWidth(1.0f);
			GL.Begin(BeginMode.Lines);

			// The same indexing as DrawDensity applies: u, v and w need LL + 1, MM + 1 and NN + 1
			// entries per dimension.
			for (int i = 0; i <= Grids.LL; i++)
			{
				x = (i - 0.5f) * l - worldsize.X * 0.5f;
				for (int j = 0; j <= Grids.MM; j++)
				{
					y = (j - 0.5f) * l - worldsize.Y * 0.5f;
					for (int k = 0; k <= Grids.NN; k++)
					{
						z = (k - 0.5f) * _api.Da.UnitLength;
                        // An arrow is drawn only when all three components exceed 0.01 in
                        // magnitude. Flow along a single axis is therefore hidden.
                        if (System.Math.Abs(u[i][j][k]) > 0.01 && System.Math.Abs(v[i][j][k]) > 0.01 && System.Math.Abs(w[i][j][k]) > 0.01)
                        {
                            GL.Vertex3(x, y, z);
                            // Arrow lengths are the velocity scaled by 0.008 in X and Y and by
                            // 0.006 in Z.
                            GL.Vertex3(x + u[i][j][k] * 0.008f, y + v[i][j][k] * 0.008f, z + w[i][j][k] * 0.006f);
                        }
					}
				}
			}
		
			GL.End();
		}

        /// <summary>
        /// Method to display the thickness data with colors .
        /// </summary>
        /// <param name="thickness">Array which holds raw thickness data</param>
        internal void DrawThickness(float[][][] thickness)
		{
			try
			{
				//For Complete Drawing
				 GL.Color3(1.0f, 1.0f, 1.0f);
				 GL.LineWidth(1.0f);

				 foreach (Surface surface in _api.MySurfaceList)
				 {
					 foreach (List<Vector3> vertices in surface.FaceList)
					 {
						 // Faces are emitted as separate triangles: a polygon opens at every third
						 // vertex and closes after three. Any leftover one or two vertices stay
						 // inside an open Begin.
						 int count = 0;
						 foreach (Vector3 position in vertices)
						 {
							 if (count == 0)
							 {
								 GL.Begin(BeginMode.Polygon);
							 }

							 count++;

							 // Maps a world coordinate to a grid cell. The grid is centred on the
							 // origin in X and Y, with LL + 2 cells across, but starts at zero in
							 // Z. For example, with LL = 8 and UnitLength = 0.01, X = 0.003 gives
							 // floor(0.3 + 5) = 5.
							 int xIndex = (int)System.Math.Floor(position.X / _api.Da.UnitLength + (Grids.LL + 2) * 0.5f);
							 int yIndex = (int)System.Math.Floor(position.Y / _api.Da.UnitLength + (Grids.MM + 2) * 0.5f);
							 int zIndex = (int)System.Math.Floor(position.Z / _api.Da.UnitLength);
							 float temperature = 0.0f;

							 if (_showSmoothedData)
							 {
								 float x1_within, y1_within, z1_within, x2_within, y2_within, z2_within;
								 // Fractional position inside the cell along each axis, from 0 to
								 // 1. It uses the same half-width offset as the index above, so
								 // 0.3 means 30% of the way towards the next cell.
								 x1_within = (float)(position.X - (xIndex - (Grids.LL + 2) * 0.5f)* _api.Da.UnitLength) / _api.Da.UnitLength;
								 y1_within = (float)(position.Y - (yIndex - (Grids.MM + 2) * 0.5f) * _api.Da.UnitLength) / _api.Da.UnitLength;
								 z1_within = (float)(position.Z - zIndex * _api.Da.UnitLength) / _api.Da.UnitLength;
								 x2_within = 1.0f - x1_within;
								 y2_within = 1.0f - y1_within;
								 z2_within = 1.0f - z1_within;

								 // Trilinear blend of the eight surrounding smoothed cells. The
								 // fractions sum to 1, so the result stays within the range of the
								 // eight samples. For example, x1 = 0.3 weights the xIndex + 1
								 // column by 0.3 and the xIndex column by 0.7.
								 temperature = (CalculateThickness(thickness, xIndex, yIndex, zIndex) * x2_within * y2_within * z2_within +
									CalculateThickness(thickness, xIndex + 1, yIndex, zIndex) * x1_within * y2_within * z2_within +
									CalculateThickness(thickness, xIndex, yIndex + 1, zIndex) * x2_within * y1_within * z2_within +
									CalculateThickness(thickness, xIndex + 1, yIndex + 1, zIndex) * x1_within * y1_within * z2_within +
									CalculateThickness(thickness, xIndex, yIndex, zIndex + 1) * x2_within * y2_within * z1_within +
									CalculateThickness(thickness, xIndex + 1, yIndex, zIndex + 1) * x1_within * y2_within * z1_within +
									CalculateThickness(thickness, xIndex, yIndex + 1, zIndex + 1) * x2_within * y1_within * z1_within +
									CalculateThickness(thickness, xIndex + 1, yIndex + 1, zIndex + 1) * x1_within * y1_within * z1_within);
								// The running maxima only ever grow here. Colours are scaled
								// against the largest value seen so far, not against the current
								// frame alone.
								if (temperature > _maxSmoothedThicknessData)
								{
									_maxSmoothedThicknessData = temperature;
								}

								GL.Color3(CalculateColor((float)temperature, _maxSmoothedThicknessData));
							 }
							 else
							 {
								// Raw mode reads one layer above the vertex's Z cell, without
								// smoothing or clamping. The index must therefore stay inside the
								// array.
								temperature = thickness[xIndex][yIndex][zIndex + 1];
								if (temperature > _maxRawThicknessdata)
								{
									_maxRawThicknessdata = temperature;
								}

								GL.Color3(CalculateColor((float)temperature, _maxRawThicknessdata));
							}


							     if (_show3D)
								 {
									 // The height lift is scaled against the maximum of the data
									 // being shown. Without a positive maximum the vertex stays flat.
									 float max3D = _showSmoothedData ? _maxSmoothedThicknessData : _maxRawThicknessdata;
									 if (max3D > 0)
									 {
										 // Raises the vertex by at most 0.2 world units in
										 // proportion to its thickness. For example, half the
										 // maximum gives +0.1.
										 GL.Vertex3(position.X, position.Y, position.Z + temperature / max3D * 0.2);
									 }
									 else
									 {
										 GL.Vertex3(position.X, position.Y, position.Z);
									 }
								}
							 else
							 {
								GL.Vertex3(position.X, position.Y, position.Z);
							}

							 if (count == 3)
							 {
								 count = 0;
								GL.End();
							}
						}

					}
				}		
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message.ToString(), "draw_thickness");
			}
		}

		/// <summary>
		/// Method to draw cube around position of bell.
		/// </summary>
		internal void DrawCubesOfPath()
		{
			if (_api.ActiveProfile.RecordedData.TargetList != null)
			{
				foreach (Target tl in _api.ActiveProfile.RecordedData.TargetList)
				{
				   DRAVEVIO.Robotics.Math.Vector3 pos = tl.Source.Translation;

					// A cube is red when the brush is off and C1 is disconnected or waiting for a
					// work object. Otherwise it is green.
					if (tl.BrushOff && (!tl.C1Connected || tl.C1WaitWObj))
					{
						GL.Color3(1.0f, 0.0f, 0.0f);
					}
					else
					{
						GL.Color3(0.0f, 1.0f, 0.0f);
					}

					// The cube's corner, not its centre, sits on the target position, with one
					// grid unit per side.
					Vector3 origin = new Vector3((float)pos.x , (float)pos.y , (float)pos.z);
					Vector3 size = new Vector3(_api.Da.UnitLength, _api.Da.UnitLength, _api.Da.UnitLength);
					DrawBox(origin, size);

				}
			}
		}

		/// <summary>
		/// Method to draw cube around Mesh model.
		/// </summary>
		internal void DrawBox(Vector3 origin, Vector3 size)
		{
			GL.LineWidth(0.1f);
			float x = origin.X;
			float y = origin.Y;
			float z = origin.Z;
			float w = size.X;
			float h = size.Y;
			float d = size.Z;

			// Top
			GL.Begin(BeginMode.LineStrip);
			GL.Vertex3(x, y, z);
			GL.Vertex3(x + w, y, z);
			GL.Vertex3(x + w, y + h, z);
			GL.Vertex3(x, y + h, z);
			GL.Vertex3(x, y, z);
			GL.End();

			// Bottom
			GL.Begin(BeginMode.LineStrip);
			GL.Vertex3(x, y, z + d);
			GL.Vertex3(x + w, y, z + d);
			GL.Vertex3(x + w, y + h, z + d);
			GL.Vertex3(x, y + h, z + d);
			GL.Vertex3(x, y, z + d);
			GL.End();

			// Connecting Edges
			GL.Begin(BeginMode.Lines);
			GL.Vertex3(x, y, z);
			GL.Vertex3(x, y, z + d);

			GL.Vertex3(x + w, y, z);
			GL.Vertex3(x + w, y, z + d);

			GL.Vertex3(x + w, y + h, z);
			GL.Vertex3(x + w, y + h, z + d);

			GL.Vertex3(x, y + h, z);
			GL.Vertex3(x, y + h, z + d);
			GL.End();
		}


		/// <summary>
		/// Method to draw Mesh model loaded.
		/// </summary>
		internal void DrawMeshModel()
		{
			try
			{
				GL.Color3(1.0f, 1.0f, 1.0f);
				GL.LineWidth(1.0f);
				foreach (Surface surface in _api.MySurfaceList)
				{
					foreach (List<Vector3> vertices in surface.FaceList)
					{
						int count = 0;
						foreach (Vector3 position in vertices)
						{
							if (count == 0)
							{
								GL.Begin(BeginMode.LineStrip);
							}

							count++;

							GL.Vertex3(position.X, position.Y, position.Z);

							if (count == 3)
							{
								GL.End();
								count = 0;

							}
						}

					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message.ToString(), "DrawMeshModel");
			}
		}

		/// <summary>
		/// Method to draw Bounding box .
		/// </summary>
		internal void DrawBoundingBox()
		{
			// The box is centred on the origin in X and Y and starts at Z = 0. Buffers are counted
			// in grid units on each side. Z also gains DistanceBellSurface for the gap to the
			// bell.
			Vector3 origin = new Vector3(-Grids.BoundingBoxSize.X * 0.5f - Grids.BufferX * _api.Da.UnitLength, -Grids.BoundingBoxSize.Y * 0.5f - Grids.BufferY * _api.Da.UnitLength, 0);
            Vector3 size = new Vector3(Grids.BoundingBoxSize.X + Grids.BufferX * 2 * _api.Da.UnitLength , Grids.BoundingBoxSize.Y + Grids.BufferY * 2 * _api.Da.UnitLength, Grids.BoundingBoxSize.Z + Grids.BufferZ1 * 2 * _api.Da.UnitLength + _api.Da.DistanceBellSurface);
			DrawBox(origin, size);

			// Set a new size for "smaller" boudning box within the bounding box..X,Y and Z are made to 1% of the bounding box size.
			size = new Vector3(Grids.BoundingBoxSize.X * 0.01f, Grids.BoundingBoxSize.Y * 0.01f, Grids.BoundingBoxSize.Z * 0.01f);
			DrawBox(origin, size);

		}

		/// <summary>
		/// Method to display help box on Paint window with 3D graphics displayed.
		/// </summary>
        internal void DrawHelpText()
		{
		}

		/// <summary>
		/// Method to display information text about applied paint process on Paint window with 3D graphics displayed.
		/// </summary>
		/// <param name="statusMessage"> Status messages about the paint process.</param>
		/// <param name="timeMessage">Time taken to calculate paint process.</param>
		/// <param name="screenHeight">Screen heigth of Paint window</param>
		/// <param name="screenWidth">Screen width of Paint window</param>
		internal void DrawText(string statusMessage, string timeMessage, float screenHeight, float screenWidth)
        {
            QFont.Begin();
			// Write status & Drop Count text
            float drawHeight = screenHeight - text.Measure(statusMessage).Height - 10;
            GL.PushMatrix();
            GL.Translate(0, drawHeight, 0);
            text.Print(statusMessage, QFontAlignment.Left);
            GL.PopMatrix();

            // Print options
            GL.PushMatrix();
            // Translating to the full screen width and printing right-aligned places the hint at
            // the right edge.
            GL.Translate(screenWidth, drawHeight, 0);
            text.Print("<<Press F1 for more options>>", QFontAlignment.Right);
            GL.PopMatrix();

            // Writr time
            drawHeight = drawHeight - text.Measure(timeMessage).Height - 10;
            GL.PushMatrix();
            GL.Translate(0, drawHeight, 0);
            text.Print(timeMessage, QFontAlignment.Left);
            GL.PopMatrix();
         
            QFont.End();

            // Texturing is switched off so that geometry drawn after the text is not textured.
            GL.Disable(EnableCap.Texture2D);

        }

        /// <summary>
        /// Method to clear the text from output screen.
        /// </summary>
        internal void ClearText()
        {                  
            // Text is hidden by making it transparent, not by deleting the font. InitializeFonts
            // restores the visible colour.
            text.Options.Colour = OpenTK.Graphics.Color4.Transparent; 
            QFont.InvalidateViewport();
        }

		/// <summary>
		/// Method to initialize font and colours.
		/// </summary>
        internal void InitializeFonts()
        {
            // This must run before DrawText or ClearText, which use this font.
            text = new QFont(new System.Drawing.Font("Times New Roman", 12));
			text.Options.Colour = new OpenTK.Graphics.Color4(Color.LightGreen.R, Color.LightGreen.G, Color.LightGreen.B, Color.LightGreen.A);
        }


		#region Private methods of the Display Class

		#region CalculateColor

		/// <summary>
		/// Maps a value to a colour relative to the given maximum value.
		/// </summary>
		/// <param name="wert">Value to map</param>
		/// <param name="max">Maximum value</param>
		/// <returns>Colour for the value</returns>
		private Color CalculateColor(double wert, float max)
		{
			double[] color = new double[4];

			color[3] = 1.0f;

			double value;

			// setting them each to 0.0 gives a rainbow of colors ...
			double min = 0.0f; // Color will be absolute Minimum.
			double help1;
			double help2;

			// Negative values are drawn black.
			if (wert < min)
			{
				color[0] = 0.0f;
				color[1] = 0.0f;
				color[2] = 0.0f;
			}
			else if (max == 0f && wert == 0)
			{
				// blue indicates the path if the thickness wasn't calculated
				color[0] = 0;
				color[1] = 0;
				color[2] = 1;
			}
			else if (wert < max * 1.0001)
			{
				// Rescales wert from [min, max] to [-1, 1]. For example, with max = 1, wert = 0.75
				// gives value 0.5, which takes the red-to-yellow branch below.
				value = (((wert - min) / (max - min)) - 0.5) * 2;

				help1 = value * 2.0 * 3.1415926;

				if (value >= 0.5) //1.0-0.5
				{
					color[0] = 1.0;
					color[1] = 2.0 * (1.0 - value);
					color[2] = 0.0;
				}
				else if (value >= 0.0) //0.5-0.0
				{
					color[0] = 2.0 * value;
					color[1] = 1.0;
					color[2] = 0.0;
				}
				else if (value >= -0.5) //-0.0 - -0.5
				{
					color[0] = 0.0;
					color[1] = 1.0;
					color[2] = 2.0 * (-value);
				}
				else //-0.5 - -1.0
				{
					color[0] = 0.0;
					color[1] = 2.0 * (1.0 + value);
					color[2] = 1.0;
				}

				// Brightness ripple between 0.95 and 1.0, since cos(4π·value) runs from -1 to 1.
				// Value 0.5 gives 1.0 and value 0.25 gives 0.95.
				help2 = (0.975 + 0.025 * System.Math.Cos(2.0 * help1));
				color[0] = color[0] * help2;
				color[1] = color[1] * help2;
				color[2] = color[2] * help2;
			}
			else
			{
				//colour data bigger than max value = white
				color[0] = 1.0;
				color[1] = 1.0;
				color[2] = 1.0;
			}

			// Convert.ToInt32 rounds halves to the even integer. Channel values stay within 0 to
			// 255 because every branch keeps them in 0 to 1.
			return Color.FromArgb(255, Convert.ToInt32(color[0] * 255), Convert.ToInt32(color[1] * 255), Convert.ToInt32(color[2] * 255));
		}

		#endregion CalculateColor


		#region CalculateThickness
		/// <summary>
		/// Method which locates the thickness array data index with respect to BELL  position.
		/// </summary>
		/// <param name="thickness">Array which holds raw thickness data</param>
		/// <param name="n1"> x axis Index position</param>
		/// <param name="n2">y axis index position</param>
		/// <param name="n3">z axis index position</param>
		/// <returns></returns>
		public float CalculateThickness(float[][][] thickness, int n1, int n2, int n3)
		{
			// Each index is clamped to between 1 and its grid limit minus 1, so the 3×3×3
			// neighbourhood below never leaves 0 to LL, 0 to MM or 0 to NN. For example, n1 = -2
			// becomes 1 and n1 = LL becomes LL - 1. This needs each grid count to be at least 2.
			if (n1 - 1 < 0)
			{
				n1 = 1;
			}
			else if (n1 + 1 > Grids.LL)
			{
				n1 = Grids.LL - 1;
			}

			if (n2 - 1 < 0)
			{
				n2 = 1;
			}
			else if (n2 + 1 > Grids.MM)
			{
				n2 = Grids.MM - 1;
			}

			if (n3 - 1 < 0)
			{
				n3 = 1;
			}
			else if (n3 + 1 > Grids.NN)
			{
				n3 = Grids.NN - 1;
			}

			// Unweighted mean of the 27 cells around (n1, n2, n3): the same layer, the layer
			// above, and the layer below.
			return (thickness[n1][n2][n3]
				+ thickness[n1 - 1][n2][n3]
				+ thickness[n1 + 1][n2][n3]
				+ thickness[n1][n2 + 1][n3]
				+ thickness[n1 - 1][n2 + 1][n3]
				+ thickness[n1 + 1][n2 + 1][n3]
				+ thickness[n1][n2 - 1][n3]
				+ thickness[n1 - 1][n2 - 1][n3]
				+ thickness[n1 + 1][n2 - 1][n3]

				+ thickness[n1][n2][n3 + 1]
				+ thickness[n1 - 1][n2][n3 + 1]
				+ thickness[n1 + 1][n2][n3 + 1]
				+ thickness[n1][n2 + 1][n3 + 1]
				+ thickness[n1 - 1][n2 + 1][n3 + 1]
				+ thickness[n1 + 1][n2 + 1][n3 + 1]
				+ thickness[n1][n2 - 1][n3 + 1]
				+ thickness[n1 - 1][n2 - 1][n3 + 1]
				+ thickness[n1 + 1][n2 - 1][n3 + 1]

				+ thickness[n1][n2][n3 - 1]
				+ thickness[n1 - 1][n2][n3 - 1]
				+ thickness[n1 + 1][n2][n3 - 1]
				+ thickness[n1][n2 + 1][n3 - 1]
				+ thickness[n1 - 1][n2 + 1][n3 - 1]
				+ thickness[n1 + 1][n2 + 1][n3 - 1]
				+ thickness[n1][n2 - 1][n3 - 1]
				+ thickness[n1 - 1][n2 - 1][n3 - 1]
				+ thickness[n1 + 1][n2 - 1][n3 - 1]) / 27;
		}
		#endregion CalculateThickness


		#region CalculateMaxValue
		private float CalculateMaxValue(float[][][] data)
		{
			// Starts at 0, so an array of all negative values returns 0.
			float value = 0.0f;
			for (int i = data.GetLowerBound(0); i < data.GetUpperBound(0); i++)
			{
				for (int j = data[0].GetLowerBound(0); j < data[0].GetUpperBound(0); j++)
				{
					for (int k = data[0][0].GetLowerBound(0); k < data[0][0].GetUpperBound(0); k++)
					{
						if (data[i][j][k] > value)
						{
							value = data[i][j][k];
						}
					}
				}
			}

			return value;
		}
		#endregion CalculateMaxValue


		#region SetProfile

		/// <summary>
		/// ring must be 0 to 2 to fit the [3, 4, 3] profile array.
		/// </summary>
		private void SetProfile(int ring, int i, int j, int k)
		{
			// Rows 0 to 3 of a ring hold the leftmost, rightmost, topmost and bottommost grid
			// points seen, each stored as (i, j, k). Because of the else-if, one call updates at
			// most one horizontal extreme and one vertical extreme.
			if (i < _profile[ring, 0, 0])
			{
				//	maintain left most value
				_profile[ring, 0, 0] = i;
				_profile[ring, 0, 1] = j;
				_profile[ring, 0, 2] = k;
			}
			else if (i > _profile[ring, 1, 0])
			{
				//	maintain right most value
				_profile[ring, 1, 0] = i;
				_profile[ring, 1, 1] = j;
				_profile[ring, 1, 2] = k;
			}

			if (j < _profile[ring, 2, 1])
			{
				//	maintain top-most value
				_profile[ring, 2, 0] = i;
				_profile[ring, 2, 1] = j;
				_profile[ring, 2, 2] = k;
			}
			else if (j > _profile[ring, 3, 1])
			{
				//	maintain bottom-most value
				_profile[ring, 3, 0] = i;
				_profile[ring, 3, 1] = j;
				_profile[ring, 3, 2] = k;
			}
		}

		#endregion SetProfile

        /// <summary>
        /// Method to log messages in to RobotStudio 
        /// </summary>
        /// <param name="message"></param>
        public void AddLog(string message)
        {
            // The "Paint" is our logger category for paint-related things (it has been added to the RobotStudio configuration)
            // This is just good practice
            try 
            {
                // The category is registered on first use, so a repeated add cannot throw.
                if (!Logger.CategoryCaptions.ContainsKey("Paint"))
                {
                    Logger.CategoryCaptions.Add("Paint", null);
                }

                Logger.AddMessage(new LogMessage(message, "Paint"));
            }
            catch (Exception)
            {
                // Errors are rethrown to the caller unchanged.
                throw;
            }
        }

		#endregion Private methods of the Display Class

		#region private data members of the Display class 

		private PTSAPI _api;
		private bool _show3D;
		private bool _showVelocity;
		private bool _showDensity;
		private bool _showThickness;
		private bool _showBoundingBox;
		private bool _showMeshModel;
		private bool _showCubesOfMeshModel;
		private bool _showPath;
		private bool _showEmitter;
		private bool _showHelp;
		private bool _showPolygons;
		private bool _showCubesOfPath;
		private bool _showSmoothedData;
		private bool _showOrientationChange;
		private bool _setView;
        private bool[] mouse_down = null;
		private float _previousMouseX;
		private float _previousMouseY;
		private float _previousMouseW;
		private float _maxSmoothedThicknessData;
		private float _maxRawThicknessdata;
		private float _cameraZoom;
		private float _cameraRotX;
		private float _cameraRotY;
		private Vector3 _rotateDirX;
		private Vector3 _rotateDirY;
		private Vector3 _eyePosition;
		private Vector3 _cubeCenter;
		private Vector3 _upDirection;
		private int _keyedIndex1;
		private int _keyedIndex2;

		private bool _saveOrientationChange;
		private Bitmap _colorMap;
        // Graphic Fonts.
		private QFont text;

		#endregion private data members of the Display class
	}

	#endregion Display Class
}
