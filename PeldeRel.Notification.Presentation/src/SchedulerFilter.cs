/*
 * Represents one selectable filter, identified by a Guid and shown by its name, that notifies
 * listeners through PropertyChanged when its selection flag flips.
 */
using System;
using System.ComponentModel;
using PeldeRel.Notification.Interface;
using Torderel.Framework.Diagnostics;

namespace PeldeRel.Notification.Presentation
{
    public class SchedulerFilter : ISchedulerFilter
    {
        #region private fields

        private bool isSelected;

        #endregion

        #region public & internal events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region public & internal constructors and destructors

        public SchedulerFilter(Guid identifier, string name, bool isSelected)
        {
            using (Tracer.TraceMethod(Level.All, identifier, name, isSelected))
            {
                this.Identifier = identifier;
                this.Name = name;
                // The field is written directly, so a filter constructed with isSelected true
                // raises no PropertyChanged event.
                this.isSelected = isSelected;
            }
        }

        #endregion

        #region public & internal properties

        public Guid Identifier { get; set; }

        public bool IsSelected
        {
            get
            {
                using (var tracer = Tracer.TraceMethod(Level.All))
                {
                    tracer.SetMethodReturnValue(this.isSelected);
                    return this.isSelected;
                }
            }
            set
            {
                using (Tracer.TraceMethod(Level.All, value))
                {
                    // Assigning the current value again does nothing, so PropertyChanged fires
                    // only on a real change, for example false to true, and not on repeated writes
                    // of true.
                    if (this.isSelected != value)
                    {
                        this.isSelected = value;
                        if (this.PropertyChanged != null)
                        {
                            this.PropertyChanged(this, new PropertyChangedEventArgs(nameof(this.IsSelected)));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Identifier and Name are plain auto-properties: changing them raises no notification, so
        /// bound views won't refresh for them.
        /// </summary>
        public string Name { get; set; }

        #endregion
    }
}
