/*
 * Builds SQL INSERT statements from the current Excel selection and places them on the clipboard.
 * The click handler first checks that the selection spans at least two rows and gets the user to
 * confirm the conversion rules. It then reads the first selected row as column headers into
 * TableColumn entries, using header font style and data contents to choose quoting and blank
 * handling. Next it asks for a table name, and finally writes one statement per data row. Every
 * step takes its rows and columns from the first and last cells of the same selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Excel = Microsoft.Office.Interop.Excel;
using Office = Microsoft.Office.Core;
using System.Windows.Forms;

namespace GalreNo
{
    public partial class MiroraRibbon
    {
        /// <summary>
        /// INSERT文生成ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnINSERT文生成_Click(object sender,Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            Excel.Worksheet ws = application.ActiveSheet;
            Excel.Range selectedRange = application.ActiveWindow.Selection;
            Excel.Range cells = application.ActiveSheet.Cells;
            // The first and last cells' row numbers give the count of data rows, so a selection of
            // A1:C1 gives 0 and is refused, while A1:C3 gives 2.
            dynamic dataRowCount = selectedRange.Cells[selectedRange.Count].Row - selectedRange.Cells[1].Row;
            if(dataRowCount == 0)
            {
                MessageBox.Show("選択ｾﾙは2行以上である必要があります。処理を中断します。");
            }
            else
            {
                var result = MessageBox.Show(
                    @"現在セル選択している範囲につき以下の仕様でSQLを生成します。
                 1)1行目はテーブル列名／2行目以降がデータ行とみなします。
                 2)文字データの自動判定をしますが、列名をイタリックに設定すると、文字データ※とみなします。
                   ※データにクォーテーションを付すかという違いです。
                 3)空白データはNULLとして扱います。NULLでなく空文字が良い場合は、該当の列名に下線を付して下さい。
                仕様が問題ない場合は、OKをクリックしてください".Replace(" ",""),"仕様の確認",MessageBoxButtons.OKCancel);
                // Cancel ends the handler before any header is read or any selection is changed.
                if(result == DialogResult.Cancel)
                {
                    return;
                }

                List<TableColumn> tableColumnList = new List<TableColumn>();
                int blankHeaderCount = 0;
                // A blank header is only counted, but a named header that follows one aborts the
                // run, so unnamed columns are accepted only at the right end of the selection.
                for(int col = selectedRange.Cells[1].Column; col <= selectedRange.Cells[selectedRange.Count].Column; col++)
                {
                    if(isNullOrBlank(cells[selectedRange.Cells[1].Row, col]) == true)
                    {
                        blankHeaderCount += 1;
                        continue;
                    }
                    if(blankHeaderCount > 0)
                    {
                        MessageBox.Show("列名のない列が存在します。処理できません。");
                        return;
                    }
                    //テーブルの列情報はそのまま格納する
                    TableColumn tableColumn = new TableColumn(cells[selectedRange.Cells[1].Row, col].Value);

                    //1行目のセルの内容に基づき、文字追加判定
                    if(ws.Range[cells[selectedRange.Cells[1].Row, col].Address[1, 1]].Font.Italic) { 
                        // An italic header forces quoting, even when every value in the column
                        // parses as a number.
                        tableColumn.isStringAttr=true; 
                    } else {                                    
                        // A single non-blank value that double.TryParse rejects makes the whole
                        // column quoted; for example, values "12" and "abc" quote both rows.
                        for(int row = selectedRange.Cells[1].Row + 1; row <= selectedRange.Cells[selectedRange.Count].Row; row++) {
                            if(isNullOrBlank(cells[row, col]) == false && double.TryParse(cells[row, col].Value.ToString(),out double _) == false) {
                                tableColumn.isStringAttr = true;
                                break;
                            }
                        }
                    }
                    // A single underline marks the header; such a column writes ''
                    // for blank cells instead of NULL.
                    tableColumn.isUseNull = !( ws.Range[cells[selectedRange.Cells[1].Row, col].Address[1, 1]].Font.Underline == (int)Excel.XlUnderlineStyle.xlUnderlineStyleSingle );

                    tableColumnList.Add(tableColumn);
                }

                //列名のない末尾の列を除いて選択し直す
                if(blankHeaderCount > 0)
                {
                    // The reselection drops the trailing unnamed columns from the visible
                    // selection; the row loop below already limits itself to tableColumnList.
                    ws.Range[ws.Cells[selectedRange.Cells[1].Row, selectedRange.Cells[1].Column], ws.Cells[selectedRange.Cells[selectedRange.Count].Row, selectedRange.Cells[selectedRange.Count].Column - blankHeaderCount]].Select();
                }

                //INSERT INTO句生成
                var inputTableName = new InputBox("テーブル名の入力","INSERT文に入力するテーブル名を入力してください。","");
                inputTableName.ShowDialog();
                string tableName = inputTableName.txtValue.Text;
                // Closing the dialog or leaving the name empty stops here, after the selection may
                // already have been narrowed.
                if(inputTableName.DialogResult != DialogResult.OK || tableName == string.Empty)
                {
                    return;
                }
                // The interpolated {{0}} becomes {0} for string.Format, and any ] in the table
                // name is doubled. For example, table a]b with columns Id and Name gives INSERT
                // INTO [a]]b]([Id],[Name]).
                string sqlHeader = string.Format($"INSERT INTO [{tableName.Replace("]", "]]")}]([{{0}}])",string.Join("],[",from tableColumn in tableColumnList select (tableColumn.Name)));

                List<string> sql = new List<string>();
                for(int row = selectedRange.Cells[1].Row + 1; row <= selectedRange.Cells[selectedRange.Count].Row; row++)
                {
                    // col moves in step with tableColumnList, so values line up with headers only
                    // because every accepted column is contiguous from the first selected column.
                    int col = selectedRange.Cells[1].Column;
                    List<string> insertVals = new List<string>();
                    foreach(TableColumn tableColumn in tableColumnList)
                    {
                        string insertVal;
                        // Blank cells become NULL, or '' when the header is underlined, whether
                        // the column is quoted or not.
                        if(isNullOrBlank(cells[row, col]))
                        {
                            insertVal = tableColumn.isUseNull ? "NULL" : "''";
                        }
                        else
                        {
                            insertVal = cells[row, col].Value.ToString();
                            // Embedded single quotes are doubled, so O'Neil is written as
                            // 'O''Neil'; unquoted values are inserted exactly as their ToString
                            // text.
                            if(tableColumn.isStringAttr) insertVal = $"'{insertVal.Replace("'", "''")}'";
                        }
                        insertVals.Add(insertVal);
                        col++;
                    }
                    // Each data row produces its own complete statement that ends with a
                    // semicolon.
                    sql.Add($"{sqlHeader} VALUES({string.Join(",",insertVals)});");
                }

                // Statements are joined with a bare line feed, and they replace whatever text was
                // on the clipboard.
                System.Windows.Forms.Clipboard.SetText(string.Join("\n",sql));
                MessageBox.Show("SQLがクリップボードに格納されました。");
            }
        }

    }

}
