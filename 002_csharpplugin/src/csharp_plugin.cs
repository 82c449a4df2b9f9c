/*
 * Gives native callers static entry points: a greeting string or a three-int colour record in
 * unmanaged memory, the product of an int array, and a buffer filled with random ints. Hello and
 * NewRGBInstance share one global block through ToUnmanagedMemory, so each call frees the block
 * that the previous call returned.
 */
using System;
using System.Runtime.InteropServices;

namespace csharp_plugin
{
    struct RGBStruct
    {
        int R;
        int G;
        int B;

        public RGBStruct(int r, int g, int b)
        {
            R = r;
            G = g;
            B = b;
        }
    }

    public static class Main
    {
        /// <summary>
        /// Holds the only live block, so a pointer returned earlier becomes invalid after the next
        /// Hello or NewRGBInstance call.
        /// </summary>
        static IntPtr UnmanagedMemory;
        static IntPtr ToUnmanagedMemory(object obj)
        {
            if (UnmanagedMemory != IntPtr.Zero)
                Marshal.FreeHGlobal(UnmanagedMemory);

            switch (obj)
            {
                case string s:
                    UnmanagedMemory = Marshal.StringToHGlobalAnsi(s);
                    break;
                // Any non-string value, such as the boxed RGBStruct, is copied into a block sized
                // by Marshal.SizeOf: 12 bytes for three ints.
                case object o:
                    UnmanagedMemory = Marshal.AllocHGlobal(Marshal.SizeOf(o));
                    Marshal.StructureToPtr(o, UnmanagedMemory, false);
                    break;
            }
            return UnmanagedMemory;
        }

        static public IntPtr Hello([MarshalAs(UnmanagedType.LPStr)] string arg)
        {
            return ToUnmanagedMemory($"Hello, {arg}");
        }
        static public IntPtr NewRGBInstance([MarshalAs(UnmanagedType.I4)] int r,[MarshalAs(UnmanagedType.I4)] int g, [MarshalAs(UnmanagedType.I4)] int b)
        {
            return ToUnmanagedMemory(new RGBStruct(r, g, b));
        }
        [return: MarshalAs(UnmanagedType.I4)]
        static public int Multiply([MarshalAs(UnmanagedType.I4)] int argc, IntPtr args)
        {
            var managedArray = new int[argc];
            Marshal.Copy(args, managedArray, 0, argc);
            // Starting at 1 makes an empty array (argc 0) return 1; {2, 3, 4} gives 24.
            int product = 1;
            foreach (var i in managedArray) {
                product *= i;
            }
            return product;
        }
        static public void FillBuffer([MarshalAs(UnmanagedType.I4)] int size, IntPtr mem)
        {
            var rand = new Random();
            int intSize = Marshal.SizeOf(typeof(int));
            // The caller's buffer must hold size ints, because element i is written at byte offset
            // intSize * i (0, 4, 8 and so on).
            for (int i = 0; i < size; i++)
                Marshal.WriteInt32(mem, intSize * i, rand.Next());
        }
    }
}
