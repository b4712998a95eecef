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
	/// <summary>
	/// Static relay points for native callbacks. Each Call* method forwards to its matching m_*
	/// delegate, which starts null, so a callback that arrives before its handler is assigned
	/// throws NullReferenceException.
	/// </summary>
	public class DtbCallBacks
	{
        // Delegate functions that are called back from the native win32 DLLs

        // This is a hook to the CS call back function for the job queue
        public delegate UInt32 QueueDelegate(
		    UInt32 hContext,
		    UInt32 queuedObjectId,
		    UInt32 ownerObjectId,
		    UInt32 runTime,
		    UInt32 scheduleType,
		    UInt32 status,
		    UInt32 percentComplete,
		    UInt32 percentFailed,
		    UInt32 other);
		/// <summary>
		/// Must be set before the native side raises queue events, because
		/// CallCSQueueDelegateFunction invokes it without a null check.
		/// </summary>
		public static QueueDelegate m_qd = null;

		public static UInt32 CallCSQueueDelegateFunction(
		    UInt32 hContext,
		    UInt32 queuedObjectId,
		    UInt32 ownerObjectId,
		    UInt32 runTime,
		    UInt32 scheduleType,
		    UInt32 status,
		    UInt32 percentComplete,
		    UInt32 percentFailed,
		    UInt32 other)
		{
		    // The handler's return value goes back to the native caller unchanged.
		    return m_qd(hContext, queuedObjectId, ownerObjectId, runTime, scheduleType, status, percentComplete, percentFailed, other);
		}

        // This is a hook to the CS call back function for Imports
        public delegate UInt32 ImportDelegate(
		    [MarshalAs(UnmanagedType.LPStr)] String status,
		    [MarshalAs(UnmanagedType.LPStr)] String importName,
		    UInt32 other);
		/// <summary>
		/// Receives the strings already copied out of native memory by
		/// CallCSImportDelegateFunction.
		/// </summary>
		public static ImportDelegate m_importDelegate = null;

		/// <summary>
		/// Takes raw ANSI pointers rather than marshaled strings and copies them into managed
		/// strings before the handler sees them. The native buffers are only read during this call.
		/// </summary>
		unsafe public static UInt32 CallCSImportDelegateFunction(
		    sbyte* status,
		    sbyte* importName,
		    UInt32 other)
		{
            // new String(sbyte*) reads up to the first zero byte and decodes with the system
            // default code page. A null pointer yields an empty string, not null.
            // The handler gets managed copies, so it may keep the strings after the native buffers
            // are released.
            return m_importDelegate(new String(status), new String(importName), other);
		}



        // This is a hook to the CS PingWindow
        public delegate UInt32 PingDelegate(
		    UInt32 packetNumber,
		    UInt32 tripTime,
		    UInt32 other);
		/// <summary>
		/// Assign before any ping starts, since the relay invokes it without a null check.
		/// </summary>
		public static PingDelegate m_pingDelegate = null;

		public static UInt32 CallCSPingDelegateFunction(
		    UInt32 packetNumber,
		    UInt32 tripTime,
		    UInt32 other)
		{
		    return m_pingDelegate(packetNumber, tripTime, other);
		}

        // This is a hook to the CS TransferWindow
        public delegate UInt32 TransferDelegate(
		    UInt32 packetNumber,
		    UInt32 kbPerSec,
		    UInt32 acksSent,
		    UInt32 nacksSent,
		    UInt32 timeouts,
		    UInt32 other);
		/// <summary>
		/// Assign before a transfer starts, since the relay invokes it without a null check.
		/// </summary>
		public static TransferDelegate m_transferDelegate = null;

		public static UInt32 CallCSTransferDelegateFunction(
		    UInt32 packetNumber,
            UInt32 kbPerSec,
            UInt32 acksSent, 
            UInt32 nacksSent, 
            UInt32 timeouts, 
            UInt32 other)
		{
		    // The six values pass through in the same order they arrive, so the delegate's
		    // parameter order must match the native callback.
		    return m_transferDelegate(packetNumber, kbPerSec, acksSent, nacksSent, timeouts, other);
		}

        // This is a hook to the CS ConnWindow
        public delegate UInt32 ConnectionsDelegate(
		    UInt32 hConn,
		    Svc.cCONNINFO pInfo,
		    UInt32 other);
		/// <summary>
		/// Assign before the connection list is enumerated, since the relay invokes it without a
		/// null check.
		/// </summary>
		public static ConnectionsDelegate m_connectionsDelegate = null;

		public static UInt32 CallCSConnDelegate(
		    UInt32 hConn,
		    Svc.cCONNINFO pInfo,
		    UInt32 other)
		{
		    return m_connectionsDelegate(hConn, pInfo, other);
		}

        // This is a hook to the CS ConnDetailWindowRec
        public delegate UInt32 ConnDetailDelegate(
		    UInt32 flags,
		    [MarshalAs(UnmanagedType.LPStr)] String column1,
		    [MarshalAs(UnmanagedType.LPStr)] String column2,
		    UInt32 other);
		/// <summary>
		/// Receives managed copies of the two column strings.
		/// </summary>
		public static ConnDetailDelegate m_connDetailDelegate = null;

		/// <summary>
		/// Same pointer-to-string copying as the import relay. Both columns are copied before the
		/// handler runs, and a null pointer becomes an empty string.
		/// </summary>
		unsafe public static UInt32 CallCSConnDetailDelegate(
		    UInt32 flags,
		    sbyte* column1,
		    sbyte* column2,
		    UInt32 other)
		{
            return m_connDetailDelegate(flags, new String(column1), new String(column2), other);
		}

        // This is a hook to the CS EnumLogs
        public delegate UInt32 EnumLogsDelegate(
		    UInt32 hContext,
		    UInt32 objectId,
		    [MarshalAs(UnmanagedType.LPStr)] String objectName,
		    [MarshalAs(UnmanagedType.LPStr)] String path,
		    UInt32 time,
		    UInt32 hiveId,
		    UInt32 other);
		/// <summary>
		/// The relay takes already-marshaled strings, unlike the import and detail relays, which
		/// take raw pointers.
		/// </summary>
		public static EnumLogsDelegate m_enumLogsDelegate = null;

		public static UInt32 CallCSEnumLogsDelegateFunction(
		    UInt32 hContext,
		    UInt32 objectId,
		    String objectName,
		    String path,
		    UInt32 time,
		    UInt32 hiveId,
		    UInt32 other)
		{
		    return m_enumLogsDelegate(hContext, objectId, objectName, path, time, hiveId, other);
		}

        // This is a hook to the CS EnumAlerts
        public delegate UInt32 EnumAlertsDelegate(
		    UInt32 hAlert,
		    Dtb.cDTB_ALERT alert,
		    UInt32 other1,
		    UInt32 other2);
		/// <summary>
		/// Assign before alerts are enumerated, since the relay invokes it without a null check.
		/// </summary>
		public static EnumAlertsDelegate m_enumAlertsDelegate = null;

		public static UInt32 CallCSEnumAlertsDelegateFunction(
		    UInt32 hAlert,
		    Dtb.cDTB_ALERT alert,
		    UInt32 other1,
		    UInt32 other2)
		{
		    return m_enumAlertsDelegate(hAlert, alert, other1, other2);
		}

        // This is a hook to the CS EnumReports
        public delegate UInt32 EnumReportsDelegate(
		    UInt32 reportId,
		    String description,
		    String explanation,
		    UInt32 other);
		/// <summary>
		/// Assign before reports are enumerated, since the relay invokes it without a null check.
		/// </summary>
		public static EnumReportsDelegate m_enumReportsDelegate = null;

		public static UInt32 CallCSEnumReportsDelegateFunction(
		    UInt32 reportId,
		    String description,
		    String explanation,
		    UInt32 other)
		{
		    return m_enumReportsDelegate(reportId, description, explanation, other);
		}

        // This is a hook to the CS EnumDiagnostic
        public delegate UInt32 EnumDiagnosticDelegate(
		    UInt32 flags,
		    String column1,
		    String column2,
		    UInt32 other);
		/// <summary>
		/// Assign before diagnostics are enumerated, since the relay invokes it without a null
		/// check.
		/// </summary>
		public static EnumDiagnosticDelegate m_enumDiagnosticDelegate = null;

		public static UInt32 CallCSEnumDiagnosticDelegateFunction(
		    UInt32 flags,
		    String column1,
		    String column2,
		    UInt32 other)
		{
		    return m_enumDiagnosticDelegate(flags, column1, column2, other);
		}

        /// <summary>
        /// Reports scan progress for a view query.
        /// </summary>
        public delegate UInt32 ViewQueryDelegate(
		    UInt32 parentsScanned,
		    UInt32 otherInfo);
		/// <summary>
		/// Assign before the query runs, since the relay invokes it without a null check.
		/// </summary>
		public static ViewQueryDelegate m_viewQueryDelegate = null;

		public static UInt32 CallCSDtbSetViewQuery(
		    UInt32 parentsScanned,
		    UInt32 otherInfo
            )
		{
		    return m_viewQueryDelegate(parentsScanned, otherInfo);
		}


        /// <summary>
        /// Relays each service found during server enumeration, with its address structure passed
        /// by value.
        /// </summary>
        public delegate UInt32 EnumServerDelegate(String name, UInt32 type, UInt32 flags, Svc.XPTADDR address, UInt32 otherInfo);
        public static EnumServerDelegate m_enumServerDelegate = null;

        public static UInt32 CallCSSvcEnumServices(String name, UInt32 type, UInt32 flags, Svc.XPTADDR address, UInt32 otherInfo)
        {
            return m_enumServerDelegate(name, type, flags, address, otherInfo);
        }



        // This is a hook to the CS LoaderTest
        public delegate UInt32 LoaderTestDelegate(
		    [MarshalAs(UnmanagedType.LPStr)] String status,
		    UInt32 totalMoves);
		/// <summary>
		/// Assign before the loader test starts, since the relay invokes it without a null check.
		/// </summary>
		public static LoaderTestDelegate m_loaderTestDelegate = null;

		public static UInt32 CallCSDcsLoaderTest(
		    String status,
		    UInt32 totalMoves)
		{
            return m_loaderTestDelegate(status, totalMoves);
		}

        // This is a hook to the CS SetConnectionAction
        public delegate UInt32 DatabaseConnActionDelegate(
		    UInt32 msg,
		    UInt32 hConn,
		    UInt32 other);
		/// <summary>
		/// Assign before connection actions can be raised, since the relay invokes it without a
		/// null check.
		/// </summary>
		public static DatabaseConnActionDelegate m_databaseConnActionDelegate = null;

		public static UInt32 CallCSSetConnectionAction(
		    UInt32 msg,
		    UInt32 hConn,
		    UInt32 otherInfo)
		{
		    return m_databaseConnActionDelegate(msg, hConn, otherInfo);
		}

	}

}
