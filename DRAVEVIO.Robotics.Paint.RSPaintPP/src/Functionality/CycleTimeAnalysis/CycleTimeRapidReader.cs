/*
 * Reads cycle time arrays from the cycinfo module of task T_ROB1 on a controller and keeps them in
 * one shared station report. That report holds one entry per controller, each with a current
 * record list and a list of past record lists. A RapidReportReader must first be constructed with
 * a controller, which registers that controller's entry. Later UpdateCycleTimeReport calls read
 * the LastCycReport array into that entry and skip a past report that is already stored. Station
 * reports can be deep-copied, gathered in a collection keyed by report name that hands out names
 * such as Report3, and written to or read from XML text or files.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;

using DRAVEVIO.Robotics.Controllers;
using DRAVEVIO.Robotics.Controllers.RapidDomain;
using DRAVEVIO.Robotics.RobotStudio;

using DRAVEVIO.Robotics.RobotStudio.Environment;



namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.CycleTimeAnalysis
{
    /// <summary>
    /// Collection class for storing multiple cycle time report
    /// </summary>
    [XmlRoot("CycleTimeStationReportCollection")]
    public class CycleTimeStationReportCollection : KeyedCollection<string, CycleTimeStationReport>
    {
        /// <summary>
        /// Prefix for generated report names; GetNewReportName also uses its letters as the
        /// character set it strips from existing names.
        /// </summary>
        private readonly string _repName;

        /// <summary>
        /// Determines report key for the specific robot collection
        /// </summary>
        /// <returns></returns>
        protected override string GetKeyForItem(CycleTimeStationReport item)
        {
            // The report name is the lookup key, so a name must not change while the report is in
            // the collection; RenameReport removes the report and inserts it again for that
            // reason.
            return (item.Name);
        }

        public CycleTimeStationReportCollection()
        {
            _repName = "Report";
        }

        /// <summary>
        /// return report by name
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        internal CycleTimeStationReport GetCycleReportByName(string name)
        {
            // Checking first gives null for a missing name instead of the KeyNotFoundException the
            // indexer would throw.
            if (Contains(name))
            {
                return this[name];
            }
            return null;
        }

        /// <summary>
        /// rename report in the current station
        /// </summary>
        /// <param name="oldName"></param>
        /// <param name="newName"></param>
        /// <returns></returns>
        internal bool RenameReport(string oldName, string newName)
        {
            // Fails when the old name is absent or the new name is already taken, so keys stay
            // unique.
            if (Contains(oldName) && !Contains(newName))
            {
                CycleTimeStationReport cTJ;
                cTJ = this[oldName];
                
                int pos = 0;
                // Removing before renaming keeps the internal key lookup in step, because Insert
                // takes the key from the new Name. The report always goes back at position 0, so a
                // renamed report moves to the front. The Name setter ignores an empty newName, so
                // the report then returns under its old name.
                this.Remove(oldName);
                cTJ.Name = newName;
                this.Insert(pos, cTJ);

                return true;
            }
            return false;
        }

        /// <summary>
        /// Determines new report name for the station
        /// </summary>
        /// <returns></returns>
        internal string GetNewReportName()
        {
            // get the maximums number
            int maxTaskNumber = -1;
            // Only names made of the prefix followed by digits count; other names fail to parse
            // and are skipped.
            foreach (CycleTimeStationReport tempReport in this)
            {
                try
                {
                    string reportname = tempReport.Name;
                    // TrimStart removes any leading characters from the set R, e, p, o, t, not the
                    // exact prefix: 'Report12' gives '12', while 'Report' gives an empty string
                    // and 'Test3' stays whole, and both of those throw FormatException below.
                    string reportnum = reportname.TrimStart(this._repName.ToCharArray());
                    int curTaskNum = Int32.Parse(reportnum);
                    if (maxTaskNumber < curTaskNum)
                    {
                        maxTaskNumber = curTaskNum;
                    }
                }
                catch (FormatException) { }
            }

            // Example: reports Report2 and Report7 give 7, so Report8 is returned; an empty
            // collection, or one with no numbered names, returns Report1.
            if (maxTaskNumber == -1)
            {
                return _repName + 1;
            }
            else
            {
                return _repName + (maxTaskNumber + 1).ToString();
            }
        }
    }

    #region define Data format
    /// <summary>
    /// Single unit report of the system
    /// </summary>
    [Serializable]
    public class Record
    {
        /// <summary>
        /// Displays Tag addin robot program, the name of the reported time
        /// </summary>
        [XmlElement("Tag")]
        public string Tag
        {
            get
            {
                return strTag;
            }
            set
            {
                strTag = value;
            }
        }

        /// <summary>
        /// Display the routine name anded the line of code extected that routine
        /// </summary>
        [XmlElement("Infomation")]
        public string Info
        {
            get
            {
                return strInfo;
            }
            set
            {
                strInfo = value;
            }
        }

        /// <summary>
        /// The time when the activities began
        /// </summary>
        [XmlElement("StartTime")]
        public string StartTime
        {
            get
            {
                return strStart;
            }
            set
            {
                strStart = value;
            }
        }

        /// <summary>
        /// Time Duration for the specific activities 
        /// </summary>
        [XmlElement("Duration")]
        public double Duration
        {
            get
            {
                return doubleDuration;
            }
            set
            {
                doubleDuration = value;
            }
        }

        #region private properties
        private string strTag;
        private string strInfo;
        private string strStart;
        private double doubleDuration;

        /// <summary>
        /// Fills a record from one RAPID array item; because this is internal, XmlSerializer uses
        /// the public parameterless constructor below instead.
        /// </summary>
        internal Record(string stTag, string stInfo, 
            string stStart, double dDuration)
        {
            strTag = stTag;
            strInfo = stInfo;
            strStart = stStart;
            doubleDuration = dDuration;
        }
        #endregion
        /// <summary>
        /// Single Record constructor
        /// </summary>
        public Record()
        {
            // Empty strings rather than null, so default records still have text values when
            // CompareReport compares fields.
            strTag = "";
            strInfo = "";
            strStart = "";
            doubleDuration = 0.0;
        }
    }

    /// <summary>
    /// class cTReport represent all cylce time 
    /// reporting for the current robot
    /// </summary>
    public class Report
    {
        /// <summary>
        /// Fixed-size array; its length is the report's record count, which CompareReport checks
        /// first.
        /// </summary>
        private Record[] recordCollection;

        [XmlArray("Report")]
        public Record[] RecordCollection
        {
            get
            {
                return recordCollection;
            }
            set
            {
                recordCollection = value;
            }
        }

        public Report()
        {
            // Fifteen empty records by default; XmlSerializer also calls this constructor, then
            // assigns the deserialized array through RecordCollection.
            recordCollection = new Record[15];

            for (int i = 0; i < 15; i++)
            {
                recordCollection[i] = new Record();
            }
        }
        public Report(int recordNo)
        {
            // The RAPID readers size this from MAX_CR_ENTRIES; each slot gets an empty Record, so
            // a slot not yet filled holds a record rather than null.
            recordCollection = new Record[recordNo];

            for (int i = 0; i < recordNo; i++)
            {
                recordCollection[i] = new Record();
            }
        }
        /// <summary>
        /// No bounds handling beyond the array's own; an index at or past Length throws
        /// IndexOutOfRangeException.
        /// </summary>
        public Record this[int index]
        {
            get
            {
                return recordCollection[index];
            }
            set
            {
                recordCollection[index] = value;
            }
        }

        public int Length
        {
            get
            {
                return this.RecordCollection.Length;
            }
        }
    }

    /// <summary>
    /// Class CycleTimeSystemReport makes report structure for a robot
    /// This structure will be put into a list and serialize to a xml file
    /// It holds the current report and the list of last reports
    /// of one controller.
    /// </summary>
    [Serializable]
    public sealed class CycleTimeSystemReport
    {
        #region Norminal Properties Set

        /// <summary>
        /// Holds Controller.SystemName; ContainReportsCollection and GetReportsCollection look
        /// entries up by this exact text.
        /// </summary>
        private string controllerName;

        /// <summary>
        /// Controller Id property is the ID of a robot,
        /// This object will use Robot ID to look up its
        /// robot program structure for CycleInformations 
        /// </summary>
        [XmlAttribute("SystemName")]
        public string ControllerName
        {
            get
            {
                return controllerName;
            }
            set
            {
                controllerName = value;
            }
        }

        /// <summary>
        /// For the current cyclc Time informations, it will 
        /// given by expriment with Rapid data
        /// </summary>
        [NonSerialized]
        private Report currentReport;

        /// <summary>
        /// definition of <see cref="CurrentReport"/>
        /// </summary>
        [XmlElement("CurrentReport")]
        public Report CurrentReport
        {
            // [NonSerialized] only concerns binary serialization; XmlSerializer still writes and
            // reads this value through the public property as the CurrentReport element.
            get
            {
                return currentReport;
            }
            set
            {
                currentReport = value;
            }
        }


        /// <summary>
        /// List of all information from robot program
        /// </summary>
        private List<Report> lastReportCollection;
        /// <summary>
        /// List of all information from robot program return to objet
        /// </summary>
        [XmlArray()]
        public List<Report> LastReport
        {
            // Past reports in the order they were read; ReadLastCycleReport appends only reports
            // that are not already in the list.
            get
            {
                return lastReportCollection;
            }
            set
            {
                lastReportCollection = value;
            }
        }
        #endregion

        #region Default Constructor
        /// <summary>
        /// Both report fields stay null until deserialization sets them, so an instance that is
        /// never filled has a null LastReport, which the RAPID readers test for.
        /// </summary>
        public CycleTimeSystemReport()
        {
            // Needed for xml serializing
        }
        /// <summary>
        /// Starts with a fifteen-record empty current report and no past reports, named after the
        /// controller's system name.
        /// </summary>
        public CycleTimeSystemReport(Controller controller)
        {
            this.currentReport = new Report();
            this.lastReportCollection = new List<Report>();
            this.controllerName = controller.SystemName;
        }
        public CycleTimeSystemReport(string controllerName)
        {
            this.currentReport = new Report();
            this.lastReportCollection = new List<Report>();
            this.controllerName = controllerName;
        }
        /// <summary>
        /// Implement a constructor for
        /// the current class CycleTimeSystemReport
        /// user can define the current report and the last report
        /// collections to this class
        /// </summary>
        /// <param name="systemName"> Define the robot System</param>
        /// <param name="currRep"> Define (Report) of cycle time report</param>
        /// <param name="lastRepCollection"> Define List(cTReport) list of last report</param>
        /// <param name="computerTime"> Define the time of recording</param>
        public CycleTimeSystemReport(string systemName,
            Report currRep, List<Report> lastRepCollection, string computerTime)
        {
            // Stores the given objects themselves, so later changes to currRep or
            // lastRepCollection show in this report.
            this.currentReport = currRep;
            this.lastReportCollection = lastRepCollection;
            this.controllerName = systemName;
        }
        #endregion
    }
    
    /// <summary>
    /// class stControllerReport have constructor
    /// and access controller by ID and Report it's part 
    /// data structure
    /// </summary>  
    [Serializable]
    public sealed class CycleTimeStationReport :ICloneable
    {
        #region Public Properties
        [XmlAttribute("ReportName")]
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                // Null and empty names are ignored and the previous name is kept.
                if (value != null && !value.Equals(string.Empty, StringComparison.InvariantCultureIgnoreCase))
                {
                    _name = value;
                }
            }
        }

        [XmlAttribute("ReportHeading")]
        public string Heading
        {
            get
            {
                // An unset or empty heading reads as Title, so the serialized ReportHeading
                // attribute is never empty.
                if (this._heading == null || this._heading.Equals(string.Empty, StringComparison.InvariantCultureIgnoreCase))
                {
                    return "Title";
                }
                else
                {
                    return this._heading;
                }
            }
            set
            {
                // Empty input is stored as Title.
                this._heading = !(value.Equals(string.Empty, StringComparison.InvariantCultureIgnoreCase) || value == null) ? value : "Title";
            }
        }

        [XmlAttribute("Date")]
        public string ReportDate
        {
            get
            {
                return this.reportDate;
            }
            set
            {
                this.reportDate = value;
            }
        }
        #endregion

        private string _name;
        private string _heading;
        private List<CycleTimeSystemReport> _reports;
        string reportDate;

        /// <summary>
        /// Unsaved report container
        /// </summary>
        internal static CycleTimeStationReport _unsavedReport;

        /// <summary>
        /// Getting or setting CycleTimeReport Collection
        /// </summary>
        public List<CycleTimeSystemReport> Reports
        {
            get
            {
                return _reports;
            }
            set
            {
                if (_reports == null)
                {
                    _reports = new List<CycleTimeSystemReport>();
                }
                _reports = value;
            }
        }

        /// <summary>
        /// check whether it contain the specific controller
        /// </summary>
        /// <param name="controllerName"></param>
        /// <returns></returns>
        internal bool ContainReportsCollection(string controllerName)
        {
            // Linear scan; returns true for any entry whose ControllerName equals the given name
            // exactly, with case counting.
            for (int i = 0; i <= (this.Reports.Count - 1); i++)
            {
                if (this.Reports[i].ControllerName == controllerName)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// get CycleTimeReport data for robot
        /// </summary>
        /// <param name="controllerName"></param>
        /// <returns></returns>
        internal CycleTimeSystemReport GetReportsCollection(string controllerName)
        {
            // Returns the first matching entry, or null if there is none; UpdateCycleTimeReport
            // tests ContainReportsCollection before calling this.
            for (int i = 0; i <= (this.Reports.Count - 1); i++)
            {
                if (this.Reports[i].ControllerName == controllerName)
                {
                    return this.Reports[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Default Constructor of CycleTimeStationReport
        /// </summary>
        public CycleTimeStationReport()
        {
            // Starts with an empty name, an empty controller list and the local creation time as
            // date text; deserialization overwrites the date when the Date attribute is present.
            _name = string.Empty;
            _reports = new List<CycleTimeSystemReport>();
            this.ReportDate = DateTime.Now.ToString();
        }

        /// <summary>
        /// Clone the CycleTimeStationReport to a new object
        /// </summary>
        /// <returns></returns>
        public CycleTimeStationReport Clone()
        {
            // Deep copy by an XML round trip: the copy shares no lists or records with this
            // report, and only members that XmlSerializer writes carry over.
            using (MemoryStream ms = new MemoryStream())
            {

                XmlSerializer serializer = new XmlSerializer(typeof(CycleTimeStationReport));
                serializer.Serialize(ms, this);
                ms.Position = 0;
                return (CycleTimeStationReport)serializer.Deserialize(ms);
            }
        }
        /// <summary>
        /// The ICloneable form returns a shallow copy that shares the Reports list and its entries
        /// with this report, unlike the public Clone above.
        /// </summary>
        object ICloneable.Clone()
        {
            return MemberwiseClone();
        }
    }
    #endregion

    #region CyleTimePersistence

    /// <summary>
    /// This class was responsible for data serializeing
    /// Any report issue, please call the static methode manually
    /// </summary>
    class CycleTimePersistence
    {
        /// <summary>
        /// Serialize IProgramReportcollection to string.
        /// </summary>
        /// <param name="cycletimeReport">RobotProgram information</param>
        /// <returns></returns>
        public static string SerializeCycleTimeReportsCollection(CycleTimeStationReportCollection cycletimeReport)
        {
            // Any serialization failure is caught and returned as an empty string.
            try
            {
                string objectXmlSerialized;
                MemoryStream memoryStream = new MemoryStream();
                XmlSerializer xs = new XmlSerializer(typeof(CycleTimeStationReportCollection));
                // Writes UTF-8 bytes into the memory stream; these are then decoded back into a
                // string.
                XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, System.Text.Encoding.UTF8);
                xs.Serialize(xmlTextWriter, cycletimeReport);
                memoryStream = (MemoryStream)xmlTextWriter.BaseStream;
                objectXmlSerialized = UTF8ByteArrayToString(memoryStream.ToArray());
                memoryStream.Close();
                return objectXmlSerialized;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Deserialize string to IProgramReportCollection.
        /// </summary>
        /// <param name="strObject">RobotProgram informations</param>
        /// <returns></returns>
        public static CycleTimeStationReportCollection DeserializeCycleTimeReportsCollection(string strObject)
        {
            // Returns null on any failure, including malformed XML or text whose root is not this
            // collection.
            try
            {
                XmlSerializer xs = new XmlSerializer(typeof(CycleTimeStationReportCollection));
                MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(strObject));
                XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, System.Text.Encoding.UTF8);
                // DTDs are prohibited and no resolver is set, so input containing a DOCTYPE throws
                // here and the method returns null.
                return xs.Deserialize(XmlReader.Create(memoryStream, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null })) as CycleTimeStationReportCollection;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Saves the cycle time report to file.
        /// </summary>
        /// <param name="cycletimeReport">The cycle time report.</param>
        /// <param name="filePath">The file path.</param>
        /// <returns></returns>
        public static bool SaveCycleTimeReportToFile(CycleTimeStationReport cycletimeReport, string filePath)
        {
            // Opened before the try, so an invalid or inaccessible path throws to the caller
            // instead of returning false; an existing file is overwritten.
            TextWriter tw = new StreamWriter(filePath);
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(CycleTimeStationReport));
                // A serialization error closes the writer and returns false.
                serializer.Serialize(tw, cycletimeReport);
                tw.Close();
                return true;
            }
            catch (Exception)
            {
                tw.Close();
                return false;
            }
        }

        /// <summary>
        /// Loads the cycle time report from file.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns></returns>
        public static CycleTimeStationReport LoadCycleTimeReportFromFile(string filePath)
        {
            TextReader textReader = null;
            CycleTimeStationReport returnValue = null;
            try
            {
                // A missing or unreadable file ends in the general catch and returns null without
                // logging.
                textReader = new StreamReader(filePath);
                XmlSerializer deserializer = new XmlSerializer(typeof(CycleTimeStationReport));
                // Uses the same reader settings as DeserializeCycleTimeReportsCollection, so a
                // DOCTYPE is rejected.
                returnValue = deserializer.Deserialize(XmlReader.Create(textReader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null })) as CycleTimeStationReport;
                textReader.Close();
                return returnValue;

            }
            catch (InvalidOperationException errioe)
            {
                // XmlSerializer reports malformed or mismatched XML as InvalidOperationException;
                // only this case is logged before null is returned.
                PaintAddin.OutputLog(LogMessageSeverity.Error, "Invalid report file : " + errioe.Message);
                textReader.Close();
                return null;
            }
            catch (Exception)
            {
                if (textReader != null)
                {
                    textReader.Close();
                }
                return null;
            }
        }

        /// <summary>
        /// UTF8s the byte array to string.
        /// </summary>
        /// <param name="characters">The characters.</param>
        /// <returns></returns>
        private static string UTF8ByteArrayToString(byte[] characters)
        {
            // A UTF8Encoding made this way does not throw on invalid bytes; it decodes them as
            // replacement characters.
            UTF8Encoding encoding = new UTF8Encoding();
            string constructedString = encoding.GetString(characters);
            return (constructedString);
        }

        /// <summary>
        /// Strings to UTF8s the byte array.
        /// </summary>
        /// <param name="pXmlString">The string.</param>
        /// <returns></returns>
        private static byte[] StringToUTF8ByteArray(string pXmlString)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            byte[] byteArray = encoding.GetBytes(pXmlString);
            return byteArray;
        }
    }

    #endregion
    /// <summary>
    /// Class RapidReportReader will read all report that 
    /// made by robot studio Rapid language, and translate 
    /// it to this class data format.
    /// All methods in this class is static, so user and do
    /// use the method directly.
    /// </summary>
    public class RapidReportReader
    {
        /// <summary>
        ///Used for 'locked' control cycle report output
        /// </summary>
        static object locked = new object();
        /// <summary>
        /// Used for 'readCurrent' control cycle report current output
        /// </summary>
        static object readCurrent = new object();
        /// <summary>
        /// Used for 'readLast' control cycle report last output
        /// </summary>
        static object readLast = new object();
        /// <summary>
        /// The cycle time report instance object
        /// </summary>
        static CycleTimeStationReport ctReport;

        /// <summary>
        /// All instances share the static station report; the first construction creates it and
        /// later instances reuse it.
        /// </summary>
        public RapidReportReader()
        {
            if(ctReport == null ){ ctReport = new CycleTimeStationReport(); }
        }

        /// <summary>
        /// Parse in the controller
        /// </summary>
        /// <param name="virtualController"></param>
        public RapidReportReader(Controller virtualController)
        {
            // Reuses the shared report, then registers this controller if its cycinfo module can
            // be read.
            if (ctReport == null) { ctReport = new CycleTimeStationReport(); }
            this.InitializeCycleTimeReport(virtualController);
        }

        /// <summary>
        /// Null until a RapidReportReader has been constructed; CycleTimeAnalysisReport passes this
        /// object to its view.
        /// </summary>
        public static CycleTimeStationReport CycleReport
        {
            get
            {
                return ctReport; 
            }
        }

        /// <summary>
        /// update the report by controller
        /// </summary>
        public static void UpdateCycleTimeReport(Controller virtualController)
        {
            // Does nothing for a null controller or for one the controller constructor never
            // registered, so construction must come first.
            if (virtualController == null) { return; }
            string systemName = virtualController.SystemName;
            if (ctReport != null && ctReport.ContainReportsCollection(systemName))
            {
                CycleTimeSystemReport refCollection = ctReport.GetReportsCollection(systemName);
                UpdateCycleTimeReport(virtualController, refCollection);
            }
        }

        /// <summary>
        /// Method for initializing the cycle time reports.
        /// </summary>
        private void InitializeCycleTimeReport(Controller virtualController)
        {
            try
            {
                // Task T_ROB1 and module cycinfo are fixed names; any exception, including a
                // missing task, is shown in a message box and not thrown.
                Module module = virtualController.Rapid.GetTask("T_ROB1").GetModule("cycinfo");
                if (module != null)
                {
                    RapidData rapidData = module.GetRapidData("MAX_CR_ENTRIES");
                    // Only a non-empty MAX_CR_ENTRIES registers the controller; a non-numeric
                    // value throws FormatException at the conversion and nothing is added.
                    if (rapidData.StringValue != null && rapidData.StringValue != string.Empty)
                    {
                        int noOfRecords = Convert.ToInt32(rapidData.StringValue);

                        CycleTimeSystemReport reportsCollection = new CycleTimeSystemReport(virtualController);

                        // At most one entry per system name; a second initialization keeps the
                        // existing entry and its past reports.
                        if (!ctReport.ContainReportsCollection(virtualController.SystemName))
                        {
                            ctReport.Reports.Add(reportsCollection);
                        }
                    }
                    rapidData.Dispose();
                    module.Dispose();
                }
            }
            catch (FormatException ex)
            {
                MessageBox.Show(ex.Message, "FormatException", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Method for collecting the last cycle time data
        /// from the virtual controller
        /// </summary>
        private static void UpdateCycleTimeReport(Controller virtualController, CycleTimeSystemReport reportsCollection)
        {
            // Reads the entry count and both report arrays from cycinfo, but fills only the past
            // reports list; a missing task or module throws to the caller.
            int noOfRecords = 0 ;

            RapidData rapidData = virtualController.Rapid.GetTask("T_ROB1").GetModule("cycinfo").GetRapidData("MAX_CR_ENTRIES");
            if (rapidData != null)
            {
                noOfRecords = Convert.ToInt32(rapidData.StringValue);
            }
            RapidData cycReportRapidData = virtualController.Rapid.GetTask("T_ROB1").GetModule("cycinfo").GetRapidData("CurrCycReport");
            RapidData lastCycReportRapidData = virtualController.Rapid.GetTask("T_ROB1").GetModule("cycinfo").GetRapidData("LastCycReport");

            // Needs a positive record count and both arrays; otherwise the entry is left
            // unchanged.
            if (rapidData != null && rapidData.StringValue != "" &&
                noOfRecords > 0 && cycReportRapidData != null && lastCycReportRapidData != null )
            {
                ReadLastCycleReport(reportsCollection, noOfRecords, lastCycReportRapidData);
            }
            lastCycReportRapidData.Dispose();
            cycReportRapidData.Dispose();
            rapidData.Dispose();
        }

        /// <summary>
        /// read current cycle Time from robot program
        /// </summary>
        /// <param name="reportsCollection"></param>
        /// <param name="sizeReport"></param>
        /// <param name="rapidCurrCycReport"></param>
        private static void ReadCurrentCycleReport(CycleTimeSystemReport reportsCollection,
            int sizeReport, RapidData rapidCurrCycReport)
        {
            // Sized by sizeReport, so the report length follows MAX_CR_ENTRIES rather than the
            // default fifteen.
            Report currReport = new Report(sizeReport);
            if (rapidCurrCycReport == null) { return; }
            for (int i = 0; i < sizeReport; i++)
            {
                string strTag;
                // Each array item is a RAPID record: components 0, 1 and 2 are strings for tag,
                // info and start, and component 3 is a num duration; reading past the array's end
                // throws.
                strTag = ((DRAVEVIO.Robotics.Controllers.RapidDomain.String)((DRAVEVIO.Robotics.Controllers.RapidDomain.UserDefined)rapidCurrCycReport.ReadItem(i)).Components[0]).Value;
                string strInfo;
                strInfo = ((DRAVEVIO.Robotics.Controllers.RapidDomain.String)((DRAVEVIO.Robotics.Controllers.RapidDomain.UserDefined)rapidCurrCycReport.ReadItem(i)).Components[1]).Value;
                string strStart;
                strStart = ((DRAVEVIO.Robotics.Controllers.RapidDomain.String)((DRAVEVIO.Robotics.Controllers.RapidDomain.UserDefined)rapidCurrCycReport.ReadItem(i)).Components[2]).Value;
                // A start text with a zeroed date gets today's date in the current culture's short
                // format. TrimStart strips every leading '0' and '-', not just the exact prefix,
                // so '0000-00-00 08:15:30' becomes ' 08:15:30' (the space stops it), and the
                // result is the date followed by that text.
                if (strStart != null && strStart != string.Empty && strStart.StartsWith("0000-00-00"))
                {
                    string currDate = DateTime.Now.Date.ToString("d");
                    strStart = currDate + strStart.TrimStart("0000-00-00".ToCharArray()); //real date and real time of started cycle mix together
                }
                Double doubleDuration;
                doubleDuration = ((DRAVEVIO.Robotics.Controllers.RapidDomain.Num)((DRAVEVIO.Robotics.Controllers.RapidDomain.UserDefined)rapidCurrCycReport.ReadItem(i)).Components[3]).Value;

                Record tempRecord = new Record(strTag, strInfo, strStart, doubleDuration);
                currReport[i] = tempRecord;
            }
            //the current report is learned, now insert into the list
            if (reportsCollection.LastReport != null)
            {
                // The new report replaces the previous current one, but only when the entry has a
                // past reports list.
                reportsCollection.CurrentReport = currReport;
            }
        }

        /// <summary>
        /// read last report of cycle Time from robot program
        /// </summary>
        /// <param name="reportsCollection"></param>
        /// <param name="sizeReport"></param>
        /// <param name="rapidLastCycReport"></param>
        private static void ReadLastCycleReport(CycleTimeSystemReport reportsCollection,
            int sizeReport, RapidData rapidLastCycReport)
        {
            // Stays null until the first record is read, so an early return leaves the entry
            // untouched.
            Report lastReport = null;
            if (rapidLastCycReport == null) { return; }
            for (int i = 0; i < sizeReport; i++)
            {
                string strTag;
                strTag = ((DRAVEVIO.Robotics.Controllers.RapidDomain.String)((DRAVEVIO.Robotics.Controllers.RapidDomain.UserDefined)rapidLastCycReport.ReadItem(i)).Components[0]).Value;
                string strInfo;
                strInfo = ((DRAVEVIO.Robotics.Controllers.RapidDomain.String)((DRAVEVIO.Robotics.Controllers.RapidDomain.UserDefined)rapidLastCycReport.ReadItem(i)).Components[1]).Value;
                string strStart;
                strStart = ((DRAVEVIO.Robotics.Controllers.RapidDomain.String)((DRAVEVIO.Robotics.Controllers.RapidDomain.UserDefined)rapidLastCycReport.ReadItem(i)).Components[2]).Value;
                if (strStart != null && strStart != string.Empty && strStart.StartsWith("0000-00-00"))
                {
                    string currDate = DateTime.Now.Date.ToString("d");
                    // Same date handling as ReadCurrentCycleReport: every leading '0' and '-' is
                    // stripped before today's date is put in front.
                    strStart = currDate + strStart.TrimStart("0000-00-00".ToCharArray()); //real date and real time mix together
                }
                // Only the first record's duration is tested for zero; zero durations in later
                // records are kept in the report.
                Double doubleDuration = ((DRAVEVIO.Robotics.Controllers.RapidDomain.Num)((DRAVEVIO.Robotics.Controllers.RapidDomain.UserDefined)rapidLastCycReport.ReadItem(i)).Components[3]).Value;
                
                // if the double duration == 0.0
                // we do not want any output for the report
                if (i == 0 && doubleDuration == 0) { return; }

                // otherwise, we created the last report for the last record
                if (lastReport == null) { lastReport = new Report(sizeReport); }

                Record tempRecord = new Record(strTag, strInfo, strStart, doubleDuration);
                lastReport[i] = tempRecord;
            }

            // A report equal to one already stored is not added again, so repeated updates without
            // new data on the controller add nothing.
            foreach(Report  tmepReport in reportsCollection.LastReport)
            {
                if (CompareReport(lastReport, tmepReport))
                {
                    // we dismiss the report if they are the same
                    return;
                }
            }

            if (reportsCollection.LastReport != null)
            {
                reportsCollection.LastReport.Add(lastReport);

            }
        }

        /// <summary>
        /// Builds a string with '1' for each matching record pair and '0' otherwise, then returns
        /// true only when it holds a '1' for every record, so both reports must have the same
        /// number of records and all of them must match. Example: two 15-record reports that
        /// differ only in the fourth record give '111011111111111' and return false. Durations are
        /// compared with exact double equality.
        /// </summary>
        internal static bool CompareReport(Report report1, Report report2)
        {
            string result = string.Empty;
            if (report1.Length != report2.Length) { return false; }
            for (int i = 0, length = report1.Length; i < length; i++)
            {
                if (report1[i].Duration == report2[i].Duration
                    && report1[i].Info == report2[i].Info
                    && report1[i].StartTime.Equals(report2[i].StartTime)
                    && report1[i].Tag == report2[i].Tag)
                {
                    result += "1";
                }
                else
                {
                    result += "0";
                }
            }

            if (result == new string('1', report1.Length))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// The cycle time report thread.
        /// </summary>
        /// <param name="repo">The cycle time report.</param>
        /// <param name="size">The number of records.</param>
        /// <param name="dt">The rapid data to read.</param>
        
        public delegate void CycleReportThread(CycleTimeSystemReport repo, int size, RapidData dt);
    }
}
