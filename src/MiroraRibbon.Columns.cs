/*
 * Two Excel ribbon button handlers. The first merges the blank cells under header labels in the
 * selected block, so each label spans the rows it groups. The second converts between column
 * letters and column numbers. Both read the live workbook through the shared application field.
 * The merge works on the active sheet's current selection, while the converter takes input from a
 * dialog and reports results in message boxes.
 */
using System;
using System.Text.RegularExpressions;
using Excel = Microsoft.Office.Interop.Excel;
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;

namespace GalreNo
{
    public partial class MiroraRibbon
    {
        /// <summary>
        /// 列ヘッダーのセルの結合
        /// </summary>
        private void btn列ヘッダのセル結合_Click(object sender, RibbonControlEventArgs e)
        {
            Excel.Worksheet sheet = application.ActiveSheet;
            Excel.Range selection = application.ActiveWindow.Selection;
            Excel.Range cells = application.ActiveSheet.Cells;

            int startRow;
            // Columns are walked from the rightmost down to the second. In each, a run from
            // startRow is merged when the next row has a value in this column or in the column to
            // its left, so a right-hand label never spans past the start of a new left-hand group.
            for (int c = selection.Cells[selection.Count].Column; c > selection.Cells[1].Column; c--)
            {
                startRow = selection.Cells[1].Row;
                for (int r = startRow; r <= selection.Cells[selection.Count].Row; r++)
                {
                    if (!isNullOrBlank(cells[r + 1, c]) || !isNullOrBlank(cells[r + 1, c - 1]) || r >= selection.Cells[selection.Count].Row)
                    {
                        sheet.Range[cells[startRow, c], cells[r, c]].Merge();
                        startRow = r + 1;
                    }
                }
            }

            // The first column has no left neighbour, so its runs end only at its own next
            // non-blank cell or at the selection's last row.
            startRow = selection.Cells[1].Row;
            for (int r = startRow; r <= selection.Cells[selection.Count].Row; r++)
            {
                if (!isNullOrBlank(cells[r + 1, selection.Cells[1].Column]) || r >= selection.Cells[selection.Count].Row)
                {
                    sheet.Range[cells[startRow, selection.Cells[1].Column], cells[r, selection.Cells[1].Column]].Merge();
                    startRow = r + 1;
                }
            }
        }

        /// <summary>
        /// 列位置変換（列名と列番号の相互変換）
        /// </summary>
        private void btn列位置変換_Click(object sender, RibbonControlEventArgs e)
        {
            var inputBox = new InputBox("列位置変換", "列名(A～XFD)または列番号(1～16384)を入力:", "");
            inputBox.ShowDialog();
            if (inputBox.DialogResult != DialogResult.OK)
            {
                return;
            }

            // 列名（小文字も可）または列番号から列番号を求める
            string text = inputBox.txtValue.Text.ToUpperInvariant();
            int column = 0;
            // Letters are read as bijective base 26: "XFD" gives (24×26+6)×26+4 = 16384.
            if (Regex.IsMatch(text, "^[A-Z]{1,3}$"))
            {
                foreach (char letter in text)
                {
                    column = column * 26 + (letter - 'A' + 1);
                }
            }
            else if (Regex.IsMatch(text, "^[0-9]{1,5}$"))
            {
                column = int.Parse(text);
            }

            // Text matching neither pattern leaves column at 0, so it is rejected here.
            if (column < 1 || 16384 < column)
            {
                MessageBox.Show("列名(A～XFD)または列番号(1～16384)ではありません。", "列位置変換");
                return;
            }

            // 列番号から列名を求める
            string name = string.Empty;
            // Subtracting 1 before each % and / makes up for the missing zero digit: 16384 yields
            // D, then 630 yields F, then 24 yields X, giving "XFD".
            for (int n = column; n > 0; n = (n - 1) / 26)
            {
                name = (char)('A' + (n - 1) % 26) + name;
            }
            MessageBox.Show($"列名：{name}\r\n列番号：{column}", "列位置変換");
        }
    }
}
