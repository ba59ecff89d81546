/*
 * Turns the workpiece → panel → surface selection tree into XML and back, and stores that XML as
 * attributes on the station and its parts. Saving walks NodeWorkpieces.Instance with an
 * XmlTextWriter, either across all workpieces or for one, depending on the node passed to
 * SaveInXml, and writes each surface's name and UniqueId. There are two ways to restore.
 * DeserializeObject fills the SelectedWorkPieces classes, and LoadProcessedWorkpiecesInformation
 * then resolves each workpiece before its surfaces; Load instead streams the XML and matches
 * everything by name. The static loadPanelBases holds the id lookup mode chosen for the first
 * workpiece that has an id, and it is reused for every later lookup until the next
 * LoadProcessedWorkpiecesInformation call sets it back to Undefined.
 */
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Text;
using System.Xml.Serialization;
using System.IO;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData
{
    class PanelSerialization
    {
        #region Saving to XmlFormat

        /// <summary>
        /// These element names equal the XmlRoot, XmlArray and class names of SelectedWorkPieces,
        /// SelectedMeshedWP, SelectedPanel and SelectedSurface, so XML written here deserializes
        /// into those classes; renaming either side breaks loading.
        /// </summary>
        private const string strUniqueIdAttribute = "UniqueId";
        private const string strWorkpieces = "SelectedWorkPieces";
        private const string strWorkpieceCollection = "SelectedMeshedWPs";
        private const string strWorkpiece = "SelectedMeshedWP";
        private const string strPanelCollection = "SelectedPanels";
        private const string strPanel = "SelectedPanel";
        private const string strSurfaceCollection = "SelectedSurfaces";
        private const string strSurface = "SelectedSurface";
        /// <summary>
        /// PERSISTSHAPE keys the station-wide XML of all workpieces; each workpiece component's own
        /// XML is kept under "PanelInfo" by NodeWorkpiece.UpdatePanelInfoAsAttributes.
        /// </summary>
        private const string PERSISTSHAPE = "PersistMesh";
        /// <summary>
        /// Set by SaveInXml and read while writing: null means every workpiece under
        /// NodeWorkpieces.Instance is written, otherwise only this one.
        /// </summary>
        private NodeWorkpiece selectedWorkpiece;


        /// <summary>
        /// Save data as XmlFormatted string
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        internal string SaveInXml(PntPanel node)
        {
            if (node != null)
            {
                // The root node selects all workpieces and a workpiece node selects only itself;
                // any other node type leaves selectedWorkpiece as the previous call on this
                // instance left it.
                if (node is NodeWorkpieces)
                {
                    selectedWorkpiece = null;
                }
                else if (node is NodeWorkpiece)
                {
                    selectedWorkpiece = node as NodeWorkpiece;
                }

                // The writer fills this in-memory stream; the UTF8 encoding here must match the
                // decoding in UTF8ByteArrayToString.
                MemoryStream ms = new MemoryStream();
                XmlTextWriter xmlTextWriter = new XmlTextWriter(ms, Encoding.UTF8);
                try
                {
                    this.StartXmlWriter(strWorkpieces, strWorkpieceCollection, strWorkpiece, strPanelCollection,
                        strPanel, strSurfaceCollection, strSurface, "name", xmlTextWriter);
                }
                catch
                {
                    // Errors are logged and an empty string is returned instead of partial XML.
                    PaintAddin.OutputLog(LogMessageSeverity.Error, "Serialization Error", "");
                    return string.Empty;
                }
                // The stream is taken before Close because Close flushes the writer's buffer and
                // closes the stream; MemoryStream.ToArray still works on a closed stream, so the
                // returned bytes are complete.
                ms = (MemoryStream)xmlTextWriter.BaseStream;
                xmlTextWriter.Close();

                return UTF8ByteArrayToString(ms.ToArray());
            }
            else
            {
                return string.Empty;
            }
        }

        private string UTF8ByteArrayToString(byte[] characters)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            String constructedString = encoding.GetString(characters);
            return (constructedString);
        }

       /// <summary>
       /// Writes the XML declaration and then the whole tree; the element names arrive as
       /// parameters and are passed unchanged down to each writer method.
       /// </summary>
       private void StartXmlWriter(string strWorkpieces, string strWorkpieceCollection, string strWorkpiece, string strPanelCollection,
            string strPanel, string strSurfaceCollection, string strSurface, string strNameAttribute, XmlTextWriter xmlTextWriter)
        {
            xmlTextWriter.WriteStartDocument();
            this.WriteRootNode(strWorkpieces, strWorkpieceCollection, strWorkpiece, strPanelCollection,
                strPanel, strSurfaceCollection, strSurface, strNameAttribute, xmlTextWriter);
        }

        private void WriteRootNode(string strWorkpieces, string strWorkpieceCollection, string strWorkpiece, string strPanelCollection,
            string strPanel, string strSurfaceCollection, string strSurface, string strNameAttribute, XmlTextWriter xmlTextWriter)
        {
            // Root element, e.g. <SelectedWorkPieces name="Workpieces">, matching the XmlRoot of
            // SelectedWorkPieces, whose Name is filled from this attribute.
            xmlTextWriter.WriteStartElement(strWorkpieces);
            xmlTextWriter.WriteAttributeString(strNameAttribute, "Workpieces");
            this.WriteWorkpiecesCollectionNode(strWorkpieceCollection, strWorkpiece, strPanelCollection, strPanel, strSurfaceCollection,
                strSurface, strNameAttribute, xmlTextWriter);
            xmlTextWriter.WriteEndElement();
        }

        private void WriteWorkpiecesCollectionNode(string strWorkpieceCollection, string strWorkpiece, string strPanelCollection,
            string strPanel, string strSurfaceCollection, string strSurface, string strNameAttribute, XmlTextWriter xmlTextWriter)
        {
            xmlTextWriter.WriteStartElement(strWorkpieceCollection);
            // With selectedWorkpiece null, each child of NodeWorkpieces.Instance is written; the
            // foreach cast assumes every child is a NodeWorkpiece.
            if (selectedWorkpiece == null)
            {
                foreach (NodeWorkpiece node in NodeWorkpieces.Instance.Nodes)
                {
                    WriteWorkpieceNode(node, strWorkpiece, strPanelCollection, strPanel, strSurfaceCollection,
                        strSurface, strNameAttribute, xmlTextWriter);
                }
            }
            else
            {
                WriteWorkpieceNode(this.selectedWorkpiece, strWorkpiece, strPanelCollection, strPanel, strSurfaceCollection,
                        strSurface, strNameAttribute, xmlTextWriter);
            }
            xmlTextWriter.WriteEndElement();            
        }

        private void WriteWorkpieceNode(NodeWorkpiece workpiece, string strWorkpiece, string strPanelCollection, string strPanel,
            string strSurfaceCollection, string strSurface, string strNameAttribute, XmlTextWriter xmlTextWriter)
        {
            xmlTextWriter.WriteStartElement(strWorkpiece);
            xmlTextWriter.WriteAttributeString(strNameAttribute, workpiece.Text);
            // The UniqueId attribute is written only for a workpiece with a component; on reload,
            // an absent or empty id makes AddWorkpiece match the component by name instead.
            if (workpiece.Component != null)
            {
                xmlTextWriter.WriteAttributeString(strUniqueIdAttribute, workpiece.Component.UniqueId);
            }

            // Every workpiece gets a SelectedPanels element, so a workpiece element always has
            // content and is closed with a full end tag, which Load uses to step back to the root.
            xmlTextWriter.WriteStartElement(strPanelCollection);
            WritePanelNode(strPanel, strSurfaceCollection, strSurface, strNameAttribute, xmlTextWriter, workpiece);
            xmlTextWriter.WriteEndElement();

            xmlTextWriter.WriteEndElement();
        }

        private void WritePanelNode(string strPanel, string strSurfaceCollection, string strSurface,
            string strNameAttribute, XmlTextWriter xmlTextWriter, NodeWorkpiece workpiece)
        {
            // Each panel becomes <SelectedPanel name SelectedFaces PaintPanelArea> holding a
            // SelectedSurfaces list; every child of the workpiece is cast to NodePanel.
            foreach (NodePanel panel in workpiece.Nodes)
            {
                xmlTextWriter.WriteStartElement(strPanel);
                xmlTextWriter.WriteAttributeString(strNameAttribute, panel.Text);
                xmlTextWriter.WriteAttributeString("SelectedFaces", panel.SelectedFacesBits);
                xmlTextWriter.WriteAttributeString("PaintPanelArea", panel.PaintPanelArea.ToString(System.Globalization.CultureInfo.InvariantCulture));
                xmlTextWriter.WriteStartElement(strSurfaceCollection);
                foreach (PaintPart surface in panel.PartCollection)
                {
                    xmlTextWriter.WriteStartElement(strSurface);
                    xmlTextWriter.WriteAttributeString(strNameAttribute, surface.Name);
                    // Each surface is identified both by name and by its part's UniqueId; a
                    // surface element has no content, so the writer closes it as a self-closing
                    // tag, which Load relies on when tracking its current node.
                    xmlTextWriter.WriteAttributeString(strUniqueIdAttribute, surface.RsPart.UniqueId);
                    xmlTextWriter.WriteEndElement();

                }
                xmlTextWriter.WriteEndElement();
                xmlTextWriter.WriteEndElement();
            }
        }
        #endregion

        #region Reading from XmlFormat 

        /// <summary>
        /// Convert the string to bytearray
        /// </summary>
        /// <param name="xmlString"></param>
        /// <returns></returns>
        private byte[] StringToUTF8ByteArray(string xmlString)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            Byte[] byteArray = encoding.GetBytes(xmlString);
            return byteArray;
        }

        /// <summary>
        /// Parses XML produced by SaveInXml into the SelectedWorkPieces classes via XmlSerializer,
        /// matching element names to the constants above; the string is re-encoded to UTF-8 bytes
        /// for the serializer, and malformed XML makes Deserialize throw InvalidOperationException.
        /// </summary>
        public SelectedWorkPieces DeserializeObject(string SerializedString)
        {
            XmlSerializer mySerializer = new XmlSerializer(typeof(SelectedWorkPieces));
            MemoryStream inputBytes = new MemoryStream(StringToUTF8ByteArray(SerializedString));

            XmlTextWriter xmlTextWriter = new XmlTextWriter(inputBytes, Encoding.UTF8);

            return mySerializer.Deserialize(inputBytes) as SelectedWorkPieces;
        }

        /// <summary>
        /// Load and process the available information.
        /// </summary>
        /// <param name="treeviewToBeLoad"></param>
        /// <param name="deserializedObject"></param>
        internal void LoadProcessedWorkpiecesInformation(TreeView treeviewToBeLoad,
            SelectedWorkPieces deserializedObject)
        {
            // Rebuilds the tree under NodeWorkpieces.Instance and does nothing for a null object.
            // Each workpiece is resolved first, which also fixes loadPanelBases, and only then are
            // its panels and surfaces resolved with that mode. A workpiece that cannot be found is
            // skipped along with all its panels.
            Station station = Project.ActiveProject as Station;
            loadPanelBases = LoadPanelType.Undefined;
            if (deserializedObject != null)
            {
                PntPanel pntPanel;
                foreach (SelectedMeshedWP meshWP in deserializedObject.MeshedWPList)
                {
                    pntPanel = AddWorkpiece(station, NodeWorkpieces.Instance, meshWP);
                    if (pntPanel != null)
                    {
                        foreach (SelectedPanel panel in meshWP.PanelList)
                        {
                            // The NodePanel is created under the workpiece node even if none of
                            // its surfaces resolve; face bits and area are copied only when a
                            // surface does.
                            NodePanel panelNode = new NodePanel(pntPanel, panel.Name);
                            AddPartsInPanel(station, panel, panelNode); 
                        }
                    }
                }
                NodeWorkpieces.Instance.ExpandAll();

            }
        }

        /// <summary>
        /// Add the surfaces in that panel 
        /// </summary>
        /// <param name="station"></param>
        /// <param name="panel"></param>
        /// <param name="panelNode"></param>
        private void AddPartsInPanel(Station station, SelectedPanel panel, NodePanel panelNode)
        {
            // Resolves each stored surface to a station part and adds it to the panel node. With a
            // UniqueId, the lookup follows loadPanelBases: Attribute scans top-level parts and
            // groups, plus one level of group children, for a matching UniqueId attribute;
            // UniqueId asks the station directly; Undefined finds nothing, so the surface is
            // skipped. Without an id, parts are matched by Name at the top level and one level
            // inside groups.
            if (panelNode != null)
            {
                GraphicComponent graphicComponent;
                PaintPart paintPart;
                foreach (SelectedSurface surface in panel.SurfacesList)
                {
                    // Reset for each surface so that an earlier surface's match is never reused.
                    graphicComponent = null;
                    if (surface.UniqueId != null && surface.UniqueId != string.Empty)
                    {
                        /*Restore surface in various above V5.12SP4 by attribute uid*/
                        if (loadPanelBases == LoadPanelType.Attribute)
                        {
                            foreach (GraphicComponent gc in station.GraphicComponents)
                            {
                                if (gc is Part || gc is GraphicComponentGroup)
                                {
                                    if (gc.Attributes.ContainsAttributeKey(strUniqueIdAttribute) &&
                                        surface.UniqueId == gc.Attributes[strUniqueIdAttribute].ToString())
                                    {
                                        graphicComponent = gc;
                                        break;
                                    }
                                    else if (gc is GraphicComponentGroup)
                                    {
                                        foreach (GraphicComponent subGC in
                                            (gc as GraphicComponentGroup).GraphicComponents)
                                        {
                                            if (subGC.Attributes.ContainsAttributeKey(strUniqueIdAttribute) &&
                                             surface.UniqueId == subGC.Attributes[strUniqueIdAttribute].ToString())
                                            {
                                                graphicComponent = subGC;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        /* Restore surface in various below V5.12SP4 by uniqueID*/
                        else if (loadPanelBases == LoadPanelType.UniqueId)
                        {
                            graphicComponent = station.GetObjectFromUniqueId(surface.UniqueId) as GraphicComponent;
                        }
                    }
                    else
                    {
                        foreach (GraphicComponent gc in station.GraphicComponents)
                        {
                            if (gc is Part && gc.Name == surface.Name)
                            {
                                graphicComponent = gc;
                                break;
                            }
                            else if (gc is GraphicComponentGroup)
                            {
                                foreach (GraphicComponent subGC in
                                    (gc as GraphicComponentGroup).GraphicComponents)
                                {
                                    if (subGC is Part && subGC.Name == surface.Name)
                                    {
                                        graphicComponent = subGC;
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    // Only parts are accepted: a group match, or no match, adds nothing. Every
                    // accepted surface rewrites the same face bits and area taken from the panel.
                    if (graphicComponent is Part)
                    {
                        paintPart = new PaintPart(graphicComponent as Part);
                        panelNode.SelectedFacesBits = panel.SelectedFaces;
                        panelNode.PaintPanelArea = panel.PaintPanelArea;
                        panelNode.PartCollection.Add(paintPart);
                    }
                }
            }
        }

        ///to restore PntPanel from MeshedWP
        private PntPanel AddWorkpiece(Station station, NodeWorkpieces workpiecesNode, SelectedMeshedWP workpiece)
        {
            // Finds the station component for a stored workpiece and creates its tree node. The
            // first workpiece with an id decides the static mode. If the mode is still Undefined
            // and the station resolves the id directly, UniqueId mode is chosen. Otherwise
            // Attribute mode is chosen, and top-level parts and groups are searched for a UniqueId
            // attribute equal to the id. Later workpieces and surfaces reuse that mode. Without an
            // id, the component is looked up by name. Returns null when nothing matches, so the
            // caller skips the workpiece.
            NodeWorkpiece nodeWorkpiece = null;
            GraphicComponent graphicComponent = null;
            if (workpiece.UniqueId != null && workpiece.UniqueId != string.Empty)
            {
                // This result decides the mode only while loadPanelBases is Undefined; once a mode
                // is set, the branch below follows the mode alone.
                ProjectObject projectObject = station.GetObjectFromUniqueId(workpiece.UniqueId);

                //version >= 5.12SP4
                //if not find graphicComponent by UniqueId from H2.8, will find graphicComponent by GC attributte UniqueId
                if (loadPanelBases == LoadPanelType.Attribute ||
                    (projectObject == null && loadPanelBases != LoadPanelType.UniqueId))
                {
                    // The attribute search covers only top-level parts and groups, not parts
                    // inside groups, and the first match wins.
                    loadPanelBases = LoadPanelType.Attribute;
                    foreach (var item in station.GraphicComponents)
                    {
                        if (item is Part || item is GraphicComponentGroup)
                        {
                            if (item.Attributes.ContainsAttributeKey(strUniqueIdAttribute) &&
                                workpiece.UniqueId == item.Attributes[strUniqueIdAttribute].ToString())
                            {
                                graphicComponent = item;
                                break;
                            }
                        }
                    }
                }
                //current project is from H2.8, find GraphicComponent by UniqueId
                else if (loadPanelBases == LoadPanelType.UniqueId || loadPanelBases != LoadPanelType.Attribute)
                {
                    // Reached when the mode is UniqueId, or when it is still Undefined and the
                    // station resolved the id; a resolved object that is not a GraphicComponent
                    // becomes null.
                    loadPanelBases = LoadPanelType.UniqueId;
                    graphicComponent = projectObject as DRAVEVIO.Robotics.RobotStudio.Stations.GraphicComponent;
                }
            }
            else
            {
                // Name lookup, used when no id was stored.
                station.GraphicComponents.TryGetGraphicComponent(workpiece.Name, out graphicComponent);
            }

            if (graphicComponent != null)
            {
                // Restored workpieces are created as NodeBreakedWorkpiece under the given root,
                // named with the stored name rather than the component's name.
                nodeWorkpiece = new NodeBreakedWorkpiece(workpiecesNode, workpiece.Name);
                nodeWorkpiece.Component = graphicComponent;
                return nodeWorkpiece;
            }
            return null;
        }


        /// <summary>
        /// Name-only restore: streams the XML and builds nodes as elements open, moving tempNode
        /// down at each workpiece or panel start and back up to its parent at the matching end tag.
        /// Ids are ignored, so workpieces and surfaces are matched by name alone; an empty string
        /// does nothing.
        /// </summary>
        public void Load(TreeView treeView, string xmlString)
        {
            if (xmlString != string.Empty)
            {
                Station station = Project.ActiveProject as Station;

                MemoryStream inputBytes = new MemoryStream(StringToUTF8ByteArray(xmlString));
                XmlTextReader xmlReader = new XmlTextReader(inputBytes);
                // DTDs are ignored, so a DOCTYPE in the stored string is skipped instead of being
                // processed or raising an error.
                xmlReader.DtdProcessing = DtdProcessing.Ignore;

                try
                {
                    PntPanel tempNode = null;
                    while (xmlReader.Read())
                    {
                        if (xmlReader.NodeType == XmlNodeType.Element)
                        {   
                            if (xmlReader.Name == strWorkpieces)
                            {
                                // The root loses its previous children, so loading replaces rather
                                // than merges, and it is added to the TreeView only once.
                                tempNode = NodeWorkpieces.Instance;
                                tempNode.Nodes.Clear();
                                if (!treeView.Nodes.Contains(tempNode))
                                {
                                    treeView.Nodes.Add(tempNode);
                                }
                            }                            
                            else if (xmlReader.Name == strWorkpiece)
                            {
                                // If the element has a name attribute, the reader moves onto it
                                // and reads its value; otherwise the reader stays on the element,
                                // whose Value is an empty string.
                                int attributeValue = xmlReader.AttributeCount;
                                if (attributeValue > 0)
                                {
                                    xmlReader.MoveToAttribute("name");
                                }

                                // addworkpiece with the name.
                                string workpiecename = xmlReader.Value;
                                // tempNode becomes the new workpiece under the current node, and
                                // its component is found by name only.
                                tempNode = new NodeBreakedWorkpiece(tempNode, workpiecename);
                                GraphicComponent graphicComponent = null;
                                station.GraphicComponents.TryGetGraphicComponent(workpiecename, out graphicComponent);
                                (tempNode as NodeWorkpiece).Component = graphicComponent;
                            }
                            else if (xmlReader.Name == strPanel)
                            {
                                int attributeValue = xmlReader.AttributeCount;
                                if (attributeValue > 0)
                                {
                                    xmlReader.MoveToAttribute("name");
                                }

                                string panelName = xmlReader.Value;
                                tempNode = new NodePanel(tempNode, panelName);
                            }
                            else if (xmlReader.Name == strSurface)
                            {
                                // Surfaces are added only while the current node is a panel; the
                                // part is looked up by name and wrapped in a PaintPart.
                                if (tempNode.Type == PntPanel.PanelNodeType.Panel)
                                {
                                    int attributeValue = xmlReader.AttributeCount;
                                    if (attributeValue > 0)
                                    {
                                        xmlReader.MoveToAttribute("name");
                                    }

                                    string surfaceName = xmlReader.Value;

                                    GraphicComponent graphicComponent = null;
                                    station.GraphicComponents.TryGetGraphicComponent(surfaceName, out graphicComponent);
                                    if (graphicComponent is Part)
                                    {
                                        var paintPart = new PaintPart(graphicComponent as Part);

                                        (tempNode as NodePanel).PartCollection.Add(paintPart);
                                    }
                                }
                            }
                        }
                        else if (xmlReader.NodeType == XmlNodeType.EndElement)
                        {
                            // Surface end tags are listed too, but the writer emits surfaces
                            // self-closing, so for SaveInXml output only workpiece, panel and root
                            // end tags move tempNode up; the Parent check keeps tempNode on the
                            // root when it has no parent.
                            if (xmlReader.Name == strWorkpieces ||
                                xmlReader.Name == strWorkpiece ||
                                xmlReader.Name == strSurface ||
                                xmlReader.Name == strPanel)
                            {
                                if (tempNode != null && tempNode.Parent != null)
                                {
                                    tempNode = tempNode.Parent as PntPanel;
                                }
                            }
                        }
                        else if (xmlReader.NodeType == XmlNodeType.XmlDeclaration)
                        {
                            //Ignore Xml Declaration                    
                        }
                        else if (xmlReader.NodeType == XmlNodeType.None)
                        {
                            return;
                        }
                    }
                }
                finally
                {
                    xmlReader.Close();
                }
            }
        }
        #endregion

        #region SaveThePanelAttribute
        /// <summary>
        /// Stores the tree on the station. Each workpiece's own XML goes into a "PanelInfo" attribute
        /// on its component, replacing any earlier value. When the station already carries a
        /// PERSISTSHAPE attribute, that attribute is replaced with the XML of all workpieces. A
        /// workpiece node without a component, or whose XML could not be written, is skipped.
        /// </summary>
        internal static void AddPanelInfoAsAttributes()
        {
            foreach (NodeWorkpiece node in NodeWorkpieces.Instance.Nodes)
            {
                if (node.Component != null)
                {
                    node.UpdatePanelInfoAsAttributes();
                }
            }

            /*persist mesh information in the station*/
            if (Station.ActiveStation != null && Station.ActiveStation.Attributes.ContainsAttributeKey(PERSISTSHAPE))
            {
                string wpPanelInfo;

                // Passing the root node clears selectedWorkpiece, so every workpiece is written.
                PanelSerialization panelSerializationTemp = new PanelSerialization();
                wpPanelInfo = panelSerializationTemp.SaveInXml(NodeWorkpieces.Instance);
                if (wpPanelInfo == string.Empty)
                {
                    return;
                }
                if (Station.ActiveStation.Attributes.ContainsAttributeKey(PERSISTSHAPE))
                {
                    Station.ActiveStation.Attributes.Remove(PERSISTSHAPE);
                }
                Station.ActiveStation.Attributes.Add(PERSISTSHAPE, wpPanelInfo);
            }

        }
        #endregion

        /// <summary>
        /// Undefined until AddWorkpiece meets a workpiece with an id; Attribute means ids are
        /// matched against the UniqueId attribute of components, and UniqueId means the station
        /// resolves them directly.
        /// </summary>
        private enum LoadPanelType { Undefined, Attribute, UniqueId }
        /// <summary>
        /// Static, so the first mode chosen is kept for every later lookup; each call of
        /// LoadProcessedWorkpiecesInformation sets it back to Undefined.
        /// </summary>
        private static LoadPanelType loadPanelBases;
    }
}
