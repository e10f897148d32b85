/*
 * A client remoting transport sink tied to the shared JVM instance. The constructor that takes
 * properties first pushes them into the JVM's static settings, then fetches the instance. The
 * mapEnums-only constructor uses whatever settings are already in place. Asynchronous calls throw,
 * and the sink reports no request stream, no next sink and no properties.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Messaging;

namespace TaldeTo;

internal partial class TaldeToClientTransportSink : IClientChannelSink, IDisposable
{
    private JVM theJVM;

    private int m_mapEnums;

    public TaldeToClientTransportSink(String url, IChannelSender channel, int mapEnums, Hashtable properties)
    {
        // This must come before getInstance, because the settings apply only while no JVM instance
        // exists yet.
        JVM.setProperties(properties);

        theJVM = JVM.getInstance();
        m_mapEnums = mapEnums;
    }

    public TaldeToClientTransportSink(int mapEnums)
    {
        theJVM = JVM.getInstance();
        m_mapEnums = mapEnums;
    }

    #region IClientChannelSink Members

    public virtual void AsyncProcessRequest(IClientChannelSinkStack sinkStack, IMessage msg, ITransportHeaders headers, Stream stream)
    {
        throw new NotImplementedException();
    }

    public virtual void AsyncProcessResponse(IClientResponseChannelSinkStack sinkStack, Object state, ITransportHeaders headers, Stream stream)
    {
        throw new NotSupportedException();
    }

    public virtual Stream GetRequestStream(IMessage msg, ITransportHeaders headers)
    {
        // A null result means the sink does not give the caller its own request stream.
        return null;
    }

    public virtual IClientChannelSink NextChannelSink => null;

    public virtual IDictionary Properties => null;

    #endregion IClientChannelSink Members

    protected virtual void Dispose([MarshalAs(UnmanagedType.I1)] bool disposing)
    {
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);

        GC.KeepAlive(this);
    }
}
