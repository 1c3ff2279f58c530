// Stand-in for the document engine's native library dmcdotnetif.dll: it makes, fills from
// TextInfoV5's setters, reads out to FileInfo's getters, and frees the two objects in engine.h.
#include "engine.h"

extern "C" {

TextInfoV5 *DMCDOTNET_NewTextInfoV5() { return new TextInfoV5(); }
void DMCDOTNET_DisposeTextInfoV5(TextInfoV5 *info) { delete info; }
void DMCDOTNET_TextInfoV5_Set_GroupName(TextInfoV5 *info, const char *value) { info->GroupName = value ? value : ""; }
void DMCDOTNET_TextInfoV5_Set_DefLangName(TextInfoV5 *info, const char *value) { info->DefLangName = value ? value : ""; }
void DMCDOTNET_TextInfoV5_Set_bBigEndian(TextInfoV5 *info, int value) { info->bBigEndian = value; }
void DMCDOTNET_TextInfoV5_Set_Option(TextInfoV5 *info, uint32_t value) { info->Option = value; }
void DMCDOTNET_TextInfoV5_Set_Option1(TextInfoV5 *info, uint32_t value) { info->Option1 = value; }
void DMCDOTNET_TextInfoV5_Set_Size(TextInfoV5 *info, int64_t value) { info->Size = value; }
void DMCDOTNET_TextInfoV5_Set_Csv_c(TextInfoV5 *info, int16_t value) { info->Csv_c = value; }

FileInfo *DMCDOTNET_NewFileInfo() { return new FileInfo(); }
void DMCDOTNET_DisposeFileInfo(FileInfo *info) { delete info; }
void DMCDOTNET_FileInfo_Get_DocFormat(FileInfo *info, char *buffer, uint32_t bfsz) { CopyOut(info->DocFormat, buffer, bfsz); }
void DMCDOTNET_FileInfo_Get_DocSubFormat(FileInfo *info, char *buffer, uint32_t bfsz) { CopyOut(info->DocSubFormat, buffer, bfsz); }
void DMCDOTNET_FileInfo_Get_DocCountry(FileInfo *info, char *buffer, uint32_t bfsz) { CopyOut(info->DocCountry, buffer, bfsz); }
int DMCDOTNET_FileInfo_Get_ProtectCode(FileInfo *info) { return info->ProtectCode; }
int DMCDOTNET_FileInfo_Get_FileType(FileInfo *info) { return info->FileType; }

}
