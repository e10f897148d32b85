// Stand-in for Microsoft's "MPF for Projects" (the Visual Studio project-system base classes, not served as a
// package): the command IDs, status flags and error codes that project nodes use. The values are the SDK's.
using System;
using Microsoft.VisualStudio;

namespace Microsoft.VisualStudio.Package
{
    public enum MSBuildResult
    {
        Successful
    }

    [Flags]
    public enum QueryStatusResult
    {
        NOTSUPPORTED = 0,
        SUPPORTED = 1,
        ENABLED = 2,
        INVISIBLE = 16
    }

    public enum PlatformType
    {
        notSpecified,
        v1,
        v11,
        v2,
        v35,
        v4,
        cli
    }

    public static class OleConstants
    {
        public const int OLECMDERR_E_NOTSUPPORTED = unchecked((int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED);
        public const int OLECMDERR_E_UNKNOWNGROUP = unchecked((int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_UNKNOWNGROUP);
    }

    public enum VsCommands
    {
        Copy = VSConstants.VSStd97CmdID.Copy,
        Cut = VSConstants.VSStd97CmdID.Cut,
        Find = VSConstants.VSStd97CmdID.Find,
        FindNext = VSConstants.VSStd97CmdID.FindNext,
        MultiLevelUndoList = VSConstants.VSStd97CmdID.MultiLevelUndoList
    }

    public enum VsCommands2K
    {
        CUT = VSConstants.VSStd2KCmdID.CUT,
        COPY = VSConstants.VSStd2KCmdID.COPY,
        FIND = VSConstants.VSStd2KCmdID.FIND,
        FINDNEXT = VSConstants.VSStd2KCmdID.FINDNEXT
    }

    public static class NativeMethods
    {
        public const int S_OK = VSConstants.S_OK;
    }

    public static class ProjectFileConstants
    {
        public const string Configuration = "Configuration";
    }
}
