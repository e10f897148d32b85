/*
 * Starts a JVM through TaldeToU.UnmanagedJVM and passes request bytes to it. The constructor turns
 * the locations, classpath, entry class name and every JVM option into unmanaged char strings and
 * keeps them in fields for the JVM's lifetime. If start returns null, DisposeManaged frees them
 * all before the reason is thrown as a SharedMemoryException.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace TaldeTo;

internal partial class JVM
{
    private unsafe JVM(String jvmLocation, String jnbcoreLocation, String bcelLocation, String propertiesLocation, String classpath, ArrayList jvmOptions, String javaEntry)
    {
        jvmLocPtr = toCharStar(jvmLocation);
        jnbcLocPtr = toCharStar(jnbcoreLocation);
        bcelLocPtr = toCharStar(bcelLocation);
        propsLocPtr = toCharStar(propertiesLocation);
        classpathPtr = toCharStar(classpath);
        javaEntryPtr = toCharStar(javaEntry);
        jvmOptionPtrsLen = jvmOptions == null ? 0 : jvmOptions.Count;
        // At least one pointer slot is allocated, so with a null or empty option list the array is
        // still a real block that DisposeManaged can free. For example, three options on a 64-bit
        // process take 24 bytes, and no options take 8.
        jvmOptionPtrs = (sbyte**)Marshal.AllocHGlobal(sizeof(sbyte*) * Math.Max(jvmOptionPtrsLen, 1));
        for (int i = 0; i < jvmOptionPtrsLen; i++)
        {
            jvmOptionPtrs[i] = toCharStar((String)jvmOptions[i]);
        }

        String reason;
        theJVM = TaldeToU.UnmanagedJVM.start(jvmLocPtr, jnbcLocPtr, bcelLocPtr, propsLocPtr, classpathPtr, jvmOptionPtrs, jvmOptionPtrsLen, javaEntryPtr, out reason);
        if (theJVM == null)
        {
            // The constructor is throwing, so no object reaches the caller to be disposed; the
            // strings must be freed here.
            DisposeManaged();
            throw new SharedMemoryException(reason);
        }
    }

    /// <summary>Carries a request's bytes to the JVM and returns the reply's bytes.</summary>
    public unsafe byte[] processRequest(byte[] request)
    {
        // Needs a started JVM; after DisposeManaged, theJVM is null.
        return theJVM->processRequest(request);
    }

    private unsafe void DisposeManaged()
    {
        if (theJVM != null)
        {
            TaldeToU.UnmanagedJVM.stop(theJVM);
            theJVM = null;
        }
        // The option strings are freed while jvmOptionPtrs is still valid, and the array itself
        // only after them.
        for (int i = 0; i < jvmOptionPtrsLen; i++)
        {
            freeCharStar(jvmOptionPtrs[i]);
        }
        Marshal.FreeHGlobal((IntPtr)jvmOptionPtrs);
        jvmOptionPtrs = null;
        jvmOptionPtrsLen = 0;
        freeCharStar(jvmLocPtr);
        freeCharStar(jnbcLocPtr);
        freeCharStar(bcelLocPtr);
        freeCharStar(propsLocPtr);
        freeCharStar(classpathPtr);
        freeCharStar(javaEntryPtr);
        // With the pointers nulled and the length zeroed, a second call frees nothing again,
        // because freeCharStar skips null.
        jvmLocPtr = jnbcLocPtr = bcelLocPtr = propsLocPtr = classpathPtr = javaEntryPtr = null;
    }

    /// <summary>
    /// Skips null, so fields that are already cleared can be passed with no effect.
    /// </summary>
    private static unsafe void freeCharStar(sbyte* charStar)
    {
        if (charStar != null)
        {
            Marshal.FreeHGlobal((IntPtr)charStar);
        }
    }
}
