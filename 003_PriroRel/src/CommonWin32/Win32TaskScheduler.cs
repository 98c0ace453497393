/*
 * Adds and removes Windows Task Scheduler jobs by running schtasks.exe. A job is named from the
 * application folder name and the task's UTC start time to the minute, so adding and deleting the
 * same item address the same job. Two items starting in the same minute therefore share one job. A
 * job is defined by a task XML written to a temporary file and passed with /XML.
 */
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Security;
using System.Text;
using CPC.Scheduler;

namespace CommonWin32
{
    /// <summary>
    /// Jobs of the Windows Task Scheduler (schtasks.exe), one per start time of a scheduler task.
    /// </summary>
    public static class Win32TaskScheduler
    {
        static string TaskName(SchedulerItem item)
        {
            // The name has minute precision in the invariant culture, so it does not depend on the
            // user's locale.
            return CPC.Customization.GlobalCPC.AppFolderName + " " + item.m_UtcStartTime.ToString("yyyyMMddHHmm", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The job runs the executable at the task's start time, waking the computer if asked.
        /// </summary>
        public static bool AddSchedulerJobInOs(SchedulerItem item, string executable, string arguments, string workingFolder, bool wakeToRun)
        {
            // The start time gets a literal Z suffix, so m_UtcStartTime must hold UTC.
            // StartWhenAvailable runs a missed start later, and SecurityElement.Escape keeps paths
            // and arguments with XML special characters valid.
            string xml = "<?xml version=\"1.0\" encoding=\"UTF-16\"?>\r\n" +
                "<Task version=\"1.2\" xmlns=\"http://schemas.microsoft.com/windows/2004/02/mit/task\">" +
                "<Triggers><TimeTrigger><StartBoundary>" + item.m_UtcStartTime.ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture) + "</StartBoundary></TimeTrigger></Triggers>" +
                "<Settings><WakeToRun>" + (wakeToRun ? "true" : "false") + "</WakeToRun><StartWhenAvailable>true</StartWhenAvailable>" +
                "<DisallowStartIfOnBatteries>false</DisallowStartIfOnBatteries></Settings>" +
                "<Actions><Exec><Command>" + SecurityElement.Escape(executable) + "</Command>" +
                (string.IsNullOrEmpty(arguments) ? "" : "<Arguments>" + SecurityElement.Escape(arguments) + "</Arguments>") +
                (string.IsNullOrEmpty(workingFolder) ? "" : "<WorkingDirectory>" + SecurityElement.Escape(workingFolder) + "</WorkingDirectory>") +
                "</Exec></Actions></Task>";
            // The temporary file is deleted in the finally block after schtasks has exited,
            // whether or not the create succeeded.
            string f = Path.GetTempFileName();
            try
            {
                // Encoding.Unicode writes UTF-16, which matches the encoding the XML declaration
                // states.
                File.WriteAllText(f, xml, Encoding.Unicode);
                // /F replaces any existing job with the same name without prompting.
                return SchTasks("/Create /F /TN \"" + TaskName(item) + "\" /XML \"" + f + "\"");
            }
            finally { File.Delete(f); }
        }

        public static bool DeleteSchedulerJobInOS(SchedulerItem item)
        {
            // /F suppresses the confirmation prompt, and any nonzero exit code makes the result
            // false.
            return SchTasks("/Delete /F /TN \"" + TaskName(item) + "\"");
        }

        /// <summary>
        /// False when schtasks fails or cannot be started.
        /// </summary>
        static bool SchTasks(string args)
        {
            try
            {
                // With no shell and no window, the console stays hidden, and WaitForExit blocks
                // the caller until schtasks finishes.
                using (Process p = Process.Start(new ProcessStartInfo("schtasks.exe", args) { UseShellExecute = false, CreateNoWindow = true }))
                {
                    p.WaitForExit();
                    return p.ExitCode == 0;
                }
            }
            catch (System.ComponentModel.Win32Exception)
            {
                // Only a Win32Exception, which is what Process.Start throws when it cannot start
                // the program, is turned into false; other exceptions propagate.
                return false;
            }
        }
    }
}
