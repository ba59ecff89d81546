/*
 * Converts a part's render mesh into lists of transformed vertices. The constructor picks a frame:
 * the part's global matrix, unless the part, its parent or its grandparent is an attachment child
 * whose parent belongs to a mechanism, in which case that mechanism's base frame combined with the
 * attachment offset is used. It then walks the mesh's bodies and faces, storing one list per face
 * with three vertices per triangle, each raised by offsetZ.
 */
using System.Collections.Generic;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using OpenTK;
using System.Windows.Forms;
using System;

namespace DRAVEVIO.Robotics.RobotStudioPaint.Deposition
{
  /// <summary>
  /// A class to store surface properties.
  /// </summary>
  public class Surface
  {

    private Part _myPart;
    private List<List<Vector3>> _faceList;

    public Part MyPart
    {
      get { return _myPart; }
      set { _myPart = value; }
    }

    public List<List<Vector3>> FaceList
    {
      get
      {
        return _faceList;
      }
      set { _faceList = value; }
    }

    public Surface(Part part, float offsetZ)
    {
      // Any exception, such as one thrown when none of the three detail levels yields a mesh, is
      // shown in a message box and leaves the Surface partly filled.
      try
      {
        DRAVEVIO.Robotics.Math.Matrix4 globalCoordinate = part.Transform.GlobalMatrix;

        // Check if the part is attached onto a tooling or a robot
        foreach (Attachment item in Station.ActiveStation.Attachments)
        {
          // The first matching attachment whose parent's parent is a Mechanism wins; a match
          // without a mechanism lets the search continue.
          if (item.AttachmentChild.Equals(part)
              || item.AttachmentChild.Equals(part.Parent)
              || item.AttachmentChild.Equals(part.Parent.Parent))
          {
            Mechanism toolOrWorkpieceMechanism = item.AttachmentParent.Parent as Mechanism;
            if (toolOrWorkpieceMechanism != null)
            {
              globalCoordinate = toolOrWorkpieceMechanism.ModelBaseFrame.Multiply(item.Offset);
              break;
            }
          }
        }

        if (part == null) return;
        _myPart = part;
        _faceList = new List<List<Vector3>>();

        MeshPart meshPart = null;

        // Medium detail is preferred, then Coarse, then Fine.
        meshPart = part.Mesh[DetailLevels.Medium];

        if (meshPart == null)
        {
          meshPart = part.Mesh[DetailLevels.Coarse];
        }
        if (meshPart == null)
        {
          meshPart = part.Mesh[DetailLevels.Fine];
        }
        foreach (MeshBody body in meshPart.Bodies)
        {
          foreach (MeshFace face in body.Faces)
          {
            List<Vector3> faces = new List<Vector3>();
            // TriangleIndices is read in groups of three, each group giving the vertex indices of
            // one triangle.
            for (int i = 0; i < face.TriangleIndices.Count; i += 3)
            {
              DRAVEVIO.Robotics.Math.Vector3 p1 = face.Vertices[face.TriangleIndices[i]];
              DRAVEVIO.Robotics.Math.Vector3 p2 = face.Vertices[face.TriangleIndices[i + 1]];
              DRAVEVIO.Robotics.Math.Vector3 p3 = face.Vertices[face.TriangleIndices[i + 2]];
              // Each vertex becomes a translation matrix multiplied by the chosen frame; the
              // translation of the result is the transformed point, converted to float.
              DRAVEVIO.Robotics.Math.Matrix4 p1Matrix = globalCoordinate.Multiply(new DRAVEVIO.Robotics.Math.Matrix4(p1));
              DRAVEVIO.Robotics.Math.Matrix4 p2Matrix = globalCoordinate.Multiply(new DRAVEVIO.Robotics.Math.Matrix4(p2));
              DRAVEVIO.Robotics.Math.Matrix4 p3Matrix = globalCoordinate.Multiply(new DRAVEVIO.Robotics.Math.Matrix4(p3));

              // offsetZ is added after the transform, so the lift is along the resulting Z axis
              // whatever the part's orientation.
              faces.Add(new Vector3((float)p1Matrix.Translation.x, (float)p1Matrix.Translation.y, (float)p1Matrix.Translation.z + offsetZ));
              faces.Add(new Vector3((float)p2Matrix.Translation.x, (float)p2Matrix.Translation.y, (float)p2Matrix.Translation.z + offsetZ));
              faces.Add(new Vector3((float)p3Matrix.Translation.x, (float)p3Matrix.Translation.y, (float)p3Matrix.Translation.z + offsetZ));
            }
            _faceList.Add(faces);
          }
        }
      }
      catch (Exception ep)
      {
        MessageBox.Show(ep.Message.ToString(), "Surface");
      }
    }
  }
}
