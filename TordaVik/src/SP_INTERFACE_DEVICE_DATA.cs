/*
 * Mirrors the device interface record with a 32-bit cbSize; SP_INTERFACE_DEVICE_DATA_64 differs
 * only in that field's width.
 */
using System.Runtime.InteropServices;

namespace TordaVik
{
    [StructLayout(LayoutKind.Sequential)]
    public struct SP_INTERFACE_DEVICE_DATA
    {
        public int cbSize;
        public GUID InterfaceClassGuid;
        public int Flags;
        public int Reserved;
    }
}
