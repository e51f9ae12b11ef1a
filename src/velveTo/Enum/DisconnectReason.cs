/*
 * Integer disconnect-reason enum whose only member has the explicit value 1.
 */
using System;

namespace velveTo.Enum
{
    public enum DisconnectReason : int
    {
        OtherSiteLogin=1
    }
}
