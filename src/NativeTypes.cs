// Native records that Module, Dtb2 and Svc handle only by pointer or as an opaque field. The code
// reads them by byte offset, so they carry no fields.

public struct _iobuf { }
public struct _tagDBPRN { }
public struct _tagDBRPTINF { }
public struct tagCONTEXTINFO { }
public struct _tagDBCLASSINFO { }
public struct _tagELEMINFO { }
public struct _tagVariant { }
public struct _tagDCSOPHDR { }
public struct _tagJSTINF { }
public struct _tagPRP_LOADER_STATUS { }
public struct _tagVariantValue { }

namespace NetworkAwareStore
{
}
