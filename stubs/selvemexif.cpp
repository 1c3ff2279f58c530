// Stand-in for the document engine's native library selvemexif.dll, on poppler-cpp and glibc's
// iconv. It does not rebuild the engine; its own rules are these.
// - Formats: a file that starts with "%PDF-" is a PDF, read through poppler-cpp; a file that is
//   valid UTF-8 with no NUL byte is plain text; anything else is not recognised.
// - Returns: 1 plain text, 2 PDF (also FileInfo.FileType); -1 the input can't be opened, -2 format
//   not recognised, -3 password missing or wrong, -4 output can't be written or GroupName names an
//   encoding iconv can't produce, -5 stopped by the OLE callback. A locked PDF is touched no
//   further than is_locked(): reading from it crashes poppler.
// - Text: a PDF's pages, or a text file's form-feed-separated parts, one after another; the Page
//   calls end each page with a form feed and set pages. Line ends become LF, or CR LF or CR with
//   RENVAREL_GETTEXT_OPT_CRLF or _CR. The text is then converted to GroupName (empty is UTF-8);
//   UTF-16 and UCS forms are little-endian unless bBigEndian, with no byte-order mark, and a
//   character that the encoding can't hold becomes '?'. The Stream calls hand the same bytes to
//   a write callback in one piece. The other TextInfoV5 fields are kept and not used.
// - Properties: a PDF's title, author, subject, keyword, creator and producer from its Info
//   dictionary, createdate and lastsavetime as yyyy/MM/dd HH:mm:ss in UTC, encryptionflag "1" or
//   "0"; every other field stays empty. A text file has none.
// - OLE: with RENVAREL_GETTEXT_OPT_OLE and a callback, each file embedded in a PDF is reported
//   before any text is written (LevNum 1, DtctResult its name, ErrCode OLEERR_NOT_EXTRACTED, as
//   the stand-in extracts no embedded object); a false return stops the call with -5.
#include "engine.h"
#include <cerrno>
#include <ctime>
#include <fstream>
#include <functional>
#include <iconv.h>
#include <map>
#include <memory>
#include <sstream>
#include <vector>
#include <poppler-document.h>
#include <poppler-embedded-file.h>
#include <poppler-page.h>

struct Password
{
    std::string value;
};

struct OleErr
{
    int LevNum;
    std::string DtctResult;
    uint32_t ErrCode;
};

struct Property
{
    std::map<std::string, std::u16string> values;
};

typedef int (*OleErrProc)(OleErr *oleErr);
typedef void (*WriteProc)(const char *bytes, int count);

namespace {

const uint32_t RENVAREL_GETTEXT_OPT_CRLF = 0x00000008U;
const uint32_t RENVAREL_GETTEXT_OPT_CR = 0x00000010U;
const uint32_t RENVAREL_GETTEXT_OPT_OLE = 0x00001000U;
const uint32_t OLEERR_NOT_EXTRACTED = 1;

enum { TYPE_TEXT = 1, TYPE_PDF = 2, ERR_OPEN = -1, ERR_FORMAT = -2, ERR_PASSWORD = -3, ERR_OUTPUT = -4, ERR_STOPPED = -5 };

// Converts in from one iconv encoding to another; false when iconv can't. With substitute, a
// UTF-8 character that the target can't hold becomes '?'; without it, the call fails.
bool Convert(const std::string &in, const char *from, const std::string &to, std::string &out, bool substitute)
{
    iconv_t cd = iconv_open(to.c_str(), from);
    if (cd == (iconv_t)-1)
        return false;
    // No target needs more than four bytes for an input byte, plus a closing shift sequence.
    out.assign(in.size() * 4 + 16, '\0');
    char *src = const_cast<char *>(in.data()), *dst = &out[0];
    size_t left = in.size(), room = out.size();
    bool ok = true;
    while (ok && iconv(cd, &src, &left, &dst, &room) == (size_t)-1) {
        ok = substitute && errno == EILSEQ;
        if (ok) {
            char question[] = "?", *q = question;
            size_t one = 1;
            do {
                src++;
                left--;
            } while (left > 0 && (*src & 0xC0) == 0x80);
            iconv(cd, &q, &one, &dst, &room);
        }
    }
    iconv(cd, nullptr, nullptr, &dst, &room);
    out.resize(dst - &out[0]);
    iconv_close(cd);
    return ok;
}

// A file name from C#, in UTF-16, as a UTF-8 path; false when there is none.
bool PathOf(const char16_t *name, std::string &path)
{
    if (name == nullptr)
        return false;
    std::string bytes(reinterpret_cast<const char *>(name), std::char_traits<char16_t>::length(name) * 2);
    return Convert(bytes, "UTF-16LE", "UTF-8", path, false);
}

// iconv's name for GroupName: TextInfoV5 spells some of its constants otherwise.
std::string IconvName(const TextInfoV5 &info)
{
    static const std::map<std::string, std::string> names = {
        {"", "UTF-8"}, {"WINDOWS31J", "CP932"}, {"ChineseGBK", "GBK"}, {"ChineseBIG5", "BIG5"},
        {"KoreanKSC", "EUC-KR"}, {"ISO-10646-UCS-2", "UCS-2"}, {"ISO-10646-UCS-4", "UCS-4"},
        {"Shift_JIS-2004", "SHIFT_JISX0213"}, {"ISO-2022-JP-2004", "ISO-2022-JP-3"},
        {"EUC-JIS-2004", "EUC-JISX0213"}};
    auto found = names.find(info.GroupName);
    std::string name = found == names.end() ? info.GroupName : found->second;
    if (name == "UTF-16" || name == "UCS-2" || name == "UCS-4")
        name += info.bBigEndian ? "BE" : "LE";
    return name;
}

// Turns every line end (LF, CR LF or CR) into the one that Option asks for.
std::string LineEnds(const std::string &text, uint32_t option)
{
    const char *eol = option & RENVAREL_GETTEXT_OPT_CRLF ? "\r\n" : option & RENVAREL_GETTEXT_OPT_CR ? "\r" : "\n";
    std::string out;
    for (size_t i = 0; i < text.size(); i++) {
        if (text[i] != '\r' && text[i] != '\n') {
            out += text[i];
            continue;
        }
        if (text[i] == '\r' && i + 1 < text.size() && text[i + 1] == '\n')
            i++;
        out += eol;
    }
    return out;
}

// An input file as read: its bytes, and the PDF that poppler made of them. The PDF is declared
// last so that it is freed before the bytes it reads.
struct Document
{
    std::string data;
    std::unique_ptr<poppler::document> pdf;
};

// Reads appFile and tells its format. A PDF is opened with the password as both owner and user
// password; a locked one gives ERR_PASSWORD unless allowLocked.
int Open(const char16_t *appFile, const Password *password, Document &doc, bool allowLocked = false)
{
    std::string path, checked;
    if (!PathOf(appFile, path))
        return ERR_OPEN;
    std::ifstream in(path, std::ios::binary);
    if (!in)
        return ERR_OPEN;
    std::ostringstream data;
    data << in.rdbuf();
    doc.data = data.str();
    if (doc.data.compare(0, 5, "%PDF-") == 0) {
        std::string pwd = password ? password->value : "";
        doc.pdf.reset(poppler::document::load_from_raw_data(doc.data.data(), (int)doc.data.size(), pwd, pwd));
        if (!doc.pdf)
            return ERR_OPEN;
        return doc.pdf->is_locked() && !allowLocked ? ERR_PASSWORD : TYPE_PDF;
    }
    if (doc.data.find('\0') == std::string::npos && Convert(doc.data, "UTF-8", "UTF-8", checked, false))
        return TYPE_TEXT;
    return ERR_FORMAT;
}

// The UTF-8 text of each page: a PDF's pages, or a text file's form-feed-separated parts.
std::vector<std::string> Pages(const Document &doc)
{
    std::vector<std::string> pages;
    if (doc.pdf) {
        for (int i = 0; i < doc.pdf->pages(); i++) {
            std::unique_ptr<poppler::page> page(doc.pdf->create_page(i));
            poppler::byte_array utf8 = page ? page->text().to_utf8() : poppler::byte_array();
            pages.emplace_back(utf8.begin(), utf8.end());
            // poppler ends each page with a form feed of its own.
            if (!pages.back().empty() && pages.back().back() == '\f')
                pages.back().pop_back();
        }
        return pages;
    }
    std::istringstream in(doc.data);
    for (std::string part; std::getline(in, part, '\f');)
        pages.push_back(part);
    if (pages.empty())
        pages.push_back("");
    return pages;
}

// The text calls' shared work. pages is null for the whole-text calls; the Page calls end each
// page with a form feed and set it. write gets the converted text and says whether it took it.
int Extract(const char16_t *appFile, const TextInfoV5 *info, int *pages, const Password *password,
            OleErrProc oleErrCallback, const std::function<bool(const std::string &)> &write)
{
    Document doc;
    int type = Open(appFile, password, doc);
    if (type < 0)
        return type;
    if ((info->Option & RENVAREL_GETTEXT_OPT_OLE) && oleErrCallback && doc.pdf) {
        for (poppler::embedded_file *file : doc.pdf->embedded_files()) {
            OleErr oleErr{1, file->name(), OLEERR_NOT_EXTRACTED};
            if (!oleErrCallback(&oleErr))
                return ERR_STOPPED;
        }
    }
    std::vector<std::string> texts = Pages(doc);
    std::string text, out;
    for (const std::string &page : texts)
        text += pages ? page + '\f' : page;
    if (pages)
        *pages = (int)texts.size();
    if (!Convert(LineEnds(text, info->Option), "UTF-8", IconvName(*info), out, true) || !write(out))
        return ERR_OUTPUT;
    return type;
}

// Writes text to txtFile, named in UTF-16.
std::function<bool(const std::string &)> ToFile(const char16_t *txtFile)
{
    return [txtFile](const std::string &text) {
        std::string path;
        if (!PathOf(txtFile, path))
            return false;
        std::ofstream out(path, std::ios::binary | std::ios::trunc);
        out.write(text.data(), text.size());
        out.close();
        return !out.fail();
    };
}

// Hands text to the caller's write callback.
std::function<bool(const std::string &)> ToStream(WriteProc writeCallback)
{
    return [writeCallback](const std::string &text) {
        if (writeCallback == nullptr)
            return false;
        if (!text.empty())
            writeCallback(text.data(), (int)text.size());
        return true;
    };
}

std::u16string Utf16(const poppler::ustring &text)
{
    return std::u16string(text.begin(), text.end());
}

// A PDF date as yyyy/MM/dd HH:mm:ss in UTC; empty when the PDF has none.
std::u16string Date(time_t time)
{
    struct tm utc;
    char text[32] = "";
    if (time != (time_t)-1 && gmtime_r(&time, &utc))
        strftime(text, sizeof text, "%Y/%m/%d %H:%M:%S", &utc);
    return std::u16string(text, text + strlen(text));
}

int GetProperty(const char16_t *appFile, Property *property, const Password *password)
{
    Document doc;
    int type = Open(appFile, password, doc);
    if (type != TYPE_PDF)
        return type;
    const poppler::document &pdf = *doc.pdf;
    std::map<std::string, std::u16string> &values = property->values;
    values["title"] = Utf16(pdf.get_title());
    values["author"] = Utf16(pdf.get_author());
    values["subject"] = Utf16(pdf.get_subject());
    values["keyword"] = Utf16(pdf.get_keywords());
    values["creator"] = Utf16(pdf.get_creator());
    values["producer"] = Utf16(pdf.get_producer());
    values["createdate"] = Date(pdf.get_creation_date_t());
    values["lastsavetime"] = Date(pdf.get_modification_date_t());
    values["encryptionflag"] = pdf.is_encrypted() ? u"1" : u"0";
    return type;
}

}

extern "C" {

int SELVEMEX_OleErr_Get_LevNum(OleErr *oleErr) { return oleErr->LevNum; }
void SELVEMEX_OleErr_Get_DtctResult(OleErr *oleErr, char *buffer, uint32_t bfsz) { CopyOut(oleErr->DtctResult, buffer, bfsz); }
uint32_t SELVEMEX_OleErr_Get_ErrCode(OleErr *oleErr) { return oleErr->ErrCode; }

Password *SELVEMEX_NewPassword(const char *password) { return new Password{password ? password : ""}; }
void SELVEMEX_DisposePassword(Password *password) { delete password; }

int SELVEMEX_GetText_V5W(const char16_t *appFile, const char16_t *txtFile, TextInfoV5 *info, OleErrProc oleErrCallback)
{
    return Extract(appFile, info, nullptr, nullptr, oleErrCallback, ToFile(txtFile));
}

int SELVEMEX_GetPageText_V5W(const char16_t *appFile, const char16_t *txtFile, TextInfoV5 *info, int *pages, OleErrProc oleErrCallback)
{
    return Extract(appFile, info, pages, nullptr, oleErrCallback, ToFile(txtFile));
}

int SELVEMEX_GetPwdText_V5W(const char16_t *appFile, const char16_t *txtFile, TextInfoV5 *info, Password *password, OleErrProc oleErrCallback)
{
    return Extract(appFile, info, nullptr, password, oleErrCallback, ToFile(txtFile));
}

int SELVEMEX_GetPwdPageText_V5W(const char16_t *appFile, const char16_t *txtFile, TextInfoV5 *info, int *pages, Password *password, OleErrProc oleErrCallback)
{
    return Extract(appFile, info, pages, password, oleErrCallback, ToFile(txtFile));
}

int SELVEMEX_GetTextStream_V5W(const char16_t *appFile, WriteProc writeCallback, TextInfoV5 *info, OleErrProc oleErrCallback)
{
    return Extract(appFile, info, nullptr, nullptr, oleErrCallback, ToStream(writeCallback));
}

int SELVEMEX_GetPageTextStream_V5W(const char16_t *appFile, WriteProc writeCallback, TextInfoV5 *info, int *pages, OleErrProc oleErrCallback)
{
    return Extract(appFile, info, pages, nullptr, oleErrCallback, ToStream(writeCallback));
}

int SELVEMEX_GetFileInfo_V5W(const char16_t *appFile, FileInfo *fileInfo, TextInfoV5 *)
{
    Document doc;
    int type = Open(appFile, nullptr, doc, true);
    if (type < 0)
        return type;
    bool pdf = type == TYPE_PDF;
    fileInfo->DocFormat = pdf ? "PDF" : "Text";
    fileInfo->DocSubFormat = pdf ? doc.data.substr(5, doc.data.find_first_of(" \t\r\n%", 5) - 5) : "UTF-8";
    fileInfo->DocCountry = "";
    fileInfo->ProtectCode = pdf && (doc.pdf->is_locked() || doc.pdf->is_encrypted()) ? 1 : 0;
    fileInfo->FileType = type;
    return type;
}

int SELVEMEX_GetProperty_V5W(const char16_t *appFile, TextInfoV5 *, Property *property)
{
    return GetProperty(appFile, property, nullptr);
}

int SELVEMEX_GetPwdProperty_V5W(const char16_t *appFile, TextInfoV5 *, Property *property, Password *password)
{
    return GetProperty(appFile, property, password);
}

Property *SELVEMEX_NewProperty() { return new Property(); }
void SELVEMEX_DisposeProperty(Property *property) { delete property; }

#define PROPERTY_GETTER(name) \
    void SELVEMEX_Property_Get_##name(Property *property, char16_t *buffer, uint32_t bfsz) { CopyOut(property->values[#name], buffer, bfsz); }
PROPERTY_GETTER(title) PROPERTY_GETTER(author) PROPERTY_GETTER(keyword) PROPERTY_GETTER(subject)
PROPERTY_GETTER(comment) PROPERTY_GETTER(manager) PROPERTY_GETTER(company)
PROPERTY_GETTER(category) PROPERTY_GETTER(createdate) PROPERTY_GETTER(revision)
PROPERTY_GETTER(lastrevisor) PROPERTY_GETTER(revisioncount) PROPERTY_GETTER(lastprintdate)
PROPERTY_GETTER(edittime) PROPERTY_GETTER(creator) PROPERTY_GETTER(producer)
PROPERTY_GETTER(encryptionflag) PROPERTY_GETTER(slides) PROPERTY_GETTER(paragraphs)
PROPERTY_GETTER(bytes) PROPERTY_GETTER(notes) PROPERTY_GETTER(presentation)
PROPERTY_GETTER(doctype) PROPERTY_GETTER(lastsavetime) PROPERTY_GETTER(owner)
PROPERTY_GETTER(abstract) PROPERTY_GETTER(account) PROPERTY_GETTER(address)
PROPERTY_GETTER(attachments) PROPERTY_GETTER(authorization) PROPERTY_GETTER(bill_to)
PROPERTY_GETTER(blind_copy) PROPERTY_GETTER(carbon_copy) PROPERTY_GETTER(checked_by)
PROPERTY_GETTER(client) PROPERTY_GETTER(department) PROPERTY_GETTER(descriptive_name)
PROPERTY_GETTER(descriptive_type) PROPERTY_GETTER(destination) PROPERTY_GETTER(disposition)
PROPERTY_GETTER(division) PROPERTY_GETTER(document_number) PROPERTY_GETTER(editor)
PROPERTY_GETTER(forward_to) PROPERTY_GETTER(group) PROPERTY_GETTER(language)
PROPERTY_GETTER(mail_stop) PROPERTY_GETTER(matter) PROPERTY_GETTER(office) PROPERTY_GETTER(project)
PROPERTY_GETTER(publisher) PROPERTY_GETTER(purpose) PROPERTY_GETTER(received_from)
PROPERTY_GETTER(recorded_by) PROPERTY_GETTER(recorded_date) PROPERTY_GETTER(reference)
PROPERTY_GETTER(revision_date) PROPERTY_GETTER(revision_notes) PROPERTY_GETTER(section)
PROPERTY_GETTER(security) PROPERTY_GETTER(source) PROPERTY_GETTER(status)
PROPERTY_GETTER(telephone_number) PROPERTY_GETTER(typist) PROPERTY_GETTER(version_date)
PROPERTY_GETTER(version_notes) PROPERTY_GETTER(version_number)

}
