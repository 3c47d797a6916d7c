/*
 * Row shapes filled by Dapper, which matches result columns to these properties by name; the
 * nullable members can take database NULLs.
 */
using System;

namespace DepremsizHayat.Business;

public class ANALYSE_REQUEST
{
    public int ANALYSE_REQUEST_ID { get; set; }
    public DateTime CREATED_DATE { get; set; }
}

public class USER_ANALYSE_REQUEST
{
    public int USER_ANALYSE_REQUEST_ID { get; set; }
    public int? ANALYSE_REQUEST_ID { get; set; }
    public DateTime? CREATED_DATE { get; set; }
}

public class USER
{
    public int USER_ID { get; set; }
}
