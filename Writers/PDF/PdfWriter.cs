/*
 * Renders one message item as a text-only PDF with PdfPig. WriteItem first gathers plain lines:
 * the item's non-empty properties, one "Attachment: name" line per attachment, an empty separator,
 * and the body text split at line breaks. It then lays those lines out from the top of A4 pages.
 * Each line goes through ToWinAnsi, which keeps only characters the standard font can draw. Wrap
 * then breaks it into parts that fit the page width, measuring them with Measure, and each part is
 * drawn one line height below the previous one. When the next baseline would fall below the bottom
 * margin, a new page is started. The finished document is written in one step to a free path
 * chosen by the base class.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;
using TORTEZA.Writer.SysWriterCommon;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;
using Writers;

namespace PDFWriter
{
    #region PdfWriterFactory class
    /// <summary>
    /// Factory the program names in XML\Writer.xml for the PDF export.
    /// </summary>
    public class PdfWriterFactory : IWriterFactory
    {
        public override IWriter CreateInstance(CreateWriterParams p_objCreateParam)
        {
            return new PdfWriter(p_objCreateParam);
        }
    }
    #endregion

    #region PdfWriter class
    /// <summary>
    /// Writes each item as a .pdf file (PdfPig, with the PDF's built-in Helvetica, so no installed
    /// font is needed): the item's properties as "name: value" lines, its attachments' names, then
    /// its text, wrapped and carried over to as many A4 pages as it takes.
    /// </summary>
    public class PdfWriter : WriterBase
    {
        private const string CLASS_NAME = "PdfWriter";
        /// <summary>
        /// Sizes are in PDF points: 10-point text, 13 points between baselines and a 50-point
        /// margin on every side. With an 842-point-high page the first baseline sits at 792, and
        /// baselines down to 51 fit, which gives about 58 lines per page.
        /// </summary>
        private const double FONT_SIZE = 10;
        private const double LINE_HEIGHT = 13;
        private const double MARGIN = 50;
        private static readonly Guid m_objWriterID = new Guid("6F1B7C2E-3D4A-4E8B-9C21-7A5D0E4F1B03");

        public PdfWriter(CreateWriterParams p_objWriterParams)
            : base(p_objWriterParams, CLASS_NAME)
        {
        }

        public override Guid GetWriterID()
        {
            return m_objWriterID;
        }

        protected override string WriteItem(Folder p_objFolder, CreateParams p_objParams)
        {
            GenericMessageItem f_objItem = p_objParams.objGenericMsgItem;
            string f_strPath = GetUniqueFilePath(p_objParams, ".pdf");

            List<string> f_lstLines = new List<string>();
            foreach (KeyValuePair<string, string> f_objProp in GetItemProperties(f_objItem))
                f_lstLines.Add(f_objProp.Key + ": " + f_objProp.Value);
            foreach (KeyValuePair<string, byte[]> f_objAttachment in GetAttachments(f_objItem))
                f_lstLines.Add("Attachment: " + f_objAttachment.Key);
            // The empty line separates the header from the body. It still uses one line height,
            // because Wrap returns one empty part for it.
            f_lstLines.Add(string.Empty);
            // Windows line ends are turned into '\n' first, so splitting leaves no stray '\r',
            // which ToWinAnsi would otherwise draw as '?'.
            f_lstLines.AddRange(GetBodyText(f_objItem).Replace("\r\n", "\n").Split('\n'));

            PdfDocumentBuilder f_objBuilder = new PdfDocumentBuilder();
            // A standard-14 font needs no embedded font file. Its limited character set is why
            // every line passes through ToWinAnsi before it is measured or drawn.
            PdfDocumentBuilder.AddedFont f_objFont = f_objBuilder.AddStandard14Font(Standard14Font.Helvetica);
            PdfPageBuilder f_objPage = f_objBuilder.AddPage(PageSize.A4);
            // PDF y coordinates grow upward from the bottom-left corner, so writing starts at the
            // top margin and f_dY falls by LINE_HEIGHT for each part.
            double f_dY = f_objPage.PageSize.Height - MARGIN;
            foreach (string f_strLine in f_lstLines)
            {
                foreach (string f_strPart in Wrap(ToWinAnsi(f_strLine), f_objPage, f_objFont))
                {
                    // Checked before each part is drawn, so no part is placed below the bottom
                    // margin. A page break can fall between two parts of the same wrapped line.
                    if (f_dY < MARGIN)
                    {
                        f_objPage = f_objBuilder.AddPage(PageSize.A4);
                        f_dY = f_objPage.PageSize.Height - MARGIN;
                    }
                    f_objPage.AddText(f_strPart, FONT_SIZE, new PdfPoint(MARGIN, f_dY), f_objFont);
                    f_dY -= LINE_HEIGHT;
                }
            }
            // Build produces the whole document in memory, so nothing is written to f_strPath
            // until every page is laid out.
            File.WriteAllBytes(f_strPath, f_objBuilder.Build());
            return f_strPath;
        }

        /// <summary>
        /// Keeps the characters the built-in font can draw and puts '?' for the others.
        /// </summary>
        private static string ToWinAnsi(string p_strText)
        {
            StringBuilder f_objText = new StringBuilder();
            // Tabs become four spaces first, because the tab character lies outside the kept
            // ranges. Codes 32-126 and 160-255 pass unchanged. Control characters and anything
            // above 255, such as '€' or CJK text, become '?'.
            foreach (char f_chr in p_strText.Replace("\t", "    "))
                f_objText.Append((f_chr >= 32 && f_chr < 127) || (f_chr >= 160 && f_chr <= 255) ? f_chr : '?');
            return f_objText.ToString();
        }

        /// <summary>
        /// Splits a line at spaces (a word too long for a line anywhere) into parts that fit the page's width.
        /// </summary>
        private static List<string> Wrap(string p_strLine, PdfPageBuilder p_objPage, PdfDocumentBuilder.AddedFont p_objFont)
        {
            List<string> f_lstParts = new List<string>();
            // The usable width is the page width minus both margins, about 495 points on a
            // 595-point-wide page.
            double f_dWidth = p_objPage.PageSize.Width - 2 * MARGIN;
            string f_strCurrent = string.Empty;
            // Splitting at single spaces turns runs of spaces into empty words, so repeated spaces
            // between words are kept. Leading spaces are dropped, because an empty current part
            // takes the next word alone.
            foreach (string f_strWord in p_strLine.Split(' '))
            {
                string f_strCandidate = f_strCurrent.Length == 0 ? f_strWord : f_strCurrent + " " + f_strWord;
                if (Measure(f_strCandidate, p_objPage, p_objFont) <= f_dWidth)
                {
                    f_strCurrent = f_strCandidate;
                    continue;
                }
                // A word that doesn't fit ends the current part. The length test avoids adding an
                // empty part when the very first word is already too wide.
                if (f_strCurrent.Length > 0)
                    f_lstParts.Add(f_strCurrent);
                f_strCurrent = f_strWord;
                // A single word wider than the line is cut into pieces. The inner loop shortens
                // the prefix one character at a time until it fits, but keeps at least one
                // character so the loop always advances. The remainder stays in f_strCurrent and
                // can still take the following words.
                while (f_strCurrent.Length > 1 && Measure(f_strCurrent, p_objPage, p_objFont) > f_dWidth)
                {
                    int f_iEnd = f_strCurrent.Length - 1;
                    while (f_iEnd > 1 && Measure(f_strCurrent.Substring(0, f_iEnd), p_objPage, p_objFont) > f_dWidth)
                        f_iEnd--;
                    f_lstParts.Add(f_strCurrent.Substring(0, f_iEnd));
                    f_strCurrent = f_strCurrent.Substring(f_iEnd);
                }
            }
            // The last part is always added, so an empty line yields one empty part and uses one
            // line on the page.
            f_lstParts.Add(f_strCurrent);
            return f_lstParts;
        }

        private static double Measure(string p_strText, PdfPageBuilder p_objPage, PdfDocumentBuilder.AddedFont p_objFont)
        {
            // Lays the letters out at the origin and takes the right end of the last letter's
            // baseline as the width. Empty text measures 0.
            IReadOnlyList<Letter> f_lstLetters = p_objPage.MeasureText(p_strText, FONT_SIZE, new PdfPoint(0, 0), p_objFont);
            return f_lstLetters.Count == 0 ? 0 : f_lstLetters[f_lstLetters.Count - 1].EndBaseLine.X;
        }
    }
    #endregion
}
