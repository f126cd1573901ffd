using System;
using System.Windows.Forms;
using ELLATRO.BLDConfigurator.Common;

namespace ELLATRO.BLDConfigurator.AppMain
{
    internal static class Program
    {
        /// <summary>
        /// Starts the main window. The first argument, ELLATRO or AMP, chooses the company branding;
        /// ELLATRO when none is given.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            if (args.Length > 0)
            {
                AppSettings.CurrentCompanyFlag = (AppEnum.CompanyFlag)Enum.Parse(typeof(AppEnum.CompanyFlag), args[0], true);
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
