using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace JalvoRia.Svg
{
    /// <summary>
    /// The SVG definitions shared by the pages of one document: the clip paths, in order, the
    /// offset of each being its index, so that their ids stay unique across the pages.
    /// </summary>
    public class SvgDefs
    {
        private List<string> clipPaths = new List<string>();

        /// <summary>
        /// Adds one rectangular clip path and returns its index.
        /// </summary>
        internal int AddClip(float x, float y, float width, float height)
        {
            clipPaths.Add(string.Format(CultureInfo.InvariantCulture,
                "<clipPath id=\"clip{0}\"><rect x=\"{1}\" y=\"{2}\" width=\"{3}\" height=\"{4}\"/></clipPath>\r\n",
                clipPaths.Count, x, y, width, height));
            return clipPaths.Count - 1;
        }

        /// <summary>
        /// The defs element with the clip paths from startOffset up to, not including, nextOffset
        /// (-1: through the last); "" when that range holds none.
        /// </summary>
        public string ToString(int startOffset, int nextOffset)
        {
            int end = nextOffset == -1 ? clipPaths.Count : nextOffset;
            if (startOffset >= end) return "";
            StringBuilder builder = new StringBuilder("<defs>\r\n");
            for (int i = startOffset; i < end; i++)
            {
                builder.Append(clipPaths[i]);
            }
            return builder.Append("</defs>\r\n").ToString();
        }
    }
}
