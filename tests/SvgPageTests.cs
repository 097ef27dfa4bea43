/*
 * xUnit tests that draw through SvgGraphics onto SvgPage objects and check the text and bytes the
 * pages return. Each test builds its own SvgDefs and pages, draws, and then reads the result with
 * GetPage or GetBytes, sometimes after Close or Dispose. Together they cover the svg wrapper's
 * attributes, the element order and escaping, the numbering of clip ids when pages share one
 * SvgDefs, independence from the current culture, and an empty result after disposal.
 */
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Xml;
using Xunit;

namespace JalvoRia.Svg.Tests
{
    public class SvgPageTests
    {
        [Fact]
        public void GetPageWrapsTheContentTheSameOnEveryCall()
        {
            SvgDefs defs = new SvgDefs();
            SvgPage page = new SvgPage(defs, 595, 842, 1.1f);
            SvgGraphics graphics = page.GetGraphics();
            graphics.DrawLine(Color.Red, 2, 10, 20, 30, 40);
            // In a fresh SvgDefs this clip gets index 0, so its id is clip0; the rectangle drawn
            // next carries it, and the text drawn after ResetClip carries none.
            graphics.SetClip(0, 0, 50, 50);
            graphics.FillRectangle(Color.Blue, 5, 5, 100, 100);
            graphics.ResetClip();
            graphics.DrawString("a < b & c", "Arial", 12, Color.Black, 10, 60);

            string document = page.GetPage(true);
            Assert.StartsWith("<svg width=\"595pt\" height=\"842pt\" viewBox=\"0 0 595 842\" " +
                "style=\"overflow: scroll\" version=\"1.1\"", document);
            XmlDocument xml = new XmlDocument();
            xml.LoadXml(document);
            XmlElement svg = xml.DocumentElement;
            // The defs element is expected before the drawn elements, which follow in the order
            // they were drawn.
            Assert.Equal(new[] { "defs", "line", "rect", "text" },
                new[] { svg.ChildNodes[0].Name, svg.ChildNodes[1].Name, svg.ChildNodes[2].Name, svg.ChildNodes[3].Name });
            Assert.Equal("clip0", ((XmlElement)svg.ChildNodes[0].FirstChild).GetAttribute("id"));
            Assert.Equal("url(#clip0)", ((XmlElement)svg.ChildNodes[2]).GetAttribute("clip-path"));
            Assert.Equal("", ((XmlElement)svg.ChildNodes[3]).GetAttribute("clip-path"));
            // InnerText decodes the entities that SecurityElement.Escape wrote, so the raw string
            // comes back.
            Assert.Equal("a < b & c", svg.ChildNodes[3].InnerText);

            // The same document must come back after Close and after GetBytes.
            page.Close();
            Assert.Equal(document, page.GetPage(true));
            page.GetBytes();
            Assert.Equal(document, page.GetPage(true));
        }

        [Fact]
        public void DrawingWritesOneElementALineInOrder()
        {
            SvgPage page = new SvgPage(new SvgDefs());
            SvgGraphics graphics = page.GetGraphics();
            // ToHex writes each channel as two hex digits, so (1, 2, 255) gives #0102FF; invariant
            // formatting writes 0.5 with a dot.
            graphics.DrawLine(Color.FromArgb(1, 2, 255), 0.5f, 1, 2, 3, 4);
            graphics.FillRectangle(Color.Lime, 1.5f, 2, 3, 4);
            // Escape turns the double quote into &quot; and the single quote into &apos;.
            graphics.DrawString("x\"y'", "Serif", 10, Color.Black, 5, 6);

            Assert.Equal("<line x1=\"1\" y1=\"2\" x2=\"3\" y2=\"4\" stroke=\"#0102FF\" stroke-width=\"0.5\"/>\r\n" +
                "<rect x=\"1.5\" y=\"2\" width=\"3\" height=\"4\" fill=\"#00FF00\"/>\r\n" +
                "<text x=\"5\" y=\"6\" font-family=\"Serif\" font-size=\"10\" fill=\"#000000\">x&quot;y&apos;</text>\r\n",
                page.GetPage());
        }

        [Fact]
        public void PagesSharingDefsHoldTheirOwnRangeOfClipPaths()
        {
            SvgDefs defs = new SvgDefs();
            SvgPage first = new SvgPage(defs, 100, 100, 1.1f);
            SvgPage second = new SvgPage(defs, 100, 100, 1.1f);
            first.GetGraphics().SetClip(0, 0, 1, 1);
            first.GetGraphics().FillRectangle(Color.Red, 0, 0, 2, 2);
            // Clip indices follow call order across pages: 0 from the first page, then 1 and 2
            // from the second. This offset and the next offset on the first page split them so
            // that the first page holds clip0 and the second holds clip1 and clip2.
            second.ClipStartOffset = 1;
            first.SetClipNextOffset(1);
            second.GetGraphics().SetClip(0, 0, 2, 2);
            // The second SetClip replaces the clip attribute, so the rectangle refers to clip2 and
            // not to clip1.
            second.GetGraphics().SetClip(0, 0, 3, 3);
            second.GetGraphics().FillRectangle(Color.Red, 0, 0, 2, 2);

            string firstPage = first.GetPage(true);
            string secondPage = second.GetPage(true);
            Assert.Contains("clip-path=\"url(#clip0)\"", firstPage);
            Assert.Contains("<defs>\r\n<clipPath id=\"clip0\"><rect x=\"0\" y=\"0\" width=\"1\" height=\"1\"/></clipPath>\r\n</defs>\r\n", firstPage);
            Assert.DoesNotContain("clip1", firstPage);
            Assert.Contains("clip-path=\"url(#clip2)\"", secondPage);
            Assert.Contains("<defs>\r\n<clipPath id=\"clip1\">", secondPage);
            Assert.Contains("<clipPath id=\"clip2\">", secondPage);
            Assert.DoesNotContain("id=\"clip0\"", secondPage);
            // The defs hold indices 0 to 2, so start 3 is not below end 3 and ToString returns "".
            Assert.Equal("", defs.ToString(3, -1));
        }

        [Fact]
        public void ContentAloneComesWithoutWrapperAndAsUtf8WithoutBom()
        {
            SvgPage page = new SvgPage(new SvgDefs(), 1.2f);
            page.GetGraphics().SetClip(0, 0, 1, 1);
            page.GetGraphics().DrawString("é", "Arial", 12, Color.Black, 0, 0);
            page.Close();

            string content = page.GetPage(false);
            // The clip attribute is added after an element's start, so the element still begins
            // with "<text ".
            Assert.StartsWith("<text ", content);
            Assert.Equal(content, page.GetPage());
            // Encoding.UTF8.GetBytes writes no byte order mark, so equal bytes show that GetBytes
            // writes none either.
            Assert.Equal(Encoding.UTF8.GetBytes(content), page.GetBytes());
        }

        [Fact]
        public void SettingsShowInTheWrapper()
        {
            SvgPage page = new SvgPage(new SvgDefs());
            page.SheetName = null;
            page.PaperSize = new SizeF(210.5f, 297);
            page.Version = 2;

            // A null SheetName is expected to read back as "".
            Assert.Equal("", page.SheetName);
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
            // With a comma as the decimal separator, 210.5 still has to appear with a dot.
            comma.NumberFormat.NumberDecimalSeparator = ",";
            CultureInfo.CurrentCulture = comma;
            try
            {
                Assert.StartsWith("<svg width=\"210.5pt\" height=\"297pt\" viewBox=\"0 0 210.5 297\" " +
                    "style=\"overflow: scroll\" version=\"2\"", page.GetPage(true));
            }
            finally
            {
                // The culture is restored in finally so that the other tests run under the
                // original culture even if the assertion fails.
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void DisposedPageHasNoContent()
        {
            SvgPage page = new SvgPage(new SvgDefs());
            page.GetGraphics().DrawLine(Color.Red, 1, 0, 0, 1, 1);
            page.Dispose();

            // After Dispose, GetBytes is expected to give null and GetPage an empty string.
            Assert.Null(page.GetBytes());
            Assert.Equal("", page.GetPage());
        }
    }
}
