/*
 * Edits one named argument across a list of selected instructions through a combo box, with this
 * control as its own DataContext. The constructor fills the sorted item list, adding the
 * "Disabled" entry for optional parameters and removing it otherwise, then shows the value the
 * instructions share. Typed text and selected items both go through SetArgumentValue. It writes
 * the value to every instruction that has the argument and raises ArgumentValueChanged before each
 * non-empty write. Property setters raise PropertyChanged so views of ParamValue and
 * ParamDisplayName refresh.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using RobotStudio.API.Internal;

namespace DRAVEVIO.Robotics.GenericPropertyPane
{
    /// <summary>
    /// Interaction logic for UccomboBox.xaml
    /// </summary>
    public partial class UcComboBox : INotifyPropertyChanged
    {
        private List<RsInstruction> Instructions { get; set; }
        string paramDisplayName = string.Empty;
        string paramValue = string.Empty;
        private readonly string paramName;
        ObservableCollection<string> paramValues = new ObservableCollection<string>();
        /// <summary>
        /// Serves both as a list item and as the marker for a switched-off argument; choosing it
        /// clears and disables the argument.
        /// </summary>
        private const string ARGUEMENT_DISBALED = "Disabled";

        /// <summary>
        /// Raised with the argument before its new value is written, and never for the "Disabled"
        /// choice or an empty value.
        /// </summary>
        public event ArgumentValueChangedEventHandler ArgumentValueChanged;
        public delegate void ArgumentValueChangedEventHandler(RsInstructionArgument instArgument);
        
        public ObservableCollection<string> ParamValues
        {
            get { return paramValues; }
            set { paramValues = value; }
        }

        public string ParamDisplayName
        {
            get { return paramDisplayName; }
            set {
                paramDisplayName = value;
                OnPropertyChanged("ParamDisplayName");
            }
        }
        public string ParamValue
        {
            get { return paramValue; }
            set
            {
                paramValue = value;
                OnPropertyChanged("ParamValue");
            }
        }

        public UcComboBox(RsInstructionParameter parameter, List<RsInstruction> instructions, bool isEditable, ICollection<string> itemSource)
        {
            InitializeComponent();
            Instructions = instructions;
            DataContext = this;

            ParamValues = new ObservableCollection<string>();

            if (parameter.Optional)
            {
                // The caller's collection is changed in place, so it keeps or loses the entry
                // after this constructor returns.
                if (!itemSource.Contains(ARGUEMENT_DISBALED))
                {
                    itemSource.Add(ARGUEMENT_DISBALED);
                }
            }
            else
            {
                if (itemSource.Contains(ARGUEMENT_DISBALED))
                {
                    itemSource.Remove(ARGUEMENT_DISBALED);
                }
            }

            List<string> items = itemSource.ToList();
            items.Sort(DRAVEVIO.Robotics.RobotStudio.UI.UIServices.NaturalOrderSorter);
            ParamValues.AddRange(items);
            paramName = parameter.Name;
            // Optional parameters are labelled with a leading backslash: a parameter named X shows
            // as \X.
            ParamDisplayName = parameter.Optional ? string.Format(@"\{0}", paramName) : paramName;
            DisplayParameterValue();
            cbValue.IsEditable = isEditable;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Looks up the value of the argument with the specified parameter name and
        /// displays it if it is the same for all instructions
        /// </summary>
        private void DisplayParameterValue()
        {
            // With no instructions nothing is shown and ParamValue stays empty.
            if(null == Instructions)
            {
                return;
            }
            if (1 == Instructions.Count)
            {
                if (Instructions.First().InstructionArguments.Contains(paramName))
                {
                    var paramValue = Instructions.First().InstructionArguments[paramName];
                    // A disabled argument or an empty value shows as "Disabled"; a single
                    // instruction without the argument leaves the box empty.
                    this.ParamValue = paramValue.Enabled && !string.IsNullOrEmpty(paramValue.Value) ? Instructions.First().InstructionArguments[paramName].Value : ARGUEMENT_DISBALED;
                }
            }
            else if (Instructions.Count > 1)
            {
                // Several instructions: the first instruction's value and enabled flag are the
                // baseline, and later instructions without the argument are skipped. If the first
                // lacks the argument, the baseline is empty and disabled. Example: values v100,
                // v100, v200 differ at the third instruction, so paramsAreSame is false and the
                // box stays empty.
                string currentArgumentValue = string.Empty;
                bool enabled = false;
                bool paramsAreSame = true;
                if (Instructions.First().InstructionArguments.Contains(paramName))
                {
                    currentArgumentValue = Instructions.First().InstructionArguments[paramName].Value;
                    enabled = Instructions.First().InstructionArguments[paramName].Enabled;
                }

                for (int i = 1; i < Instructions.Count ; i++)
                {
                    var instruction = Instructions[i];
                    if (instruction.InstructionArguments.Contains(paramName) && 
                        (instruction.InstructionArguments[paramName].Value != currentArgumentValue || 
                        instruction.InstructionArguments[paramName].Enabled != enabled ))
                    {
                        paramsAreSame = false;
                        break;
                    }
                }

                if (paramsAreSame && Instructions.First().InstructionArguments.Contains(paramName))
                {
                    // The value is read from the first instruction, so it shows only when that
                    // instruction has the argument.
                    var paramValue = Instructions.First().InstructionArguments[paramName];
                    this.ParamValue = paramValue.Enabled && !string.IsNullOrEmpty(paramValue.Value) ? paramValue.Value : ARGUEMENT_DISBALED;
                }
            }
        }

        /// <summary>
        /// Set the value of a specific instuction argument
        /// <param name="specifiedValue"> Argument value</param>
        /// </summary>
        private void SetArgumentValue(string  specifiedValue)
        {
            // Instructions without the argument are left untouched; the rest all get the same
            // value.
            foreach (var instruction in Instructions)
            {
                RsInstructionArgument instArgument = instruction.InstructionArguments.Where(arg => arg.Name == paramName).FirstOrDefault();
                if (null != instArgument)
                {
                    // Maps the marker to an empty value, which disables the argument: "Disabled"
                    // gives Enabled false and an empty Value with no event, while v200 raises the
                    // event, then sets Enabled true and Value v200.
                    string argumentValue = specifiedValue == ARGUEMENT_DISBALED ? string.Empty : specifiedValue;
                    if (!string.IsNullOrEmpty(argumentValue) && !argumentValue.Equals(ARGUEMENT_DISBALED) && ArgumentValueChanged != null)
                    {
                        ArgumentValueChanged(instArgument);
                    }
                    instruction.InstructionArguments[paramName].Enabled = !string.IsNullOrEmpty(argumentValue);
                    instruction.InstructionArguments[paramName].Value = argumentValue;
                }
            }
        }

        /// <summary>
        /// Raises PropertyChanged for the given name; does nothing when no handler is attached.
        /// </summary>
        public void OnPropertyChanged(string propName)
        {
            if (PropertyChanged!=null)
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
        }

        #region Events

        /// <summary>
        /// When the user types in the combobox a value the static value of a instruction is set
        /// </summary>
        private void CmbValue_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Runs on each change of the editable text, so every intermediate text while
                // typing is written to the instructions as well.
                string text = (e.Source as ComboBox).Text;
                SetArgumentValue(text);
            }
            catch (Exception exception)
            {
                // Errors go to the host log instead of out of the WPF event handler.
                Helper.ErrorLog(exception);
            }
        }

        /// <summary>
        /// When user selects an item in the combobox, the argument of the instructions is set to that value
        /// </summary>
        private void CbValue_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                string selected = (cbValue.SelectedItem as string);
                // No selected string, as when the selection is cleared, leaves the arguments as
                // they are.
                if(null == selected)
                {
                    return;
                }
                SetArgumentValue(selected);
            }
            catch (Exception exception)
            {
                Helper.ErrorLog(exception);
            }
        }
        #endregion
    }
}
