/*
 * Creates TaldeToClientTransportSink objects, passing on the stored mapEnums value and the
 * properties table. Set Properties before calling CreateSink. If it is not set, JVM.setProperties
 * receives null and throws when it indexes the table.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.Remoting.Channels;

namespace TaldeTo;

public class TaldeToClientTransportSinkProvider : IClientChannelSinkProvider, IDisposable
{
    private int m_mapEnums;

    private Hashtable m_properties;

    public TaldeToClientTransportSinkProvider(int mapEnums)
    {
        m_mapEnums = mapEnums;
    }

    public virtual IClientChannelSink CreateSink(IChannelSender channel, String url, Object remoteChannelData)
    {
        return new TaldeToClientTransportSink(url, channel, m_mapEnums, m_properties);
    }

    public virtual IClientChannelSinkProvider Next
    {
        // The provider is the last one in the chain, and replacing the next provider is rejected.
        get {return null;}

        set {throw new NotSupportedException();}
    }

    public virtual Hashtable Properties
    {
        // Properties is write-only, so reading it always throws.
        get {throw new NotSupportedException();}

        set {m_properties = value;}
    }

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
