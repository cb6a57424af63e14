using Borland.Delphi;
using System.Runtime.CompilerServices;
using Borland.Vcl;
using Borland.Vcl.Units;
namespace XDBFields.Units
{
    public sealed class XDBFields
    {
        /// <summary>
        /// FieldGraphicClass returns null whenever this is null or empty; the static constructor
        /// assigns it before anything else.
        /// </summary>
        internal static string Copyright;
        public static unsafe TGraphic.MetaTGraphic FieldGraphicClass(TField Field)
        {
            TGraphicHeader header = default(TGraphicHeader);
            TStream stream;
            TGraphic.MetaTGraphic result = null;
            if (Field != null && (Borland.Delphi.TObjectHelper.ClassType(Field) as TField.MetaTField).IsBlob() && !string.IsNullOrEmpty(Copyright))
            {
                stream = Field.DataSet.CreateBlobStream(Field, TBlobStreamMode.bmRead);
                try
                {
                    // The stream must be longer than one header, so the header read cannot reach
                    // the end; a stream exactly one header long returns null.
                    if (stream.Size > sizeof(TGraphicHeader))
                    {
                        stream.Read(ref header.Count, 2);
                        stream.Read(ref header.HType, 2);
                        stream.Read(ref header.Size, 4);
                        // Count 1 with HType 256 marks a leading header, so the next header is
                        // read for classification when the stream holds more than two headers. If
                        // it does not, the first header stays: its key (256 << 16) + 1 = 16777217
                        // matches no case, and the result is null. Any other header rewinds to 0.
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
                        // A Count of 19778 selects a bitmap by itself, before the combined key is
                        // considered.
                        if (header.Count == 19778)
                        {
                            result = TBitmap.MetaTBitmap.Instance;
                        }
                        else
                        {
                            // Puts HType in the high 16 bits and Count in the low 16; for example
                            // Count 0 and HType 1 give (1 << 16) + 0 = 65536, the icon case. An
                            // unlisted key leaves the result null.
                            switch (((uint)header.HType << 16) + header.Count)
                            {
                                case 65536u:
                                    result = TIcon.MetaTIcon.Instance;
                                    break;
                                case 1196314761u:
                                    result = TBitmap.MetaTBitmap.Instance;
                                    break;
                                case 2596720087u:
                                    result = TMetafile.MetaTMetafile.Instance;
                                    break;
                                case 3774863615u:
                                    result = TBitmap.MetaTBitmap.Instance;
                                    break;
                                case 3791640831u:
                                    result = TBitmap.MetaTBitmap.Instance;
                                    break;
                                case 2771273u:
                                    result = TBitmap.MetaTBitmap.Instance;
                                    break;
                                case 944130375u:
                                    result = TBitmap.MetaTBitmap.Instance;
                                    break;
                                case 704662861u:
                                    result = TBitmap.MetaTBitmap.Instance;
                                    break;
                            }
                        }
                    }
                }
                finally
                {
                    // The stream is freed even when a read throws, and the exception still
                    // propagates to the caller.
                    stream.Free();
                }
            }
            return result;
        }

        /// <summary>
        /// Reverses the two registrations that Initialization makes.
        /// </summary>
        public static void Finalization()
        {
            Classes.UnRegisterClass(TXBlobField.MetaTXBlobField.Instance);
            Classes.UnRegisterClass(TXGraphicField.MetaTXGraphicField.Instance);
        }
        static XDBFields()
        {
            Copyright = "Sample Widgets 3.6 Trial (c) 1999-2005 Sample Corp, Jane Roe";
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Classes).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Db).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Graphics).TypeHandle);
            Borland.Delphi.Units.System.AddFinalization(new _FinalizeHandler(Finalization));
            Initialization();
        }
        /// <summary>
        /// Registers both field classes with Classes so that class lookup by name can find them.
        /// </summary>
        public static void Initialization()
        {
            Classes.RegisterClass(TXBlobField.MetaTXBlobField.Instance);
            Classes.RegisterClass(TXGraphicField.MetaTXGraphicField.Instance);
        }
    }
}
