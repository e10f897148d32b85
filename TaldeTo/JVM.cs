/*
 * Keeps one process-wide JVM wrapper built from settings held in static fields. setProperties
 * copies the settings out of a Hashtable, and getInstance builds the single instance from them on
 * its first call. For the settings to take effect, setProperties must run before that first
 * getInstance call. toCharStar turns strings into ANSI copies in unmanaged memory so they can be
 * passed as raw pointers. Dispose runs DisposeManaged only when it is called with disposing true.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace TaldeTo;

internal partial class JVM : IDisposable
{
    public static void setProperties(Hashtable properties)
    {
        // A missing key gives null. A value of the wrong type makes the cast throw
        // InvalidCastException.
        jvmLocation = (String)properties["JvmLocation"];
        jnbcoreLocation = (String)properties["JnbcoreLocation"];
        bcelLocation = (String)properties["BcelLocation"];
        propertiesLocation = (String)properties["PropertiesLocation"];
        classpath = (String)properties["Classpath"];
        jvmOptions = (ArrayList)properties["JvmOptions"];
        javaEntry = (String)properties["JavaEntry"];
    }

    public static JVM getInstance()
    {
        // The instance is built only once, so later setProperties calls do not change an instance
        // that already exists.
        if (instance == null)
        {
            instance = new JVM(jvmLocation, jnbcoreLocation, bcelLocation, propertiesLocation, classpath, jvmOptions, javaEntry);
        }

        return instance;
    }

    private static unsafe sbyte* toCharStar(String netString)
    {
        if (netString == null)
        {
            return null;
        }

        // This memory comes from the unmanaged heap and is freed only by Marshal.FreeHGlobal.
        IntPtr handle = Marshal.StringToHGlobalAnsi(netString);
        return (sbyte*)handle.ToPointer();
    }

    private unsafe TaldeToU.UnmanagedJVM* theJVM;

    private unsafe sbyte* jvmLocPtr;

    private unsafe sbyte* jnbcLocPtr;

    private unsafe sbyte* bcelLocPtr;

    private unsafe sbyte* propsLocPtr;

    private unsafe sbyte* classpathPtr;

    private unsafe sbyte** jvmOptionPtrs;

    private int jvmOptionPtrsLen;

    private unsafe sbyte* javaEntryPtr;

    private static JVM instance = null;
    private static String jvmLocation = null;
    private static String jnbcoreLocation = null;
    private static String bcelLocation = null;
    private static String propertiesLocation = null;
    private static String classpath = null;
    private static ArrayList jvmOptions = null;
    private static String javaEntry = null;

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

        // Keeps the object reachable until disposal has finished.
        GC.KeepAlive(this);
    }
}
