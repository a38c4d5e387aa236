/*
 * Turns a BackgroundWorker completion event into an object that records just one outcome:
 * cancelled, failed with an error, or finished with a returned value.
 */
namespace berdotnet.ProgressDialog {

    internal class ProgressDialogResult {

        public object Result { get; private set; }

        public bool Cancelled { get; private set; }

        public System.Exception Error { get; private set; }

        public bool OperationFailed {
            get {
                return (Error != null);
            }
        }

        public ProgressDialogResult(System.ComponentModel.RunWorkerCompletedEventArgs e) {
            // Cancelled and Error are checked before e.Result is read, because that property
            // throws when the work was cancelled or failed.
            if (e.Cancelled)
                Cancelled = true;
            else if (e.Error != null)
                Error = e.Error;
            else
                Result = e.Result;
        }

    }
}
