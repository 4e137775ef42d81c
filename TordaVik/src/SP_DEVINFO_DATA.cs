/*
 * Mirrors the setup device-info record and embeds the byte-array GUID type inline.
 */
using System.Runtime.InteropServices;

namespace TordaVik
{
    [StructLayout(LayoutKind.Sequential)]
    public struct SP_DEVINFO_DATA
    {
        public int cbSize;
        public GUID ClassGuid;
        public int DevInst;
        public int Reserved;
    }
}
