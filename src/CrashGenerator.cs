// CrashGenerator: the test switch (config crash_on_start) that makes the app die as on a native crash.
using System;

public static class CrashGenerator
{
    public static void CrashByNativeError()
    {
        Environment.FailFast("CrashGenerator: native crash requested by the config");
    }
}
