/*
 * Two integer-backed enums: browser choices numbered from zero, and hotkey actions numbered
 * likewise.
 */
using System;


namespace velveTo.Enum
{
    public enum Browser_type : int
    { 
        IE=0,
        Firefox,
        Chrome,
        SysDefault
    }

    public enum HotkeyAction : int
    {
        new_note = 0,
        volume_mute,
        volume_up,
        volume_down
    }
}
