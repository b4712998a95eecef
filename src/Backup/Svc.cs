/*
 * Declares managed counterparts for the native library nnwinsup.dll: layout-controlled classes,
 * flag and status values, and extern P/Invoke signatures for connections, initialization, time
 * conversion, messages, profiles and services. Every public extern returns a uint and hands
 * results back through ref parameters or caller-allocated StringBuilder buffers, so callers size
 * those buffers. Connection and profile handles are plain uints written through ref arguments and
 * passed back into later calls. Two message lookups go through a private nested class that returns
 * raw pointers, and same-named public wrappers copy those into managed strings.
 */
using System;
using System.Runtime.InteropServices;

namespace Backup
{
	//---------------------------- Svc -------------------------------------
	public class Svc
	{
		// Structures and enumerated types

		[StructLayout(LayoutKind.Explicit, Pack = 1)]
		public class XPTADDR
		{
			/// <summary>
			/// Explicit offsets fix a 20-byte block: type at 0, net at 4 and a 12-byte inline
			/// address at 8. Being a class, it reaches native calls as a pointer to this block.
			/// </summary>
			[FieldOffset(0)]  public uint type;
			[FieldOffset(4)]  public uint net;
			/// <summary>
			/// ByValArray copies exactly 12 bytes inline rather than a pointer, so addr must be
			/// allocated with 12 elements before the object is marshaled.
			/// </summary>
			[FieldOffset(8), MarshalAs (UnmanagedType.ByValArray, SizeConst=12)] public byte[] addr;
		} // XPTADDR

		/// <summary>
		/// Each member is a distinct single bit, so states combine with OR and are tested with AND;
		/// for example cCS_SERVER | cCS_BIND is 0x5.
		/// </summary>
		public enum cCONN
		{
			cCS_SERVER =           0x00000001,
			cCS_LOCAL =            0x00000002,
			cCS_BIND =             0x00000004,
			cCS_FAILURE =          0x00000008,
			cCS_CLOSED =           0x00000010,
			cCS_INUSE =            0x00000020,
			cCS_ALERT =            0x00000040,
			cCS_WDOG_DROPPED =     0x00000080,
			cCS_CHANNEL =          0x00000100,
		} // cCONN

		/// <summary>
		/// Sequential layout with Pack = 1 adds no padding: under the default Ansi character set
		/// the two 32-character inline strings fill bytes 0 to 63, so referenceCount starts at byte
		/// 64.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public class cCONNINFO
		{
			/// <summary>
			/// ByValTStr stores the text inline with a terminating null, so at most 31 characters
			/// survive marshaling and longer values are cut.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=32)] public string   hostName;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=32)] public string   purpose;
			public uint referenceCount;
			public uint srcConnection;
			public uint dstConnection;
			public XPTADDR dstAddress;
			public uint procState;
			public uint connState;
			public uint callNumber;
			public uint validator;
			public uint dbConnState;
			public uint nextPacketId;
			public uint sendNoTimeouts;
			public uint sendDelay;
			public uint maxLogPacketSize;
			public uint maxPhyPacketSize;
			public uint watchdogCount;
			public uint retries;
			public uint timeout;
			public uint duplicates;
			public uint outOfSequence;
			public uint duplicateCalls;
			public uint timeouts;
			public uint sendNack;
			public uint sendAck;
			public uint sendInq;
			public uint sendRquCount;
			public uint sendSubPacket;
			public uint sendErrors;
			public uint recvNack;
			public uint recvAck;
			public uint recvInq;
			public uint recvRquCount;
			public uint recvSubPacket;
		} // cCONNINFO

		/// <summary>
		/// Eight consecutive 32-bit fields give a 32-byte block; the explicit offsets match what
		/// tight sequential packing would produce.
		/// </summary>
		[StructLayout(LayoutKind.Explicit, Pack = 1)]
		public class cLOCALTIME
		{
			[FieldOffset(0)]  public uint year;
			[FieldOffset(4)]  public uint month;
			[FieldOffset(8)]  public uint day;
			[FieldOffset(12)] public uint hour;
			[FieldOffset(16)] public uint minute;
			[FieldOffset(20)] public uint second;
			[FieldOffset(24)] public uint dayOfWeek;
			[FieldOffset(28)] public uint dayOfYear;
		} // cLOCALTIME

		/// <summary>
		/// Each combined format is one time flag ORed with one date flag: FIXED 0x24 = 0x20 | 0x04,
		/// SHORT 0x12 = 0x10 | 0x02, LONG 0x09 = 0x08 | 0x01. cTIMEFLAG_FIRST (0x40) is in none of
		/// the three combinations.
		/// </summary>
		public enum cDATE_TIME_FORMAT
		{
			cFORMAT_FIXED =                          0x00000024,
			cFORMAT_SHORT =                          0x00000012,
			cFORMAT_LONG =                           0x00000009,
			cTIMEFLAG_FIRST =                        0x00000040,
			cTIMEFLAG_FIXED =                        0x00000020,
			cTIMEFLAG_SHORT =                        0x00000010,
			cTIMEFLAG_LONG =                         0x00000008,
			cDATEFLAG_FIXED =                        0x00000004,
			cDATEFLAG_SHORT =                        0x00000002,
			cDATEFLAG_LONG =                         0x00000001
		} // cDATE_TIME_FORMAT

		/// <summary>
		/// All 32 bits set, equal to uint.MaxValue.
		/// </summary>
		public const uint cNULLID = 0xffffffff;

		/// <summary>
		/// Plain uint 1 and 0, distinct from the C# bool parameters below, which marshal as 4-byte
		/// Win32 BOOL values.
		/// </summary>
		public const uint cTRUE =            1;
		public const uint cFALSE =           0;

		/// <summary>
		/// The enum's underlying type is int, so values with the top bit set need unchecked casts;
		/// the bit pattern is kept and reaches native code as the same 32 bits.
		/// </summary>
		public enum cINIT_TYPE
		{
			cINIT_TYPE_INSTALL_FULL =         unchecked((int)0xc0586bec),
			cINIT_TYPE_INSTALL_LOW =          unchecked((int)0x800063e8),
			cINIT_TYPE_LOW =              0x005063e8,
			cINIT_TYPE_FULL =             0x007fffff
		} // cINIT_TYPE

		public enum cSVCID
		{
			/// <summary>
			/// Same unchecked cast as in cINIT_TYPE, keeping the 32-bit pattern in an int-based
			/// enum.
			/// </summary>
			cSVCID_DATABASE =             	unchecked((int)0xff000601)
		} // cSVCID

		//---------------------------- cAPI ------------------------------------
		public const uint cMAX_CONN_NAME =      31;

		//---------------------------- cOBJ -----------------------------------
		public const uint cMAX_OBJSET =         125;

		//---------------------------- cVARIANT --------------------------------
		public class TWVariant
		{
			/// <summary>
			/// Unlike the other classes here, TWVariant carries no StructLayout attribute, so its
			/// memory layout is left to the runtime.
			/// </summary>
			public uint type;
			public uint filler;
			public _tagVariantValue data;
		} // TWVariant

		//---------------------------- cERROR ----------------------------------
		public const uint cTWERR_END =                         1;
		/// <summary>
		/// Listed out of numeric order; each value is distinct, so a code maps to at most one name
		/// here.
		/// </summary>
		public const uint cTWERR_INVALID_COMMAND =             24;
		public const uint cTWERR_INVALID_OBJECT_ID =           60;
		public const uint cTWERR_INVALID_CONNECTION =          28;
		public const uint cTWERR_DUPLICATE_OBJECT =            54;
		public const uint cTWERR_ALERT_JOB_STATUS =            177;
		public const uint cTWERR_SET_FULL =                    66;
		public const uint cTWERR_MEDIA_NOT_FOUND =             84;
		public const uint cTWERR_FILE_NOT_FOUND =              11;

		//---------------------------- cDATE ----------------------------------
		public const uint cUI_BUILD =                          502;

		//---------------------------- cDB -----------------------------------
		public const uint cCO_DATA =             0x00000001;
		/// <summary>
		/// Single bits, combinable with OR; for example cCO_DATA | cCO_LOCAL is 0x5.
		/// </summary>
		public const uint cCO_LARGE_LOCAL =      0x00000002;
		public const uint cCO_LOCAL =            0x00000004;
		public const uint cCO_CHANNEL =          0x00000008;


		// daily schedule
		public const uint cDAY_WEEK_BEGIN =      0x00000001;
		/// <summary>
		/// Six single bits from 0x01 to 0x20; all six together make 0x3F.
		/// </summary>
		public const uint cDAY_WEEK_END =        0x00000002;
		public const uint cDAY_MONTH_BEGIN =     0x00000004;
		public const uint cDAY_MONTH_END =       0x00000008;
		public const uint cDAY_YEAR_BEGIN =      0x00000010;
		public const uint cDAY_YEAR_END =        0x00000020;

		//---------------------------- cDBCONN ------------------------------------
		public const uint cCONNACT_NONE =            0;
		/// <summary>
		/// Sequential codes 0 to 4 rather than bits, so a value is one action and is compared for
		/// equality, not combined.
		/// </summary>
		public const uint cCONNACT_CLOSED =          1;
		public const uint cCONNACT_DROPPED =         2;
		public const uint cCONNACT_FAILURE =         3;
		public const uint cCONNACT_RECOVER =         4;

		//---------------------------- cSVC -------------------------------------
		public enum cSVC_STATUS
		{
			/// <summary>
			/// Values 1 to 7 form one ordered range and 253 to 255 a separate one;
			/// SvcGetServiceStatus writes one of them through its ref parameter as a 32-bit int.
			/// </summary>
			cSVC_APP_RUNNING	=            255,
			cSVC_OLD_APP_RUNNING =           254,
			cSVC_OLD_SVC_RUNNING =           253,
			cSVC_PAUSED =                    7,
			cSVC_PAUSE_PENDING =             6,
			cSVC_CONTINUE_PENDING =          5,
			cSVC_RUNNING =                   4,
			cSVC_STOP_PENDING =              3,
			cSVC_START_PENDING =             2,
			cSVC_STOPPED =                   1
		} // cSVC_STATUS

		// Import definitions

		private static class NativeMethods
		{
			/// <summary>
			/// Returning IntPtr instead of string keeps the marshaler from freeing the native text
			/// with CoTaskMemFree; the public wrappers copy it instead. Nesting the imports also
			/// lets those wrappers reuse the same names.
			/// </summary>
			[DllImport("nnwinsup.dll", EntryPoint = "SvcGetMessagePtr", CharSet = CharSet.Ansi)]
			public static extern IntPtr SvcGetMessagePtr(uint messageId);

			[DllImport("nnwinsup.dll", EntryPoint = "SvcGetErrorMessagePtr", CharSet = CharSet.Ansi)]
			public static extern IntPtr SvcGetErrorMessagePtr(uint errorCode);
		} // NativeMethods

		// Connections
		[DllImport("nnwinsup.dll")]
		public static extern uint SvcAllocateConnection(XPTADDR Address, string purpose, uint options, ref uint phConn);

		/// <summary>
		/// Imports without a CharSet marshal string arguments as null-terminated ANSI. The
		/// connection handle is a uint written through phConn by the allocate call and passed back
		/// here.
		/// </summary>
		[DllImport("nnwinsup.dll")]
		public static extern uint SvcReleaseConnection(uint hConn);

		/// <summary>
		/// cSVCID crosses as its 32-bit int value; the new handle is written through phConn, so the
		/// caller must keep it for later calls.
		/// </summary>
		[DllImport("nnwinsup.dll")]
		public static extern uint SvcAllocateServiceConnection(string serviceName, cSVCID serviceId, string purpose, uint options, ref uint phConn);

		[DllImport("nnwinsup.dll")]
		public static extern uint SvcReleaseServiceConnection(uint hConn);

		// Initialization
		[DllImport("nnwinsup.dll")]
		public static extern uint SvcInitialize(cINIT_TYPE initType, uint argC, string[] argV);

		/// <summary>
		/// For SvcInitialize above and SvcStartService below, argV marshals as an array of ANSI
		/// string pointers and argC must not exceed argV.Length.
		/// </summary>
		[DllImport("nnwinsup.dll")]
		public static extern uint SvcDeinitialize(cINIT_TYPE initType);

		[DllImport("nnwinsup.dll")]
		public static extern uint SvcIsClientMode();

		[DllImport("nnwinsup.dll")]
		public static extern uint SvcIsNetworkAvailable();

		// Conversions
		[DllImport("nnwinsup.dll")]
		public static extern uint SvcGetLocalSystemTime(ref uint pTime);

		/// <summary>
		/// The native side gets a buffer sized by the builder's Capacity and no length, so Capacity
		/// must be set large enough beforehand; text up to the first null is copied back.
		/// </summary>
		[DllImport("nnwinsup.dll")]
		public static extern uint SvcGetDateTimeString(uint time, cDATE_TIME_FORMAT format, System.Text.StringBuilder pString);

		/// <summary>
		/// Both strings are input-only ANSI copies; the parsed value comes back through timeValue.
		/// </summary>
		[DllImport("nnwinsup.dll")]
		public static extern uint SvcParseDateTimeString(uint current, string dateString, string timeString, ref uint timeValue);

		[DllImport("nnwinsup.dll")]
		public static extern uint SvcFormatDateTimeString(uint timeValue, string fmt, System.Text.StringBuilder @string);

		[DllImport("nnwinsup.dll")]
		public static extern uint SvcGetDayOfWeek(uint year, uint month, uint day, ref uint dayOfWeek);

		[DllImport("nnwinsup.dll")]
		public static extern uint SvcGetDayOfWeekString(uint dayOfWeek, uint longShort, System.Text.StringBuilder @string);

		[DllImport("nnwinsup.dll")]
		public static extern uint SvcGetMonthString(uint month, uint longShort, System.Text.StringBuilder @string);

		[DllImport("nnwinsup.dll")]
		public static extern uint SvcGetTime(ref uint seconds);

		[DllImport("nnwinsup.dll")]
		public static extern uint SvcGetNumberOfDaysInMonth(uint year, uint month, ref uint daysInMonth);

		[DllImport("nnwinsup.dll")]
		public static extern uint SvcGetNumberOfDaysInYear(uint year, ref uint daysInYear);

		[DllImport("nnwinsup.dll")]
		public static extern uint SvcGetDayOfYear(uint year, uint month, uint day, ref uint dayOfYear);

		/// <summary>
		/// With [Out] the native field values are copied back into the caller's object after the
		/// call, so an allocated, non-null instance must be passed.
		/// </summary>
		[DllImport("nnwinsup.dll")]
		public static extern uint SvcConvertToLocalTime(uint srcTime, [Out, MarshalAs(UnmanagedType.LPStruct)] cLOCALTIME local);

		/// <summary>
		/// [In, Out] copies the fields to native code and back; the converted value is written
		/// through time.
		/// </summary>
		[DllImport("nnwinsup.dll")]
		public static extern uint SvcConvertFromLocalTime([In, Out, MarshalAs(UnmanagedType.LPStruct)] cLOCALTIME local, ref uint time);

		[DllImport("nnwinsup.dll")]
		public static extern uint SvcGetZoneName(System.Text.StringBuilder pZoneName);

		/// <summary>
		/// address is passed as a pointer to its 20-byte block; both builders need enough Capacity
		/// for their results.
		/// </summary>
		[DllImport("nnwinsup.dll")]
		public static extern uint SvcGetAddressString(XPTADDR address, System.Text.StringBuilder pProtocol, System.Text.StringBuilder pAddress);

		/// <summary>
		/// The builder is marshaled in and out, so its content is edited in place, within its
		/// Capacity.
		/// </summary>
		[DllImport("nnwinsup.dll")]
		public static extern uint SvcExpandString(System.Text.StringBuilder @string);

		[DllImport("nnwinsup.dll")]
		public static extern uint SvcTrim(System.Text.StringBuilder @string);

		[DllImport("nnwinsup.dll")]
		public static extern uint SvcParseDword(string pString, ref uint pValue);

		// Error messages
		[DllImport("nnwinsup.dll")]
		public static extern uint SvcLoadMessage(uint groupId, string baseName, uint versionId);

		[DllImport("nnwinsup.dll")]
		public static extern uint SvcUnloadMessage(uint groupId);

		public static string SvcGetMessagePtr(uint messageId) 
		{
			// PtrToStringAnsi copies characters up to the first null into a new string and returns
			// null for a zero pointer; the native memory is not freed here.
			return Marshal.PtrToStringAnsi(NativeMethods.SvcGetMessagePtr(messageId));
		}

		[DllImport("nnwinsup.dll")]
		public static extern uint SvcGetLoadableMessage(uint messageId, uint maxLen, System.Text.StringBuilder pString);

		public static string SvcGetErrorMessagePtr(uint errorCode)
		{
			// Same conversion as SvcGetMessagePtr: a managed copy of the native ANSI text, or null
			// for a zero pointer.
			return Marshal.PtrToStringAnsi(NativeMethods.SvcGetErrorMessagePtr(errorCode));
		}

		/// <summary>
		/// maxLen should not exceed pString's Capacity, since the native side writes up to maxLen
		/// into that buffer.
		/// </summary>
		[DllImport("nnwinsup.dll")]
		public static extern uint SvcGetErrorLoadableMessage(uint errorCode, uint maxLen, System.Text.StringBuilder pString);

		// Profile management
		[DllImport("nnwinsup.dll")]
		public static extern uint SvcFindNextKeyInSection(uint hProf, System.Text.StringBuilder pKey, System.Text.StringBuilder pValue, ref uint hContext);

		/// <summary>
		/// The first call takes the section and writes hContext; SvcFindNextKeyInSection has no
		/// section argument and continues from that hContext.
		/// </summary>
		[DllImport("nnwinsup.dll")]
		public static extern uint SvcFindFirstKeyInSection(uint hProf, string pSection, System.Text.StringBuilder pKey, System.Text.StringBuilder pValue, ref uint hContext);

		[DllImport("nnwinsup.dll")]
		public static extern uint SvcDeleteProfileKey(uint hProf, string pSection, string pKey);

		[DllImport("nnwinsup.dll")]
		public static extern uint SvcDeleteProfileSection(uint hProf, string pSection);

		/// <summary>
		/// pDefValue is an input string; maxSize should not exceed pValue's Capacity.
		/// </summary>
		[DllImport("nnwinsup.dll")]
		public static extern uint SvcGetProfileString(uint hProf, string pSection, string pKey, string pDefValue, uint maxSize, System.Text.StringBuilder pValue);

		[DllImport("nnwinsup.dll")]
		public static extern uint SvcPutProfileString(uint hProf, string pSection, string pKey, string pValue);

		[DllImport("nnwinsup.dll")]
		public static extern uint SvcGetProfileDword(uint hProf, string pSection, string pKey, uint defValue, ref uint pValue);

		/// <summary>
		/// bool parameters marshal as 4-byte Win32 BOOL values.
		/// </summary>
		[DllImport("nnwinsup.dll")]
		public static extern uint SvcPutProfileDword(uint hProf, string pSection, string pKey, bool hexOutput, uint value);

		[DllImport("nnwinsup.dll")]
		public static extern uint SvcGetProfileWord(uint hProf, string pSection, string pKey, ushort defValue, ref ushort pValue);

		[DllImport("nnwinsup.dll")]
		public static extern uint SvcPutProfileWord(uint hProf, string pSection, string pKey, bool hexOutput, ushort value);

		/// <summary>
		/// ref bool passes a pointer to a 4-byte BOOL that the native side writes.
		/// </summary>
		[DllImport("nnwinsup.dll")]
		public static extern uint SvcGetProfileYesNo(uint hProf, string pSection, string pKey, bool defValue, ref bool pValue);

		[DllImport("nnwinsup.dll")]
		public static extern uint SvcPutProfileYesNo(uint hProf, string pSection, string pKey, bool value);

		/// <summary>
		/// The profile handle is written through hProf and is the first argument of every profile
		/// call above.
		/// </summary>
		[DllImport("nnwinsup.dll")]
		public static extern uint SvcOpenProfile(string pName, string pCommandLine, ref uint hProf);

		[DllImport("nnwinsup.dll")]
		public static extern uint SvcCreateProfile(string pName, string pCommandLine, ref uint hProf);

		/// <summary>
		/// saveFlag is a 4-byte BOOL; SvcCloseProfile below takes the handle alone.
		/// </summary>
		[DllImport("nnwinsup.dll")]
		public static extern uint SvcCloseProfileEx(uint hProf, bool saveFlag);

		[DllImport("nnwinsup.dll")]
		public static extern uint SvcCloseProfile(uint hProf);

		[DllImport("nnwinsup.dll")]
		public static extern uint SvcPutCommandLineFromProfile(uint hProf, System.Text.StringBuilder pCommandLine);

		[DllImport("nnwinsup.dll")]
		public static extern uint SvcGetCommandLineInProfile(uint hProf, string pCommandLine);

		// Services
		[DllImport("nnwinsup.dll")]
		public static extern uint SvcGetOemCompanyId(ref uint oemCompany);

		[DllImport("nnwinsup.dll")]
		public static extern uint SvcCreateService(string pPath);

		[DllImport("nnwinsup.dll")]
		public static extern uint SvcDeleteService();

		[DllImport("nnwinsup.dll")]
		public static extern uint SvcStartService(uint argC, string[] argV);

		[DllImport("nnwinsup.dll")]
		public static extern uint SvcStopService();

		/// <summary>
		/// The enum travels as a pointer to a 32-bit int, so any value written back lands in
		/// cSVC_STATUS even if it is not one of the named members.
		/// </summary>
		[DllImport("nnwinsup.dll")]
		public static extern uint SvcGetServiceStatus(ref cSVC_STATUS pServiceStatus);

		[DllImport("nnwinsup.dll")]
		public static extern uint SvcGetActiveConnectionCount(ref uint count);

		[DllImport("nnwinsup.dll")]
		public static extern uint SvcGetBuildVersion(ref uint build);

		/// <summary>
		/// hConn is the uint connection handle produced by the allocate calls.
		/// </summary>
		[DllImport("nnwinsup.dll")]
		public static extern uint SvcClearConnectionAction(uint hConn);
	} // Svc
}
