// Stand-in for iTextSharp 5, which is not served here: only the members of namespace
// iTextSharp.text.pdf that FillBlank calls, each handing on to the served iTextSharp.LGPLv2.Core.
extern alias lgpl;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LP = lgpl::iTextSharp.text.pdf;

namespace iTextSharp.text.pdf
{
    public class BaseFont
    {
        public const string IDENTITY_H = LP.BaseFont.IDENTITY_H;
        public const bool NOT_EMBEDDED = LP.BaseFont.NOT_EMBEDDED;

        internal readonly LP.BaseFont Inner;

        internal BaseFont(LP.BaseFont inner)
        {
            Inner = inner;
        }

        public static BaseFont CreateFont(string name, string encoding, bool embedded)
        {
            return new BaseFont(LP.BaseFont.CreateFont(name, encoding, embedded));
        }
    }

    public class PdfReader
    {
        internal readonly byte[] Bytes;
        internal readonly LP.PdfReader Inner;

        public PdfReader(string filename)
        {
            Bytes = File.ReadAllBytes(filename);
            Inner = new LP.PdfReader(Bytes);
        }

        public int NumberOfPages => Inner.NumberOfPages;

        public Rectangle GetPageSize(int index)
        {
            var size = Inner.GetPageSize(index);
            return new Rectangle(size.Left, size.Bottom, size.Right, size.Top);
        }

        public void Close() => Inner.Close();
    }

    public class PdfStamper
    {
        private readonly LP.PdfStamper inner;
        private readonly Stream output;

        public PdfStamper(PdfReader reader, Stream os)
        {
            output = os;
            inner = new LP.PdfStamper(reader.Inner, os);
            AcroFields = new AcroFields(inner.AcroFields);
        }

        public AcroFields AcroFields { get; }

        public bool FormFlattening
        {
            set { inner.FormFlattening = value; }
        }

        /// <summary>
        /// Writes the document and closes the output stream, so that the file can be read next.
        /// </summary>
        public void Close()
        {
            inner.Close();
            output.Dispose();
        }
    }

    public class AcroFields
    {
        private readonly LP.AcroFields inner;

        internal AcroFields(LP.AcroFields inner)
        {
            this.inner = inner;
        }

        /// <summary>
        /// Each read builds a new dictionary of new Item wrappers, unlike iTextSharp 5, whose
        /// Fields gives its own field table; adding or removing entries here does not change the
        /// form.
        /// </summary>
        public IDictionary<string, Item> Fields => inner.Fields.ToDictionary(field => field.Key, field => new Item(field.Value));

        /// <summary>
        /// An unknown name still gives an Item here, one that wraps null, unlike iTextSharp 5,
        /// which gives null; the failure shows only as a NullReferenceException once GetWidget is
        /// called.
        /// </summary>
        public Item GetFieldItem(string name) => new Item(inner.GetFieldItem(name));

        public bool SetFieldProperty(string field, string name, object value, int[] inst)
        {
            var font = value as BaseFont;
            return inner.SetFieldProperty(field, name, font != null ? font.Inner : value, inst);
        }

        /// <summary>
        /// A null value, as an unset record field gives, leaves the field empty.
        /// </summary>
        public bool SetField(string name, string value) => inner.SetField(name, value ?? "");

        public class Item
        {
            private readonly LP.AcroFields.Item inner;

            internal Item(LP.AcroFields.Item inner)
            {
                this.inner = inner;
            }

            public PdfDictionary GetWidget(int idx) => new PdfDictionary(inner.GetWidget(idx));
        }
    }

    public class PdfName
    {
        public static readonly PdfName RECT = new PdfName(LP.PdfName.Rect);

        internal readonly LP.PdfName Inner;

        private PdfName(LP.PdfName inner)
        {
            Inner = inner;
        }
    }

    public class PdfDictionary
    {
        private readonly LP.PdfDictionary inner;

        internal PdfDictionary(LP.PdfDictionary inner)
        {
            this.inner = inner;
        }

        /// <summary>
        /// A missing key still gives a PdfArray here, one that wraps null, unlike iTextSharp 5,
        /// which gives null.
        /// </summary>
        public PdfArray GetAsArray(PdfName key) => new PdfArray(inner.GetAsArray(key.Inner));
    }

    /// <summary>
    /// Works on the array that the document holds, so Set changes the document.
    /// </summary>
    public class PdfArray
    {
        private readonly LP.PdfArray inner;

        internal PdfArray(LP.PdfArray inner)
        {
            this.inner = inner;
        }

        public PdfNumber GetAsNumber(int idx) => new PdfNumber(inner.GetAsNumber(idx));

        public void Set(int idx, PdfNumber value) => inner[idx] = value.Inner;
    }

    public class PdfNumber
    {
        internal readonly LP.PdfNumber Inner;

        internal PdfNumber(LP.PdfNumber inner)
        {
            Inner = inner;
        }

        public PdfNumber(float value) : this(new LP.PdfNumber(value))
        {
        }

        public float FloatValue => Inner.FloatValue;
    }

    public class PdfWriter
    {
        private readonly LP.PdfWriter inner;

        private PdfWriter(LP.PdfWriter inner)
        {
            this.inner = inner;
        }

        public static PdfWriter GetInstance(Document document, Stream os)
        {
            document.Output = os;
            return new PdfWriter(LP.PdfWriter.GetInstance(document.Inner, os));
        }

        public PdfContentByte DirectContent => new PdfContentByte(inner.DirectContent);

        public PdfImportedPage GetImportedPage(PdfReader reader, int pageNumber)
        {
            return new PdfImportedPage(inner.GetImportedPage(reader.Inner, pageNumber));
        }
    }

    public class PdfImportedPage
    {
        internal readonly LP.PdfImportedPage Inner;

        internal PdfImportedPage(LP.PdfImportedPage inner)
        {
            Inner = inner;
        }
    }

    public class PdfContentByte
    {
        private readonly LP.PdfContentByte inner;

        internal PdfContentByte(LP.PdfContentByte inner)
        {
            this.inner = inner;
        }

        public void AddTemplate(PdfImportedPage page, float x, float y) => inner.AddTemplate(page.Inner, x, y);
    }
}
