// Stand-in for the document engine's native libraries, selvemexif.dll and dmcdotnetif.dll:
// the TextInfo and FileInfo objects that dmcdotnetif.dll makes and selvemexif.dll reads or fills.
#pragma once
#include <cstdint>
#include <cstring>
#include <string>

struct TextInfoV5
{
    std::string GroupName;
    std::string DefLangName;
    int bBigEndian = 0;
    uint32_t Option = 0;
    uint32_t Option1 = 0;
    int64_t Size = 0;
    int16_t Csv_c = 0;
};

struct FileInfo
{
    std::string DocFormat;
    std::string DocSubFormat;
    std::string DocCountry;
    int ProtectCode = 0;
    int FileType = 0;
};

// Copies value into a caller's buffer of bfsz characters, terminator included.
template <typename Char>
inline void CopyOut(const std::basic_string<Char> &value, Char *buffer, uint32_t bfsz)
{
    if (buffer == nullptr || bfsz == 0)
        return;
    size_t n = value.size() < bfsz - 1 ? value.size() : bfsz - 1;
    std::memcpy(buffer, value.data(), n * sizeof(Char));
    buffer[n] = 0;
}
