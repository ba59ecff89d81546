/*
 * Represents one file in a checkable transfer tree, carrying its name, comparison result, change
 * type, warning state and owning paint controller. CompareVisibility decides whether a compare
 * action is shown. It relies on GetFilePathsForComparison, which picks a cache path and a home
 * path from the node's Header text, and the action appears only when both files exist on disk.
 * Setting ChangeType, ShowWarning or WarningText raises property change notification so bound
 * views refresh.
 */
using System.IO;
using System.Windows;
using DRAVEVIO.Robotics.RobotStudio.UI;
using System;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI.Transfer
{
  public class TransferElement : WpfCheckedTreeNode
  {
    private string changeType;

    public string FileName   { get; set; }
    public BusinessLayer.FileComparisonResult ComparisonResult { get; set; }
    public Visibility CompareVisibility
    {
      get
      {
        // Hidden rather than Collapsed keeps the layout space reserved in WPF. An unchecked or
        // indeterminate (null) node stays hidden.
        var visibility = Visibility.Hidden;
        if (IsChecked.HasValue)
        {
          // ChangeType must equal "EDIT" exactly, case included, and controller nodes never show
          // the compare action.
          if (IsChecked.Value && ChangeType == "EDIT" && IsFileExistsInHomeAndCache() && IsControllerNode == false)
          {
            visibility = Visibility.Visible;
          }
        }
        return visibility;
      }
    }

    private bool IsFileExistsInHomeAndCache()
    {
      String path1, path2;
      GetFilePathsForComparison(out path1, out path2);
      return File.Exists(path1) && File.Exists(path2);
    }

    /// <summary>
    /// Chooses the directory pair by matching Header text against localized resource strings.
    /// Module and index files use the controller's cache and programs directories, alias files use
    /// the paint mappings' cache and home paths, and brush files use the active brush device's
    /// paths. path1 is always the cache side. If no header matches, both stay empty, so File.Exists
    /// fails and compare stays hidden.
    /// </summary>
    public void GetFilePathsForComparison(out string path1, out string path2)
    {
      path1 = String.Empty;
      path2 = String.Empty;
      if (Header.Text.Equals(ResManager.GetString("HEADER_MODULE_FILES")))
      {
        path1 = Path.Combine(Controller.CacheProgramsDirectory, this.FileName);
        path2 = Path.Combine(Controller.ProgramsDirectory, this.FileName);
      }
      if (Header.Text.Equals(ResManager.GetString("HEADER_INDEX_FILES")))
      {
        path1 = Path.Combine(Controller.CacheProgramsDirectory, this.FileName);
        path2 = Path.Combine(Controller.ProgramsDirectory, this.FileName);
        return;
      }
      if (Header.Text.Equals(ResManager.GetString("HEADER_ALIAS_FILES")))
      {
        path1 = Path.Combine(Controller.PaintMappings.CachePath, this.FileName);
        path2 = Path.Combine(Controller.PaintMappings.HomePath, this.FileName);
        return;
      }
      if (Header.Text.Equals(ResManager.GetString("HEADER_BRUSH_FILES")))
      {
        path1 = Path.Combine(Controller.IPS.ActiveBrushDevice.CachePath, this.FileName);
        path2 = Path.Combine(Controller.IPS.ActiveBrushDevice.HomePath, this.FileName);
      } 
    }

    public string ChangeType
    {
      get { return changeType; }
      set
      {
        changeType = value;
        OnPropertyChanged("ChangeType");
      }
    }

    public string WarningImageSource
    {
      get
      {
        return "pack://application:,,,/DRAVEVIO.Robotics.RobotStudioPaint.UI;component/Resources/Warning.png";
      }
    }

    public bool IsControllerNode { get; set; }

    private bool _showWarning;
    public bool ShowWarning
    {
      get
      {
        return _showWarning;
      }

      set
      {
        _showWarning = value;
        OnPropertyChanged("ShowWarning");
      }
    }

    private string _warningText;
    public string WarningText
    {
      get
      {
        return _warningText;
      }

      set
      {
        _warningText = value;
        OnPropertyChanged("WarningText");
      }
    }

    public BusinessLayer.PaintController Controller { get; set; }
  }
}
