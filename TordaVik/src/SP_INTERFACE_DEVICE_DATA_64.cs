/*
 * Same layout as SP_INTERFACE_DEVICE_DATA except that cbSize is 64-bit, which moves every
 * following field to a later offset.
 */
using System.Runtime.InteropServices;

namespace TordaVik
{
    [StructLayout(LayoutKind.Sequential)]
    public struct SP_INTERFACE_DEVICE_DATA_64
    {
        public long cbSize;
        public GUID InterfaceClassGuid;
        public int Flags;
        public int Reserved;
    }
}
