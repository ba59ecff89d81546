/*
 * Stores each paint workpiece's panels as an XML string in the "PanelInfo" attribute of the
 * station object that the workpiece refers to, and rebuilds a workpiece and its panels from that
 * string. Writing runs top-down through a chain of private writers, each opening one element level
 * and handing the next level to the next writer: SelectedWorkPieces, SelectedMeshedWPs,
 * SelectedMeshedWP, SelectedPanels, then one SelectedPanel per panel with a SelectedSurfaces list
 * of SelectedSurface entries. Reading walks the same string with a forward-only reader. It creates
 * the workpiece on SelectedMeshedWP, a panel on each SelectedPanel and a part reference on each
 * SelectedSurface, so the reader depends on the element order written here.
 */
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// Holds no state; every member is static and works on the workpiece manager's collection and
    /// the active station.
    /// </summary>
    class PanelXmlHelper
    {
        /// <summary>
        /// Serialize the selected paint panel
        /// </summary>
        private static string SaveInXml(PaintWorkpiece workpieceNode)
        {
            // A null workpiece yields an empty string, which the reader treats as having no panel
            // data.
            if (workpieceNode != null)
            {
                //Create a memory stream and serialize the selected paint panel
                MemoryStream outputMemoryStream = new MemoryStream();
                XmlTextWriter xmlTextWriter = new XmlTextWriter(outputMemoryStream, Encoding.UTF8);
                // A failure while writing is logged rather than thrown, and the bytes written up
                // to that point are still turned into the returned string.
                try
                {
                    StartXmlWriter(xmlTextWriter, workpieceNode);
                }
                catch (Exception ex)
                {
                    Helper.ErrorLog(ex);
                }
                outputMemoryStream = (MemoryStream)xmlTextWriter.BaseStream;
                // Closing the writer flushes its buffered output into the stream; a MemoryStream
                // still returns its content from ToArray after being closed, so calling Close
                // before ToArray is valid.
                xmlTextWriter.Close();

                return Helper.UTF8ByteArrayToString(outputMemoryStream.ToArray());
            }
            return string.Empty;
        }

        /// <summary>
        /// Starts the XML Writing by creating the elements
        /// </summary>
        private static void StartXmlWriter(XmlTextWriter xmlTextWriter, PaintWorkpiece workpieceNode)
        {
            xmlTextWriter.WriteStartDocument();
            WriteRootNode(xmlTextWriter, workpieceNode);
        }

        /// <summary>
        /// Creates Root node in the document
        /// </summary>
        private static void WriteRootNode(XmlTextWriter xmlTextWriter, PaintWorkpiece workpieceNode)
        {
            // The root carries a fixed name attribute; the reader never checks it and only reacts
            // to the element names SelectedMeshedWP, SelectedPanel and SelectedSurface.
            xmlTextWriter.WriteStartElement("SelectedWorkPieces");
            xmlTextWriter.WriteAttributeString("name", "Workpieces");
            WriteWorkpiecesCollectionNode(xmlTextWriter, workpieceNode);
            xmlTextWriter.WriteEndElement();
        }

        /// <summary>
        /// Create Workpieces node
        /// </summary>
        private static void WriteWorkpiecesCollectionNode(XmlTextWriter xmlTextWriter, PaintWorkpiece workpieceNode)
        {
            xmlTextWriter.WriteStartElement("SelectedMeshedWPs");
            WriteWorkpieceNode(xmlTextWriter, workpieceNode);
            xmlTextWriter.WriteEndElement();
        }

        /// <summary>
        /// Creates Workpiece node
        /// </summary>
        private static void WriteWorkpieceNode(XmlTextWriter xmlTextWriter, PaintWorkpiece workpieceNode)
        {
            xmlTextWriter.WriteStartElement("SelectedMeshedWP");
            // The reader ignores this name and UniqueId and takes both from the graphic component
            // that the attribute is stored on.
            xmlTextWriter.WriteAttributeString("name", workpieceNode.Name);
            xmlTextWriter.WriteAttributeString("UniqueId", workpieceNode.UniqueId);
            xmlTextWriter.WriteStartElement("SelectedPanels");
            WritePanelNode(xmlTextWriter, workpieceNode);
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteEndElement();
        }

        /// <summary>
        /// Creates Paint panel node
        /// </summary>
        private static void WritePanelNode(XmlTextWriter xmlTextWriter, PaintWorkpiece workpiece)
        {
            // Write Panel node
            foreach (PaintPanel paintPanel in workpiece.PanelRefs)
            {
                // Each panel is written with exactly four attributes; the reader treats an
                // attribute count above three as meaning that UniqueId is present.
                xmlTextWriter.WriteStartElement("SelectedPanel");
                xmlTextWriter.WriteAttributeString("name", paintPanel.Name);
                xmlTextWriter.WriteAttributeString("SelectedFaces", paintPanel.SelectedFaces);
                // The area is written with the invariant number format. The reader tries the
                // invariant format first and then the current culture, for older data.
                xmlTextWriter.WriteAttributeString("PaintPanelArea", paintPanel.PanelArea.ToString(CultureInfo.InvariantCulture));
                xmlTextWriter.WriteAttributeString("UniqueId", paintPanel.UniqueId);
                // SelectedSurfaces is written even for a panel with no parts, so every
                // SelectedPanel gets its own end element, which the reader uses to start a new
                // panel for the next one.
                xmlTextWriter.WriteStartElement("SelectedSurfaces");
                foreach (Part part in paintPanel.PartRefs)
                {
                    xmlTextWriter.WriteStartElement("SelectedSurface");
                    // Both the part name and its unique id are stored because the reader looks up
                    // a part by id first and by name only if the id is not found.
                    xmlTextWriter.WriteAttributeString("name", part.Name);
                    xmlTextWriter.WriteAttributeString("UniqueId", part.UniqueId);
                    xmlTextWriter.WriteEndElement();
                }
                xmlTextWriter.WriteEndElement();
                xmlTextWriter.WriteEndElement();
            }
        }

        /// <summary>
        /// Add panel info as a attribute into the selected workpiece 
        /// </summary>
        public static void AddPanelInfoAsAttributes()
        {
            // Only workpieces whose WorkPieceUniqueId still resolves to an object in the active
            // station are written; the others are skipped.
            foreach (PaintWorkpiece workpiece in WorkPieceManager.Instance.WorkPieceCollection.WorkpieceRefs)
            {
                var graphicalComponent = Station.ActiveStation.GetObjectFromUniqueId(workpiece.WorkPieceUniqueId);
                if (graphicalComponent != null)
                {
                    // Serialize the selected paint panel and save into a string
                    var panelString = SaveInXml(workpiece);
                    // The previous value is removed first, so the attribute ends up holding just
                    // the new serialization.
                    if (graphicalComponent.Attributes.ContainsAttributeKey("PanelInfo"))
                    {
                        graphicalComponent.Attributes.Remove("PanelInfo");
                    }
                    // Add the panel string into the attribute of the paint-panel
                    graphicalComponent.Attributes.Add("PanelInfo", panelString);
                }
            }
        }

        /// <summary>
        /// This method is used to create workpieces node
        /// from the existing PanelInfo data 
        /// </summary>
        public static PaintWorkpiece CreateWorkpieces(GraphicComponent workpiece, bool identifyAsWorkpiece)
        {
            // CreateWorkpieceNode adds this attribute with an empty value before calling here if
            // the attribute is missing.
            var workpieceXMLString = workpiece.Attributes["PanelInfo"].ToString();
            PaintWorkpiece paintWorkpiece = null;
            // Empty data marked as a workpiece yields a workpiece with no panels, built directly
            // from the component's name and unique id; empty data not marked as a workpiece yields
            // null below.
            if (identifyAsWorkpiece && (string.IsNullOrEmpty(workpieceXMLString)))
            {
                CustomProjectObject.RegisterType<PaintWorkpiece>(workpiece.Name);
                paintWorkpiece = new PaintWorkpiece { IdentifyAsWorkpiece = identifyAsWorkpiece };
                paintWorkpiece.SetParent(Station.ActiveStation);
                paintWorkpiece.WorkPieceUniqueId = workpiece.UniqueId;
                paintWorkpiece.Name = workpiece.Name;
                return paintWorkpiece;
            }

            if (String.IsNullOrEmpty(workpieceXMLString))
                return null;
            // The station is used only to look up the workpiece by name when SelectedMeshedWP is
            // read.
            var station = Project.ActiveProject as DRAVEVIO.Robotics.RobotStudio.Stations.Station;

            XmlTextReader xmlTextReader = new
                XmlTextReader(new MemoryStream(Helper.StringToUTF8ByteArray(workpieceXMLString)));
            // With no resolver, the reader does not fetch any external resource that the string
            // refers to.
            xmlTextReader.XmlResolver = null;
            PaintPanel paintPanel = null;
            // bflag is true when the next SelectedPanel must create a new panel; it is cleared
            // once a panel is read and set again at that panel's end element.
            var bflag = true;
            GraphicComponent gComponent = null;
            try
            {
                //Read the XML string containing the paint panel and their session
                while (xmlTextReader.Read())
                {
                    if (xmlTextReader.NodeType == XmlNodeType.Element)
                    {
                        //If WorkpieceNode encountered start populating Workpieces(parent node in Paint panel browser) in the UI
                        if (xmlTextReader.Name == "SelectedMeshedWP")
                        {
                            string workpieceName = workpiece.Name;

                            CustomProjectObject.RegisterType<PaintWorkpiece>(workpieceName);
                            paintWorkpiece = new PaintWorkpiece { Name = workpieceName, IdentifyAsWorkpiece = identifyAsWorkpiece };
                            paintWorkpiece.SetParent(Station.ActiveStation);
                            paintWorkpiece.WorkPieceUniqueId = workpiece.UniqueId;

                            station.GraphicComponents.TryGetGraphicComponent(workpieceName, out gComponent);
                            // If no station component has this name, reading stops and the
                            // workpiece is returned without panels.
                            if (gComponent == null)
                                break;
                        }
                        else if (xmlTextReader.Name == "SelectedPanel") //If PanelNode encountered start populating the panels (child node in workpieces node in Paint Panel browser)
                        {
                            int iAttibuteCount = xmlTextReader.AttributeCount;
                            if (iAttibuteCount > 0)
                            {
                                // With no attributes the reader stays on the element, whose Value
                                // is empty, so the panel gets an empty name.
                                xmlTextReader.MoveToAttribute("name");
                            }
                            string panelName = xmlTextReader.Value;
                            // Create a new panel if a name defined 
                            if (bflag)
                            {
                                // paintWorkpiece is set only by a preceding SelectedMeshedWP,
                                // which the writer always places before any SelectedPanel.
                                paintPanel =
                                    paintWorkpiece.CreatePanel(panelName);
                            }
                            // Set paint panel area
                            xmlTextReader.MoveToAttribute("PaintPanelArea");
                            double dArea;
                            // The area is parsed with the invariant format first and, if that
                            // fails, with the current culture. For example, "1250.5" parses as
                            // 1250.5 in the first step. "1250,5" fails there, because Float allows
                            // no group separators, and becomes 1250.5 in the second step under a
                            // culture with a comma decimal separator. If both steps fail, dArea
                            // stays 0.
                            if (!double.TryParse(xmlTextReader.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out dArea))
                                double.TryParse(xmlTextReader.Value, out dArea);
                            paintPanel.PanelArea = dArea;
                            //Get the face indexes of panel
                            xmlTextReader.MoveToAttribute("SelectedFaces");
                            paintPanel.SelectedFaces = xmlTextReader.Value;

                            // Only data with a fourth attribute carries UniqueId; it is kept as
                            // OldId so that procedure mappings stored against it can later be
                            // moved to the panel's current UniqueId.
                            if (iAttibuteCount > 3)
                            {
                                xmlTextReader.MoveToAttribute("UniqueId");
                                paintPanel.OldId = xmlTextReader.Value;
                            }
                            bflag = false;
                        }
                        else if (xmlTextReader.Name == "SelectedSurface")  //If SelectedSurface node found get all Surface unique Id and match
                        {
                            if (xmlTextReader.AttributeCount > 0)
                            {
                                xmlTextReader.MoveToAttribute("name");
                            }
                            var surfaceName = xmlTextReader.Value;
                            xmlTextReader.MoveToAttribute("UniqueId");
                            var surfaceUniqueId = xmlTextReader.Value;

                            // The part is first looked up by its saved unique id under this
                            // workpiece; if that fails, it is looked up by name among the
                            // workpiece's child instances.
                            GraphicComponent gc = StationHelper.GetObjectByUniqueId(workpiece, surfaceUniqueId).FirstOrDefault() as GraphicComponent;

                            if (gc == null)
                            {
                                gc = workpiece.ChildInstances.FirstOrDefault(x => x.Name == surfaceName);
                            }
                            // Only Part objects become part references, and a surface that appears
                            // before any panel is dropped because paintPanel is still null.
                            if (gc is Part)
                                paintPanel?.AddPartRef(gc as Part);

                        }
                    }
                    else if (xmlTextReader.NodeType == XmlNodeType.EndElement)
                    {
                        if (xmlTextReader.Name == "SelectedPanel")
                            bflag = true;

                    }
                }
            }
            finally
            {
                // The reader is closed even if building the panels throws; the exception itself
                // still reaches the caller.
                xmlTextReader.Close();
            }
            return paintWorkpiece;
        }
    }
}
