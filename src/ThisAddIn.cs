/*
 * Constructing ThisAddIn records the factory and the instance in the static Globals and keeps the
 * Excel application; the hosts then call CreateRibbonObjects, which returns one new MiroraRibbon
 * per call. A later instance overwrites both Globals fields.
 */
using Microsoft.Office.Tools.Excel;
using Microsoft.Office.Tools.Ribbon;
using Excel = Microsoft.Office.Interop.Excel;

namespace GalreNo
{
    /// <summary>
    /// アドイン本体：Excel がアドインを読み込むときに生成する
    /// </summary>
    public sealed class ThisAddIn
    {
        // Excelアプリケーション
        internal Excel.Application Application;

        public ThisAddIn(ApplicationFactory factory, Excel.Application application)
        {
            Globals.Factory = factory;
            Globals.ThisAddIn = this;
            this.Application = application;
        }

        /// <summary>
        /// アドインのリボンを生成する
        /// </summary>
        public RibbonBase[] CreateRibbonObjects()
        {
            return new RibbonBase[] { new MiroraRibbon() };
        }
    }

    internal static class Globals
    {
        internal static ThisAddIn ThisAddIn;
        internal static ApplicationFactory Factory;
    }
}
