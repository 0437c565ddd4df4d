// Stand-in for the JavaScriptCore native library's C functions. Only the one the game calls is
// here: reading a JS value as a boolean, which needs a live context and value.
using System;

public static class JSCore
{
    public static bool JSValueToBoolean(IntPtr context, IntPtr value)
    {
        if (context == IntPtr.Zero || value == IntPtr.Zero)
            throw new NullReferenceException("JSCore: no JavaScript context or value");
        return false;
    }
}
