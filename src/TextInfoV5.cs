/*
 * Collects text-output settings on the managed side and pushes them into a native settings object
 * in dmcdotnetif.dll. Callers fill the public fields, optionally using the encoding-name,
 * language-name and bit-flag constants declared here. They then get a native pointer from
 * NewNative, write the fields into it with CopyToNative, and release it with DisposeNative. The
 * class keeps no pointer, so the caller owns it between those calls. Nothing is read back from the
 * native object.
 */
using System;
using System.Runtime.InteropServices;

namespace RENVAREL
{
    /// <summary>
    /// Managed representation of TextInfoV5.
    /// </summary>
    public class TextInfoV5
    {
        /// <summary>
        /// Both names are marshalled as ANSI strings in CopyToNative. Because of the empty default,
        /// the native setter gets an empty string rather than a null pointer unless a caller
        /// assigns null.
        /// </summary>
        public string GroupName = "";
        public string DefLangName = "";
        public bool bBigEndian;

        /// <summary>
        /// Bit flags built by OR-ing RENVAREL_GETTEXT_OPT_ constants, for example RENVAREL_GETTEXT_OPT_CRLF |
        /// RENVAREL_GETTEXT_OPT_SHEET gives 0x00000108.
        /// </summary>
        public uint Option;
        /// <summary>
        /// Bit flags built from the RENVAREL_GETTEXT_OPT1_ constants only. The OPT and OPT1 sets reuse
        /// the same bit values, so a flag must go into the field that matches its prefix.
        /// </summary>
        public uint Option1;

        /// <summary>
        /// Size is passed unchanged as a 64-bit value; Csv_c below goes as a 16-bit short.
        /// </summary>
        public long Size;

        public short Csv_c;

        /// <summary>
        /// EUCJP and EUC_JP hold the same text, "EUC-JP", and ISO2022_JP and ISO_2022_JP both hold
        /// "ISO-2022-JP", so either name of each pair yields the same value.
        /// </summary>
        public const string EUCJP = "EUC-JP";
        public const string ISO10646_UCS2 = "ISO-10646-UCS-2";
        public const string ISO10646_UCS4 = "ISO-10646-UCS-4";
        public const string ISO2022_JP = "ISO-2022-JP";
        public const string ISO8859_1 = "ISO-8859-1";
        public const string Shift_JIS = "Shift_JIS";
        public const string UTF16 = "UTF-16";
        public const string UTF8 = "UTF-8";
        public const string WINDOWS31J = "WINDOWS31J";
        public const string ChineseGBK = "ChineseGBK";
        public const string ChineseBig5 = "ChineseBIG5";
        public const string ChineseGB18030 = "GB18030";
        public const string KoreanKSC = "KoreanKSC";

        public const string Shift_JIS_2004 = "Shift_JIS-2004";
        public const string ISO_2022_JP_2004 = "ISO-2022-JP-2004";
        public const string EUC_JIS_2004 = "EUC-JIS-2004";
        public const string EUC_JP = "EUC-JP";
        public const string ISO_2022_JP = "ISO-2022-JP";

        /// <summary>
        /// The language names are plain strings like the encoding names above, and nothing in this
        /// class checks that a field holds one of them.
        /// </summary>
        public const string JAPANESE = "Japanese";
        public const string ENGLISH = "English";
        public const string SIMP_CHINESE = "Simplified Chinese";
        public const string TRAD_CHINESE = "Traditional Chinese";
        public const string KOREAN = "Korean";

        /// <summary>
        /// Each OPT constant is a single bit, so flags combine with | and are tested with &amp;.
        /// For example, RENVAREL_GETTEXT_OPT_KEISEN | RENVAREL_GETTEXT_OPT_TAG |
        /// RENVAREL_GETTEXT_OPT_LF is 0x1 + 0x2 + 0x20 = 0x00000023, and (Option &amp;
        /// RENVAREL_GETTEXT_OPT_TAG) != 0 tests one flag.
        /// </summary>
        public const uint RENVAREL_GETTEXT_OPT_KEISEN = 0x00000001U;
        public const uint RENVAREL_GETTEXT_OPT_TAG = 0x00000002U;
        public const uint RENVAREL_GETTEXT_OPT_RUBI = 0x00000004U;
        public const uint RENVAREL_GETTEXT_OPT_CRLF = 0x00000008U;
        public const uint RENVAREL_GETTEXT_OPT_CR = 0x00000010U;
        public const uint RENVAREL_GETTEXT_OPT_LF = 0x00000020U;
        public const uint RENVAREL_GETTEXT_OPT_U2028 = 0x00000040U;
        public const uint RENVAREL_GETTEXT_OPT_U2029 = 0x00000080U;
        public const uint RENVAREL_GETTEXT_OPT_SHEET = 0x00000100U;
        /// <summary>
        /// Bit 0x00000200 here, and bit 0x00000800 further down, belong to no OPT constant.
        /// </summary>
        public const uint RENVAREL_GETTEXT_OPT_PWD = 0x00000400U;
        public const uint RENVAREL_GETTEXT_OPT_OLE = 0x00001000U;
        public const uint RENVAREL_GETTEXT_OPT_OLE1 = 0x00002000U;
        public const uint RENVAREL_GETTEXT_OPT_OLE2 = 0x00004000U;
        public const uint RENVAREL_GETTEXT_OPT_OLE3 = 0x00008000U;
        public const uint RENVAREL_GETTEXT_OPT_OUT = 0x00010000U;
        public const uint RENVAREL_GETTEXT_OPT_LOOP = 0x00020000U;
        public const uint RENVAREL_GETTEXT_OPT_SHFTAG = 0x00040000U;
        public const uint RENVAREL_GETTEXT_OPT_SHFHEAD = 0x00080000U;
        public const uint RENVAREL_GETTEXT_OPT_SHEET1 = 0x00100000U;
        public const uint RENVAREL_GETTEXT_OPT_CELL = 0x00200000U;
        public const uint RENVAREL_GETTEXT_OPT_SIZE = 0x00400000U;
        public const uint RENVAREL_GETTEXT_OPT_PDFSYM = 0x00800000U;
        public const uint RENVAREL_GETTEXT_OPT_CSV1 = 0x01000000U;
        public const uint RENVAREL_GETTEXT_OPT_CSV2 = 0x02000000U;
        public const uint RENVAREL_GETTEXT_OPT_ENDCODE = 0x04000000U;
        public const uint RENVAREL_GETTEXT_OPT_NULL = 0x08000000U;
        /// <summary>
        /// The four OWNERPWD flags take the top four bits of Option, up to 0x80000000, which fits
        /// only because the field is an unsigned uint. A fifth flag,
        /// RENVAREL_GETTEXT_OPT1_OWNERPWD5, belongs in Option1.
        /// </summary>
        public const uint RENVAREL_GETTEXT_OPT_OWNERPWD1 = 0x10000000U;
        public const uint RENVAREL_GETTEXT_OPT_OWNERPWD2 = 0x20000000U;
        public const uint RENVAREL_GETTEXT_OPT_OWNERPWD3 = 0x40000000U;
        public const uint RENVAREL_GETTEXT_OPT_OWNERPWD4 = 0x80000000U;

        /// <summary>
        /// OPT1 bits 0x00000040 and 0x00000080 are unassigned. COMPRESS through COMPRESS4 occupy
        /// 0x100 to 0x1000, and COMPRESS5 sits after TRACK at 0x4000.
        /// </summary>
        public const uint RENVAREL_GETTEXT_OPT1_TEMP = 0x00000001U;
        public const uint RENVAREL_GETTEXT_OPT1_INSERTF = 0x00000002U;
        public const uint RENVAREL_GETTEXT_OPT1_INSERTF1 = 0x00000004U;
        public const uint RENVAREL_GETTEXT_OPT1_INSERTF2 = 0x00000008U;
        public const uint RENVAREL_GETTEXT_OPT1_INSERTF3 = 0x00000010U;
        public const uint RENVAREL_GETTEXT_OPT1_OWNERPWD5 = 0x00000020U;
        public const uint RENVAREL_GETTEXT_OPT1_COMPRESS = 0x00000100U;
        public const uint RENVAREL_GETTEXT_OPT1_COMPRESS1 = 0x00000200U;
        public const uint RENVAREL_GETTEXT_OPT1_COMPRESS2 = 0x00000400U;
        public const uint RENVAREL_GETTEXT_OPT1_COMPRESS3 = 0x00000800U;
        public const uint RENVAREL_GETTEXT_OPT1_COMPRESS4 = 0x00001000U;
        public const uint RENVAREL_GETTEXT_OPT1_TRACK = 0x00002000U;
        public const uint RENVAREL_GETTEXT_OPT1_COMPRESS5 = 0x00004000U;
        public const uint RENVAREL_GETTEXT_OPT1_INSERTF4 = 0x00008000U;
        public const uint RENVAREL_GETTEXT_OPT1_TXCONV = 0x00010000U;
        public const uint RENVAREL_GETTEXT_OPT1_TXCONV2 = 0x00020000U;
        public const uint RENVAREL_GETTEXT_OPT1_OUTPUT_RAW_NL = 0x00040000U;
        public const uint RENVAREL_GETTEXT_OPT1_QUOTE_QQ = 0x00080000U;

        [DllImport("dmcdotnetif.dll")]
        private static extern IntPtr DMCDOTNET_NewTextInfoV5();

        [DllImport("dmcdotnetif.dll")]
        private static extern void DMCDOTNET_DisposeTextInfoV5(IntPtr nativeTextInfo);

        /// <summary>
        /// CharSet.Ansi converts the managed string to a null-terminated ANSI buffer for the call,
        /// so characters outside the system code page may not come through unchanged.
        /// </summary>
        [DllImport("dmcdotnetif.dll", CharSet = CharSet.Ansi)]
        private static extern void DMCDOTNET_TextInfoV5_Set_GroupName(IntPtr nativeTextInfo, string value);

        [DllImport("dmcdotnetif.dll", CharSet = CharSet.Ansi)]
        private static extern void DMCDOTNET_TextInfoV5_Set_DefLangName(IntPtr nativeTextInfo, string value);

        [DllImport("dmcdotnetif.dll")]
        private static extern void DMCDOTNET_TextInfoV5_Set_bBigEndian(IntPtr nativeTextInfo, int value);

        [DllImport("dmcdotnetif.dll")]
        private static extern void DMCDOTNET_TextInfoV5_Set_Option(IntPtr nativeTextInfo, uint value);

        [DllImport("dmcdotnetif.dll")]
        private static extern void DMCDOTNET_TextInfoV5_Set_Option1(IntPtr nativeTextInfo, uint value);

        [DllImport("dmcdotnetif.dll")]
        private static extern void DMCDOTNET_TextInfoV5_Set_Size(IntPtr nativeTextInfo, long value);

        [DllImport("dmcdotnetif.dll")]
        private static extern void DMCDOTNET_TextInfoV5_Set_Csv_c(IntPtr nativeTextInfo, short value);

        internal IntPtr NewNative()
        {
            return DMCDOTNET_NewTextInfoV5();
        }

        internal void DisposeNative(IntPtr nativeTextInfo)
        {
            DMCDOTNET_DisposeTextInfoV5(nativeTextInfo);
        }

        /// <summary>
        /// Sends all seven fields to the object at nativeTextInfo, one setter call each. The
        /// current values are sent every time, so fields left at their defaults arrive as empty
        /// strings, 0 and zero.
        /// </summary>
        internal void CopyToNative(IntPtr nativeTextInfo)
        {
            DMCDOTNET_TextInfoV5_Set_GroupName(nativeTextInfo, GroupName);
            DMCDOTNET_TextInfoV5_Set_DefLangName(nativeTextInfo, DefLangName);
            // The setter takes an int, so the bool is sent as 1 or 0; for example, bBigEndian =
            // true arrives as 1.
            DMCDOTNET_TextInfoV5_Set_bBigEndian(nativeTextInfo, bBigEndian ? 1 : 0);
            DMCDOTNET_TextInfoV5_Set_Option(nativeTextInfo, Option);
            DMCDOTNET_TextInfoV5_Set_Option1(nativeTextInfo, Option1);
            DMCDOTNET_TextInfoV5_Set_Size(nativeTextInfo, Size);
            DMCDOTNET_TextInfoV5_Set_Csv_c(nativeTextInfo, Csv_c);
        }
    }
}
