// Stand-in for the Windows folder security of System.IO.Directory, which Mono lacks on Linux.
using System.Diagnostics;
using System.Security.AccessControl;
using System.Security.Principal;

namespace BRADATO
{
    static class Directory
    {
        // A Linux folder holds no Windows rules to read.
        public static DirectorySecurity GetAccessControl(string path)
        {
            // Even a missing path gives empty rules; .NET would throw.
            return new DirectorySecurity();
        }

        // Everyone with full control becomes read, write and execute for all.
        public static void SetAccessControl(string path, DirectorySecurity security)
        {
            foreach (FileSystemAccessRule rule in security.GetAccessRules(true, false, typeof(SecurityIdentifier)))
            {
                if (rule.IdentityReference.Value == "S-1-1-0" && rule.AccessControlType == AccessControlType.Allow
                    && (rule.FileSystemRights & FileSystemRights.FullControl) == FileSystemRights.FullControl)
                    Process.Start("chmod", "a+rwx \"" + path + "\"").WaitForExit();
            }
        }
    }
}
