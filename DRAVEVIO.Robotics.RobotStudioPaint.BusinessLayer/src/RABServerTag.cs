/*
 * Tags that read and write RAPID variables on a connected virtual controller. The common base
 * defers creation until the controller is connected. RapidVariable parses a
 * "Rapid.task.module.variable" path, takes a shared RapidData object from the server's
 * reference-counted cache, copies its value, turning arrays into DataNode lists, and then follows
 * the controller's ValueChanged event. Writes run off the calling thread under a lock on the
 * server, request mastership before writing and release it afterwards in Auto mode only. Disposal
 * unsubscribes and returns the cache reference.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using DRAVEVIO.Robotics.Controllers;
using DRAVEVIO.Robotics.Controllers.ConfigurationDomain;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.Controllers.ExtensionMethods;
using DRAVEVIO.Robotics.Controllers.IOSystemDomain;
using DRAVEVIO.Robotics.Controllers.RapidDomain;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudioPaint.DataAccessLayer;
namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    /// <summary>
    /// An abstract class that is extended by RAB variables
    /// </summary>
    internal abstract class RABServerTag : ServerTagBase
    {
        internal RABServer _server;
        private bool disposed = false;

        /// <summary>
        /// Called by CreateTag once the controller is connected, to attach the tag to its
        /// controller data.
        /// </summary>
        protected abstract void OnCreateTag();

        public RABServerTag(string name, RABServer server)
            : base(name, server)
        {
            _server = server;
        }

        public override string ToString()
        {
            if (Value != null)
            {
                // RAPID strings show as their plain text; a null value shows as "(null)".
                if (Value is DRAVEVIO.Robotics.Controllers.RapidDomain.String)
                    return ((DRAVEVIO.Robotics.Controllers.RapidDomain.String)Value).Value;

                return Value.ToString();
            }
            return "(null)";
        }

        /// <summary>
        /// Attaches now if the controller is online; otherwise, while no value is held yet, hands
        /// CreateTag to the base class's AddCallback instead. Does nothing after disposal.
        /// </summary>
        protected void CreateTag()
        {
            if (disposed)
                return;

            if (_server.paintController.VirtualController.Connected)
            {
                OnCreateTag();
            }
            else
            {
                if (_value == null)
                    base.AddCallback(new Action(CreateTag));
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
    }


    /// <summary>
    /// Implementation of RAPID Variables
    /// </summary>
    internal class RapidVariable : RABServerTag
    {
        private string _taskName;
        private string _moduleName;
        private string _variableName;
        private RapidData _rapidData;
        private bool disposed = false;


        internal RapidVariable(RABServer server, string tagName)
            : base(tagName, server)
        {
            // With at least four dot-separated parts the second to fourth become task, module and
            // variable, so "Rapid.T1.M1.x" gives T1, M1 and x; extra parts are ignored and shorter
            // paths leave all three null.
            string[] components = tagName.Split('.');
            if (components.Length >= 4)
            {
                _taskName = components[1];
                _moduleName = components[2];
                _variableName = components[3];
            }

            // Runs in the constructor, so a connected controller is queried while the tag is being
            // built.
            CreateTag();
        }

        public override string Unit
        {
            get
            {
                return "N/A";
            }
        }

        public override TagQuality Quality
        {
            get
            {
                // Good only while data was found and the controller is connected; a missing symbol
                // leaves _rapidData null and the tag Unavailable.
                if (_rapidData != null && _server.paintController.VirtualController != null && _server.paintController.VirtualController.Connected)
                {
                    return TagQuality.Good;
                }
                else
                    return TagQuality.Unavailable;
            }
        }

        public override Object Value
        {
            get
            {
                return _value;
            }
            set
            {
                // Writes are queued, so the getter keeps returning the old value until the
                // controller reports the change.
                SetValue(value);
            }
        }

        public override TagType Type
        {
            get
            {
                // Bool maps to Digital, Num and Dnum to Analog; arrays, strings and records are
                // Unknown.
                if (_rapidData == null || _rapidData.Value == null)
                    return TagType.Unknown;

                if (_rapidData.Value is DRAVEVIO.Robotics.Controllers.RapidDomain.Bool)
                    return TagType.Digital;

                if (_rapidData.Value is DRAVEVIO.Robotics.Controllers.RapidDomain.Num || _rapidData.Value is DRAVEVIO.Robotics.Controllers.RapidDomain.Dnum)
                    return TagType.Analog;

                return TagType.Unknown;
            }
        }

        private void CreateRapidData()
        {
            DateTime time = DateTime.Now;

            try
            {
                // Locking this and checking for null mean data is fetched once even if CreateTag
                // runs again.
                lock (this)
                {
                    if (_rapidData == null)
                    {
                        // Adds one use to the shared cache entry; Dispose gives it back only when
                        // this returned data. The timer is reset after logging, so the last debug
                        // line covers only the value copy.
                        _rapidData = _server.GetRapidData(_taskName, _moduleName, _variableName);
                        Helper.OutputLogDebug("RapidVariable", (DateTime.Now.Subtract(time).TotalMilliseconds) + "msTime to GetRapidData " + Name); time = DateTime.Now;

                        if (_rapidData != null)
                        {
                            if (_rapidData.IsArray)
                            {
                                _value = CreateArray(_rapidData);
                            }
                            else
                            {
                                _value = _rapidData.Value;
                            }

                            // Subscribed after the first copy, so later changes replace _value and
                            // raise FireDataChanged.
                            _rapidData.ValueChanged += m_RapidData_ValueChanged; 
                        }
                    }
                }
            }
            catch (RapidSymbolNotFoundException)
            {
                Helper.OutputLog(LogMessageSeverity.Error, _server.paintController.VirtualController.Name, string.Format("Rapid symbol named {0} was not found in module {1} and task {2}", _variableName, _moduleName, _taskName));
            }
            catch (RapidTaskNotFoundException)
            {
                Helper.OutputLog(LogMessageSeverity.Error, _server.paintController.VirtualController.Name, string.Format("Rapid task named {0} was not found", _taskName));
            }
            catch (RapidModuleNotFoundException)
            {
                Helper.OutputLog(LogMessageSeverity.Error, _server.paintController.VirtualController.Name, string.Format("Rapid Module named {0} was not found in task {1}\nUnable to setup signal named {2}", _moduleName, _taskName, _variableName));
            }
            catch (Exception e)
            {
                Helper.ErrorLog(e);
            }
            
            Helper.OutputLogDebug("RapidVariable", (DateTime.Now.Subtract(time).TotalMilliseconds) + "msTime in CreateRapidData " + Name);           
        }

        /// <summary>
        /// Returns a List&lt;IDataNode&gt;, or null when the value is not ArrayData or conversion
        /// throws. The first element decides the layout: a UserDefined record makes each element a
        /// node whose children are the record's field values, and a two-dimensional record array is
        /// flattened row by row, so a 2x3 array gives six nodes in order [0,0], [0,1], [0,2], [1,0]
        /// and so on.
        /// </summary>
        private object CreateArray(RapidData rapidData)
        {
            try
            {
                ArrayData array = rapidData.Value as ArrayData;
                if (array != null)
                {
                    // Always prefer array mode configuration  
                    array.Mode = ArrayModes.Configuration;
                    List<IDataNode> list = new List<IDataNode>();
                    if ((array.Rank == 2 ? array[0, 0] : array[0]) is UserDefined)
                    {
                        if (array.Rank == 1)
                        {
                            for (int i = 0; i < array.Length; i++)
                            {
                                IRapidData data = array[i];

                                if (data is UserDefined)
                                {
                                    DRAVEVIO.Robotics.Controllers.RapidDomain.DataNode node = data.ToStructure();
                                    List<IDataNode> childList = new List<IDataNode>();
                                    // Null children give a node with an empty child list.
                                    if (node.Children != null)
                                    {
                                        foreach (var ch in node.Children)
                                        {
                                            childList.Add(new DataNode(ch.Value));
                                        }
                                    }

                                    list.Add(new DataNode(data, childList));
                                }
                            }
                        }
                        else if (array.Rank == 2)
                        {
                            for (int i = 0; i < array.GetLength(0); i++)
                            {
                                for (int j = 0; j < array.GetLength(1); j++)
                                {
                                    IRapidData data = array[i, j];

                                    if (data is UserDefined)
                                    {
                                        DRAVEVIO.Robotics.Controllers.RapidDomain.DataNode node = data.ToStructure();
                                        List<IDataNode> childList = new List<IDataNode>();
                                        if (node.Children != null)
                                        {
                                            foreach (var ch in node.Children)
                                            {
                                                childList.Add(new DataNode(ch.Value));
                                            }
                                        }
                                        list.Add(new DataNode(data, childList));
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Plain element types give one node per element for one dimension and one
                        // node per row for two.
                        if (array.Rank == 1)
                        {
                            for (int i = 0; i < array.GetLength(0); i++)
                            {
                                list.Add(new DataNode(array[i]));
                            }
                        }
                        else if (array.Rank == 2)
                        {
                            for (int i = 0; i < array.GetLength(0); i++)
                            {
                                List<IDataNode> arraylist = new List<IDataNode>();
                                for (int j = 0; j < array.GetLength(1); j++)
                                {
                                    arraylist.Add(new DataNode(array[i, j]));
                                }
                                // Each row node is labelled with the first element of its own row,
                                // and arrays with more than two dimensions produce an empty
                                // list.
                                list.Add(new DataNode(array[i, 0], arraylist));
                            }
                        }
                    }

                    return list;
                }
            }
            catch (Exception ex)
            {
                Helper.OutputLog(LogMessageSeverity.Error, _server.paintController.VirtualController.Name, string.Format("Failed to create array named: {0}", rapidData.Name));
                Helper.ErrorLog(ex);
            }

            return null;
        }

        /// <summary>
        /// Rebuilds _value the same way CreateRapidData does, then notifies listeners.
        /// </summary>
        private void m_RapidData_ValueChanged(object sender, DataValueChangedEventArgs e)
        {
            try
            {
                RapidData tag = sender as RapidData;
                if (tag != null)
                {
                    if (tag.IsArray)
                    {
                        _value = CreateArray(tag);
                    }
                    else
                    {
                        _value = tag.Value;
                    }
                }
                else
                    _value = tag.Value;
                FireDataChanged();
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }



        /// <summary>
        /// Most setters are threaded. In the case of rapid it is important that the 
        /// network latancy or controller delays do not block the RunSequence
        /// </summary>
        /// <param name="value"></param>
        private void SetValue(object value)
        {
            // The caller returns at once; the write runs on a pool thread and its errors are only
            // logged.
            ThreadPool.QueueUserWorkItem(new WaitCallback(
                delegate(object obj)
                {
                    // Locking the server serializes writes from all RapidVariables of this server
                    // with each other and with tag creation in AddTag.
                    lock (_server)
                    {
                        try
                        {
                            object currentValue = Value;
                            SetVal(value);
                        }
                        catch (RapidDataFormatException e)
                        {
                            Helper.ErrorLog(e);
                        }
                        catch (GenericControllerException e)
                        {
                            Helper.ErrorLog(e);
                        }
                        catch (Exception e)
                        {
                            Helper.ErrorLog(e);
                        }
                        finally
                        {
                            // Always release Mastership Lock after Set Operation
                            if (_server.paintController.VirtualController.OperatingMode == ControllerOperatingMode.Auto)
                            {
                                _server.paintController.ControllerMastership.ReleaseMaster();
                            }
                            else
                            {
                                // Outside Auto mode mastership is kept and only an information
                                // message is logged.
                                Helper.OutputLog(LogMessageSeverity.Information, _server.paintController.Name,
                                    string.Format("RAPID mastership was not release because controller is not in Auto (Mode=={0})", _server.paintController.VirtualController.OperatingMode));
                            }
                        }
                    }
                }
                ));
        }

        /// <summary>
        /// Writes the value to the RAPID data (a RAPID value as is, anything else as its literal text) under RAPID mastership
        /// </summary>
        private void SetVal(object value)
        {
            // Mastership is requested before each write and released by the caller's finally
            // block. A non-RAPID value is sent as invariant-culture text, so 1.5 becomes "1.5"
            // under any locale. If no data was found, _rapidData is null and the write throws,
            // which the caller logs.
            _server.paintController.ControllerMastership.RequestMaster();
            if (value is IRapidData data)
                _rapidData.Value = data;
            else
                _rapidData.StringValue = Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
        }

        public override void SetValueNoChangeLogEntry(object value)
        {
            // Same write path as the Value setter but started as a Task, with every exception
            // logged alike.
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                lock (_server)
                {
                    try
                    {
                        SetVal(value);
                    }
                    catch (Exception e)
                    {
                        Helper.ErrorLog(e);
                    }
                    finally
                    {
                        // Always release Mastership Lock after Set Operation
                        if (_server.paintController.VirtualController.OperatingMode == ControllerOperatingMode.Auto)
                        {
                            _server.paintController.ControllerMastership.ReleaseMaster();
                        }
                        else
                        {
                            Helper.OutputLog(LogMessageSeverity.Information, _server.paintController.Name,
                                string.Format("RAPID mastership was not release because controller is not in Auto (Mode=={0})", _server.paintController.VirtualController.OperatingMode));
                        }
                    }
                }
            });
        }

        protected override void OnCreateTag()
        {
            CreateRapidData();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                // Only a tag that obtained data holds a cache reference, so only then is one
                // returned; this keeps each GetRapidData matched by one RemoveRapidData.
                if (_rapidData != null)
                {
                    _rapidData.ValueChanged -= m_RapidData_ValueChanged;
                    _server.RemoveRapidData(_taskName, _moduleName, _variableName);
                    _rapidData = null;
                }
            }
            disposed = true;
            base.Dispose(disposing);
        }

    }
}
