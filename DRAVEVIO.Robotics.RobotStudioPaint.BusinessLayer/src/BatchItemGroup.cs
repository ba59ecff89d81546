/*
 * Keeps one group's batch items in list order and names each new item one past the highest
 * BatchItem_ suffix already present. Modify and remove find the item by UniqueId first; when no
 * item matches they return without raising BatchItemChanged. Batch supplies GroupID when it
 * creates a group and reads Timeout and the Timeout-type items when an item is moved out.
 */
using System.Linq;
using System.Xml.Serialization;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    /// <summary>
    /// Numbered group of batch items that raises BatchItemChanged on every add, modify and remove.
    /// </summary>
    public class BatchItemGroup
    {
        /// <summary>
        /// With this constructor BatchItems stays null until it is set, so the add methods throw
        /// before then.
        /// </summary>
        public BatchItemGroup()
        {
        }

        public BatchItemGroup(string name, string groupId)
        {
            Name = name;
            // ID is a fresh GUID, while GroupID is the number passed in by Batch.
            ID = System.Guid.NewGuid().ToString();
            GroupID = groupId;
            BatchItems = new System.Collections.Generic.List<BatchItem>();
        }

        [XmlElement]
        public System.Collections.Generic.List<BatchItem> BatchItems { get; set; }

        [XmlAttribute]
        public string ID { get; set; }

        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public string GroupID { get; set; }

        /// <summary>
        /// Not saved, so it is lost after deserialization.
        /// </summary>
        [XmlIgnore]
        public string SessionID { get; set; }

        [XmlAttribute]
        public double Timeout { get; set; }

        public void AddBatchItem()
        {
            // Each item is built with this group's GroupID.
            var newBatchItem = new BatchItem(GetUniqueBatchItemName(), GroupID);
            BatchItems.Add(newBatchItem);
            // The event fires after the list has changed, so handlers see the new item; with no
            // subscribers nothing happens.
            BatchItemChanged?.Invoke();
        }
        public void AddBatchItem(string objectName, string objectId, string variable, string value, int type)
        {
            var newBatchItem = new BatchItem(GetUniqueBatchItemName(), GroupID, objectName, objectId, variable, value, type);
            BatchItems.Add(newBatchItem);
            BatchItemChanged?.Invoke();
        }

        public void ModifyBatchItem(string uniqueId, string objectName, string objectId, string variable, string value, int type)
        {
            var batchItem = GetBatchItem(uniqueId);

            // An unknown id leaves every item unchanged and raises no event.
            if (batchItem == null)
                return;

            batchItem.Object = objectName;
            batchItem.ObjectId = objectId;
            batchItem.Variable = variable;
            batchItem.Value = value;
            batchItem.Type = type;
            BatchItemChanged?.Invoke();
        }

        public void RemoveBatchItem(string uniqueId)
        {
            var batchItem = GetBatchItem(uniqueId);
            if (batchItem == null)
                return;
            BatchItems.Remove(batchItem);
            BatchItemChanged?.Invoke();
        }

        public BatchItem GetBatchItem(string uniqueId)
        {
            // Returns the first match in list order, or null when none matches.
            return BatchItems.FirstOrDefault(batchItem => batchItem.UniqueId.Equals(uniqueId));
        }

        /// <summary>
        /// Names are "BatchItem_" plus one more than the highest numeric suffix. A non-numeric
        /// suffix throws.
        /// </summary>
        public string GetUniqueBatchItemName()
        {
            string nameBase = "BatchItem";
            var highest = 0;
            foreach (BatchItem batchItem in BatchItems)
            {
                var parts = batchItem.Name.Split('_');
                var suffix = 0;
                // A name without '_' counts as 0. For example, BatchItem_2, Primer and BatchItem_7
                // give BatchItem_8.
                if (parts.Length >= 2)
                    suffix = System.Convert.ToInt32(parts[parts.Length - 1]);
                if (suffix > highest)
                    highest = suffix;
            }

            return $"{nameBase}{"_"}{(highest + 1)}";
        }

        /// <summary>
        /// Type holds the BatchType stored as an int.
        /// </summary>
        public System.Collections.Generic.List<BatchItem> GetBatchItems(BatchType batchType)
        {
            // Batch.RemovePreviousBatchItem uses this with BatchType.Timeout to decide whether the
            // group's Timeout goes back to 0.
            return BatchItems.Where(item => item.Type.Equals((int)batchType)).ToList();
        }

        /// <summary>
        /// The event carries no arguments, so handlers must read BatchItems again to learn what
        /// changed.
        /// </summary>
        public delegate void BatchItemChangedEventHandler();
        public event BatchItemChangedEventHandler BatchItemChanged;
    }
}
