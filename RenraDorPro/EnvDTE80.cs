/*
 * Declares COM interfaces of the development environment's automation model so that managed code
 * can call the host's objects through COM. Each interface carries a fixed Guid and each member a
 * DispId. Members have no managed body: ComImport together with InternalCall routes every call to
 * the native object, and the MarshalAs attributes choose how values cross the boundary (strings as
 * BSTR; objects as IDispatch, IUnknown or VARIANT; interfaces as interface pointers). DTE2 and
 * Solution2 extend _DTE and _Solution from the EnvDTE namespace.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using EnvDTE;

namespace EnvDTE80
{
    /// <summary>
    /// For ComImport interfaces, the order in which members are declared fixes the native vtable
    /// slots that early-bound calls use. Reordering or removing members here would change which
    /// native method a call reaches. The DispIds matter only for late-bound IDispatch calls.
    /// </summary>
    [TypeIdentifier]
    [Guid("B85F43C4-C765-4984-AE3D-695E8CD8E992")]
    [ComImport]
    public interface IInternalExtenderProvider
    {
        /// <summary>
        /// The result is marshalled from a VARIANT to object, so its runtime type depends entirely
        /// on what the native side returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetExtenderNames([MarshalAs(UnmanagedType.BStr), In] string ExtenderCATID, [MarshalAs(UnmanagedType.IUnknown), In] object ExtendeeObject);
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        object GetExtender([MarshalAs(UnmanagedType.BStr), In] string ExtenderCATID, [MarshalAs(UnmanagedType.BStr), In] string ExtenderName, [MarshalAs(UnmanagedType.IDispatch), In] object ExtendeeObject, [MarshalAs(UnmanagedType.Interface), In] IExtenderSite ExtenderSite, [In] int Cookie);
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool CanExtend([MarshalAs(UnmanagedType.BStr), In] string ExtenderCATID, [MarshalAs(UnmanagedType.BStr), In] string ExtenderName, [MarshalAs(UnmanagedType.IDispatch), In] object ExtendeeObject);
    }

    [Guid("2EE1E9FA-0AFE-4348-A89F-ED9CB45C99CF")]
    [TypeIdentifier]
    [DefaultMember("Name")]
    [ComImport()]
    public interface DTE2 : _DTE
    {
        [DispId(0)]
        string Name
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(209)]
        Solution Solution
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(209)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }

    /// <summary>
    /// Item has DispId 0 and is the default member. Its index is passed as a VARIANT, so any value
    /// type the native collection accepts can be supplied.
    /// </summary>
    [DefaultMember("Item")]
    [Guid("FA238614-FBB1-4314-A7F7-49AE8BB6C6BA")]
    [ComImport()]
    [TypeIdentifier]
    public interface Solution2 : _Solution
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0)]
        Project Item([MarshalAs(UnmanagedType.Struct), In] object index);
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(103)]
        string GetProjectTemplate([MarshalAs(UnmanagedType.BStr)] string TemplateName, [MarshalAs(UnmanagedType.BStr)] string Language);
    }

    [TypeIdentifier]
    [Guid("F8F69788-267C-4408-8967-74F26108C438")]
    [ComImport()]
    public interface SolutionFolder
    {
        [DispId(1)]
        DTE DTE
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(2)]
        Project Parent
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(2)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        Project AddSolutionFolder([MarshalAs(UnmanagedType.BStr)] string Name);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(4)]
        Project AddFromFile([MarshalAs(UnmanagedType.BStr), In] string FileName);
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        Project AddFromTemplate([MarshalAs(UnmanagedType.BStr), In] string FileName, [MarshalAs(UnmanagedType.BStr), In] string Destination, [MarshalAs(UnmanagedType.BStr), In] string ProjectName);
        /// <summary>
        /// Both accessors share DispId 6: the getter and setter map to the property-get and
        /// property-put of the same dispatch member.
        /// </summary>
        [DispId(6)]
        bool Hidden
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(6)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(6)]
            set;
        }
    }
} /* namespace */
