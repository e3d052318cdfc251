// Excel（Microsoft.Office.Interop.Excel）のスタンドイン。
// Excel もその相互運用アセンブリもここでは動かないため、アドインが呼ぶメンバーだけを
// メモリ上のシートで Excel と同じように動かす。VARIANT を返すメンバーは dynamic を返す。
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// アプリケーション：空のシートが1枚、A1 を選択した状態で始まる
    /// </summary>
    public class Application
    {
        public Application()
        {
            ActiveWindow = new Window();
            ActiveSheet = new Worksheet(ActiveWindow);
            ActiveSheet.Range["A1"].Select();
        }

        public Window ActiveWindow { get; }
        public dynamic ActiveSheet { get; }
        public dynamic Selection => ActiveWindow.Selection;
    }

    public class Window
    {
        /// <summary>
        /// 選択中のセル範囲、またはシェイプを選択中なら DrawingObjects
        /// </summary>
        public dynamic Selection { get; internal set; }
    }

    /// <summary>
    /// シェイプ選択時の Selection
    /// </summary>
    public class DrawingObjects
    {
        public List<Shape> ShapeRange { get; } = new List<Shape>();
    }

    public class Worksheet
    {
        internal const int MaxRows = 1048576, MaxColumns = 16384;
        internal readonly Window window;
        internal readonly Dictionary<(int, int), Cell> cells = new Dictionary<(int, int), Cell>();
        internal readonly Dictionary<int, double> rowHeights = new Dictionary<int, double>();
        internal readonly List<Range> mergedAreas = new List<Range>();

        public Worksheet(Window window)
        {
            this.window = window;
            Cells = new Range(this, 1, 1, MaxRows, MaxColumns);
            Range = new SheetRange(this);
            Shapes = new Shapes(this);
        }

        public Range Cells { get; }
        /// <summary>
        /// Range["B2:D5"]、Range[セル1, セル2]
        /// </summary>
        public SheetRange Range { get; }
        public Shapes Shapes { get; }
        /// <summary>
        /// Fixed at 13.5 in this stub, while Excel derives the standard row height from the
        /// workbook's standard font.
        /// </summary>
        public double StandardHeight => 13.5;

        internal Cell CellAt(int row, int column)
        {
            if (!cells.TryGetValue((row, column), out Cell cell))
            {
                cells[(row, column)] = cell = new Cell();
            }
            return cell;
        }
    }

    public enum XlUnderlineStyle
    {
        xlUnderlineStyleNone = -4142,
        xlUnderlineStyleSingle = 2
    }

    internal class Cell
    {
        public object Value;
        public bool Italic;
        public int Underline = (int)XlUnderlineStyle.xlUnderlineStyleNone;
    }

    public class SheetRange
    {
        static readonly Regex cellPattern = new Regex(@"^\$?([A-Z]*)\$?([0-9]*)$");
        readonly Worksheet sheet;

        internal SheetRange(Worksheet sheet)
        {
            this.sheet = sheet;
        }

        /// <summary>
        /// アドレス（"A1"、"B2:D5"、"3:5"、"B:D"、"3:5,8:9"）の範囲
        /// </summary>
        public Range this[object cell1]
        {
            get
            {
                var areas = ((string)cell1).ToUpperInvariant().Split(',').Select(area =>
                {
                    // An end the pattern does not match, such as "1A", leaves every group empty
                    // and so falls back to the sheet's first or last row and column, whereas Excel
                    // rejects such an address.
                    var ends = area.Split(':').Select(end => cellPattern.Match(end)).ToArray();
                    var first = ends[0].Groups;
                    var last = ends[ends.Length - 1].Groups;
                    // 列名だけなら列全体、行番号だけなら行全体
                    return new Range(sheet,
                        first[2].Value == "" ? 1 : int.Parse(first[2].Value), ColumnNumber(first[1].Value, 1),
                        last[2].Value == "" ? Worksheet.MaxRows : int.Parse(last[2].Value), ColumnNumber(last[1].Value, Worksheet.MaxColumns));
                }).ToList();
                return areas.Count == 1 ? areas[0] : new Range(areas);
            }
        }

        /// <summary>
        /// 2つのセル（範囲またはアドレス）を対角とする範囲
        /// </summary>
        public Range this[object cell1, object cell2]
        {
            get
            {
                Range a = cell1 as Range ?? this[cell1], b = cell2 as Range ?? this[cell2];
                return new Range(sheet, Math.Min(a.top, b.top), Math.Min(a.left, b.left), Math.Max(a.bottom, b.bottom), Math.Max(a.right, b.right));
            }
        }

        static int ColumnNumber(string letters, int whenEmpty)
        {
            return letters == "" ? whenEmpty : letters.Aggregate(0, (number, letter) => number * 26 + letter - 'A' + 1);
        }
    }

    /// <summary>
    /// 1つ以上の矩形エリアからなるセル範囲
    /// </summary>
    public class Range
    {
        internal readonly Worksheet sheet;
        // 最初のエリアの上下左右
        internal readonly int top, left, bottom, right;
        readonly List<Range> areas;
        // Rows、Columns のときの行数、列数
        int? count;

        internal Range(Worksheet sheet, int row1, int column1, int row2, int column2)
        {
            this.sheet = sheet;
            top = Math.Min(row1, row2);
            bottom = Math.Max(row1, row2);
            left = Math.Min(column1, column2);
            right = Math.Max(column1, column2);
            areas = new List<Range> { this };
        }

        internal Range(List<Range> areas)
            : this(areas[0].sheet, areas[0].top, areas[0].left, areas[0].bottom, areas[0].right)
        {
            this.areas = areas;
        }

        /// <summary>
        /// 最初のエリアの左上から行ごとに数えた index 番目のセル
        /// </summary>
        public dynamic this[int index] => At((index - 1) / (right - left + 1) + 1, (index - 1) % (right - left + 1) + 1);

        /// <summary>
        /// 最初のエリアの左上を [1, 1] としたセル
        /// </summary>
        public dynamic this[int row, int column] => At(row, column);

        public Range Cells => this;
        public Range Rows => new Range(sheet, top, left, bottom, right) { count = bottom - top + 1 };
        public Range Columns => new Range(sheet, top, left, bottom, right) { count = right - left + 1 };
        public int Count => count ?? areas.Sum(area => (area.bottom - area.top + 1) * (area.right - area.left + 1));
        public int Row => top;
        public int Column => left;
        public List<Range> Areas => areas;
        public RangeAddress Address => new RangeAddress(this);
        public Font Font => new Font(this);

        public dynamic Value
        {
            // Reads only the top-left cell, unlike Excel, where a multi-cell range returns a
            // two-dimensional array.
            get => sheet.CellAt(top, left).Value;
            set
            {
                foreach (Cell cell in EachCell())
                {
                    cell.Value = value;
                }
            }
        }

        /// <summary>
        /// 最初の行の高さ。設定するとすべての行に反映
        /// </summary>
        public dynamic RowHeight
        {
            // Returns the top row's height even when the rows differ, where Excel returns null for
            // mixed heights.
            get => sheet.rowHeights.TryGetValue(top, out double height) ? height : sheet.StandardHeight;
            set
            {
                foreach (Range area in areas)
                {
                    for (int row = area.top; row <= area.bottom; row++)
                    {
                        sheet.rowHeights[row] = (double)value;
                    }
                }
            }
        }

        public bool MergeCells => MergedArea() != null;

        /// <summary>
        /// 左上のセルを含む結合範囲、結合されていなければそのセル
        /// </summary>
        public Range MergeArea => MergedArea() ?? At(1, 1);

        /// <summary>
        /// エリアごとに結合し、左上の値だけを残す
        /// </summary>
        public void Merge()
        {
            foreach (Range area in areas.Where(area => area.Count > 1))
            {
                object value = area.Value;
                area.Value = null;
                // Merges without the warning Excel shows when DisplayAlerts is on and several
                // cells hold values; as in Excel, only the top-left value is kept.
                area.At(1, 1).Value = value;
                sheet.mergedAreas.Add(area);
            }
        }

        public void Select()
        {
            sheet.window.Selection = this;
        }

        Range At(int row, int column)
        {
            return new Range(sheet, top + row - 1, left + column - 1, top + row - 1, left + column - 1);
        }

        Range MergedArea()
        {
            return sheet.mergedAreas.FirstOrDefault(area => area.top <= top && top <= area.bottom && area.left <= left && left <= area.right);
        }

        internal IEnumerable<Cell> EachCell()
        {
            return from area in areas
                   from row in Enumerable.Range(area.top, area.bottom - area.top + 1)
                   from column in Enumerable.Range(area.left, area.right - area.left + 1)
                   select sheet.CellAt(row, column);
        }

        /// <summary>
        /// Excel と同じ書式のアドレス（"$B$2:$D$5"、行全体 "$3:$5"、列全体 "$B:$D"、エリアは "," 区切り）
        /// </summary>
        internal string Format(bool rowAbsolute, bool columnAbsolute)
        {
            string r = rowAbsolute ? "$" : "", c = columnAbsolute ? "$" : "";
            return string.Join(",", areas.Select(area =>
                area.left == 1 && area.right == Worksheet.MaxColumns ? $"{r}{area.top}:{r}{area.bottom}"
                : area.top == 1 && area.bottom == Worksheet.MaxRows ? $"{c}{ColumnName(area.left)}:{c}{ColumnName(area.right)}"
                : area.Count == 1 ? $"{c}{ColumnName(area.left)}{r}{area.top}"
                : $"{c}{ColumnName(area.left)}{r}{area.top}:{c}{ColumnName(area.right)}{r}{area.bottom}"));
        }

        static string ColumnName(int column)
        {
            return column == 0 ? "" : ColumnName((column - 1) / 26) + (char)('A' + (column - 1) % 26);
        }
    }

    /// <summary>
    /// Range.Address：文字列としても、COM のパラメーター付きプロパティ Address[RowAbsolute, ColumnAbsolute] としても使える
    /// </summary>
    public class RangeAddress
    {
        readonly Range range;

        internal RangeAddress(Range range)
        {
            this.range = range;
        }

        public string this[object rowAbsolute, object columnAbsolute] => range.Format(Convert.ToBoolean(rowAbsolute), Convert.ToBoolean(columnAbsolute));

        public string Replace(string oldValue, string newValue) => ToString().Replace(oldValue, newValue);

        public override string ToString() => range.Format(true, true);

        public static implicit operator string(RangeAddress address) => address.ToString();
    }

    /// <summary>
    /// 範囲のフォント：読むと左上のセル、設定するとすべてのセル
    /// </summary>
    public class Font
    {
        readonly Range range;

        internal Font(Range range)
        {
            this.range = range;
        }

        public dynamic Italic
        {
            // Like Underline below, reads the first cell of the range, where Excel returns null
            // when the cells differ.
            get => range.EachCell().First().Italic;
            set
            {
                foreach (Cell cell in range.EachCell())
                {
                    cell.Italic = value;
                }
            }
        }

        public dynamic Underline
        {
            get => range.EachCell().First().Underline;
            set
            {
                foreach (Cell cell in range.EachCell())
                {
                    cell.Underline = value;
                }
            }
        }
    }

    public class Shapes : IEnumerable
    {
        readonly Worksheet sheet;
        readonly List<Shape> shapes = new List<Shape>();

        internal Shapes(Worksheet sheet)
        {
            this.sheet = sheet;
        }

        public Shape AddLine(float BeginX, float BeginY, float EndX, float EndY)
        {
            // Only the vertical extent is kept; the X arguments and the line's position are
            // dropped, while an Excel line keeps its begin and end points.
            var shape = new Shape(sheet) { Height = Math.Abs(EndY - BeginY) };
            shapes.Add(shape);
            return shape;
        }

        public IEnumerator GetEnumerator() => shapes.GetEnumerator();
    }

    public class Shape
    {
        readonly Worksheet sheet;

        internal Shape(Worksheet sheet)
        {
            this.sheet = sheet;
        }

        public float Height { get; set; }

        /// <summary>
        /// Replace が false ならシェイプの選択に追加し、true なら選択を置き換える
        /// </summary>
        public void Select(object Replace)
        {
            DrawingObjects selection = sheet.window.Selection as DrawingObjects;
            if (selection == null || Convert.ToBoolean(Replace))
            {
                sheet.window.Selection = selection = new DrawingObjects();
            }
            selection.ShapeRange.Add(this);
        }
    }
}
