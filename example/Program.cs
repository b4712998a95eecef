using System;
using Backup;

// Loads the message library and prints the messages whose numbers are given on the command line,
// writes a schedule record to an object and reads it back, then unloads the messages.
Console.WriteLine("load messages: " + UI.UILoadMessages());
foreach (string number in args)
    Console.WriteLine(number + ": " + UI.Message((UI.cMSGID)uint.Parse(number)));

const uint context = 0, objectId = 100, propertyId = (uint)Dtb.cDTB_PID.cPID_SCHEDULE;
var schedule = new Dtb.cDTB_PRPSCHEDULE
{
    scheduleType = (uint)Dtb.cDTB_SCHEDULE_TYPE.cSCHEDULE_GFS_20,
    startTime = 79200,
    dayOfWeekMask = 0x3E,
    isBackup = 1,
};
Console.WriteLine("put schedule: " + Dtb.DtbPutProperty(context, objectId, propertyId, schedule));
var readBack = new Dtb.cDTB_PRPSCHEDULE();
Console.WriteLine("get schedule: " + Dtb.DtbGetProperty(context, objectId, propertyId, readBack));
Console.WriteLine($"schedule read back: type {readBack.scheduleType}, start {readBack.startTime}, days 0x{readBack.dayOfWeekMask:X2}, backup {readBack.isBackup}");

Console.WriteLine("unload messages: " + UI.UIUnloadMessages());
