/*
 * Reads a native file-information record into managed fields through the dmcdotnetif.dll exports.
 * The class holds no native pointer itself. A caller gets one from NewNative, passes it to
 * CopyFromNative to fill DocFormat, DocSubFormat, DocCountry, ProtectCode and FileType, and hands
 * the same pointer to DisposeNative when done.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace RENVAREL
{
    /// <summary>
    /// Managed representation of FileInfo.
    /// </summary>
    public class FileInfo
    {
        /// <summary>
        /// These are the buffer sizes passed to the native getters. CopyFromNative's shared
        /// StringBuilder is created with capacity FORMATNAME_SZ, so that capacity must stay at
        /// least as large as each of these three values.
        /// </summary>
        private const int FORMATNAME_SZ = 128;
        private const int SUBFORMAT_SZ = 128;
        private const int COUNTRYNAME_SZ = 32;

        /// <summary>
        /// The empty defaults keep these fields non-null before CopyFromNative has run.
        /// </summary>
        public string DocFormat = "";
        public string DocSubFormat = "";
        public string DocCountry = "";

        public int ProtectCode;
        public int FileType;

        [DllImport("dmcdotnetif.dll")]
        private static extern IntPtr DMCDOTNET_NewFileInfo();

        [DllImport("dmcdotnetif.dll")]
        private static extern void DMCDOTNET_DisposeFileInfo(IntPtr nativeFileInfo);

        [DllImport("dmcdotnetif.dll")]
        private static extern void DMCDOTNET_FileInfo_Get_DocFormat(IntPtr nativeFileInfo, StringBuilder buffer, uint bfsz);

        [DllImport("dmcdotnetif.dll")]
        private static extern void DMCDOTNET_FileInfo_Get_DocSubFormat(IntPtr nativeFileInfo, StringBuilder buffer, uint bfsz);

        [DllImport("dmcdotnetif.dll")]
        private static extern void DMCDOTNET_FileInfo_Get_DocCountry(IntPtr nativeFileInfo, StringBuilder buffer, uint bfsz);

        [DllImport("dmcdotnetif.dll")]
        private static extern int DMCDOTNET_FileInfo_Get_ProtectCode(IntPtr nativeFileInfo);

        [DllImport("dmcdotnetif.dll")]
        private static extern int DMCDOTNET_FileInfo_Get_FileType(IntPtr nativeFileInfo);

        internal IntPtr NewNative()
        {
            return DMCDOTNET_NewFileInfo();
        }

        internal void DisposeNative(IntPtr nativeFileInfo)
        {
            DMCDOTNET_DisposeFileInfo(nativeFileInfo);
        }

        internal void CopyFromNative(IntPtr nativeFileInfo)
        {
            var sb = new StringBuilder(FORMATNAME_SZ);

            // Clearing the length drops text left from the previous read but keeps the capacity,
            // and so the marshalled buffer size. The same reset comes before the sub-format and
            // country reads.
            sb.Length = 0;
            DMCDOTNET_FileInfo_Get_DocFormat(nativeFileInfo, sb, FORMATNAME_SZ);
            DocFormat = sb.ToString();

            sb.Length = 0;
            DMCDOTNET_FileInfo_Get_DocSubFormat(nativeFileInfo, sb, SUBFORMAT_SZ);
            DocSubFormat = sb.ToString();

            sb.Length = 0;
            DMCDOTNET_FileInfo_Get_DocCountry(nativeFileInfo, sb, COUNTRYNAME_SZ);
            DocCountry = sb.ToString();

            ProtectCode = DMCDOTNET_FileInfo_Get_ProtectCode(nativeFileInfo);
            FileType = DMCDOTNET_FileInfo_Get_FileType(nativeFileInfo);
        }
    }
}
