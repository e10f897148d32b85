/*
 * Copies the whole request stream into memory, hands its bytes to the JVM, and returns the reply
 * bytes as the response stream with new, empty transport headers; msg and requestHeaders are never
 * read.
 */
using System;
using System.IO;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Messaging;

namespace TaldeTo;

internal partial class TaldeToClientTransportSink
{
    public virtual void ProcessMessage(IMessage msg, ITransportHeaders requestHeaders, Stream requestStream,
        out ITransportHeaders responseHeaders, out Stream responseStream)
    {
        MemoryStream request = new MemoryStream();
        requestStream.CopyTo(request);

        responseStream = new MemoryStream(theJVM.processRequest(request.ToArray()));
        responseHeaders = new TransportHeaders();
    }
}
