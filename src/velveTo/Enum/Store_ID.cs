/*
 * Integer store identifiers: Remote is 0, then the browser stores 1 to 3.
 */
using System;

namespace velveTo.Enum
{
    public enum Store_ID : int
    {
        Remote=0,
        IE,
        Firefox,
        Chrome
    }
}
