/*
 * Command-line tool that builds an annotation from its arguments, unrotates the given image with
 * Utility.UnrotateNotesPlusImage, saves the result as PNG and prints its size.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace Lorvator.Collaboration
{
    static class Program
    {
        static int Main(string[] args)
        {
            // All six arguments are required; with fewer, it prints usage and exits with code 1.
            if (args.Length < 6)
            {
                Console.WriteLine("usage: Unrotate <image> <width> <height> <angle> <scaleRatio> <output.png>");
                return 1;
            }
            AnnotationObject annotation = new AnnotationObject();
            // Parsing uses the current culture, so decimal separators must match it.
            annotation.width = double.Parse(args[1]);
            annotation.height = double.Parse(args[2]);
            annotation.angle = float.Parse(args[3]);
            annotation.scaleRatio = double.Parse(args[4]);
            Image result = Utility.UnrotateNotesPlusImage(annotation, Image.FromFile(args[0]));
            result.Save(args[5], ImageFormat.Png);
            Console.WriteLine(result.Width + "x" + result.Height);
            return 0;
        }
    }
}
