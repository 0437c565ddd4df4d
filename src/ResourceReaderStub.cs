/*
 * Base reader whose Read only logs that reading is unsupported and never calls the callback;
 * subclasses override Read and Dispose.
 */
using System;

/// <summary>
/// Base resource reader for platforms without multithreaded reading
/// </summary>
public abstract class ResourceReaderStub : IResourceReader, IDisposable
{
    public delegate void Callback(IResourceReader source, object data, bool errorFlag);

    /// <summary>
    /// Turns the raw file bytes into the object handed to the Callback.
    /// </summary>
    public delegate object Converter(byte[] bytes);

    protected ResourceReaderStub()
    {
    }

    public virtual void Read(string path, Callback callback, Converter converter)
    {
        DebugLogs.D.Log("IResourceReader", "Read() is not implemented for this platform");
    }

    public virtual void Dispose()
    {
    }
}
