/*
 * Managed callers reach native entry points in selvemexif.dll through P/Invoke. Each call takes an
 * application file path and either a text file path or a managed Stream, together with a
 * TextInfoV5 settings block. Each public TextPorterV5 method follows the same steps: it allocates
 * native copies of its TextInfoV5, plus FileInfo or Property where used, and calls the native
 * function. It then copies any results back, frees the native memory and returns the native int
 * unchanged. OleErr turns an optional managed error callback into a native delegate that, on each
 * call-back, refreshes its public fields from the native pointer and hands itself to the caller.
 * The password variants wrap the string in a native password object, created just before the
 * native call and disposed just after it.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
namespace RENVAREL
{
    /// <summary>
    /// One instance is created per public call, and that same object is passed to the user callback
    /// every time, with its fields overwritten on each native call-back.
    /// </summary>
    public class OleErr
    {
        /// <summary>
        /// LevNum, DtctResult and ErrCode are set only by CopyFromNative, so they keep their
        /// default values until the native side calls back.
        /// </summary>
        public int LevNum;
        public string DtctResult;
        public uint ErrCode;
        /// <summary>
        /// When null, GetNativeCallbackDelegate returns null and the native call receives no
        /// callback at all.
        /// </summary>
        private OleErrCallbackDelegate oleErrCallback;
        /// <summary>
        /// Character capacity of the DtctResult buffer, also passed as bfsz so the native side
        /// knows how much it may write.
        /// </summary>
        private const int DTCTRESULT_SZ = 256;

        [DllImport("selvemexif.dll")]
        private static extern int SELVEMEX_OleErr_Get_LevNum
            (IntPtr nativeOleErr);

        /// <summary>
        /// CharSet.Ansi makes the StringBuilder marshal as a narrow character buffer.
        /// </summary>
        [DllImport("selvemexif.dll", CharSet = CharSet.Ansi)]
        private static extern void SELVEMEX_OleErr_Get_DtctResult
            (IntPtr nativeOleErr, StringBuilder buffer, uint bfsz);

        [DllImport("selvemexif.dll")]
        private static extern uint SELVEMEX_OleErr_Get_ErrCode
            (IntPtr nativeOleErr);

        internal OleErr(OleErrCallbackDelegate paramOleErrCallback)
        {
            oleErrCallback = paramOleErrCallback;
        }

        internal void CopyFromNative(IntPtr nativeOleErr)
        {
            LevNum = SELVEMEX_OleErr_Get_LevNum(nativeOleErr);
            // The capacity of 256 sizes the buffer that the marshaller hands to native code, and
            // Length = 0 starts it empty.
            var builder = new StringBuilder(DTCTRESULT_SZ);
            builder.Length = 0;
            SELVEMEX_OleErr_Get_DtctResult(nativeOleErr, builder,
                DTCTRESULT_SZ);
            DtctResult = builder.ToString();
            ErrCode = SELVEMEX_OleErr_Get_ErrCode(nativeOleErr);
        }

        /// <summary>
        /// The bool that is returned goes back to the native caller; without a user callback the
        /// fields are left untouched and true is returned.
        /// </summary>
        private bool NativeCallbackProc(IntPtr nativeOleErr)
        {
            if (oleErrCallback != null)
            {
                CopyFromNative(nativeOleErr);

                return oleErrCallback(this);
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// A null delegate marshals as a null function pointer.
        /// </summary>
        internal OleErrNativeCallbackDelegate GetNativeCallbackDelegate()
        {
            if (oleErrCallback != null)
            {
                // Made fresh on each call. Because it is passed straight as an argument, the
                // marshaller keeps it alive only until that native call returns.
                return new OleErrNativeCallbackDelegate(NativeCallbackProc);
            }
            else
            {
                return null;
            }
        }
    }

    /// <summary>
    /// Its return value is forwarded unchanged to native code as the result of NativeCallbackProc.
    /// </summary>
    public delegate bool OleErrCallbackDelegate(OleErr oleErr);

    /// <summary>
    /// The raw pointer is read only inside NativeCallbackProc, through the getters on OleErr.
    /// </summary>
    internal delegate bool OleErrNativeCallbackDelegate(IntPtr nativeOleErr);

    /// <summary>
    /// The native stream calls hand each piece of output to this: a pointer to the bytes and their
    /// count.
    /// </summary>
    internal delegate void StreamWriteNativeCallbackDelegate(IntPtr bytes, int count);

    public class TextPorterV5
    {
        /// <summary>
        /// CharSet.Unicode marshals the path strings as UTF-16 for these W entry points.
        /// </summary>
        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern int SELVEMEX_GetText_V5W
            (string appFile, string txtFile, IntPtr nativeTextInfo,
             OleErrNativeCallbackDelegate oleErrCallback);

        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern int SELVEMEX_GetFileInfo_V5W
            (string appFile, IntPtr nativeFileInfo, IntPtr nativeTextInfo);

        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern int SELVEMEX_GetProperty_V5W
            (string appFile, IntPtr nativeTextInfo, IntPtr nativeProperty);

        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern int SELVEMEX_GetPageText_V5W
            (string appFile, string txtFile, IntPtr nativeTextInfo,
             ref int pages, OleErrNativeCallbackDelegate oleErrCallback);

        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern int SELVEMEX_GetPwdText_V5W
            (string appFile, string txtFile, IntPtr nativeTextInfo,
             IntPtr nativePassword, OleErrNativeCallbackDelegate oleErrCallback);

        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern int SELVEMEX_GetPwdPageText_V5W
            (string appFile, string txtFile, IntPtr nativeTextInfo,
             ref int pages, IntPtr nativePassword,
             OleErrNativeCallbackDelegate oleErrCallback);

        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern int SELVEMEX_GetPwdProperty_V5W
            (string appFile, IntPtr nativeTextInfo,
             IntPtr nativeProperty, IntPtr nativePassword);

        /// <summary>
        /// Unlike the path arguments, the password string is marshalled as ANSI.
        /// </summary>
        [DllImport("selvemexif.dll", CharSet = CharSet.Ansi)]
        private static extern IntPtr SELVEMEX_NewPassword(string password);

        [DllImport("selvemexif.dll")]
        private static extern void SELVEMEX_DisposePassword
            (IntPtr nativePassword);

        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern int SELVEMEX_GetTextStream_V5W
            (string appFile, StreamWriteNativeCallbackDelegate writeCallback, IntPtr nativeTextInfo,
             OleErrNativeCallbackDelegate oleErrCallback);

        [DllImport("selvemexif.dll", CharSet = CharSet.Unicode)]
        private static extern int SELVEMEX_GetPageTextStream_V5W
            (string appFile, StreamWriteNativeCallbackDelegate writeCallback, IntPtr nativeTextInfo,
             ref int pages, OleErrNativeCallbackDelegate oleErrCallback);

        /// <summary>
        /// Allocate, copy settings in, call, free: TextInfoV5 is only read by the native side here,
        /// so nothing is copied back.
        /// </summary>
        public static int GetText_V5W(string appFile, string txtFile,
            TextInfoV5 textInfo, OleErrCallbackDelegate oleErrCallback = null)
        {
            var oleErr = new OleErr(oleErrCallback);
            // NewNative must come before CopyToNative, which fills the block that NewNative
            // allocated.
            var nativeTextInfo = textInfo.NewNative();
            textInfo.CopyToNative(nativeTextInfo);
            int fileType = SELVEMEX_GetText_V5W(appFile, txtFile,
                nativeTextInfo, oleErr.GetNativeCallbackDelegate());
            textInfo.DisposeNative(nativeTextInfo);

            return fileType;
        }

        public static int GetFileInfo_V5W(string appFile, FileInfo fileInfo,
            TextInfoV5 textInfo)
        {
            // Names declared in namespace RENVAREL take precedence over the System.IO import, so
            // this FileInfo is the one that has NewNative, not System.IO.FileInfo.
            var nativeFileInfo = fileInfo.NewNative();
            var nativeTextInfo = textInfo.NewNative();
            textInfo.CopyToNative(nativeTextInfo);
            int fileType = SELVEMEX_GetFileInfo_V5W(appFile, nativeFileInfo,
                nativeTextInfo);
            // The results must be read out before DisposeNative frees the block they live in.
            fileInfo.CopyFromNative(nativeFileInfo);
            fileInfo.DisposeNative(nativeFileInfo);
            textInfo.DisposeNative(nativeTextInfo);

            return fileType;
        }

        public static int GetProperty_V5W(string appFile,
            TextInfoV5 textInfo, Property property)
        {
            var nativeProperty = property.NewNative();
            var nativeTextInfo = textInfo.NewNative();
            textInfo.CopyToNative(nativeTextInfo);
            int fileType = SELVEMEX_GetProperty_V5W(appFile, nativeTextInfo,
                nativeProperty);
            // Same order as GetFileInfo_V5W: copy Property back first, then free both native
            // blocks.
            property.CopyFromNative(nativeProperty);
            property.DisposeNative(nativeProperty);
            textInfo.DisposeNative(nativeTextInfo);

            return fileType;
        }

        public static int GetPageText_V5W(string appFile, string txtFile,
            TextInfoV5 textInfo, ref int pages,
            OleErrCallbackDelegate oleErrCallback = null)
        {
            var oleErr = new OleErr(oleErrCallback);
            var nativeTextInfo = textInfo.NewNative();
            textInfo.CopyToNative(nativeTextInfo);
            int fileType = SELVEMEX_GetPageText_V5W(appFile, txtFile,
                nativeTextInfo, ref pages, oleErr.GetNativeCallbackDelegate());
            textInfo.DisposeNative(nativeTextInfo);

            return fileType;
        }

        public static int GetPwdText_V5W(string appFile, string txtFile,
            TextInfoV5 textInfo, string password,
            OleErrCallbackDelegate oleErrCallback = null)
        {
            var oleErr = new OleErr(oleErrCallback);
            var nativeTextInfo = textInfo.NewNative();
            textInfo.CopyToNative(nativeTextInfo);
            // The native password is created after the settings block and freed before it, so it
            // exists only for the duration of the native call.
            var nativePassword = SELVEMEX_NewPassword(password);
            int fileType = SELVEMEX_GetPwdText_V5W(appFile, txtFile,
                nativeTextInfo, nativePassword,
                oleErr.GetNativeCallbackDelegate());
            SELVEMEX_DisposePassword(nativePassword);
            textInfo.DisposeNative(nativeTextInfo);

            return fileType;
        }

        public static int GetPwdPageText_V5W(string appFile, string txtFile,
            TextInfoV5 textInfo, ref int pages, string password,
            OleErrCallbackDelegate oleErrCallback = null)
        {
            var oleErr = new OleErr(oleErrCallback);
            var nativeTextInfo = textInfo.NewNative();
            textInfo.CopyToNative(nativeTextInfo);
            var nativePassword = SELVEMEX_NewPassword(password);
            // pages is passed through by reference, so any value the native side writes reaches
            // the caller.
            int fileType = SELVEMEX_GetPwdPageText_V5W(appFile, txtFile,
                nativeTextInfo, ref pages, nativePassword,
                oleErr.GetNativeCallbackDelegate());
            SELVEMEX_DisposePassword(nativePassword);
            textInfo.DisposeNative(nativeTextInfo);

            return fileType;
        }

        public static int GetPwdProperty_V5W(string appFile,
            TextInfoV5 textInfo, Property property, string password)
        {
            var nativeProperty = property.NewNative();
            var nativeTextInfo = textInfo.NewNative();
            textInfo.CopyToNative(nativeTextInfo);
            var nativePassword = SELVEMEX_NewPassword(password);
            int fileType = SELVEMEX_GetPwdProperty_V5W(appFile, nativeTextInfo,
                nativeProperty, nativePassword);
            // The password is released right after the call; the property results do not depend on
            // it, so the copy-back can follow.
            SELVEMEX_DisposePassword(nativePassword);
            property.CopyFromNative(nativeProperty);
            property.DisposeNative(nativeProperty);
            textInfo.DisposeNative(nativeTextInfo);

            return fileType;
        }

        /// <summary>
        /// Copies each piece of output that the native stream calls hand over to outStream.
        /// </summary>
        private static StreamWriteNativeCallbackDelegate NewStreamWriteCallback(Stream outStream)
        {
            // The lambda captures outStream, and each invocation writes straight to it in the
            // order the native side delivers the pieces.
            return (bytes, count) =>
            {
                // A new array is made for each piece; with a count of 0 the array is empty and the
                // Write adds nothing.
                var buffer = new byte[count];
                // Stream.Write needs a managed array, so the native bytes are copied over before
                // writing.
                Marshal.Copy(bytes, buffer, 0, count);
                outStream.Write(buffer, 0, count);
            };
        }

        /// <summary>
        /// In place of a text file path, the native call gets a callback that writes each piece of
        /// output to the managed Stream.
        /// </summary>
        public static int GetTextStream_V5W(string appFile, Stream outStream,
            TextInfoV5 textInfo, OleErrCallbackDelegate oleErrCallback = null)
        {
            var oleErr = new OleErr(oleErrCallback);
            var nativeTextInfo = textInfo.NewNative();
            textInfo.CopyToNative(nativeTextInfo);
            // The write delegate exists only as this argument, so it stays alive while the native
            // call runs and writes go to outStream during that call.
            int fileType = SELVEMEX_GetTextStream_V5W(appFile, NewStreamWriteCallback(outStream),
                nativeTextInfo, oleErr.GetNativeCallbackDelegate());
            textInfo.DisposeNative(nativeTextInfo);

            return fileType;
        }

        public static int GetPageTextStream_V5W(string appFile,
            Stream outStream, TextInfoV5 textInfo, ref int pages,
            OleErrCallbackDelegate oleErrCallback = null)
        {
            var oleErr = new OleErr(oleErrCallback);
            var nativeTextInfo = textInfo.NewNative();
            textInfo.CopyToNative(nativeTextInfo);
            // Combines the stream writer with the by-reference pages value, in the same allocate,
            // call and free order as the other methods.
            int fileType = SELVEMEX_GetPageTextStream_V5W(appFile, NewStreamWriteCallback(outStream),
                nativeTextInfo, ref pages, oleErr.GetNativeCallbackDelegate());
            textInfo.DisposeNative(nativeTextInfo);

            return fileType;
        }
    }
}
