using System.IO;
using System.Xml.Serialization;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// The station's preference templates are BusinessLayer templates, while path generation takes
    /// Process templates. Both write the same XML, so a copy goes through it.
    /// </summary>
    internal static class PaintTemplateExtensions
    {
        internal static Process.PaintTemplate ToProcessTemplate(this BusinessLayer.PaintTemplate template)
        {
            var stream = new MemoryStream();
            new XmlSerializer(typeof(BusinessLayer.PaintTemplate), new XmlRootAttribute("PaintTemplate")).Serialize(stream, template);
            stream.Position = 0;
            return (Process.PaintTemplate)new XmlSerializer(typeof(Process.PaintTemplate), new XmlRootAttribute("PaintTemplate")).Deserialize(stream);
        }
    }
}
