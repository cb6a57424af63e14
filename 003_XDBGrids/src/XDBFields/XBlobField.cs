/*
 * Declares a blob field subclass that adds no behaviour of its own. Its static constructor makes
 * the XDBFields unit class initialise first, and its nested metaclass records the type handle so
 * the class system can create instances of this type.
 */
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
    public class MetaTXBlobField : TField.MetaTField
    {
      public static MetaTXBlobField Instance = new MetaTXBlobField();

      public MetaTXBlobField()
      {
        FInstanceTypeHandle = typeof(TXBlobField).TypeHandle;
      }
    }
  }
}
