/*
 * Exercises each job button through ExcelHost: every test builds a sheet, selection or lines,
 * clicks with scripted dialog answers and checks the resulting sheet, shapes, clipboard or
 * messages.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

public class JobTests
{
    [Fact]
    public void 行の高さの調整は選択した各エリアの行だけを調整率倍にする()
    {
        var excel = new ExcelHost("3:5,8:9");
        excel.Click("行の高さの調整", (DialogResult.OK, "110"));
        // Rows 3–5 and 8–9 go from 13.5 to 13.5 × 1.1 = 14.85; rounding to 9 places removes
        // floating-point noise.
        Assert.Equal(new[] { 13.5, 13.5, 14.85, 14.85, 14.85, 13.5, 13.5, 14.85, 14.85, 13.5 },
            Enumerable.Range(1, 10).Select(row => Math.Round((double)excel.Sheet.Cells[row, 1].RowHeight, 9)));
        // 行番号をつなげると int に収まらない行選択
        excel = new ExcelHost("2:3,5:5,7:8,10:11");
        // A null answer keeps the dialog's default text, and 16.2 = 13.5 × 1.2 shows that default
        // is 120.
        Assert.Empty(excel.Click("行の高さの調整", (DialogResult.OK, null)));
        Assert.Equal(16.2, Math.Round((double)excel.Sheet.Cells[11, 1].RowHeight, 9));

        // 行選択でない、調整率が範囲外か数値でない：変更なし
        excel = new ExcelHost("B2:C3");
        Assert.StartsWith("行を選択してください:", Assert.Single(excel.Click("行の高さの調整", (DialogResult.OK, null))));
        excel.Sheet.Range["2:3"].Select();
        excel.Click("行の高さの調整", (DialogResult.OK, "201"));
        excel.Click("行の高さの調整", (DialogResult.OK, "x"));
        Assert.Equal(13.5, excel.Sheet.Cells[2, 1].RowHeight);
    }

    [Fact]
    public void 列ヘッダのセル結合は次の値か左隣の値の前の行まで下に結合する()
    {
        var excel = new ExcelHost("B2:E4", "", "\t部門", "\t\t課", "\t\t\t係");
        excel.Click("列ヘッダのセル結合");
        // B2 "部門" has nothing below, so B merges to row 4; blank E2 stops above D4's value, at row
        // 3; C3 "課" reaches row 4. Distinct collapses the cells of one area.
        Assert.Equal(new[] { "$B$2:$B$4", "$E$2:$E$3", "$C$3:$C$4" },
            (from row in Enumerable.Range(2, 3)
             from column in Enumerable.Range(2, 4)
             let cell = (Excel.Range)excel.Sheet.Cells[row, column]
             where cell.MergeCells
             select (string)cell.MergeArea.Address).Distinct());
        Assert.Equal("部門", excel.Sheet.Range["B2"].Value);
    }

    static Excel.Shape[] Lines(ExcelHost excel)
    {
        return new[] { 0f, 0.5f, 1f, 3f }.Select(height => excel.Sheet.Shapes.AddLine(0, 10, 100, 10 + height)).ToArray();
    }

    [Fact]
    public void 歪んだ線を選択は高さが0より大きく0_05cm未満の線をまとめて選択する()
    {
        var excel = new ExcelHost("A1");
        Excel.Shape[] lines = Lines(excel);
        excel.Click("歪んだ線を選択");
        // Heights are 0, 0.5, 1 and 3 points; 0.05 cm is about 1.42 points, so only 0.5 and 1
        // count as skewed.
        Assert.Equal(new[] { lines[1], lines[2] }, ((Excel.DrawingObjects)excel.Application.ActiveWindow.Selection).ShapeRange);
    }

    [Fact]
    public void 選択線の歪み修正は選択した線の高さだけを0にする()
    {
        var excel = new ExcelHost("A1");
        Excel.Shape[] lines = Lines(excel);
        lines[1].Select(false);
        lines[3].Select(false);
        excel.Click("選択線の歪み修正");
        Assert.Equal(new[] { 0f, 0f, 1f, 0f }, lines.Select(line => line.Height));
    }

    [Fact]
    public void ユニーク値抽出は重複のない行をクリップボードに出力する()
    {
        var excel = new ExcelHost("A1:B5", "b\tx", "\ta", "a\tx", "", "b\tx");
        // Row 4 is blank and row 5 repeats row 1, so three rows remain; answering Yes yields them
        // sorted, No in order of first appearance.
        excel.Click("ユニーク値抽出", (DialogResult.Yes, null));
        Assert.Equal("\ta\na\tx\nb\tx", Clipboard.GetText());
        excel.Click("ユニーク値抽出", (DialogResult.No, null));
        Assert.Equal("b\tx\n\ta\na\tx", Clipboard.GetText());

        // 空白だけの選択：クリップボードはそのまま
        excel.Sheet.Range["C1:D3"].Select();
        Assert.Equal(new[] { ":値はありませんでした。" }, excel.Click("ユニーク値抽出", (DialogResult.OK, null)));
        Assert.Equal("b\tx\n\ta\na\tx", Clipboard.GetText());
    }

    [Fact]
    public void INSERT文生成は見出し行の列名でデータ行ごとにINSERT文を出力する()
    {
        var excel = new ExcelHost("B2:F4", "", "\tid\tname\tcode\tmemo", "\t1\tO'Neil\t7\t\tx", "\t2\t\t8\tok");
        excel.Sheet.Range["D2"].Font.Italic = true;
        excel.Sheet.Range["E2"].Font.Underline = 2;
        // The second of three dialogs gets the table name, bracket-quoted below with ] doubled.
        excel.Click("INSERT文生成", (DialogResult.OK, null), (DialogResult.OK, "a]b"), (DialogResult.OK, null));
        // By the expected text, italic header D2 makes code quoted though numeric, underlined
        // header E2 makes an empty memo '' where an empty name is NULL, and quotes are doubled.
        Assert.Equal("INSERT INTO [a]]b]([id],[name],[code],[memo]) VALUES(1,'O''Neil','7','');\n"
            + "INSERT INTO [a]]b]([id],[name],[code],[memo]) VALUES(2,NULL,'8','ok');", Clipboard.GetText());
        // 末尾の列名のない列を除いて選択し直す
        Assert.Equal("$B$2:$E$4", excel.Selection.Address);

        // 1行だけの選択、列名のない列の後に列名がある：何も出力しない
        excel.Sheet.Range["B2:E2"].Select();
        Assert.Equal(new[] { ":選択ｾﾙは2行以上である必要があります。処理を中断します。" }, excel.Click("INSERT文生成", (DialogResult.OK, null)));
        excel.Sheet.Range["A2:C3"].Select();
        // A blank A2 header before named columns stops generation; the clipboard keeps the earlier
        // output.
        Assert.Equal(":列名のない列が存在します。処理できません。", excel.Click("INSERT文生成", (DialogResult.OK, null), (DialogResult.OK, null)).Last());
        Assert.Equal("INSERT INTO [a]]b]([id],[name],[code],[memo]) VALUES(1,'O''Neil','7','');\n"
            + "INSERT INTO [a]]b]([id],[name],[code],[memo]) VALUES(2,NULL,'8','ok');", Clipboard.GetText());
    }
}
