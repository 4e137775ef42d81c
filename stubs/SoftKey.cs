// Stand-in for the USB licence dongle (SoftKey) that the library probes.
// There is no dongle on this machine: FindPort always answers that none is present,
// so every dongle check fails and the trial checks decide as they always did.
namespace TordaVik
{
    public class SoftKey
    {
        public int FindPort(int start, ref string keyPath)
        {
            keyPath = "";
            return -1;
        }

        public int GetID(ref int id1, ref int id2, string keyPath)
        {
            return -1;
        }

        public int YRead(ref byte outByte, int address, string hKey, string lKey, string keyPath)
        {
            return -1;
        }
    }
}
