/*
 * Defines an exception derived from AccessViolationException that also has the disposable pattern.
 * Disposing it does nothing, because DisposeManaged is empty.
 */
using System;
using System.Runtime.InteropServices;

namespace TaldeTo;

public class SharedMemoryException : AccessViolationException, IDisposable
{
    public SharedMemoryException(String message) : base(message)
    {
    }

    public SharedMemoryException()
    {
    }

    private void DisposeManaged()
    {
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.I1)] bool disposing)
    {
        if (disposing)
        {
            DisposeManaged();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);

        GC.KeepAlive(this);
    }
}
