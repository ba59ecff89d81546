/*
 * Collects change records as XML File elements in two static lists, saves them as a Modifications
 * document, and reads such a document back into ChangeNDistributionData objects. WriteData builds
 * one File element and adds it to the changed-files or distribution list. CreateXml then copies
 * both lists into ChangedFiles and DistributionObjects sections, empties them and saves the file.
 * The lists are static and shared by all callers, so records build up across calls until CreateXml
 * runs.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    /// <summary>
    /// One File entry read back from a modifications document, with its three attribute values kept
    /// as strings.
    /// </summary>
    public class ChangeNDistributionData
    {
        public string ChangeType { get; set; }
        public string ModuleName { get; set; }
        public string SpecialFolderId { get; set; }
    }
    public class XMLHelper
    {
        private static List<XmlNode> distributionObjfileNode;
        private static List<XmlNode> changeObjFileNode;

        /// <summary>
        /// The list is created on first read, so callers never get null; assigning null yields a
        /// fresh empty list on the next read.
        /// </summary>
        public static List<XmlNode> ChangeObjFilenode
        {
            get
            {
                if (changeObjFileNode == null)
                    changeObjFileNode = new List<XmlNode>();
                return changeObjFileNode;
            }
            set { changeObjFileNode = value; }
        }
        public static List<XmlNode> DistObjFilenode
        {
            get
            {
                if (distributionObjfileNode == null)
                    distributionObjfileNode = new List<XmlNode>();
                return distributionObjfileNode;
            }
            set { distributionObjfileNode = value; }
        }

        /// <summary>
        /// Returns an empty list when the folder or file is missing; otherwise each File element
        /// under the section chosen by fileDataType becomes one record.
        /// </summary>
        public static List<ChangeNDistributionData> ValidateNCreateData(string folderName, string fileName, FileDataType fileDataType)
        {
            string fullPath = folderName + "\\" + fileName;
            string xpath = string.Empty;
            if (fileDataType == FileDataType.ChangedFiles)
            {
                xpath = "/Modifications/ChangedFiles/File";
            }
            else
            {
                xpath = "/Modifications/DistributionObjects/File";
            }
            var listOfModules = new List<ChangeNDistributionData>();
            if (!Directory.Exists(folderName))
            {
                return listOfModules;
            }
            var xmlDoc = new XmlDocument();
            if (!File.Exists(fullPath))
            {
                return listOfModules;
            }
            xmlDoc.Load(fullPath);
            XmlNodeList xmlList = xmlDoc.SelectNodes(xpath);
            if (null != xmlList)
            {
                foreach (XmlNode path in xmlList)
                {
                    // Each File element needs all three attributes, which WriteData always writes.
                    if (path != null && path.Attributes != null)
                    {
                        listOfModules.Add(new ChangeNDistributionData
                        {
                            ModuleName = path.Attributes["Name"].Value,
                            SpecialFolderId = path.Attributes["SpecialFolderId"].Value,
                            ChangeType = path.Attributes["ChangeType"].Value
                        });
                    }
                }
            }
            return listOfModules;

        }
        /// <summary>
        /// Does nothing, not even create the folder, when both lists are empty; otherwise Save
        /// replaces any existing file at that path.
        /// </summary>
        public static void CreateXml(string folderName, string fileName)
        {
            var newXmlDoc = new XmlDocument();

            // set parent node
            XmlNode mod = newXmlDoc.CreateElement("Modifications");
            newXmlDoc.AppendChild(mod);

            // Create ChangedFiles node & append data to it
            XmlNode changedFiles = newXmlDoc.CreateElement("ChangedFiles");
            // Create DistributionObjects node & append data to it
            XmlNode objData = newXmlDoc.CreateElement("DistributionObjects");

            if (ChangeObjFilenode.Count > 0 || DistObjFilenode.Count > 0)
            {
                //File that has been modified
                foreach (XmlNode node in ChangeObjFilenode)
                {
                    // A deep import is needed because each stored node belongs to the separate
                    // document made in WriteData, and appending it directly would throw.
                    changedFiles.AppendChild(newXmlDoc.ImportNode(node, true));
                }
                // Clearing after the copy writes each record once; a second call with no new
                // records saves nothing.
                ChangeObjFilenode.Clear();
                // Model in file system that has been modified/moved to rswpcfg
                foreach (XmlNode distObjItr in DistObjFilenode)
                {
                    objData.AppendChild(newXmlDoc.ImportNode(distObjItr, true));
                }
                DistObjFilenode.Clear();

                // Both sections are always written, so one changed file alone still gives an empty
                // DistributionObjects element.
                mod.AppendChild(changedFiles); //Append ChangedFiles node to the <Modifications> parent tag
                mod.AppendChild(objData); //Append DistributionObjects node to the <Modifications> parent tag

                if (!Directory.Exists(folderName))
                {
                    Directory.CreateDirectory(folderName);
                }
                newXmlDoc.Save(folderName + "\\" + fileName);
            }
        }


        /// <summary>
        /// Each call makes its own throwaway XmlDocument as the owner of the node, which CreateXml
        /// later imports.
        /// </summary>
        public static void WriteData(string type, string name, string specialFolder, FileDataType fileDataType)
        {
            var tempXmlDoc = new XmlDocument();

            // Getting the file node
            XmlNode fileNode = tempXmlDoc.CreateElement("File");

            // Name Attribute
            var nameAttribute = tempXmlDoc.CreateAttribute("Name");
            nameAttribute.Value = name;
            if (fileNode != null)
                fileNode.Attributes.Append(nameAttribute);

            // SpecialFolderId Attribute
            var specialFolderAttribute = tempXmlDoc.CreateAttribute("SpecialFolderId");
            specialFolderAttribute.Value = specialFolder;
            if (fileNode != null)
                fileNode.Attributes.Append(specialFolderAttribute);


            // ChangeType Attribute
            var changeTypeAttribute = tempXmlDoc.CreateAttribute("ChangeType");
            changeTypeAttribute.Value = type;
            if (fileNode != null)
                fileNode.Attributes.Append(changeTypeAttribute);

            // storing in List
            if (fileDataType == FileDataType.ChangedFiles)
            {
                ChangeObjFilenode.Add(fileNode);
            }
            else
            {
                DistObjFilenode.Add(fileNode);
            }
        }
    }
}
