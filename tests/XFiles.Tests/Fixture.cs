/*
 * Gives each test the same setup: a shown form holding a client dataset with Name, City and Age
 * fields, a data source over it and a grid bound to that source. Rows are appended in the order
 * given, and the dataset is rewound before binding, so the grid starts on the first record. Paint
 * and TextAt read back what the grid drew from its recording canvas, which the tests compare
 * instead of pixels. Test parallelization is off for the whole assembly, so tests run one at a
 * time.
 */
using System.Collections.Generic;
using System.Linq;
using Borland.Vcl;
using XDBGrids;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace XFiles.Tests
{
    /// <summary>What a program does to show a dataset: a form, a memory dataset, a data source and a grid bound to it.</summary>
    public class Fixture
    {
        /// <summary>
        /// The form owns the dataset, source and grid, so freeing it frees them too, which the
        /// layout tests rely on.
        /// </summary>
        public readonly TForm Form = new TForm(null, 0);
        public readonly TClientDataSet DataSet;
        public readonly TDataSource Source;
        public readonly TXDBGrid Grid;

        public Fixture(params (string Name, string City, int Age)[] Rows)
        {
            Form.Width = 420; Form.Height = 300;
            DataSet = new TClientDataSet(Form);
            DataSet.FieldDefs.Add("Name", TFieldType.ftString, 20);
            DataSet.FieldDefs.Add("City", TFieldType.ftString, 20);
            DataSet.FieldDefs.Add("Age", TFieldType.ftInteger);
            DataSet.CreateDataSet();
            foreach (var r in Rows)
            {
                DataSet.Append();
                DataSet.FieldByName("Name").AsString = r.Name;
                // A null city or an age of 0 leaves that field empty instead of storing a value.
                if (r.City != null) DataSet.FieldByName("City").AsString = r.City;
                if (r.Age != 0) DataSet.FieldByName("Age").AsInteger = r.Age;
                DataSet.Post();
            }
            // Appending leaves the cursor on the last row, so it is moved back to the first before
            // the grid is bound.
            DataSet.First();
            Source = new TDataSource(Form) { DataSet = DataSet };
            Grid = new TXDBGrid(Form) { Parent = Form, Width = 400, Height = 200 };
            Grid.DataSource = Source;
            Form.Show();
        }

        /// <summary>
        /// The last row has only a name, so its City and Age cells draw nothing.
        /// </summary>
        public static Fixture Three() { return new Fixture(("Ann", "Oslo", 31), ("Bob", "Rome", 42), ("Cid", null, 0)); }

        /// <summary>Paints the grid and returns the texts it drew, row by row, in the cells' order.</summary>
        public List<string> Paint()
        {
            Grid.Repaint();
            // Sorting by top and then left puts the texts in reading order, with the titles first.
            return Grid.Canvas.Texts().OrderBy(t => t.Rect.Top).ThenBy(t => t.Rect.Left).Select(t => t.Text).ToList();
        }

        /// <summary>
        /// Returns the first drawn text equal to Text, and throws if there is none.
        /// </summary>
        public TCanvasRecord TextAt(string Text) { return Grid.Canvas.Texts().First(t => t.Text == Text); }
    }
}
