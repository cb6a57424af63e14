using Borland.Delphi;
using System.Runtime.CompilerServices;
using Borland.Vcl;
using Borland.Vcl.Units;
namespace XDBFields.Units
{
    public sealed class XDBFields
    {
        internal static string Copyright;
        public static unsafe TGraphic.__n74807abc91a3f6f35d8a4ebf FieldGraphicClass(TField Field)
        {
            TGraphicHeader header = default(TGraphicHeader);
            TStream stream;
            TGraphic.__n74807abc91a3f6f35d8a4ebf result = null;
            if (Field != null && (Borland.Delphi.Units.System.__nef0726f7190bd53527b35cfc(Field) as TField.__n0a334d9a714ffb93c2afa89e).IsBlob() && !string.IsNullOrEmpty(Copyright))
            {
                stream = Field.DataSet.CreateBlobStream(Field, TBlobStreamMode.bmRead);
                try
                {
                    if (stream.Size > sizeof(TGraphicHeader))
                    {
                        stream.Read(ref header.Count, 2);
                        stream.Read(ref header.HType, 2);
                        stream.Read(ref header.Size, 4);
                        if (header.Count == 1 && header.HType == 256)
                        {
                            if (stream.Size > 2 * sizeof(TGraphicHeader))
                            {
                                long position = stream.Position;
                                stream.Read(ref header.Count, 2);
                                stream.Read(ref header.HType, 2);
                                stream.Read(ref header.Size, 4);
                                stream.Position = position;
                            }
                        }
                        else
                        {
                            stream.Position = 0L;
                        }
                        if (header.Count == 19778)
                        {
                            result = TBitmap.__n9f8f9c3004f0a7bd20f55826.__nb235c1e93c71e7796b98d39c;
                        }
                        else
                        {
                            switch (((uint)header.HType << 16) + header.Count)
                            {
                                case 65536u:
                                    result = TIcon.__nee5da6cc2efa902135a82dee.__nb235c1e93c71e7796b98d39c;
                                    break;
                                case 1196314761u:
                                    result = TBitmap.__n9f8f9c3004f0a7bd20f55826.__nb235c1e93c71e7796b98d39c;
                                    break;
                                case 2596720087u:
                                    result = TMetafile.__n31696f90d98d769ee051e86d.__nb235c1e93c71e7796b98d39c;
                                    break;
                                case 3774863615u:
                                    result = TBitmap.__n9f8f9c3004f0a7bd20f55826.__nb235c1e93c71e7796b98d39c;
                                    break;
                                case 3791640831u:
                                    result = TBitmap.__n9f8f9c3004f0a7bd20f55826.__nb235c1e93c71e7796b98d39c;
                                    break;
                                case 2771273u:
                                    result = TBitmap.__n9f8f9c3004f0a7bd20f55826.__nb235c1e93c71e7796b98d39c;
                                    break;
                                case 944130375u:
                                    result = TBitmap.__n9f8f9c3004f0a7bd20f55826.__nb235c1e93c71e7796b98d39c;
                                    break;
                                case 704662861u:
                                    result = TBitmap.__n9f8f9c3004f0a7bd20f55826.__nb235c1e93c71e7796b98d39c;
                                    break;
                            }
                        }
                    }
                }
                finally
                {
                    stream.Free();
                }
            }
            return result;
        }

        public static void Finalization()
        {
            Classes.UnRegisterClass(TXBlobField.x.dk);
            Classes.UnRegisterClass(TXGraphicField.w.dj);
        }
        static XDBFields()
        {
            Copyright = "Sample Widgets 3.6 Trial (c) 1999-2005 Sample Corp, Jane Roe";
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Classes).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Db).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Graphics).TypeHandle);
            Borland.Delphi.Units.System.__na72c6c8fc57917a5275fac75(new _FinalizeHandler(Finalization));
            Initialization();
        }
        public static void Initialization()
        {
            Classes.RegisterClass(TXBlobField.x.dk);
            Classes.RegisterClass(TXGraphicField.w.dj);
        }
    }
}
