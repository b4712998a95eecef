/*
 * Declares the managed side of calls into nnwinsup.dll: flag enums for selecting loader elements,
 * work types, element status codes, packed property layouts, native entry points and static
 * callback slots. Property reads and writes go through convenience overloads that supply the
 * property id and the byte size of the layout, then call the extern overload taking the same
 * class. Each CallCS entry method forwards its arguments to the delegate held in the matching
 * static field, so that field has to be assigned before the entry is invoked.
 */
using System;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.ServiceProcess;
using System.Security.Permissions;
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;
using NetworkAwareStore;


namespace Backup
{
    public class Dtb2
    {
        // Enums
		public enum cDTB_ELEMENTOPT
		{
            /// <summary>
            /// Flag values: the type bits 0x200, 0x100, 0x80 and 0x40 choose which kinds of element
            /// are included, and the status bits 0x20 down to 0x01 choose which states; each view
            /// ORs a subset. C# lets members refer to constants declared further down. Worked
            /// example: cEEOPT_VIEW_CHANGE_STATUS = 0x380 (every type bit but DEVICE) | 0x3F (all
            /// six status bits) = 0x3BF.
            /// </summary>
            cEEOPT_VIEW_CHANGE_STATUS	    = cEEOPT_STORAGE_IEPORT | cEEOPT_STORAGE | cEEOPT_IEPORT | cEEOPT_VALID | cEEOPT_EMPTY | cEEOPT_INVALID | cEEOPT_RESERVED | cEEOPT_CLEANING | cEEOPT_UNKNOWN,
            cEEOPT_VIEW_OP_STATUS		    = cEEOPT_STORAGE_IEPORT | cEEOPT_STORAGE | cEEOPT_IEPORT | cEEOPT_DEVICE | cEEOPT_VALID | cEEOPT_EMPTY | cEEOPT_INVALID | cEEOPT_CLEANING | cEEOPT_UNKNOWN,
            /// <summary>
            /// Adds bit 0x400, which lies outside every named flag, to the same set as
            /// cEEOPT_VIEW_OP_STATUS: 0x400 | 0x3FB = 0x7FB.
            /// </summary>
            cEEOPT_VIEW_LOADER_STATUS	    = 0x00000400 | cEEOPT_STORAGE_IEPORT | cEEOPT_STORAGE | cEEOPT_IEPORT | cEEOPT_DEVICE | cEEOPT_VALID | cEEOPT_EMPTY | cEEOPT_INVALID | cEEOPT_CLEANING | cEEOPT_UNKNOWN,
            /// <summary>
            /// Same as the previous member plus cEEOPT_RESERVED, giving 0x7FF; it is the only
            /// member that combines 0x400 with the reserved bit.
            /// </summary>
            cEEOPT_VIEW_LOADER_STATUS_RESERVED = 0x00000400 | cEEOPT_STORAGE_IEPORT | cEEOPT_STORAGE | cEEOPT_IEPORT | cEEOPT_DEVICE | cEEOPT_VALID | cEEOPT_EMPTY | cEEOPT_INVALID | cEEOPT_RESERVED | cEEOPT_CLEANING | cEEOPT_UNKNOWN,
            cEEOPT_VIEW_SORT			    = cEEOPT_STORAGE_IEPORT | cEEOPT_STORAGE | cEEOPT_IEPORT | cEEOPT_VALID | cEEOPT_EMPTY | cEEOPT_INVALID | cEEOPT_UNKNOWN,
            /// <summary>
            /// Selects only the empty state and leaves out the device type: 0x380 | 0x10 = 0x390.
            /// </summary>
            cEEOPT_VIEW_MOVE_DEST		    = cEEOPT_STORAGE_IEPORT | cEEOPT_STORAGE | cEEOPT_IEPORT | cEEOPT_EMPTY,
            cEEOPT_VIEW_MOVE_SOURCE		    = cEEOPT_STORAGE_IEPORT | cEEOPT_STORAGE | cEEOPT_IEPORT | cEEOPT_VALID | cEEOPT_INVALID | cEEOPT_CLEANING | cEEOPT_UNKNOWN,
            /// <summary>
            /// The only view whose sole type bit is plain storage (0x100): 0x100 | 0x2B = 0x12B.
            /// </summary>
            cEEOPT_VIEW_REMOVE			    = cEEOPT_STORAGE | cEEOPT_VALID | cEEOPT_INVALID | cEEOPT_CLEANING | cEEOPT_UNKNOWN,
            /// <summary>
            /// Takes the two IEPORT type bits but not plain storage: 0x280 | 0x2B = 0x2AB.
            /// </summary>
            cEEOPT_VIEW_INSERT			    = cEEOPT_STORAGE_IEPORT | cEEOPT_IEPORT | cEEOPT_VALID | cEEOPT_INVALID | cEEOPT_CLEANING | cEEOPT_UNKNOWN,
            /// <summary>
            /// This and the rewind, retension, import, both erase and format views all equal 0x3C0
            /// | 0x20 | 0x08 | 0x01 = 0x3E9; they differ only in name.
            /// </summary>
            cEEOPT_VIEW_RESTORE_DATABASE    = cEEOPT_STORAGE_IEPORT | cEEOPT_STORAGE | cEEOPT_IEPORT | cEEOPT_DEVICE | cEEOPT_VALID | cEEOPT_INVALID | cEEOPT_UNKNOWN,
            cEEOPT_VIEW_REWIND			    = cEEOPT_STORAGE_IEPORT | cEEOPT_STORAGE | cEEOPT_IEPORT | cEEOPT_DEVICE | cEEOPT_VALID | cEEOPT_INVALID | cEEOPT_UNKNOWN,
            /// <summary>
            /// Selects only elements in the cleaning state, across all four types: 0x3C0 | 0x02 =
            /// 0x3C2.
            /// </summary>
            cEEOPT_VIEW_CLEAN			    = cEEOPT_STORAGE_IEPORT | cEEOPT_STORAGE | cEEOPT_IEPORT | cEEOPT_DEVICE | cEEOPT_CLEANING,
            cEEOPT_VIEW_RETENSION		    = cEEOPT_STORAGE_IEPORT | cEEOPT_STORAGE | cEEOPT_IEPORT | cEEOPT_DEVICE | cEEOPT_VALID | cEEOPT_INVALID | cEEOPT_UNKNOWN,
            cEEOPT_VIEW_IMPORT			    = cEEOPT_STORAGE_IEPORT | cEEOPT_STORAGE | cEEOPT_IEPORT | cEEOPT_DEVICE | cEEOPT_VALID | cEEOPT_INVALID | cEEOPT_UNKNOWN,
            cEEOPT_VIEW_LOADER_TEST		    = cEEOPT_STORAGE_IEPORT | cEEOPT_STORAGE | cEEOPT_IEPORT | cEEOPT_DEVICE | cEEOPT_VALID | cEEOPT_EMPTY | cEEOPT_INVALID | cEEOPT_CLEANING | cEEOPT_UNKNOWN,
            cEEOPT_VIEW_SECURE_ERASE	    = cEEOPT_STORAGE_IEPORT | cEEOPT_STORAGE | cEEOPT_IEPORT | cEEOPT_DEVICE | cEEOPT_VALID | cEEOPT_INVALID | cEEOPT_UNKNOWN,
            cEEOPT_VIEW_QUICK_ERASE		    = cEEOPT_STORAGE_IEPORT | cEEOPT_STORAGE | cEEOPT_IEPORT | cEEOPT_DEVICE | cEEOPT_VALID | cEEOPT_INVALID | cEEOPT_UNKNOWN,
            cEEOPT_VIEW_FORMAT			    = cEEOPT_STORAGE_IEPORT | cEEOPT_STORAGE | cEEOPT_IEPORT | cEEOPT_DEVICE | cEEOPT_VALID | cEEOPT_INVALID | cEEOPT_UNKNOWN,
            cEEOPT_VIEW_IDENTIFY		        = cEEOPT_STORAGE_IEPORT | cEEOPT_STORAGE | cEEOPT_IEPORT | cEEOPT_DEVICE | cEEOPT_VALID | cEEOPT_EMPTY | cEEOPT_INVALID | cEEOPT_CLEANING | cEEOPT_UNKNOWN,


            /// <summary>
            /// The ALL_ masks carry every type bit; ALL_EMPTY adds only the empty bit, so it equals
            /// 0x3D0.
            /// </summary>
            cEEOPT_ALL_EMPTY				= cEEOPT_STORAGE_IEPORT | cEEOPT_STORAGE | cEEOPT_IEPORT | cEEOPT_DEVICE | cEEOPT_EMPTY,
            /// <summary>
            /// ALL_INVALID and ALL_VALID both include cleaning and unknown, so an element in either
            /// of those states matches both masks.
            /// </summary>
            cEEOPT_ALL_INVALID			    = cEEOPT_STORAGE_IEPORT | cEEOPT_STORAGE | cEEOPT_IEPORT | cEEOPT_DEVICE | cEEOPT_INVALID | cEEOPT_CLEANING | cEEOPT_UNKNOWN,
            cEEOPT_ALL_VALID			    = cEEOPT_STORAGE_IEPORT | cEEOPT_STORAGE | cEEOPT_IEPORT | cEEOPT_DEVICE | cEEOPT_VALID | cEEOPT_CLEANING | cEEOPT_UNKNOWN,
            /// <summary>
            /// Equals 0x3E9, the same value as cEEOPT_VIEW_RESTORE_DATABASE; cleaning and empty are
            /// excluded.
            /// </summary>
            cEEOPT_ALL_PRESENT			    = cEEOPT_STORAGE_IEPORT | cEEOPT_STORAGE | cEEOPT_IEPORT | cEEOPT_DEVICE | cEEOPT_VALID | cEEOPT_INVALID | cEEOPT_UNKNOWN,
            cEEOPT_ALL					    = cEEOPT_STORAGE_IEPORT | cEEOPT_STORAGE | cEEOPT_IEPORT | cEEOPT_DEVICE | cEEOPT_VALID | cEEOPT_EMPTY | cEEOPT_INVALID | cEEOPT_CLEANING | cEEOPT_UNKNOWN,
            /// <summary>
            /// Status-only mask with no type bits, 0x39; it omits reserved and cleaning, so (value
            /// &amp; cEEOPT_ALL_STATUS) != 0 is false for an element whose only status bit is
            /// cleaning.
            /// </summary>
            cEEOPT_ALL_STATUS			    = cEEOPT_VALID | cEEOPT_EMPTY | cEEOPT_INVALID | cEEOPT_UNKNOWN,
            /// <summary>
            /// Type-only mask, 0x3C0; AND a view with it to keep just its element types.
            /// </summary>
            cEEOPT_ALL_TYPES			    = cEEOPT_STORAGE_IEPORT | cEEOPT_STORAGE | cEEOPT_IEPORT | cEEOPT_DEVICE,


            /// <summary>
            /// Type bits. cDTB_ELEMENTTYPE numbers types differently (storage 0x10, IEPORT 0x20);
            /// only the device bit, 0x40, has the same value in both, so the two enums cannot be
            /// mixed without a mapping.
            /// </summary>
            cEEOPT_STORAGE_IEPORT		    = 0x00000200,
            cEEOPT_STORAGE				    = 0x00000100,
            cEEOPT_IEPORT				    = 0x00000080,
            cEEOPT_DEVICE				    = 0x00000040,


            /// <summary>
            /// Each of the six states has its own bit, so a mask can select any combination of
            /// them.
            /// </summary>
            cEEOPT_VALID				    = 0x00000020,
            cEEOPT_EMPTY				    = 0x00000010,
            cEEOPT_INVALID				    = 0x00000008,
            /// <summary>
            /// Only cEEOPT_VIEW_CHANGE_STATUS and cEEOPT_VIEW_LOADER_STATUS_RESERVED include this
            /// bit.
            /// </summary>
            cEEOPT_RESERVED				    = 0x00000004,
            cEEOPT_CLEANING				    = 0x00000002,
            cEEOPT_UNKNOWN				    = 0x00000001,
		};

		/// <summary>
		/// Holds the view values as literals, not expressions over cDTB_ELEMENTOPT, so a bit
		/// changed there is not picked up here; for example cEEOPT_VIEW_SORT is 0x3B9 in both.
		/// cEEOPT_VIEW_CHANGE_STATUS and cEEOPT_VIEW_LOADER_STATUS_RESERVED have no counterpart.
		/// </summary>
		public enum cDTB_ELEMENTVIEW
		{
            cEEOPT_VIEW_OP_STATUS           = 0x000003FB,
            cEEOPT_VIEW_LOADER_STATUS       = 0x000007FB,
            cEEOPT_VIEW_SORT                = 0x000003B9,
            cEEOPT_VIEW_MOVE_DEST           = 0x00000390,
            cEEOPT_VIEW_MOVE_SOURCE         = 0x000003AB,
            cEEOPT_VIEW_REMOVE              = 0x0000012B,
            cEEOPT_VIEW_INSERT              = 0x000002AB,
            /// <summary>
            /// Seven members share 0x3E9 and three share 0x3FB, so Enum.GetName or ToString on such
            /// a value returns one of the names with no guarantee which, and a switch cannot hold
            /// separate case labels for them.
            /// </summary>
            cEEOPT_VIEW_RESTORE_DATABASE    = 0x000003E9,
            cEEOPT_VIEW_REWIND              = 0x000003E9,
            cEEOPT_VIEW_CLEAN               = 0x000003C2,
            cEEOPT_VIEW_RETENSION           = 0x000003E9,
            cEEOPT_VIEW_IMPORT              = 0x000003E9,
            cEEOPT_VIEW_LOADER_TEST         = 0x000003FB,
            cEEOPT_VIEW_SECURE_ERASE        = 0x000003E9,
            cEEOPT_VIEW_QUICK_ERASE         = 0x000003E9,
            cEEOPT_VIEW_FORMAT              = 0x000003E9,
            cEEOPT_VIEW_IDENTIFY            = 0x000003FB
        }

		/// <summary>
		/// cET_STORAGE_IEPORT is 0x10 | 0x20 = 0x30, so a test like (type &amp; cET_IEPORT) != 0 is
		/// true for it as well as for cET_IEPORT, and the same holds for cET_STORAGE; compare with
		/// == to tell them apart.
		/// </summary>
		public enum cDTB_ELEMENTTYPE
		{
            cET_STORAGE_IEPORT	= 0x00000010 | 0x00000020,
            cET_DEVICE          = 0x00000040, 
            cET_IEPORT          = 0x00000020,
            cET_STORAGE         = 0x00000010,
		};


        /// <summary>
        /// Values run without gaps from 0 to 8, declared in descending order, so they can index a
        /// nine-entry array; casting any other integer to this type compiles but matches no member.
        /// </summary>
        public enum cDTB_WORKTYPE
        {
            WT_REBUILD              = 8,
            WT_RESTORE_DATABASE     = 7,
            WT_IDENTIFY             = 6,
            WT_ERASE_SHORT          = 5,
            WT_ERASE_LONG           = 4,
            WT_RETENSION            = 3,
            WT_REWIND               = 2,
            WT_IMPORT               = 1,
            WT_FORMAT               = 0,
        };


        /// <summary>
        /// Each code is an OR of five columns: 0x20, 0x80, 0x40, 0x10 and a base from 0 to 5 in the
        /// low three bits. Masking with 0x07 recovers the base: cES_VALID_PROBABLY = 0x80 | 0x10 |
        /// 0x05 = 0x95, and 0x95 &amp; 0x07 = 5, the same base as cES_VALID (0x85). Every code is
        /// below 0x100, so each fits in a byte.
        /// </summary>
        public enum cDTB_LOADERSTATUS
        {
            /// <summary>
            /// The RESERVE_OVERRIDE codes add 0x20 to the base and carry neither 0x80 nor 0x40:
            /// cES_EMPTY_RESERVE_OVERRIDE is 0x24 against cES_EMPTY at 0x04.
            /// </summary>
            cES_EMPTY_RESERVE_OVERRIDE      = 0x00000020 | 0x00000000 | 0x00000000 | 0x00000000 | 0x00000004,
            cES_INVALID_RESERVE_OVERRIDE    = 0x00000020 | 0x00000000 | 0x00000000 | 0x00000000 | 0x00000003,
            cES_CLEANING_RESERVE_OVERRIDE   = 0x00000020 | 0x00000000 | 0x00000000 | 0x00000000 | 0x00000001,
            cES_UNKNOWN_RESERVE_OVERRIDE    = 0x00000020 | 0x00000000 | 0x00000000 | 0x00000000 | 0x00000000,
            cES_RESERVED                    = 0x00000000 | 0x00000000 | 0x00000000 | 0x00000000 | 0x00000002,
            /// <summary>
            /// Each _PROBABLY code differs from its plain form only by 0x10: 0x95 against 0x85,
            /// 0x14 against 0x04.
            /// </summary>
            cES_VALID_PROBABLY              = 0x00000000 | 0x00000080 | 0x00000000 | 0x00000010 | 0x00000005,
            cES_VALID                       = 0x00000000 | 0x00000080 | 0x00000000 | 0x00000000 | 0x00000005,
            cES_EMPTY_PROBABLY              = 0x00000000 | 0x00000000 | 0x00000000 | 0x00000010 | 0x00000004,
            cES_EMPTY                       = 0x00000000 | 0x00000000 | 0x00000000 | 0x00000000 | 0x00000004,
            /// <summary>
            /// The invalid pair also carries 0x40, giving 0x53 and 0x43; among the plain and
            /// _PROBABLY codes only the valid pair carries 0x80.
            /// </summary>
            cES_INVALID_PROBABLY            = 0x00000000 | 0x00000000 | 0x00000040 | 0x00000010 | 0x00000003,
            cES_INVALID                     = 0x00000000 | 0x00000000 | 0x00000040 | 0x00000000 | 0x00000003,
            cES_CLEANING_PROBABLY	        = 0x00000000 | 0x00000000 | 0x00000000 | 0x00000010 | 0x00000001,
            cES_CLEANING                    = 0x00000000 | 0x00000000 | 0x00000000 | 0x00000000 | 0x00000001,
            cES_UNKNOWN_PROBABLY            = 0x00000000 | 0x00000000 | 0x00000000 | 0x00000010 | 0x00000000,
            /// <summary>
            /// Zero, so a zero-filled status byte reads as this code.
            /// </summary>
            cES_UNKNOWN                     = 0x00000000 | 0x00000000 | 0x00000000 | 0x00000000 | 0x00000000,
        };

        // Structs

        [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
        public class cDTB_PRPLOADER_GEOMETRY
        {
            /// <summary>
            /// Pack = 1 leaves no padding: three 4-byte counts (12 bytes) then 16 uints (64 bytes),
            /// 76 bytes in all, the size its wrapper passes.
            /// </summary>
            public uint numberDeviceElements;
            public uint numberStorageElements;
            public uint numberImpExpElements;
            /// <summary>
            /// ByValArray stores exactly 16 elements inline; after an [Out] call the marshaller
            /// builds the managed array from those native bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public uint[] deviceObjectId;
        };

        /// <summary>
        /// Two uints, 8 bytes with no padding, matching the size its wrappers pass.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
        public class cDTB_PRPSTORAGE
        {
            public uint forkOnBackup;
            public uint auditEnable;
        };

        [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
        public class cDTB_PRPCOMMAND
        {
            /// <summary>
            /// ByValTStr with CharSet.Ansi reserves 200 bytes inline per string and ends it with a
            /// zero byte, so at most 199 characters survive and longer text is truncated. Three
            /// fields make the 600 bytes passed as size.
            /// </summary>
            [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 200)]
            public String preCommand;
            [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 200)]
            public String postCommand;
            [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 200)]
            public String failCommand;
        };

        /// <summary>
        /// Same field order, types and 76-byte layout as cDTB_PRPLOADER_GEOMETRY, but a separate
        /// type with no conversion between the two.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
        public class cDTB_PRP_LOADER_GEOMETRY
        {
            public uint numberDeviceElements;
            public uint numberStorageElements;
            public uint numberImpExpElements;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public uint[] deviceObjectId;
        }

        /// <summary>
        /// Three parallel arrays of 666 entries: 666 × 4 bytes of cValue plus 666 bytes each of
        /// status and type, 2664 + 666 + 666 = 3996 bytes, the size its wrapper passes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
        public class cDTB_PRP_LOADER_STATUS
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 666)]
            public uint[] cValue;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 666)]
            public byte[] status;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 666)]
            public byte[] type;
        }


        // Delegate functions that are called back from the native win32 DLLs
        public delegate UInt32 ReportDelegate(UInt32      reportId,
											  String       description,
											  String       explanation,
											  UInt32       other);

        /// <summary>
        /// Read by CallCSDtbEnumReports; it stays null until assigned, and calling that entry while
        /// it is null throws NullReferenceException.
        /// </summary>
        public static ReportDelegate m_reportDelegate = null;

        /// <summary>
        /// When an instance is marshalled as a native function pointer, the LPStr attributes turn
        /// incoming ANSI char pointers into managed strings before the handler runs.
        /// </summary>
        public delegate UInt32 JobStatusDelegate(UInt32 focusType,
											  UInt32       focusObject,
											  [MarshalAs(UnmanagedType.LPStr)] String        col1,
											  [MarshalAs(UnmanagedType.LPStr)] String        col2);

        /// <summary>
        /// Read by CallCSDtbEnumJobStatusObjects, with the same null rule as m_reportDelegate.
        /// </summary>
        public static JobStatusDelegate m_jobStatusDelegate = null;

        // This is a hook to the CS RestoreDatabase
        public delegate UInt32 RestoreDatabaseDelegate(
		    [MarshalAs(UnmanagedType.LPStr)] String status,
		    [MarshalAs(UnmanagedType.LPStr)] String strTimeStamp);
		/// <summary>
		/// Read by CallCSRestoreDatabase; null until assigned.
		/// </summary>
		public static RestoreDatabaseDelegate m_restoreDatabaseDelegate = null;

        public delegate UInt32 EnumInstancesDelegate(UInt32 instanceId,
                                                     Dtb2OBJINS.cDTB_OBJINS pInstance,
                                                     Dtb.cDTB_OBJECT pMediaObject,
											         UInt32 otherInfo);
        /// <summary>
        /// Read by CallCSDtbEnumInstances; null until assigned.
        /// </summary>
        public static EnumInstancesDelegate m_enumInstancesDelegate = null;

        //Imports

        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        unsafe public static extern UInt32 DtbGetJobStatus(
            UInt32   hStatus,
            UInt32   focusType,
            UInt32   focusObjectId,
            _tagJSTINF* status);

        /// <summary>
        /// cDTB_OBJINS holds only integer fields, so it is blittable: the marshaller pins the
        /// instance and passes its own memory, and native writes appear in the object after the
        /// call even without [Out].
        /// </summary>
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern UInt32 DtbGetInstance(UInt32 hContext,
                                                   UInt32 instanceId,
                                                   Dtb2OBJINS.cDTB_OBJINS instance);


        // This is an overloaded method that eliminates the requirement to pass in a size.
        public static UInt32 DtbGetProperty(UInt32    hContext,
										    UInt32    objectId,
										    [Out, MarshalAs(UnmanagedType.LPStruct)] Dtb2.cDTB_PRPLOADER_GEOMETRY property)
        {
            // Overload resolution picks the wrapper from the class of the argument; each wrapper
            // pairs that class with one property id from Dtb.cDTB_PID.
            const UInt32 propertyId = (UInt32)Dtb.cDTB_PID.cPID_LOADER_GEOMETRY;
            // 76 = 3 counts × 4 bytes + 16 ids × 4 bytes; it has to equal the packed size of
            // cDTB_PRPLOADER_GEOMETRY whenever its fields change.
            const UInt32 size = 76;
            // The five-argument call binds to the extern overload taking the same class, so it
            // goes straight to nnwinsup.dll instead of back into this wrapper.
            return DtbGetProperty(hContext, objectId, propertyId, size, property);
	    }

        // This is an overloaded method that eliminates the requirement to pass in a size.
        public static UInt32 DtbGetProperty(UInt32    hContext,
										    UInt32    objectId,
										    [Out, MarshalAs(UnmanagedType.LPStruct)] Dtb2.cDTB_PRP_LOADER_STATUS property)
        {
            const UInt32 propertyId = (UInt32)Dtb.cDTB_PID.cPID_LOADER_STATUS;
            // 3996 = 666 × 4 + 666 + 666, the packed size of cDTB_PRP_LOADER_STATUS.
            const UInt32 size = 3996;
            return DtbGetProperty(hContext, objectId, propertyId, size, property);
	    }

        // This is an overloaded method that eliminates the requirement to pass in a size.
        public static UInt32 DtbGetProperty(UInt32    hContext,
										    UInt32    objectId,
										    [Out, MarshalAs(UnmanagedType.LPStruct)] Dtb2.cDTB_PRPCOMMAND property)
        {
            const UInt32 propertyId = (UInt32)Dtb.cDTB_PID.cPID_COMMAND;
            // 600 = three inline strings of 200 bytes each.
            const UInt32 size = 600;
            return DtbGetProperty(hContext, objectId, propertyId, size, property);
	    }

        // This is an overloaded method that eliminates the requirement to pass in a size.
        public static UInt32 DtbGetProperty(UInt32    hContext,
										    UInt32    objectId,
										    [Out, MarshalAs(UnmanagedType.LPStruct)] Dtb2.cDTB_PRPSTORAGE property)
        {
            const UInt32 propertyId = (UInt32)Dtb.cDTB_PID.cPID_STORAGE;
            // 8 = two uint fields.
            const UInt32 size = 8;
            return DtbGetProperty(hContext, objectId, propertyId, size, property);
	    }






        /// <summary>
        /// A formatted class is marshalled in only by default; [Out] makes the marshaller copy the
        /// native result back into the caller's instance, so the caller supplies an allocated
        /// object to receive it.
        /// </summary>
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern UInt32 DtbGetProperty(UInt32                  hContext,
                                                   UInt32                  objectId,
                                                   UInt32                  propertyId,
                                                   UInt32                  size,
                                                   [Out, MarshalAs(UnmanagedType.LPStruct)] Dtb2.cDTB_PRPLOADER_GEOMETRY property);

        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern UInt32 DtbGetProperty(UInt32                  hContext,
                                                   UInt32                  objectId,
                                                   UInt32                  propertyId,
                                                   UInt32                  size,
                                                   [Out, MarshalAs(UnmanagedType.LPStruct)] Dtb2.cDTB_PRP_LOADER_STATUS property);

        /// <summary>
        /// On the copy back each 200-byte field becomes a string ending at its first zero byte.
        /// </summary>
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern UInt32 DtbGetProperty(UInt32                  hContext,
                                                   UInt32                  objectId,
                                                   UInt32                  propertyId,
                                                   UInt32                  size,
                                                   [Out, MarshalAs(UnmanagedType.LPStruct)] Dtb2.cDTB_PRPCOMMAND property);

        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern UInt32 DtbGetProperty(UInt32                  hContext,
                                                   UInt32                  objectId,
                                                   UInt32                  propertyId,
                                                   UInt32                  size,
                                                   [Out, MarshalAs(UnmanagedType.LPStruct)] Dtb2.cDTB_PRPSTORAGE property);






        // This is an overloaded method that eliminates the requirement to pass in a size.
        public static UInt32 DtbPutProperty(UInt32                  hContext,
										    UInt32                  objectId,
                                            [In, MarshalAs(UnmanagedType.LPStruct)] Dtb2.cDTB_PRPCOMMAND property)
        {
            // Uses the same ids and sizes as the matching get wrappers; only command and storage
            // properties have a put wrapper.
            const UInt32 propertyId = (UInt32)Dtb.cDTB_PID.cPID_COMMAND;
            const UInt32 size = 600;
            return DtbPutProperty(hContext, objectId, propertyId, size, property);
	    }

        // This is an overloaded method that eliminates the requirement to pass in a size.
        public static UInt32 DtbPutProperty(UInt32                  hContext,
										    UInt32                  objectId,
                                            [In, MarshalAs(UnmanagedType.LPStruct)] Dtb2.cDTB_PRPSTORAGE property)
        {
            const UInt32 propertyId = (UInt32)Dtb.cDTB_PID.cPID_STORAGE;
            const UInt32 size = 8;
            return DtbPutProperty(hContext, objectId, propertyId, size, property);
	    }


        /// <summary>
        /// Loader status is written through a raw pointer rather than cDTB_PRP_LOADER_STATUS, so
        /// the caller must pass the address of fixed or unmanaged memory that stays in place for
        /// the whole call.
        /// </summary>
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        unsafe public static extern UInt32 DtbPutProperty(UInt32                  hContext,
							                              UInt32                  objectId,
							                              UInt32                  propertyId,
							                              UInt32                  size,
                                                          _tagPRP_LOADER_STATUS* property);

        /// <summary>
        /// [In] copies the managed fields into a native buffer before the call; changes the native
        /// side makes to that buffer are not copied back.
        /// </summary>
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern UInt32 DtbPutProperty(UInt32                                        hContext,
							                       UInt32                                        objectId,
							                       UInt32                                        propertyId,
							                       UInt32                                        size,
							                       [In, MarshalAs(UnmanagedType.LPStruct)] Dtb2.cDTB_PRPCOMMAND property);

        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern UInt32 DtbPutProperty(UInt32                                        hContext,
							                       UInt32                                        objectId,
							                       UInt32                                        propertyId,
							                       UInt32                                        size,
							                       [In, MarshalAs(UnmanagedType.LPStruct)] Dtb2.cDTB_PRPSTORAGE property);


        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern UInt32 DcsTestAndReadyLoader(UInt32 hDevice);

        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern UInt32 DcsHasMagazineChanged(UInt32 hDevice);

        /// <summary>
        /// ref passes the address of each UInt32, so the callee can overwrite pMediaObjectId and
        /// pIsLoaded, which the caller reads after the call returns.
        /// </summary>
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern UInt32 DcsIdentifyMediaInLoaderStorage(
		    UInt32             hDevice,
		    UInt32             slot,
		    UInt32             options,
		    ref UInt32          pMediaObjectId,
		    ref UInt32          pIsLoaded);

        /// <summary>
        /// loaderObjecId is passed by address and holds whatever the callee wrote once the call
        /// returns.
        /// </summary>
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern UInt32 DtbGetLoaderObjectId(
            UInt32             hContext,
            UInt32             objectId,
            ref UInt32         loaderObjecId);

        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern UInt32 DcsMoveFromStorageToDevice(
            UInt32             hDevice,
		    UInt32             slot,
		    UInt32             options);

        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern UInt32 DcsMoveFromDeviceToStorage(
            UInt32             hDevice,
		    UInt32             slot,
		    UInt32             options);

        /// <summary>
        /// The StringBuilder is passed as a buffer of its current capacity and converted from ANSI
        /// on return; no length argument goes with it, so the capacity has to cover the longest
        /// name the native side may write.
        /// </summary>
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern UInt32 DtbGetDeviceName(
            UInt32             hContext,
		    UInt32             deviceObjectId,
		    StringBuilder      deviceName);

        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern UInt32 DtbGetStreamFormatName(UInt32 streamFormat,
		                                                    StringBuilder streamFormatName);

        /// <summary>
        /// Fills two builders from one value; the same capacity rule applies to each.
        /// </summary>
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern UInt32 DtbGetCompEncrFormatName(UInt32 comenc,
		                                                    StringBuilder compString,
		                                                    StringBuilder encString);

   	    // Methods

        public static UInt32 CallCSDtbEnumReports(UInt32 reportId,
					        String description,
					        String explanation,
					        UInt32 other)
	    {
		    // Forwards the arguments unchanged and returns the handler's value to the caller; a
		    // null m_reportDelegate throws NullReferenceException.
		    return m_reportDelegate(reportId, description, explanation, other);
        }
        
        public static UInt32 CallCSDtbEnumJobStatusObjects(UInt32 focusType, UInt32 focusObject, String col1, String col2)
        {
            // Passes the values straight to m_jobStatusDelegate and returns its result.
            return m_jobStatusDelegate(focusType, focusObject, col1, col2);
        }

        public static UInt32 CallCSRestoreDatabase(
		    String status,
		    String strTimeStamp)
		{
            // Returns whatever m_restoreDatabaseDelegate returns; a null slot throws.
            return m_restoreDatabaseDelegate(status, strTimeStamp);
		}

        public static UInt32 CallCSDtbEnumInstances(UInt32 instanceId,
                                                    Dtb2OBJINS.cDTB_OBJINS pInstance,
                                                    Dtb.cDTB_OBJECT pMediaObject,
											        UInt32 otherInfo)
        {
            // Hands the same cDTB_OBJINS and Dtb.cDTB_OBJECT instances to the handler and returns
            // its result.
            return m_enumInstancesDelegate(instanceId, pInstance, pMediaObject, otherInfo);
        }
    }
}
