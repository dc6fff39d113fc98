// Stand-in for ClickOnce (System.Deployment.Application): Mono ships System.Deployment.dll empty.
// Only the members ClickOnceCheckerDialog calls; it answers as an application that was not
// installed by ClickOnce, so no update check ever starts.
using System;
using System.ComponentModel;

namespace System.Deployment.Application
{
    public enum DeploymentProgressState
    {
        DownloadingDeploymentInformation,
        DownloadingApplicationInformation,
        DownloadingApplicationFiles
    }

    public class DeploymentProgressChangedEventArgs : ProgressChangedEventArgs
    {
        public DeploymentProgressChangedEventArgs(int progressPercentage, DeploymentProgressState state, long bytesCompleted, long bytesTotal)
            : base(progressPercentage, null)
        {
            State = state;
            BytesCompleted = bytesCompleted;
            BytesTotal = bytesTotal;
        }

        public DeploymentProgressState State { get; private set; }
        public long BytesCompleted { get; private set; }
        public long BytesTotal { get; private set; }
    }

    public class CheckForUpdateCompletedEventArgs : AsyncCompletedEventArgs
    {
        public CheckForUpdateCompletedEventArgs(bool updateAvailable)
            : base(null, false, null)
        {
            UpdateAvailable = updateAvailable;
        }

        public bool UpdateAvailable { get; private set; }
    }

    public class DownloadFileGroupCompletedEventArgs : AsyncCompletedEventArgs
    {
        public DownloadFileGroupCompletedEventArgs()
            : base(null, false, null)
        {
        }
    }

    public delegate void DeploymentProgressChangedEventHandler(object sender, DeploymentProgressChangedEventArgs e);
    public delegate void CheckForUpdateCompletedEventHandler(object sender, CheckForUpdateCompletedEventArgs e);
    public delegate void DownloadFileGroupCompletedEventHandler(object sender, DownloadFileGroupCompletedEventArgs e);

    public sealed class ApplicationDeployment
    {
        private ApplicationDeployment()
        {
        }

        /// <summary>
        /// Jamais déployée par ClickOnce ici.
        /// </summary>
        public static bool IsNetworkDeployed
        {
            get { return false; }
        }

        public static ApplicationDeployment CurrentDeployment
        {
            // The stub throws InvalidOperationException, while ClickOnce throws
            // InvalidDeploymentException when the application was not deployed by it.
            get { throw new InvalidOperationException("Application non déployée par ClickOnce."); }
        }

#pragma warning disable 67
        public event CheckForUpdateCompletedEventHandler CheckForUpdateCompleted;
        public event DeploymentProgressChangedEventHandler CheckForUpdateProgressChanged;
        public event DownloadFileGroupCompletedEventHandler DownloadFileGroupCompleted;
        public event DeploymentProgressChangedEventHandler DownloadFileGroupProgressChanged;
        public event AsyncCompletedEventHandler UpdateCompleted;
        public event DeploymentProgressChangedEventHandler UpdateProgressChanged;
#pragma warning restore 67

        /// <summary>
        /// These bodies are empty, so nothing is checked or downloaded and none of the events above
        /// is ever raised, whereas ClickOnce starts the work and reports it through those events.
        /// </summary>
        public void CheckForUpdateAsync()
        {
        }

        public void UpdateAsync()
        {
        }
    }
}
