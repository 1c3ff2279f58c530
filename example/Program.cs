/*
 * Format info is read first, then properties, then page text, and all three calls share one
 * TextInfoV5. Giving a password switches the property and text calls to their Pwd variants. The
 * exit code is 2 for too few arguments, 0 when the text call returns a positive count and 1
 * otherwise.
 */
using System;
using RENVAREL;

// example DOCUMENT TEXTFILE [PASSWORD]: prints DOCUMENT's format and properties, writes its text
// to TEXTFILE page by page and prints it, with each call's return value.
if (args.Length < 2)
{
    Console.Error.WriteLine("usage: example DOCUMENT TEXTFILE [PASSWORD]");
    return 2;
}
string document = args[0], textFile = args[1];
string password = args.Length > 2 ? args[2] : null;
var textInfo = new TextInfoV5();

var fileInfo = new FileInfo();
Console.WriteLine($"GetFileInfo_V5W: {TextPorterV5.GetFileInfo_V5W(document, fileInfo, textInfo)}");
Console.WriteLine($"  format {fileInfo.DocFormat} {fileInfo.DocSubFormat}, protect code {fileInfo.ProtectCode}, file type {fileInfo.FileType}");

var property = new Property();
int result = password == null
    ? TextPorterV5.GetProperty_V5W(document, textInfo, property)
    : TextPorterV5.GetPwdProperty_V5W(document, textInfo, property, password);
Console.WriteLine($"{(password == null ? "GetProperty_V5W" : "GetPwdProperty_V5W")}: {result}");
// Reflection walks every public field of Property and prints only the non-empty strings, so fields
// the call left unset stay silent.
foreach (var field in typeof(Property).GetFields())
{
    if (field.GetValue(property) is string value && value != "")
        Console.WriteLine($"  {field.Name}: {value}");
}

int pages = 0;
result = password == null
    ? TextPorterV5.GetPageText_V5W(document, textFile, textInfo, ref pages)
    : TextPorterV5.GetPwdPageText_V5W(document, textFile, textInfo, ref pages, password);
Console.WriteLine($"{(password == null ? "GetPageText_V5W" : "GetPwdPageText_V5W")}: {result}, pages {pages}");
// Only a positive result counts as success. Each page in the written file ends with a form feed,
// which is turned into a newline before printing to the console.
if (result > 0)
    Console.Write(System.IO.File.ReadAllText(textFile).Replace('\f', '\n'));
return result > 0 ? 0 : 1;
