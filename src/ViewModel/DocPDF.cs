/*
 * Fills the form fields of a PDF template with values from a Diplom record and the stored
 * settings, then opens the result in the system's PDF viewer. Check and Print each open
 * Template.pdf with a stamper and pass it to FillFields. FillFields sets the fonts, shifts every
 * field widget by the configured offsets, writes each value into a pair of L and R fields,
 * flattens the form and closes the stamper, after which the caller closes the reader. Check also
 * lays the filled page over page one of Blank.pdf with MergeTwoPdfsToSingle to give a preview on
 * the blank, while Print opens the filled form on its own. The static helpers read text and field
 * positions from the templates in the Templates folder under the current working directory.
 */
namespace FillBlank.ViewModel
{
  using System;
  using System.IO;
  using System.Collections.Generic;
  using System.Text;
  using System.Windows;
  using System.Diagnostics;

  using iTextSharp.text;
  using iTextSharp.text.pdf;
  using iTextSharp.text.pdf.parser;

  using FillBlank.Model;

  public class DocPDF
  {
    DataService proxy;

    /// <summary>
    /// Russian month names in genitive form, as written after a day number; FillFields indexes them
    /// with Month - 1, so January is element 0.
    /// </summary>
    List<string> months = new List<string> { "января", "февраля", "марта", "апреля", "мая", "июня", "июля",
          "августа", "сентября", "октября", "ноября", "декабря"};

    /// <summary>
    /// Supplies the fonts, font sizes, widget offsets and header texts used by FillFields; the
    /// constructor reloads it, so each DocPDF works with the values stored at the time it is
    /// created.
    /// </summary>
    private readonly ISettingsModel _settings = SettingsModelBuilder.GetNewSettings();

    private Diplom dip = new Diplom();

    public DocPDF(Diplom dip)
    {
      proxy = new DataService();
      _settings.Reload();
      this.dip = dip;
    }
   private static int ConvertFontStyle(System.Drawing.FontStyle fontStyle)
{
    // Maps a single System.Drawing style to the matching iText style constant; combined flags such
    // as Bold | Italic match no case and give -1.
    switch (fontStyle) {
        case System.Drawing.FontStyle.Regular:
            return Font.NORMAL;
        case System.Drawing.FontStyle.Bold:
            return Font.BOLD;
        case System.Drawing.FontStyle.Italic:
            return Font.ITALIC;
        case System.Drawing.FontStyle.Underline:
            return Font.UNDERLINE;
        case System.Drawing.FontStyle.Strikeout:
            return Font.STRIKETHRU;
        default:
            return -1;
    }
}
    /// <summary>
    /// Turns 0 into an empty string so that an unset number leaves its field blank; 7 gives "7".
    /// </summary>
    string IntString(int value) { return (value == 0) ? "" : value.ToString(); }
    /// <summary>
    /// Returns 0, the title font, for the header fields L1_0 to L5 and R1_0 to R5, and 2, the text
    /// font, for every other field name.
    /// </summary>
    public int DefineFontField(string fld)
    {
      int fnt = 2;
      if (fld == "L1_0" || fld == "L1_1" || fld == "L2_0" || fld == "L2_1" || fld == "L3" || fld == "L4" || fld == "L5")
      {
        fnt = 0;
      }
      if (fld == "R1_0" || fld == "R1_1" || fld == "R2_0" || fld == "R2_1" || fld == "R3" || fld == "R4" || fld == "R5")
      {
        fnt = 0;
      }
      return fnt;
    }
    // Проверка занятости файла
    private bool IsFileLocked(FileInfo file)
    {
      FileStream stream = null;
      try
      {
        // Opening with FileShare.None fails while any other process, such as a PDF viewer, holds
        // the file, and the IOException turns that into true; a missing file raises
        // FileNotFoundException, a subclass, so it is reported as locked too. Other exception
        // types are not caught and reach the caller.
        stream = file.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
      }
      catch (IOException)
      {
        //the file is unavailable because it is:
        //still being written to
        //or being processed by another thread
        //or does not exist (has already been processed)
        return true;
      }
      finally
      {
        // The probe stream is closed at once so that the exclusive handle is released before the
        // caller opens the file.
        if (stream != null)
          stream.Close();
      }
      return false;
    }
    public static string ReadText()
    {
      // The path is built from the current working directory, so the Templates folder must sit in
      // the directory the program was started from.
      iTextSharp.text.pdf.PdfReader reader = new iTextSharp.text.pdf.PdfReader(System.IO.Directory.GetCurrentDirectory() + "\\Templates\\Blank.pdf");
      var output = new System.Text.StringBuilder();
      // PdfReader pages are numbered from 1, so the loop runs from 1 through NumberOfPages; each
      // page's text is appended with no separator between pages.
      for (int i = 1; i <= reader.NumberOfPages; i++)
      {
        iTextSharp.text.pdf.parser.ITextExtractionStrategy strategy = new iTextSharp.text.pdf.parser.SimpleTextExtractionStrategy();
        string text = iTextSharp.text.pdf.parser.PdfTextExtractor.GetTextFromPage(reader, i, strategy);

        output.Append(text);
      }
      reader.Close();

      return output.ToString();
    }
    public static string GetText(string fld1, string fld2)
    {
      PdfReader _reader = new PdfReader(System.IO.Directory.GetCurrentDirectory() + "\\Templates\\Blank.pdf");
      Rectangle from_rec1 = GetRectangleInsert(fld1);
      Rectangle from_rec2 = GetRectangleInsert(fld2);
      // The region runs from the lower-left corner of fld1 to the upper-right corner of fld2, so
      // fld1 must be the lower-left field; fld1 at [50,100,150,120] and fld2 at [200,300,400,320]
      // give the region 50,100 to 400,320.
      Rectangle from_rec = new Rectangle(from_rec1.Left, from_rec1.Bottom, from_rec2.Right, from_rec2.Top);
      // The field positions come from Template.pdf, while the text is read from Blank.pdf, so the
      // region only lines up when both files share the same page layout.
      RenderFilter[] regFilter = { new RegionTextRenderFilter(from_rec) };

      var output = new System.Text.StringBuilder();

      ITextExtractionStrategy strategy;
      for (int i = 1; i <= _reader.NumberOfPages; i++)
      {
        // A new strategy is built for each page because a LocationTextExtractionStrategy
        // accumulates the text it has seen; only text that falls inside the region passes the
        // filter.
        strategy = new FilteredTextRenderListener(new LocationTextExtractionStrategy(), regFilter);
        output.AppendLine(PdfTextExtractor.GetTextFromPage(_reader, i, strategy));
      }
      _reader.Close();
      return output.ToString();
    }

    public static Rectangle GetRectangleInsert(string fld)   //Позиция на листе формы, заданного поля
    {
      string dir = System.IO.Directory.GetCurrentDirectory();
      string InputFile1 = dir + "\\Templates\\Template.pdf";
      string OutputFile = dir + "\\Templates\\Image$.pdf";
      PdfReader reader = new PdfReader(InputFile1);
      // The stamper is created only to reach the form fields, and closing it rewrites Image$.pdf
      // each time this method runs.
      PdfStamper stamper = new PdfStamper(reader, new FileStream(OutputFile, FileMode.Create));
      PdfArray parray = stamper.AcroFields.GetFieldItem(fld).GetWidget(0).GetAsArray(PdfName.RECT);
      // The RECT array of the field's first widget holds llx, lly, urx and ury in PDF units, and
      // these become the rectangle's corners in that order.
      Rectangle rectangle = new Rectangle(parray.GetAsNumber(0).FloatValue, parray.GetAsNumber(1).FloatValue, parray.GetAsNumber(2).FloatValue, parray.GetAsNumber(3).FloatValue);
      stamper.Close();
      reader.Close();
      return rectangle;
    }

    private string TokenizeFio(string fio)
    {
      char[] delimiterChars = { ' ' };
      string col = "";
      if (fio == null) { return null; }
      string[] sp = fio.Split(delimiterChars);
      foreach (string s in sp)
      {
        // Splitting on single spaces yields empty strings for runs of spaces, and these are
        // dropped; "A  B C" gives "A\nB\nC\n". A null input returns null.
        if ((s != " ") && (s != ""))
        {
          col += s + "\n";
        }
      }
      return col;
    }
    private string TokenizeFioVar0(string fio)
    {
      char[] delimiterChars = { ' ' };
      string col = "";
      if (fio == null) { return null; }
      string[] sp = fio.Split(delimiterChars);
      int i = 0;
      foreach (string s in sp)
      {
        if ((s != " ") && (s != ""))
        {
          // The first word gets its own line and the remaining words are joined by spaces: "A B C"
          // gives "A\nB C ".
          if (i == 0) { col += s + "\n"; }
          else { col += s + " "; }
          i++;
        }
      }
      return col;
    }
    private string Tokenize2Fio(string fio)
    {
      char[] delimiterChars = { ' ' };
      string col = "";
      if (fio == null) { return null; }
      string[] sp = fio.Split(delimiterChars);
      foreach (string s in sp)
      {
        if ((s != " ") && (s != ""))
        {
          // Each word is followed by a blank line: "A B" gives "A\n\nB\n\n".
          col += s + "\n\n";
        }
      }
      return col;
    }
    private string TokenizeString(string fld)
    {
      // Splits on line breaks instead, drops empty lines and lines that are a single space, and
      // follows each kept line with a blank line: "x\n\ny" gives "x\n\ny\n\n".
      char[] delimiterChars = { '\n' };
      string col = "";
      if (fld == null) { return null; }
      string[] sp = fld.Split(delimiterChars);
      foreach (string s in sp)
      {
        if ((s != " ") && (s != ""))
        {
          col += s + "\n\n";
        }
      }
      return col;
    }

    private Font CreateFontFromTTF(string fndttf)
    {
      Font fnt = null;
      string fnm = null;
      // Maps a family name to its file in the Windows Fonts folder; any other name falls back to
      // the Times New Roman file.
      switch (fndttf)
      {
        case "Arial":
          fnm = "arial.ttf";
          break;
        case "Times New Roman":
          fnm = "times.ttf";
          break;
        case "Courier New":
          fnm = "cour.ttf";
          break;
        default:
          fnm = "times.ttf";
          break;
      }

      try
      {
        // IDENTITY_H encoding addresses glyphs by Unicode so that Cyrillic text can be drawn;
        // FillFields uses only the BaseFont, so the size of 12 here does not reach the fields.
        fnt = new Font(BaseFont.CreateFont(System.IO.Path.Combine(Environment.GetFolderPath(System.Environment.SpecialFolder.Fonts),
            fnm), BaseFont.IDENTITY_H, BaseFont.NOT_EMBEDDED), 12, Font.NORMAL);
      }
      catch
      {
        // Any failure to load the font file falls back to the built-in Helvetica.
        fnt = FontFactory.GetFont(FontFactory.HELVETICA, 8, Font.NORMAL);
      }

      return fnt;
    }

    public void FillFields(iTextSharp.text.pdf.PdfStamper stamper)
    {
      //Уменьшение размера поля

      AcroFields Fields = stamper.AcroFields;
      float tSizeF = 0;

      // Each font setting is converted to its name with ToString and loaded; the matching size
      // setting is applied per field in the loop.
      Font _Font0 = CreateFontFromTTF(_settings.FntTitle.ToString());   //Заголовок
      Font _Font1 = CreateFontFromTTF(_settings.FntData.ToString());    //Данные
      Font _Font2 = CreateFontFromTTF(_settings.FntText.ToString());    //Текст

      iTextSharp.text.Font font = null;


      if (Fields != null)
      {
        if ((Fields.Fields != null) && (Fields.Fields.Count > 0))
        {
          foreach (string k in Fields.Fields.Keys)
          {
            int ffnt = DefineFontField(k);
            // DefineFontField yields 0 or 2 here, so header fields get the title font and size and
            // every other field gets the text font and size.
            if (ffnt == 0) { font = _Font0; tSizeF = (float)_settings.FntTitleSize; }
            if (ffnt == 1) { font = _Font1; tSizeF = (float)_settings.FntDataSize; }
            if (ffnt == 2) { font = _Font2; tSizeF = (float)_settings.FntTextSize; }

            // The textfont and textsize properties shape the appearance that SetField builds
            // later, so they are set before any value is written below.
            Fields.SetFieldProperty(k, "textfont", font.BaseFont, null);
            Fields.SetFieldProperty(k, "textsize", tSizeF, null);
            PdfArray parray = Fields.GetFieldItem(k).GetWidget(0).GetAsArray(PdfName.RECT);
            // Each widget rectangle [llx, lly, urx, ury] is moved by subtracting DLeft from both x
            // values and DTop from both y values, which keeps its size; [100,700,200,720] with
            // DLeft 3 and DTop 5 becomes [97,695,197,715], so positive settings move fields left
            // and down.
            parray.Set(1, new PdfNumber(parray.GetAsNumber(1).FloatValue - _settings.DTop));
            parray.Set(0, new PdfNumber(parray.GetAsNumber(0).FloatValue - _settings.DLeft));
            parray.Set(3, new PdfNumber(parray.GetAsNumber(3).FloatValue - _settings.DTop));
            parray.Set(2, new PdfNumber(parray.GetAsNumber(2).FloatValue - _settings.DLeft));
          }
        }
      }

      // Each value is written to two fields, one whose name starts with L and one with R, so both
      // copies carry identical data.
      Fields.SetField("L1_0", _settings.MedName0);
      Fields.SetField("L1_1", _settings.MedName1);
      Fields.SetField("L2_0", _settings.Address0);
      Fields.SetField("L2_1", _settings.Address1);
      Fields.SetField("L3", _settings.License);
      Fields.SetField("L4", _settings.FormCode);
      Fields.SetField("L5", _settings.EntityCode);

      Fields.SetField("R1_0", _settings.MedName0);
      Fields.SetField("R1_1", _settings.MedName1);
      Fields.SetField("R2_0", _settings.Address0);
      Fields.SetField("R2_1", _settings.Address1);
      Fields.SetField("R3", _settings.License);
      Fields.SetField("R4", _settings.FormCode);
      Fields.SetField("R5", _settings.EntityCode);

      string day, month, year;
      // The day is padded to two digits (5 becomes "05"), the month is written as a word, and D0
      // keeps only the last two digits of its year, so 2024 gives "24".
      if (dip.D0.Day <= 9) { day = "0" + dip.D0.Day.ToString(); } else { day = dip.D0.Day.ToString(); }
      month = months[dip.D0.Month - 1];
      year = dip.D0.Year.ToString().Substring(2, 2);
      Fields.SetField("L6", day);
      Fields.SetField("L7", month);
      Fields.SetField("L8", year);
      Fields.SetField("R6", day);
      Fields.SetField("R7", month);
      Fields.SetField("R8", year);

      string[] FIO = { "", "", "" };
      char[] delimiterChars = { ' ' };
      // D1 is split on single spaces: the first word goes to the 9_0 fields, and every later word
      // is followed by three spaces in the 9_1 fields, so "A B C" gives "A" and "B   C   ". When
      // D1 is null, the default three empty strings give an empty 9_0 and six spaces in 9_1.
      if (dip.D1 != null) { FIO = dip.D1.Split(delimiterChars); }
      Fields.SetField("L9_0", FIO[0]);
      string LineFio = "";
      for (int i = 1; i < FIO.Length; i++)
      {
        LineFio += FIO[i] + "   ";
      }
      Fields.SetField("L9_1", LineFio);

      Fields.SetField("R9_0", FIO[0]);
      Fields.SetField("R9_1", LineFio);

      // D2 uses the same day and month format but keeps its full four-digit year.
      if (dip.D2.Day <= 9) { day = "0" + dip.D2.Day.ToString(); } else { day = dip.D2.Day.ToString(); }
      month = months[dip.D2.Month - 1];
      year = dip.D2.Year.ToString();
      Fields.SetField("L10", day);
      Fields.SetField("L11", month);
      Fields.SetField("L12", year);
      Fields.SetField("R10", day);
      Fields.SetField("R11", month);
      Fields.SetField("R12", year);

      Fields.SetField("L13", dip.D3);
      Fields.SetField("R13", dip.D3);
      Fields.SetField("L14", dip.D4);
      Fields.SetField("R14", dip.D4);

      string queinf = "";
      string[] questions = { "", "" };
      int k1 = 0;
      // D5 is split the same way. Its first word fills the 15_0 fields, and the later words, each
      // with three trailing spaces, are collected into the two question lines.
      if (dip.D5 != null) { FIO = dip.D5.Split(delimiterChars); queinf = FIO[0]; } else { FIO = new string[0]; }
      questions[0] = "";
      questions[1] = "";
      LineFio = "";
      for (int i = 1; i < FIO.Length; i++)
      {
        LineFio = FIO[i] + "   ";
        questions[k1] += LineFio;
        // Once the first line passes 70 characters, later words go to the second line. The word
        // that crosses 70 stays on the first line. Because k1 stops at 1, the second line takes
        // every remaining word with no length limit.
        if (questions[k1].Length > 70 && k1 < questions.Length - 1)
        {
          k1++;
        }
      }
      Fields.SetField("L15_0", queinf);
      Fields.SetField("L15_1", questions[0]);
      Fields.SetField("L15_2", questions[1]);

      Fields.SetField("R15_0", queinf);
      Fields.SetField("R15_1", questions[0]);
      Fields.SetField("R15_2", questions[1]);

      //Анамнез
      Fields.SetField("L16", dip.D6);
      Fields.SetField("R16", dip.D6);

      Fields.SetField("L17", dip.D7);
      Fields.SetField("R17", dip.D7);

      Fields.SetField("L18", dip.D8);
      Fields.SetField("R18", dip.D8);

      Fields.SetField("L19", dip.D9);
      Fields.SetField("R19", dip.D9);

      Fields.SetField("L20", dip.D10);
      Fields.SetField("R20", dip.D10);

      Fields.SetField("L21", dip.D11);
      Fields.SetField("R21", dip.D11);

      Fields.SetField("L22", dip.D12);
      Fields.SetField("R22", dip.D12);

      Fields.SetField("L23", dip.D13);
      Fields.SetField("R23", dip.D13);

      Fields.SetField("L24", dip.D14);
      Fields.SetField("R24", dip.D14);

      Fields.SetField("L25", dip.D15);
      Fields.SetField("R25", dip.D15);

      Fields.SetField("L26", dip.D16);
      Fields.SetField("R26", dip.D16);

      // set the form to "flattened" to embed the PDF
      stamper.FormFlattening = true;

      // close the doc
      stamper.Close();
    }

    public void Check()
    {
      string dir = Directory.GetCurrentDirectory();

      string TemplateFile1, InputFile1, OutputFile, TemplateFileCheck = null;


      // All working files are in the Templates folder under the current directory, and the names
      // ending in $ are outputs that are rewritten on each run.
      TemplateFile1 = dir + "\\Templates\\Blank.pdf";
      InputFile1 = dir + "\\Templates\\Template.pdf";
      OutputFile = dir + "\\Templates\\Template$.pdf";
      TemplateFileCheck = dir + "\\Templates\\Check$.pdf";

      // The lock test runs only when Check$.pdf already exists. It stops with a message asking the
      // user to close the viewer if that preview or Template.pdf is still open elsewhere, since
      // Check$.pdf is about to be overwritten.
      if (File.Exists(TemplateFileCheck)) //Если файл проверки существует
      {
        //Проверка файла на занятость
        System.IO.FileInfo file = new System.IO.FileInfo(TemplateFileCheck);
        if (IsFileLocked(file))
        {
          MessageBox.Show("Завершите программу просмотра(печати) документа!!!");
          return;
        }
        //InputFile1
        file = new System.IO.FileInfo(InputFile1);
        if (IsFileLocked(file))
        {
          MessageBox.Show("Завершите программу просмотра(печати) документа!!!");
          return;
        }
      }
      PdfReader reader = new PdfReader(InputFile1);
      PdfStamper stamper = new PdfStamper(reader, new FileStream(OutputFile, FileMode.Create));
      // FillFields closes the stamper, which writes Template$.pdf; the reader is closed only
      // afterwards because the stamper still reads from it while closing.
      FillFields(stamper);
      reader.Close();

      // Page 1 of Blank.pdf is drawn first and the filled page on top of it, so the preview shows
      // the entries over the blank; false limits the merge to one page.
      MergeTwoPdfsToSingle(TemplateFile1, OutputFile, TemplateFileCheck, false);   //Надпись на бланке

      Process proc = new Process();
      ProcessStartInfo pi = new ProcessStartInfo();
      pi.WindowStyle = ProcessWindowStyle.Normal;
      pi.FileName = TemplateFileCheck;
      proc.StartInfo = pi;
      // Starting a process with the PDF path opens it in the program associated with PDF files.
      proc.Start();

    }
    /// <summary>
    /// Builds outputFile by drawing page 1 of inputFile1 and then page 1 of inputFile2 over it,
    /// both at the origin and unscaled; with twop, the second pages are combined the same way on a
    /// second page.
    /// </summary>
    public static void MergeTwoPdfsToSingle(string inputFile1, string inputFile2, string outputFile, bool twop)
    {
      PdfReader reader1 = new PdfReader(inputFile1);
      PdfReader reader2 = new PdfReader(inputFile2);

      Document doc = new Document();
      try
      {
        PdfWriter docWriter = PdfWriter.GetInstance(doc, new FileStream(outputFile, FileMode.Create));

        doc.Open();
        PdfContentByte cb = docWriter.DirectContent;

        doc.SetPageSize(reader1.GetPageSize(1));
        doc.NewPage();
        PdfImportedPage page1 = docWriter.GetImportedPage(reader1, 1);
        PdfImportedPage page2;
        PdfImportedPage page3 = docWriter.GetImportedPage(reader2, 1);
        cb.AddTemplate(page1, 0, 0);
        cb.AddTemplate(page3, 0, 0);
        if (twop)
        {
          // With twop set, both inputs must have at least two pages for these imports.
          page2 = docWriter.GetImportedPage(reader1, 2);
          PdfImportedPage page4 = docWriter.GetImportedPage(reader2, 2);
          doc.NewPage();
          cb.AddTemplate(page2, 0, 0);
          cb.AddTemplate(page4, 0, 0);
        }
      }
      catch (Exception ex)
      {

        throw ex;
      }
      finally
      {
        // Closing the document finishes writing the output file, and the readers are released
        // whether or not the merge succeeded.
        doc.Close();
        reader1.Close();
        reader2.Close();
      }
    }

    public void Print()
    {
      string dir = Directory.GetCurrentDirectory();
      string InputFile1 = dir + "\\Templates\\Template.pdf";
      // Print writes only the filled and flattened form to Print$.pdf, without Blank.pdf drawn
      // under it, and opens that file; its lock check works as in Check.
      string OutputFile = dir + "\\Templates\\Print$.pdf";
      if (File.Exists(OutputFile)) //Если файл проверки существует
      {
        //Проверка файла на занятость
        System.IO.FileInfo file = new System.IO.FileInfo(OutputFile);
        if (IsFileLocked(file))
        {
          MessageBox.Show("Завершите программу просмотра(печати) документа!!!");
          return;
        }
        //InputFile1
        file = new System.IO.FileInfo(InputFile1);
        if (IsFileLocked(file))
        {
          MessageBox.Show("Завершите программу просмотра(печати) документа!!!");
          return;
        }
      }
      PdfReader reader = new PdfReader(InputFile1);
      PdfStamper stamper = new PdfStamper(reader, new FileStream(OutputFile, FileMode.Create));
      FillFields(stamper);
      //Закрытие стрима reader
      reader.Close();
      Process proc = new Process();
      ProcessStartInfo pi = new ProcessStartInfo();
      pi.WindowStyle = ProcessWindowStyle.Normal;
      pi.FileName = OutputFile;
      proc.StartInfo = pi;
      proc.Start();
    }
  }
}
