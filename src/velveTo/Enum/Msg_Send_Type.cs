/*
 * Integer send-key choices with explicit values 0, 1 and 2.
 */
using System;

namespace velveTo.Enum
{
    public enum Msg_Send_Type : int
    {
        Enter = 0,
        Ctrl_Enter = 1,
        Ctrl_S = 2
    }
}
