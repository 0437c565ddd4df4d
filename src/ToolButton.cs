/*
 * Tool button bit flags as powers of two, so CONFIRM combined with CANCEL gives 3.
 */
using System;

[Flags]
public enum ToolButton
{
	NONE = 0,
	CONFIRM = 1,
	CANCEL = 2,
	ROTATE = 4,
	TO_ARCHIPELAGO = 8,
}
