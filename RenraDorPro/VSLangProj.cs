/*
 * Declares local COM interop types that the runtime matches to the VSLangProj library's types.
 */
using System.Runtime.InteropServices;

namespace VSLangProj
{
    /// <summary>
    /// The scope GUID and full name make this delegate equivalent to the library's own type.
    /// </summary>
    [TypeIdentifier("49a1950e-3e35-4595-8cb9-920c64c44d67", "VSLangProj._dispReferencesEvents_ReferenceRemovedEventHandler")]
    public delegate void _dispReferencesEvents_ReferenceRemovedEventHandler([In, MarshalAs(UnmanagedType.Interface)] Reference pReference);

    [Guid("B21668EF-29F1-425D-85D7-118CB838C362")]
    [TypeIdentifier("49a1950e-3e35-4595-8cb9-920c64c44d67", "VSLangProj.prjReferenceType")]
    public enum prjReferenceType
    {
        /// <summary>
        /// Implicit value 0; members must stay in order, since COM passes numbers.
        /// </summary>
        prjReferenceTypeAssembly,
        /// <summary>
        /// Implicit value 1.
        /// </summary>
        prjReferenceTypeActiveX,
    }

    [Guid("5DE9F309-E701-44D1-8068-1860738C0084")]
    [TypeIdentifier("49a1950e-3e35-4595-8cb9-920c64c44d67", "VSLangProj.prjCopyProjectOption")]
    public enum prjCopyProjectOption
    {
        prjRunFiles,
        prjProjectFiles,
        /// <summary>
        /// Value 2, after prjRunFiles 0 and prjProjectFiles 1.
        /// </summary>
        prjAllFiles,
    }

    [Guid("F111445E-A9ED-4D12-9A0E-738F5F995F10")]
    [TypeIdentifier("49a1950e-3e35-4595-8cb9-920c64c44d67", "VSLangProj.prjExecCommand")]
    public enum prjExecCommand
    {
        /// <summary>
        /// The only member, so its value is 0.
        /// </summary>
        prjExecCommandHandleInvalidStartupObject,
    }
}
