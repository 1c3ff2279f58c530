/*
 * These tests call TextPorterV5's static methods on files from a data folder beside the test
 * assembly and write their output into a fresh temporary directory. Return values are checked
 * alongside output: 2 for a PDF and 1 for plain text, matching FileInfo.FileType. Negative results
 * mark failures: -1 missing input, -2 unrecognised content, -3 a refused password, -4 an unusable
 * output or encoding, and -5 a call stopped by the callback. Each stream variant is compared byte
 * for byte with its file variant.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Xunit;

namespace RENVAREL.Tests
{
    /// <summary>
    /// Each job of TextPorterV5, then the branches it rests on, through the native stand-in in stubs/.
    /// </summary>
    public class TextPorterV5Tests : IDisposable
    {
        /// <summary>
        /// The page form keeps each page's own trailing newline and then adds a form feed, so
        /// "second line\n" becomes "second line\n\f".
        /// </summary>
        private const string PdfText = "First page\nsecond line\nPage two\n";
        private const string PdfPageText = "First page\nsecond line\n\fPage two\n\f";
        private const string Password = "secret";
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own directory, and
        /// Dispose removes it with everything in it.
        /// </summary>
        private readonly string dir = Directory.CreateTempSubdirectory("renvarel").FullName;

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// The data files must be copied into a "data" folder under the build output.
        /// </summary>
        private static string Data(string name)
        {
            return Path.Combine(AppContext.BaseDirectory, "data", name);
        }

        private string Out(string name)
        {
            return Path.Combine(dir, name);
        }

        /// <summary>
        /// Every call overwrites the same in.txt. Later steps depend on this: the page test rereads
        /// it, and the encoding test replaces it.
        /// </summary>
        private string TextFile(string text)
        {
            File.WriteAllText(Out("in.txt"), text);
            return Out("in.txt");
        }

        [Fact]
        public void GetText_V5W_WritesEveryPageOfAPdf()
        {
            Assert.Equal(2, TextPorterV5.GetText_V5W(Data("two-pages.pdf"), Out("out.txt"), new TextInfoV5()));
            Assert.Equal(PdfText, File.ReadAllText(Out("out.txt")));
        }

        [Fact]
        public void GetPageText_V5W_EndsEachPageWithAFormFeedAndCountsThem()
        {
            int pages = 0;
            // The page count comes back through the ref argument, apart from the return value.
            Assert.Equal(2, TextPorterV5.GetPageText_V5W(Data("two-pages.pdf"), Out("out.txt"), new TextInfoV5(), ref pages));
            Assert.Equal(2, pages);
            Assert.Equal(PdfPageText, File.ReadAllText(Out("out.txt")));
        }

        [Fact]
        public void GetPwdText_V5W_ReadsAnEncryptedPdf()
        {
            Assert.Equal(2, TextPorterV5.GetPwdText_V5W(Data("encrypted.pdf"), Out("out.txt"), new TextInfoV5(), Password));
            Assert.Equal(PdfText, File.ReadAllText(Out("out.txt")));
        }

        [Fact]
        public void GetPwdPageText_V5W_ReadsAnEncryptedPdfByPage()
        {
            int pages = 0;
            Assert.Equal(2, TextPorterV5.GetPwdPageText_V5W(Data("encrypted.pdf"), Out("out.txt"), new TextInfoV5(), ref pages, Password));
            Assert.Equal(2, pages);
            Assert.Equal(PdfPageText, File.ReadAllText(Out("out.txt")));
        }

        [Fact]
        public void GetFileInfo_V5W_DescribesAPdfAndMarksAnEncryptedOne()
        {
            var fileInfo = new FileInfo();
            Assert.Equal(2, TextPorterV5.GetFileInfo_V5W(Data("two-pages.pdf"), fileInfo, new TextInfoV5()));
            // A tuple compare checks five fields in one assert; an unset country comes back as an
            // empty string.
            Assert.Equal(("PDF", "1.4", "", 0, 2),
                (fileInfo.DocFormat, fileInfo.DocSubFormat, fileInfo.DocCountry, fileInfo.ProtectCode, fileInfo.FileType));

            // The same FileInfo is reused, so this second call must overwrite ProtectCode from 0
            // to 1.
            Assert.Equal(2, TextPorterV5.GetFileInfo_V5W(Data("encrypted.pdf"), fileInfo, new TextInfoV5()));
            Assert.Equal(1, fileInfo.ProtectCode);
        }

        [Fact]
        public void GetProperty_V5W_ReadsTheInfoDictionary()
        {
            var property = new Property();
            Assert.Equal(2, TextPorterV5.GetProperty_V5W(Data("two-pages.pdf"), new TextInfoV5(), property));
            Assert.Equal(("Two pages", "Ada Lovelace", "Stand-in test", "pdf text", "hand", "qpdf"),
                (property.title, property.author, property.subject, property.keyword, property.creator, property.producer));
            // Timestamps come back as text in a year/month/day hour:minute:second pattern, and the
            // encryption flag is the string "0" or "1", not a bool.
            Assert.Equal(("2026/01/02 03:04:05", "2026/02/03 03:05:06", "0"),
                (property.createdate, property.lastsavetime, property.encryptionflag));
            // A property the document lacks is returned as "" rather than null.
            Assert.Equal("", property.comment);
        }

        [Fact]
        public void GetPwdProperty_V5W_ReadsAnEncryptedPdf()
        {
            var property = new Property();
            Assert.Equal(2, TextPorterV5.GetPwdProperty_V5W(Data("encrypted.pdf"), new TextInfoV5(), property, Password));
            Assert.Equal(("Two pages", "1"), (property.title, property.encryptionflag));
        }

        [Fact]
        public void GetTextStream_V5W_FillsTheStreamWithWhatGetText_V5WWrites()
        {
            var stream = new MemoryStream();
            Assert.Equal(2, TextPorterV5.GetTextStream_V5W(Data("two-pages.pdf"), stream, new TextInfoV5()));
            TextPorterV5.GetText_V5W(Data("two-pages.pdf"), Out("out.txt"), new TextInfoV5());
            Assert.Equal(File.ReadAllBytes(Out("out.txt")), stream.ToArray());
        }

        [Fact]
        public void GetPageTextStream_V5W_FillsTheStreamWithWhatGetPageText_V5WWrites()
        {
            var stream = new MemoryStream();
            int pages = 0, filePages = 0;
            // A separate filePages variable keeps the second call from overwriting the count
            // checked above.
            Assert.Equal(2, TextPorterV5.GetPageTextStream_V5W(Data("two-pages.pdf"), stream, new TextInfoV5(), ref pages));
            Assert.Equal(2, pages);
            TextPorterV5.GetPageText_V5W(Data("two-pages.pdf"), Out("out.txt"), new TextInfoV5(), ref filePages);
            Assert.Equal(File.ReadAllBytes(Out("out.txt")), stream.ToArray());
        }

        [Fact]
        public void OleErrCallback_HearsEachEmbeddedFileAndMayStopTheCall()
        {
            // The OLE option makes the call report embedded files to the callback. DtctResult
            // carries the embedded file's name, and returning true lets extraction continue.
            var textInfo = new TextInfoV5 { Option = TextInfoV5.RENVAREL_GETTEXT_OPT_OLE };
            var heard = new List<string>();
            Assert.Equal(2, TextPorterV5.GetText_V5W(Data("attachment.pdf"), Out("on.txt"), textInfo,
                oleErr => { heard.Add(oleErr.DtctResult); return true; }));
            Assert.Equal(new[] { "note.txt" }, heard);
            Assert.Equal(PdfText, File.ReadAllText(Out("on.txt")));

            // If the callback returns false, the call stops with -5 and never creates the output
            // file.
            Assert.Equal(-5, TextPorterV5.GetText_V5W(Data("attachment.pdf"), Out("stopped.txt"), textInfo, oleErr => false));
            Assert.False(File.Exists(Out("stopped.txt")));

            // The option works without a callback too and still returns 2.
            Assert.Equal(2, TextPorterV5.GetText_V5W(Data("attachment.pdf"), Out("none.txt"), textInfo));
        }

        [Fact]
        public void AWrongOrMissingPasswordIsRefused()
        {
            // A missing password and a wrong one give the same -3.
            Assert.Equal(-3, TextPorterV5.GetText_V5W(Data("encrypted.pdf"), Out("out.txt"), new TextInfoV5()));
            Assert.Equal(-3, TextPorterV5.GetPwdText_V5W(Data("encrypted.pdf"), Out("out.txt"), new TextInfoV5(), "wrong"));
            Assert.Equal(-3, TextPorterV5.GetPwdProperty_V5W(Data("encrypted.pdf"), new TextInfoV5(), new Property(), "wrong"));
            // None of the refused calls creates out.txt.
            Assert.False(File.Exists(Out("out.txt")));
        }

        [Fact]
        public void AMissingInputOrAnUnwritableOutputIsRefused()
        {
            Assert.Equal(-1, TextPorterV5.GetText_V5W(Out("missing.pdf"), Out("out.txt"), new TextInfoV5()));
            // An output path inside a directory that does not exist gives -4, not -1.
            Assert.Equal(-4, TextPorterV5.GetText_V5W(Data("two-pages.pdf"), Out("no/such/dir.txt"), new TextInfoV5()));
        }

        [Fact]
        public void GroupNameAndBigEndianSetTheOutputEncoding()
        {
            // UCS-2 with bBigEndian means UTF-16 big-endian with no byte-order mark, because
            // GetBytes adds no preamble. For example, 'h' is written as 00 68 and 'é' as 00 E9.
            var textInfo = new TextInfoV5 { GroupName = TextInfoV5.ISO10646_UCS2, bBigEndian = true };
            Assert.Equal(1, TextPorterV5.GetText_V5W(TextFile("héllo\n"), Out("out.txt"), textInfo));
            Assert.Equal(Encoding.BigEndianUnicode.GetBytes("héllo\n"), File.ReadAllBytes(Out("out.txt")));

            // An unknown encoding name is refused with -4, the same code as an unwritable output.
            textInfo.GroupName = "NO-SUCH-ENCODING";
            Assert.Equal(-4, TextPorterV5.GetText_V5W(TextFile("héllo\n"), Out("bad.txt"), textInfo));
        }

        [Fact]
        public void OptionCrlfEndsEveryLineWithCrLf()
        {
            var textInfo = new TextInfoV5 { Option = TextInfoV5.RENVAREL_GETTEXT_OPT_CRLF };
            // CRLF mode rewrites "\n", "\r\n" and a lone "\r" alike as "\r\n". It adds no
            // terminator to a last line that lacks one, so "four" stays bare.
            Assert.Equal(1, TextPorterV5.GetText_V5W(TextFile("one\ntwo\r\nthree\rfour"), Out("out.txt"), textInfo));
            Assert.Equal("one\r\ntwo\r\nthree\r\nfour", File.ReadAllText(Out("out.txt")));
        }

        [Fact]
        public void ATextFileIsReadByFormFeedPagesAndBinaryIsNotRecognised()
        {
            var fileInfo = new FileInfo();
            // Plain text is described as Text/UTF-8 with FileType 1, the same value the call
            // returns.
            Assert.Equal(1, TextPorterV5.GetFileInfo_V5W(TextFile("page one\fpage two\f"), fileInfo, new TextInfoV5()));
            Assert.Equal(("Text", "UTF-8", 1), (fileInfo.DocFormat, fileInfo.DocSubFormat, fileInfo.FileType));
            int pages = 0;
            // Each form feed ends a page, so "page one\fpage two\f" gives 2 pages, with no empty
            // third page after the final form feed.
            Assert.Equal(1, TextPorterV5.GetPageText_V5W(Out("in.txt"), Out("out.txt"), new TextInfoV5(), ref pages));
            Assert.Equal(2, pages);

            File.WriteAllBytes(Out("binary.bin"), new byte[] { 0x50, 0x4B, 0x00, 0xFF });
            // Content that is neither a known format nor text returns -2.
            Assert.Equal(-2, TextPorterV5.GetText_V5W(Out("binary.bin"), Out("out.txt"), new TextInfoV5()));
        }
    }
}
