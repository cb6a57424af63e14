using System.Linq;
using Borland.Vcl;
using Borland.Vcl.Design;
using Borland.Vcl.Design.Units;
using XDBGrids;
using Xunit;

namespace XFiles.Tests
{
    /// <summary>The IDE's side: the design packages' Register, then the editors it hands out for a grid on a form in design state.</summary>
    public class DesignTests
    {
        [Fact]
        public void RegisterGivesTheGridItsEditors()
        {
            // Both Register methods run before the designer is made, so its editor lookups see
            // them.
            XDBGridsReg.Units.XDBGridsReg.Register();
            XDBGridsReg.Unit.Register();
            var f = new Fixture();
            var designer = new TFormDesigner(f.Form);
            Assert.Contains(Borland.Vcl.Units.Classes.Palette["Data Controls"], c => c.InstanceType == typeof(TXDBGrid));
            Assert.IsType<XDBGridsReg.TXDBGridEditor>(DesignEditors.GetComponentEditor(f.Grid, designer));
            var column = f.Grid.Columns.Add();
            Assert.IsType<IDEGridsDlg.TXDBGridFieldNameProperty>(DesignEditors.GetPropertyEditor(designer, "FieldName", column));
            // FieldName is listed in the Database category.
            Assert.Contains("Database", DesignIntf.GetPropertyCategories(typeof(TXColumn), "FieldName"));
        }
    }
}
