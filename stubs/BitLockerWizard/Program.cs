// Stand-in for the BitLocker wizard that the prepare-drive step starts as "BitLockerWizard.exe <drive> T".
// There is no BitLocker here: it marks the drive of the stand-in root (drives/<letter>) as being
// encrypted from now on, by writing drives/<letter>.bitlocker, which BitLockerVolume then reads.
using System;
using System.IO;

namespace BitLockerWizard {
    static class Program {
        static int Main(string[] args) {
            string root = Environment.GetEnvironmentVariable("SEEDWIZARD_STANDINS");
            if(root == null || args.Length == 0) {
                Console.Error.WriteLine("Usage: BitLockerWizard.exe <drive> T, with SEEDWIZARD_STANDINS set");
                return 1;
            }

            string drive = Path.Combine(root, "drives", args[0].Substring(0, 1).ToUpperInvariant());
            if(!Directory.Exists(drive)) {
                Console.Error.WriteLine("No drive " + args[0]);
                return 1;
            }

            File.WriteAllText(drive + ".bitlocker", args[0]);
            return 0;
        }
    }
}
