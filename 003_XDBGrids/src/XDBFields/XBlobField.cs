namespace XDBFields
{
  using Borland.Delphi;
  using Borland.Vcl;
  
  [TUnitNameAttribute("XDBFields")]
  public class TXBlobField : Borland.Vcl.TBlobField
  {
    static TXBlobField()
    {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(XDBFields.Units.XDBFields).TypeHandle);
    }

    public TXBlobField(System.ComponentModel.Component AOwner) : base(AOwner)
    {
    }

    [System.CLSCompliant(false)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class x : TField.__n0a334d9a714ffb93c2afa89e
    {
      public static x dk = new x();

      public x()
      {
        FInstanceTypeHandle = typeof(TXBlobField).TypeHandle;
      }
    }
  }
}
