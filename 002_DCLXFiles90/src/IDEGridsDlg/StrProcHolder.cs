/*
 * Holds one TGetStrProc callback as the only field of an auto-layout struct.
 */
namespace IDEGridsDlg
{
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
    internal struct StrProcHolder
    {
        public Borland.Vcl.TGetStrProc Proc;
    }
}
