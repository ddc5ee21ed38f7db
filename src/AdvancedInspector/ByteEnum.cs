/*
 * Enumeration stored in a single byte, valued one through three.
 */
namespace AdvancedInspector
{
    public enum ByteEnum : byte
    {
        One = 1,
        Two = 2,
        Three = 3
    }
}
