// Stand-in for iTextSharp 5, which is not served here: only the text extraction members of
// namespace iTextSharp.text.pdf.parser that FillBlank calls, handing on to the served PdfPig.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Content;

namespace iTextSharp.text.pdf.parser
{
    public interface ITextExtractionStrategy
    {
        string Extract(IEnumerable<Letter> letters);
    }

    /// <summary>
    /// Letters in the order the page draws them; a new line where the baseline moves, a space
    /// where a gap is left.
    /// </summary>
    public class SimpleTextExtractionStrategy : ITextExtractionStrategy
    {
        public string Extract(IEnumerable<Letter> letters)
        {
            var text = new StringBuilder();
            Letter last = null;
            foreach (var letter in letters)
            {
                if (last != null)
                {
                    if (Math.Abs(letter.StartBaseLine.Y - last.StartBaseLine.Y) > last.PointSize / 2)
                        text.Append('\n');
                    else if (letter.StartBaseLine.X - last.EndBaseLine.X > last.PointSize * 0.15
                        && letter.Value != " " && last.Value != " ")
                        text.Append(' ');
                }
                text.Append(letter.Value);
                last = letter;
            }
            return text.ToString();
        }
    }

    /// <summary>
    /// Letters by their place on the page: lines from top to bottom, each from left to right.
    /// </summary>
    public class LocationTextExtractionStrategy : ITextExtractionStrategy
    {
        public string Extract(IEnumerable<Letter> letters)
        {
            return new SimpleTextExtractionStrategy().Extract(letters
                .OrderByDescending(letter => Math.Round(letter.StartBaseLine.Y))
                .ThenBy(letter => letter.StartBaseLine.X));
        }
    }

    public abstract class RenderFilter
    {
        internal abstract bool Allows(Letter letter);
    }

    /// <summary>
    /// Keeps the letters whose baseline starts inside the region.
    /// </summary>
    public class RegionTextRenderFilter : RenderFilter
    {
        private readonly Rectangle region;

        public RegionTextRenderFilter(Rectangle region)
        {
            this.region = region;
        }

        internal override bool Allows(Letter letter)
        {
            var start = letter.StartBaseLine;
            return start.X >= region.Left && start.X <= region.Right && start.Y >= region.Bottom && start.Y <= region.Top;
        }
    }

    public class FilteredTextRenderListener : ITextExtractionStrategy
    {
        private readonly ITextExtractionStrategy strategy;
        private readonly RenderFilter[] filters;

        public FilteredTextRenderListener(ITextExtractionStrategy strategy, params RenderFilter[] filters)
        {
            this.strategy = strategy;
            this.filters = filters;
        }

        public string Extract(IEnumerable<Letter> letters)
        {
            return strategy.Extract(letters.Where(letter => filters.All(filter => filter.Allows(letter))));
        }
    }

    public static class PdfTextExtractor
    {
        public static string GetTextFromPage(PdfReader reader, int pageNumber, ITextExtractionStrategy strategy)
        {
            using (var document = PdfDocument.Open(reader.Bytes))
            {
                return strategy.Extract(document.GetPage(pageNumber).Letters);
            }
        }
    }
}
