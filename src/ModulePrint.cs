using System;

unsafe internal partial class Module
{
	/// <summary>
	/// Opens the report's output file for writing into the print control block, where
	/// PrintEndCallback closes it. Returns nonzero when the file can't be opened.
	/// </summary>
	unsafe public static uint OpenReportOutputFile(_tagDBPRN* pInfo)
	{
		// The ANSI path of the output file starts at byte 60 of the print control block, after
		// the output file pointer at 52.
		sbyte* mode = stackalloc sbyte[] { (sbyte)'w', 0 };
		_iobuf* file = fopen((sbyte*)pInfo + 60, mode);
		*(_iobuf**)((byte*)pInfo + 52) = file;
		return file == null ? 1u : 0u;
	}
}
