/*
 * Holds one TGetStrProc callback in a struct field with automatic layout.
 */
namespace IDEGridsDlg {
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
    internal struct GetStrProcHolder {
        public Borland.Vcl.TGetStrProc Proc;
    }
}
