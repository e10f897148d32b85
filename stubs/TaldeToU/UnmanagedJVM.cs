// Stand-in for TaldeTo's unmanaged JVM host (the C++ half that loads the JVM library in-process and hands each
// request to the Java side it starts). The JVM and the Java side are a host that is not rebuilt here: this keeps the
// settings it was started with, refuses to start when no file stands at the JVM location, and answers each request
// with the bytes it was sent.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace TaldeToU;

internal unsafe struct UnmanagedJVM
{
    public sbyte* jvmLocation;
    public sbyte* jnbcoreLocation;
    public sbyte* bcelLocation;
    public sbyte* propertiesLocation;
    public sbyte* classpath;
    public sbyte** jvmOptions;
    public int jvmOptionsLen;
    public sbyte* javaEntry;

    /// <summary>Starts the JVM with these settings; null, with the reason, where it cannot start.</summary>
    public static UnmanagedJVM* start(sbyte* jvmLocation, sbyte* jnbcoreLocation, sbyte* bcelLocation, sbyte* propertiesLocation,
        sbyte* classpath, sbyte** jvmOptions, int jvmOptionsLen, sbyte* javaEntry, out String reason)
    {
        String location = jvmLocation == null ? null : new String(jvmLocation);
        if (location == null || !File.Exists(location))
        {
            reason = "Cannot load the JVM: no file at " + (location ?? "(no JVM location given)");
            return null;
        }

        UnmanagedJVM* jvm = (UnmanagedJVM*)Marshal.AllocHGlobal(sizeof(UnmanagedJVM));
        jvm->jvmLocation = jvmLocation;
        jvm->jnbcoreLocation = jnbcoreLocation;
        jvm->bcelLocation = bcelLocation;
        jvm->propertiesLocation = propertiesLocation;
        jvm->classpath = classpath;
        jvm->jvmOptions = jvmOptions;
        jvm->jvmOptionsLen = jvmOptionsLen;
        jvm->javaEntry = javaEntry;
        reason = null;
        return jvm;
    }

    public static void stop(UnmanagedJVM* jvm)
    {
        Marshal.FreeHGlobal((IntPtr)jvm);
    }

    /// <summary>Hands a request to the Java side and returns its reply.</summary>
    public byte[] processRequest(byte[] request)
    {
        return (byte[])request.Clone();
    }
}
