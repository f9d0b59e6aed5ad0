/*
 * Starts a sibling executable after clearing stale copies and opening up its directory's
 * permissions. Main runs in a fixed order: kill matching processes, grant the world SID inherited
 * full control over the running assembly's directory, then start the target if it exists and exit
 * with code zero.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Reflection;
using System.Security.Principal;
using System.Security.AccessControl;

namespace BRADATO
{
    class Program
    {
        static void Main(string[] args)
        {
            Console.WriteLine("Product Portfolio from Northwind Stage Systems, Inc.");
            Console.WriteLine("Preparing application...");

            // Sometimes these errant processes would get stuck and the app couldn't be run.
            Process[] runningProcesses = Process.GetProcesses();
            foreach (var p in runningProcesses)
            {
                // Contains matches substrings, so any process whose name includes this text is
                // killed.
                if (p.ProcessName.Contains("Product Portfolio"))
                    p.Kill();
            }

            // Will store the directory paths.
            // Using: https://stackoverflow.com/questions/7044590/netwoek-execution-access-denied-propertyoferror-0x80070005-e-access-denied/7046781#7046781
            string fullExeDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // WorldSid is the Everyone group; a well-known SID like this needs no domain, hence
            // null.
            SecurityIdentifier allUsersIdentity = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
            DirectorySecurity directorySecuritySettings = Directory.GetAccessControl(fullExeDirectory);
            FileSystemAccessRule fileSystemAccessRule =
                new FileSystemAccessRule(allUsersIdentity,
                                   FileSystemRights.FullControl,
                                   InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                                   PropagationFlags.None,
                                   AccessControlType.Allow);
            directorySecuritySettings.AddAccessRule(fileSystemAccessRule);
            Directory.SetAccessControl(fullExeDirectory, directorySecuritySettings);

            // And can now run the .exe.
            string exePath = fullExeDirectory + Path.DirectorySeparatorChar + "../../Product Portfolio.exe";
            // If missing, nothing is launched.
            if (File.Exists(exePath))
            {
                Process process = new Process();
                process.StartInfo.FileName = exePath;
                process.Start();
            }

            Environment.Exit(0);
        }
    }
}
