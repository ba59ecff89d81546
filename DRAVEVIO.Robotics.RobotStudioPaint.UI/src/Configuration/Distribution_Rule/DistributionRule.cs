/*
 * View-model row for one operation between two controllers, holding a check state for each of the
 * programs, brush and alias folders plus a direct-connection flag per folder. Changing a check
 * state raises PropertyChanged and then ChangeNotify with the matching folder, this row's
 * operation and the new value; DistributionRuleData relays that event. Setting a check state to
 * its current value returns early, so neither event fires.
 */
using System.Windows;
using Dravevio.Robotics.Paint.Io.FileService;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI.Configuration.Distribution_Rule
{
    public class DistributionRule : ViewBase
    {
        /// <summary>
        /// Direct-connection flags start true; their setters raise PropertyChanged only, never
        /// ChangeNotify, so changing them writes no rule.
        /// </summary>
        private bool _programfileconnection = true;
        private bool _brushfileconnection = true;
        private bool _aliasfileconnection = true;
        public event ChangeValueEventHandler ChangeNotify;
        /// <summary>
        /// The selection argument is the new check state: true when the folder was checked, false
        /// when cleared.
        /// </summary>
        public delegate void ChangeValueEventHandler(DistributionRule _data, SpecialFolderId FolderId, Operation operation, bool selection);

        private bool _programfile;
        private bool _brushfile;
        private bool _aliasfile;
        public bool ProgramFile
        {
            get => _programfile;
            set
            {
                if (_programfile == value) 
                    return;

                _programfile = value;
                NotifyPropertyChanged("ProgramFile");
                if (ChangeNotify != null)
                {
                    ChangeNotify(this, SpecialFolderId.Programs, operation, ProgramFile);
                }
            }
        }
        public bool BrushFile
        {
            get => _brushfile;
            set
            {
                if (_brushfile == value) 
                    return;

                _brushfile = value;
                NotifyPropertyChanged("BrushFile");
                if (ChangeNotify != null)
                {
                    ChangeNotify(this, SpecialFolderId.Brush, operation, BrushFile);
                }
            }
        }
        public bool AliasFile
        {
            get => _aliasfile;
            set
            {
                if (_aliasfile == value) 
                    return;

                _aliasfile = value;
                NotifyPropertyChanged("AliasFile");
                if (ChangeNotify != null)
                {
                    ChangeNotify(this, SpecialFolderId.Alias, operation, AliasFile);
                }
            }
        }
        /// <summary>
        /// Display captions read from the resource manager on each access.
        /// </summary>
        public string ProgramsText => ResManager.GetString("PROGRAM_FILE");
        public string BrushesText => ResManager.GetString("BRUSH_FILE");
        public string AliasesText => ResManager.GetString("ALIAS_FILE");

        public bool ProgramDirectConnection
        {
            get => _programfileconnection;
            set
            {
                _programfileconnection = value;
                NotifyPropertyChanged("ProgramDirectConnection");
            }
        }
        public bool BrushDirectConnection
        {
            get => _brushfileconnection;
            set
            {
                _brushfileconnection = value;
                NotifyPropertyChanged("BrushDirectConnection");
            }
        }
        public bool AliasDirectConnection
        {
            get => _aliasfileconnection;
            set
            {
                _aliasfileconnection = value;
                NotifyPropertyChanged("AliasDirectConnection");
            }
        }

        /// <summary>
        /// DistributionRuleData sets this in the object initializer, before any check state
        /// changes, so every ChangeNotify carries the right operation.
        /// </summary>
        private Operation _operation;
        public Operation operation
        {
            get => _operation;
            set
            {
                _operation = value;
                NotifyPropertyChanged("operation");
            }
        }
    }
}
