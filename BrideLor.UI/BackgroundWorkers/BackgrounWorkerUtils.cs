/*
 * Runs a BackgroundWorker with its argument inside a FrmBackgroundWorker shown modally, so the
 * caller waits until that dialog closes.
 */
using System.ComponentModel;

namespace BrideLor.UI.BackgroundWorkers
{
    public static class BackgrounWorkerUtils
    {
        public static void Run(BackgroundWorker bw, object args)
        {
            FrmBackgroundWorker frmBackgroundWorker = new FrmBackgroundWorker(bw, args);

            frmBackgroundWorker.ShowDialog();
        }
    }
}
