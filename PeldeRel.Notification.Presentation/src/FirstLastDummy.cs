namespace PeldeRel.Notification.Presentation
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    using Torderel.Framework.Collections;
    using Torderel.Framework.Diagnostics;
    using Torderel.Framework.ServiceModel;
    using Torderel.Framework.Windows.Forms;
    using Torderel.Framework.PresentationModel;
    using Torderel.Framework.PresentationModel.SmartParts;
    using Torderel.Framework.PresentationModel.Windows.Forms;

    #region FirstLastDummy

    [SmartPart( "PeldeRel.Notification.Smartpart.FirstLastDummy" )]
    public class FirstLastDummy : UserControl, ISmartPartInfoProvider, ISmartPart, IWindow, IKeyedObject
    {
        private IContainer components;
        private WindowSmartPartInfo windowSmartPartInfo1;
        private SmartPartInfoProvider infoProvider;

        // wegen Key Property von ISmartPart nötig WindowWorkItem gibt Key falsch weiter
        private readonly string key = Guid.NewGuid().ToString();

        public FirstLastDummy()
        {
            using (Tracer.TraceMethod())
            {
                InitializeComponent();
            }
        }

        #region ISmartPart's Members

        [ServiceDependency]
        public ISmartPartManager SmartPartManager
        {
            get;
            set;
        }

        public bool IsAdapter
        {
            get
            {
                using (IMethodTrace methodTrace = Tracer.TraceMethod())
                {
                    Tracer.SetMethodReturnValue(methodTrace, false);
                    return false;
                }
            }
        }

        public object PlatformObject
        {
            get
            {
                using (IMethodTrace methodTrace = Tracer.TraceMethod())
                {
                    object methodReturnValue = this;
                    Tracer.SetMethodReturnValue(methodTrace, methodReturnValue);
                    return methodReturnValue;
                }
            }
        }

        public string Key
        {
            get
            {
                using (IMethodTrace methodTrace = Tracer.TraceMethod())
                {
                    Tracer.SetMethodReturnValue(methodTrace, this.key);
                    return this.key;
                }
            }
        }

        #endregion ISmartPart's Members

        #region ISmartPartInfoProvider's Members

        /// <summary>
        /// Die per SmartPartInfo playout bereit gestellt werden können.
        /// </summary>
        public ISmartPartInfo GetSmartPartInfo( Type smartPartInfoType )
        {
            using (IMethodTrace methodTrace = Tracer.TraceMethod())
            {
                ISmartPartInfo methodReturnValue = this.infoProvider.GetSmartPartInfo( smartPartInfoType );
                Tracer.SetMethodReturnValue( methodTrace, methodReturnValue );
                return methodReturnValue;
            }
        }

        /// <summary>
        /// Ereignis zur Aktualisierung des SmartPartInfos.
        /// </summary>
        public event EventHandler RefreshSmartPartInfo;
        #endregion ISmartPartInfoProvider's Members
        /// <summary>
        /// Disposes resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected override void Dispose( bool disposing )
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.windowSmartPartInfo1 = new Torderel.Framework.Windows.Forms.WindowSmartPartInfo();
            this.infoProvider = new Torderel.Framework.PresentationModel.SmartParts.SmartPartInfoProvider();
            this.SuspendLayout();
            // 
            // windowSmartPartInfo1
            // 
            this.windowSmartPartInfo1.AcceptButton = null;
            this.windowSmartPartInfo1.CancelButton = null;
            this.windowSmartPartInfo1.Description = "";
            this.windowSmartPartInfo1.Title = "";
            // 
            // infoProvider
            // 
            this.infoProvider.Items.Add( this.windowSmartPartInfo1 );
            // 
            // FirstLastDummy
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Name = "FirstLastDummy";
            this.Size = new System.Drawing.Size( 380, 402 );
            this.ResumeLayout( false );
        }
    }

    #endregion
}
