using System.Drawing;
using System.IO;

namespace JalvoRia.Svg.Example
{
    /// <summary>
    /// Plays the library's caller: draws an A4 page and writes it as an SVG file.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            SvgDefs defs = new SvgDefs();
            SvgPage page = new SvgPage(defs, 595, 842, 1.1f);
            page.PaperName = "A4";
            page.SheetName = "Example";
            SvgGraphics graphics = page.GetGraphics();
            graphics.DrawString("JalvoRia.Svg example", "sans-serif", 24, Color.Black, 50, 80);
            graphics.DrawLine(Color.Navy, 2, 50, 95, 545, 95);
            graphics.DrawLine(Color.Gray, 1, 50, 790, 545, 790);
            graphics.DrawLine(Color.Red, 1, 50, 150, 545, 450);
            graphics.FillRectangle(Color.LightBlue, 50, 500, 200, 100);
            // Only the part of the rectangle inside the clip, a 100 by 100 square, is shown.
            graphics.SetClip(300, 500, 100, 100);
            graphics.FillRectangle(Color.Orange, 300, 450, 245, 200);
            graphics.ResetClip();
            graphics.DrawString("clipped <rect> & text", "serif", 12, Color.DarkGreen, 300, 630);
            File.WriteAllText(args.Length > 0 ? args[0] : "page.svg", page.GetPage(true));
            page.Dispose();
        }
    }
}
