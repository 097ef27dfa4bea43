using System.Drawing;
using System.Globalization;
using System.IO;
using System.Security;

namespace JalvoRia.Svg
{
    /// <summary>
    /// Draws the content of one <see cref="SvgPage"/>, one SVG element a line, into the page's
    /// writer; clip paths go to the shared <see cref="SvgDefs"/>.
    /// </summary>
    public class SvgGraphics
    {
        private TextWriter writer;
        private SvgDefs defs;
        /// <summary>
        /// The clip-path attribute of the clip set by SetClip, or "" when none is set.
        /// </summary>
        private string clip = "";

        public SvgGraphics(TextWriter writer, SvgDefs defs)
        {
            this.writer = writer;
            this.defs = defs;
        }

        /// <summary>
        /// Draws a line of the given colour and stroke width.
        /// </summary>
        public void DrawLine(Color color, float width, float x1, float y1, float x2, float y2)
        {
            Write("/>", "<line x1=\"{0}\" y1=\"{1}\" x2=\"{2}\" y2=\"{3}\" stroke=\"{4}\" stroke-width=\"{5}\"",
                x1, y1, x2, y2, ToHex(color), width);
        }

        /// <summary>
        /// Fills a rectangle with the given colour.
        /// </summary>
        public void FillRectangle(Color color, float x, float y, float width, float height)
        {
            Write("/>", "<rect x=\"{0}\" y=\"{1}\" width=\"{2}\" height=\"{3}\" fill=\"{4}\"",
                x, y, width, height, ToHex(color));
        }

        /// <summary>
        /// Draws a text whose baseline starts at x, y.
        /// </summary>
        public void DrawString(string s, string fontFamily, float fontSize, Color color, float x, float y)
        {
            Write(">" + SecurityElement.Escape(s) + "</text>",
                "<text x=\"{0}\" y=\"{1}\" font-family=\"{2}\" font-size=\"{3}\" fill=\"{4}\"",
                x, y, SecurityElement.Escape(fontFamily), fontSize, ToHex(color));
        }

        /// <summary>
        /// Adds a clip path to the defs; the elements drawn after it are clipped by it.
        /// </summary>
        public void SetClip(float x, float y, float width, float height)
        {
            clip = " clip-path=\"url(#clip" + defs.AddClip(x, y, width, height) + ")\"";
        }

        /// <summary>
        /// Ends the clipping set by SetClip.
        /// </summary>
        public void ResetClip()
        {
            clip = "";
        }

        /// <summary>
        /// Writes one element: its start, the clip, then its end and "\r\n".
        /// </summary>
        private void Write(string end, string start, params object[] args)
        {
            writer.Write(string.Format(CultureInfo.InvariantCulture, start, args) + clip + end + "\r\n");
        }

        private static string ToHex(Color color)
        {
            return string.Format("#{0:X2}{1:X2}{2:X2}", color.R, color.G, color.B);
        }
    }
}
