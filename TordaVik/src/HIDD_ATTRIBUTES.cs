/*
 * Mirrors the HID attributes record: the size, then the vendor, product and version numbers.
 */
namespace TordaVik
{
    public struct HIDD_ATTRIBUTES
    {
        public int Size;
        public ushort VendorID;
        public ushort ProductID;
        public ushort VersionNumber;
    }
}
