/*
 * Switches one named argument on or off across a list of selected instructions. When the control
 * loads, it shows the enabled state the instructions share. Checking or unchecking the toggle
 * writes the Enable value to each instruction that has the argument. The control is its own
 * DataContext and raises PropertyChanged from its setters. Neither handler reads the button
 * itself; both write whatever Enable holds when they run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.GenericPropertyPane
{
    /// <summary>
    /// Interaction logic for UcToggle.xaml
    /// </summary>
    public partial class UcToggle : INotifyPropertyChanged
    {
        private List<RsInstruction> Instructions { get; set; }

        private readonly string paramName;
        private bool enable;
        private string paramDisplayName;

        public event ArgumentValueChangedEventHandler ArgumentValueChanged;
        public delegate void ArgumentValueChangedEventHandler(RsInstructionArgument paramName);

        public bool Enable
        {
            get { return enable; }
            set
            {
                enable = value;
                OnPropertyChanged("Enable");
            }
        }

        public string ParamDisplayName
        {
            get { return paramDisplayName; }
            set
            {
                paramDisplayName = value;
                OnPropertyChanged("ParamDisplayName");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public UcToggle(RsInstructionParameter parameter, List<RsInstruction> instructions)
        {
            InitializeComponent();
            Instructions = instructions;
            paramName = parameter.Name;
            // Optional parameters get a leading backslash in the label, as in UcComboBox.
            ParamDisplayName = parameter.Optional ? string.Format(@"\{0}", paramName) : paramName;
            DataContext = this;
        }

        private void UcToggle_OnLoaded(object sender, RoutedEventArgs e)
        {
            // The state is read on Loaded, not in the constructor; with no instructions Enable
            // stays false.
            if(null == Instructions)
            {
                return;
            }
            if (1 == Instructions.Count)
            {
                if (Instructions.First().InstructionArguments.Contains(paramName))
                {
                    // A single instruction without the argument leaves Enable false.
                    this.Enable = Instructions.First().InstructionArguments[paramName].Enabled;
                }
            }
            else if (Instructions.Count > 1)
            {
                // The baseline defaults to enabled, so when the first instruction lacks the
                // argument the others are compared with true. Example: first absent, second
                // enabled, third disabled gives a mismatch at the third, and Enable keeps its
                // earlier value.
                bool enabled = true;
                bool paramsAreSame = true;
                if (Instructions.First().InstructionArguments.Contains(paramName))
                {
                    enabled = Instructions.First().InstructionArguments[paramName].Enabled;
                }

                for (int i = 1; i < Instructions.Count; i++)
                {
                    var instruction = Instructions[i];
                    if (instruction.InstructionArguments.Contains(paramName) &&
                        instruction.InstructionArguments[paramName].Enabled != enabled)
                    {
                        paramsAreSame = false;
                        break;
                    }
                }

                if (paramsAreSame)
                {
                    // Use the shared value found above; the first instruction may lack the argument.
                    this.Enable = enabled;
                }
            }
        }

        /// <summary>
        /// Raises PropertyChanged for the given name when a handler is attached.
        /// </summary>
        public void OnPropertyChanged(string propName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
        }
        #region Events
        /// <summary>
        /// Enables the argument of the instructions when the toggle button is checked
        /// </summary>
        private void TglButton_OnChecked(object sender, RoutedEventArgs e)
        {
            SetArgumentValue();
        }

        /// <summary>
        /// Disables the argument of the instructions when the toggle button is unchecked
        /// </summary>
        private void TglButton_OnUnchecked(object sender, RoutedEventArgs e)
        {
            SetArgumentValue();
        }
        #endregion

        private void SetArgumentValue()
        {
            // Only the Enabled flag changes; the argument's Value is kept, so switching off and on
            // again restores it.
            foreach (var instruction in Instructions)
            {
                RsInstructionArgument instArgument = instruction.InstructionArguments.Where(arg => arg.Name == paramName).FirstOrDefault();
                if (null != instArgument)
                {
                    // The event is raised before the flag is set, and only when enabling.
                    if(this.Enable && ArgumentValueChanged != null)
                    {
                        ArgumentValueChanged(instArgument);
                    }
                    instruction.InstructionArguments[paramName].Enabled = this.Enable;
                }
            }
        }
    }
}
