/*
 * Builds and reads XmlDocument trees through stateless static helpers. Writers create elements and
 * attributes from typed values, formatting numbers with the invariant culture so the decimal
 * separator is '.' on every locale. A Matrix4 is stored as Translation and EulerZYX child elements
 * carrying x, y, z attributes, and ReadAttributeMatrix4 reads these back. Readers come in three
 * families: by attribute, by an element's first child text, and by named child element. Most have
 * a strict overload that throws on missing or unparsable data, plus a defaulting overload that
 * calls it and returns the caller's default on any exception.
 */
using System;
using System.Globalization;
using System.Xml;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.Math;

namespace DRAVEVIO.Robotics.RobotStudioPaint.Common
{
    public class XmlHelper
    {
        /// <summary>
        /// A declaration may only be the document's first node, so call this on an empty dom before
        /// any element is appended.
        /// </summary>
        static public void WriteDeclaration(XmlDocument dom)
        {
            XmlDeclaration xmldecl = dom.CreateXmlDeclaration("1.0", "utf-8", null);
			dom.AppendChild(xmldecl);
        }

        /// <summary>
        /// Gives a self-closing element such as &lt;Name /&gt; with no text. The IsEmpty assignment
        /// repeats what the four-argument overload already does for an empty value.
        /// </summary>
        static public XmlElement AddElement(XmlDocument dom, XmlElement parentNode, string elementName)
        {
			XmlElement node = AddElement(dom, parentNode, elementName, "");
			node.IsEmpty = true;
            return node;
        }

        static public XmlElement AddElement(XmlDocument dom, XmlElement parentNode, string elementName, string value)
        {
            // A null result passed on as a parent makes AddAttribute return false and AddElement
            // append to the document instead.
            if (elementName == null || dom == null) return null;

			XmlElement node = dom.CreateElement(elementName);
            node.InnerText = value;
			// IsEmpty is set after InnerText so that a null or empty value serializes as <Name />
			// rather than <Name></Name>.
			if (string.IsNullOrEmpty(value))
				node.IsEmpty = true;

			// With no parent, the element goes straight onto the document and becomes its root.
			// XmlDocument allows one root element, so a second null-parent call throws.
			if (parentNode != null)
				parentNode.AppendChild(node);
            else
                dom.AppendChild(node);

            return node;
        }

        static public XmlElement AddElement(XmlDocument dom, XmlElement parentNode, string elementName, bool value)
        {
            // bool.ToString gives "True" or "False", not lowercased as in the attribute overload.
            // bool.Parse reads either casing back.
            return AddElement(dom, parentNode, elementName, value.ToString());
        }

        static public XmlElement AddElement(XmlDocument dom, XmlElement parentNode, string elementName, int value)
        {
            // The invariant culture fixes the minus sign form, so ReadElementInt and ReadChildInt,
            // which parse with the same culture, read it back on any locale.
            return AddElement(dom, parentNode, elementName, value.ToString(CultureInfo.InvariantCulture));
        }

        static public XmlElement AddElement(XmlDocument dom, XmlElement parentNode, string elementName, uint value)
        {
            return AddElement(dom, parentNode, elementName, value.ToString(CultureInfo.InvariantCulture));
        }

        static public XmlElement AddElement(XmlDocument dom, XmlElement parentNode, string elementName, double value)
        {
            // The invariant culture keeps '.' as the decimal separator: 1234.5 is written as
            // "1234.5" even where the locale would write "1234,5".
            return AddElement(dom, parentNode, elementName, value.ToString(CultureInfo.InvariantCulture));
        }

        static public XmlElement AddElement(XmlDocument dom, XmlElement parentNode, string elementName, float value)
        {
            return AddElement(dom, parentNode, elementName, value.ToString(CultureInfo.InvariantCulture));
        }

        static public bool AddAttribute(XmlDocument dom, XmlNode parentNode, string attributeName, bool value)
        {
            // Lowercased to "true" or "false", unlike the element overload. bool.Parse accepts
            // both casings.
            return AddAttribute(dom, parentNode, attributeName, value.ToString().ToLower());
        }

        static public bool AddAttribute(XmlDocument dom, XmlNode parentNode, string attributeName, int value)
        {
            return AddAttribute(dom, parentNode, attributeName, value.ToString(CultureInfo.InvariantCulture));
        }

        static public bool AddAttribute(XmlDocument dom, XmlNode parentNode, string attributeName, double value)
        {
            return AddAttribute(dom, parentNode, attributeName, value.ToString(CultureInfo.InvariantCulture));
        }

        static public bool AddAttribute(XmlDocument dom, XmlNode parentNode, string attributeName, float value)
        {
            return AddAttribute(dom, parentNode, attributeName, value.ToString(CultureInfo.InvariantCulture));
        }

        static public bool AddAttribute(XmlDocument dom, XmlNode parentNode, string attributeName, string value)
        {
            // Returns false rather than throwing for a null name, document or parent. True means
            // the attribute was appended.
            if (attributeName == null || dom == null) return false;

            XmlAttribute attri = dom.CreateAttribute(attributeName);
            attri.InnerText = value;

            // XmlAttributeCollection.Append replaces an attribute of the same name, so writing "x"
            // twice keeps only the second value.
            if (parentNode != null)
                parentNode.Attributes.Append(attri);
            else
                return false;

            return true;
        }

        static public string ReadElementValue(XmlNode node)
        {
            try
            {
                // InnerText joins the text of all descendants: <a><b>1</b><c>2</c></a> gives "12".
                if (node != null)
                    return node.InnerText;
                return string.Empty;
            }
            catch (System.Exception ex)
            {
                return string.Empty;
            }
        }

        static public string ReadAttributeValue(XmlNode node, string attriName)
        {
            try
            {
                // A missing attribute and an attribute with empty text both give the empty string.
                if (node != null && node.Attributes != null && node.Attributes[attriName] != null)
                    return node.Attributes[attriName].InnerText;
                return string.Empty;
            }
            catch (System.Exception ex)
            {
                return string.Empty;
            }
        }

        static public XmlNode FindChildNode(XmlNode node, string childElementName)
        {
            if (node == null)
                return null;
            // SelectSingleNode evaluates the name as an XPath expression relative to node. A plain
            // name matches direct children only, and the first match in document order wins. A
            // name with '/' or '[' is read as a path or predicate, and invalid syntax throws.
            return node.SelectSingleNode(childElementName);
        }

        static public XmlNodeList FindChildNodes(XmlNode node, string childElementName)
        {
            if (node == null)
                return null;
            // Same XPath evaluation, returning every match. The result is null only when node is
            // null.
            return node.SelectNodes(childElementName);
        }

        static public void AddAttributeMatrix4(XmlDocument dom, XmlElement matNode, Matrix4 mat)
        {
            // ReadAttributeMatrix4 looks for exactly these two element names under matNode.
            XmlElement translationElement = AddElement(dom, matNode, "Translation");
            AddAttributeVector3(dom, translationElement, mat.Translation);

            XmlElement eulerElement = AddElement(dom, matNode, "EulerZYX");
            AddAttributeVector3(dom, eulerElement, mat.EulerZYX);
        }

        static public Matrix4 ReadAttributeMatrix4(XmlElement matNode)
        {
            Vector3 tran = new Vector3();
            Vector3 euler = new Vector3();
            if (matNode != null)
            {
                // Children are matched by name in any order and other nodes are ignored. A missing
                // child leaves a zero vector, and a repeated name keeps the last one read.
                foreach (XmlNode subNode in matNode.ChildNodes)
                {
                    switch (subNode.Name)
                    {
                        case "Translation":
                            tran = ReadAttributeVector3(subNode as XmlElement);
                            break;
                        case "EulerZYX":
                            euler = ReadAttributeVector3(subNode as XmlElement);
                            break;
                        default:
                            break;
                    }
                }
            }
            // A null matNode, or one without the expected children, yields a Matrix4 built from
            // two zero vectors.
            return new Matrix4(tran, euler);
        }

        static public void AddAttributeVector3(XmlDocument dom, XmlElement vecNode, Vector3 mat)
        {
            // Components are written as lowercase x, y, z, and ReadAttributeVector3 also accepts
            // uppercase.
            AddAttribute(dom, vecNode, "x", mat.x);
            AddAttribute(dom, vecNode, "y", mat.y);
            AddAttribute(dom, vecNode, "z", mat.z);
        }

        static public Vector3 ReadAttributeVector3(XmlElement vecNode)
        {
            Vector3 vec = new Vector3();
            // Any lookup or parse failure inside is swallowed. The vector keeps whichever
            // components were set before it, so x="1" y="abc" returns (1, 0, 0).
            try
            {
                if (vecNode != null)
                {
                    // XML attribute names are case-sensitive. The uppercase set is tried first and
                    // the lowercase set only when X is absent, and each branch expects all three
                    // names in one case.
                    if (vecNode.Attributes["X"] != null)
                    {
                        vec.x = double.Parse(vecNode.Attributes["X"].InnerText, CultureInfo.InvariantCulture);
                        vec.y = double.Parse(vecNode.Attributes["Y"].InnerText, CultureInfo.InvariantCulture);
                        vec.z = double.Parse(vecNode.Attributes["Z"].InnerText, CultureInfo.InvariantCulture);
                    }
                    else if (vecNode.Attributes["x"] != null)
                    {
                        vec.x = double.Parse(vecNode.Attributes["x"].InnerText, CultureInfo.InvariantCulture);
                        vec.y = double.Parse(vecNode.Attributes["y"].InnerText, CultureInfo.InvariantCulture);
                        vec.z = double.Parse(vecNode.Attributes["z"].InnerText, CultureInfo.InvariantCulture);
                    }
                }
            }
            catch (System.Exception ex)
            {
            }
            return vec;
        }

        static public void AddAttributeVector2(XmlDocument dom, XmlElement vecNode, Vector2 vec)
        {
            // The u and v components are stored under the attribute names x and y.
            AddAttribute(dom, vecNode, "x", vec.u);
            AddAttribute(dom, vecNode, "y", vec.v);
        }

        static public Vector2 ReadAttributeVector2(XmlElement vecNode)
        {
            Vector2 vec = new Vector2();
            // Unlike ReadAttributeVector3 there is no try/catch here, so unparsable text, or an X
            // with no matching Y, throws to the caller.
            if (vecNode != null)
            {
                if (vecNode.Attributes["X"] != null)
                {
                    vec.u = double.Parse(vecNode.Attributes["X"].InnerText, CultureInfo.InvariantCulture);
                    vec.v = double.Parse(vecNode.Attributes["Y"].InnerText, CultureInfo.InvariantCulture);
                }
                else if (vecNode.Attributes["x"] != null)
                {
                    vec.u = double.Parse(vecNode.Attributes["x"].InnerText, CultureInfo.InvariantCulture);
                    vec.v = double.Parse(vecNode.Attributes["y"].InnerText, CultureInfo.InvariantCulture);
                }
            }
            return vec;
        }

        static public bool ReadAttributeBool(XmlNode node, string attributeName)
        {
            bool value = false;
            XmlAttribute attri = null;
            try
            {
                // A null node, or a node whose Attributes is null, throws here just as a missing
                // attribute does.
                attri = node.Attributes[attributeName];
                if (attri == null)
                    throw new System.Exception("Node: " + node.Name + " does not contain attribute " + attributeName + "!");
                // bool.Parse accepts "true" or "false" in any casing with surrounding whitespace.
                // "1" or "yes" throws FormatException.
                value = bool.Parse(attri.InnerText);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            return value;
        }

        static public uint ReadAttributeUInt(XmlNode node, string attributeName)
        {
            uint value = 0;
            XmlAttribute attri = null;
            try
            {
                attri = node.Attributes[attributeName];
                if (attri == null)
                    throw new System.Exception("Node: " + node.Name + " does not contain attribute " + attributeName + "!");
                // Negative text such as "-1" throws OverflowException rather than wrapping.
                value = uint.Parse(attri.InnerText, CultureInfo.InvariantCulture);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            return value;
        }

        static public int ReadAttributeInt(XmlNode node, string attributeName)
        {
            int value = 0;
            XmlAttribute attri = null;
            try
            {
                attri = node.Attributes[attributeName];
                if (attri == null)
                    throw new System.Exception("Node: " + node.Name + " does not contain attribute " + attributeName + "!");
                // Text outside the int range, such as "3000000000", throws OverflowException,
                // which reaches the caller.
                value = int.Parse(attri.InnerText, CultureInfo.InvariantCulture);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            return value;
        }

        static public float ReadAttributeFloat(XmlNode node, string attributeName)
        {
            float value = 0.0f;
            XmlAttribute attri = null;
            try
            {
                attri = node.Attributes[attributeName];
                if (attri == null)
                    throw new System.Exception("Node: " + node.Name + " does not contain attribute " + attributeName + "!");
                value = float.Parse(attri.InnerText, CultureInfo.InvariantCulture);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            return value;
        }

        static public double ReadAttributeDouble(XmlNode node, string attributeName)
        {
            double value = 0.0;
            XmlAttribute attri = null;
            try
            {
                attri = node.Attributes[attributeName];
                if (attri == null)
                    throw new System.Exception("Node: " + node.Name + " does not contain attribute " + attributeName + "!");
                // The default number style allows thousands separators, so under the invariant
                // culture "1,5" parses as 15, not 1.5.
                value = double.Parse(attri.InnerText, CultureInfo.InvariantCulture);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            return value;
        }

        static public string ReadAttributeString(XmlNode node, string attributeName)
        {
            string value = string.Empty;
            XmlAttribute attri = null;
            try
            {
                attri = node.Attributes[attributeName];
                if (attri == null)
                    throw new System.Exception("Node: " + node.Name + " does not contain attribute " + attributeName + "!");
                // A present but empty attribute returns the empty string. Only a missing one
                // throws.
                value = attri.InnerText;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            return value;
        }

        static public bool ReadAttributeBool(XmlNode node, string attributeName, bool defaultValue)
        {
            try
            {
                // Any exception from the strict overload becomes defaultValue, whether from a
                // missing attribute, a null node or bad format.
                return ReadAttributeBool(node, attributeName);
            }
            catch (System.Exception ex)
            {
                return defaultValue;
            }
        }

        static public uint ReadAttributeUInt(XmlNode node, string attributeName, uint defaultValue)
        {
            try
            {
                return ReadAttributeUInt(node, attributeName);
            }
            catch (System.Exception ex)
            {
                return defaultValue;
            }
        }

        static public int ReadAttributeInt(XmlNode node, string attributeName, int defaultValue)
        {
            try
            {
                return ReadAttributeInt(node, attributeName);
            }
            catch (System.Exception ex)
            {
                return defaultValue;
            }
        }

        static public float ReadAttributeFloat(XmlNode node, string attributeName, float defaultValue)
        {
            try
            {
                return ReadAttributeFloat(node, attributeName);
            }
            catch (System.Exception ex)
            {
                return defaultValue;
            }
        }

        static public double ReadAttributeDouble(XmlNode node, string attributeName, double defaultValue)
        {
            try
            {
                return ReadAttributeDouble(node, attributeName);
            }
            catch (System.Exception ex)
            {
                return defaultValue;
            }
        }

        static public string ReadAttributeString(XmlNode node, string attributeName, string defaultValue)
        {
            try
            {
                // defaultValue is returned only on an exception. An attribute present with empty
                // text returns the empty string, unlike ReadChildString with a default.
                return ReadAttributeString(node, attributeName);
            }
            catch (System.Exception ex)
            {
                return defaultValue;
            }
        }

        static public bool ReadElementBool(XmlNode node)
        {
            bool value = false;
            try
            {
                // Only the first child node's text is parsed, not the whole InnerText used by the
                // ReadChild readers. A node with no children has a null FirstChild, which throws
                // and is reported below.
                value = bool.Parse(node.FirstChild.InnerText);
            }
            catch (System.Exception ex)
            {
                // Every failure is replaced by a new exception whose message carries the node's
                // full text. The original exception is not attached as an inner exception.
                throw new System.Exception("The node value: " + node.InnerText + "is not valid for conversion!");
            }
            return value;
        }

        static public int ReadElementInt(XmlNode node)
        {
            int value = 0;
            try
            {
                value = int.Parse(node.FirstChild.InnerText, CultureInfo.InvariantCulture);
            }
            catch (System.Exception ex)
            {
                throw new System.Exception("The node value: " + node.InnerText + "is not valid for conversion!");
            }
            return value;
        }
        static public float ReadElementFloat(XmlNode node)
        {
            float value = 0.0f;
            try
            {
                value = float.Parse(node.FirstChild.InnerText, CultureInfo.InvariantCulture);
            }
            catch (System.Exception ex)
            {
                throw new System.Exception("The node value: " + node.InnerText + "is not valid for conversion!");
            }
            return value;
        }

        static public double ReadElementDouble(XmlNode node)
        {
            double value = 0.0;
            try
            {
                value = double.Parse(node.FirstChild.InnerText, CultureInfo.InvariantCulture);
            }
            catch (System.Exception ex)
            {
                throw new System.Exception("The node value: " + node.InnerText + "is not valid for conversion!");
            }
            return value;
        }

        static public string ReadElementString(XmlNode node)
        {
            string value = string.Empty;
            try
            {
                // Unlike the other element readers, a null or childless node returns the empty
                // string instead of throwing.
                if (node == null || node.FirstChild == null) return value;
                value = node.FirstChild.InnerText;
            }
            catch (System.Exception ex)
            {
                throw new System.Exception("The node value: " + node.InnerText + "is not valid for conversion!");
            }
            return value;
        }

        static public bool ReadElementBool(XmlNode node, bool defaultValue)
        {
            try
            {
                // Returns defaultValue for a childless node or unparsable text, e.g. <On>yes</On>
                // gives defaultValue.
                return ReadElementBool(node);
            }
            catch (System.Exception ex)
            {
                return defaultValue;
            }
        }

        static public int ReadElementInt(XmlNode node, int defaultValue)
        {
            try
            {
                return ReadElementInt(node);
            }
            catch (System.Exception ex)
            {
                return defaultValue;
            }
        }

        static public float ReadElementFloat(XmlNode node, float defaultValue)
        {
            try
            {
                return ReadElementFloat(node);
            }
            catch (System.Exception ex)
            {
                return defaultValue;
            }
        }

        static public double ReadElementDouble(XmlNode node, double defaultValue)
        {
            try
            {
                return ReadElementDouble(node);
            }
            catch (System.Exception ex)
            {
                return defaultValue;
            }
        }

        static public string ReadElementString(XmlNode node, string defaultValue)
        {
            try
            {
                // ReadElementString returns empty for a null or childless node without throwing,
                // so defaultValue comes back only on an exception, not for missing content.
                return ReadElementString(node);
            }
            catch (System.Exception ex)
            {
                return defaultValue;
            }
        }

        static public bool ReadChildBool(XmlNode node, string childElementName)
        {
            bool value = false;
            try
            {
                // The lookup goes through FindChildNode, so childElementName is an XPath
                // expression. The parsed text is the child's whole InnerText, including nested
                // descendants.
                XmlNode temp = FindChildNode(node, childElementName);
                if (temp != null)
                {
                    value = bool.Parse(temp.InnerText);
                }
                else
                {
                    // A missing child throws, and the three-argument overload turns this into its
                    // default.
                    throw new System.Exception("The node: " + node.Name + " does not contain child node: " + childElementName);
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            return value;
        }

        static public int ReadChildInt(XmlNode node, string childElementName)
        {
            int value = 0;
            try
            {
                XmlNode temp = FindChildNode(node, childElementName);
                if (temp != null)
                {
                    value = int.Parse(temp.InnerText, CultureInfo.InvariantCulture);
                }
                else
                {
                    throw new System.Exception("The node: " + node.Name + " does not contain child node: " + childElementName);
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            return value;
        }

        static public uint ReadChildUint(XmlNode node, string childElementName)
        {
            uint value = 0;
            try
            {
                XmlNode temp = FindChildNode(node, childElementName);
                if (temp != null)
                {
                    // Text such as "-1" throws OverflowException, as in ReadAttributeUInt.
                    value = uint.Parse(temp.InnerText, CultureInfo.InvariantCulture);
                }
                else
                {
                    throw new System.Exception("The node: " + node.Name + " does not contain child node: " + childElementName);
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            return value;
        }

        static public float ReadChildFloat(XmlNode node, string childElementName)
        {
            float value = 0.0f;
            try
            {
                XmlNode temp = FindChildNode(node, childElementName);
                if (temp != null)
                {
                    value = float.Parse(temp.InnerText, CultureInfo.InvariantCulture);
                }
                else
                {
                    throw new System.Exception("The node: " + node.Name + " does not contain child node: " + childElementName);
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            return value;
        }

        static public double ReadChildDouble(XmlNode node, string childElementName)
        {
            double value = 0.0;
            try
            {
                XmlNode temp = FindChildNode(node, childElementName);
                if (temp != null)
                {
                    value = double.Parse(temp.InnerText, CultureInfo.InvariantCulture);
                }
                else
                {
                    throw new System.Exception("The node: " + node.Name + " does not contain child node: " + childElementName);
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            return value;
        }

        static public string ReadChildString(XmlNode node, string childElementName)
        {
            string value = string.Empty;
            try
            {
                XmlNode temp = FindChildNode(node, childElementName);
                // A missing child is not an error here and gives the empty string, unlike the bool
                // and numeric child readers.
                if (temp != null)
                {
                    value = temp.InnerText;
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            return value;
        }

        static public bool ReadChildBool(XmlNode node, string childElementName, bool defaultValue)
        {
            try
            {
                // Any exception becomes defaultValue: <Enabled>yes</Enabled> yields defaultValue
                // because bool.Parse rejects "yes".
                return ReadChildBool(node, childElementName);
            }
            catch (System.Exception ex)
            {
                return defaultValue;
            }
        }

        static public int ReadChildInt(XmlNode node, string childElementName, int defaultValue)
        {
            try
            {
                return ReadChildInt(node, childElementName);
            }
            catch (System.Exception ex)
            {
                return defaultValue;
            }
        }

        static public uint ReadChildUint(XmlNode node, string childElementName, uint defaultValue)
        {
            try
            {
                return ReadChildUint(node, childElementName);
            }
            catch (System.Exception ex)
            {
                return defaultValue;
            }
        }

        static public float ReadChildFloat(XmlNode node, string childElementName, float defaultValue)
        {
            try
            {
                return ReadChildFloat(node, childElementName);
            }
            catch (System.Exception ex)
            {
                return defaultValue;
            }
        }

        static public double ReadChildDouble(XmlNode node, string childElementName, double defaultValue)
        {
            try
            {
                return ReadChildDouble(node, childElementName);
            }
            catch (System.Exception ex)
            {
                return defaultValue;
            }
        }

        static public string ReadChildString(XmlNode node, string childElementName, string defaultValue)
        {
            string value;
            try
            {
                value = ReadChildString(node, childElementName);
                // Empty text counts as missing, so both an absent child and <Name></Name> return
                // defaultValue. A whitespace-only value such as " " is kept.
                if (string.IsNullOrEmpty(value))
                {
                    value = defaultValue;
                }
            }
            catch (System.Exception ex)
            {
                // Reached when the strict reader throws, e.g. an invalid XPath expression in
                // childElementName.
                value = defaultValue;
            }
            return value;
        }
    }
}
