using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;

using GalsaDex.Framework.Common.Types;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;

namespace GalsaDex.Framework.WorkFlowManagement.Processors
{
    /// <summary>
    /// Pauses execution for a specifed number of seconds.
    /// </summary>
    [Serializable]
    public class Pause : WorkFlowProcessor, IWorkFlowProcessor, IProcessor, IOperation, IDisposable
    {
        #region Fields
        private int _seconds = 1;
        #endregion

        #region Constructors
        /// <summary>
        /// Default constructor.
        /// </summary>
        public Pause()
        {
        } // Pause

        /// <summary>
        /// Initialise a Pause operation.
        /// </summary>
        public Pause(int seconds)
        {
            Seconds = seconds;
        } // Pause

        #endregion

        #region Properties
        /// <summary>
        /// Gets the name of this processor.
        /// </summary>
        /// <value></value>
        /// <returns>The name of this processor.</returns>
        [Common.PropertyInfo.PropertyInfo("Name", "The name of this image procesing action.", "Standard")]
        [Browsable(false)]
        public string Name
        {
            get { return "Pause"; }
        } // Name

        /// <summary>
        /// Gets the description of this processor.
        /// </summary>
        /// <value></value>
        /// <returns>The description of this processor.</returns>
        [Common.PropertyInfo.PropertyInfo("Description", "A description of what this image procesing action will do.", "Standard")]
        [Browsable(false)]
        public string Description
        {
            get { return "Pauses execution for a number of seconds."; }
        } // Description

        /// <summary>
        /// Gets the category path where this processor is typically found. e.g. returns "Core" for an action in the "Core/Resize" category.
        /// </summary>
        /// <value></value>
        /// <returns>The category path where this processor is typically found. e.g. returns "Core" for an action in the "Core/Resize" category.</returns>
        [Common.PropertyInfo.PropertyInfo("Category Path", "A suggested category of this image processing action.", "Standard")]
        [Browsable(false)]
        public string CategoryPath
        {
            get { return "Workflow"; }
        } // CategoryPath

        /// <summary>
        /// Gets or sets the number of seconds to pause for. Valid values are any whole number between 1 and 60.
        /// </summary>
        [Common.PropertyInfo.PropertyInfo("Seconds", "The number of seconds to pause execution by. Valid values are whole numbers between 1 and 60.", "Basic Settings", null, 0, 1, 60, 1)]
        [DefaultValue(1)]
        public int Seconds
        {
            set
            {
                if (value < 1 || value > 60)
                {
                    throw new InvalidPropertyValueException("The seconds value '" + value.ToString() + "' is invalid, it must be a whole number between 1 and 60.", this);
                }
                else
                {
                    _seconds = value;
                }
            }
            get
            {
                return _seconds;
            }
        } // Seconds
        #endregion

        #region Operations
        /// <summary>
        /// Do any processing that must be done synchronously before asynchronously processing is begun.
        /// </summary>
        public void PreProcessing()
        {
           
        } // PreProcessing

        /// <summary>
        /// Applies this process to the image.
        /// </summary>
        public override void Apply()
        {
            PercentageChanged(0);
            MessageChanged("Pausing for " + _seconds.ToString() + " second(s)...");

            int currentPercentage = 0;
            int lastPercentage = 0;

            for(int i = 1; i <= _seconds; i++)
            {
                Thread.Sleep(1000);

                // Calculate %
                currentPercentage = (int)((((float)i) / ((float)_seconds)) * 100);

                if (currentPercentage != lastPercentage)
                {
                    PercentageChanged(currentPercentage);
                    lastPercentage = currentPercentage;
                }

                if (_stopping)
                {
                    break;
                }
            }

            MessageChanged("Finished pausing");
            PercentageChanged(100);
        } // Apply

        /// <summary>
        /// Releases any resources used by this processor.
        /// </summary>
        public void Dispose()
        {
            
        } // Dispose

        /// <summary>
        /// Do any processing that must be done synchronously after all asynchronously processing has been completed.
        /// </summary>
        public void PostProcessing()
        {
            
        } // PostProcessing

        /// <summary>
        /// Determines whether this processor is valid. Valid processors can be applied, non-valid cannot.
        /// </summary>
        /// <returns>A value indicating whether this processor is valid or not.</returns>
        public bool IsValid()
        {
            if (_seconds < 1 || _seconds > 60)
            {
                ThrowException(new InvalidOperationSettingsException("The seconds value '" + _seconds.ToString() + "' is invalid, it must be a whole number between 1 and 60.", this));
            }

            return true;
        } // IsValid

        /// <summary>
        /// Initialise the processor. This is called when the processor is first added to the WorkFlow collection in WorkFlow.Add().
        /// </summary>
        public void Initialise()
        {
        } // Initialise

        /// <summary>
        /// Add the custom variables created by this processor.
        /// </summary>
        public void AddCustomVariables()
        {
            if (_variables != null)
            {
            }
        } // AddCustomVariables
        #endregion
    } // Pause
} // GalsaDex.Framework.WorkFlowManagement.Processors namespace
