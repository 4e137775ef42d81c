/*
 * Lays a GUID out as four inline byte arrays, so native code can read or write its 16 bytes
 * unchanged.
 */
using System.Runtime.InteropServices;

namespace TordaVik
{
    [StructLayout(LayoutKind.Sequential)]
    public struct GUID
    {
        /// <summary>
        /// The sizes 4, 2, 2 and 8 add up to 16 bytes, and Data1 keeps the native byte order
        /// instead of being read as an integer.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] Data1;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] Data2;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] Data3;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] Data4;
    }
}
