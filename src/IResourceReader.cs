/*
 * Disposable reader that loads a path and delivers the result through a callback and converter.
 */
using System;


public interface IResourceReader : IDisposable {
    void Read(string path,
            ResourceReaderStub.Callback callback, ResourceReaderStub.Converter converter);
}
