/*
 * Keeps the list of batches, each with a GUID as its ID, and finds, replaces or removes them by
 * that ID. New names come from the highest numeric suffix already in use. Error flags are pushed
 * down to every item, in any batch and group, that refers to a given object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    public class BatchInfo
    {
        public BatchInfo()
        {
        }

        public BatchInfo(string name, string uniqueId)
        {
            Name = name;
            ID = uniqueId;
            Batches = new List<Batch>();
        }
        /// <summary>
        /// This method is used to set the Batch Item in error state, using the batch object ID.
        /// </summary>
        public void SetErrorStateForBatchItemGroup(string uniqueId, bool errorState)
        {
            // Scans all batches and groups and flags every item whose ObjectId matches, not only
            // the first.
            foreach (var batch in Batches)
            {
                foreach (var batchItemGroup in batch.BatchItemGroups)
                {
                    foreach (var item in batchItemGroup.BatchItems)
                    {
                        if (item.ObjectId == uniqueId)
                        {
                            item.ErrorState = errorState;
                        }
                    }
                }
            }
        }

        public List<Batch> Batches { get; set; }

        [XmlAttribute]
        public string ID { get; set; }

        [XmlAttribute]
        public string Name { get; set; }

        public Batch AddBatch()
        {
            var newBatch = new Batch(GetUniqueBatchName(), Guid.NewGuid().ToString());
            Batches.Add(newBatch);
            return newBatch;
        }
        public Batch AddBatch(string name)
        {
            var newBatch = new Batch(name, Guid.NewGuid().ToString());
            Batches.Add(newBatch);
            return newBatch;
        }

        public void RemoveBatch(string id)
        {
            var batch = GetBatch(id);
            if (batch == null)
                return;
            Batches.Remove(batch);
        }

        public Batch GetBatch(string id)
        {
            return Batches.FirstOrDefault(batchItem => batchItem.ID.Equals(id));
        }

        /// <summary>
        /// Suffixes that are not numbers are caught and count as 0, so "Batch_2" and "Batch_x" give
        /// "Batch_3"; an empty list gives "Batch_1".
        /// </summary>
        public string GetUniqueBatchName()
        {
            string nameBase = "Batch";
            var highest = 0;
            foreach (Batch batch in Batches)
            {
                var parts = batch.Name.Split('_');
                var suffix = 0;
                try
                {
                    if (parts.Length >= 2)
                        suffix = Convert.ToInt32(parts[parts.Length - 1]);
                }
                catch (Exception)
                {
                    // ignored
                }
                if (suffix > highest)
                    highest = suffix;
            }

            return $"{nameBase}{"_"}{(highest + 1)}";
        }

        /// <summary>
        /// Replaces the stored batch with the same ID, and the new one goes to the end of the list.
        /// If no batch matches, Remove gets null and does nothing, so the batch is simply added.
        /// </summary>
        public void ModifyBatch(Batch batch)
        {
            var oldBatch = GetBatch(batch.ID);
            Batches.Remove(oldBatch);
            Batches.Add(batch);
        }
    }
}
