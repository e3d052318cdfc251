namespace GalreNo
{
    using Microsoft.Office.Tools.Ribbon;
    using System;
    using System.Data;
    using System.Linq;
    using System.Runtime;
    using Excel = Microsoft.Office.Interop.Excel;


    public partial class MiroraRibbon : Microsoft.Office.Tools.Ribbon.RibbonBase
    {

        /// <summary>
        /// テーブル構成定義用内部クラス
        /// </summary>
        private class TableColumn
        {
            public TableColumn(string Name)
            {
                this.Name = Name;
            }

            /// <summary>
            /// カラム名
            /// </summary>
            public string Name { get; }
            /// 文字列属性
            public bool isStringAttr { get; set; }
            /// Null可能
            public bool isUseNull { get; set; }
        }

        /// <summary>
        /// 空白判定関数
        /// </summary>
        /// <param name="range"></param>
        /// <returns></returns>
        private bool isNullOrBlank(Excel.Range range)
        {
            // Treats an empty cell and a value whose text is empty as the same blank case.
            return range.Value == null || range.Value.ToString() == String.Empty;
        }


        private void btn歪んだ線を選択_Click(object sender, RibbonControlEventArgs e)
        {
            foreach (Excel.Shape shape in this.application.ActiveSheet.Shapes)
            {
                // Height is in points; 0.035277778 cm per point turns it into centimetres, so a
                // shape qualifies when its height is nonzero but under 0.05 cm (about 1.4 pt).
                // Shapes of height exactly 0 are already flat and are skipped.
                if ( shape.Height != 0 && Math.Abs(shape.Height * 0.035277778) < 0.05 ) {
                    // Passing false adds to the current selection instead of replacing it, so
                    // every qualifying shape ends up selected together.
                    shape.Select(false);
                }
            };
        }

        private void btn選択線の歪み修正_Click(object sender, RibbonControlEventArgs e)
        {
            foreach (Excel.Shape shape in this.application.ActiveWindow.Selection.ShapeRange)
            {
                // A height of 0 makes each line horizontal; the handler expects the current
                // selection to be shapes, as left by the select button.
                shape.Height = 0 ;
            };
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public MiroraRibbon()
            : base(Globals.Factory.GetRibbonFactory())
        {
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is only set by designer code, so it may still be null here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MiroraRibbon));
            tab1 = this.Factory.CreateRibbonTab();
            group1 = this.Factory.CreateRibbonGroup();
            btn行と高さの調整 = this.Factory.CreateRibbonButton();
            btn列ヘッダのセル結合 = this.Factory.CreateRibbonButton();
            btn列位置変換 = this.Factory.CreateRibbonButton();
            group4 = this.Factory.CreateRibbonGroup();
            btn歪んだ線を選択 = this.Factory.CreateRibbonButton();
            btn選択線の歪み修正 = this.Factory.CreateRibbonButton();
            group3 = this.Factory.CreateRibbonGroup();
            btnユニーク値抽出 = this.Factory.CreateRibbonButton();
            btnINSERT文生成 = this.Factory.CreateRibbonButton();
            btn2列突合 = this.Factory.CreateRibbonButton();
            group2 = this.Factory.CreateRibbonGroup();
            btnTest = this.Factory.CreateRibbonButton();
            tab1.SuspendLayout();
            group1.SuspendLayout();
            group4.SuspendLayout();
            group3.SuspendLayout();
            group2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tab1
            // 
            this.tab1.ControlId.ControlIdType = Microsoft.Office.Tools.Ribbon.RibbonControlIdType.Office;
            this.tab1.Groups.Add(this.group1);
            this.tab1.Groups.Add(this.group4);
            this.tab1.Groups.Add(this.group3);
            this.tab1.Groups.Add(this.group2);
            this.tab1.Label = "Mirora";
            this.tab1.Name = "tab1";
            // 
            // group1
            // 
            this.group1.Items.Add(this.btn行と高さの調整);
            this.group1.Items.Add(this.btn列ヘッダのセル結合);
            this.group1.Items.Add(this.btn列位置変換);
            this.group1.Label = "セル操作";
            this.group1.Name = "group1";
            // 
            // btn行と高さの調整
            // 
            this.btn行と高さの調整.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btn行と高さの調整.Image = ((System.Drawing.Image)(resources.GetObject("btn行と高さの調整.Image")));
            this.btn行と高さの調整.Label = "行の高さの調整";
            this.btn行と高さの調整.Name = "btn行と高さの調整";
            this.btn行と高さの調整.ShowImage = true;
            this.btn行と高さの調整.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btn行と高さの調整_Click);
            // 
            // btn列ヘッダのセル結合
            // 
            this.btn列ヘッダのセル結合.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btn列ヘッダのセル結合.Image = ((System.Drawing.Image)(resources.GetObject("btn列ヘッダのセル結合.Image")));
            this.btn列ヘッダのセル結合.Label = "列ヘッダのセル結合";
            this.btn列ヘッダのセル結合.Name = "btn列ヘッダのセル結合";
            this.btn列ヘッダのセル結合.ShowImage = true;
            this.btn列ヘッダのセル結合.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btn列ヘッダのセル結合_Click);
            // 
            // btn列位置変換
            // 
            this.btn列位置変換.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btn列位置変換.Image = ((System.Drawing.Image)(resources.GetObject("btn列位置変換.Image")));
            this.btn列位置変換.Label = "列位置変換";
            this.btn列位置変換.Name = "btn列位置変換";
            this.btn列位置変換.ShowImage = true;
            this.btn列位置変換.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btn列位置変換_Click);
            // 
            // group4
            // 
            this.group4.Items.Add(this.btn歪んだ線を選択);
            this.group4.Items.Add(this.btn選択線の歪み修正);
            this.group4.Label = "シェイプ操作";
            this.group4.Name = "group4";
            // 
            // btn歪んだ線を選択
            // 
            this.btn歪んだ線を選択.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btn歪んだ線を選択.Image = ((System.Drawing.Image)(resources.GetObject("btn歪んだ線を選択.Image")));
            this.btn歪んだ線を選択.Label = "歪んだ線を選択";
            this.btn歪んだ線を選択.Name = "btn歪んだ線を選択";
            this.btn歪んだ線を選択.ShowImage = true;
            this.btn歪んだ線を選択.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btn歪んだ線を選択_Click);
            // 
            // btn選択線の歪み修正
            // 
            this.btn選択線の歪み修正.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btn選択線の歪み修正.Image = ((System.Drawing.Image)(resources.GetObject("btn選択線の歪み修正.Image")));
            this.btn選択線の歪み修正.Label = "選択線の歪み修正";
            this.btn選択線の歪み修正.Name = "btn選択線の歪み修正";
            this.btn選択線の歪み修正.ShowImage = true;
            this.btn選択線の歪み修正.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btn選択線の歪み修正_Click);
            // 
            // group3
            // 
            this.group3.Items.Add(this.btnユニーク値抽出);
            this.group3.Items.Add(this.btnINSERT文生成);
            this.group3.Items.Add(this.btn2列突合);
            this.group3.Label = "データ生成";
            this.group3.Name = "group3";
            // 
            // btnユニーク値抽出
            // 
            this.btnユニーク値抽出.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnユニーク値抽出.Image = ((System.Drawing.Image)(resources.GetObject("btnユニーク値抽出.Image")));
            this.btnユニーク値抽出.Label = "ユニーク値抽出";
            this.btnユニーク値抽出.Name = "btnユニーク値抽出";
            this.btnユニーク値抽出.ShowImage = true;
            this.btnユニーク値抽出.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnユニーク値抽出_Click);
            // 
            // btnINSERT文生成
            // 
            this.btnINSERT文生成.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnINSERT文生成.Image = ((System.Drawing.Image)(resources.GetObject("btnINSERT文生成.Image")));
            this.btnINSERT文生成.Label = "INSERT文生成";
            this.btnINSERT文生成.Name = "btnINSERT文生成";
            this.btnINSERT文生成.ShowImage = true;
            this.btnINSERT文生成.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnINSERT文生成_Click);
            // 
            // btn2列突合
            // 
            this.btn2列突合.Label = "2列突合";
            this.btn2列突合.Name = "btn2列突合";
            this.btn2列突合.Visible = false;
            // 
            // group2
            // 
            this.group2.Items.Add(this.btnTest);
            this.group2.Label = "テスト";
            this.group2.Name = "group2";
            this.group2.Visible = false;
            // 
            // btnTest
            // 
            this.btnTest.Label = "Test";
            this.btnTest.Name = "btnTest";
            this.btnTest.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnTest_Click);
            // 
            // MiroraRibbon
            // 
            this.Name = "MiroraRibbon";
            this.RibbonType = "Microsoft.Excel.Workbook";
            this.Tabs.Add(this.tab1);
            this.Load += new Microsoft.Office.Tools.Ribbon.RibbonUIEventHandler(this.MiroraRibbon_Load);
            this.tab1.ResumeLayout(false);
            this.tab1.PerformLayout();
            this.group1.ResumeLayout(false);
            this.group1.PerformLayout();
            this.group4.ResumeLayout(false);
            this.group4.PerformLayout();
            this.group3.ResumeLayout(false);
            this.group3.PerformLayout();
            this.group2.ResumeLayout(false);
            this.group2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
   }
}
