/*
 * "PDF / Drucken": writes the documentation of a device file into a PDF, a heading per group and
 * one line per line of each value node's GetDoc text, over the parameter, settings and
 * documentation trees and only for the nodes in the device's variants. The file is saved under
 * DocumentsPath, named after the device file, and opened with the shell. Windows' fonts are used
 * under Windows; elsewhere the DejaVu Sans fonts are.
 */
using MiveTra.Interfaces;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using TordeTix.IO;

namespace TordeTix.App
{
    public static class Pdf
    {
        private const double Margin = 50, LineHeight = 14;

        public static void PrintDeviceFile(IDeviceFile deviceFile)
        {
            Process.Start(WriteDeviceFile(deviceFile));
        }

        public static string WriteDeviceFile(IDeviceFile deviceFile)
        {
            GlobalFontSettings.UseWindowsFontsUnderWindows = true;
            GlobalFontSettings.FallbackFontResolver = GlobalFontSettings.FallbackFontResolver ?? new DejaVuFontResolver();
            var writer = new Writer();
            writer.Line($"{deviceFile.Label}", true);
            writer.Line(deviceFile.Text, false);
            writer.Line(Path.GetFileName(deviceFile.FileName), false);
            foreach (var tree in new[] { deviceFile.ParameterTree, deviceFile.FunctionTree, deviceFile.DocTree })
            {
                if (tree != null)
                {
                    writer.Group(tree, 0);
                }
            }
            string name = Path.GetFileNameWithoutExtension(deviceFile.FileName);
            string file = Path.Combine(PathSettings.DocumentsPath, (string.IsNullOrEmpty(name) ? deviceFile.Label : name) + ".pdf");
            writer.Document.Save(file);
            return file;
        }

        private class DejaVuFontResolver : IFontResolver
        {
            public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic) => new FontResolverInfo(bold ? "DejaVuSans-Bold" : "DejaVuSans");

            public byte[] GetFont(string faceName) => File.ReadAllBytes($"/usr/share/fonts/truetype/dejavu/{faceName}.ttf");
        }

        private class Writer
        {
            public readonly PdfDocument Document = new PdfDocument();
            private readonly XFont font = new XFont("Arial", 10, XFontStyleEx.Regular);
            private readonly XFont bold = new XFont("Arial", 11, XFontStyleEx.Bold);
            private XGraphics graphics;
            private PdfPage page;
            private double y;

            public void Group(IGroupNode group, int depth)
            {
                Line(new string(' ', 4 * depth) + group.GetDoc(), true);
                foreach (var node in group.Childs)
                {
                    if (!node.IsInVariants())
                    {
                        continue;
                    }
                    if (node is IGroupNode child)
                    {
                        Group(child, depth + 1);
                    }
                    else
                    {
                        foreach (string line in node.GetDoc().TrimEnd().Split('\n'))
                        {
                            Line(new string(' ', 4 * depth + 4) + line.TrimEnd('\r'), false);
                        }
                    }
                }
            }

            public void Line(string text, bool heading)
            {
                if (graphics == null || y > page.Height.Point - Margin)
                {
                    graphics?.Dispose();
                    // A new page reads RegionInfo.CurrentRegion, which Mono refuses for a neutral
                    // culture such as the program's "de": the page is made in its specific form.
                    CultureInfo culture = CultureInfo.CurrentCulture;
                    CultureInfo.CurrentCulture = CultureInfo.CreateSpecificCulture(culture.Name);
                    page = Document.AddPage();
                    CultureInfo.CurrentCulture = culture;
                    graphics = XGraphics.FromPdfPage(page);
                    y = Margin;
                }
                graphics.DrawString(text ?? "", heading ? bold : font, XBrushes.Black, new XPoint(Margin, y));
                y += LineHeight;
            }
        }
    }
}
