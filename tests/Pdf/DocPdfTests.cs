/*
 * Tests DocPDF on real files: the constructor switches the process's current directory to a fresh
 * temporary folder, and Dispose switches it back. Each test writes small PDFs with PdfPig's
 * builder, then checks a field rectangle read from the template, the page that a merge produces,
 * and the text read inside a field region.
 */
using System;
using System.IO;
using FillBlank.ViewModel;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;
using Xunit;

namespace FillBlank.Tests
{
    /// <summary>
    /// DocPDF reads Templates\ under the current folder: each test runs in a new folder holding a
    /// copy of the shipped Template.pdf.
    /// </summary>
    public class DocPdfTests : IDisposable
    {
        /// <summary>
        /// A field initializer runs before the constructor body, so this holds the folder from
        /// before the switch.
        /// </summary>
        private readonly string previous = Directory.GetCurrentDirectory();

        public DocPdfTests()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(dir, "Templates"));
            // The source is the test build output, so Template.pdf must be copied there for every
            // test to start.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Templates", "Template.pdf"), Path.Combine(dir, "Templates", "Template.pdf"));
            Directory.SetCurrentDirectory(dir);
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(previous);
        }

        /// <summary>
        /// One page of the given size in points; each line is 10-point Helvetica with its baseline
        /// starting at (X, Y), measured from the lower left corner.
        /// </summary>
        private static void WritePdf(string path, double width, double height, params (string Text, double X, double Y)[] lines)
        {
            var builder = new PdfDocumentBuilder();
            var font = builder.AddStandard14Font(Standard14Font.Helvetica);
            var page = builder.AddPage(width, height);
            foreach (var line in lines)
                page.AddText(line.Text, 10, new PdfPoint(line.X, line.Y), font);
            File.WriteAllBytes(path, builder.Build());
        }

        [Fact]
        public void FieldPositionIsReadFromTheTemplate()
        {
            var rect = DocPDF.GetRectangleInsert("R3");
            // Values are in the order Left, Bottom, Right, Top, so R3 is 822 - 441 = 381 points
            // wide and 491 - 475 = 16 high.
            Assert.Equal(new[] { 441f, 475f, 822f, 491f }, new[] { rect.Left, rect.Bottom, rect.Right, rect.Top });
        }

        [Fact]
        public void PreviewMergeDrawsTheFieldsOverTheBlank()
        {
            WritePdf("blank.pdf", 600, 400, ("BLANKTEXT", 50, 300));
            WritePdf("fields.pdf", 300, 200, ("FIELDTEXT", 50, 100));

            DocPDF.MergeTwoPdfsToSingle("blank.pdf", "fields.pdf", "merged.pdf", false);

            using (var merged = PdfDocument.Open("merged.pdf"))
            {
                var page = merged.GetPage(1);
                // The merged file has a single page, and its size comes from the blank (600 by
                // 400) rather than from the 300 by 200 fields page.
                Assert.Equal(new object[] { 1, 600.0, 400.0 }, new object[] { merged.NumberOfPages, page.Width, page.Height });
                Assert.Contains("BLANKTEXT", page.Text);
                Assert.Contains("FIELDTEXT", page.Text);
            }
        }

        [Fact]
        public void BlankTextIsReadWithinTheRegionOfTwoFields()
        {
            // L14 lies under L13 in the left half: the region spans both rows.
            WritePdf(Path.Combine("Templates", "Blank.pdf"), 842, 595, ("TOP", 30, 500), ("INSIDE", 30, 360), ("RIGHT", 460, 360));

            // Of the three lines, only INSIDE at (30, 360) lies in the region; TOP and RIGHT fall
            // outside it, and the result ends with Environment.NewLine.
            Assert.Equal("INSIDE" + Environment.NewLine, DocPDF.GetText("L14", "L13"));
            // The whole page is read: rows are joined with a bare \n, and INSIDE and RIGHT, on the
            // same baseline, are joined by one space for the gap between them.
            Assert.Equal("TOP\nINSIDE RIGHT", DocPDF.ReadText());
        }
    }
}
