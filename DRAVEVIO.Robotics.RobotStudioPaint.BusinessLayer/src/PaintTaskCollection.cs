using System.Collections.Generic;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
/// <summary>
/// Collection of paint tasks that can be looked up by string ID through the indexer.
/// </summary>
public class PaintTaskCollection : BaseObjectCollection<PaintTask>
{
   /// <summary>
   /// Get a PaintTask in the collection based on its ID.
   /// </summary>
   /// <param name="id">The ID of the paint task.</param>
   public PaintTask this[string id]
   {
      get
      {
         // Returns null when no object has this ID or when the object found is not a PaintTask,
         // because the lookup uses "as" rather than a cast.
         return this.GetBaseObjectByID(id) as PaintTask;
      }
   }

   /// <summary>
   /// Get all paint procedures defined for all paint tasks.
   /// </summary>
   public List<PaintPath> GetAllProcedures()
   {
      // Procedures come in task order, and each task's procedures keep that task's own order. An
      // empty collection gives an empty list, never null.
      var procedures = new List<PaintPath>();
      foreach (var task in this)
      {
         procedures.AddRange(task.GetAllProcedures());
      }
      return procedures;
   }

   /// <summary>
   /// Synchronize paint tasks to the VC.
   /// </summary>
   public void SynchronizeToVC()
   {
      // Each task synchronizes in turn. An exception thrown by one task stops the loop, so later
      // tasks are not synchronized.
      foreach (var task in this)
      {
         task.SynchronizeToVC();
      }
   }
}
}
