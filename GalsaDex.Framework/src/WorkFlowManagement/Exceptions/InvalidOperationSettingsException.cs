using System;

using GalsaDex.Framework.Interfaces.WorkFlowManagement;

namespace GalsaDex.Framework.WorkFlowManagement.Exceptions
{
    /// <summary>
    /// The exception that is thrown when an operation is in an invalid state.
    /// </summary>
    public class InvalidOperationSettingsException : Exception
    {
        /// <summary>
        /// Set only by the constructors, so the related operation cannot change after the exception
        /// is built. It may be null, because no constructor checks it.
        /// </summary>
        private IOperation _operation = null;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="operation">Operation this exception relates to.</param>
        public InvalidOperationSettingsException(IOperation operation)
            : base()
        {
            // Without a message, the base class supplies its default message text.
            _operation = operation;
        } // InvalidOperationSettingsException

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="message">Message.</param>
        /// <param name="operation">Operation this exception relates to.</param>
        public InvalidOperationSettingsException(string message, IOperation operation)
            : base(message)
        {
            _operation = operation;
        } // InvalidOperationSettingsException

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="message">Message.</param>
        /// <param name="operation">Operation this exception relates to.</param>
        /// <param name="innerException">Inner exception.</param>
        public InvalidOperationSettingsException(string message, IOperation operation, Exception innerException)
            : base(message, innerException)
        {
            // The inner exception is kept by the base class so the original failure travels with
            // this one.
            _operation = operation;
        } // InvalidOperationSettingsException

        /// <summary>
        /// Gets the operation this exception relates to.
        /// </summary>
        public IOperation Operation
        {
            get
            {
                return _operation;
            }
        } // Operation
    } // InvalidOperationSettingsException
} // GalsaDex.Framework.WorkFlowManagement.Exceptions namespace
