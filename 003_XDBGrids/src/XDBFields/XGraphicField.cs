namespace XDBFields
{
  using Borland.Delphi;
  using Borland.Vcl;
  
  [TUnitNameAttribute("XDBFields")]
  public class TXGraphicField : TXBlobField
  {
    static TXGraphicField()
    {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(XDBFields.Units.XDBFields).TypeHandle);
    }

    public TXGraphicField(System.ComponentModel.Component AOwner) : base(AOwner)
    {
      // The data type is fixed here; ftGraphic is what the grid columns check before treating a
      // field as a picture.
      SetDataType(TFieldType.ftGraphic);
    }

    /// <summary>
    ///  A picture gets the blob's graphic, of the class its bytes tell, past the graphic field header
    ///  </summary>
    protected internal override void AssignTo(System.MarshalByRefObject Dest)
    {
      if (Dest is TPicture)
      {
        TGraphic.MetaTGraphic GraphicClass = XDBFields.Units.XDBFields.FieldGraphicClass(this);
        TGraphic Graphic = GraphicClass == null ? null : GraphicClass.Create();
        try
        {
          // With no graphic class found for the blob's bytes, Graphic stays null and the picture
          // is given null.
          if (Graphic != null)
          {
            TStream Stream = DataSet.CreateBlobStream(this, TBlobStreamMode.bmRead);
            try
            {
              TGraphicHeader Header = default(TGraphicHeader);
              Stream.Read(ref Header.Count, 2);
              Stream.Read(ref Header.HType, 2);
              Stream.Read(ref Header.Size, 4);
              // Only a header of Count 1 and HType 256 is skipped; any other start is graphic
              // data, so the stream goes back to byte 0.
              if (Header.Count != 1 || Header.HType != 256)
              {
                Stream.Position = 0;
              }
              Graphic.LoadFromStream(Stream);
            }
            finally
            {
              Stream.Free();
            }
          }
          (Dest as TPicture).Graphic = Graphic;
        }
        finally
        {
          Graphic.Free();
        }
        return;
      }
      base.AssignTo(Dest);
    }

    [System.CLSCompliant(false)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class MetaTXGraphicField : TXBlobField.MetaTXBlobField
    {
      public static MetaTXGraphicField Instance = new MetaTXGraphicField();

      public MetaTXGraphicField()
      {
        FInstanceTypeHandle = typeof(TXGraphicField).TypeHandle;
      }
    }
  }

  /// <summary>
  ///  The header that a graphic field's data can start with
  ///  </summary>
  public struct TGraphicHeader
  {
    public ushort Count;
    public ushort HType;
    public int Size;
  }
}
