/*
 * Checks that loading the add-in shows one Mirora tab with three visible groups and that clicks
 * reach the sheet, then tests column name and number conversion, including out-of-range input and
 * Cancel.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class RibbonTests
{
    [Fact]
    public void アドインを読み込むとリボンが表示されクリックがExcelに届く()
    {
        var excel = new ExcelHost("B2:C3");

        var tab = Assert.Single(excel.Ribbon.Tabs);
        Assert.Equal("Mirora", tab.Label);
        Assert.Equal(new[] { "セル操作:行の高さの調整,列ヘッダのセル結合,列位置変換", "シェイプ操作:歪んだ線を選択,選択線の歪み修正", "データ生成:ユニーク値抽出,INSERT文生成" },
            tab.Groups.Where(group => group.Visible).Select(group => group.Label + ":" + string.Join(",", group.Items.Where(item => item.Visible).Select(item => item.Label))));
        // Test is not among the visible items, but ExcelHost.Click ignores Visible; its message
        // has an empty title and the selection address.
        Assert.Equal(new[] { ":$B$2:$C$3" }, excel.Click("Test", (DialogResult.OK, null)));
    }

    [Fact]
    public void 列位置変換は列名と列番号を相互に変換する()
    {
        var excel = new ExcelHost("A1");

        // Lowercase input is accepted: AB = 1 × 26 + 2 = 28, and 28 converts back to AB.
        Assert.Equal(new[] { "列位置変換:列名：AB\r\n列番号：28" }, excel.Click("列位置変換", (DialogResult.OK, "ab"), (DialogResult.OK, null)));
        Assert.Equal(new[] { "列位置変換:列名：AB\r\n列番号：28" }, excel.Click("列位置変換", (DialogResult.OK, "28"), (DialogResult.OK, null)));
        foreach (string input in new[] { "A1", "16385", "XFE" })
        {
            Assert.Equal(new[] { "列位置変換:列名(A～XFD)または列番号(1～16384)ではありません。" }, excel.Click("列位置変換", (DialogResult.OK, input), (DialogResult.OK, null)));
        }
        Assert.Empty(excel.Click("列位置変換", (DialogResult.Cancel, "28")));
    }
}
