/*
 * Integer message kinds numbered 0 through 4, system message first.
 */
using System;

namespace velveTo.Enum
{
    public enum Message_Type : int
    {
        System_message = 0,
        Apply_add_friend,
        Agree_add_friend,
        Refuse_add_friend,
        User_message
    }
}
