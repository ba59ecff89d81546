/*
 * Holds a named batch of item groups: groups get generated ids and names, are looked up by
 * GroupID, and are dropped once they hold no items. AddBatchItemGroup derives the next id and name
 * from the groups already in the list, so the list must exist first. RemovePreviousBatchItem runs
 * when an item leaves a group: it removes the item, clears the group's Timeout if no Timeout item
 * remains, then removes the emptied group.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;


namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    public class Batch
    {
        /// <summary>
        /// Leaves BatchItemGroups null; the group methods need the list set first, as the
        /// two-argument constructor does.
        /// </summary>
        public Batch()
        {
        }

        public Batch(string name, string uniqueId)
        {
            Name = name;
            ID = uniqueId;
            BatchItemGroups = new List<BatchItemGroup>();
        }

        public BatchItemGroup ActiveBatchItemGroup { get; set; }

        [XmlElement]
        public List<BatchItemGroup> BatchItemGroups { get; set; }

        [XmlAttribute]
        public string ID { get; set; }

        [XmlAttribute]
        public string Name { get; set; }

        public BatchItemGroup AddBatchItemGroup()
        {
            var batchGroupName = GetUniqueGroupName();
            var batchGroupId = GetUniqueGroupId();
            var batchGroup = new BatchItemGroup(batchGroupName, batchGroupId.ToString());
            BatchItemGroups.Add(batchGroup);
            return batchGroup;
        }

        public void RemoveBatchItemGroup(string id)
        {
            var batchGroup = GetBatchItemGroup(id);
            if (batchGroup == null)
                return;
            BatchItemGroups.Remove(batchGroup);
        }

        /// <summary>
        /// Takes the GroupID of the last group in the list, parsed as an integer, plus one: ids "1"
        /// and "2" give 3, and no groups give 1. A non-numeric GroupID makes int.Parse throw.
        /// </summary>
        public int GetUniqueGroupId()
        {
            int id = 0;
            foreach (var batchItemGroup in BatchItemGroups)
            {
                id = int.Parse(batchItemGroup.GroupID);
            }
            return id = id + 1;
        }
        /// <summary>
        /// Only the number after the last underscore counts, and names without one count as 0:
        /// "BatchGroup_2" and "BatchGroup_5" give "BatchGroup_6".
        /// </summary>
        public string GetUniqueGroupName()
        {
            string nameBase = "BatchGroup";
            var highest = 0;
            foreach (BatchItemGroup batchItem in BatchItemGroups)
            {
                var parts = batchItem.Name.Split('_');
                var suffix = 0;
                if (parts.Length >= 2)
                    suffix = System.Convert.ToInt32(parts[parts.Length - 1]);
                if (suffix > highest)
                    highest = suffix;
            }

            return $"{nameBase}{"_"}{(highest + 1)}";
        }

        public BatchItemGroup GetBatchItemGroup(string id)
        {
            return BatchItemGroups.FirstOrDefault(batchGroup => batchGroup.GroupID.Equals(id));
        }

        public void AddBatchItemToGroup(BatchItem item, string newGroupId, BatchItemGroup batchItemGroup, BatchData data)
        {
            // A moved item keeps its other values and gets the target group's id; only without one
            // is a new item built from data.
            if (item != null)
            {
                item.ID = newGroupId;
                batchItemGroup.BatchItems.Add(item);
                return;
            }
            batchItemGroup.AddBatchItem(data.BatchObject, data.BatchObjectId, data.BatchVariable, data.BatchValue, (int)data.BatchType);
        }

        public void RemovePreviousBatchItem(string uniqueId, BatchItemGroup previousBatchItemGroup)
        {
            if (previousBatchItemGroup.GetBatchItem(uniqueId) != null)
            {
                previousBatchItemGroup.RemoveBatchItem(uniqueId);
            }
            var timeoutBatchItem = previousBatchItemGroup.GetBatchItems(BatchType.Timeout);
            if (timeoutBatchItem.Count == 0)
            {
                previousBatchItemGroup.Timeout = 0;
            }
            if (previousBatchItemGroup.BatchItems.Count == 0)
            {
                RemoveBatchItemGroup(previousBatchItemGroup.GroupID);
            }
        }
    }
}
