using System;

namespace Backup
{
	/// <summary>
	/// Managed copies of the loader records and the static relay points for the loader callbacks.
	/// Each Call* method forwards to its matching m_* delegate, which starts null, so a callback
	/// that arrives before its handler is assigned throws NullReferenceException.
	/// </summary>
	public class DtbLoader
	{
		public class cDTB_ELEM
		{
			public uint value;
			public byte status;
			public byte type;
		}

		public class cDTB_ELEMINFO
		{
			public cDTB_ELEM element;
			public uint displayIndex;
			public String header;
			public String status;
			public String statusDesc;
			public String statusDetl;
		}

		/// <summary>
		/// The values Module reads from the native operation header.
		/// </summary>
		public class cDTB_DCSOPHDR
		{
			public int opCode;
			public uint timeStamp;
			public uint mediaObjectId;
		}

		/// <summary>
		/// The media object id recorded by an operation status of code 0.
		/// </summary>
		public static uint m_mediaObjectId = Svc.cNULLID;

		/// <summary>
		/// The time stamp recorded by an operation status of code 9.
		/// </summary>
		public static uint m_lastTimeStamp = 0;

		public static void SetMediaObjectId(uint mediaObjectId)
		{
			m_mediaObjectId = mediaObjectId;
		}

		public static void SetLastTimeStamp(uint timeStamp)
		{
			m_lastTimeStamp = timeStamp;
		}

		public static void LclInitializeCSDcsOpHdr(cDTB_DCSOPHDR opHdr)
		{
			opHdr.opCode = 0;
			opHdr.timeStamp = 0;
			opHdr.mediaObjectId = Svc.cNULLID;
		}

		unsafe public static void LclConvertCDcsOpHdr(_tagDCSOPHDR* opHeader, cDTB_DCSOPHDR opHdr)
		{
			// The native header is read by fixed byte offsets: the code is at 21592, the time
			// stamp at 21600 and the media object id at 21604.
			opHdr.opCode = *(int*)((byte*)opHeader + 21592);
			opHdr.timeStamp = *(uint*)((byte*)opHeader + 21600);
			opHdr.mediaObjectId = *(uint*)((byte*)opHeader + 21604);
		}

		// This is a hook to the CS call back function for the loader elements
		public delegate UInt32 EnumLdrElementsDelegate(
		    UInt32 elementId,
		    cDTB_ELEMINFO elemInfo,
		    cDTB_DCSOPHDR opHdr,
		    UInt32 elementIndex);
		/// <summary>
		/// Assign before loader elements are enumerated, since the relay invokes it without a
		/// null check.
		/// </summary>
		public static EnumLdrElementsDelegate m_enumLdrElementsDelegate = null;

		public static UInt32 CallCSDtbEnumLdrElements(
		    UInt32 elementId,
		    cDTB_ELEMINFO elemInfo,
		    cDTB_DCSOPHDR opHdr,
		    UInt32 elementIndex)
		{
		    return m_enumLdrElementsDelegate(elementId, elemInfo, opHdr, elementIndex);
		}

		// This is a hook to the CS call back function for the loader operation status
		public delegate Int32 UpdateOpStatusDelegate(
		    UInt32 opStatus,
		    cDTB_DCSOPHDR opHdr);
		/// <summary>
		/// Assign before a loader operation reports its status, since the relay invokes it
		/// without a null check.
		/// </summary>
		public static UpdateOpStatusDelegate m_updateOpStatusDelegate = null;

		public static Int32 CallCSDcsUpdateOpStatus(
		    UInt32 opStatus,
		    cDTB_DCSOPHDR opHdr)
		{
		    return m_updateOpStatusDelegate(opStatus, opHdr);
		}
	}
}
