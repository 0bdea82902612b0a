// Stand-in for the cloud destinations, a server that cannot be had here: a destination's container
// is the folder cloud/<container>/ of the stand-in root. Also the seeding data of a destination and
// the framework's "enable seeding" control.
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using WelmeVio.BA.BackupDestinations;
using WelmeVio.BA.BackupSchemes;
using WelmeVio.BA.CloudCity.Abstract;
using WelmeVio.BA.CloudCity.Destinations;
using WelmeVio.CloudDirectories;
using WelmeVio.Diagnostics;
using WelmeVio.Functional;
using WelmeVio.Text;

namespace WelmeVio.BA.CloudCity.Destinations {
    public enum SeedingStage {
        None,
        PrepareBeforeSeed,
        SDBackedUp,
        ReadyToSeed
    }

    public interface ISeedingProgress {
        bool Enabled { get; set; }
    }

    public interface ICanBeSeeded {
        ISeedingProgress Seeding { get; }
    }

    /// <summary>
    /// How far a destination's seeding has come.
    /// </summary>
    public class SeedingProgress : ISeedingProgress {
        public bool Enabled { get; set; }

        /// <summary>
        /// The seeding drive, e.g. "E:\".
        /// </summary>
        public string Drive { get; set; }

        public SeedingStage Stage { get; set; }
    }

    public class CloudDestinationBase : ICanBeSeeded {
        public DestinationType DestinationType { get; set; }

        public string Container { get; set; }

        public BackupScheme BackupScheme { get; set; }

        public SeedingProgress Seeding { get; set; }

        ISeedingProgress ICanBeSeeded.Seeding {
            get { return Seeding; }
        }

        public Task<ICloudBackupManager> GetCloudBackupManager(bool connect) {
            return Task.FromResult<ICloudBackupManager>(new FolderBackupManager());
        }

        /// <summary>
        /// The container's folder; nothing when it is missing and create is false.
        /// </summary>
        public Task<Maybe<ICloudFileContainerAsync>> GetContainer(bool create, CancellationToken token) {
            string folder = StandInRoot.Combine("cloud", Container);
            if(create) {
                Directory.CreateDirectory(folder);
            } else if(!Directory.Exists(folder) && !File.Exists(folder)) {
                return Task.FromResult(Maybe<ICloudFileContainerAsync>.Nothing);
            }
            return Task.FromResult(new Maybe<ICloudFileContainerAsync>(new FolderContainer(folder)));
        }

        public static string GetExceptionError(Exception exception, string destination) {
            return "Cannot access {0}.\n{1}".FormatWith(destination, exception.GetAllMessages());
        }

        public override string ToString() {
            return "{0} container '{1}'".FormatWith(DestinationType, Container);
        }
    }

    internal class FolderContainer : ICloudFileContainerAsync {
        public FolderContainer(string folder) {
            Folder = folder;
        }

        public string Folder { get; private set; }
    }

    internal class FolderBackupManager : ICloudBackupManager {
        /// <summary>
        /// True when the container holds no files, or there is none. A container that cannot
        /// be read throws.
        /// </summary>
        public Task<bool> ContainerIsEmptyAsync(ICloudFileContainerAsync container, CancellationToken token) {
            var folder = container as FolderContainer;
            return Task.FromResult(folder == null || !Directory.EnumerateFiles(folder.Folder, "*", SearchOption.AllDirectories).Any());
        }
    }
}

namespace WelmeVio.BA.CloudCity.Abstract {
    public interface ICloudBackupManager {
        Task<bool> ContainerIsEmptyAsync(ICloudFileContainerAsync container, CancellationToken token);
    }
}

namespace WelmeVio.CloudDirectories {
    public interface ICloudFileContainerAsync {
    }
}

namespace WelmeVio.BA.CloudCity.Controls {
    /// <summary>
    /// The "enable seeding" check box for a destination that can be seeded.
    /// </summary>
    public class EnableSeedingControl : UserControl {
        private readonly CheckBox checkboxEnableSeeding;
        private ICanBeSeeded destination;

        public event EventHandler SeedingEnabledChanged;

        public EnableSeedingControl() {
            checkboxEnableSeeding = new CheckBox();
            checkboxEnableSeeding.Name = "checkboxEnableSeeding";
            checkboxEnableSeeding.Text = "Enable seeding";
            checkboxEnableSeeding.AutoSize = true;
            checkboxEnableSeeding.Location = new System.Drawing.Point(12, 12);
            checkboxEnableSeeding.CheckedChanged += (sender, e) => {
                if(SeedingEnabledChanged != null) {
                    SeedingEnabledChanged(this, e);
                }
            };
            Controls.Add(checkboxEnableSeeding);
        }

        public bool ScrollLocked { get; set; }

        public bool SeedingEnabled {
            get { return checkboxEnableSeeding.Checked; }
            set { checkboxEnableSeeding.Checked = value; }
        }

        /// <summary>
        /// Shows the destination's stored choice.
        /// </summary>
        public void Setup(ICanBeSeeded destination) {
            this.destination = destination;
            SeedingEnabled = destination != null && destination.Seeding != null && destination.Seeding.Enabled;
        }

        /// <summary>
        /// Writes the choice into the destination's seeding progress.
        /// </summary>
        public void SaveMe() {
            if(destination != null && destination.Seeding != null) {
                destination.Seeding.Enabled = SeedingEnabled;
            }
        }
    }
}
