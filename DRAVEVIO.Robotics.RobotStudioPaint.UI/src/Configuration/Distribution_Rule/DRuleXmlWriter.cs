/*
 * Keeps distribution-rule selections in DistributionRules.xml under the plant structure directory.
 * WriteToXml either loads the existing file and adds or removes one action element under the Rule
 * named Cell1_{folder}, or, when no file exists yet, builds a new DistributionRules root from the
 * rule's rows for the current operation. InnerNodeWrite builds the action element the add path
 * uses: an element named after the operation plus "Action", holding two PartOf children with the
 * parent and mapped controller IDs. ClearXml strips every action that refers to one of the given
 * controllers.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.IO;



using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using Dravevio.Robotics.Paint.Io.FileService;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI.Configuration.Distribution_Rule 
{
    public class DRuleXmlWriter
    {
        /// <summary>
        /// A static initializer, so the path is built once, when the class is first used, from the
        /// directory value at that moment; every read and write below goes through it.
        /// </summary>
        public static string FilePath =
            $"{AppConfiguration.PlantStructureDirectory}\\DistributionRules.xml";

        public DRuleXmlWriter()
        {
        }




        /// <summary>
        /// With selection true an action for the controller pair is appended under the folder's
        /// Rule; with false every matching action for that pair and operation is removed.
        /// </summary>
        public static void WriteToXml(DistributionRuleData rule, SpecialFolderId folderId, Operation currentOperation, bool selection)
        {
            if (File.Exists(FilePath))
            {
                string xpath = string.Empty;
                XmlDocument docc = new XmlDocument();
                docc.Load(FilePath);
                // All three known folders give the same XPath shape; for example, Brush yields
                // //Rule[@Name='Cell1_Brush'], and any other folder leaves the XPath empty.
                if (folderId == SpecialFolderId.Programs)
                {
                    xpath ="//Rule[@Name='Cell1_"+ folderId + "']";
                }
                else if (folderId == SpecialFolderId.Brush)
                {
                    xpath = "//Rule[@Name='Cell1_"+folderId+"']";
                }
                else if(folderId == SpecialFolderId.Alias)
                {
                    xpath = "//Rule[@Name='Cell1_"+folderId+"']";
                }
                if (selection)
                {
                    // Nothing checks for an identical existing action, so selecting the same pair
                    // twice appends two actions.
                    XmlNode node = docc.SelectSingleNode(xpath);
                    if (node!=null)
                    {
                        InnerNodeWrite(rule, currentOperation, docc, node);
                        docc.Save(FilePath);
                    }
                    else
                    {
                        // No Rule for this folder yet: a new one gets a Scope child with the
                        // folder name, then the action, and is attached under the root; the Save
                        // after the branches writes it.
                        XmlNode NextNode = docc.SelectSingleNode("//DistributionRules");
                        XmlElement test = docc.CreateElement("Rule");
                        test.SetAttribute("Name", $"Cell1_{folderId}");

                        XmlNode data = docc.CreateElement("Scope");
                        data.InnerText = folderId.ToString();
                        test.AppendChild(data);
                        InnerNodeWrite(rule, currentOperation, docc, test);
                        NextNode.AppendChild(test);
                    }
                }
                else
                {
                    XmlNode node = docc.SelectSingleNode(xpath);
                    // ToList takes a snapshot of the children so RemoveChild inside the loop does
                    // not disturb the enumeration.
                    foreach (XmlNode childNode in node.ChildNodes.Cast<XmlNode>().ToList())
                    {
                        // The pair matches in either order, so an action stored as PartOf A then
                        // PartOf B is removed whether this rule has A as parent or as mapped
                        // controller; the Scope child fails the name test and stays.
                        if (((childNode.Name == currentOperation + "Action" && childNode.FirstChild.InnerText ==
                              rule.ParentControllerUniqueID && childNode.LastChild.InnerText == rule.MapControllerUniqueID)) ||
                            ((childNode.Name == currentOperation + "Action" && childNode.FirstChild.InnerText ==
                              rule.MapControllerUniqueID && childNode.LastChild.InnerText == rule.ParentControllerUniqueID)))
                        {
                            node.RemoveChild(childNode);
                        }

                    }
                    
                }
                docc.Save(FilePath);
            }
            else
            {
                // First write: each row in rule.Data whose operation equals currentOperation
                // becomes its own Rule with a Scope and one action.
                XmlDocument docc = new XmlDocument();
                XmlElement startElement = docc.CreateElement("DistributionRules");
                if (rule != null)
                {
                    foreach (var item in rule.Data)
                    {
                        if (item.operation == currentOperation)
                        {
                            XmlElement Record = docc.CreateElement("Rule");
                            Record.SetAttribute("Name", $"Cell1_{folderId}");

                            XmlElement data1 = docc.CreateElement("Scope");
                            data1.InnerText = folderId.ToString();

                            XmlElement inner = docc.CreateElement(currentOperation + "Action");

                            XmlElement data2 = docc.CreateElement("PartOf");
                            data2.InnerText = rule.ParentControllerUniqueID;

                            XmlElement data3 = docc.CreateElement("PartOf");
                            data3.InnerText = rule.MapControllerUniqueID;

                            inner.AppendChild(data2);
                            inner.AppendChild(data3);
                            Record.AppendChild(data1);
                            Record.AppendChild(inner);
                            startElement.AppendChild(Record);

                        }
                        docc.AppendChild(startElement);
                    }
                }
                docc.Save(FilePath);
            }
        }
        /// <summary>
        /// Only appends to Node and does not save; the caller saves. The parent ID is the first
        /// PartOf and the mapped ID the last, which is how the removal paths read them through
        /// FirstChild and LastChild.
        /// </summary>
        public static void InnerNodeWrite(DistributionRuleData rule, Operation currentOperation, XmlDocument docc, XmlNode Node)
        {
            XmlNode action = docc.CreateElement(currentOperation + "Action");
            XmlNode element1 = docc.CreateNode(XmlNodeType.Element, "PartOf", null);
            element1.InnerText = rule.ParentControllerUniqueID;
            XmlNode element2 = docc.CreateNode(XmlNodeType.Element, "PartOf", null);
            element2.InnerText = rule.MapControllerUniqueID;
            action.AppendChild(element1);
            action.AppendChild(element2);
            Node.AppendChild(action);
        }

        /// <summary>
        /// Removes, from every Rule, each child whose first or last child text equals the ID of any
        /// controller in the collection; when the file does not exist nothing happens. A Scope
        /// child has a single text node as both first and last child, so it is compared by its
        /// folder name.
        /// </summary>
        public static void ClearXml(PaintControllerCollection controllers)
        {
            XmlDocument doc = new XmlDocument();
            if (File.Exists(FilePath))
            {
                doc.Load(FilePath);
                XmlNode startnode = doc.SelectSingleNode("//DistributionRules");
                // Removal runs in a second pass because ChildNodes is live and removing during
                // enumeration would skip the following sibling.
                List<XmlNode> removableNodes = new List<XmlNode>();
                foreach (XmlNode cNode in startnode)
                {
                    foreach (XmlNode childNode in cNode.ChildNodes)
                    {
                        if (controllers.Any(x => x.ID ==  childNode.FirstChild.InnerText) || controllers.Any(x => x.ID ==  childNode.LastChild.InnerText))
                        {
                            removableNodes.Add(childNode);
                        }
                    }
                }
                foreach (XmlNode item in removableNodes)
                {
                    item.ParentNode.RemoveChild(item);
                }
                doc.Save(FilePath);
            }

        }
    }
}
