/*
 * Produces an upright copy of a rotated annotation image. UnrotateNotesPlusImage sizes a canvas
 * from the annotation's width and height times a pixels-per-unit ratio, then draws the image
 * rotated back by the annotation's angle so its centre sits at the canvas centre. When the
 * annotation's ratio is zero, CalculateScaleRatio derives one by rotating the box's corners and
 * comparing the image width with their horizontal span.
 */
using System.Linq;
using System.Drawing;

namespace Lorvator.Collaboration
{
    static public class Utility
    {
        public static Image UnrotateNotesPlusImage(AnnotationObject annotationImage, Image image)
        {
            double scaleRatio = annotationImage.scaleRatio;
            // A zero ratio is treated as unset, so the ratio is derived from the image itself.
            if (scaleRatio == 0)
            {
                scaleRatio = CalculateScaleRatio(annotationImage, image);
            }

            // Adding 0.5 before the int cast rounds to nearest for positive sizes, e.g. width 33
            // at ratio 1.5 gives 49.5, then 50.
            int canvasWidth = (int)((annotationImage.width * scaleRatio) + 0.5);
            int canvasHeight = (int)((annotationImage.height * scaleRatio) + 0.5);
            Image result = new System.Drawing.Bitmap(canvasWidth, canvasHeight);
            Graphics drawingSurface = Graphics.FromImage(result);
            System.Drawing.Drawing2D.Matrix transformMatrix = new System.Drawing.Drawing2D.Matrix();
            // With Append, the steps apply in order: move the image centre to the origin, rotate
            // by the negated angle to undo the annotation's rotation, then move to the canvas
            // centre, so drawing at 0,0 lands centred.
            transformMatrix.Translate(-image.Width / 2.0f, -image.Height / 2.0f);
            transformMatrix.Rotate(-annotationImage.angle, System.Drawing.Drawing2D.MatrixOrder.Append);
            transformMatrix.Translate(canvasWidth / 2.0f, canvasHeight / 2.0f, System.Drawing.Drawing2D.MatrixOrder.Append);
            drawingSurface.Transform = transformMatrix;
            transformMatrix.Dispose();
            drawingSurface.DrawImage(image, 0, 0);
            drawingSurface.Dispose();
            return result;
        }


        private static double CalculateScaleRatio(AnnotationObject annotationImage, System.Drawing.Image image)
        {
            // Create the matrix.       
            System.Drawing.Drawing2D.Matrix transformMatrix = new System.Drawing.Drawing2D.Matrix();
            // Rotates the box about its own centre by the positive angle, giving the box as it
            // appears on the page.
            transformMatrix.Translate(-(float)(annotationImage.width) / 2.0f, -(float)(annotationImage.height) / 2.0f);
            transformMatrix.Rotate(annotationImage.angle, System.Drawing.Drawing2D.MatrixOrder.Append);
            transformMatrix.Translate((float)(annotationImage.width) / 2.0f, (float)(annotationImage.height) / 2.0f, System.Drawing.Drawing2D.MatrixOrder.Append);
            PointF[] points = 
            { 
                new System.Drawing.PointF(0,0),
                new System.Drawing.PointF((float)(annotationImage.width), 0),
                new System.Drawing.PointF((float)(annotationImage.width), (float)(annotationImage.height)),
                new System.Drawing.PointF(0, (float)(annotationImage.height))            
            };
            transformMatrix.TransformPoints(points);
            transformMatrix.Dispose();

            // Tracks the axis-aligned bounds of the four rotated corners, though only the
            // horizontal span feeds the ratio.
            float maxX = float.MinValue;
            float minX = float.MaxValue;
            float maxY = float.MinValue;
            float minY = float.MaxValue;

            foreach (PointF point in points)
            {
                if (point.X > maxX)
                {
                    maxX = point.X;
                }
                if (point.X < minX)
                {
                    minX = point.X;
                }
                if (point.Y > maxY)
                {
                    maxY = point.Y;
                }
                if (point.Y < minY)
                {
                    minY = point.Y;
                }
            }
            float width = maxX - minX;
            // The image's pixel width over the rotated width of the unscaled box gives pixels
            // per unit. For example, a 100x50 box at 90 degrees spans 50 wide, so a 200-pixel-wide
            // image gives a ratio of 4.
            return image.Width / width;
        }
    }
}
