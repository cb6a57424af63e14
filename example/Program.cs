/*
 * Demo program: it builds a form with a client dataset bound to a TXDBGrid and prints what the
 * grid painted, first with the columns built from the fields and then with hand-made columns. It
 * then calls the design units' Register methods and lists the palette pages. Next it puts a grid
 * and a columns dialog on a form under a TFormDesigner. Last, it drives their component editors, a
 * FieldName property editor, the about box and the columns design window. Output is text only,
 * read back from the grid canvas's draw records.
 */
using System;
using System.Linq;
using Borland.Vcl;
using Borland.Vcl.Design;
using Borland.Vcl.Design.Units;
using XDBGrids;
using XDBLists;

/// <summary>X-Files Components at work: part 1 shows a dataset in a TXDBGrid as an application does; part 2 plays the IDE loading the design packages.</summary>
static class Program
{
    static void Main()
    {
        Part1();
        Part2();
    }

    /// <summary>A form with a dataset, a data source and a grid bound to it: default columns, then custom ones.</summary>
    static void Part1()
    {
        Console.WriteLine("== Part 1: a dataset in the grid");
        var form = new TForm(null, 0) { Width = 520, Height = 300 };
        var data = new TClientDataSet(form);
        data.FieldDefs.Add("Name", TFieldType.ftString, 20);
        data.FieldDefs.Add("Born", TFieldType.ftDate);
        data.FieldDefs.Add("Salary", TFieldType.ftFloat);
        data.FieldDefs.Add("Active", TFieldType.ftBoolean);
        data.CreateDataSet();
        // Cid has a default date and zero pay, so Born and Salary are left unset for that row.
        foreach (var (who, born, pay, on) in new[] { ("Ann", new DateTime(1990, 5, 1), 4200.5, true), ("Bob", new DateTime(1985, 11, 23), 3900.0, false), ("Cid", default(DateTime), 0.0, true) })
        {
            data.Append();
            data.FieldByName("Name").AsString = who;
            if (born != default(DateTime)) data.FieldByName("Born").AsDateTime = Borland.Delphi.TDateTime.FromDateTime(born);
            if (pay != 0) data.FieldByName("Salary").AsFloat = pay;
            data.FieldByName("Active").AsBoolean = on;
            data.Post();
        }
        data.First();
        var source = new TDataSource(form) { DataSet = data };
        var grid = new TXDBGrid(form) { Parent = form, Width = 500, Height = 200 };
        grid.DataSource = source;
        form.Show();
        Console.WriteLine("Grid.Enabled as the trial check leaves it: " + grid.Enabled);
        Show("default columns, from the fields", grid);

        // Clears the generated columns and adds four by hand; Born stays in the collection but is
        // hidden.
        grid.Columns.Clear();
        var name = grid.Columns.Add(); name.FieldName = "Name"; name.Title.Caption = "Who"; name.Width = 60;
        var hidden = grid.Columns.Add(); hidden.FieldName = "Born"; hidden.Visible = false;
        var active = grid.Columns.Add(); active.FieldName = "Active"; active.Alignment = TAlignment.taRightJustify; active.Width = 60;
        var salary = grid.Columns.Add(); salary.FieldName = "Salary"; salary.Title.Caption = "Pay";
        Show("custom columns: a caption, a width, Born hidden, Active right-aligned", grid);
    }

    /// <summary>The IDE's part: each design unit's Register, then what they registered for a grid and a columns dialog on a form in design state.</summary>
    static void Part2()
    {
        Console.WriteLine("== Part 2: the design packages in the IDE");
        XDBGridsReg.Units.XDBGridsReg.Register(); XDBListsReg.Units.XDBListsReg.Register();   // DCLXFiles90
        XDBGridsReg.Unit.Register(); XDBListsReg.Unit.Register();                             // DCLXFiles80
        foreach (var page in Borland.Vcl.Units.Classes.Palette)
            Console.WriteLine("palette page '" + page.Key + "': " + string.Join(", ", page.Value.Select(c => c.InstanceType.Name).Distinct()));
        var form = new TForm(null, 0) { Width = 520, Height = 300 };
        var data = new TClientDataSet(form);
        data.FieldDefs.Add("Name", TFieldType.ftString, 20);
        data.FieldDefs.Add("City", TFieldType.ftString, 20);
        data.CreateDataSet();
        var grid = new TXDBGrid(form) { Name = "Grid1", Parent = form, DataSource = new TDataSource(form) { DataSet = data } };
        var dialog = new TXDBColumnsDialog(form) { Name = "ColumnsDialog1", DBGrid = grid };
        var designer = new TFormDesigner(form);
        foreach (System.ComponentModel.Component c in new System.ComponentModel.Component[] { grid, dialog })
        {
            var editor = DesignEditors.GetComponentEditor(c, designer);
            Console.WriteLine(c.GetType().Name + ": editor " + editor.GetType().Name + ", verbs " + string.Join(" | ", Enumerable.Range(0, editor.GetVerbCount()).Select(editor.GetVerb)));
        }
        var fields = new System.Collections.Generic.List<string>();
        // GetValues hands each allowed field name to the callback, which collects them in the
        // list.
        DesignEditors.GetPropertyEditor(designer, "FieldName", grid.Columns[0]).GetValues(fields.Add);
        Console.WriteLine("FieldName values of column 0: " + string.Join(", ", fields));

        var gridEditor = DesignEditors.GetComponentEditor(grid, designer);
        var screen = Borland.Vcl.Units.Forms.Screen;
        string about = null;
        // Notes the product label of the first about form that becomes active; the ?? keeps the
        // first value found.
        screen.OnActiveFormChange = s => about = about ?? (screen.ActiveForm as IDEAboutDlg.TXFCAboutForm)?.ProductLabel.Caption;
        gridEditor.ExecuteVerb(0);
        screen.OnActiveFormChange = null;
        Console.WriteLine("About box: " + about);
        // Verb 2 opens a design window, which Owned then finds as the last TDesignWindow the
        // application owns.
        gridEditor.ExecuteVerb(2);
        // The AddAll action and the list view are looked up by component name in that window.
        var window = Owned<TDesignWindow>();
        ((TAction)TComponentHelper.FindComponent(window, "AddAll")).Execute();
        var list = (TListView)TComponentHelper.FindComponent(window, "FormListView");
        Console.WriteLine(window.Caption + ", after 'add all fields': " + string.Join(", ", Enumerable.Range(0, list.Items.Count).Select(i => list.Items[i].Caption)));
        window.Close();
        // Lets the application process pending messages after the window is closed.
        Borland.Vcl.Units.Forms.Application.ProcessMessages();
    }

    /// <summary>The last form of the type that the application owns.</summary>
    static T Owned<T>()
    {
        var app = Borland.Vcl.Units.Forms.Application;
        // Last throws when the application owns no form of type T.
        return Enumerable.Range(0, TComponentHelper.get_ComponentCount(app)).Select(i => TComponentHelper.get_Components(app, i)).OfType<T>().Last();
    }

    /// <summary>Paints the grid and prints what it drew, a line a grid row: each text at its place, [n] for image n.</summary>
    static void Show(string What, TXDBGrid Grid)
    {
        Grid.Repaint();
        Console.WriteLine("-- " + What + ": " + Grid.Columns.Count + " columns, " + Grid.Columns.State);
        // Keeps only text and image records, with each image shown as [n]; Distinct drops exact
        // repeats with the same rect and text.
        var drawn = Grid.Canvas.Records.Where(r => r.Kind == "Text" || r.Kind == "Image").Select(r => (r.Rect, Text: r.Text ?? "[" + r.Index + "]")).Distinct();
        // Rows are grouped by the grid row under each record's top-left corner.
        foreach (var row in drawn.GroupBy(d => Grid.MouseCoord(d.Rect.Left, d.Rect.Top).Y).OrderBy(g => g.Key))
        {
            // A 90-character line with one character per 6 pixels, so text at Left 120 starts at
            // column 20; the start is pulled left so the text still ends by column 90.
            var line = new string(' ', 90).ToCharArray();
            foreach (var d in row)
                d.Text.CopyTo(0, line, Math.Min(d.Rect.Left / 6, 90 - d.Text.Length), d.Text.Length);
            Console.WriteLine(("row " + row.Key + ": " + new string(line)).TrimEnd());
        }
    }
}
