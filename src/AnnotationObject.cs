namespace Lorvator.Collaboration
{
    public class AnnotationObject
    {
        // Pixels per annotation unit; 0 means none was stored.
        public double scaleRatio;
        public double width;
        public double height;
        // Rotation in degrees.
        public float angle;
    }
}
