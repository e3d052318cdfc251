// Excel の役をするサンプルホスト：TSV ファイルからシートを作ってアドインを読み込み、
// リボンを表示し、指定したボタンを順にクリックして、変化を表示する。
// 使い方: Example.exe シート.tsv 選択アドレス [--line 高さ]... ボタン名...
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Tools.Excel;
using Microsoft.Office.Tools.Ribbon;
using Excel = Microsoft.Office.Interop.Excel;

static class Example
{
    [STAThread]
    static void Main(string[] args)
    {
        // シートを作る（A1 から、数値は数値、空欄は空のセル）
        var application = new Excel.Application();
        // TSV lines and fields are 0-based while sheet rows and columns start at 1, hence the
        // offsets.
        Excel.Worksheet sheet = application.ActiveSheet;
        string[] lines = File.ReadAllLines(args[0]);
        for (int row = 1; row <= lines.Length; row++)
        {
            string[] fields = lines[row - 1].Split('\t');
            for (int column = 1; column <= fields.Length; column++)
            {
                if (fields[column - 1] != string.Empty)
                {
                    // Empty fields leave the cell without a value; a field that parses as a double
                    // is stored as a number, else as text, e.g. "12" becomes 12.0.
                    sheet.Cells[row, column].Value = double.TryParse(fields[column - 1], out double number) ? number : (object)fields[column - 1];
                }
            }
        }

        // 線を引き、範囲を選択する
        var labels = new List<string>();
        // From index 2 on, each argument is either --line followed by a height or a button label
        // to click later, in order.
        for (int i = 2; i < args.Length; i++)
        {
            if (args[i] == "--line")
            {
                sheet.Shapes.AddLine(0, 20 * i, 100, 20 * i + float.Parse(args[++i]));
            }
            else
            {
                labels.Add(args[i]);
            }
        }
        Excel.Range selection = sheet.Range[args[1]];
        selection.Select();

        // アドインを読み込み、リボンを表示する
        RibbonBase ribbon = new GalreNo.ThisAddIn(new ApplicationFactory(), application).CreateRibbonObjects()[0];
        // Load is raised before the tabs are read, as Office does, so what its handlers set up is
        // in place when visibility is checked.
        ribbon.RaiseLoad();
        var buttons = new List<RibbonButton>();
        foreach (RibbonTab tab in ribbon.Tabs.Where(tab => tab.Visible))
        {
            Console.WriteLine($"[{tab.Label}]");
            foreach (RibbonGroup group in tab.Groups.Where(group => group.Visible))
            {
                buttons.AddRange(group.Items.OfType<RibbonButton>().Where(button => button.Visible));
                Console.WriteLine($"  {group.Label}: {string.Join(" | ", group.Items.Where(item => item.Visible).Select(item => item.Label))}");
            }
        }

        // ボタンをクリックする
        string clipboard = Clipboard.GetText();
        foreach (string label in labels)
        {
            Console.WriteLine($"> {label}");
            buttons.First(button => button.Label == label).RaiseClick();
        }

        // 変化を表示する
        if (Clipboard.GetText() != clipboard)
        {
            Console.WriteLine("クリップボード:\n" + Clipboard.GetText());
        }
        Excel.Range last = selection.Areas.Last();
        // Covers both the TSV data and the last selected area, e.g. three lines and selection
        // B2:E4 give rows = max(3, 2 + 3 - 1) = 4.
        int rows = Math.Max(lines.Length, last.Row + last.Rows.Count - 1);
        int columns = Math.Max(lines.Max(line => line.Split('\t').Length), last.Column + last.Columns.Count - 1);
        for (int row = 1; row <= rows; row++)
        {
            Excel.Range cell = sheet.Cells[row, 1];
            if (cell.RowHeight != sheet.StandardHeight)
            {
                Console.WriteLine($"行 {row} の高さ: {cell.RowHeight}");
            }
            for (int column = 1; column <= columns; column++)
            {
                cell = sheet.Cells[row, column];
                // Printed only from the area's top-left cell, so each merged area appears once.
                if (cell.MergeCells && cell.MergeArea.Row == row && cell.MergeArea.Column == column)
                {
                    Console.WriteLine($"結合: {cell.MergeArea.Address}");
                }
            }
        }
        // Null unless shapes are selected; == true then counts the shape as not selected.
        var selectedShapes = application.ActiveWindow.Selection as Excel.DrawingObjects;
        int lineNumber = 0;
        foreach (Excel.Shape shape in sheet.Shapes)
        {
            Console.WriteLine($"線 {++lineNumber}: 高さ {shape.Height}{(selectedShapes?.ShapeRange.Contains(shape) == true ? " (選択中)" : "")}");
        }
    }
}
