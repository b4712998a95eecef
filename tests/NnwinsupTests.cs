/*
 * Tests message loading and the property store helpers. UILoadMessages reads tab-separated number
 * and text lines from usera.dll in the current directory, and lookups return null once the
 * messages are unloaded. The Put/GetProperty overloads store records by context, object id and
 * property id and read them back into fresh instances. Full-length arrays and strings check that
 * the last element survives a round trip, and raw byte images written at chosen offsets check how
 * read-only records are decoded.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Backup;
using Xunit;

public unsafe class NnwinsupTests
{
	[Fact]
	public void MessagesLoadFromTheMessageLibraryAndUnload()
	{
		// Messages load from the current directory, so the test moves into an empty temporary
		// folder and moves back in finally.
		string folder = Directory.CreateTempSubdirectory().FullName, previous = Directory.GetCurrentDirectory();
		try
		{
			Directory.SetCurrentDirectory(folder);
			// Before the message file exists, loading reports file-not-found.
			Assert.Equal(Svc.cTWERR_FILE_NOT_FOUND, UI.UILoadMessages());

			File.WriteAllText(Path.Combine(folder, "usera.dll"),
				"458753\t&File\n458754\tOpen (&O)\n458755\tSave && Print\n458756\tInstances\n11\tThe file was not found\n");
			Assert.Equal(0u, UI.UILoadMessages());
			// The expected texts show single '&' markers removed, a trailing '(&O)' dropped with
			// its space kept, and '&&' left unchanged.
			Assert.Equal("File", UI.Message(UI.cMSGID.cIDR_WIN_FILE));
			Assert.Equal("Open ", UI.Message(UI.cMSGID.cIDR_WIN_FILE_NEW));
			Assert.Equal("Save && Print", UI.Message(UI.cMSGID.cIDR_WIN_FILE_INSTANCES));
			Assert.Equal("Instances", UI.Message(UI.cMSGID.cIDR_WIN_FILE_PRINT_SETUP));
			Assert.Equal("The file was not found", Svc.SvcGetErrorMessagePtr(Svc.cTWERR_FILE_NOT_FOUND));
			// A number with no line in the file looks up as null.
			Assert.Null(Svc.SvcGetMessagePtr(458757));

			Assert.Equal(0u, UI.UIUnloadMessages());
			Assert.Null(Svc.SvcGetMessagePtr(458753));
		}
		finally
		{
			Directory.SetCurrentDirectory(previous);
			Directory.Delete(folder, true);
		}
	}

	/// <summary>
	/// Puts the record, then reads it into a new instance; both calls must return 0.
	/// </summary>
	static T RoundTrip<T>(T put, Func<T, uint> putProperty, Func<T, uint> getProperty) where T : new()
	{
		Assert.Equal(0u, putProperty(put));
		T got = new T();
		Assert.Equal(0u, getProperty(got));
		return got;
	}

	/// <summary>
	/// Numbers 1 to count, so the last element equals count.
	/// </summary>
	static uint[] Numbers(int count) => Enumerable.Range(1, count).Select(n => (uint)n).ToArray();

	[Fact]
	public void PropertyHelpersRoundTripTheirRecords()
	{
		const uint context = 7, pid = (uint)Dtb.cDTB_PID.cPID_SCHEDULE;

		// The 3840-byte info array fills the schedule record after its 40-byte head; its last byte
		// is checked.
		var schedule = RoundTrip(new Dtb.cDTB_PRPSCHEDULE { filler = 9, info = Enumerable.Repeat((byte)3, 3840).ToArray() },
			r => Dtb.DtbPutProperty(context, 1, pid, r), r => Dtb.DtbGetProperty(context, 1, pid, r));
		Assert.Equal((9, 3), (schedule.filler, schedule.info[3839]));

		var logon = RoundTrip(new Dtb.cDTB_PRPLOGONCONTROL { remainingGraceLogins = 4, oldPassword = new string('p', 767) },
			r => Dtb.DtbPutProperty(context, 2, pid, r), r => Dtb.DtbGetProperty(context, 2, pid, r));
		Assert.Equal((4u, new string('p', 767)), (logon.remainingGraceLogins, logon.oldPassword));

		var set = RoundTrip(new Dtb.cDTB_PRPSET { objectId = Numbers(125), otherInfo = Numbers(125) },
			r => Dtb.DtbPutProperty(context, 3, pid, r), r => Dtb.DtbGetProperty(context, 3, pid, r));
		Assert.Equal((125u, 125u), (set.objectId[124], set.otherInfo[124]));

		var logs = RoundTrip(new Dtb.cDTB_PRPLOGS { time = Numbers(64) },
			r => Dtb.DtbPutProperty(context, 4, r), r => Dtb.DtbGetProperty(context, 4, r));
		Assert.Equal(64u, logs.time[63]);

		var job = RoundTrip(new Dtb.cDTB_PRPJOBOPTIONS { deviceObjectId = Numbers(16), autoFormatPassword = "secret", encrType = 2 },
			r => Dtb.DtbPutProperty(context, 5, (uint)Dtb.cDTB_PID.cPID_BKP_JOB_OPTIONS, r), r => Dtb.DtbGetProperty(context, 5, r));
		Assert.Equal(("secret", 2u, 16u), (job.autoFormatPassword, job.encrType, job.deviceObjectId[15]));

		var generic = RoundTrip(new Dtb.cDTB_PRPGENERIC { dataSize = 512, className = "File", name = "report.txt" },
			r => Dtb.DtbPutProperty(context, 6, r), r => Dtb.DtbGetProperty(context, 6, r));
		Assert.Equal((512u, "File", "report.txt"), (generic.dataSize, generic.className, generic.name));

		var command = RoundTrip(new Dtb2.cDTB_PRPCOMMAND { preCommand = "before", failCommand = "on failure" },
			r => Dtb2.DtbPutProperty(context, 7, r), r => Dtb2.DtbGetProperty(context, 7, r));
		Assert.Equal(("before", "on failure"), (command.preCommand, command.failCommand));

		var storage = RoundTrip(new Dtb2.cDTB_PRPSTORAGE { auditEnable = 1 },
			r => Dtb2.DtbPutProperty(context, 8, r), r => Dtb2.DtbGetProperty(context, 8, r));
		Assert.Equal(1u, storage.auditEnable);
	}

	/// <summary>
	/// Builds a zeroed byte image of the given size with the listed bytes set and stores it through
	/// Dtb2's raw overload, which takes the size.
	/// </summary>
	static void PutRaw(uint objectId, Dtb.cDTB_PID propertyId, int size, params (int offset, byte value)[] bytes)
	{
		byte[] raw = new byte[size];
		foreach (var (offset, value) in bytes)
			raw[offset] = value;
		fixed (byte* data = raw)
			Assert.Equal(0u, Dtb2.DtbPutProperty(1, objectId, (uint)propertyId, (uint)size, (_tagPRP_LOADER_STATUS*)data));
	}

	[Fact]
	public void ReadOnlyPropertyHelpersReadRawRecords()
	{
		// The volume tag's two characters are followed by a zero byte, so it reads back as "T1".
		PutRaw(20, Dtb.cDTB_PID.cPID_MEDIA_CONTROL, 128, (60, 6), (64, (byte)'T'), (65, (byte)'1'));
		var media = new Dtb.cDTB_PRPMEDIACONTROL();
		Assert.Equal(0u, Dtb.DtbGetProperty(1, 20, media));
		Assert.Equal((6u, "T1"), (media.mediaIdentifier, media.volumeTag));

		// addr[11] at 23 places addr at 12, and uniqueId[63] at 87 places uniqueId at 24, as the
		// layout test expects.
		PutRaw(21, Dtb.cDTB_PID.cPID_ADDRESS, 88, (8, 5), (23, 11), (87, 63));
		var address = new Dtb.cDTB_PRPADDRESS();
		Assert.Equal(0u, Dtb.DtbGetProperty(1, 21, address));
		Assert.Equal((5u, (byte)11, (byte)63), (address.address.net, address.address.addr[11], address.uniqueId[63]));

		// deviceObjectId[15] at 72 places that uint array at 12, since 12 + 15 × 4 = 72.
		PutRaw(22, Dtb.cDTB_PID.cPID_LOADER_GEOMETRY, 76, (8, 2), (72, 15));
		var geometry = new Dtb2.cDTB_PRPLOADER_GEOMETRY();
		Assert.Equal(0u, Dtb2.DtbGetProperty(1, 22, geometry));
		Assert.Equal((2u, 15u), (geometry.numberImpExpElements, geometry.deviceObjectId[15]));

		// Three parallel arrays of 666 entries: 666 uints end at 2664, the status bytes run 2664
		// to 3329 and the type bytes 3330 to 3995, so entry 665 of each sits at 2660, 3329 and
		// 3995.
		PutRaw(23, Dtb.cDTB_PID.cPID_LOADER_STATUS, 3996, (2660, 65), (3329, 5), (3995, 16));
		var status = new Dtb2.cDTB_PRP_LOADER_STATUS();
		Assert.Equal(0u, Dtb2.DtbGetProperty(1, 23, status));
		Assert.Equal((65u, (byte)5, (byte)16), (status.cValue[665], status.status[665], status.type[665]));
	}
}
