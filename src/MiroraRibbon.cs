using Microsoft.Office.Tools.Ribbon;
using System.Linq;
using System.Windows.Forms;

namespace GalreNo
{
    public partial class MiroraRibbon : RibbonBase
    {
        // Excelアプリケーションのインスタンス
        // リボンロード時に初期化される
        Microsoft.Office.Interop.Excel.Application application;

        internal RibbonTab tab1;
        internal RibbonGroup group1;
        internal RibbonGroup group2;
        internal RibbonGroup group4;
        internal RibbonGroup group3;
        internal RibbonButton btn行と高さの調整;
        internal RibbonButton btn列ヘッダのセル結合;
        internal RibbonButton btn列位置変換;
        internal RibbonButton btn歪んだ線を選択;
        internal RibbonButton btn選択線の歪み修正;
        internal RibbonButton btnユニーク値抽出;
        internal RibbonButton btnINSERT文生成;
        internal RibbonButton btn2列突合;
        internal RibbonButton btnTest;

        // リボンロード時
        private void MiroraRibbon_Load(object sender, RibbonUIEventArgs e)
        {
            // Excelアプリケーションを取得
            this.application =
               Globals.ThisAddIn.Application;
        }

        /// <summary>
        /// 行と高さの調整ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn行と高さの調整_Click(object sender, RibbonControlEventArgs e)
        {
            // 行を選択しているかを確認
            if(isRowSelection() == false)
            {
                System.Windows.Forms.MessageBox.Show(
                    ("このコマンドは行の高さを変更します。\r\n" +
                    "                    変更する対象の行について、行選択の状態にする必要があります。\r\n" +
                    "                    複数の行を選択しても大丈夫です。").Replace(" ", ""), "行を選択してください");
                return;
            }

            // 現在選択しているセル
            Microsoft.Office.Interop.Excel.Range selectionRange = application.ActiveWindow.Selection;

            // シートからセルを指定
            Microsoft.Office.Interop.Excel.Range cells = application.ActiveSheet.Cells;

            // 入力ボックスを生成
            var inputBox = new InputBox("行の高さの調整", "調整率を％(1～200)で入力:", "120");
            // 表示
            inputBox.ShowDialog();
            
            // 「OK」ボタンがクリックされたとき、入力された調整率で選択行の高さを変更
            if ((inputBox.DialogResult == DialogResult.OK) 
                && (int.TryParse(inputBox.txtValue.Text, out int rate)) 
                && (0 < rate && rate <= 200))
            {
                // 選択範囲のエリアごとに、その行だけを調整する
                foreach (Microsoft.Office.Interop.Excel.Range area in selectionRange.Areas)
                {
                    // 開始行を取得
                    int rowStart = area.Cells[1].Row;

                    for (int index = rowStart; index <= area.Cells[area.Count].Row; index++)
                    {
                        cells[index, 1].RowHeight = cells[index, 1].RowHeight * (rate / 100d);
                    }
                }
            }
            inputBox.Dispose();
        }

        /// <summary>
        /// 行選択の状態になっているかの関数
        /// </summary>
        /// <returns>行選択の状態ならtrue</returns>
        bool isRowSelection()
        {
            // Whole-row addresses reduce to digits only: "$3:$5" becomes "35", however many
            // digits. Any column letter is no digit, which rejects cell or column selections.
            return (this.application.Selection as Microsoft.Office.Interop.Excel.Range)
                .Address.Replace(",", "").Replace("$", "").Replace(":", "").All(char.IsDigit);
        }

        private void btnTest_Click(object sender, RibbonControlEventArgs e)
        {
            System.Windows.Forms.MessageBox.Show(
                ((this.application.Selection as Microsoft.Office.Interop.Excel.Range).Address));
        }

        private void btnユニーク値抽出_Click(object sender, RibbonControlEventArgs e)
        {
            var selectionRange = application.ActiveWindow.Selection as Microsoft.Office.Interop.Excel.Range;

            var values = new System.Collections.Generic.List<string>();

            for (int row = 1; row <= selectionRange.Rows.Count; row++)
            {
                var value = string.Empty;
                for (int col = 1; col <= selectionRange.Columns.Count; col++)
                {
                    // Every cell, including the first, adds a leading tab, and an empty cell adds
                    // only its tab. The row key therefore keeps column positions, so "a", "", "b"
                    // becomes "a\t\tb" once the first tab is dropped.
                    value += "\t" + selectionRange[row, col].Value;
                }

                // A row counts as empty when it holds only tabs and spaces. Only the tab before the
                // first cell is dropped, so leading blank cells keep their columns.
                if (value.TrimStart('\t').Replace(" ", "") != string.Empty)
                {
                    values.Add(value.Substring(1));
                }
            }

            if(values.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show("値はありませんでした。");
            }
            else
            {
                // Duplicates are removed before sorting, and Distinct keeps the first occurrence
                // in row order. That order is what gets copied when the user answers No.
                values = values.Distinct().ToList();
                DialogResult result = System.Windows.Forms.MessageBox.Show("クリップボードに出力します。\nその前に内容をソートしますか？",
                    "抽出完了", System.Windows.Forms.MessageBoxButtons.YesNoCancel);
                if(result == System.Windows.Forms.DialogResult.Cancel)
                {
                    return;
                }
                else if(result == System.Windows.Forms.DialogResult.Yes)
                {
                    values.Sort();
                }
                // Rows are joined with "\n", so each row of the selection becomes one line on the
                // clipboard.
                System.Windows.Forms.Clipboard.SetText(string.Join("\n", values));
            }
        }
    }
}
