/*
 * Copies an object graph by writing it to an in-memory stream with BinaryFormatter and reading it
 * back, so obj must be serializable.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
   static public class ExtensionMethods
   {
      public static T DeepClone<T>(this T obj)
      {
         using (var ms = new MemoryStream())
         {
            var formatter = new BinaryFormatter();
            formatter.Serialize(ms, obj);
            // Rewinds the stream so Deserialize reads from the first byte written.
            ms.Position = 0;

            return (T) formatter.Deserialize(ms);
         }
      }
   }
}
