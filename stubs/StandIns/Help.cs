// Stand-in for the outside framework's help system and the seeding tool's own values. There is no
// help viewer or browser here: a topic that would be displayed is written to the log.
using System.Collections.Generic;
using WelmeVio.BA.Help.Keys;
using WelmeVio.Logging;

namespace WelmeVio.BA.Help.Keys {
    public static class References {
        public static class Main {
            public const string SeedingTool = "SeedingTool";
            public const string BackupAssist_Warm_Standby_AddIn = "WarmStandbyAddIn";
        }
    }
}

namespace WelmeVio.Help {
    public static class HelpFactory {
        private static readonly HelpDictionary dictionary = new HelpDictionary();

        public static HelpDictionary GetHelpDictionary() {
            return dictionary;
        }
    }

    /// <summary>
    /// Maps help keys to help topics.
    /// </summary>
    public class HelpDictionary {
        private readonly Dictionary<string, string> topics = new Dictionary<string, string> {
            { References.Main.SeedingTool, "seeding-tool.htm" },
            { References.Main.BackupAssist_Warm_Standby_AddIn, "warm-standby-add-in.htm" }
        };

        public string Get(string key) {
            return topics[key];
        }
    }

    public static class HelpFile {
        public static void DisplayTopic(string topic) {
            EventLog.AlternateLog("Help", "Displaying topic " + topic);
        }
    }
}

namespace BackupAssist.Wizards {
    /// <summary>
    /// The seeding tool's name, labels and links.
    /// </summary>
    public static class SeedingTool {
        public static string lsName = "Seeding Tool";
        public static string lsBackupLabel = "Seeding backup";

        public static string urlDriveHardwareRequirements_Azure = "https://learn.microsoft.com/azure/import-export/storage-import-export-requirements";
        public static string urlDriveHardwareRequirements_AWS = "https://docs.aws.amazon.com/AWSImportExport/latest/DG/storage-devices.html";

        public static string helpLink_AzureSeeding = "seeding-azure.htm";
        public static string helpLink_AWSSeeding = "seeding-aws.htm";
        public static string helpLink_WebDAVSeeding = "seeding-webdav.htm";
    }
}
