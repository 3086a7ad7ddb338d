/*
 * Stand-in implementation of the host's application idle service (see IApplicationIdleService):
 * a Windows Forms timer that fires the heartbeat topic to the host's subscribers.
 */
using System;
using System.Windows.Forms;
using Torderel.Framework.Events.PresentationModel.ApplicationIdleTimer;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;

namespace Torderel.Framework.PresentationModel
{
    [Service(typeof(IApplicationIdleService), AddOnDemand = true)]
    public sealed class ApplicationIdleService : IApplicationIdleService, IDisposable
    {
        private readonly WorkItem workItem;
        private Timer timer;
        private int idleInterval = 250;

        public ApplicationIdleService([ServiceDependency] WorkItem workItem)
        {
            this.workItem = workItem;
        }

        public bool Enabled
        {
            get { return timer != null; }
            set
            {
                if (value && timer == null)
                {
                    timer = new Timer { Interval = idleInterval };
                    timer.Tick += (sender, e) => workItem.RootWorkItem.PublishEvent(OnHeartbeatAttribute.EventTopic, this, new IdleTimerEventArgs(DateTime.Now));
                    timer.Start();
                }
                else if (!value)
                {
                    Dispose();
                }
            }
        }

        public int IdleInterval
        {
            get { return idleInterval; }
            set
            {
                idleInterval = value;
                if (timer != null)
                    timer.Interval = value;
            }
        }

        public void Dispose()
        {
            timer?.Dispose();
            timer = null;
        }
    }
}
