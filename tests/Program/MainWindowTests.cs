/*
 * Tests the main window: a single-instance check made against a second copy of the test run, the
 * panes and tree each navigation button shows, and the menu texts. The single-instance test runs
 * twice. The parent run starts a child copy of the same test through the xunit console runner,
 * with an environment variable that sends the child into a waiting branch. It then calls the
 * program's non-public check by reflection while the child is still alive.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using GalneVan.Widgets.BriroNex;
using GalneVan.Widgets.BriroNex.TabControls;
using GalneVan.Widgets.BriroNex.ViewUserControls;
using RalneLio.Tools.OutlookComponent;
using SysPreviewControls.UserControls;
using SysPreviewControls.UserControls.Contacts;
using SysPreviewControls.UserControls.Journal;
using SysPreviewControls.UserControls.Task;
using Xunit;

namespace Tests.Program
{
    /// <summary>
    /// Tests in the same xunit collection never run in parallel with each other, so the window
    /// tests take turns.
    /// </summary>
    [Collection("WinForms")]
    public class MainWindowTests
    {
        /// <summary>
        /// While a second copy of the running program (here the test runner) runs, the program's
        /// single-instance check says that it is already running.
        /// </summary>
        [Fact]
        public void SingleInstanceCheckSeesASecondCopy()
        {
            // Only the child run has this variable; the parent sets it when it starts the child.
            if (Environment.GetEnvironmentVariable("EDBVIEWER_SECOND_COPY") == "1")
            {
                // This run is the second copy: it says so and stays until the first copy kills it.
                Console.WriteLine("second copy running");
                // If the parent's redirected input closes instead, ReadLine returns null and the
                // child run ends as a passing test.
                Console.In.ReadLine();
                return;
            }
            Type program = typeof(OutlookStyleUIView).Assembly.GetType("RalneLio.Tools.OutlookComponent.Program");
            program.GetField("m_LogObj", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new Logger.ExceptionLogger("Program"));
            MethodInfo check = program.GetMethod("CheckIfAppRunning", BindingFlags.NonPublic | BindingFlags.Static);
            string runner = Path.Combine(Path.GetDirectoryName(typeof(MainWindowTests).Assembly.Location), "xunit.console.exe");
            // The -method filter makes the child run only this same test, so the child takes the
            // waiting branch above.
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + runner + "\" \"" + typeof(MainWindowTests).Assembly.Location + "\" -method " + typeof(MainWindowTests).FullName + ".SingleInstanceCheckSeesASecondCopy");
            start.EnvironmentVariables["EDBVIEWER_SECOND_COPY"] = "1";
            // .NET requires UseShellExecute to be false before it will redirect the streams or
            // pass EnvironmentVariables.
            start.UseShellExecute = false;
            start.RedirectStandardInput = true;
            start.RedirectStandardOutput = true;
            using (Process second = Process.Start(start))
            {
                try
                {
                    string line;
                    // Skips the runner's own output lines until the marker. If the child exits
                    // first, the stream ends and the check below runs anyway.
                    while ((line = second.StandardOutput.ReadLine()) != null && line != "second copy running") { }
                    Assert.True((bool)check.Invoke(null, null));
                }
                finally
                {
                    // Killing a process that has already exited throws, hence the check. Because
                    // this is in finally, the child is also stopped when the assertion fails.
                    if (!second.HasExited)
                        second.Kill();
                }
            }
        }

        /// <summary>
        /// Each navigation panel makes its list and its preview the views shown in the list and
        /// preview panes (through NavigatorPresenter and ViewManager.DisplayView), shows its own tree
        /// and becomes the current context.
        /// </summary>
        [Fact]
        public void NavigationPanelsSwitchTheShownViews()
        {
            // Each tuple holds the button name, the list type, the preview type and the tree name.
            // The folder-list button reuses the mail list and the mail preview.
            var panels = new[]
            {
                Tuple.Create("exNavigationPanel_Mail", typeof(MailsViewUserControl), typeof(SysMailPreviewTabControl), "sysTreeView_Mails"),
                Tuple.Create("exNavigationPanel_Calendar", typeof(CalendarsViewUserControl), typeof(DetailCalendarView), "sysTreeView_Calendar"),
                Tuple.Create("exNavigationPanel_Contacts", typeof(ContactsViewUserControl), typeof(DetailContactView), "sysTreeView_Contacts"),
                Tuple.Create("exNavigationPanel_Tasks", typeof(TasksViewUserControl), typeof(DetailTaskView), "sysTreeView_Tasks"),
                Tuple.Create("exNavigationPanel_Notes", typeof(NotesViewUserControl), typeof(DetailNoteView), "sysTreeView_Notes"),
                Tuple.Create("exNavigationPanel_Journal", typeof(JournalsViewUserControl), typeof(DetailJournalView), "sysTreeView_Journal"),
                Tuple.Create("exNavigationPanel_FolderList", typeof(MailsViewUserControl), typeof(SysMailPreviewTabControl), "sysTreeView_FolderList"),
            };
            using (OutlookStyleUIView window = new OutlookStyleUIView())
            {
                window.Show();
                // Lets queued window messages be handled before the panes are inspected.
                Application.DoEvents();
                Control list = window.Controls.Find("panel_List", true).Single();
                Control preview = window.Controls.Find("panel_Preview", true).Single();
                foreach (var panel in panels)
                {
                    ((Button)window.Controls.Find(panel.Item1, true).Single()).PerformClick();
                    Application.DoEvents();
                    // CurrentContext holds the name of the button last clicked.
                    Assert.Equal(panel.Item1, RalneLio.Tools.OutlookComponent.Common.CurrentContext);
                    // Single requires the pane to hold exactly one view, so the previous view must
                    // have been replaced rather than added to.
                    Assert.IsType(panel.Item2, list.Controls.Cast<Control>().Single());
                    Assert.IsType(panel.Item3, preview.Controls.Cast<Control>().Single());
                    Assert.True(window.Controls.Find(panel.Item4, true).Single().Visible);
                }
                window.Close();
            }
        }

        /// <summary>
        /// The main window's menu texts come from the program's string resources.
        /// </summary>
        [Fact]
        public void MenuTextsComeFromTheResources()
        {
            using (OutlookStyleUIView window = new OutlookStyleUIView())
            {
                // Lists each top-level menu followed by its direct menu items. OfType drops
                // separators, and deeper levels are not read.
                string[] texts = window.MainMenuStrip.Items.Cast<ToolStripMenuItem>()
                    .SelectMany(menu => new[] { menu }.Concat(menu.DropDownItems.OfType<ToolStripMenuItem>()))
                    .Select(item => item.Text).ToArray();
                // The order counts here. "Help" appears twice because the menu and its first item
                // share that text.
                Assert.Equal(new[] { "File", "Add File", "Export", "Close", "Exit", "View", "Reading Pane Below", "Reading Pane Right", "Help", "Help", "About", "Buy" }, texts);
            }
        }
    }
}
