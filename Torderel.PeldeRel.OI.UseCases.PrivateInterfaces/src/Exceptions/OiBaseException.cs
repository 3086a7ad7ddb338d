/*
 * Abstract base for the use-case exceptions. Besides the message and inner exception, it carries a
 * recommended-action value, a DMS error number string and a string dictionary of extra data. The
 * dictionary is created on first read. When the exception is serialized, its entries are copied
 * into Exception.Data before the base class writes its state.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Exceptions
{
    /// <summary>
    /// Base exception type for all exceptions which might be thrown by office integration use-cases.
    /// </summary>
    [Serializable]
    public abstract class OiBaseException : Exception
    {
        #region Construktors/Destructors

        /// <summary>
        /// Default constructor
        /// </summary>
        protected OiBaseException() { }

        /// <summary>
        /// See <see cref="Exception" />
        /// </summary>
        protected OiBaseException(string message) : base(message) { }

        /// <summary>
        ///  See <see cref="Exception"/>
        /// </summary>
        protected OiBaseException(string message, Exception innerException) : base(message, innerException) { }

        /// <summary>
        ///  See <see cref="Exception"/>
        /// </summary>
        protected OiBaseException(string message, Exception innerException, ActionRecommendations actions) : base(message, innerException)
        {
            // Only this constructor sets RecommendedActions, and the others leave its default,
            // although the setter stays public.
            RecommendedActions = actions;
        }

        /// <summary>
        ///  See <see cref="Exception"/>
        /// </summary>
        protected OiBaseException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            RecommendedActions = (ActionRecommendations)info.GetValue("RecommendedActions", typeof(ActionRecommendations));
            DmsErrorNumber = info.GetString("DmsErrorNumber");
            _additionalData = (IDictionary<string, string>)info.GetValue("AdditionalData", typeof(IDictionary<string, string>));
        }

        #endregion

        /// <summary>
        /// Recommended action(s) for the consuming client to interpret and handle
        /// the exception thrown by the use-case
        /// </summary>
        public ActionRecommendations RecommendedActions { get; set; }

        /// <summary>
        /// If available, holds the DMS error number(s) for any given <see cref="IDmsException"/> 
        /// which was thrown inside the try-block of the use-case. Is null/empty otherwise.
        /// </summary>
        public string DmsErrorNumber { get; set; }

        #region Additional data dictionary
        /// <summary>
        /// Stays null until AdditionalData is first read, after which the getter always returns
        /// this same instance.
        /// </summary>
        private IDictionary<string, string> _additionalData = null;

        /// <summary>
        /// Gets an additional data dictionary to transport custom data by the exception.
        /// </summary>
        public IDictionary<string, string> AdditionalData
        {
            get
            {
                if(_additionalData == null)
                {
                    _additionalData = new Dictionary<string, string>();
                }

                return _additionalData;
            }
        }

        /// <summary>
        /// Writes the <see cref="AdditionalData"/> dictionary to the Exception's data dictionary.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if(AdditionalData != null && AdditionalData.Count > 0)
            {
                foreach (var item in AdditionalData)
                {
                    // The indexer overwrites a key already in Data, so keys in AdditionalData
                    // replace equal keys placed in Data by other code.
                    Data[item.Key] = item.Value;
                }
            }

            info.AddValue("RecommendedActions", RecommendedActions, typeof(ActionRecommendations));
            info.AddValue("DmsErrorNumber", DmsErrorNumber);
            info.AddValue("AdditionalData", _additionalData, typeof(IDictionary<string, string>));

            // Runs after the copy, so the extra entries are already in Data when the base class
            // serializes it.
            base.GetObjectData(info, context);
        }
        #endregion

    }
}
