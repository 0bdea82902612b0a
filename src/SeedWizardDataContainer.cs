using WelmeVio.BA.BackupJobs;

namespace SeedWizard {
    using WelmeVio.BA.CloudCity.Destinations;

    /// <summary>
    /// Data object to be sent between the steps in the SeedWizard.
    /// </summary>
    public class SeedWizardDataContainer {

        /// <summary>
        /// Instantiates a SeedWizardDataContainer.
        /// </summary>
        /// <param name="job">The current backupjob.</param>
        public SeedWizardDataContainer(BackupJob job) {
            // Not checked for null; GetSeeding and GetCloudDestination dereference it.
            this.Job = job;
        }

        /// <summary>
        /// The current backupjob.
        /// </summary>
        public BackupJob Job { get; private set; }

		/// <summary>
		/// Gets the seeding (SeedingProgress) data from the job.
		/// </summary>
		/// <returns>SeedingProgress object.</returns>
		public SeedingProgress GetSeeding() {
            // Null when the destination is missing, cannot be seeded, or its Seeding is not a
            // SeedingProgress. Callers must handle null.
            return (Job.Destination as ICanBeSeeded)?.Seeding as SeedingProgress;
        }

        public CloudDestinationBase GetCloudDestination() {
            return Job.GetCloudDestination();
        }
    }
}
