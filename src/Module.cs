/*
 * Declares entry points in nnwinsup.dll and the C runtime, and provides static methods shaped as
 * callbacks for enumeration, transfer, print and loader routines. Most callbacks convert native
 * char pointers to managed strings and pass the remaining arguments to a handler in
 * Backup.DtbCallBacks, Backup.Dtb2 or Backup.DtbLoader, returning that handler's result unchanged.
 * The print callbacks share a print control block, and PrintEndCallback closes the file pointer
 * stored in it. The loader callbacks read and write native blocks at fixed byte offsets, so those
 * offsets must match the native layouts.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Runtime.CompilerServices;
using System.Reflection;
using System.Reflection.Emit;

unsafe internal partial class Module
{
	/// <summary>
	/// Each nnwinsup.dll import returns a uint or a char pointer, and its struct arguments are
	/// passed as raw pointers that the caller must allocate.
	/// </summary>
	[DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
	unsafe public static extern uint DtbGetReportInfo(uint hContext, uint reportId, _tagDBRPTINF* reportInfo);

	[DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
	unsafe public static extern uint DtbPrintReport(uint hContext, uint reportId, _tagDBPRN* control);

	[DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
	unsafe public static extern sbyte* SvcGetMessagePtr(uint messageId);

	[DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
	unsafe public static extern sbyte* SvcGetErrorMessagePtr(uint errorCode);

	[DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
	unsafe public static extern uint DtbGetContextInfo(uint hContext, uint objectId, tagCONTEXTINFO* contextInfo);

	[DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
	unsafe public static extern uint DtbGetClassInfo(uint hContext, uint classId, _tagDBCLASSINFO* info);

	/// <summary>
	/// The C runtime functions are imported from libc with unmanaged security checks suppressed, so
	/// fopen and fclose here work with the same _iobuf pointers that PrintEndCallback reads from
	/// the print block.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("libc")]
	unsafe public static extern int fclose(_iobuf* stream);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("libc")]
	unsafe public static extern _iobuf* fopen(sbyte* fileName, sbyte* mode);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("libc")]
	unsafe public static extern void* calloc(uint count, uint size);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig)]
	unsafe public static extern int NativeRoutine(void* target, uint size, void* source);

	/// <summary>
	/// Both columns are copied into new managed strings before the handler runs, so the handler
	/// never holds the native buffers.
	/// </summary>
	unsafe public static uint EnumDiagnosticCallback(uint flags, sbyte* column1, sbyte* column2, uint other)
	{
		return Backup.DtbCallBacks.CallCSEnumDiagnosticDelegateFunction(flags, new string(column1), new string(column2), other);
	}
	
	public static uint EnumAlertsCallback(uint hAlert, Backup.Dtb.cDTB_ALERT alert, uint other1, uint other2)
	{
		return Backup.DtbCallBacks.CallCSEnumAlertsDelegateFunction(hAlert, alert, other1, other2);
	}
	
	unsafe public static uint EnumReportsCallback(uint reportId, sbyte* description, sbyte* explanation, uint other)
	{
		return Backup.DtbCallBacks.CallCSEnumReportsDelegateFunction(reportId, new string(description), new string(explanation), other);
	}
	
	unsafe public static uint EnumServicesCallback(sbyte* name, uint type, uint flags, Backup.Svc.XPTADDR address, uint otherInfo)
	{
		return Backup.DtbCallBacks.CallCSSvcEnumServices(new string(name), type, flags, address, otherInfo);
	}
	
	unsafe public static uint EnumLogsCallback(uint hContext, uint objectId, sbyte* objectName, sbyte* path, uint time, uint hiveId, uint other)
	{
		return Backup.DtbCallBacks.CallCSEnumLogsDelegateFunction(hContext, objectId, new string(objectName), new string(path), time, hiveId, other);
	}
	
	public static uint QueueCallback(uint hContext, uint queuedObjectId, uint ownerObjectId, uint runTime, uint scheduleType, uint status, uint percentComplete, uint percentFailed, uint other)
	{
		return Backup.DtbCallBacks.CallCSQueueDelegateFunction(hContext, queuedObjectId, ownerObjectId, runTime, scheduleType, status, percentComplete, percentFailed, other);
	}
	
	/// <summary>
	/// Unlike most callbacks, this one passes the raw status and name pointers through without
	/// converting them; ConnectionDetailCallback does the same.
	/// </summary>
	unsafe public static uint ImportCallback(sbyte* status, sbyte* importName, uint other)
	{
		return Backup.DtbCallBacks.CallCSImportDelegateFunction(status, importName, other);
	}
	
	public static uint PingCallback(uint packetNumber, uint tripTime, uint other)
	{
		return Backup.DtbCallBacks.CallCSPingDelegateFunction(packetNumber, tripTime, other);
	}
	
	public static uint ConnectionCallback(uint hConn, Backup.Svc.cCONNINFO pInfo, uint otherInfo)
	{
		return Backup.DtbCallBacks.CallCSConnDelegate(hConn, pInfo, otherInfo);
	}
	
	public static uint TransferCallback(uint packetNumber, uint kbPerSec, uint acksSent, uint nacksSent, uint timeouts, uint other)
	{
		return Backup.DtbCallBacks.CallCSTransferDelegateFunction(packetNumber, kbPerSec, acksSent, nacksSent, timeouts, other);
	}
	
	unsafe public static uint ConnectionDetailCallback(uint flags, sbyte* column1, sbyte* column2, uint other)
	{
		return Backup.DtbCallBacks.CallCSConnDetailDelegate(flags, column1, column2, other);
	}
	
	public static uint SetViewQueryCallback(uint parentsScanned, uint other)
	{
		return Backup.DtbCallBacks.CallCSDtbSetViewQuery(parentsScanned, other);
	}
	
	/// <summary>
	/// The other argument is not forwarded; only the status text and move count reach the handler.
	/// </summary>
	unsafe public static uint LoaderTestCallback(sbyte* status, uint totalMoves, uint other)
	{
		return Backup.DtbCallBacks.CallCSDcsLoaderTest(new string(status), totalMoves);
	}
	
	public static uint ConnectionActionCallback(uint msg, uint hConn, uint other)
	{
		return Backup.DtbCallBacks.CallCSSetConnectionAction(msg, hConn, other);
	}
	
	/// <summary>
	/// The line, header and footer callbacks do nothing and always return 0.
	/// </summary>
	unsafe public static uint PrintLineCallback(_tagDBPRN* pInfo, byte* pLine)
	{
		return 0;
	}
	
	unsafe public static uint PrintStartCallback(_tagDBPRN* pInfo)
	{
		// OpenReportOutputFile receives the print control block before printing starts, and its
		// result is ignored.
		OpenReportOutputFile(pInfo);
		
		return 0;
	}
	
	unsafe public static uint PrintHeaderCallback(_tagDBPRN* pInfo)
	{
		return 0;
	}
	
	unsafe public static uint PrintFooterCallback(_tagDBPRN* pInfo)
	{
		return 0;
	}
	
	unsafe public static uint PrintEndCallback(_tagDBPRN* pInfo, uint abortFlags)
	{
		// pInfo is read as a raw address: the output file pointer sits 52 bytes into the print
		// control block, and OpenReportOutputFile reads the ANSI path of the output file from byte
		// 60, after it.
		_iobuf* file = *(_iobuf**)((byte*)pInfo + 52);
		// A null pointer in that slot means no output file is open, so fclose is skipped.
		if (file != null)
		{
			fclose(file);
		}
		return 0;
	}

	unsafe public static uint Dtb2EnumReportsCallback(uint reportId, sbyte* description, sbyte* explanation, uint other)
	{
		return Backup.Dtb2.CallCSDtbEnumReports(reportId, new string(description), new string(explanation), other);
	}
	
	/// <summary>
	/// The handler receives the focus values and both columns, but not other;
	/// RestoreDatabaseCallback likewise drops other.
	/// </summary>
	unsafe public static uint EnumJobStatusObjectsCallback(uint focusType, uint focusObject, sbyte* col1, sbyte* col2, uint other)
	{
		return Backup.Dtb2.CallCSDtbEnumJobStatusObjects(focusType, focusObject, new string(col1), new string(col2));
	}
	
	unsafe public static uint RestoreDatabaseCallback(sbyte* status, sbyte* strTimeStamp, uint other)
	{
		return Backup.Dtb2.CallCSRestoreDatabase(new string(status), new string(strTimeStamp));
	}
	
	public static uint EnumInstancesCallback(uint instanceId, Backup.Dtb2OBJINS.cDTB_OBJINS pInstance, Backup.Dtb.cDTB_OBJECT pMediaObject, uint otherInfo)
	{
		return Backup.Dtb2.CallCSDtbEnumInstances(instanceId, pInstance, pMediaObject, otherInfo);
	}
	
	/// <summary>
	/// Copies one native element record into a managed cDTB_ELEMINFO, forwards it along with the
	/// current element index, and then advances the index stored in the shared parameter block.
	/// </summary>
	unsafe public static uint EnumLoaderElementsCallback(uint elementId, _tagELEMINFO* pElemInfo, _tagVariant* pParams)
	{
		Backup.DtbLoader.cDTB_ELEMINFO elemInfo;
		Backup.DtbLoader.cDTB_DCSOPHDR opHdr = new Backup.DtbLoader.cDTB_DCSOPHDR();
		Backup.DtbLoader.LclInitializeCSDcsOpHdr(opHdr);
		elemInfo = new Backup.DtbLoader.cDTB_ELEMINFO();
		elemInfo.element = new Backup.DtbLoader.cDTB_ELEM();
		uint elementIndex;
		// pParams holds an op header pointer at byte 24 and the running element index at byte 40.
		_tagDCSOPHDR* opHeader = *(_tagDCSOPHDR**)((byte*)pParams + 24);
		elementIndex = *(uint*)((byte*)pParams + 40);
		// Element layout: a uint value at 0, status and type bytes at 4 and 5, a uint display
		// index at 8, and ANSI strings starting at 12, 76, 204 and 460.
		elemInfo.element.value = *(uint*)pElemInfo;
		elemInfo.element.status = *((byte*)pElemInfo + 4);
		elemInfo.element.type = *((byte*)pElemInfo + 5);
		elemInfo.displayIndex = *(uint*)((byte*)pElemInfo + 8);
		elemInfo.header = Marshal.PtrToStringAnsi((IntPtr)((byte*)pElemInfo + 12));
		elemInfo.status = Marshal.PtrToStringAnsi((IntPtr)((byte*)pElemInfo + 76));
		elemInfo.statusDesc = Marshal.PtrToStringAnsi((IntPtr)((byte*)pElemInfo + 204));
		elemInfo.statusDetl = Marshal.PtrToStringAnsi((IntPtr)((byte*)pElemInfo + 460));
		// A null native header makes the handler receive a null opHdr instead of the initialized
		// but empty one.
		if (opHeader != null)
		{
			Backup.DtbLoader.LclConvertCDcsOpHdr(opHeader, opHdr);
		}
		else
		{
			opHdr = null;
		}
		// The handler sees the index from before the increment; if the slot holds 3, this element
		// is reported as 3 and the next call reads 4. The code then writes 0 and 5 into the int
		// slots at bytes 36 and 32.
		uint result = Backup.DtbLoader.CallCSDtbEnumLdrElements(elementId, elemInfo, opHdr, elementIndex);
		*(uint*)((byte*)pParams + 40) = elementIndex + 1;
		*(int*)((byte*)pParams + 36) = 0;
		*(int*)((byte*)pParams + 32) = 5;
		return result;
	}
	
	/// <summary>
	/// Records selected op header fields in DtbLoader before converting the whole header and
	/// forwarding it with opStatus.
	/// </summary>
	unsafe public static uint UpdateOpStatusCallback(uint opStatus, _tagVariant* pParams)
	{
		// The header pointer is read from byte 8 of pParams and dereferenced without a null check,
		// so the caller must supply one.
		_tagDCSOPHDR* opHeader = *(_tagDCSOPHDR**)((byte*)pParams + 8);
		// The int at byte 21592 selects which field is recorded: for 0 the uint at 21604 is stored
		// as the media object id, and for 9 the uint at 21600 is stored as the last timestamp.
		if (*(int*)((byte*)opHeader + 21592) == 0)
		{
			Backup.DtbLoader.SetMediaObjectId(*(uint*)((byte*)opHeader + 21604));
		}
		if (*(int*)((byte*)opHeader + 21592) == 9)
		{
			Backup.DtbLoader.SetLastTimeStamp(*(uint*)((byte*)opHeader + 21600));
		}
		// Any other value of that int records nothing, and the header is still converted and
		// forwarded.
		Backup.DtbLoader.cDTB_DCSOPHDR opHdr = new Backup.DtbLoader.cDTB_DCSOPHDR();
		Backup.DtbLoader.LclInitializeCSDcsOpHdr(opHdr);
		Backup.DtbLoader.LclConvertCDcsOpHdr(opHeader, opHdr);
		return (uint)Backup.DtbLoader.CallCSDcsUpdateOpStatus(opStatus, opHdr);
	}
}
