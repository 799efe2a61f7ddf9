/*
 * Overlays a float and two 32-bit integers on the same four bytes, so writing 1.0f to single makes
 * uint32 read 0x3F800000.
 */
using System.Runtime.InteropServices;

namespace MiveTra.Utils
{
    // C# equivalent of union:
    [StructLayout(LayoutKind.Explicit)]
    public struct NumberBox
    {
        [FieldOffset(0)]
        public uint uint32;
        [FieldOffset(0)]
        public int int32;
        [FieldOffset(0)]
        public float single;

        public NumberBox(float s)
        {
            uint32 = 0;
            int32 = 0;
            single = s;
        }
    }
}
