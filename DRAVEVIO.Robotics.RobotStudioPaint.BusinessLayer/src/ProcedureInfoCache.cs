using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
   /// <summary>
   /// Saves information about a panel and its procedures that is only available
   /// when no station is active but RobotStudio can still see the VC.
   /// </summary>
   [Serializable]
   public class PanelInfo : BaseObject
   {
      /// <summary>
      /// Procedures belonging to the panel.
      /// </summary>
      public List<ProcedureInfo> Procedures { get; set; }

      /// <summary>
      /// For serialization.
      /// </summary>
      public PanelInfo() { }

      /// <summary>
      /// Create a PanelInfo.
      /// </summary>
      /// <param name="name">The name of the panel.</param>
      public PanelInfo(string name) : base(name)
      {
         // Only this constructor creates the list. The serialization constructor leaves Procedures
         // null until it is filled.
         this.Procedures = new List<ProcedureInfo>();
      }
   }

   /// <summary>
   /// Saves information about a procedure that is only available
   /// when no station is active but RobotStudio can still see the VC.
   /// </summary>
   [Serializable]
   public class ProcedureInfo : BaseObject
   {
      /// <summary>
      /// Name of the panel.
      /// </summary>
      [XmlAttribute]
      public string PanelName { get; set; }

      /// <summary>
      /// ID of the panel (or path to the panel in the Resources structure in the VC).
      /// </summary>
      [XmlAttribute]
      public string PanelID { get; set; }

      /// <summary>
      /// For serialization.
      /// </summary>
      public ProcedureInfo() { }

      /// <summary>
      /// Create a ProcedureInfo.
      /// </summary>
      /// <param name="name">The name of the procedure.</param>
      public ProcedureInfo(string name) : base(name) { }
   }
}
