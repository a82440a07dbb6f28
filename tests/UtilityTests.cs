using System.Drawing;
using Xunit;

namespace Lorvator.Collaboration
{
    public class UtilityTests
    {
        [Fact]
        public void UnrotatesWithStoredRatio()
        {
            // A 100x50 box turned 90 degrees: its 100x200 image has red on top, blue below.
            Bitmap image = new Bitmap(100, 200);
            using (Graphics g = Graphics.FromImage(image))
            {
                g.FillRectangle(Brushes.Red, 0, 0, 100, 100);
                g.FillRectangle(Brushes.Blue, 0, 100, 100, 100);
            }
            AnnotationObject annotation = new AnnotationObject { width = 100, height = 50, angle = 90, scaleRatio = 2 };

            Bitmap result = (Bitmap)Utility.UnrotateNotesPlusImage(annotation, image);

            Assert.Equal(new Size(200, 100), result.Size);
            Assert.Equal(Color.Red.ToArgb(), result.GetPixel(50, 50).ToArgb());
            Assert.Equal(Color.Blue.ToArgb(), result.GetPixel(150, 50).ToArgb());
        }

        [Fact]
        public void WorksOutRatioFromRotatedBoundsWhenZero()
        {
            // 100x50 at 30 degrees spans 100*cos30 + 50*sin30 = 111.6025 wide, so a 223-pixel-wide
            // image gives 223 / 111.6025 = 1.99816 pixels a unit: 199.8 -> 200 by 99.9 -> 100.
            AnnotationObject annotation = new AnnotationObject { width = 100, height = 50, angle = 30 };

            Image result = Utility.UnrotateNotesPlusImage(annotation, new Bitmap(223, 187));

            Assert.Equal(new Size(200, 100), result.Size);
        }
    }
}
