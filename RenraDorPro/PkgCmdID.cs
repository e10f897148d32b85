/*
 * Declares one numeric command identifier, 0x100, as a constant.
 */
namespace com.renrador.plugin
{
    static class PkgCmdIDList
    {
        public const uint cmdidRenraDor = 0x100;
    }
}
