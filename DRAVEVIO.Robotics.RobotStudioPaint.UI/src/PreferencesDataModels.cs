/*
 * Backs the paint preferences document. PreferencesViewModel copies the first paint template of
 * the station preferences into a dictionary of PaintTemplateModel entries keyed by field name, and
 * the view edits those entries. Each entry keeps its own dirty flag, and the Apply and Cancel
 * commands can run only while some entry is dirty. Apply writes the entries back into that
 * template object, clears the flags and stores the serialized preferences as a station attribute.
 * Cancel reloads the entries from the template. Offset-like values are shown multiplied by 1000
 * and divided by 1000 on apply, so the UI and the template use different scales.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.Programs;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.Properties;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
  /// <summary>
  /// Wraps one editable preference value with a dirty flag. Any assignment to SelectedItem marks
  /// the entry dirty, even when the new value equals the old one.
  /// </summary>
  public class PaintTemplateModel : ViewBase
  {
    private bool isDirty;
    private object selectedItem;

    /// <summary>
    /// SelectedItem is set first because its setter forces IsDirty to true. Assigning IsDirty
    /// afterwards lets a caller create an entry that starts clean.
    /// </summary>
    public PaintTemplateModel(object selectedItem, bool isDirty)
    {
      this.SelectedItem = selectedItem;
      this.IsDirty = isDirty;
    }

    public bool IsDirty
    {
      get
      {
        return this.isDirty;
      }
      set
      {
        this.isDirty = value;
        this.NotifyPropertyChanged("IsDirty");
      }
    }

    public object SelectedItem
    {
      get
      {
        return this.selectedItem;
      }
      set
      {
        this.selectedItem = value;
        this.IsDirty = true;
        this.NotifyPropertyChanged("SelectedItem");
      }
    }
  }

  public class PreferencesViewModel : ViewBase
  {
    private BitmapSource paintingImage;
    private Dictionary<string, PaintTemplateModel> paintTemplateDictionary;
    private ICommand applyCommand;
    private ICommand cancelCommand;
    private ICommand closeCommand;
    private ICommand rbRegPaintingCheckedCommand;
    private ICommand rbStayOnCheckedCommand;
    private PaintTemplate defaultPaintTemplate;
    private ObservableCollection<string> speedValues;
    private ObservableCollection<string> zoneValues;
    /// <summary>
    /// Captured once, when the view model is built. Apply writes the serialized preferences to this
    /// station, so a later change of the active project does not redirect them.
    /// </summary>
    private Station stn = Project.ActiveProject as Station;

    public PreferencesViewModel()
    {
      this.InitializeParameters();
    }

    public ICommand ApplyCommand
    {
      get
      {
        // The command can execute only while at least one entry is dirty, so Apply stays
        // unavailable until something is edited.
        if (this.applyCommand == null)
          this.applyCommand = (ICommand) new RelayCommand((Action<object>) (param => this.Apply()), (Predicate<object>) (param => this.PaintTemplateDictionary.Any<KeyValuePair<string, PaintTemplateModel>>((Func<KeyValuePair<string, PaintTemplateModel>, bool>) (x => x.Value.IsDirty))));
        return this.applyCommand;
      }
    }

    public ICommand CancelCommand
    {
      get
      {
        // Uses the same dirty test as Apply, so Cancel and Apply are enabled and disabled
        // together.
        if (this.cancelCommand == null)
          this.cancelCommand = (ICommand) new RelayCommand((Action<object>) (param => this.Cancel()), (Predicate<object>) (param => this.PaintTemplateDictionary.Any<KeyValuePair<string, PaintTemplateModel>>((Func<KeyValuePair<string, PaintTemplateModel>, bool>) (x => x.Value.IsDirty))));
        return this.cancelCommand;
      }
    }

    public ICommand CloseCommand
    {
      get
      {
        // Always executable. The parameter is passed on to Close, which casts it to bool.
        if (this.closeCommand == null)
          this.closeCommand = (ICommand) new RelayCommand((Action<object>) (param => this.Close(param)), (Predicate<object>) (param => true));
        return this.closeCommand;
      }
    }

    public ICommand RbRegPaintingCheckedCommand
    {
      get
      {
        if (this.rbRegPaintingCheckedCommand == null)
          this.rbRegPaintingCheckedCommand = (ICommand) new RelayCommand((Action<object>) (param => this.RbRegPaintingChecked()), (Predicate<object>) (param => true));
        return this.rbRegPaintingCheckedCommand;
      }
    }

    public ICommand RbStayOnCheckedCommand
    {
      get
      {
        if (this.rbStayOnCheckedCommand == null)
          this.rbStayOnCheckedCommand = (ICommand) new RelayCommand((Action<object>) (param => this.RbStayOnChecked()), (Predicate<object>) (param => true));
        return this.rbStayOnCheckedCommand;
      }
    }

    public BitmapSource PaintingImage
    {
      get
      {
        return this.paintingImage;
      }
      set
      {
        this.paintingImage = value;
        this.NotifyPropertyChanged("PaintingImage");
      }
    }

    public Dictionary<string, PaintTemplateModel> PaintTemplateDictionary
    {
      get
      {
        return this.paintTemplateDictionary;
      }
      set
      {
        this.paintTemplateDictionary = value;
        this.NotifyPropertyChanged("PaintTemplateDictionary");
      }
    }

    public PaintTemplate DefaultPaintTemplate
    {
      get
      {
        return this.defaultPaintTemplate;
      }
      set
      {
        this.defaultPaintTemplate = value;
        this.NotifyPropertyChanged("DefaultPaintTemplate");
      }
    }

    public ObservableCollection<string> SpeedValues
    {
      get
      {
        return this.speedValues;
      }
      set
      {
        this.speedValues = value;
        this.NotifyPropertyChanged("speedValues");
      }
    }

    public ObservableCollection<string> ZoneValues
    {
      get
      {
        return this.zoneValues;
      }
      set
      {
        this.zoneValues = value;
        this.NotifyPropertyChanged("ZoneValues");
      }
    }

    private void Apply()
    {
      // Copies every entry back into the template that PpPreferences holds. String-valued fields
      // use ToString, while numeric fields go through GetIntValue or GetDoubleValue, so text that
      // does not parse becomes 0 instead of throwing.
      this.DefaultPaintTemplate.PaintSpeed = this.PaintTemplateDictionary["PaintSpeed"].SelectedItem.ToString();
      this.DefaultPaintTemplate.PaintZone = this.PaintTemplateDictionary["PaintZone"].SelectedItem.ToString();
      this.DefaultPaintTemplate.PaintTransportSpeed = this.PaintTemplateDictionary["PaintTransportSpeed"].SelectedItem.ToString();
      this.DefaultPaintTemplate.PaintTransportZone = this.PaintTemplateDictionary["PaintTransportZone"].SelectedItem.ToString();
      this.DefaultPaintTemplate.PaintDepartingOffset = this.GetDoubleValue(this.PaintTemplateDictionary["DepartOffset"].SelectedItem);
      this.DefaultPaintTemplate.PaintStartBrushNumber = this.GetIntValue(this.PaintTemplateDictionary["PaintStartBrushNumber"].SelectedItem);
      // The key spelling "PaintEndtBrushNumber" must match the one used in InitializeEdits and
      // ResetTemplateValues, or the lookup throws KeyNotFoundException.
      this.DefaultPaintTemplate.PaintEndBrushNumber = this.GetIntValue(this.PaintTemplateDictionary["PaintEndtBrushNumber"].SelectedItem.ToString());
      this.DefaultPaintTemplate.PaintApproachingOffset = this.GetDoubleValue(this.PaintTemplateDictionary["ApproachOffset"].SelectedItem);
      this.DefaultPaintTemplate.PaintDepartingOffset = this.GetDoubleValue(this.PaintTemplateDictionary["DepartOffset"].SelectedItem);
      // Displayed values are the template value times 1000, so dividing restores the stored scale:
      // an entry of 5 becomes 0.005.
      this.DefaultPaintTemplate.OffsetTriggerOn = this.GetDoubleValue(this.PaintTemplateDictionary["TriggerON"].SelectedItem) / 1000.0;
      this.DefaultPaintTemplate.OffsetTriggerOff = this.GetDoubleValue(this.PaintTemplateDictionary["TriggerOFF"].SelectedItem) / 1000.0;
      this.DefaultPaintTemplate.OffsetPath = this.GetDoubleValue(this.PaintTemplateDictionary["OffsetPath"].SelectedItem) / 1000.0;
      this.DefaultPaintTemplate.Pitch = this.GetDoubleValue(this.PaintTemplateDictionary["Pitch"].SelectedItem) / 1000.0;
      this.DefaultPaintTemplate.HoleWidth = this.GetDoubleValue(this.PaintTemplateDictionary["HoleWidth"].SelectedItem) / 1000.0;
      this.DefaultPaintTemplate.ReducedFlowBrushNumber = this.GetIntValue(this.PaintTemplateDictionary["ReducedFlowBrushNumber"].SelectedItem);
      this.DefaultPaintTemplate.ReducedFlowOffset = this.GetDoubleValue(this.PaintTemplateDictionary["ReducedFlowOffset"].SelectedItem) / 1000.0;
      this.DefaultPaintTemplate.TurningZone = this.PaintTemplateDictionary["TurningZone"].SelectedItem.ToString();
      this.DefaultPaintTemplate.TurningOffset = this.GetDoubleValue(this.PaintTemplateDictionary["TurningOffset"].SelectedItem) / 1000.0;
      this.DefaultPaintTemplate.TurnEdgeOffset = this.GetDoubleValue(this.PaintTemplateDictionary["TurnEdgeOffset"].SelectedItem) / 1000.0;
      // The PaintingType entry holds a bool, where true stands for StayOn, as set up in
      // InitializeEdits.
      if (Convert.ToBoolean(this.PaintTemplateDictionary["PaintingType"].SelectedItem))
        this.DefaultPaintTemplate.PaintingType = PaintingType.StayOn;
      else
        this.DefaultPaintTemplate.PaintingType = PaintingType.Regular;
      // Flags are cleared before serializing, so Apply and Cancel become disabled even when
      // serialization yields null and nothing is stored.
      this.SetIsDirtyToFalse();
      // Serializes the whole preferences object. It already contains the edits, because
      // DefaultPaintTemplate refers to the first template in its list. A null result skips writing
      // the station attribute.
      string serialisedPreferences = new XmlObjectSerialization().SerializeObject(PaintStation.Instance.PpPreferences);
      if (serialisedPreferences == null)
        return;
      this.stn.Attributes.Add("Preferences", (object) serialisedPreferences);
    }

    /// <summary>
    /// Parses the item's text as an int. A failed parse leaves 0, so both "abc" and "2.5" give 0.
    /// </summary>
    private int GetIntValue(object selectedItem)
    {
      int result = 0;
      int.TryParse(selectedItem.ToString(), out result);
      return result;
    }

    /// <summary>
    /// Parses with the current culture, so whether "12,5" or "12.5" is accepted depends on the
    /// culture settings. Any failed parse gives 0.0.
    /// </summary>
    private double GetDoubleValue(object selectedItem)
    {
      double result = 0.0;
      double.TryParse(selectedItem.ToString(), out result);
      return result;
    }

    /// <summary>
    /// Order matters here. Resetting assigns every SelectedItem, which marks every entry dirty, so
    /// the flags must be cleared afterwards.
    /// </summary>
    private void Cancel()
    {
      this.ResetTemplateValues();
      this.SetIsDirtyToFalse();
    }

    /// <summary>
    /// The parameter must be a boxed bool. The user is asked about saving only when it is true and
    /// some entry is dirty. Yes applies and No discards before closing, while Cancel returns and
    /// leaves the document open.
    /// </summary>
    private void Close(object parameter)
    {
      if (this.PaintTemplateDictionary.Any<KeyValuePair<string, PaintTemplateModel>>((Func<KeyValuePair<string, PaintTemplateModel>, bool>) (x => x.Value.IsDirty)) && (bool) parameter)
      {
        DialogResult dialogResult = UIHelper.ShowPPPMessageBox(ResManager.GetString("MSG_CONFIRMSAVINGCHANGESFOR"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
        if (dialogResult == DialogResult.Yes)
          this.Apply();
        else if (dialogResult == DialogResult.No)
          this.Cancel();
        else if (dialogResult == DialogResult.Cancel)
          return;
      }
      // Reached when nothing was dirty, when the parameter was false, or after Yes or No.
      UIManager.Instance.DocumentService.CloseDocument("RBN_PREFERENCES_ID");
    }

    private BitmapSource GetImageSourceFromBitmap(Bitmap image)
    {
      // The shared conversion deletes the GDI bitmap handle once the WPF source is made.
      return UCModifyInstruction.GetImageSourceFromBitmap(image);
    }

    /// <summary>
    /// Rebuilds the dictionary from the template, and every entry starts clean. Keys here must
    /// match those read in Apply and ResetTemplateValues. Scaled fields are multiplied by 1000 for
    /// display, so a Pitch of 0.25 shows as 250.
    /// </summary>
    private void InitializeEdits()
    {
      // Dictionary.Add throws on a duplicate key, so the old entries are cleared before the
      // rebuild.
      this.PaintTemplateDictionary.Clear();
      this.PaintTemplateDictionary.Add("PaintSpeed", new PaintTemplateModel((object) this.DefaultPaintTemplate.PaintSpeed, false));
      this.PaintTemplateDictionary.Add("PaintZone", new PaintTemplateModel((object) this.DefaultPaintTemplate.PaintZone, false));
      this.PaintTemplateDictionary.Add("PaintTransportSpeed", new PaintTemplateModel((object) this.DefaultPaintTemplate.PaintTransportSpeed, false));
      this.PaintTemplateDictionary.Add("PaintTransportZone", new PaintTemplateModel((object) this.DefaultPaintTemplate.PaintTransportZone, false));
      this.PaintTemplateDictionary.Add("PaintStartBrushNumber", new PaintTemplateModel((object) this.DefaultPaintTemplate.PaintStartBrushNumber, false));
      this.PaintTemplateDictionary.Add("PaintEndtBrushNumber", new PaintTemplateModel((object) this.DefaultPaintTemplate.PaintEndBrushNumber, false));
      this.PaintTemplateDictionary.Add("ApproachOffset", new PaintTemplateModel((object) this.DefaultPaintTemplate.PaintApproachingOffset, false));
      this.PaintTemplateDictionary.Add("DepartOffset", new PaintTemplateModel((object) this.DefaultPaintTemplate.PaintDepartingOffset, false));
      this.PaintTemplateDictionary.Add("TriggerON", new PaintTemplateModel((object) (this.DefaultPaintTemplate.OffsetTriggerOn * 1000.0), false));
      this.PaintTemplateDictionary.Add("TriggerOFF", new PaintTemplateModel((object) (this.DefaultPaintTemplate.OffsetTriggerOff * 1000.0), false));
      this.PaintTemplateDictionary.Add("OffsetPath", new PaintTemplateModel((object) (this.DefaultPaintTemplate.OffsetPath * 1000.0), false));
      this.PaintTemplateDictionary.Add("Pitch", new PaintTemplateModel((object) (this.DefaultPaintTemplate.Pitch * 1000.0), false));
      this.PaintTemplateDictionary.Add("HoleWidth", new PaintTemplateModel((object) (this.DefaultPaintTemplate.HoleWidth * 1000.0), false));
      this.PaintTemplateDictionary.Add("ReducedFlowBrushNumber", new PaintTemplateModel((object) this.DefaultPaintTemplate.ReducedFlowBrushNumber, false));
      this.PaintTemplateDictionary.Add("ReducedFlowOffset", new PaintTemplateModel((object) (this.DefaultPaintTemplate.ReducedFlowOffset * 1000.0), false));
      this.PaintTemplateDictionary.Add("TurningZone", new PaintTemplateModel((object) this.DefaultPaintTemplate.TurningZone, false));
      this.PaintTemplateDictionary.Add("TurningOffset", new PaintTemplateModel((object) (this.DefaultPaintTemplate.TurningOffset * 1000.0), false));
      this.PaintTemplateDictionary.Add("TurnEdgeOffset", new PaintTemplateModel((object) (this.DefaultPaintTemplate.TurnEdgeOffset * 1000.0), false));
      // The preview image is chosen to follow the initial painting type. The radio-button commands
      // replace it later.
      if (this.DefaultPaintTemplate.PaintingType == PaintingType.StayOn)
      {
        this.PaintTemplateDictionary.Add("PaintingType", new PaintTemplateModel((object) true, false));
        this.PaintingImage = this.GetImageSourceFromBitmap(RibbonImages.RegularPainting);
      }
      else
      {
        this.PaintTemplateDictionary.Add("PaintingType", new PaintTemplateModel((object) false, false));
        this.PaintingImage = this.GetImageSourceFromBitmap(RibbonImages.stayonNew1);
      }
    }

    /// <summary>
    /// Fills the speed and zone choices from the RAPID speeddata and zonedata symbols of the first
    /// paint controller. With no controller, both lists stay empty. It then takes the first
    /// template in the preferences as the one being edited. InitializeEdits needs that template to
    /// be present.
    /// </summary>
    private void InitializeParameters()
    {
      this.SpeedValues = new ObservableCollection<string>();
      this.ZoneValues = new ObservableCollection<string>();
      PaintController paintController = PaintStation.Instance.Controllers.FirstOrDefault<PaintController>();
      if (paintController != null)
      {
        Helper.GetRapidSymbols("speeddata", paintController.Irc5Controller).Where<string>((Func<string, bool>) (speed => !this.SpeedValues.Contains(speed))).ToList<string>().ForEach((Action<string>) (speed => this.SpeedValues.Add(speed)));
        Helper.GetRapidSymbols("zonedata", paintController.Irc5Controller).Where<string>((Func<string, bool>) (zone => !this.ZoneValues.Contains(zone))).ToList<string>().ForEach((Action<string>) (zone => this.ZoneValues.Add(zone)));
      }
      this.DefaultPaintTemplate = PaintStation.Instance.PpPreferences.Templates.PaintTemplatesList.FirstOrDefault<PaintTemplate>();
      this.PaintTemplateDictionary = new Dictionary<string, PaintTemplateModel>();
      this.InitializeEdits();
    }

    /// <summary>
    /// Only swaps the preview image and leaves the PaintingType entry unchanged.
    /// </summary>
    private void RbRegPaintingChecked()
    {
      this.PaintingImage = this.GetImageSourceFromBitmap(RibbonImages.RegularPainting);
    }

    private void RbStayOnChecked()
    {
      this.PaintingImage = this.GetImageSourceFromBitmap(RibbonImages.stayonNew1);
    }

    /// <summary>
    /// Assigns each SelectedItem in place instead of rebuilding the dictionary, so the existing
    /// entry objects stay the same. Each assignment marks its entry dirty, and Cancel then clears
    /// those flags.
    /// </summary>
    private void ResetTemplateValues()
    {
      this.PaintTemplateDictionary["PaintSpeed"].SelectedItem = (object) this.DefaultPaintTemplate.PaintSpeed;
      this.PaintTemplateDictionary["PaintZone"].SelectedItem = (object) this.DefaultPaintTemplate.PaintZone;
      this.PaintTemplateDictionary["PaintTransportSpeed"].SelectedItem = (object) this.DefaultPaintTemplate.PaintTransportSpeed;
      this.PaintTemplateDictionary["PaintTransportZone"].SelectedItem = (object) this.DefaultPaintTemplate.PaintTransportZone;
      this.PaintTemplateDictionary["PaintStartBrushNumber"].SelectedItem = (object) this.DefaultPaintTemplate.PaintStartBrushNumber;
      this.PaintTemplateDictionary["PaintEndtBrushNumber"].SelectedItem = (object) this.DefaultPaintTemplate.PaintEndBrushNumber;
      this.PaintTemplateDictionary["ApproachOffset"].SelectedItem = (object) this.DefaultPaintTemplate.PaintApproachingOffset;
      this.PaintTemplateDictionary["DepartOffset"].SelectedItem = (object) this.DefaultPaintTemplate.PaintDepartingOffset;
      this.PaintTemplateDictionary["TriggerON"].SelectedItem = (object) (this.DefaultPaintTemplate.OffsetTriggerOn * 1000.0);
      this.PaintTemplateDictionary["TriggerOFF"].SelectedItem = (object) (this.DefaultPaintTemplate.OffsetTriggerOff * 1000.0);
      this.PaintTemplateDictionary["OffsetPath"].SelectedItem = (object) (this.DefaultPaintTemplate.OffsetPath * 1000.0);
      this.PaintTemplateDictionary["Pitch"].SelectedItem = (object) (this.DefaultPaintTemplate.Pitch * 1000.0);
      this.PaintTemplateDictionary["HoleWidth"].SelectedItem = (object) (this.DefaultPaintTemplate.HoleWidth * 1000.0);
      this.PaintTemplateDictionary["ReducedFlowBrushNumber"].SelectedItem = (object) this.DefaultPaintTemplate.ReducedFlowBrushNumber;
      this.PaintTemplateDictionary["ReducedFlowOffset"].SelectedItem = (object) (this.DefaultPaintTemplate.ReducedFlowOffset * 1000.0);
      this.PaintTemplateDictionary["TurningZone"].SelectedItem = (object) this.DefaultPaintTemplate.TurningZone;
      this.PaintTemplateDictionary["TurningOffset"].SelectedItem = (object) (this.DefaultPaintTemplate.TurningOffset * 1000.0);
      this.PaintTemplateDictionary["TurnEdgeOffset"].SelectedItem = (object) (this.DefaultPaintTemplate.TurnEdgeOffset * 1000.0);
      if (this.DefaultPaintTemplate.PaintingType == PaintingType.StayOn)
        this.PaintTemplateDictionary["PaintingType"].SelectedItem = (object) true;
      else
        this.PaintTemplateDictionary["PaintingType"].SelectedItem = (object) false;
    }

    private void SetIsDirtyToFalse()
    {
      // ToList copies the key/value pairs so that ForEach can be used. The values are references
      // to the stored entries, so setting IsDirty changes the entries in the dictionary.
      this.PaintTemplateDictionary.ToList<KeyValuePair<string, PaintTemplateModel>>().ForEach((Action<KeyValuePair<string, PaintTemplateModel>>) (c => c.Value.IsDirty = false));
    }
  }
}
