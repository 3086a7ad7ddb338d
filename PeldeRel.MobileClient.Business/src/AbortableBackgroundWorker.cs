/*
 * Adds a hard abort to BackgroundWorker by recording the thread that runs DoWork and calling
 * Thread.Abort on it.
 */
using System.ComponentModel;
using System.Threading;

namespace PeldeRel.MobileClient.Business
{
  public class AbortableBackgroundWorker : BackgroundWorker
  {
    private Thread _workerThread;

    protected override void OnDoWork(DoWorkEventArgs e)
    {
      _workerThread = Thread.CurrentThread;
      try
      {
        base.OnDoWork(e);
      }
      catch (ThreadAbortException)
      {
        e.Cancel = true; 
        // ResetAbort stops the abort from ending the pool thread, so the run completes as
        // cancelled.
        Thread.ResetAbort(); 
      }
      finally
      {
        _workerThread = null;
      }
    }

    public void Abort()
    {
      if (_workerThread != null)
      {
        _workerThread.Abort();
        _workerThread = null;
      }
    }
  }
}
