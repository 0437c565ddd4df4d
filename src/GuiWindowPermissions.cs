// GUI framework: what a window lets the player do.
using System;

[Flags]
public enum GuiWindowPermissions
{
    None = 0,
    Read = 1,
    Write = 2
}
