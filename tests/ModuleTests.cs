/*
 * Drives Module's callbacks with hand-built, zeroed unmanaged blocks and checks what reaches the
 * static relay delegates in DtbLoader, DtbCallBacks and Dtb2, what the callbacks write back into
 * the blocks, and the marshaled sizes and field offsets of the records. Each test fills blocks at
 * fixed byte offsets, assigns the delegates it needs, calls the callback and asserts on the
 * recorded arguments and the return value. The delegates and DtbLoader's recorded values are
 * static fields shared across tests, so the assembly-level attribute turns off parallel test runs.
 * Blocks are freed in finally, so a failed assertion doesn't leak them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Backup;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public unsafe class ModuleTests
{
	/// <summary>
	/// Allocates and zeroes unmanaged memory, so any offset a test doesn't write reads as 0 or a
	/// null pointer; the caller must free it with FreeHGlobal.
	/// </summary>
	static IntPtr Block(int size)
	{
		IntPtr block = Marshal.AllocHGlobal(size);
		new Span<byte>((void*)block, size).Clear();
		return block;
	}

	/// <summary>
	/// Writes text as single-byte characters plus a terminating zero, which the native string
	/// readers need to find the end.
	/// </summary>
	static void WriteAnsi(IntPtr block, int offset, string text)
	{
		byte[] bytes = Encoding.ASCII.GetBytes(text + "\0");
		Marshal.Copy(bytes, 0, block + offset, bytes.Length);
	}

	[Fact]
	public void LoaderElementReachesTheHandlerAndAdvancesTheIndex()
	{
		// Sizes reach the last field each test touches: 716 leaves 256 bytes for the string at
		// 460, and 21608 covers the four-byte media object id at 21604.
		IntPtr info = Block(716), parameters = Block(48), header = Block(21608);
		try
		{
			// Element layout: value at 0, status byte at 4, type byte at 5, display index at 8,
			// then the four strings at 12, 76, 204 and 460.
			Marshal.WriteInt32(info, 0, 77);
			Marshal.WriteByte(info, 4, 2);
			Marshal.WriteByte(info, 5, 0x40);
			Marshal.WriteInt32(info, 8, 3);
			WriteAnsi(info, 12, "Slot 3");
			WriteAnsi(info, 76, "Valid");
			WriteAnsi(info, 204, "Tape loaded");
			WriteAnsi(info, 460, "Needs cleaning");
			// Op header values at the same offsets DtbLoader.LclConvertCDcsOpHdr reads.
			Marshal.WriteInt32(header, 21592, 9);
			Marshal.WriteInt32(header, 21600, 1234);
			Marshal.WriteInt32(header, 21604, 55);
			// The parameter block holds the op header pointer at 24, two ints at 32 and 36 and the
			// running element index at 40.
			Marshal.WriteIntPtr(parameters, 24, header);
			Marshal.WriteInt32(parameters, 32, -1);
			Marshal.WriteInt32(parameters, 36, -1);
			Marshal.WriteInt32(parameters, 40, 6);

			var calls = new List<(uint id, DtbLoader.cDTB_ELEMINFO info, DtbLoader.cDTB_DCSOPHDR header, uint index)>();
			// The handler records each call and returns 17, so the next assertion shows the
			// callback returns the handler's value unchanged.
			DtbLoader.m_enumLdrElementsDelegate = (id, elemInfo, opHdr, index) => { calls.Add((id, elemInfo, opHdr, index)); return 17; };

			Assert.Equal(17u, Module.EnumLoaderElementsCallback(11, (_tagELEMINFO*)info, (_tagVariant*)parameters));
			var call = calls[0];
			// The handler receives the index as it was before the call, 6.
			Assert.Equal((11u, 6u), (call.id, call.index));
			Assert.Equal((77u, (byte)2, (byte)0x40, 3u), (call.info.element.value, call.info.element.status, call.info.element.type, call.info.displayIndex));
			Assert.Equal(("Slot 3", "Valid", "Tape loaded", "Needs cleaning"), (call.info.header, call.info.status, call.info.statusDesc, call.info.statusDetl));
			Assert.Equal((9, 1234u, 55u), (call.header.opCode, call.header.timeStamp, call.header.mediaObjectId));
			// After the call the index has advanced to 7, and the ints at 32 and 36 have gone from
			// -1 to 5 and 0.
			Assert.Equal((7, 5, 0), (Marshal.ReadInt32(parameters, 40), Marshal.ReadInt32(parameters, 32), Marshal.ReadInt32(parameters, 36)));

			// With a null header pointer the handler gets a null header, and the index it sees is
			// the 7 left by the first call.
			Marshal.WriteIntPtr(parameters, 24, IntPtr.Zero);
			Module.EnumLoaderElementsCallback(12, (_tagELEMINFO*)info, (_tagVariant*)parameters);
			Assert.Null(calls[1].header);
			Assert.Equal(7u, calls[1].index);
		}
		finally
		{
			Marshal.FreeHGlobal(info);
			Marshal.FreeHGlobal(parameters);
			Marshal.FreeHGlobal(header);
		}
	}

	[Fact]
	public void OperationStatusRecordsTheValueItsCodeNames()
	{
		// This callback finds the op header pointer at byte 8 of its parameter block.
		IntPtr parameters = Block(16), header = Block(21608);
		try
		{
			Marshal.WriteIntPtr(parameters, 8, header);
			Marshal.WriteInt32(header, 21600, 99);
			Marshal.WriteInt32(header, 21604, 42);
			// Resets the shared statics so values from earlier runs can't satisfy the assertions.
			DtbLoader.m_mediaObjectId = Svc.cNULLID;
			DtbLoader.m_lastTimeStamp = 0;
			var seen = new List<DtbLoader.cDTB_DCSOPHDR>();
			DtbLoader.m_updateOpStatusDelegate = (status, opHdr) => { seen.Add(opHdr); return (int)status + 1; };

			// The header's code is 0 (zeroed block), so only the media object id 42 is recorded
			// and the time stamp stays 0.
			Assert.Equal(4u, Module.UpdateOpStatusCallback(3, (_tagVariant*)parameters));
			Assert.Equal((42u, 0u), (DtbLoader.m_mediaObjectId, DtbLoader.m_lastTimeStamp));
			Assert.Equal((0, 99u, 42u), (seen[0].opCode, seen[0].timeStamp, seen[0].mediaObjectId));

			// Code 9 records the time stamp 99 instead; the media object id stays 42 although the
			// header now holds 43.
			Marshal.WriteInt32(header, 21592, 9);
			Marshal.WriteInt32(header, 21604, 43);
			// Status 0xFFFFFFFE is -2 as an int; the handler returns -1, which comes back as
			// uint.MaxValue.
			Assert.Equal(uint.MaxValue, Module.UpdateOpStatusCallback(unchecked((uint)-2), (_tagVariant*)parameters));
			Assert.Equal((42u, 99u), (DtbLoader.m_mediaObjectId, DtbLoader.m_lastTimeStamp));
		}
		finally
		{
			Marshal.FreeHGlobal(parameters);
			Marshal.FreeHGlobal(header);
		}
	}

	[Fact]
	public void PrintOpensTheReportFileAndEndClosesIt()
	{
		// A unique temporary path keeps repeated or parallel runs from sharing the report file.
		string path = Path.Combine(Path.GetTempPath(), "report-" + Guid.NewGuid() + ".txt");
		// The control block needs 60 bytes before the path and room for the path itself.
		IntPtr control = Block(60 + 512);
		try
		{
			WriteAnsi(control, 60, path);
			// A successful start returns 0, stores a file pointer at byte 52 and creates the file.
			Assert.Equal(0u, Module.PrintStartCallback((_tagDBPRN*)control));
			Assert.NotEqual(IntPtr.Zero, Marshal.ReadIntPtr(control, 52));
			Assert.True(File.Exists(path));
			Assert.Equal(0u, Module.PrintEndCallback((_tagDBPRN*)control, 0));

			// A file that can't be opened leaves the slot null, and the end leaves it alone.
			WriteAnsi(control, 60, Path.Combine(path, "missing", "report.txt"));
			// The path runs under the report file, so no such directory can exist and the open
			// fails.
			Assert.NotEqual(0u, Module.OpenReportOutputFile((_tagDBPRN*)control));
			Assert.Equal(IntPtr.Zero, Marshal.ReadIntPtr(control, 52));
			// Ending with a null file pointer still returns 0.
			Assert.Equal(0u, Module.PrintEndCallback((_tagDBPRN*)control, 1));
		}
		finally
		{
			Marshal.FreeHGlobal(control);
			File.Delete(path);
		}
	}

	[Fact]
	public void StringRelaysHandTheirHandlersCopiesOfTheNativeText()
	{
		var seen = new List<string>();
		// Each handler formats its arguments and returns a distinct number, so every assertion
		// ties one callback to its own delegate.
		DtbCallBacks.m_enumDiagnosticDelegate = (f, a, b, o) => { seen.Add($"diagnostic {f} {a} {b} {o}"); return 1; };
		DtbCallBacks.m_enumReportsDelegate = (id, a, b, o) => { seen.Add($"report {id} {a} {b} {o}"); return 2; };
		Dtb2.m_reportDelegate = (id, a, b, o) => { seen.Add($"report2 {id} {a} {b} {o}"); return 3; };
		DtbCallBacks.m_enumServerDelegate = (n, t, f, addr, o) => { seen.Add($"service {n} {t} {f} {addr.net} {o}"); return 4; };
		DtbCallBacks.m_enumLogsDelegate = (c, id, n, p, t, h, o) => { seen.Add($"log {c} {id} {n} {p} {t} {h} {o}"); return 5; };
		DtbCallBacks.m_importDelegate = (s, n, o) => { seen.Add($"import {s} {n} {o}"); return 6; };
		DtbCallBacks.m_connDetailDelegate = (f, a, b, o) => { seen.Add($"detail {f} {a} {b} {o}"); return 7; };
		DtbCallBacks.m_loaderTestDelegate = (s, m) => { seen.Add($"loader {s} {m}"); return 8; };
		Dtb2.m_restoreDatabaseDelegate = (s, t) => { seen.Add($"restore {s} {t}"); return 9; };
		Dtb2.m_jobStatusDelegate = (t, id, a, b) => { seen.Add($"job {t} {id} {a} {b}"); return 10; };

		// The literals carry an explicit zero terminator, and fixed pins them while the callbacks
		// read them as native strings.
		fixed (byte* first = "one\0"u8, second = "two\0"u8)
		{
			sbyte* a = (sbyte*)first, b = (sbyte*)second;
			Assert.Equal(1u, Module.EnumDiagnosticCallback(1, a, b, 2));
			Assert.Equal(2u, Module.EnumReportsCallback(3, a, b, 4));
			Assert.Equal(3u, Module.Dtb2EnumReportsCallback(5, a, b, 6));
			Assert.Equal(4u, Module.EnumServicesCallback(a, 7, 8, new Svc.XPTADDR { net = 9 }, 10));
			Assert.Equal(5u, Module.EnumLogsCallback(11, 12, a, b, 13, 14, 15));
			Assert.Equal(6u, Module.ImportCallback(a, b, 16));
			Assert.Equal(7u, Module.ConnectionDetailCallback(17, a, b, 18));
			Assert.Equal(8u, Module.LoaderTestCallback(a, 19, 20));
			Assert.Equal(9u, Module.RestoreDatabaseCallback(a, b, 21));
			Assert.Equal(10u, Module.EnumJobStatusObjectsCallback(22, 23, a, b, 24));
		}
		// The texts show the native strings arriving as managed strings, and that the loader,
		// restore and job relays pass on fewer arguments than their callbacks take.
		Assert.Equal(new[]
		{
			"diagnostic 1 one two 2", "report 3 one two 4", "report2 5 one two 6", "service one 7 8 9 10",
			"log 11 12 one two 13 14 15", "import one two 16", "detail 17 one two 18", "loader one 19",
			"restore one two", "job 22 23 one two",
		}, seen);
	}

	[Fact]
	public void ValueRelaysPassTheirArgumentsThrough()
	{
		var alert = new Dtb.cDTB_ALERT();
		var connection = new Svc.cCONNINFO();
		var instance = new Dtb2OBJINS.cDTB_OBJINS();
		var media = new Dtb.cDTB_OBJECT();
		var seen = new List<string>();
		// Assert.Same checks the record objects reach the handlers as the same instances.
		DtbCallBacks.m_enumAlertsDelegate = (h, a, o1, o2) => { Assert.Same(alert, a); seen.Add($"alert {h} {o1} {o2}"); return 1; };
		DtbCallBacks.m_qd = (c, q, w, r, s, st, pc, pf, o) => { seen.Add($"queue {c} {q} {w} {r} {s} {st} {pc} {pf} {o}"); return 2; };
		DtbCallBacks.m_pingDelegate = (p, t, o) => { seen.Add($"ping {p} {t} {o}"); return 3; };
		DtbCallBacks.m_connectionsDelegate = (h, i, o) => { Assert.Same(connection, i); seen.Add($"connection {h} {o}"); return 4; };
		DtbCallBacks.m_transferDelegate = (p, k, a, n, t, o) => { seen.Add($"transfer {p} {k} {a} {n} {t} {o}"); return 5; };
		DtbCallBacks.m_viewQueryDelegate = (p, o) => { seen.Add($"view {p} {o}"); return 6; };
		DtbCallBacks.m_databaseConnActionDelegate = (m, h, o) => { seen.Add($"action {m} {h} {o}"); return 7; };
		Dtb2.m_enumInstancesDelegate = (id, i, m, o) => { Assert.Same(instance, i); Assert.Same(media, m); seen.Add($"instance {id} {o}"); return 8; };

		Assert.Equal(1u, Module.EnumAlertsCallback(1, alert, 2, 3));
		Assert.Equal(2u, Module.QueueCallback(1, 2, 3, 4, 5, 6, 7, 8, 9));
		Assert.Equal(3u, Module.PingCallback(1, 2, 3));
		Assert.Equal(4u, Module.ConnectionCallback(1, connection, 2));
		Assert.Equal(5u, Module.TransferCallback(1, 2, 3, 4, 5, 6));
		Assert.Equal(6u, Module.SetViewQueryCallback(1, 2));
		Assert.Equal(7u, Module.ConnectionActionCallback(1, 2, 3));
		Assert.Equal(8u, Module.EnumInstancesCallback(1, instance, media, 2));
		Assert.Equal(new[]
		{
			"alert 1 2 3", "queue 1 2 3 4 5 6 7 8 9", "ping 1 2 3", "connection 1 2", "transfer 1 2 3 4 5 6",
			"view 1 2", "action 1 2 3", "instance 1 2",
		}, seen);
	}

	[Fact]
	public void RecordsKeepTheirNativeLayout()
	{
		// Returns the marshaled size of T and the byte offset of the named field.
		static (int, int) At<T>(string field) => (Marshal.SizeOf<T>(), (int)Marshal.OffsetOf<T>(field));

		// A one-byte field at 83 puts name at 84.
		Assert.Equal((340, 83), At<Dtb.cDTB_OBJECT>("nameSpace"));
		Assert.Equal(84, (int)Marshal.OffsetOf<Dtb.cDTB_OBJECT>("name"));
		Assert.Equal((232, 176), At<Dtb.cDTB_JSTINF>("stream"));
		Assert.Equal(120, (int)Marshal.OffsetOf<Dtb.cDTB_JSTINF>("media"));
		Assert.Equal((276, 272), At<Dtb.cDTB_ALERT>("alertTime"));
		Assert.Equal((88, 24), At<Dtb.cDTB_PRPADDRESS>("uniqueId"));
		Assert.Equal((468, 412), At<Dtb.cDTB_PRPJOBOPTIONS>("autoFormatPassword"));
		// Each of the two arrays is 125 uints, 500 bytes, so otherInfo starts at 500 and the
		// record ends at 1000.
		Assert.Equal((1000, 500), At<Dtb.cDTB_PRPSET>("otherInfo"));
		Assert.Equal((936, 168), At<Dtb.cDTB_PRPLOGONCONTROL>("oldPassword"));
		// 40 bytes before info plus the 3840-byte info array gives 3880.
		Assert.Equal((3880, 40), At<Dtb.cDTB_PRPSCHEDULE>("info"));
		Assert.Equal((820, 692), At<Dtb.cDTB_FILTER>("mediaObjectId"));
		Assert.Equal((208, 96), At<Svc.cCONNINFO>("procState"));
	}
}
