/*
 * Describes one instance record as 40 bytes at fixed offsets: four 4-byte ids, four single-byte
 * fields at 16 to 19, then five 4-byte values ending at 36. Every field is an integer, so the
 * layout is blittable and shared with native code without conversion.
 */
using System;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using System.Security.Permissions;
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;
using NetworkAwareStore;


namespace Backup
{
    public class Dtb2OBJINS
    {
        [StructLayout(LayoutKind.Explicit, Pack = 1, CharSet = CharSet.Ansi)]
        unsafe public class cDTB_OBJINS
        {
            [FieldOffset(0)]
            public UInt32 objectId;
            [FieldOffset(4)]
            public UInt32 nextInstanceId;
            [FieldOffset(8)]
            public UInt32 prevInstanceId;
            [FieldOffset(12)]
            public UInt32 mediaObjectId;
            /// <summary>
            /// The four byte fields fill offsets 16 to 19 exactly, so mediaLocationLo starts
            /// aligned at 20.
            /// </summary>
            [FieldOffset(16)]
            public byte mediaStreamId;
            [FieldOffset(17)]
            public byte flags;
            [FieldOffset(18)]
            public byte streamFormat;
            [FieldOffset(19)]
            public byte comenc;
            [FieldOffset(20)]
            public UInt32 mediaLocationLo;
            [FieldOffset(24)]
            public UInt32 mediaLocationHi;
            [FieldOffset(28)]
            public UInt32 dataSize;
            [FieldOffset(32)]
            public UInt32 backupTime;
            [FieldOffset(36)]
            public UInt32 modifyTime;
        }


    }
}
