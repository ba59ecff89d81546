/*
 * Describes one entry of a batch item group, stored as XML attributes: ID holds the owning group's
 * id and UniqueId is a fresh GUID for each item built with a name. ErrorState has no XmlAttribute,
 * so XmlSerializer writes it as an element.
 */
using System.Xml.Serialization;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    public class BatchItem
    {
        public bool ErrorState { get; set; }

        public BatchItem()
        {
        }

        public BatchItem(string name, string groupId)
        {
            Name = name;
            ID = groupId;
            UniqueId = System.Guid.NewGuid().ToString();
        }

        public BatchItem(string name, string groupId, string batchObjectName, string batchObjectId, string item, string value, int type)
        {
            Name = name;
            ID = groupId;
            Object = batchObjectName;
            ObjectId = batchObjectId;
            Variable = item;
            Value = value;
            Type = type;
            UniqueId = System.Guid.NewGuid().ToString();
        }

        [XmlAttribute]
        public string ID { get; set; }

        [XmlAttribute]
        public string UniqueId { get; set; }

        [XmlAttribute]
        public string Object { get; set; }

        [XmlAttribute]
        public string ObjectId { get; set; }

        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public string Variable { get; set; }

        [XmlAttribute]
        public string Value { get; set; }

        /// <summary>
        /// Holds a BatchType value as an integer.
        /// </summary>
        [XmlAttribute]
        public int Type { get; set; }

    }
}
