// Stand-in for iTextSharp 5, which is not served here: only the members of namespace
// iTextSharp.text that FillBlank calls, each handing on to the served iTextSharp.LGPLv2.Core.
extern alias lgpl;
using L = lgpl::iTextSharp.text;

namespace iTextSharp.text
{
    public class Rectangle
    {
        public Rectangle(float llx, float lly, float urx, float ury)
        {
            Left = llx;
            Bottom = lly;
            Right = urx;
            Top = ury;
        }

        public float Left { get; }
        public float Bottom { get; }
        public float Right { get; }
        public float Top { get; }

        internal L.Rectangle ToInner()
        {
            return new L.Rectangle(Left, Bottom, Right, Top);
        }
    }

    public class Font
    {
        public const int NORMAL = L.Font.NORMAL;
        public const int BOLD = L.Font.BOLD;
        public const int ITALIC = L.Font.ITALIC;
        public const int UNDERLINE = L.Font.UNDERLINE;
        public const int STRIKETHRU = L.Font.STRIKETHRU;

        internal readonly L.Font Inner;

        internal Font(L.Font inner)
        {
            Inner = inner;
        }

        public Font(pdf.BaseFont bf, float size, int style) : this(new L.Font(bf.Inner, size, style))
        {
        }

        public pdf.BaseFont BaseFont => new pdf.BaseFont(Inner.BaseFont);
    }

    public static class FontFactory
    {
        public const string HELVETICA = L.FontFactory.HELVETICA;

        public static Font GetFont(string fontname, float size, int style)
        {
            return new Font(L.FontFactory.GetFont(fontname, size, style));
        }
    }

    public class Document
    {
        internal readonly L.Document Inner = new L.Document();
        internal System.IO.Stream Output;

        public void Open() => Inner.Open();
        public bool SetPageSize(Rectangle pageSize) => Inner.SetPageSize(pageSize.ToInner());
        public bool NewPage() => Inner.NewPage();
        /// <summary>
        /// Writes the document and closes the writer's output stream, so that the file can be
        /// read next.
        /// </summary>
        public void Close()
        {
            Inner.Close();
            Output?.Dispose();
        }
    }
}
