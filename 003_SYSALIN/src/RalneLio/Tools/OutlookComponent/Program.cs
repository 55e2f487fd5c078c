using System;
using System.Windows.Forms;

namespace RalneLio.Tools.OutlookComponent
{
    /// <summary>
    /// static class program
    /// </summary>
    static class Program
    {

        private static Logger.ExceptionLogger m_LogObj;
      
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            m_LogObj = new Logger.ExceptionLogger("Program");

            if (CheckIfAppRunning())
            {
                PrinoVex.Gadgets.Util.ShowAlert("PrinoVex", "Exchange EDB Viewer", "Another instance of the application is already running.", PrinoVex.Gadgets.Choice.Ok, PrinoVex.Gadgets.IconType.Warning);
                return;
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Splash());
            Application.Run(new OutlookStyleUIView());
        }

        /// <summary>
        /// Check whether the application is already running or not
        /// </summary>
        /// <returns></returns>
        private static bool CheckIfAppRunning()
        {
            bool AppRunningStatus = false;

            try
            {
                string CurrentProcessName = System.Diagnostics.Process.GetCurrentProcess().ProcessName;

                System.Diagnostics.Process[] CurrentProcesses;

                //Get currently running processes
                CurrentProcesses = System.Diagnostics.Process.GetProcessesByName(CurrentProcessName);

                if (CurrentProcesses.Length > 1)
                {
                    AppRunningStatus = true;
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError("Program", "CheckIfAppRunning", ex);
            }

            return AppRunningStatus;
        }

    }
}
