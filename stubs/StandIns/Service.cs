// Stand-in for the backup service, a server that cannot be had here, run in-process: its job store
// (jobs/<key>.xml under the stand-in root), its settings proxy, and the job data and schedule types
// that src/ hands it. The run itself is in BackupRun.cs.
using System;
using System.IO;
using System.Xml.Serialization;
using WelmeVio.BA.BackupDestinations;
using WelmeVio.BA.BackupJobs;
using WelmeVio.BA.BackupReporting;
using WelmeVio.BA.BackupSchemes;
using WelmeVio.BA.CloudCity.Destinations;
using WelmeVio.Commands.Remoting;
using WelmeVio.Scheduling.Occurrences.Simple;

namespace WelmeVio.BA.Daemons.Core {
    public class FlexibleBADaemonProxy {
        public static readonly FlexibleBADaemonProxy Instance = new FlexibleBADaemonProxy();

        private readonly JobsProxy jobs = new JobsProxy();

        public JobsProxy Jobs {
            get { return jobs; }
        }
    }

    public class JobsProxy {
        private static readonly XmlSerializer serializer = new XmlSerializer(typeof(BackupJob));

        /// <summary>
        /// The stored job, or null when there is no job with that key.
        /// </summary>
        public BackupJob FetchJob(string jobKey) {
            string file = JobFile(jobKey);
            if(!File.Exists(file)) {
                return null;
            }

            using(var stream = File.OpenRead(file)) {
                return (BackupJob)serializer.Deserialize(stream);
            }
        }

        public void UpdateJob(BackupJob job) {
            Directory.CreateDirectory(StandInRoot.Combine("jobs"));
            using(var stream = File.Create(JobFile(job.Key))) {
                serializer.Serialize(stream, job);
            }
        }

        /// <summary>
        /// Runs the stored job at the configuration's time; executionKey names that run.
        /// </summary>
        public void UpdateJobForRunNowForConfiguration(string jobKey, RunNowConfiguration configuration, out string executionKey) {
            executionKey = Guid.NewGuid().ToString();
            BackupRun.Start(jobKey, executionKey, configuration);
        }

        /// <summary>
        /// Stops a waiting or running run; it ends failed.
        /// </summary>
        public void CancelJobExecution(string executionKey) {
            BackupRun.Cancel(executionKey);
        }

        private static string JobFile(string jobKey) {
            return StandInRoot.Combine("jobs", jobKey + ".xml");
        }
    }
}

namespace WelmeVio.Commands.Remoting {
    public class IpcConnectionSpecification {
    }
}

namespace WelmeVio.Daemons.Settings {
    public class SettingsDaemonCommandInvoker {
        public SettingsDaemonCommandInvoker(IpcConnectionSpecification connection) {
        }
    }

    public class SettingsDaemonProxy {
        public SettingsDaemonProxy(SettingsDaemonCommandInvoker invoker, bool cacheSettings) {
        }

        /// <summary>
        /// The service is available when its stand-in root exists.
        /// </summary>
        public bool IsServerAvailable() {
            return StandInRoot.Folder.Length > 0 && Directory.Exists(StandInRoot.Folder);
        }
    }
}

namespace WelmeVio.BA.BackupJobs {
    public class BackupJob {
        public string Key { get; set; }

        public bool Suspended { get; set; }

        /// <summary>
        /// The folder that the job backs up, relative to the stand-in root.
        /// </summary>
        public string SourceFolder { get; set; }

        public CloudDestinationBase Destination { get; set; }

        public CloudDestinationBase GetCloudDestination() {
            return Destination;
        }
    }

    public abstract class ManualOverride {
    }

    public class ScheduleOverride : ManualOverride {
        public ScheduleOverride(DateTime time) {
        }

        public ScheduleInstance ScheduleInstance { get; set; }
    }

    public class RunNowConfiguration {
        public RunNowConfiguration(DateTime runTime, ManualOverride[] overrides) {
            RunTime = runTime;
            Overrides = overrides;
        }

        public DateTime RunTime { get; private set; }

        public ManualOverride[] Overrides { get; private set; }
    }
}

namespace WelmeVio.BA.BackupDestinations {
    public enum DestinationType {
        AzureRegular,
        AwsRegular,
        MicrosoftAzureFileStorage,
        WebDav
    }

    public abstract class GenericMedium {
    }

    public class CloudLocation : GenericMedium {
    }
}

namespace WelmeVio.BA.BackupSchemes {
    public abstract class BackupScheme {
    }

    public class DailyBackupScheme : BackupScheme {
        public DailySchedule Schedule { get; set; }
    }

    public class DailySchedule {
        public TimeSpan DayStart { get; set; }
    }

    public enum ScheduleInstanceMajorType {
        VSS
    }

    public enum BackupMethod {
        Normal
    }

    public enum BackupMode {
        Synthetic
    }

    public enum FrequencyType {
        None
    }

    /// <summary>
    /// One scheduled run; the run reads its name.
    /// </summary>
    public class ScheduleInstance {
        public ScheduleInstance(ScheduleInstanceMajorType majorType, int index, string name, string comment,
            BackupMethod method, BackupMode mode, FrequencyType frequency, bool firstFlag, bool secondFlag,
            OneShotDateTimeOccurrence occurrence, bool thirdFlag, ReportAction reportAction) {
            Name = name;
        }

        public string Name { get; private set; }

        public GenericMedium LinkedGenericMedium { get; set; }
    }
}

namespace WelmeVio.Scheduling.Occurrences.Simple {
    public class OneShotDateTimeOccurrence {
        public OneShotDateTimeOccurrence(DateTime time, TimeSpan dayStart) {
        }
    }
}
