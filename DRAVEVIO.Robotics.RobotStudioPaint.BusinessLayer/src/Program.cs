/*
 * Models a paint program that holds modules, work objects and libraries, and raises change
 * notifications when its number, spray fan or status flags are set. UpdateStatus sets the warning
 * flag from three sources: a spray fan that is set but not found among the active station's CSV
 * documents, any module in warning, or any library in warning. The warning and removed flags are
 * excluded from XML serialization, and Number is written as an attribute.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Xml.Serialization;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using System.Collections.ObjectModel;
using System.IO;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    public class Program : BaseObject
    {
        private int number;
        private bool isInWarningState;
        private bool isRemoved;
        private string sprayFan;

        /// <summary>
        /// The setter raises the notification on every assignment without comparing to the old
        /// value, so each UpdateStatus call notifies even when nothing changed.
        /// </summary>
        [XmlIgnore]
        public bool IsInWarningState
        {
            get
            {
                return isInWarningState;
            }
            set
            {
                isInWarningState = value;
                OnPropertyChanged("IsInWarningState");
            }
        }

        [XmlAttribute]
        public int Number
        {
            get
            {
                return number;
            }
            set
            {
                number = value;
                OnPropertyChanged("Number");
            }
        }

        public ObservableCollection<Library> Libraries { get; set; }

        public ObservableCollection<ModuleInfo> Modules { get; set; }

        [XmlIgnore]
        public bool IsRemoved
        {
            get { return isRemoved; }
            set
            {
                isRemoved = value;
                OnPropertyChanged("IsRemoved");
            }
        }

        public ObservableCollection<WorkObject> WorkObjects { get; set; }

        public string SprayFan
        {
            get
            {
                return sprayFan;
            }
            set
            {
                sprayFan = value;
                OnPropertyChanged("SprayFan");
            }
        }

        public Program()
        {
            Modules = new ObservableCollection<ModuleInfo>();
            WorkObjects = new ObservableCollection<WorkObject>();
            Libraries = new ObservableCollection<Library>();
        }


        /// <summary>
        /// Like the parameterless constructor, this starts Modules, WorkObjects and Libraries
        /// as empty collections.
        /// </summary>
        public Program(string name)
            : base(name)
        {
            Modules = new ObservableCollection<ModuleInfo>();
            WorkObjects = new ObservableCollection<WorkObject>();
            Libraries = new ObservableCollection<Library>();
        }

        /// <summary>
        /// Finds the first module whose name matches exactly, or null when none does.
        /// </summary>
        public ModuleInfo this[string name]
        {
            get
            {
                return Modules.FirstOrDefault(wp => wp.Name == name);
            }
        }

        /// <summary>
        /// With no active station the list is empty, so any spray fan that is set counts as
        /// missing.
        /// </summary>
        [XmlIgnore]
        private List<string> SprayFansInStation
        {
            get
            {
                if (Station.ActiveStation == null)
                {
                    return new List<string>();
                }

                // Extension match is case-insensitive, so a document named with ".CSV" is also
                // treated as a spray fan.
                var vServices = Station.ActiveStation.Documents.Where(projDoc => string.Equals(Path.GetExtension(projDoc.Name), ".csv", StringComparison.OrdinalIgnoreCase));
                return vServices.Select(projDoc => projDoc.Name).ToList();

            }
        }

        public void UpdateStatus()
        {
            // Example: with SprayFan "fan1.csv" and no document of that name in the station, the
            // result is true whatever the modules say. A null or empty SprayFan skips that test.
            // The name lookup is case-sensitive, unlike the extension test.
            IsInWarningState = (!string.IsNullOrEmpty(SprayFan) && !SprayFansInStation.Contains(SprayFan)) || Modules.Any(mod => mod.IsInWarningState) || Libraries.Any(lib => lib.IsInWarningState);
        }
        /// <summary>
        /// Joins number and name with a comma, e.g. number 3 and name Base give "3,Base".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0},{1}", Number, Name);
        }
    }
}
