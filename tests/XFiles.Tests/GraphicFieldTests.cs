/*
 * Checks the picture blob field against byte tables built in code. Field makes a one-record client
 * dataset holding a TXGraphicField and stores the given bytes in it. The tests then either assign
 * the field to a TPicture or ask FieldGraphicClass which graphic class fits. The theory covers
 * each pairing of the Header prefix with the two image tables and expects the same class with or
 * without the prefix. Data in no known format gives null.
 */
using System.Linq;
using Borland.Vcl;
using Borland.Vcl.Units;
using XDBFields;
using Xunit;
using Unit = XDBFields.Units.XDBFields;

namespace XFiles.Tests
{
    /// <summary>The blob and graphic field classes, and the picture class a blob's bytes tell.</summary>
    public class GraphicFieldTests
    {
        static readonly byte[] Header = { 1, 0, 0, 1, 0, 0, 0, 0 };
        static readonly byte[] Bmp = Enumerable.Range(0, 40).Select(i => (byte)(i == 0 ? 'B' : i == 1 ? 'M' : i == 18 ? 4 : i == 22 ? 3 : 0)).ToArray();
        static readonly byte[] Ico = { 0, 0, 1, 0, 1, 0, 16, 16, 0, 0, 1, 0 };

        static TXGraphicField Field(byte[] Bytes)
        {
            var ds = new TClientDataSet(null);
            // The field is created before CreateDataSet so that the dataset builds its table from
            // it.
            var f = new TXGraphicField(ds) { FieldName = "Picture", DataSet = ds };
            ds.CreateDataSet();
            ds.Append();
            // The bytes go in through AsVariant between Append and Post, leaving one posted
            // record.
            f.AsVariant = Bytes;
            ds.Post();
            return f;
        }

        [Fact]
        public void APictureGetsTheBlobsGraphicOfTheClassItsBytesTell()
        {
            // GetClass finds the class by the name TXGraphicField and gives the same type as its
            // metaclass instance.
            Assert.Same(TXGraphicField.MetaTXGraphicField.Instance.InstanceType, Classes.GetClass("TXGraphicField").InstanceType);
            var picture = new TPicture();
            // Assigning the field to a picture picks the graphic class from the stored bytes; the
            // test expects a bitmap 4 wide and 3 high.
            picture.Assign(Field(Header.Concat(Bmp).ToArray()));
            Assert.IsType<TBitmap>(picture.Graphic);
            Assert.Equal((4, 3), (picture.Graphic.Width, picture.Graphic.Height));
        }

        [Theory]
        [InlineData(false, false, "TBitmap")]
        [InlineData(true, false, "TBitmap")]
        [InlineData(false, true, "TIcon")]
        [InlineData(true, true, "TIcon")]
        public void FieldGraphicClassReadsPastTheGraphicHeader(bool WithHeader, bool Icon, string Class)
        {
            // The prefix is added or left out, and either way the expected class must come back.
            var bytes = (WithHeader ? Header : new byte[0]).Concat(Icon ? Ico : Bmp).ToArray();
            Assert.Equal(Class, Unit.FieldGraphicClass(Field(bytes)).InstanceType.Name);
        }

        [Fact]
        public void AnUnknownFormatHasNoGraphicClass()
        {
            // Three Header copies in a row, and a plain run of ten bytes, both give null.
            Assert.Null(Unit.FieldGraphicClass(Field(Header.Concat(Header).Concat(Header).ToArray())));
            Assert.Null(Unit.FieldGraphicClass(Field(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 })));
        }
    }
}
