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

                //Under Mono the other copies are named after the runtime: find them by their command line
                if (Type.GetType("Mono.Runtime") != null)
                    CurrentProcesses = Array.FindAll(System.Diagnostics.Process.GetProcesses(), f_Process => IsProcessOf(f_Process, CurrentProcessName));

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

        /// <summary>
        /// Under Mono: whether a process is this one, or the Mono runtime running an assembly of the given name.
        /// </summary>
        /// <param name="p_Process">a process</param>
        /// <param name="p_strName">assembly name without extension</param>
        /// <returns></returns>
        private static bool IsProcessOf(System.Diagnostics.Process p_Process, string p_strName)
        {
            try
            {
                if (p_Process.Id == System.Diagnostics.Process.GetCurrentProcess().Id)
                    return true;
                if (!p_Process.ProcessName.StartsWith("mono"))
                    return false;
                foreach (string f_strArg in System.IO.File.ReadAllText("/proc/" + p_Process.Id + "/cmdline").Split('\0'))
                {
                    if (string.Equals(System.IO.Path.GetFileNameWithoutExtension(f_strArg), p_strName, StringComparison.OrdinalIgnoreCase))
                        return true;
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError("Program", "IsProcessOf", ex);
            }
            return false;
        }

    }
}
