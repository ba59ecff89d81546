/*
 * Provides a preferences panel whose labels, group headers, buttons and tooltips are filled from
 * resource strings, plus a static helper that switches simulation recording on or off and a set of
 * WPF converters that bind single robot or external axis values of a joint target to editable
 * fields. Each axis converter parses its binding parameter as an AxesType, reads one of six axis
 * values in Convert and caches the joint target it saw. ConvertBack writes the edited value into
 * that cached target and returns it, so it relies on Convert having run first on the same
 * instance. The offset variants show an axis relative to a stored AxesValuesCopy and add that copy
 * back when writing.
 */
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// Interaction logic for Preferences.xaml
    /// </summary>
    public partial class Preferences : UserControl
    {
        #region constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public Preferences()
        {
            // InitializeComponent must run first because it creates the named controls that the
            // next two calls assign text to.
            InitializeComponent();
            // Text and tooltips are set in code from resource strings rather than in XAML, so they
            // follow whatever ResManager returns at construction time.
            SetControlsText();
            SetTooltip();
            // The view model is attached last, after all static text is in place; bindings in the
            // XAML resolve against this new instance.
            DataContext = new PreferencesViewModel();
        }
        #endregion

        #region SetTooltip

        /// <summary>
        /// To update all the controls tooltips
        /// </summary>
        private void SetTooltip()
        {
            lblPaintSpeed.ToolTip = ResManager.GetString("MSG_DISCRIPTION_PAINTSPEED");
            lblPaintZone.ToolTip = ResManager.GetString("MSG_DISCRIPTION_PAINTZONE");
            lblTransportSpeed.ToolTip = ResManager.GetString("MSG_DISCRIPTION_TRANSPORTSPEED");
            lblTransportZone.ToolTip = ResManager.GetString("MSG_DISCRIPTION_TRANSPORTZONE");
            lblStartBrushNumber.ToolTip = ResManager.GetString("MSG_DISCRIPTION_START_BRUSHNO");
            lblEndBrushNumber.ToolTip = ResManager.GetString("MSG_DISCRIPTION_END_BRUSHNO");
            lblApproach.ToolTip = ResManager.GetString("MSG_DISCRIPTION_APPROACH_OFFSET");
            lblDepart.ToolTip = ResManager.GetString("MSG_DISCRIPTION_DEPART_OFFSET");
            lblTriggerOn.ToolTip = ResManager.GetString("MSG_DISCRIPTION_TRIGGER_ON");
            lblTriggerOff.ToolTip = ResManager.GetString("MSG_DISCRIPTION_TRIGGER_OFF");
            lblPathEdge.ToolTip = ResManager.GetString("MSG_DISCRIPTION_PATHEDGE");
            lblPitch.ToolTip = ResManager.GetString("MSG_DISCRIPTION_PITCH");
            lblHoleWidth.ToolTip = ResManager.GetString("MSG_DISCRIPTION_HOLE_WIDTH");
            lblReduceFlowBrushNumber.ToolTip = ResManager.GetString("MSG_DISCRIPTION_REDUCEDFLOW_BRUSHNO");
            lblReduceFlowoffset.ToolTip = ResManager.GetString("MSG_DISCRIPTION_REDUCEDFLOW_OFFSET");
            lblTurningZoneZ.ToolTip = ResManager.GetString("MSG_DISCRIPTION_TURNINGZONE");
            // The two radio buttons reuse their own content strings as tooltips instead of
            // separate description strings.
            rB_Regularpainting.ToolTip = ResManager.GetString("LBL_SPRAYGUN");
            rB_StayOn.ToolTip = ResManager.GetString("LBL_STAYON");
            lblTurningOffset.ToolTip = ResManager.GetString("MSG_DISCRIPTION_TURNINGEDGEOFFSET");
            lblEdgeOffset.ToolTip = ResManager.GetString("MSG_DISCRIPTION_TURNINGANGLE");
        }
        #endregion SetTooltip

        #region SetControlsText

        /// <summary>
        /// To update all the controls text
        /// </summary>
        private void SetControlsText()
        {
            // Labels take their Content from LBL_ keys, while SetTooltip gives the same labels
            // MSG_DISCRIPTION_ keys, so each label has two resource entries.
            lblPaintSpeed.Content = ResManager.GetString("LBL_PAINTSPEED");
            lblPaintZone.Content = ResManager.GetString("LBL_PAINTZONE");
            lblTransportSpeed.Content = ResManager.GetString("LBL_TRANSPORTSPEED");
            lblTransportZone.Content = ResManager.GetString("LBL_TRANSPORTZONE");
            // Group boxes take a Header rather than Content, which is why these lines assign a
            // different property.
            gbDefaultParameter.Header = ResManager.GetString("LBL_DEFINSTRUCTIONPARAMETERS");
            gbPaint.Header = ResManager.GetString("LBL_PAINT");
            gbBrushParameter.Header = ResManager.GetString("LBL_SETBRUSH");
            lblStartBrushNumber.Content = ResManager.GetString("LBL_STARTBRUSHNUMBER");
            lblEndBrushNumber.Content = ResManager.GetString("LBL_ENDBRUSHNUMBER");
            lblApproach.Content = ResManager.GetString("LBL_APPROACH_OFFSET");
            lblDepart.Content = ResManager.GetString("LBL_DEPART_OFFSET");
            lblTriggerOn.Content = ResManager.GetString("LBL_TRIGGER_ON");
            lblTriggerOff.Content = ResManager.GetString("LBL_TRIGGER_OFF");
            lblPathEdge.Content = ResManager.GetString("LBL_PATHEDGE_OFFSET");
            gbPathSettings.Header = ResManager.GetString("LBL_PATHSETTINGS");
            lblPitch.Content = ResManager.GetString("LBL_PITCH");
            lblHoleWidth.Content = ResManager.GetString("LBL_HOLEWIDTH");
            gbStayOn.Header = ResManager.GetString("LBL_STAYON");
            lblReduceFlowBrushNumber.Content = ResManager.GetString("LBL_REDFLOWBRUSHNUMBER");
            lblReduceFlowoffset.Content = ResManager.GetString("LBL_REDFLOW_OFFSET");
            lblTurningZoneZ.Content = ResManager.GetString("LBL_TURNINGZONE_Z");
            lblTurningOffset.Content = ResManager.GetString("LBL_TURNING_OFFSET");
            lblEdgeOffset.Content = ResManager.GetString("LBL_EDGE_OFFSET");
            btnApply.Content = ResManager.GetString("BTN_APPLY");
            btnCancel.Content = ResManager.GetString("BTN_CANCEL");
            btnClose.Content = ResManager.GetString("BTN_CLOSE");
            rB_Regularpainting.Content = ResManager.GetString("LBL_SPRAYGUN");
            rB_StayOn.Content = ResManager.GetString("LBL_STAYON");
        }
        #endregion SetControlsText
    }

    /// <summary>
    /// Keeps station recording attributes and sink signal subscriptions in step, all through static
    /// members so every caller shares one state.
    /// </summary>
    public class RecordingSetup
    {
        /// <summary>
        /// Starts true so callers that poll before any subscription see no work in progress;
        /// SubscribeToSignals sets it false for the duration of a run.
        /// </summary>
        private static bool _eventSubscriptionCompleted = true;
        public static bool EventSubscriptionCompleted => _eventSubscriptionCompleted;

        /// <summary>
        /// Returns the number of sessions held by the current sink's data store, or 0 when there is
        /// no current sink or it has no DbContent.
        /// </summary>
        public static int CheckForAtleastOneReport
        {
            get
            {
                // The null-conditional operator turns a missing sink into a null dbContent instead
                // of an exception.
                DataStore dbContent = PaintStationSinkManager.GetCurrentSink(false)?.DbContent;
                return dbContent != null ? dbContent.GetSessions().Count : 0;
            }
        }

        /// <summary>
        /// Declared async void, so callers cannot await it; they can only watch
        /// EventSubscriptionCompleted to learn when the background work has ended.
        /// </summary>
        public static async void SubscribeToSignals(bool enable)
        {
            try
            {
                // Cleared before any work so a poller sees the run as in progress from the start,
                // including while the attributes are written.
                _eventSubscriptionCompleted = false;
                // Attributes are written on the calling thread before the await; only the signal
                // add or remove calls move to a separate task.
                SetAttributeState(enable);
                // Exactly one of EnableRecording or DisableRecording runs per call, chosen by the
                // same flag that was just written to the four attributes.
                if (enable)
                    await Task.Factory.StartNew(EnableRecording);
                else
                    await Task.Factory.StartNew(DisableRecording);
            }
            catch (Exception ex)
            {
                // Exceptions from the attribute writes or from the awaited task land here and are
                // only logged, so the caller never sees a failure.
                Helper.ErrorLog(ex);
            }
            finally
            {
                // Runs on success and on failure, so the flag always returns to true once the call
                // finishes.
                _eventSubscriptionCompleted = true;
            }
        }

        /// <summary>
        /// Writes the same boolean to four recording attributes; conveyor position, paint
        /// consumption, event logs and collisions are always switched together.
        /// </summary>
        private static void SetAttributeState(bool enable)
        {
            PaintStation.Instance.Station.Attributes.Add("Painting.Simulation.RecordConveyorPosition", enable);
            PaintStation.Instance.Station.Attributes.Add("Painting.Simulation.RecordPaintConsumption", enable);
            PaintStation.Instance.Station.Attributes.Add("Painting.Simulation.EventLogs", enable);
            PaintStation.Instance.Station.Attributes.Add("Painting.Simulation.Collisions", enable);
        }

        /// <summary>
        /// Registers four groups of signals with the sink manager, each keyed by the RecordingSetup
        /// type; DisableRecording removes the same four groups with the same key.
        /// </summary>
        private static void EnableRecording()
        {
            PaintStationSinkManager.AddConveyorRecoderSignals(typeof(RecordingSetup));
            PaintStationSinkManager.AddSignal(typeof(RecordingSetup));
            PaintStationSinkManager.AddEventSignals(typeof(RecordingSetup));
            PaintStationSinkManager.AddCollisionSignals(typeof(RecordingSetup));
        }

        /// <summary>
        /// Mirrors EnableRecording call for call, passing the same type so the removals match what
        /// was added.
        /// </summary>
        private static void DisableRecording()
        {
            PaintStationSinkManager.RemoveConveyorRecoderSignals(typeof(RecordingSetup));
            PaintStationSinkManager.RemoveSignal(typeof(RecordingSetup));
            PaintStationSinkManager.RemoveEventSignals(typeof(RecordingSetup));
            PaintStationSinkManager.RemoveCollisionSignals(typeof(RecordingSetup));
        }
    }

    /// <summary>
    /// Binds one external axis of a joint target to a field; the binding parameter names which of
    /// the six axes.
    /// </summary>
    public class ExternalAxesConverter : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// Set by each Convert call and used by ConvertBack, so ConvertBack acts on the target seen
        /// by the most recent Convert on this instance.
        /// </summary>
        private DRAVEVIO.Robotics.RobotStudio.Stations.RsJointTarget _jointTarget;

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // With a missing parameter or value the field shows 0 and the cached target is left
            // unchanged.
            if (parameter != null && value != null)
            {
                // A parameter that does not name an AxesType member makes Enum.Parse throw.
                var axis = (AxesType)Enum.Parse(typeof(AxesType), parameter.ToString());
                _jointTarget = (DRAVEVIO.Robotics.RobotStudio.Stations.RsJointTarget)value;
                var axes = _jointTarget.GetExternalAxes(false);
                switch (axis)
                {
                    case AxesType.ExternalAxesR1: return axes.Eax_a;
                    case AxesType.ExternalAxesR2: return axes.Eax_b;
                    case AxesType.ExternalAxesR3: return axes.Eax_c;
                    case AxesType.ExternalAxesR4: return axes.Eax_d;
                    case AxesType.ExternalAxesR5: return axes.Eax_e;
                    case AxesType.ExternalAxesR6: return axes.Eax_f;
                    // AxesType members outside the six external ones, such as the robot axis
                    // members, display as 0.
                    default: return 0;
                }
            }

            return 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (parameter != null && value != null)
            {
                var axis = (AxesType)Enum.Parse(typeof(AxesType), parameter.ToString());
                // All six current values are read first so that writing one axis leaves the other
                // five as they were.
                var axes = _jointTarget.GetExternalAxes(false);
                // Index 0 to 5 matches Eax_a to Eax_f; for example, editing ExternalAxesR3 to 250
                // replaces only obj[2] with 250.
                double[] obj = { axes.Eax_a, axes.Eax_b, axes.Eax_c, axes.Eax_d, axes.Eax_e, axes.Eax_f };
                switch (axis)
                {
                    case AxesType.ExternalAxesR1: obj[0] = (double)value; break;
                    case AxesType.ExternalAxesR2: obj[1] = (double)value; break;
                    case AxesType.ExternalAxesR3: obj[2] = (double)value; break;
                    case AxesType.ExternalAxesR4: obj[3] = (double)value; break;
                    case AxesType.ExternalAxesR5: obj[4] = (double)value; break;
                    case AxesType.ExternalAxesR6: obj[5] = (double)value; break;
                }

                var answer = new DRAVEVIO.Robotics.RobotStudio.Stations.ExternalAxisValues {
                    Eax_a = obj[0],
                    Eax_b = obj[1],
                    Eax_c = obj[2],
                    Eax_d = obj[3],
                    Eax_e = obj[4],
                    Eax_f = obj[5]
                };
                // The edited values go into the cached joint target itself, which is then returned
                // to the binding as the new source value.
                _jointTarget.SetExternalAxes(answer, false);
            }

            return _jointTarget;
        }
    }

    /// <summary>
    /// Decides whether an external axis field is enabled by checking the stored copy at the index
    /// given by the parameter.
    /// </summary>
    public class ExternalAxisEnablingConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (parameter != null && value != null)
            {
                // The parameter must be a numeric string used directly as an array index, for
                // example "2" reads ExternalAxesValuesCopy[2].
                var axisNumber = int.Parse((string)parameter);
                var data = (AxesValuesCopy)value;
                // Returns false only when the stored value equals exactly 9e+9; any other value
                // enables the field.
                if (data != null)
                    return data.ExternalAxesValuesCopy[axisNumber] != 9e+9;
            }
            // With no parameter or value the field stays enabled.
            return true;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // In WPF, returning DependencyProperty.UnsetValue from ConvertBack means no value is
            // passed back to the source, so this converter is one-way in practice.
            return System.Windows.DependencyProperty.UnsetValue;
        }
    }

    /// <summary>
    /// Shows a robot axis as the difference between the joint target's current value and a stored
    /// copy, and writes edits back by adding that copy again.
    /// </summary>
    public class OffsetRobotAxesConverter : System.Windows.Data.IMultiValueConverter
    {
        private DRAVEVIO.Robotics.RobotStudio.Stations.RsJointTarget _jointTarget;
        /// <summary>
        /// Holds the copy from the last Convert; ConvertBack skips the write when no Convert has
        /// stored one yet.
        /// </summary>
        private AxesValuesCopy _data;

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // values[0] must be the joint target and values[1] the AxesValuesCopy, in the order
            // the multi-binding lists them.
            if (parameter != null && values[0] != null && values[1] != null)
            {
                var axis = (AxesType)Enum.Parse(typeof(AxesType), parameter.ToString());
                _jointTarget = (DRAVEVIO.Robotics.RobotStudio.Stations.RsJointTarget)values[0];
                var axes = _jointTarget.GetRobotAxes(false);
                _data = (AxesValuesCopy)values[1];
                switch (axis)
                {
                    // For example, Rax_1 of 30 with a stored copy of 10 displays 20.
                    case AxesType.RobotAxesR1: return axes.Rax_1 - _data.RobotAxesValuesCopy[0];
                    case AxesType.RobotAxesR2: return axes.Rax_2 - _data.RobotAxesValuesCopy[1];
                    case AxesType.RobotAxesR3: return axes.Rax_3 - _data.RobotAxesValuesCopy[2];
                    case AxesType.RobotAxesR4: return axes.Rax_4 - _data.RobotAxesValuesCopy[3];
                    case AxesType.RobotAxesR5: return axes.Rax_5 - _data.RobotAxesValuesCopy[4];
                    case AxesType.RobotAxesR6: return axes.Rax_6 - _data.RobotAxesValuesCopy[5];
                    default: return 0;
                }
            }

            return 0;
        }

        /// <summary>
        /// Reverses Convert: an entered offset plus the stored copy becomes the new absolute axis
        /// value.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null && _data != null)
            {
                var axis = (AxesType)Enum.Parse(typeof(AxesType), parameter.ToString());
                var axes = _jointTarget.GetRobotAxes(false);
                // Current values of all six axes are kept so only the edited one changes.
                double[] obj = { axes.Rax_1, axes.Rax_2, axes.Rax_3, axes.Rax_4, axes.Rax_5, axes.Rax_6 };
                switch (axis)
                {
                    // Continuing the example, entering 25 with a stored copy of 10 sets Rax_1 to
                    // 35.
                    case AxesType.RobotAxesR1: obj[0] = (double)value + _data.RobotAxesValuesCopy[0]; break;
                    case AxesType.RobotAxesR2: obj[1] = (double)value + _data.RobotAxesValuesCopy[1]; break;
                    case AxesType.RobotAxesR3: obj[2] = (double)value + _data.RobotAxesValuesCopy[2]; break;
                    case AxesType.RobotAxesR4: obj[3] = (double)value + _data.RobotAxesValuesCopy[3]; break;
                    case AxesType.RobotAxesR5: obj[4] = (double)value + _data.RobotAxesValuesCopy[4]; break;
                    case AxesType.RobotAxesR6: obj[5] = (double)value + _data.RobotAxesValuesCopy[5]; break;
                }

                var answer = new DRAVEVIO.Robotics.RobotStudio.Stations.RobotAxisValues {
                    Rax_1 = obj[0],
                    Rax_2 = obj[1],
                    Rax_3 = obj[2],
                    Rax_4 = obj[3],
                    Rax_5 = obj[4],
                    Rax_6 = obj[5]
                };
                _jointTarget.SetRobotAxes(answer, false);
            }

            // WPF expects one value for each binding in the multi-binding, so the modified target
            // and the unchanged copy are returned in their original order.
            return new object[] { _jointTarget, _data };
        }
    }

    /// <summary>
    /// Binds one robot axis of a joint target to a field as an absolute value, with the same
    /// cache-then-write pattern as ExternalAxesConverter.
    /// </summary>
    public class RobotAxesConverter : System.Windows.Data.IValueConverter
    {
        private DRAVEVIO.Robotics.RobotStudio.Stations.RsJointTarget _jointTarget;

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A missing parameter or value shows 0 without parsing the parameter or touching the
            // cache.
            if (parameter == null || value == null) return 0;

            var axis = (AxesType)Enum.Parse(typeof(AxesType), parameter.ToString());
            // The safe cast means a value that is not an RsJointTarget shows 0 instead of
            // throwing, and clears the cached target.
            _jointTarget = value as DRAVEVIO.Robotics.RobotStudio.Stations.RsJointTarget;
            if (_jointTarget == null) return 0;
            var axes = _jointTarget.GetRobotAxes(false);
            switch (axis)
            {
                case AxesType.RobotAxesR1: return axes.Rax_1;
                case AxesType.RobotAxesR2: return axes.Rax_2;
                case AxesType.RobotAxesR3: return axes.Rax_3;
                case AxesType.RobotAxesR4: return axes.Rax_4;
                case AxesType.RobotAxesR5: return axes.Rax_5;
                case AxesType.RobotAxesR6: return axes.Rax_6;
                default: return 0;
            }
        }

        /// <summary>
        /// Replaces one of Rax_1 to Rax_6 with the edited value and writes all six back to the
        /// cached target.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (parameter != null && value != null)
            {
                var axis = (AxesType)Enum.Parse(typeof(AxesType), parameter.ToString());
                // Reading all six first keeps the axes that were not edited unchanged.
                var axes = _jointTarget.GetRobotAxes(false);
                double[] obj = { axes.Rax_1, axes.Rax_2, axes.Rax_3, axes.Rax_4, axes.Rax_5, axes.Rax_6 };
                switch (axis)
                {
                    case AxesType.RobotAxesR1: obj[0] = (double)value; break;
                    case AxesType.RobotAxesR2: obj[1] = (double)value; break;
                    case AxesType.RobotAxesR3: obj[2] = (double)value; break;
                    case AxesType.RobotAxesR4: obj[3] = (double)value; break;
                    case AxesType.RobotAxesR5: obj[4] = (double)value; break;
                    case AxesType.RobotAxesR6: obj[5] = (double)value; break;
                }

                var answer = new DRAVEVIO.Robotics.RobotStudio.Stations.RobotAxisValues {
                    Rax_1 = obj[0],
                    Rax_2 = obj[1],
                    Rax_3 = obj[2],
                    Rax_4 = obj[3],
                    Rax_5 = obj[4],
                    Rax_6 = obj[5]
                };
                _jointTarget.SetRobotAxes(answer, false);
            }

            // Returns the same joint target object that Convert saw, now holding the new axis
            // value.
            return _jointTarget;
        }
    }

    /// <summary>
    /// External axis counterpart of OffsetRobotAxesConverter: values are shown relative to a stored
    /// copy and edits are written back as copy plus offset.
    /// </summary>
    public class OffsetExternalAxesConverter : System.Windows.Data.IMultiValueConverter
    {
        /// <summary>
        /// Both fields are filled by Convert and read by ConvertBack, so they refer to whatever the
        /// most recent Convert on this instance received.
        /// </summary>
        private DRAVEVIO.Robotics.RobotStudio.Stations.RsJointTarget _jointTarget;
        private AxesValuesCopy _data;

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // values[0] is cast to the joint target and values[1] to the copy; the order of the
            // multi-binding must match.
            if (parameter != null && values[0] != null && values[1] != null)
            {
                var axis = (AxesType)Enum.Parse(typeof(AxesType), parameter.ToString());
                _jointTarget = (DRAVEVIO.Robotics.RobotStudio.Stations.RsJointTarget)values[0];
                _data = (AxesValuesCopy)values[1];
                var axes = _jointTarget.GetExternalAxes(false);
                switch (axis)
                {
                    // For example, Eax_a of 500 with a stored copy of 100 displays 400.
                    case AxesType.ExternalAxesR1: return axes.Eax_a - _data.ExternalAxesValuesCopy[0];
                    case AxesType.ExternalAxesR2: return axes.Eax_b - _data.ExternalAxesValuesCopy[1];
                    case AxesType.ExternalAxesR3: return axes.Eax_c - _data.ExternalAxesValuesCopy[2];
                    case AxesType.ExternalAxesR4: return axes.Eax_d - _data.ExternalAxesValuesCopy[3];
                    case AxesType.ExternalAxesR5: return axes.Eax_e - _data.ExternalAxesValuesCopy[4];
                    case AxesType.ExternalAxesR6: return axes.Eax_f - _data.ExternalAxesValuesCopy[5];
                    default: return 0;
                }
            }

            return 0;
        }

        /// <summary>
        /// An entered offset is added to the stored copy; entering 450 against a copy of 100 sets
        /// Eax_a to 550.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null && parameter != null)
            {
                var axis = (AxesType)Enum.Parse(typeof(AxesType), parameter.ToString());
                var axes = _jointTarget.GetExternalAxes(false);
                double[] obj = { axes.Eax_a, axes.Eax_b, axes.Eax_c, axes.Eax_d, axes.Eax_e, axes.Eax_f };
                switch (axis)
                {
                    // Only the slot for the parsed axis is overwritten; other slots keep their
                    // current values from GetExternalAxes.
                    case AxesType.ExternalAxesR1: obj[0] = (double)value + _data.ExternalAxesValuesCopy[0]; break;
                    case AxesType.ExternalAxesR2: obj[1] = (double)value + _data.ExternalAxesValuesCopy[1]; break;
                    case AxesType.ExternalAxesR3: obj[2] = (double)value + _data.ExternalAxesValuesCopy[2]; break;
                    case AxesType.ExternalAxesR4: obj[3] = (double)value + _data.ExternalAxesValuesCopy[3]; break;
                    case AxesType.ExternalAxesR5: obj[4] = (double)value + _data.ExternalAxesValuesCopy[4]; break;
                    case AxesType.ExternalAxesR6: obj[5] = (double)value + _data.ExternalAxesValuesCopy[5]; break;
                }

                var answer = new DRAVEVIO.Robotics.RobotStudio.Stations.ExternalAxisValues {
                    Eax_a = obj[0],
                    Eax_b = obj[1],
                    Eax_c = obj[2],
                    Eax_d = obj[3],
                    Eax_e = obj[4],
                    Eax_f = obj[5]
                };
                _jointTarget.SetExternalAxes(answer, false);
            }

            // The returned array matches the two bindings in order: the modified joint target
            // first, then the unchanged copy.
            return new object[] { _jointTarget, _data };
        }
    }
}
