/*
 * Runs the add-in for tests as Excel would: the constructor fills a new in-memory sheet from
 * tab-separated rows, selects a range, builds the ribbon and raises Load; Click presses a button,
 * answers each dialog from a queue and returns the message box texts. Tests run one at a time, so
 * only one test's dialogs are open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Office.Tools.Excel;
using Microsoft.Office.Tools.Ribbon;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Excel と同じ手順でアドインを動かす：シートを用意し、アドインを読み込んで Load を発生させ、
/// ボタンをクリックして、開いたダイアログにテストが答える
/// </summary>
public class ExcelHost
{
    public readonly Excel.Application Application = new Excel.Application();
    public readonly Excel.Worksheet Sheet;
    public readonly RibbonBase Ribbon;

    /// <param name="rows">A1 からの値（"\t" 区切り、空欄は空のセル）</param>
    public ExcelHost(string selection, params string[] rows)
    {
        Sheet = Application.ActiveSheet;
        for (int row = 0; row < rows.Length; row++)
        {
            string[] values = rows[row].Split('\t');
            for (int column = 0; column < values.Length; column++)
            {
                if (values[column] != "")
                {
                    Sheet.Cells[row + 1, column + 1].Value = double.TryParse(values[column], out double number) ? number : (object)values[column];
                }
            }
        }
        Sheet.Range[selection].Select();
        Ribbon = new GalreNo.ThisAddIn(new ApplicationFactory(), Application).CreateRibbonObjects()[0];
        Ribbon.RaiseLoad();
    }

    public Excel.Range Selection => Application.Selection;

    /// <summary>
    /// ボタンをクリックし、開いたダイアログに順に答える（InputBox には値を入れて）。表示されたメッセージを返す
    /// </summary>
    public List<string> Click(string label, params (DialogResult result, string value)[] answers)
    {
        var messages = new List<string>();
        var queue = new Queue<(DialogResult result, string value)>(answers);
        Form answered = null;
        // A Windows Forms timer ticks on this thread's message loop, which keeps running inside a
        // modal dialog, so it fires while RaiseClick is blocked.
        var timer = new Timer { Interval = 50 };
        timer.Tick += (sender, e) =>
        {
            Form form = System.Windows.Forms.Application.OpenForms.Cast<Form>().LastOrDefault();
            // The form just answered may still be listed while it closes, so it is not answered
            // twice.
            if (form == null || form == answered)
            {
                return;
            }
            answered = form;
            // Only forms with a non-public msgbox_text field are recorded, as "title:text"; an
            // InputBox still uses up an answer.
            var text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            if (text != null)
            {
                messages.Add(form.Text + ":" + text.GetValue(form));
            }
            // Dequeue throws if the button opens more dialogs than answers given; Assert.Empty
            // below catches the reverse.
            var answer = queue.Dequeue();
            if (answer.value != null)
            {
                form.Controls["txtValue"].Text = answer.value;
            }
            form.DialogResult = answer.result;
        };
        timer.Start();
        // Searches every group's buttons regardless of Visible, and Single fails if the label is
        // missing or repeated.
        Ribbon.Tabs.SelectMany(tab => tab.Groups).SelectMany(group => group.Items).OfType<RibbonButton>().Single(button => button.Label == label).RaiseClick();
        timer.Dispose();
        Assert.Empty(queue);
        return messages;
    }
}
