/*
 * Dialog that edits a PaintViewParameters object in place. Load copies its flags and view into the
 * check boxes and radio buttons, and Apply writes them back, raises OptionsDelegateEventHandler
 * and then clears ViewChanged. View radio changes set ViewChanged only after Load has filled the
 * controls, so listeners see it true only when the view selection changed since the last load or
 * apply. The form stays on top and closes itself on an idle tick once Engine.IsGameWindowLoaded is
 * false.
 */
using DRAVEVIO.Robotics.RobotStudio;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.RobotStudioPaint.Deposition
{
    public partial class OptionsForm : Form
    {
        public delegate void OptionsDelegate();

        /// <summary>
        /// The same object the caller passed in, so Apply changes are visible to the caller without
        /// copying.
        /// </summary>
        private PaintViewParameters paintViewParameters;

        public PaintViewParameters PaintViewParameters { get { return paintViewParameters; } }
        public OptionsForm(PaintViewParameters paintViewParameters)
        {
            //// always start on top

            InitializeComponent();
            this.paintViewParameters = paintViewParameters;
            TopMost = true;
            // Application.Idle is a static event, so the handler is removed on close; otherwise
            // the closed form would stay referenced and keep receiving idle ticks.
            Application.Idle += Application_Idle;
            FormClosed += (s, e) => Application.Idle -= Application_Idle;

        }

        private void Application_Idle(object sender, System.EventArgs e)
        {
            if (!Engine.IsGameWindowLoaded)
            {
                Close();
            }
        }

        /// <summary>
        /// Raised by Apply after the parameters are updated and before ViewChanged is cleared.
        /// </summary>
        public event OptionsDelegate OptionsDelegateEventHandler;

        private void KeyboardShortcutsForm_Load(object sender, System.EventArgs e)
        {
            chkThickness.Checked = paintViewParameters.Thickness;
            chkMeshModel.Checked = paintViewParameters.MeshModel;
            chkPath.Checked = paintViewParameters.Path;
            chkBoundingBox.Checked = paintViewParameters.BoundingBox;
            chkEmitter.Checked = paintViewParameters.Emitter;
            chkDensity.Checked = paintViewParameters.Density;
            chkCubesOfPath.Checked = paintViewParameters.CubesOfPath;
            chk3DView.Checked = paintViewParameters.ThreeDView;
            chkSmoothedData.Checked = paintViewParameters.SmoothedData;
            // At most one radio button is checked, the one matching TypeOfView.
            rbtTop.Checked = paintViewParameters.TypeOfView == View.Top;
            rbtFront.Checked = paintViewParameters.TypeOfView == View.Front;
            rbtLeft.Checked = paintViewParameters.TypeOfView == View.Left;
            rbtRight.Checked = paintViewParameters.TypeOfView == View.Right;
            rbtBack.Checked = paintViewParameters.TypeOfView == View.Back;
            // Clears the flag so that filling the controls above does not count as a view change.
            paintViewParameters.ViewChanged = false;

            // Handlers are attached only after the initial Checked values are set, so loading does
            // not mark the view as changed.
            rbtRight.CheckedChanged += View_CheckedChanged; ;
            rbtLeft.CheckedChanged += View_CheckedChanged; ;
            rbtFront.CheckedChanged += View_CheckedChanged; ;
            rbtBack.CheckedChanged += View_CheckedChanged; ;
            rbtTop.CheckedChanged += View_CheckedChanged; ;
        }

        private void btnApply_Click(object sender, System.EventArgs e)
        {
            // With no object supplied, a new one is created; callers reach it through the
            // PaintViewParameters property.
            if (paintViewParameters == null)
            {
                paintViewParameters = new PaintViewParameters();
            }
            paintViewParameters.Thickness = chkThickness.Checked;
            paintViewParameters.MeshModel = chkMeshModel.Checked;
            paintViewParameters.Path = chkPath.Checked;
            paintViewParameters.BoundingBox = chkBoundingBox.Checked;
            paintViewParameters.Emitter = chkEmitter.Checked;
            paintViewParameters.Density = chkDensity.Checked;
            paintViewParameters.CubesOfPath = chkCubesOfPath.Checked;
            paintViewParameters.ThreeDView = chk3DView.Checked;
            paintViewParameters.SmoothedData = chkSmoothedData.Checked;
            // Radio buttons are tested in the order Top, Left, Right, Front; Back is chosen when
            // none of those is checked.
            paintViewParameters.TypeOfView = rbtTop.Checked ? View.Top : rbtLeft.Checked ?
                View.Left : rbtRight.Checked ? View.Right : rbtFront.Checked ? View.Front : View.Back;
            // Handlers run while ViewChanged still reflects any view change made in the dialog.
            if (OptionsDelegateEventHandler != null)
            {
                OptionsDelegateEventHandler();
            }
            paintViewParameters.ViewChanged = false;
        }

        private void btnClose_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void View_CheckedChanged(object sender, System.EventArgs e)
        {
            paintViewParameters.ViewChanged = true;
        }
    }

    /// <summary>
    /// Holder for the paint view settings shared between OptionsForm and its callers; every
    /// property is a plain get/set over its field.
    /// </summary>
    public class PaintViewParameters
    {
        private bool blnThickness;
        private bool blnMeshModel;
        private bool blnPath;
        private bool blnBoundingBox;
        private bool blnEmitter;
        private bool blnDensity;
        private bool blnCubesOfPath;
        private bool bln3DView;
        private bool blnSmoothedData;
        private View typeOfView;
        private bool viewChanged = false;

        public bool Thickness
        {
            get
            {
                return blnThickness;
            }
            set
            {
                blnThickness = value;
            }
        }

        public bool MeshModel
        {
            get
            {
                return blnMeshModel;
            }
            set
            {
                blnMeshModel = value;
            }
        }

        public bool Path
        {
            get
            {
                return blnPath;
            }
            set
            {
                blnPath = value;
            }
        }

        public bool BoundingBox
        {
            get
            {
                return blnBoundingBox;
            }
            set
            {
                blnBoundingBox = value;
            }
        }

        public bool Emitter
        {
            get
            {
                return blnEmitter;
            }
            set
            {
                blnEmitter = value;
            }
        }


        public bool Density
        {
            get
            {
                return blnDensity;
            }
            set
            {
                blnDensity = value;
            }
        }

        public bool CubesOfPath
        {
            get
            {
                return blnCubesOfPath;
            }
            set
            {
                blnCubesOfPath = value;
            }
        }

        public bool ThreeDView
        {
            get
            {
                return bln3DView;
            }
            set
            {
                bln3DView = value;
            }
        }

        public bool SmoothedData
        {
            get
            {
                return blnSmoothedData;
            }
            set
            {
                blnSmoothedData = value;
            }
        }

        public View TypeOfView
        {
            get
            {
                return typeOfView;
            }
            set
            {
                typeOfView = value;
            }
        }

        public bool ViewChanged
        {
            get
            {
                return viewChanged;
            }
            set
            {
                viewChanged = value;
            }
        }

        /// <summary>
        /// A new object starts with the Top view, Thickness on and ViewChanged true, so a reader
        /// sees the view as changed until OptionsForm clears the flag on Load or Apply.
        /// </summary>
        public PaintViewParameters()
        {
            TypeOfView = View.Top;
            ViewChanged = true;
            Thickness = true;
        }

    }
}
