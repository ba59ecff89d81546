using OpenTK.Graphics.OpenGL;

using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;

using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using OpenTK.Graphics;
using PixelFormat = System.Drawing.Imaging.PixelFormat;

namespace DRAVEVIO.Robotics.RobotStudioPaint.Deposition
{
    public class TextureMapping
    {
        public static double AxisValue(Vector3 v, Axis axis)
        {
            switch (axis)
            {
                case Axis.X: return v.x;
                case Axis.Y: return v.y;
                default:     return v.z;
            }
        }

        /// <summary>
        /// Calculates texture coordinates for the passed faces generating the texture from the u and v axes.
        /// This function will calculate the coordinate palettes for all meshes that are
        /// in any way connected to the faces.
        /// </summary>
        /// <param name="objects">Collection of faces, bodies, or parts</param>
        /// <param name="neg">Not used.</param>
        /// <param name="u">Axis determining how texture should be aligned with the object (u and v must be different).</param>
        /// <param name="v">Axis determining how texture should be aligned with the object (u and v must be different).</param>
        /// <param name="texelSize">The size in meters of each texel (pixel) in the generated textures and setting resolution of the mapping.</param>
        public static void CalcTextureAndCoords(IEnumerable objects, bool neg, Axis u, Axis v, double texelSize)
        {
            // With equal axes both texture coordinates would come from one world axis and the
            // texture would collapse to a line.
            if (u == v)
                throw new ArgumentException();

            // Determine the bounding box for the object.
            Vector3 min = new Vector3(double.MaxValue, double.MaxValue, double.MaxValue);
            // Bounds start inverted so the first vertex sets both min and max. With no part found
            // they stay inverted and the texel counts below come out as large negatives.
            Vector3 max = new Vector3(double.MinValue, double.MinValue, double.MinValue);
            foreach (ProjectObject po in objects)
            {
                Face face = po as Face;
                Body body = face != null ? face.Body : po as Body;
                // A face resolves to its body and then its part, a body to its part. Any other
                // object gives a null part and is skipped.
                Part part = body != null ? body.Parent as Part : po as Part;
                if (part != null)
                {
                    Matrix4 m = part.Transform.GlobalMatrix;
                    foreach (MeshBody mb in part.Mesh[DetailLevels.Medium].Bodies)
                    {
                        // A body or face limits the scan to its own mesh geometry. A whole part
                        // takes every body and face.
                        if (body != null && mb.Body != body)
                            continue;
                        foreach (MeshFace mf in mb.Faces)
                        {
                            if (face != null && mf.Face != face)
                                continue;
                            foreach (Vector3 w in mf.Vertices)
                            {
                                Vector3 v1 = m.MultiplyPoint(w);
                                if (v1.x < min.x) min.x = v1.x; if (v1.x > max.x) max.x = v1.x;
                                if (v1.y < min.y) min.y = v1.y; if (v1.y > max.y) max.y = v1.y;
                                if (v1.z < min.z) min.z = v1.z; if (v1.z > max.z) max.z = v1.z;
                            }
                        }
                    }
                }
            }
            // Calculate the number of texels corresponding to the object.
            int un = (int)((max.x - min.x) / texelSize);
            // Truncating division. For a 0.125 m extent and a 0.001 m texel this gives 125 texels.
            int vn = (int)((max.y - min.y) / texelSize);
            int nn = (int)((max.z - min.z) / texelSize);
            // Rounds an odd count up to even, so 125 becomes 126. A zero count stays zero, which
            // makes the matching factor infinite.
            un += un % 2;
            vn += vn % 2;
            nn += nn % 2;

            Vector3 size = new Vector3(un, vn, nn);
            // Factor maps one world-space extent of size*texelSize onto the 0 to 1 texture range.
            // For 126 texels of 0.001 m, 1/0.126 is about 7.94.
            Vector3 factor = new Vector3(1 / (size.x * texelSize), 1 / (size.y * texelSize), 1 / (size.z * texelSize));
            // Calculate the texture coordinates for all the meshes involved.
            List<Mesh> calculatedMeshes = new List<Mesh>();
            foreach (ProjectObject po in objects)
            {
                Face face = po as Face;
                Body body = face != null ? face.Body : po as Body;
                Part part = body != null ? body.Parent as Part : po as Part;
                if (part != null)
                {
                    Mesh m1 = part.Mesh;
                    Matrix4 m = part.Transform.GlobalMatrix;
                    foreach (MeshBody mb in part.Mesh[DetailLevels.Medium].Bodies)
                    {
                        if (body != null && mb.Body != body)
                            continue;
                        foreach (MeshFace mf in mb.Faces)
                        {
                            if (face != null && mf.Face != face)
                                continue;
                            // Coordinates are rebuilt from scratch so each vertex gets exactly one
                            // entry, in vertex order.
                            mf.TextureCoordinates.Clear();
                            foreach (Vector3 w in mf.Vertices)
                            {
                                Vector3 v1 = m.MultiplyPoint(w);
                                Vector2 tc = new Vector2((AxisValue(v1, u) - AxisValue(min, u)) * AxisValue(factor, u),
                                                         (AxisValue(v1, v) - AxisValue(min, v)) * AxisValue(factor, v));
                                mf.TextureCoordinates.Add(tc);
                            }
                            // A part can contribute many faces, so each mesh is recorded once and
                            // rebuilt once after all faces are done.
                            if (!calculatedMeshes.Contains(m1))
                                calculatedMeshes.Add(m1);
                        }
                    }
                }
            }
            foreach (Mesh mesh in calculatedMeshes)
            {
                mesh.Rebuild();
            }
        }

        /// <summary>
        /// Capture image of 3D view with paint profile and paint robot trajectory.
        /// </summary>
        /// <param name="width">The saved images width should be half of the current 3D view windows width</param>
        /// <param name="height">The saved images height should be half of the current 3D view windows height</param>
        /// <param name="imgeFileName">File name and path of saved image</param>
        /// <param name="selectedParts">Selected object in the 3D view</param>
        public static void CaptureScreenImage(int width, int height, string imgeFileName, IList<ProjectObject> selectedParts)
        {
            Bitmap b = null;

            try
            {
                GraphicsContext gc = GraphicsContext.CurrentContext as GraphicsContext;
                if (gc == null)
                {
                    throw new GraphicsContextMissingException();
                }

                Rectangle rect = new Rectangle(0, 0, width, height);
                // Sentinels lie outside the image on both sides, so any painted pixel replaces
                // them and an untouched set means nothing was found.
                int startX = width * 2;
                int startY = height * 2;
                int endX = -width * 2;
                int endY = -height * 2;

                // Read pixels from 3D view into a 24bit bitmap.
                using (Bitmap bmp = b = new Bitmap(width, height))
                {
                    // The view's pixels are read straight into the bitmap's memory. The BGR byte
                    // order matches GDI+ 24bpp layout.
                    BitmapData data = b.LockBits(rect, ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);

                    GL.ReadPixels(0, 0, width, height, OpenTK.Graphics.OpenGL.PixelFormat.Bgr, PixelType.UnsignedByte, data.Scan0);

                    b.UnlockBits(data);

                    // Detect the region with non back color 
                    for (int x = 0; x < width; x++)
                    {
                        for (int y = 0; y < height; y++)
                        {
                            Color c = b.GetPixel(x, y);
                            // Any pixel that is not opaque black counts as painted.
                            if (c.A != 255 || c.R != 0 || c.G != 0 || c.B != 0)
                            {
                                if (x < startX)
                                {
                                    startX = x;
                                }
                                if (x > endX)
                                {
                                    endX = x;
                                }

                                if (y < startY)
                                {
                                    startY = y;
                                }
                                if (y > endY)
                                {
                                    endY = y;
                                }
                            }
                        }
                    }
                }

                // All back color. The capture screen should not called at this moment.
                if (startX == width * 2 && startY == height * 2 && endX == -width * 2 && endY == -height * 2)
                {
                    return;
                }

                // Create a bitmap based on the detected region.
                rect = new Rectangle(0, 0, endX - startX + 1, endY - startY + 1);
                using (Bitmap bmp = b = new Bitmap(rect.Width, rect.Height))
                {
                    BitmapData data = b.LockBits(rect, ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);

                    // Rereads only the detected region from the framebuffer rather than cropping
                    // the first bitmap, which is already disposed.
                    GL.ReadPixels(startX, startY, rect.Width, rect.Height, OpenTK.Graphics.OpenGL.PixelFormat.Bgr, PixelType.UnsignedByte, data.Scan0);

                    b.UnlockBits(data);

                    // OpenGL rows start at the bottom. This flip turns the image right side up
                    // before saving.
                    b.RotateFlip(RotateFlipType.Rotate180FlipX);
                    if (imgeFileName != null)
                    {
                        // Save the generated image to file
                        b.Save(imgeFileName); 
                    }

                    // Map the generated bitmap to objects
                    MapImageToRS(b, selectedParts); 
                }
            }
            catch (System.Exception e)
            {
                // Any failure is shown to the user and swallowed, so callers are never told the
                // capture failed.
                MessageBox.Show(e.Message.ToString(), "CaptureScreenImage");
            }
        }

        /// <summary>
        /// Map the generated bitmap to the selected object with textured generated by X and Y axis
        /// </summary>
        /// <param name="bmp">Generated bitmap from function CaptureScreenImage</param>
        public static void MapImageToRS(Bitmap bmp, IList<ProjectObject> selectedParts)
        {
            try
            {
                // Without targets there is nothing to texture. A null bitmap still maps, using a
                // plain default material.
                if (selectedParts == null)
                {
                    return;
                }

                Material rsMaterial = new Material();
                if (bmp != null)
                {
                    // Flips back to OpenGL row order before it becomes a texture. This mutates the
                    // caller's bitmap.
                    bmp.RotateFlip(RotateFlipType.Rotate180FlipX);
                    rsMaterial = new Material(new Texture(bmp));
                }

                // Generate texture from x and y axis of the parts's local coordinate frame. 
                Axis axisU = Axis.X;
                Axis axisV = Axis.Y;
                // Each texel covers 1 mm, so a 0.2 m wide part spans about 200 texels in u.
                float textelSize = 0.001f;

                // Calculate Coordinates
                CalcTextureAndCoords(selectedParts, true, axisU, axisV, textelSize);

                // Set material
                foreach (ProjectObject po in selectedParts)
                {
                    Part part = po as Part;
                    Body body = po as Body;
                    Face face = po as Face;

                    // Material goes to whatever level was selected. Checks are independent because
                    // each object matches at most one type.
                    if (part != null)
                    {
                        part.SetMaterial(rsMaterial);
                    }

                    if (body != null)
                    {
                        body.SetMaterial(rsMaterial);
                    }

                    if (face != null)
                    {
                        face.SetMaterial(rsMaterial);
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message.ToString(), "MapImageToRS");
            }
        }
    }
}
