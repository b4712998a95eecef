/*
 * Gives managed code access to a native backup catalog and device library through platform invoke,
 * in the form of flag and code constants, enums, fixed-layout record classes, extern entry points
 * and a few helpers. Handles are plain uint values. DtbAllocateConnection and DtbAllocateContext
 * hand out connection and context handles, and each takes the other kind as an input. Job, status,
 * device and hive handles are then opened from a context, and each kind has its own release or
 * close call. Records cross the boundary as Pack 1 classes that native code fills or reads in
 * place, so every field offset must match the native layout byte for byte. The helper overloads at
 * the end supply the byte size, and for some records the property id, that the raw property calls
 * require.
 */
using System;
using System.Runtime.InteropServices;

namespace Backup
{
    /// <summary>The Dtb class defines the constants, record layouts and
    /// native entry points of the catalog (Dtb) and device (Dcs) API
    /// exported by nnwinsup.dll.</summary>
    public class Dtb
    {
        #region Constants

        /// <summary>
        /// cMAX_JOB_MEDIA and cMAX_JOB_DEVICE equal the SizeConst of 16 on the mediaObjectId and
        /// deviceObjectId arrays of cDTB_PRPJOBOPTIONS. Those attributes repeat the literal, so
        /// changing a constant here does not resize the record.
        /// </summary>
        public const uint cMAX_JOB_MEDIA = 16;
        public const uint cMAX_JOB_DEVICE = 16;
        public const uint cMAX_LOGS = 64;
        /// <summary>
        /// Equals the 252-byte other array of cDTB_ALERT. That array is also sized by a literal
        /// rather than by this constant.
        /// </summary>
        public const uint cMAX_ALERT_INFO = 252;
        public const uint cMAX_EXPAND_SIZE = 16384;
        public const uint cMAX_HIVES_PER_OBJECT = 250;
        public const uint cMAX_LDR_DEVICES = 16;
        
        /// <summary>
        /// Each license flag is its own bit, so a value such as the one DtbLogin writes to
        /// pLicenseFlags is read bit by bit. For example, 5 = 1 + 4 holds cLF_EVAL and cLF_OEM.
        /// </summary>
        public const uint cLF_EVAL = 1u << 0;     /* trial license */
        public const uint cLF_NFR = 1u << 1;      /* not for resale */
        public const uint cLF_OEM = 1u << 2;      /* oem license */
        public const uint cLF_UPGRADE = 1u << 3;  
        public const uint cLF_BETA = 1u << 4;     /* beta license */
        public const uint cTIME_ONE_DAY = 86400;  /* 24 hours in seconds */

        /// <summary>
        /// The cOEM values are a plain sequence from 0 to 6, not bits, so compare them with
        /// equality rather than masking.
        /// </summary>
        public const uint cOEM_MELTALIX = 0;
        public const uint cOEM_ALSANIX = 1;
        public const uint cOEM_LORROVIK = 2;
        public const uint cOEM_DALVETIA = 3;
        public const uint cOEM_OBREFEN = 4;
        public const uint cOEM_TORRITIX = 5;
        public const uint cOEM_HP = 6;
        
        /* Object id's for special cases */
        public const uint cOBJID_HOME = 4294967294;
        /// <summary>
        /// These special ids count down by one from 4294967294 (cOBJID_HOME) to 4294967289
        /// (cOBJID_DATABASE), at the top of the uint range. cOBJID_ROOT alone sits at 0.
        /// </summary>
        public const uint cOBJID_SECURITY = 4294967293;
        public const uint cOBJID_NETWORK = 4294967292;
        public const uint cOBJID_LOGGED_USER = 4294967291;
        public const uint cOBJID_LOGGED_HOME = 4294967290;
        public const uint cOBJID_DATABASE = 4294967289;
        public const uint cOBJID_ROOT = 0;
        
        /* flags field of cDTB_OBJECT records */
        /* flags u:20 for External usage View1 */
        public const uint cEF_READONLY          = 1u << 0;   /* readonly object */
        public const uint cEF_HIDDEN            = 1u << 1;   /* hidden object */
        public const uint cEF_SYSTEM            = 1u << 2;   /* system object */
        public const uint cEF_CONTAINER         = 1u << 3;   /* object is a container */
        public const uint cEF_NO_MOVE           = 1u << 4;   /* don't allow any moves */
        public const uint cEF_NO_RENAME         = 1u << 5;   /* don't allow renames */
        public const uint cEF_NO_COPY           = 1u << 6;   /* don't allow copies */
        public const uint cEF_CLUSTER_CONTAINER = 1u << 7;   /* object is a cluster container */
        public const uint cEF_CLUSTER_RESOURCE  = 1u << 8;   /* object is a cluster resource */
        /// <summary>
        /// cEF_VIRTUAL, cEF_FORK and cEF_DELETED are bits 17 to 19, so they fall inside
        /// cEF_SYS_MASK, while the flags above them (bits 0 to 8) fall inside cEF_USER_MASK.
        /// </summary>
        public const uint cEF_VIRTUAL           = 1u << 17;  /* A virtual object */
        public const uint cEF_FORK              = 1u << 18;  /* Object is a fork */
        public const uint cEF_DELETED           = 1u << 19;  /* Object is deleted */
        
        /* flags u:12 for External usage View2 */
        public const uint cEF_COMMAND           = 1u << 20;  /* file contains command line */
        /// <summary>
        /// cEF_COMMAND (bit 20) and cEF_AUDIT (bit 21) also lie inside cEF_SYS_MASK, which spans
        /// bits 16 to 23.
        /// </summary>
        public const uint cEF_AUDIT             = 1u << 21;  /* write audit record for this object */
        
        
        /* Select state flags */
        public const uint cEF_OBJECT_SELECTED   = 1u << 24;  /* object is selected */
        /// <summary>
        /// The select state flags take bits 24 to 31, which is exactly the range of cEF_DISK_MASK.
        /// </summary>
        public const uint cEF_CHILDREN_SELECTED = 1u << 25;  /* object has deselected children */
        public const uint cEF_BKPARC_COMPLETED  = 1u << 26;  /* backup completed successfully */
        public const uint cEF_RSTVER_COMPLETED  = 1u << 27;  /* restore/verify completed ok */
        public const uint cEF_SELECT_MATCH      = 1u << 28;  /* selection matches filter */
        public const uint cEF_VIEW_MATCH        = 1u << 29;  /* match the view filter */
        public const uint cEF_ACTIVE            = 1u << 30;  /* Object is loaded */
        /// <summary>
        /// Bit 31 is 0x80000000; it fits only because these constants are uint rather than int.
        /// </summary>
        public const uint cEF_BUSY              = 1u << 31;  /* Object is being operated on */
        
        /// <summary>
        /// The three masks cover bits 0 to 15, 16 to 23 and 24 to 31. They do not overlap, and
        /// together they cover all 32 bits. For example, (cEF_VIRTUAL | cEF_OBJECT_SELECTED) &amp;
        /// cEF_SYS_MASK leaves only 0x00020000, the cEF_VIRTUAL bit.
        /// </summary>
        public const uint cEF_USER_MASK  = 0x0000FFFF;
        public const uint cEF_SYS_MASK  = 0x00FF0000;
        public const uint cEF_DISK_MASK = 0xFF000000;
        
        
        /* internal verification flags */
        public const uint cIF_VERIFY_COMPLETED          = 1u << 0;   /* verify completed */
        /// <summary>
        /// The verification flags reuse bits 0 to 3, the same positions as cEF_READONLY through
        /// cEF_CONTAINER. A word holding both sets could not tell them apart.
        /// </summary>
        public const uint cIF_VERIFY_FAILED             = 1u << 1;   /* verify error */
        public const uint cIF_POSSIBLY_CORRUPT          = 1u << 2;   /* catalog is possibly corrupt */
        public const uint cIF_PROBABLY_CORRUPT          = 1u << 3;   /* catalog is probably corrupt */
        
        
        /* logical File System types */
        public const uint cIC_TYPE_NONE = 0x00;       /* No LFS code is supported */
        
        /* V2.0 only enumerations */
        public const uint cIC_TYPE_STANDARD_V1   = 0x01;       /* Standard (v1) media type */
        /// <summary>
        /// 0x0E sets bits 1 to 3, so cIC_TYPE_BOTH is the union of the two types: 0x01 | 0x0E =
        /// 0x0F.
        /// </summary>
        public const uint cIC_TYPE_SYSTEM        = 0x0E;       /* System (v2) media type */
        public const uint cIC_TYPE_BOTH          = 0x0F;       /* Both types supported */
        
        /* V1.5 and V2.0 enumerations */
        public const uint cIC_TYPE_STANDARD = 0x01;       /* Standard (v1) media type */
        /// <summary>
        /// The V1.5 names alias the V2.0 values: cIC_TYPE_STANDARD equals cIC_TYPE_STANDARD_V1, and
        /// cIC_TYPE_DEFAULT equals cIC_TYPE_SYSTEM.
        /// </summary>
        public const uint cIC_TYPE_DEFAULT  = 0x0E;       /* System (v2) media type */
        
        
        /*
         * flags u;16 - Job Specific Flags
         */
        /* Job log options */
        public const uint cJF_LOG_TYPE_NONE = 0x00000000;
        /// <summary>
        /// Each job option group below is a bit field with its own mask. The group's zero value
        /// (NONE, APPEND, SKIP, ALL, NO_DELETE, FULL) means none of its bits is set. Read a group
        /// as flags &amp; mask and compare the result with the group's constants rather than
        /// testing single bits.
        /// </summary>
        public const uint cJF_LOG_TYPE_FAILED = 1u << 0;
        public const uint cJF_LOG_TYPE_COMPLETED = 1u << 1;
        public const uint cJF_LOG_TYPE_FULL = 1u << 2;
        /// <summary>
        /// 1 | 2 | 4 = 7, covering bits 0 to 2.
        /// </summary>
        public const uint cJF_LOG_TYPE_MASK = cJF_LOG_TYPE_FAILED | cJF_LOG_TYPE_COMPLETED | cJF_LOG_TYPE_FULL;
        
        /// <summary>
        /// Because cJF_WRITE_MODE_APPEND is 0, a job whose flags have neither bit 3 nor bit 4 set
        /// reads as append.
        /// </summary>
        public const uint cJF_WRITE_MODE_APPEND = 0x00000000;
        public const uint cJF_WRITE_MODE_APP1ST = 1u << 3;
        public const uint cJF_WRITE_MODE_OVERWRITE = 1u << 4;
        /// <summary>
        /// The mask is 8 | 16 = 24. For flags of 0x10, flags &amp; 24 = 16, which equals
        /// cJF_WRITE_MODE_OVERWRITE.
        /// </summary>
        public const uint cJF_WRITE_MODE_MASK = cJF_WRITE_MODE_APP1ST | cJF_WRITE_MODE_OVERWRITE;
        
        public const uint cJF_VERIFY_MODE_NONE = 0x00000000;
        public const uint cJF_VERIFY_MODE_FULL = 1u << 5;
        public const uint cJF_VERIFY_MODE_QUICK = 1u << 6;
        /// <summary>
        /// 32 | 64 = 96, covering bits 5 and 6; a zero result means cJF_VERIFY_MODE_NONE.
        /// </summary>
        public const uint cJF_VERIFY_MODE_MASK = cJF_VERIFY_MODE_FULL | cJF_VERIFY_MODE_QUICK ;
        
        public const uint cJF_AUTO_FORMAT_NONE = 0x00000000;
        public const uint cJF_AUTO_FORMAT_BLANK = 1u << 7;
        public const uint cJF_AUTO_FORMAT_ALL = 1u << 8;
        /// <summary>
        /// 128 | 256 = 384, covering bits 7 and 8.
        /// </summary>
        public const uint cJF_AUTO_FORMAT_MASK = cJF_AUTO_FORMAT_BLANK | cJF_AUTO_FORMAT_ALL;
        
        /* Job media operation */
        public const uint cJF_MEDIA_SKIP = 0x00000000;
        /// <summary>
        /// cJF_MEDIA_SKIP is 0, so clearing both bit 9 and bit 10 selects it.
        /// </summary>
        public const uint cJF_MEDIA_APPEND = 1u << 9;
        public const uint cJF_MEDIA_PROMPT = 1u << 10;
        /// <summary>
        /// 512 | 1024 = 1536.
        /// </summary>
        public const uint cJF_MEDIA_MASK = cJF_MEDIA_APPEND | cJF_MEDIA_PROMPT;
        
        public const uint cJF_OVERWRITE_ALL = 0x00000000;
        /// <summary>
        /// cJF_OVERWRITE_ALL is 0, the state in which bits 11 to 13 are all clear.
        /// </summary>
        public const uint cJF_OVERWRITE_NONE = 1u << 11;
        public const uint cJF_OVERWRITE_ALERT = 1u << 12;
        public const uint cJF_OVERWRITE_NEWER = 1u << 13;
        /// <summary>
        /// 2048 | 4096 | 8192 = 14336.
        /// </summary>
        public const uint cJF_OVERWRITE_MASK = cJF_OVERWRITE_NONE | cJF_OVERWRITE_ALERT | cJF_OVERWRITE_NEWER;
        
        public const uint cJF_ARCHIVE_NO_DELETE = 0x00000000;
        public const uint cJF_ARCHIVE_DELETE = 1u << 14;
        /// <summary>
        /// The archive group has only one bit, so its mask is cJF_ARCHIVE_DELETE itself, 16384.
        /// </summary>
        public const uint cJF_ARCHIVE_MASK = cJF_ARCHIVE_DELETE;
        
        public const uint cJF_MODE_FULL = 0x00000000;
        /// <summary>
        /// cJF_MODE_FULL is 0, so full mode is the absence of bits 15 to 17. The mask below is
        /// 32768 | 65536 | 131072 = 229376.
        /// </summary>
        public const uint cJF_MODE_INCREMENTAL = 1u << 15;
        public const uint cJF_MODE_DIFFERENTIAL = 1u << 16;
        public const uint cJF_MODE_SNAPSHOT = 1u << 17;
        public const uint cJF_MODE_MASK = cJF_MODE_INCREMENTAL | cJF_MODE_DIFFERENTIAL | cJF_MODE_SNAPSHOT;
        
        /// <summary>
        /// Bits 18 and 19 match cOF_RESTORE_IN_USE and cOF_RESTORE_NAME_MANGLE in the operation
        /// flags. Incremental and differential differ, though: bits 15 and 16 here, bits 20 and 21
        /// there. Bit 20 is also cJF_HW_COMPRESSION here. Moving options between the two sets
        /// therefore needs a flag-by-flag mapping, not a copy of the word.
        /// </summary>
        public const uint cJF_RESTORE_IN_USE = 1u << 18;    /* restore if in use; not in scheduler flags */
        public const uint cJF_RESTORE_NAME_MANGLE = 1u << 19; /* uses M8Dir naming */
        public const uint cJF_HW_COMPRESSION = 1u << 20;
        
        /// <summary>
        /// These flags take bits 28, 30 and 31. cJF_LAST_PASS at bit 30 is not at the same position
        /// as cOF_LAST_PASS, which is bit 17.
        /// </summary>
        public const uint cJF_RESET_DIFFERENTIAL = 1u << 28;
        public const uint cJF_LAST_PASS = 1u << 30;  /*  on/off flag if the job is the last pass of a multi pass operation */
        public const uint cJF_TEMP = 1u << 31;  /*  temporary job     */
        
        
        /* Job UI */
        public const uint cJF_AUTO_PRINT_LOG =    1u << 21;    /* auto print log when job completes */

        public const uint cJF_DEFAULT = 789793;
        
        /* column types */
        public const uint cDT_HEADER     = 0x00;         /* Column is a header or normal text */
        /// <summary>
        /// The column types are codes from 0 to 3, not bits.
        /// </summary>
        public const uint cDT_SECTION    = 0x01;         /* Column is section left align */
        public const uint cDT_BLANK      = 0x02;         /* Column is a blank string */
        public const uint cDT_NORMAL     = 0x03;         /* Column is general purpose text */
        
        /* find options */
        public const uint cFINDOPTION_NO_WILDCARDS = 1u << 0;
        /// <summary>
        /// The two find options are separate bits and can be combined; 3 sets both of them.
        /// </summary>
        public const uint cFINDOPTION_GLOBAL = 1u << 1;
        
        /* get object options */
        public const uint cGETOPTION_LOAD_ALL = 1u << 0;
        /// <summary>
        /// These load options are bits 0 and 1. The load mask also includes bits 4 and 5, which
        /// have no names here.
        /// </summary>
        public const uint cGETOPTION_LOAD = 1u << 1;
        /// <summary>
        /// 1 | 2 | 16 | 32 = 51. Clearing the load group with options &amp; ~cGETOPTION_LOADMASK
        /// also clears the unnamed bits 4 and 5.
        /// </summary>
        public const uint cGETOPTION_LOADMASK = cGETOPTION_LOAD_ALL | cGETOPTION_LOAD | (1u << 4) | (1u << 5);
        /// <summary>
        /// Bit 2 lies outside both the load mask and the position mask, so it combines with either
        /// group.
        /// </summary>
        public const uint cGETOPTION_NOFILTER = 1u << 2;
        public const uint cGETOPTION_PARENT = 1u << 16;
        public const uint cGETOPTION_FIRST_CHILD = 1u << 17;
        /// <summary>
        /// cGETOPTION_NEXT is not a bit of its own but PARENT | FIRST_CHILD = 65536 + 131072 =
        /// 196608. So (options &amp; cGETOPTION_NEXT) != 0 is also true for PARENT or FIRST_CHILD
        /// alone. Test with (options &amp; cGETOPTION_POSITION_MASK) == cGETOPTION_NEXT instead.
        /// </summary>
        public const uint cGETOPTION_NEXT = (cGETOPTION_PARENT | cGETOPTION_FIRST_CHILD);
        public const uint cGETOPTION_PREV = 1u << 18;
        /// <summary>
        /// Covers bits 16 to 19: 196608 | 262144 | 524288 = 983040 (0xF0000). Bit 19 has no name
        /// here but still belongs to the position field.
        /// </summary>
        public const uint cGETOPTION_POSITION_MASK = cGETOPTION_NEXT | cGETOPTION_PREV | (1u << 19);
        
        /* Job Status Pseudo Records */
        public const int cJSS_SUMMARY     = 0; /* Summary status record - Does not need a job id */
        /// <summary>
        /// Codes 0 to 3 run in the same order as the summary, device, media and stream blocks of
        /// cDTB_JSTINF. Codes 4 to 6 are the next-item cases the comments mark as needing no job
        /// id.
        /// </summary>
        public const int cJSS_DEVICE      = 1; /* Device status record - Does need a job id */
        public const int cJSS_MEDIA       = 2; /* Media status record - Does need a job id */
        public const int cJSS_STREAM      = 3; /* Stream status record - Does need a job id */
        public const int cJSS_NEXT_DEVICE = 4; /* next device after current in queue - no job id needed (special case) */
        public const int cJSS_NEXT_MEDIA  = 5; /* next media after the current being used - no job id needed (special case) */
        public const int cJSS_NEXT_STREAM = 6; /* next stream after the current being used - no job id needed (special case) */

        /// <summary>
        /// The job states are consecutive ints from 0 (cJS_NOT_RUNNING) to 38
        /// (cJS_DISASTER_RECOVERY) and are compared whole, not masked. A non-negative int constant
        /// converts implicitly to uint, so these compare with uint status words without a cast.
        /// </summary>
        public const int cJS_NOT_RUNNING = 0;
        public const int cJS_STARTING = 1;
        public const int cJS_LOGIN = 2;
        public const int cJS_OPEN = 3;
        public const int cJS_GET_JOB_INFO = 4;
        public const int cJS_BUILD_BACKUP_LIST = 5;
        public const int cJS_BUILD_ARCHIVE_LIST = 6;
        public const int cJS_BUILD_MEDIA_LIST = 7;
        public const int cJS_BUILD_DEVICE_LIST = 8;
        public const int cJS_BUILD_STREAM_LIST = 9;
        public const int cJS_BUILD_RESTORE_LIST = 10;
        public const int cJS_BUILD_VERIFY_LIST = 11;
        public const int cJS_BUILD_MEDIA_NAME = 12;
        public const int cJS_COLLECTING_GROUPS = 13;
        public const int cJS_SORTING_GROUPS = 14;
        public const int cJS_MERGING_GROUPS = 15;
        public const int cJS_CLEANING_DEVICE = 16;
        public const int cJS_MOUNTING_MEDIA = 17;
        public const int cJS_FORMATTING_MEDIA = 18;
        public const int cJS_OPENING_DEVICE = 19;
        public const int cJS_CLOSING_DEVICE = 20;
        public const int cJS_EOM_BACKUP_DELETE = 21;
        public const int cJS_SCANNING_DEVICES = 22;
        public const int cJS_SCANNING_STREAMS = 23;
        public const int cJS_RUNNING = 24;
        public const int cJS_WAITING_TERMINATION = 25;

        public const int cJS_WAITING_NEXT_PASS = 26;
        public const int cJS_CLOSING_ALL_DEVICES = 27;
        public const int cJS_BUILDING_LOG = 28;
        public const int cJS_DEVICE_BUSY = 29;
        public const int cJS_MOVE_STORAGE_TO_DEV = 30;
        public const int cJS_MOVE_DEV_TO_STORAGE = 31;
        public const int cJS_IDENTIFY_MEDIA = 32;
        public const int cJS_SEARCHING_MEDIA = 33;
        public const int cJS_PAUSED = 34;
        public const int cJS_COMPLETED = 35;

        public const int cJS_TERMINATED = 36;
        public const int cJS_KILL = 37;
        public const int cJS_DISASTER_RECOVERY = 38;

        /// <summary>
        /// The pass types are plain codes from 0 to 4, not bits.
        /// </summary>
        public const int cJSP_NO_PASS = 0;
        public const int cJSP_BACKUP_PASS = 1;
        public const int cJSP_AUTOVERIFY_PASS = 2;
        public const int cJSP_VERIFY_PASS = 3;
        public const int cJSP_RESTORE_PASS = 4;
        
        /***********************************************************
         * Option flags for various API calls
         ***********************************************************/
        
        public const uint cDTB_GETOPTION_NONE  = 0x00000000;
        /// <summary>
        /// cDTB_GETOPTION_LOAD is the same bit as cGETOPTION_LOAD, 1 &lt;&lt; 1, and
        /// cDTB_GETOPTION_NONE passes no option bits.
        /// </summary>
        public const uint cDTB_GETOPTION_LOAD  = 1u << 1;
        
        /* Flags for operations: backup, verify, restore */
        public const uint cOF_OPERATION_BACKUP = 1u << 0;
        public const uint cOF_OPERATION_VERIFY = 1u << 1;
        /// <summary>
        /// RESTORE is BACKUP | VERIFY = 3, so the operation is a two-bit code in bits 0 and 1, not
        /// independent flags. A restore also passes a bit test for backup. Compare (options &amp;
        /// cOF_OPERATION_MASK) with the wanted value; that mask is 1 | 2 | 3 = 3.
        /// </summary>
        public const uint cOF_OPERATION_RESTORE = (1u << 0) | (1u << 1);
        /* Flags for the backup operation */
        public const uint cOF_NO_HARDWARE_COMPRESSION = 1u << 13;
        /// <summary>
        /// From bit 12 (cOF_NO_REPARSE_MNT) up to bit 31 (cOF_NO_ARCHIVE_RESET), every bit has an
        /// operation flag, with no gap.
        /// </summary>
        public const uint cOF_NO_REPARSE_MNT = 1u << 12;
        public const uint cOF_AUTO_RETENSION = 1u << 14;
        public const uint cOF_AUTO_EJECT = 1u << 15;
        public const uint cOF_PATH_PARAM = 1u << 16;
        public const uint cOF_LAST_PASS = 1u << 17;  /* max value for cJF_LAST_PASS bit of job status flags  */
        public const uint cOF_RESTORE_IN_USE = 1u << 18;
        public const uint cOF_RESTORE_NAME_MANGLE = 1u << 19;
        public const uint cOF_MODE_INCREMENTAL = 1u << 20;
        public const uint cOF_MODE_DIFFERENTIAL = 1u << 21;
        public const uint cOF_NO_NATIVE = 1u << 22;
        public const uint cOF_NO_PARENT_TRUSTEES = 1u << 23;
        public const uint cOF_NO_CHILD_TRUSTEES = 1u << 24;
        public const uint cOF_NO_VOLUME_RESTRICT = 1u << 25;
        public const uint cOF_NO_SPACE_RESTRICT = 1u << 26;
        public const uint cOF_NO_EA_INFO = 1u << 27;
        public const uint cOF_NO_MACINTOSH_INFO = 1u << 28;
        public const uint cOF_NO_NFS_INFO = 1u << 29;
        public const uint cOF_NO_OWNERS = 1u << 30;
        public const uint cOF_NO_ARCHIVE_RESET = 1u << 31;
        /// <summary>
        /// cOF_FINALIZE is bit 5, well below the backup group. Bits 2 to 4 and 6 to 11 carry no
        /// operation flag.
        /// </summary>
        public const uint cOF_FINALIZE = 1u << 5;
            /* this is set when you do the final restore from a
             * restore list that has been build in multi pass mode */

        public const uint cOF_OPERATION_MASK = cOF_OPERATION_BACKUP | cOF_OPERATION_VERIFY | cOF_OPERATION_RESTORE;
        /* Maximum number of context menu items */
        public const uint cMAX_CONTEXT_ITEMS = 128;
        
        /* Context menu identifiers */
        public const uint cCM_DTB_COPY = 1;
        /// <summary>
        /// The context menu ids are codes running from 1 to 36 without gaps, well under
        /// cMAX_CONTEXT_ITEMS (128). They are not bits.
        /// </summary>
        public const uint cCM_DTB_DELETE = 2;
        public const uint cCM_DTB_RENAME = 3;
        public const uint cCM_DTB_MOVE = 4;
        public const uint cCM_DTB_INSERT = 5;
        public const uint cCM_DTB_PROPERTIES = 6;
        public const uint cCM_DTB_STOP = 7;
        public const uint cCM_DTB_START = 8;
        public const uint cCM_DTB_RESET = 9;
        public const uint cCM_DTB_UNLOAD = 10;
        public const uint cCM_DTB_PASSWORD = 11;
        public const uint cCM_DTB_INSTANCE = 12;
        /// <summary>
        /// From 13 onward the ids cover job items (13 to 16), then device items (17 to 36).
        /// </summary>
        public const uint cCM_JOB_PAUSE = 13;  /* job related menu items */
        public const uint cCM_JOB_RUN = 14;
        public const uint cCM_JOB_CONTINUE = 15;
        public const uint cCM_JOB_STATUS = 16;
        public const uint cCM_DEV_EJECT_MEDIA = 17;      /* device related menu items */
        public const uint cCM_DEV_EJECT_MAG = 18;
        public const uint cCM_DEV_REWIND = 19;
        public const uint cCM_DEV_RETENSION = 20;
        public const uint cCM_DEV_ERASE_SHORT = 21;
        public const uint cCM_DEV_ERASE_LONG = 22;
        public const uint cCM_DEV_INLOADER = 23;
        public const uint cCM_DEV_IDENTIFY = 24;
        public const uint cCM_DEV_FORMAT = 25;
        public const uint cCM_DEV_IMPORT = 26;
        public const uint cCM_DEV_RSTDB = 27;
        public const uint cCM_DEV_CLEAN = 28;
        public const uint cCM_DEV_OBDR = 29;
        public const uint cCM_DEV_TRAVAN_PROF = 30;
        public const uint cCM_DEV_INSERT = 31;
        public const uint cCM_DEV_REMOVE = 32;
        public const uint cCM_DEV_MOVE = 33;
        public const uint cCM_DEV_REBUILD = 34;
        public const uint cCM_DEV_SORT = 35;
        public const uint cCM_DEV_CHANGE_STATUS = 36;

        /* Property page flags */
        public const uint cPF_READONLY = 1;

        /* Hive ids */
        public const uint cHIVEID_LOG_BASE = 1;
        /// <summary>
        /// These hive ids are uint values of the same type as the hiveId parameters of
        /// DtbOpenObjectHive and DtbRemoveObjectHive.
        /// </summary>
        public const uint cHIVEID_AUDIT = 3847;

        /* Schedule years */
        public const uint cSCHEDULE_FIRST_YEAR = 1999;
        /// <summary>
        /// cSCHEDULE_LAST_YEAR equals cSCHEDULE_FIRST_YEAR + cSCHEDULE_YEAR_COUNT - 1. YEAR_COUNT /
        /// YEAR_PER_PID = 20 / 10 = 2, the same value as cPID_SCHEDULE_COUNT.
        /// </summary>
        public const uint cSCHEDULE_YEAR_PER_PID = 10;
        public const uint cSCHEDULE_YEAR_COUNT = 20;
        public const uint cSCHEDULE_LAST_YEAR = 2018;

        /* Rotation types */
        public const uint cROTATE_NONE = 0;
        /// <summary>
        /// The rotation types are plain codes from 0 to 3.
        /// </summary>
        public const uint cROTATE_INCREMENTAL = 1;
        public const uint cROTATE_DIFFERENTIAL = 2;
        public const uint cROTATE_FULL = 3;
        
        /* Alert flags */
        public enum cDTB_ALERT_FLAG
        {
            /// <summary>
            /// These flags form three groups: the response pair (bits 24 and 25), severity (bits 16
            /// to 18) and cAF_OK, cAF_RETRY and cAF_CANCEL (bits 0 to 2). For example,
            /// NEEDS_RESPONSE | ERROR | OK | CANCEL = 16777216 + 262144 + 1 + 4 = 17039365. The
            /// enum is int-based, so masking the uint alertFlags with it needs a cast.
            /// </summary>
            cAF_RESPONSE_AVAILABLE = 1 << 25,  /* Tells engine response is available */
            cAF_NEEDS_RESPONSE = 1 << 24,  /* Alert NEEDS A RESPONSE NOW! */
            cAF_ERROR = 1 << 18,
            cAF_WARNING = 1 << 17,
            cAF_INFO = 1 << 16,
            cAF_CANCEL = 1 << 2,
            cAF_RETRY = 1 << 1,
            cAF_OK = 1 << 0
        }

        /***********************************************************
         * OBJECT flags
         ***********************************************************/

        /* Security flags */
        public enum cDTB_SECURITY_FLAG
        {
            /// <summary>
            /// cSS_ALL_RIGHTS = 127 sets bits 0 to 6, every generic right from ACCESS to
            /// SUPERVISOR. The value 63, used by DEFAULT_RIGHTS and DEFAULT_USER_RIGHTS, drops
            /// SUPERVISOR (64). cSS_DEFAULT_GROUP_RIGHTS = 62 also drops ACCESS (1).
            /// </summary>
            cSS_DEFAULT_GROUP_RIGHTS = 62, /* default parent rights */
            cSS_DEFAULT_USER_RIGHTS = 63,   /* default parent rights */
            cSS_DEFAULT_RIGHTS = 63,
            cSS_ALL_RIGHTS = 127,
            /* Generic flags */
            cSS_GEN_VIEW = 1 << 31,
            cSS_GEN_SUPERVISOR = 1 << 6,
            cSS_GEN_READ = 1 << 5,
            cSS_GEN_WRITE = 1 << 4,
            cSS_GEN_DELETE = 1 << 3,
            cSS_GEN_MODIFY = 1 << 2,
            cSS_GEN_CREATE = 1 << 1,
            cSS_GEN_ACCESS = 1 << 0
        }

        /* Object attributes */
        public enum cDTB_ATTRIB
        {
            cAT_NET = -620756993,
            /// <summary>
            /// cAT_WNT refers forward to cAT_DOS, which C# allows inside an enum. Both therefore
            /// equal 0x37 = 55 = 1 + 2 + 4 + 16 + 32, the union of READONLY, HIDDEN, SYSTEM,
            /// DIRECTORY and ARCHIVED.
            /// </summary>
            cAT_WNT = cAT_DOS,
            cAT_DOS = 0x00000037,
            /// <summary>
            /// 1 &lt;&lt; 31 makes this member negative as an int. The attributes fields of
            /// cDTB_OBJECT and cDTB_PRPGENERIC are uint, so masking them with these members needs
            /// an explicit cast.
            /// </summary>
            cAT_RESERVED12 = 1 << 31,
            cAT_RESERVED11 = 1 << 30,
            cAT_CANT_COMPRESS = 1 << 29,
            cAT_RESERVED10 = 1 << 28,
            cAT_DONT_COMPRESS = 1 << 27,
            cAT_COMPRESSED = 1 << 26,
            cAT_IMM_COMPRESS = 1 << 25,
            cAT_RESERVED9 = 1 << 24,
            cAT_MIG_INHIBIT = 1 << 23,
            cAT_MIGRATED = 1 << 22,
            cAT_RESERVED7 = 1 << 21,
            cAT_COPY_INHIBIT = 1 << 20,
            cAT_RESERVED6 = 1 << 19,
            cAT_DEL_INHIBIT = 1 << 18,
            cAT_REN_INHIBIT = 1 << 17,
            cAT_IMM_PURGE = 1 << 16,
            cAT_WRITE_AUDIT = 1 << 15,
            cAT_READ_AUDIT = 1 << 14,
            cAT_RESERVED5 = 1 << 13,
            cAT_TRANSACTION = 1 << 12,
            cAT_SUBALLOC_INH = 1 << 11,
            /// <summary>
            /// No member uses bit 10; the list steps from cAT_SUBALLOC_INH at bit 11 to
            /// cAT_DIFFERENTIAL at bit 9.
            /// </summary>
            cAT_DIFFERENTIAL = 1 << 9,
            cAT_TEMPORARY = 1 << 8,
            cAT_SHARE = 1 << 7,
            cAT_ENCRYPTED = 1 << 6,
            cAT_ARCHIVED = 1 << 5,
            cAT_DIRECTORY = 1 << 4,
            cAT_EXECUTEONLY = 1 << 3,
            cAT_SYSTEM = 1 << 2,
            cAT_HIDDEN = 1 << 1,
            cAT_READONLY = 1 << 0
        }

        /* Object types || class Ids */
        public enum cDTB_CLASS
        {
            /// <summary>
            /// Class ids are whole values, not bits. The classId fields of cDTB_OBJECT and
            /// cDTB_PRPGENERIC use this enum and marshal as 4-byte ints. DtbFindObject,
            /// DtbAddSimpleObject and DtbGetDisplayPath take class ids as uint, so the enum needs a
            /// cast there.
            /// </summary>
            cOC_MAIL = 1536,
            cOC_MEX2_STG_OBJ = 1315,
            cOC_MEX2_STG = 1314,
            cOC_MEX2_MTA = 1316,
            cOC_MEX2_IS = 1313,
            cOC_MEX2_SRS = 1312,
            cOC_MEX2_KMS = 1305,
            cOC_MEX2_CONTAINER = 1304,
            cOC_MEXC_IS = 1303,
            cOC_MEXC_DS = 1302,
            cOC_MEXC_CONTAINER = 1301,
            cOC_MSQL_INSTANCE = 1322,
            cOC_MSQL_DATABASE = 1300,
            cOC_JOB_VERIFY = 1283,
            cOC_JOB_RESTORE = 1282,
            cOC_JOB_BACKUP = 1281,
            cOC_MEDIA = 1280,
            /// <summary>
            /// Many system classes come as a container and an object one apart, the object being
            /// the container + 1. Examples are 118864 and 118865 here, and the registry container
            /// 131072 with its variants at 131073 to 131075.
            /// </summary>
            cOC_SYS_CONTENT_INDEX_OBJECT = 118865,
            cOC_SYS_CONTENT_INDEX_CONTAINER = 118864,
            cOC_SYS_DHCP_OBJECT = 118849,
            cOC_SYS_DHCP_CONTAINER = 118848,
            cOC_SYS_EVENTLOG_OBJECT = 118833,
            cOC_SYS_EVENTLOG_CONTAINER = 118832,
            cOC_SYS_TERMSERV_OBJECT = 118817,
            cOC_SYS_TERMSERV_CONTAINER = 118816,
            cOC_SYS_RSM_OBJECT = 118801,
            cOC_SYS_RSM_CONTAINER = 118800,
            cOC_SYS_WIN2K_REGISTRY = 131075,
            cOC_SYS_WINNT_REGISTRY = 131074,
            cOC_SYS_WIN9X_REGISTRY = 131073,
            cOC_SYS_REGISTRY_CONTAINER = 131072,
            cOC_SYS_SYSTEM_STATE_CONTAINER = 1023,
            cOC_SYS_COM_OBJECT = 86097,
            cOC_SYS_COM_CONTAINER = 86096,
            cOC_SYS_CLUSTER_OBJECT = 86081,
            cOC_SYS_CLUSTER_CONTAINER = 86080,
            cOC_SYS_CERTSRVR_OBJECT = 86065,
            cOC_SYS_CERTSRVR_CONTAINER = 86064,
            cOC_SYS_SYSVOL_OBJECT = 86049,
            cOC_SYS_SYSVOL_CONTAINER = 86048,
            cOC_SYS_ACTDIR_OBJECT = 86033,
            cOC_SYS_ACTDIR_CONTAINER = 86032,
            cOC_SYS_BOOT_SFP_OBJECT = 65793,
            cOC_SYS_BOOT_SFP_CONTAINER = 65792,
            cOC_REPARSE_FLM = 1072,
            cOC_REPARSE_SIS = 1065,
            cOC_REPARSE_HSM = 1064,
            cOC_REPARSE_POINT = 1063,
            cOC_LINK_TRACKING_OBJECT = 1062,
            cOC_LINK_TRACKING_CONTAINER = 1061,
            /// <summary>
            /// These two names repeat the values of cOC_SYS_TERMSERV_OBJECT and
            /// cOC_SYS_TERMSERV_CONTAINER (118817 and 118816). With duplicate values, Enum.ToString
            /// may return either name. A switch cannot list both names as separate case labels,
            /// because they are the same constant.
            /// </summary>
            cOC_TERMINAL_SERVICE_OBJECT = 118817,
            cOC_TERMINAL_SERVICE_CONTAINER = 118816,
            cOC_REPARSE_MNT = 1054,
            cOC_ENCRYPTED_DIRECTORY = 1053,
            cOC_ENCRYPTED_FILE = 1052,
            cOC_COM_OBJECT = 1051,
            cOC_CERTSRV_OBJECT = 1050,
            cOC_CERTSRV_CONTAINER = 1049,
            cOC_ACTDIR_OBJECT = 1048,
            cOC_ACTDIR_CONTAINER = 1047,
            cOC_NTMS_OBJECT = 1046,
            cOC_NTMS_CONTAINER = 1045,
            cOC_MSQL_CONTAINER = 1044,
            cOC_SMS_OBJECT = 1043,
            cOC_SMS_CONTAINER = 1042,
            cOC_SMS_RESOURCE = 1041,
            cOC_SMS_SERVICE = 1040,
            cOC_SMS_TSA = 1039,
            cOC_DATABASE = 1038,
            cOC_WINNT_REGISTRY = 1037,
            cOC_WIN95_REGISTRY = 1036,
            cOC_NETWARE_NDS_TREE = 1035,
            cOC_NETWARE_NDS_IMAGE = 1034,
            cOC_NETWARE_BINDERY = 1033,
            cOC_BTRIEVE_OBJECT = 1032,
            cOC_BTRIEVE_CONTAINER = 1031,
            cOC_SET_OBJECT = 1030,
            cOC_SET_CONTAINER = 1029,
            cOC_GROUP = 1028,
            cOC_USER = 1027,
            cOC_FILE = 1026,
            cOC_DIRECTORY = 1025,
            cOC_VOLUME = 1024,
            cOC_DRIVER_GUIEXT = 782,
            cOC_DRIVER_CHREXT = 781,
            cOC_DRIVER_SUPPORT = 780,
            cOC_DRIVER_MACHINE = 779,
            cOC_DRIVER_CLASS = 778,
            cOC_DRIVER_EXTENSION = 777,
            cOC_DRIVER_ENCRYPTION = 776,
            cOC_DRIVER_COMPRESSION = 775,
            cOC_DRIVER_SERVICE = 774,
            cOC_DRIVER_LTF = 773,
            cOC_DRIVER_AUTOLOADER = 772,
            cOC_DRIVER_CONTROLLER = 771,
            cOC_DRIVER_DEVICE = 770,
            cOC_DRIVER_TRANSPORT = 769,
            cOC_DRIVER_DATASTREAM = 768,
            cOC_MAIL_CONTAINER = 518,
            cOC_USER_GROUP_CONTAINER = 517,
            cOC_MEDIA_CONTAINER = 516,
            cOC_JOB_CONTAINER = 515,
            cOC_SECURITY_CONTAINER = 514,
            cOC_NETWORK_CONTAINER = 513,
            cOC_HOME_CONTAINER = 512,
            cOC_STORAGE_CONTAINER = 260,
            cOC_STORAGE_OBJECT = 259,
            cOC_VIRTUAL_CONTAINER = 258,
            cOC_VIRTUAL_OBJECT = 257,
            cOC_SYSCONTAINER = 256,
            cOC_JOB = 4,
            cOC_DRIVER_CONTAINER = 3,
            cOC_DRIVER_OBJECT = 2,
            cOC_ROOT_OBJECT = 1
        }

        /* Property ids */
        public enum cDTB_PID
        {
            /// <summary>
            /// Property ids reach DtbGetProperty and DtbPutProperty as a uint propertyId, which is
            /// why the helpers below cast these members.
            /// </summary>
            cPID_DRIVERS = 16777316,
            cPID_COMMTEST = 1090519045,
            cPID_PINGTEST = 1090519044,
            cPID_EQUIV = 1090519051,
            cPID_MEMBERS = 1090519050,
            cPID_GROUPS = 1090519049,
            cPID_RIGHTS = 1090519048,
            cPID_LOGIN_CONTROL = 16777222,
            cPID_TRUSTEE = 1090519047,
            cPID_LOADER_STATUS = 285212726,
            cPID_LOADER_GEOMETRY = 285212721,
            cPID_LOADER_TEST = 1090519067,
            cPID_COMMAND = 16777249,
            cPID_AUDIT = 1090519074,
            cPID_STORAGE = 1090519059,
            cPID_CONNECTIONS = 1090519071,
            cPID_MEDIA_CONTROL = 16777236,
            cPID_DIAGNOSTICS = 1090519042,
            cPID_SCHEDULE_END = 16777262,
            /// <summary>
            /// cPID_SCHEDULE_COUNT is a count (2), not an id. cPID_SCHEDULE shares 16777261 with
            /// cPID_SCHEDULE_START, and cPID_SCHEDULE_END is one above that.
            /// </summary>
            cPID_SCHEDULE_COUNT = 2,
            cPID_SCHEDULE_START = 16777261,
            cPID_SCHEDULE = 16777261,
            cPID_LOGS = 16777219,
            cPID_RST_JOB_OPTIONS = 16777239,
            cPID_VER_JOB_OPTIONS = 16777238,
            cPID_BKP_JOB_OPTIONS = 16777237,
            cPID_SELECTION = 1090519058,
            cPID_ADDRESS = 16777216,
            cPID_GENERIC = 1090519041,
            cPID_NONE = 0
        }

        /* Media wizard types */
        public enum cDTB_WIZTYPE
        {
            /// <summary>
            /// These are plain codes from 0 to 4. DtbSelectBackupWizard takes its wizardType as
            /// uint, so a member needs a cast when passed.
            /// </summary>
            cBKPWIZ_NETWORK = 4,
            cBKPWIZ_ALL_SERVERS = 3,
            cBKPWIZ_ALL_WORKSTATIONS = 2,
            cBKPWIZ_LOCAL = 1,
            cBKPWIZ_NONE = 0
        }

        /* Schedule as flags */
        public enum cDTB_SCHEDULE_AS
        {
            /// <summary>
            /// cST_FORCE is bit 7 (128). It sits above the codes 0 to 7, which fit in bits 0 to 2,
            /// so it can be ORed onto one of them without overlap: cST_WEEKLY | cST_FORCE = 132.
            /// </summary>
            cST_FORCE = 1 << 7,
            cST_RUN_WARNING = 7,
            cST_YEARLY = 6,
            cST_MONTHLY = 5,
            cST_WEEKLY = 4,
            cST_DAILY = 3,
            cST_RUN_FAILED = 2,
            cST_RUN_COMPLETED = 1,
            cST_NONE = 0
        }

        /* Primary Schedules | tape sets  */
        public enum cDTB_SCHEDULE_TYPE
        {
            /// <summary>
            /// The schedule types are plain codes from 0 to 10, declared from highest to lowest.
            /// </summary>
            cSCHEDULE_CUSTOM = 10,
            cSCHEDULE_4 = 9,
            cSCHEDULE_6 = 8,
            cSCHEDULE_10 = 7,
            cSCHEDULE_11 = 6,
            cSCHEDULE_12 = 5,
            cSCHEDULE_GFS_20 = 4,
            cSCHEDULE_GFS_25 = 3,
            cSCHEDULE_GFS_30 = 2,
            cSCHEDULE_MANUAL = 1,
            cSCHEDULE_NONE = 0
        }

        /* View types */
        public enum cDTB_VIEWTYPE
        {
            /// <summary>
            /// The members are not declared in numeric order, and 12 and 13 are unused, so
            /// cVT_DATABASE is 14. The enum goes directly, as an int, to DtbAllocateContext,
            /// DtbSetDefaultFilter and DtbGetViewType.
            /// </summary>
            cVT_SELECT_DEVICE = 9,
            cVT_SELECT_RESTORE = 8,
            cVT_SELECT_VERIFY = 7,
            cVT_SELECT_BACKUP = 6,
            cVT_SECURITY = 10,
            cVT_DEVICE = 5,
            cVT_QUEUE = 11,
            cVT_MEDIA = 4,
            cVT_JOB_RESTORE = 3,
            cVT_JOB_VERIFY = 2,
            cVT_JOB_BACKUP = 1,
            cVT_DATABASE = 14
        }
        
        /* Web Server Error codes */
        public enum cWEB_ERROR
        {
            /// <summary>
            /// These are whole code values, not bits.
            /// </summary>
            WEBERR_FILE_NOT_FOUND = 404,
            WEBERR_BROWSER_SUPPORT = 499,
            WEBERR_HELP_NOT_INSTALLED = 498,
            WEBERR_SERVER_NOT_INSTALLED = 102,
            WEBERR_KERNEL_INITIALIZE = 101,
            WEBERR_KERNEL_INITIALIZE_CRASH = 100
        }
        #endregion
        
        #region Definitions
        
        /// <summary>
        /// Sequential with Pack 1, so declaration order fixes every field's byte position, and the
        /// record is 84 + 256 = 340 bytes. Reordering or resizing a field changes the native layout.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public class cDTB_OBJECT
        {
            /// <summary>
            /// objectId through other2 are twenty 4-byte fields at offsets 0 to 79, so the
            /// single-byte filler that follows lands at offset 80.
            /// </summary>
            public uint objectId;
            public uint nextObjectId;
            public uint prevObjectId;
            public uint childObjectId;
            public uint parentObjectId;
            public uint firstInstanceId;
            /// <summary>
            /// classId is the int-based cDTB_CLASS enum, which still occupies 4 bytes at offset 24.
            /// flags follows at 28 and attributes at 32.
            /// </summary>
            public cDTB_CLASS classId;
            public uint flags;
            public uint attributes;
            public uint instanceCount;
            public uint childInstanceCount;
            /// <summary>
            /// The six time fields sit at offsets 44 to 67, after instanceCount at 36 and
            /// childInstanceCount at 40.
            /// </summary>
            public uint accessTime;
            public uint modifyTime;
            public uint createTime;
            public uint deleteTime;
            public uint backupTime;
            public uint loadedTime;
            /// <summary>
            /// dataSize, at offset 68, is a single uint, so it cannot hold a value above
            /// 4294967295.
            /// </summary>
            public uint dataSize;
            public uint other1;
            public uint other2;
            /// <summary>
            /// U1 keeps filler exactly one byte wide at offset 80.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)] public byte filler;
            /// <summary>
            /// Bytes 81 and 82 are unused. nameSpace sits at 83, so name starts at the 4-byte
            /// boundary 84.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)] public byte[] unused;
            [MarshalAs(UnmanagedType.U1)] public byte nameSpace;
            /// <summary>
            /// name takes 256 bytes from offset 84. With the layout's default Ansi character set,
            /// each character is one byte, and the managed string ends at the first zero byte.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] public string name;
        }

        /// <summary>
        /// Explicit offsets pin each field, so reordering the declarations does not move any field;
        /// only changing a FieldOffset does. The byte sizes come as Lo and Hi pairs at 12 and 16,
        /// 24 and 28, and 36 and 40, each pair followed by its count.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Pack = 1)]
        public class cDTB_JSTINF_SUMMARY
        {
            [FieldOffset(0)] public uint jobStatus;
            [FieldOffset(4)] public uint jobFlags;
            [FieldOffset(8)] public uint flags;
            [FieldOffset(12)] public uint selectedSizeLo;
            [FieldOffset(16)] public uint selectedSizeHi;
            [FieldOffset(20)] public uint selectedCount;
            [FieldOffset(24)] public uint completedSizeLo;
            [FieldOffset(28)] public uint completedSizeHi;
            [FieldOffset(32)] public uint completedCount;
            [FieldOffset(36)] public uint failedSizeLo;
            [FieldOffset(40)] public uint failedSizeHi;
            [FieldOffset(44)] public uint failedCount;
            [FieldOffset(48)] public uint kbPerMinute;
            [FieldOffset(52)] public uint currentObjectId;
            [FieldOffset(56)] public uint jobStartTime;
            [FieldOffset(60)] public uint jobCurrentTime;
            [FieldOffset(64)] public uint jobEndTime;
            [FieldOffset(68)] public uint activeStreams;
            [FieldOffset(72)] public uint passNumber;
            [FieldOffset(76)] public uint numberPasses;
            [FieldOffset(80)] public uint passType;
        }

        [StructLayout(LayoutKind.Explicit, Pack = 1)]
        public class cDTB_JSTINF_DEVICE
        {
            /// <summary>
            /// The device block differs from the summary after its first three fields: kbPerMinute
            /// sits at offset 12, where the summary has selectedSizeLo, and no size pairs follow.
            /// </summary>
            [FieldOffset(0)] public uint jobStatus;
            [FieldOffset(4)] public uint jobFlags;
            [FieldOffset(8)] public uint flags;
            [FieldOffset(12)] public uint kbPerMinute;
            [FieldOffset(16)] public uint currentObjectId;
            [FieldOffset(20)] public uint alertCode;
            [FieldOffset(24)] public uint maxStreams;
            [FieldOffset(28)] public uint activeStreams;
            [FieldOffset(32)] public uint elementIdLoaded;
        }

        /// <summary>
        /// The media block repeats the summary's layout field for field from offset 0 through
        /// currentObjectId at 52, and it stops before jobStartTime.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Pack = 1)]
        public class cDTB_JSTINF_MEDIA
        {
            [FieldOffset(0)] public uint jobStatus;
            [FieldOffset(4)] public uint jobFlags;
            [FieldOffset(8)] public uint flags;
            [FieldOffset(12)] public uint selectedSizeLo;
            [FieldOffset(16)] public uint selectedSizeHi;
            [FieldOffset(20)] public uint selectedCount;
            [FieldOffset(24)] public uint completedSizeLo;
            [FieldOffset(28)] public uint completedSizeHi;
            [FieldOffset(32)] public uint completedCount;
            [FieldOffset(36)] public uint failedSizeLo;
            [FieldOffset(40)] public uint failedSizeHi;
            [FieldOffset(44)] public uint failedCount;
            [FieldOffset(48)] public uint kbPerMinute;
            [FieldOffset(52)] public uint currentObjectId;
        }

        [StructLayout(LayoutKind.Explicit, Pack = 1)]
        public class cDTB_JSTINF_STREAM
        {
            [FieldOffset(0)] public uint jobStatus;
            [FieldOffset(4)] public uint jobFlags;
            [FieldOffset(8)] public uint flags;
            [FieldOffset(12)] public uint selectedSizeLo;
            [FieldOffset(16)] public uint selectedSizeHi;
            [FieldOffset(20)] public uint selectedCount;
            [FieldOffset(24)] public uint completedSizeLo;
            [FieldOffset(28)] public uint completedSizeHi;
            [FieldOffset(32)] public uint completedCount;
            [FieldOffset(36)] public uint failedSizeLo;
            [FieldOffset(40)] public uint failedSizeHi;
            [FieldOffset(44)] public uint failedCount;
            /// <summary>
            /// Stream matches media through failedCount at 44, then puts currentObjectId at 48,
            /// where media has kbPerMinute. The two blocks are both 56 bytes but are not
            /// interchangeable.
            /// </summary>
            [FieldOffset(48)] public uint currentObjectId;
            [FieldOffset(52)] public uint currentDeviceObjectId;
        }

        /// <summary>
        /// The four blocks lie end to end with no gaps. Summary ends at 80 + 4 = 84. Device is 32 +
        /// 4 = 36 bytes, so media starts at 84 + 36 = 120. Media is 52 + 4 = 56 bytes, so stream
        /// starts at 120 + 56 = 176. Growing any block moves every block after it.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public class cDTB_JSTINF
        {
            public cDTB_JSTINF_SUMMARY summary;
            public cDTB_JSTINF_DEVICE device;
            public cDTB_JSTINF_MEDIA media;
            public cDTB_JSTINF_STREAM stream;
        }

        /// <summary>
        /// Five 4-byte fields fill offsets 0 to 19, other takes 252 bytes from 20 to 271, and
        /// alertTime sits at 272, for 276 bytes in all.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public class cDTB_ALERT
        {
            public uint alertCode;
            /// <summary>
            /// alertFlags is a uint, while the cDTB_ALERT_FLAG members are ints, so a cast is
            /// needed to mask one with the other.
            /// </summary>
            public uint alertFlags;
            public uint objectId1;
            public uint objectId2;
            public uint objectId3;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 252)] public byte[] other;
            public uint alertTime;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public class cDTB_PRPGENERIC
        {
            public cDTB_CLASS classId;
            public uint effectiveRights;
            public uint attributes;
            public uint flags;
            public uint backupTime;
            public uint createTime;
            public uint deleteTime;
            public uint modifyTime;
            public uint accessTime;
            public uint dataSize;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)] public string className;
            /// <summary>
            /// With Pack 1 no padding is inserted, so name starts at the odd offset 73, directly
            /// after className's 33 bytes at 40.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] public string name;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public class cDTB_PRPADDRESS
        {
            public uint xptType;
            /// <summary>
            /// Svc.XPTADDR marshals as 20 bytes, from 4 to 24, so uniqueId starts at 24, for a total
            /// of 24 + 64 = 88.
            /// </summary>
            [MarshalAs(UnmanagedType.Struct)] public Svc.XPTADDR address;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)] public byte[] uniqueId;
        }

        /// <summary>
        /// Offsets: numberPasses to jobOptions fill 0 to 15, then the two 16-entry id arrays take
        /// 16 to 79 and 80 to 143. Three uints follow from 144 to 155, then autoFormatName from 156
        /// to 411 and autoFormatPassword from 412 to 459. This leaves compType at 460 and encrType
        /// at 464.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public class cDTB_PRPJOBOPTIONS
        {
            public uint numberPasses;
            public uint passDelay;
            public uint openMode;
            public uint jobOptions;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)] public uint[] mediaObjectId;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)] public uint[] deviceObjectId;
            public uint minimumInstances;
            public uint daysSinceLastAccess;
            public uint autoFormatParentFolder;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] public string autoFormatName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 48)] public string autoFormatPassword;
            public uint compType;
            public uint encrType;
        }

        [Serializable]
        [StructLayout(LayoutKind.Explicit, Pack = 1)]
        public class cDTB_PRPLOGS
        {
            /// <summary>
            /// A single field at offset 0 makes this explicit layout equivalent to a sequential
            /// one: 64 uints back to back.
            /// </summary>
            [FieldOffset(0), MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)] public uint[] time;
        }

        [StructLayout(LayoutKind.Explicit, Pack = 1)]
        public class cDTB_PRPMEDIACONTROL
        {
            /// <summary>
            /// All the uint offsets are multiples of 4 from 0 to 60, so this explicit layout
            /// matches what sequential packing would give.
            /// </summary>
            [FieldOffset(0)] public uint firstFormatTime;
            [FieldOffset(4)] public uint lastFormatTime;
            [FieldOffset(8)] public uint lastWriteTime;
            [FieldOffset(12)] public uint lastReadTime;
            [FieldOffset(16)] public uint mBytesRead;
            [FieldOffset(20)] public uint mBytesWritten;
            [FieldOffset(24)] public uint countRead;
            [FieldOffset(28)] public uint countWritten;
            [FieldOffset(32)] public uint expireTime;
            [FieldOffset(36)] public uint expireCount;
            [FieldOffset(40)] public uint numberSessions;
            [FieldOffset(44)] public uint currentKBytes;
            [FieldOffset(48)] public uint logicalFormatType;
            [FieldOffset(52)] public uint mediaClass;
            [FieldOffset(56)] public uint flags;
            [FieldOffset(60)] public uint mediaIdentifier;
            [FieldOffset(64), MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)] public string volumeTag;
        }

        [Serializable]
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public class cDTB_PRPSET
        {
            /// <summary>
            /// objectId fills offsets 0 to 499, and otherInfo fills 500 to 999.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 125)] public uint[] objectId;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 125)] public uint[] otherInfo;
        }

        [Serializable]
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public class cDTB_PRPLOGONCONTROL
        {
            /// <summary>
            /// The thirteen uints from accountDisabled to passwordExpirationDate fill offsets 0 to
            /// 51. limitToNodeObjectId takes 52 to 115 and remainingGraceLogins 116 to 119, which
            /// places password at 120.
            /// </summary>
            public uint accountDisabled;
            public uint accountHasExpirationDate;
            public uint allowUserToChangePassword;
            public uint requirePassword;
            public uint limitGraceLogins;
            public uint graceLoginsAllowed;
            public uint forcePeriodicPasswordChange;
            public uint requireUniquePasswords;
            public uint numberOfConcurrentConnections;
            public uint minimumPasswordLength;
            public uint daysBetweenPasswordChange;
            public uint accountExpirationDate;
            public uint passwordExpirationDate;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)] public uint[] limitToNodeObjectId;
            public uint remainingGraceLogins;
            /// <summary>
            /// 48 bytes from 120 to 168, where oldPassword starts and runs 768 bytes (16 of 48) to
            /// 936, the size both logon control helpers pass.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 48)] public string password;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 768)] public string oldPassword;
        }

        [Serializable]
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public class cDTB_PRPSCHEDULE
        {
            /// <summary>
            /// Four uints fill offsets 0 to 15. tapeSets and nextSets are four ushorts (8 bytes)
            /// each, at 16 and 24. tapeType takes four bytes at 32, and the four single bytes
            /// occupy 36 to 39. That puts info at 40, and its 3840 bytes end the record at 3880.
            /// </summary>
            public uint scheduleType;
            public uint lastRunTime;
            public uint startTime;
            public uint executorObjectId;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)] public ushort[] tapeSets;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)] public ushort[] nextSets;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)] public byte[] tapeType;
            public byte endOfWeekDay;
            public byte dayOfWeekMask;
            public byte isBackup;
            /// <summary>
            /// filler is the byte at offset 39 that brings info to offset 40; removing it would
            /// shift info down by one byte.
            /// </summary>
            public byte filler;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3840)] public byte[] info;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public class cDTB_FILTER
        {
            /// <summary>
            /// classFilter takes 64 bytes. The 29 uints from browseMode to nameMode fill 64 to 179.
            /// includeName and excludeName take 256 bytes each, starting at 180 and 436.
            /// mediaObjectId's 32 entries fill 692 to 819, for 820 bytes in all. No call here
            /// passes a size for this record.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)] public uint[] classFilter;
            public uint browseMode;
            public uint flagsRequired;
            public uint flagsNotAllowed;
            /// <summary>
            /// Each mode field is followed by its lower and upper bound. That is the same mode,
            /// begin, end shape that DtbFormatFilterDate, DtbFormatFilterSize and
            /// DtbFormatFilterInstances take as arguments.
            /// </summary>
            public uint backupMode;
            public uint backupTimeOnOrAfter;
            public uint backupTimeOnOrBefore;
            public uint modifyMode;
            public uint modifyTimeOnOrAfter;
            public uint modifyTimeOnOrBefore;
            public uint createMode;
            public uint createTimeOnOrAfter;
            public uint createTimeOnOrBefore;
            public uint deleteMode;
            public uint deleteTimeOnOrAfter;
            public uint deleteTimeOnOrBefore;
            public uint accessMode;
            public uint accessTimeOnOrAfter;
            public uint accessTimeOnOrBefore;
            public uint sizeMode;
            public uint minSize;
            public uint maxSize;
            public uint instanceMode;
            public uint minInstances;
            public uint maxInstances;
            public uint attribRequired;
            /// <summary>
            /// Both the flags and the attribute pairs are uint, so cDTB_ATTRIB members need casts
            /// when stored here.
            /// </summary>
            public uint attribNotAllowed;
            public uint allowParents;
            public uint allowChildren;
            public uint nameMode;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] public string includeName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] public string excludeName;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)] public uint[] mediaObjectId;
        }
        #endregion Definitions
        
        #region Functions

        /// <summary>Logs the client into the server and returns the
        /// license information.
        /// 
        /// Parameters:
        /// hConn, connection handle from DtbAllocateConnection
        /// username, user name
        /// password, password
        /// reserveLog, set to true if to reserver log for user
        /// pLicenseFlags pointer to unsigned integer to receive license flags
        /// pExpireDateTime pointer to unsigned integer to receive expiration date</summary>
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbLogin(uint hConn, [MarshalAs(UnmanagedType.LPStr)] string userName, [MarshalAs(UnmanagedType.LPStr)] string password, byte reserveLog, ref uint pLicenseFlags, ref uint pExpireDateTime);
        /// <summary>
        /// Every import returns a uint result and uses CharSet.Ansi, so strings without an explicit
        /// MarshalAs also travel as single-byte strings. DtbLogout acts on the same connection
        /// handle that DtbLogin took. DtbLogin passes reserveLog as one byte, so true is sent as 1.
        /// </summary>
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbLogout(uint hConn);
        /// <summary>
        /// DtbChangePassword takes a context handle, not the connection handle that DtbLogin and
        /// DtbLogout use.
        /// </summary>
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbChangePassword(uint hContext, [MarshalAs(UnmanagedType.LPStr)] string userName, [MarshalAs(UnmanagedType.LPStr)] string oldPassword, [MarshalAs(UnmanagedType.LPStr)] string newPassword);
        /// <summary>
        /// SvcDelay takes a single uint named ms and is imported from the same library.
        /// </summary>
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint SvcDelay(uint ms);
        
        /// <summary> Perform operations on objects </summary>
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbRunObject(uint hContext, uint objectId, uint options);
        /// <summary>
        /// DtbRunObject, DtbStopObject, DtbUnloadObject, DtbResetObject and DtbDeleteObject take an
        /// options word; DtbPauseObject and DtbContinueObject take none. All of them act on one
        /// objectId within a context.
        /// </summary>
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbPauseObject(uint hContext, uint objectId);
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbContinueObject(uint hContext, uint objectId);
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbStopObject(uint hContext, uint objectId, uint options);
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbUnloadObject(uint hContext, uint objectId, uint options);
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbResetObject(uint hContext, uint objectId, uint options);
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbDeleteObject(uint hContext, uint objectId, uint options);
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbRenameObject(uint hContext, uint objectId, uint options, [MarshalAs(UnmanagedType.LPStr)] string name);
        /// <summary>
        /// Here and in DtbCopyObject, parentObjectId comes before objectId. Both are uint, so
        /// swapping the two arguments still compiles.
        /// </summary>
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbMoveObject(uint hContext, uint parentObjectId, uint objectId, uint options);
        /// <summary>
        /// The id of the new copy comes back through NewObjectId, the last argument, passed by ref.
        /// </summary>
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbCopyObject(uint hContext, uint parentObjectId, uint objectId, uint options, ref uint NewObjectId);
        /// <summary>
        /// This overload takes managed arrays of cDTB_PID and uint, both marked [Out], and passes
        /// the count by ref in pCount. The cDTB_PID entries marshal as 4-byte ints. The overload
        /// below takes ref uint values in place of the arrays, and the compiler picks between the
        /// two by argument types.
        /// </summary>
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbGetPropertyPages(uint hContext, uint objectId, ref uint pCount, [Out][MarshalAs(UnmanagedType.LPArray, SizeConst = 16, SizeParamIndex = 0)] cDTB_PID[] propertyPages, [Out][MarshalAs(UnmanagedType.LPArray, SizeConst = 16, SizeParamIndex = 0)] uint[] pageFlags);
        /// <summary>Helper function for calling DtbGetPropertyPages directly with
        /// an array of cDTB_PIDs and an array of uints to receive the flags.</summary>
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbGetPropertyPages(uint hContext, uint objectId, ref uint count, ref uint propertyPages, ref uint propertyFlags);

        /// <summary>Status operations</summary>
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbGetJobStatus(uint hStatus, uint focusType, uint focusObjectId, [Out][MarshalAs(UnmanagedType.LPStruct)] cDTB_JSTINF status);

        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbGetJobStatusText(uint jobStatus, ref string message);

        /// <summary>
        /// DtbOpenJobStatus turns a job objectId into the hStatus handle that DtbGetJobStatus
        /// reads. It must therefore be called before any status read.
        /// </summary>
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbOpenJobStatus(uint hContext, uint objectId, ref uint hStatus);

        /// <summary>
        /// DtbCloseJobStatus takes only the status handle, not the context it was opened from.
        /// </summary>
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbCloseJobStatus(uint hStatus);

        /// <summary>Device control</summary>
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DcsAllocateDevice(uint hContext, uint objectId, ref uint phDevice);
        /// <summary>
        /// DcsAllocateDevice yields phDevice from a context and a device objectId. Every Dcs call
        /// below takes only that hDevice, and DcsReleaseDevice ends its use.
        /// </summary>
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DcsReleaseDevice(uint hDevice);
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DcsRewind(uint hDevice);
        /// <summary>
        /// mediaName and mediaPassword are StringBuilders, which marshal as in/out Ansi buffers
        /// sized by their Capacity. The new media's object id comes back through mediaObjectId.
        /// </summary>
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DcsFormat(uint hDevice, uint mediaLtfType, uint mediaParentId, System.Text.StringBuilder mediaName, System.Text.StringBuilder mediaPassword, ref uint mediaObjectId);
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DcsErase(uint hDevice);
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DcsEraseSecurity(uint hDevice, uint options);
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DcsEject(uint hDevice);
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DcsRetension(uint hDevice);
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DcsReset(uint hDevice);
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DcsCleanDevice(uint hDevice);
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DcsEjectMagazine(uint hDevice);
        /// <summary>
        /// needsCleaning is passed by value, not by ref, so nothing returns through it; the only
        /// output is the uint result.
        /// </summary>
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DcsNeedsCleaning(uint hDevice, uint needsCleaning);
        /// <summary>
        /// The media object id returns by ref, and the name is written into the StringBuilder,
        /// whose Capacity must be large enough to hold it.
        /// </summary>
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DcsGetMediaInfo(uint hDevice, uint elementId, ref uint mediaObjectId, System.Text.StringBuilder mediaName);
        /// <summary>
        /// objectId and hiveId are both passed by ref, so each can carry a value in and out.
        /// </summary>
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbOpenMediaRequirements(uint hContext, uint options, ref uint objectId, ref uint hiveId);
        /// <summary>
        /// The loader's id is written to loaderObjectID.
        /// </summary>
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbGetLoaderObjectId(uint hContext, uint objectId, ref uint loaderObjectID);

        /// <summary>Context operations</summary>
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbAllocateContext(uint hConn, cDTB_VIEWTYPE viewType, uint options, ref uint phContext);
        /// <summary>
        /// DtbAllocateContext binds a new context to a cDTB_VIEWTYPE on a connection handle.
        /// DtbReleaseContext frees the context.
        /// </summary>
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbReleaseContext(uint hContext);
        
        /// <summary>Object data operations
        /// hContext, database context
        /// objectId, get this object
        /// options, how to get the object
        /// pObject, pointer to where to return object data</summary>
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbGetObject(uint hContext, uint objectId, uint options, [Out][MarshalAs(UnmanagedType.LPStruct)] cDTB_OBJECT @object);
        /// <summary>
        /// DtbGetObject and the four navigation calls share one shape: a starting objectId, an
        /// options word of cGETOPTION bits, and a caller-created cDTB_OBJECT. The call fills that
        /// object as [Out], and because cDTB_OBJECT is a class, the same instance receives the
        /// copied-back data.
        /// </summary>
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbGetNextObject(uint hContext, uint objectId, uint options, [Out][MarshalAs(UnmanagedType.LPStruct)] cDTB_OBJECT @object);
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbGetPrevObject(uint hContext, uint objectId, uint options, [Out][MarshalAs(UnmanagedType.LPStruct)] cDTB_OBJECT @object);
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbGetChildObject(uint hContext, uint objectId, uint options, [Out][MarshalAs(UnmanagedType.LPStruct)] cDTB_OBJECT @object);
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbGetParentObject(uint hContext, uint objectId, uint options, [Out][MarshalAs(UnmanagedType.LPStruct)] cDTB_OBJECT @object);
        
        /// <summary>Find objects
        /// hContext, database context
        /// parentObjectId, parent object to search in
        /// classId, class to search for
        /// searchName, name to search for
        /// options, find options
        /// pObjectId, pointer to return found objectId</summary>
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbFindObject(uint hContext, uint parentObjectId, uint classId, [MarshalAs(UnmanagedType.LPStr)] string searchName, uint options, ref uint objectId);

        /// <summary>Add a simple object of the given class and name
        /// below a parent object and return its objectId</summary>
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbAddSimpleObject(uint hContext, uint parentObjectId, uint options, uint classId, [MarshalAs(UnmanagedType.LPStr)] string name, ref uint objectId);
        
        /// <summary>Selection operations</summary>
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbGetWizardMask(string zoneName, ref uint mask);
        /// <summary>
        /// DtbSelectBackupWizard takes both a context and the hSelectContext produced by
        /// DtbOpenJob, so the job must be open before this call.
        /// </summary>
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbSelectBackupWizard(uint hContext, uint hSelectContext, uint jobObjectId, uint wizardType);
        /// <summary>
        /// DtbOpenJob yields hSelectContext, and DtbSaveJob and DtbCloseJob take only that handle.
        /// </summary>
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbOpenJob(uint hContext, uint jobObjectId, ref uint hSelectContext);
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbSaveJob(uint hSelectContext);
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbCloseJob(uint hSelectContext);
        /// <summary>
        /// DtbSelectObject takes an instanceDate in addition to the objectId, while
        /// DtbDeselectObject takes only the objectId.
        /// </summary>
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbSelectObject(uint hContext, uint objectId, uint instanceDate);
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbDeselectObject(uint hContext, uint objectId);
        /// <summary>
        /// isSelected is returned as a uint here, whereas DtbIsObjectLocked returns a ref bool.
        /// </summary>
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbIsObjectSelected(uint hContext, uint objectId, ref uint isSelected);
        
        /// <summary>Formatting functions (Obtain human readable text)</summary>
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbGetRightsString(uint rights, System.Text.StringBuilder pRights);
        /// <summary>
        /// The attribute mask is a uint, so cDTB_ATTRIB members need a cast. The text is written
        /// into the StringBuilder, whose Capacity must be large enough.
        /// </summary>
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbGetAttributeString(uint attrib, System.Text.StringBuilder pAttrib);
        /// <summary>
        /// rootClassId is a uint class id, for example (uint)cDTB_CLASS.cOC_VOLUME = 1024. The path
        /// text goes into the StringBuilder.
        /// </summary>
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbGetDisplayPath(uint hContext, uint objectId, uint rootClassId, uint options, System.Text.StringBuilder path);

        /// <summary>DTB lock stuff</summary>
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbLockObject(uint hContext, uint objectId);
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbUnlockObject(uint hContext, uint objectId);
        /// <summary>
        /// A ref bool uses the default 4-byte Win32 BOOL marshaling, unlike the single byte that
        /// DtbLogin takes for reserveLog.
        /// </summary>
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbIsObjectLocked(uint hContext, uint objectId, ref bool isLocked);

        /// <summary>Effective rights</summary>
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbGetEffectiveRights(uint hContext, uint objectId, ref uint rights);
        
        /// <summary>Alerts</summary>
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbIsAlertPending(uint hConn);
        /// <summary>
        /// The alert calls use the connection handle, except DtbFormatAlert, which takes a context.
        /// DtbGetAlertRequest fills the caller's cDTB_ALERT for the given hAlert.
        /// </summary>
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbGetAlertRequest(uint hConn, uint hAlert, [Out][MarshalAs(UnmanagedType.LPStruct)] cDTB_ALERT alert);
        /// <summary>
        /// [In][Out] sends the alert's current contents and copies any native changes back into the
        /// same instance, unlike the [Out]-only get call. The text is written to output.
        /// </summary>
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbFormatAlert(uint hContext, [In][Out][MarshalAs(UnmanagedType.LPStruct)] cDTB_ALERT alert, System.Text.StringBuilder output);
        /// <summary>
        /// The reply is sent for the alert named by hAlert, with otherInfo passed by ref.
        /// </summary>
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbSendAlertResponseWithInfo(uint hConn, uint hAlert, uint response, ref uint otherInfo);
        
        /// <summary>Properties APIs</summary>
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbGetProperty(uint hContext, uint objectId, uint propertyId, uint size, [Out][MarshalAs(UnmanagedType.LPStruct)] cDTB_PRPSCHEDULE property);
        /// <summary>
        /// The overloads differ only in their record class, so the compiler picks one by the
        /// argument's type. size must be the record's byte length, which the helpers at the end
        /// supply.
        /// </summary>
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbGetProperty(uint hContext, uint objectId, uint propertyId, uint size, [Out][MarshalAs(UnmanagedType.LPStruct)] cDTB_PRPLOGONCONTROL property);
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbGetProperty(uint hContext, uint objectId, uint propertyId, uint size, [Out][MarshalAs(UnmanagedType.LPStruct)] cDTB_PRPSET property);
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbGetProperty(uint hContext, uint objectId, uint propertyId, uint size, [Out][MarshalAs(UnmanagedType.LPStruct)] cDTB_PRPMEDIACONTROL property);
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbGetProperty(uint hContext, uint objectId, uint propertyId, uint size, [Out][MarshalAs(UnmanagedType.LPStruct)] cDTB_PRPLOGS property);
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbGetProperty(uint hContext, uint objectId, uint propertyId, uint size, [Out][MarshalAs(UnmanagedType.LPStruct)] cDTB_PRPJOBOPTIONS property);
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbGetProperty(uint hContext, uint objectId, uint propertyId, uint size, [Out][MarshalAs(UnmanagedType.LPStruct)] cDTB_PRPADDRESS property);
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbGetProperty(uint hContext, uint objectId, uint propertyId, uint size, [Out][MarshalAs(UnmanagedType.LPStruct)] cDTB_PRPGENERIC property);
        
        /// <summary>
        /// The put overloads mark the record [In], so native code reads it but changes are not
        /// copied back. The media control and address records have get overloads only.
        /// </summary>
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbPutProperty(uint hContext, uint objectId, uint propertyId, uint size, [In][MarshalAs(UnmanagedType.LPStruct)] cDTB_PRPSCHEDULE property);
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbPutProperty(uint hContext, uint objectId, uint propertyId, uint size, [In][MarshalAs(UnmanagedType.LPStruct)] cDTB_PRPLOGONCONTROL property);
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbPutProperty(uint hContext, uint objectId, uint propertyId, uint size, [In][MarshalAs(UnmanagedType.LPStruct)] cDTB_PRPSET property);
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbPutProperty(uint hContext, uint objectId, uint propertyId, uint size, [In][MarshalAs(UnmanagedType.LPStruct)] cDTB_PRPLOGS property);
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbPutProperty(uint hContext, uint objectId, uint propertyId, uint size, [In][MarshalAs(UnmanagedType.LPStruct)] cDTB_PRPJOBOPTIONS property);
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbPutProperty(uint hContext, uint objectId, uint propertyId, uint size, [In][MarshalAs(UnmanagedType.LPStruct)] cDTB_PRPGENERIC property);

        /// <summary>Object level context functions</summary>
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbAllocateConnection(uint m_hContext, uint hostObjectId, [MarshalAs(UnmanagedType.LPStr)] string Message, uint Options, ref uint hConn);
        /// <summary>
        /// DtbAllocateConnection opens hConn from a context and a hostObjectId, along with a
        /// message and options. DtbReleaseConnection frees it.
        /// </summary>
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbReleaseConnection(uint hConn);
        /// <summary>
        /// The host object id comes back through the last ref argument. It is the same kind of
        /// value that DtbAllocateConnection takes as hostObjectId.
        /// </summary>
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbGetHostObjectId(uint m_hContext, uint m_objectId, ref uint hostObjectId);
        /// <summary>
        /// y, m and d are separate uints, and the hive id comes back through hiveId.
        /// </summary>
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbGetDayLogHiveId(uint hContext, uint objectId, uint y, uint m, uint d, ref uint hiveId);


        #region Hive Update
        // 1) size
        /// <summary>Hive catalog functions</summary>
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbGetObjectHiveSize(uint hContext, uint objectId, uint hHive, ref uint size);
        // 2) open
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbOpenObjectHive(uint hContext, uint objectId, uint hiveId, uint createFlag, ref uint hHive);
        // 3) read as many times as required into provided buffer.  "offset" uses same units as returned by DtbGetObjectHiveSize.  "size" indicates number of bytes to read, and returns actual bytes read.
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbReadObjectHive(uint hContext, uint hHive, uint offset, ref uint size, System.Text.StringBuilder buffer);
        // 4) close
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbCloseObjectHive(uint hContext, uint objectId, uint hHive);
        // 5) remove
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbRemoveObjectHive(uint hContext, uint objectId, uint hiveId);

        #endregion Hive Update

        /// <summary>View operations</summary>
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbGetViewFilter(uint hContext, [Out][MarshalAs(UnmanagedType.LPStruct)] cDTB_FILTER filter);
        /// <summary>
        /// These three format calls each render one mode and bound pair from cDTB_FILTER as text
        /// into outputString.
        /// </summary>
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbFormatFilterDate(uint mode, uint begin, uint end, System.Text.StringBuilder outputString);
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbFormatFilterSize(uint mode, uint smallest, uint largest, System.Text.StringBuilder outputString);
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbFormatFilterInstances(uint mode, uint minCount, uint maxCount, System.Text.StringBuilder outputString);
        /// <summary>
        /// filter is marked [Out], so this call writes into the caller's cDTB_FILTER according to
        /// viewType.
        /// </summary>
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbSetDefaultFilter(cDTB_VIEWTYPE viewType, [Out][MarshalAs(UnmanagedType.LPStruct)] cDTB_FILTER filter);
        /// <summary>
        /// filter carries no direction attribute, so as a class parameter it is marshaled in only,
        /// and native changes are not copied back.
        /// </summary>
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbSetViewFilter(uint hContext, cDTB_FILTER filter);
        /// <summary>
        /// The ref enum marshals as a 4-byte int.
        /// </summary>
        [DllImport("nnwinsup.dll", CharSet = CharSet.Ansi)]
        public static extern uint DtbGetViewType(uint hContext, ref cDTB_VIEWTYPE viewType);
        #endregion Functions
		#region helpers
        /// <summary>Bit shifting helper macro</summary>
        public static uint cBIT(uint x)
        {
            // The shift count is cast to int, and C# uses only the low five bits of the count for
            // a uint shift. So cBIT(5) = 32, the value of cOF_FINALIZE, but cBIT(32) = 1 and
            // cBIT(33) = 2.
            return 1U << (int)x;
        }
        /// <summary>Return a property of type cDTB_PRPSCHEDULE.
        /// Sample use: cDTB_PRPSCHEDULE property;
        /// Dtb.DtbGetProperty(hContext, objectId, propertyId, property);
        /// The result is available in property.</summary>
        public static uint DtbGetProperty(uint hContext, uint objectId, uint propertyId, cDTB_PRPSCHEDULE property)
        {
            // Passing five arguments, with an explicit size, makes this call bind to the extern
            // overload rather than to this helper. 3880 is the 40 header bytes of cDTB_PRPSCHEDULE
            // plus its 3840-byte info.
            return Dtb.DtbGetProperty(hContext, objectId, propertyId, 3880, property);
        }
        /// <summary>Return a property of type cDTB_PRPLOGONCONTROL.
        /// Sample use: cDTB_PRPLOGONCONTROL property;
        /// Dtb.DtbGetProperty(hContext, objectId, propertyId, property);
        /// The result is available in property.</summary>
        public static uint DtbGetProperty(uint hContext, uint objectId, uint propertyId, cDTB_PRPLOGONCONTROL property)
        {
            // The schedule, logon control and set helpers leave propertyId to the caller. The
            // media control, logs, job options, address and generic helpers fix it.
            return Dtb.DtbGetProperty(hContext, objectId, propertyId, 936, property);
        }
        /// <summary>Return a property of type cDTB_PRPSET.
        /// Sample use: cDTB_PRPSET property;
        /// Dtb.DtbGetProperty(hContext, objectId, propertyId, property);
        /// The result is available in property.</summary>
        public static uint DtbGetProperty(uint hContext, uint objectId, uint propertyId, cDTB_PRPSET property)
        {
            // 1000 = (125 + 125) × 4, covering both uint arrays of cDTB_PRPSET.
            return Dtb.DtbGetProperty(hContext, objectId, propertyId, 1000, property);
        }
        /// <summary>Return a property of type cDTB_PRPMEDIACONTROL.
        /// Sample use: cDTB_PRPMEDIACONTROL property;
        /// Dtb.DtbGetProperty(hContext, objectId, property);
        /// The result is available in property.
        /// This PID always uses the value cDTB_PID.cPID_MEDIA_CONTROL</summary>
        public static uint DtbGetProperty(uint hContext, uint objectId, cDTB_PRPMEDIACONTROL property)
        {
            // 128 is volumeTag at 64 plus its 64 bytes.
            return Dtb.DtbGetProperty(hContext, objectId, (uint)cDTB_PID.cPID_MEDIA_CONTROL, 128, property);
        }
        /// <summary>Return a property of type cDTB_PRPLOGS.
        /// Sample use: cDTB_PRPLOGS property;
        /// Dtb.DtbGetProperty(hContext, objectId, property);
        /// The result is available in property.
        /// This PID always uses the value cDTB_PID.cPID_LOGS</summary>
        public static uint DtbGetProperty(uint hContext, uint objectId, cDTB_PRPLOGS property)
        {
            // 256 bytes is 64 uint entries of 4 bytes each, matching cMAX_LOGS.
            return Dtb.DtbGetProperty(hContext, objectId, (uint)cDTB_PID.cPID_LOGS, 256, property);
        }
        /// <summary>Return a property of type cDTB_PRPJOBOPTIONS.
        /// Sample use: cDTB_PRPJOBOPTIONS property;
        /// Dtb.DtbGetProperty(hContext, objectId, property);
        /// The result is available in property.
        /// This PID always uses the value cDTB_PID.cPID_BKP_JOB_OPTIONS</summary>
        public static uint DtbGetProperty(uint hContext, uint objectId, cDTB_PRPJOBOPTIONS property)
        {
            // 468 is encrType at 464 plus its 4 bytes.
            return Dtb.DtbGetProperty(hContext, objectId, (uint)cDTB_PID.cPID_BKP_JOB_OPTIONS, 468, property);
        }
        /// <summary>Return a property of type cDTB_PRPADDRESS.
        /// Sample use: cDTB_PRPADDRESS property;
        /// Dtb.DtbGetProperty(hContext, objectId, property);
        /// The result is available in property.
        /// This PID always uses the value cDTB_PID.cPID_ADDRESS</summary>
        public static uint DtbGetProperty(uint hContext, uint objectId, cDTB_PRPADDRESS property)
        {
            // 88 is uniqueId at 24 plus its 64 bytes.
            return Dtb.DtbGetProperty(hContext, objectId, (uint)cDTB_PID.cPID_ADDRESS, 88, property);
        }
        /// <summary>Return a property of type cDTB_PRPGENERIC.
        /// Sample use: cDTB_PRPGENERIC property;
        /// Dtb.DtbGetProperty(hContext, objectId, property);
        /// The result is available in property.
        /// This PID always uses the value cDTB_PID.cPID_GENERIC</summary>
        public static uint DtbGetProperty(uint hContext, uint objectId, cDTB_PRPGENERIC property)
        {
            // The record is sequential with Pack 1. Ten 4-byte fields make 40 bytes, then
            // className adds 33 and name 256: 40 + 33 + 256 = 329.
            return Dtb.DtbGetProperty(hContext, objectId, (uint)cDTB_PID.cPID_GENERIC, 329, property);
        }
        /// <summary>Write a property of type cDTB_PRPSCHEDULE. </summary>
        public static uint DtbPutProperty(uint hContext, uint objectId, uint propertyId, cDTB_PRPSCHEDULE property)
        {
            // The schedule get and put helpers both pass 3880, so both must change if
            // cDTB_PRPSCHEDULE changes size.
            return Dtb.DtbPutProperty(hContext, objectId, propertyId, 3880, property);
        }
        /// <summary>Write a property of type cDTB_PRPLOGONCONTROL. </summary>
        public static uint DtbPutProperty(uint hContext, uint objectId, uint propertyId, cDTB_PRPLOGONCONTROL property)
        {
            // This is the same 936 as the logon control get helper. The record goes in only, so
            // native changes do not come back.
            return Dtb.DtbPutProperty(hContext, objectId, propertyId, 936, property);
        }
        /// <summary>Write a property of type cDTB_PRPSET. </summary>
        public static uint DtbPutProperty(uint hContext, uint objectId, uint propertyId, cDTB_PRPSET property)
        {
            // This is the same 1000 bytes as the set get helper.
            return Dtb.DtbPutProperty(hContext, objectId, propertyId, 1000, property);
        }
        /// <summary>Write a property of type cDTB_PRPLOGS.
        /// This PID always uses the value cDTB_PID.cPID_LOGS</summary>
        public static uint DtbPutProperty(uint hContext, uint objectId, cDTB_PRPLOGS property)
        {
            // 256 bytes and cPID_LOGS, as in the matching get helper.
            return Dtb.DtbPutProperty(hContext, objectId, (uint)cDTB_PID.cPID_LOGS, 256, property);
        }
        /// <summary>Write a property of type cDTB_PRPJOBOPTIONS. </summary>
        public static uint DtbPutProperty(uint hContext, uint objectId, uint propertyId, cDTB_PRPJOBOPTIONS property)
        {
            // The job options get helper always reads cPID_BKP_JOB_OPTIONS, but this put helper
            // takes propertyId from the caller, so it can also write cPID_VER_JOB_OPTIONS or
            // cPID_RST_JOB_OPTIONS. Reading those two ids needs the five-argument extern with size
            // 468.
            return Dtb.DtbPutProperty(hContext, objectId, propertyId, 468, property);
        }
        /// <summary>Write a property of type cDTB_PRPGENERIC.
        /// This PID always uses the value cDTB_PID.cPID_GENERIC</summary>
        public static uint DtbPutProperty(uint hContext, uint objectId, cDTB_PRPGENERIC property)
        {
            // 329 bytes and cPID_GENERIC, as in the matching get helper.
            return Dtb.DtbPutProperty(hContext, objectId, (uint)cDTB_PID.cPID_GENERIC, 329, property);
        }
        #endregion helpers
    }
}
