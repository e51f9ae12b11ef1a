/*
 * Integer synchronization states with explicit values 0 through 5.
 */
using System;

namespace velveTo.Enum
{
    public enum Syn_status : int
    {
        None = 0,
        Synchronized = 1,
        Need_New = 2,
        Need_Update = 3,
        Need_Delete = 4,
        Deleted = 5
    }
}
