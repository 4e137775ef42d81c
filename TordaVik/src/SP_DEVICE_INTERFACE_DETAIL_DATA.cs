/*
 * Gives the device interface detail record a fixed 255-byte inline path buffer after cbSize.
 */
using System.Runtime.InteropServices;

namespace TordaVik
{
    [StructLayout(LayoutKind.Sequential)]
    public struct SP_DEVICE_INTERFACE_DETAIL_DATA
    {
        public int cbSize;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 255)]
        public byte[] DevicePath;
    }
}
