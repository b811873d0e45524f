/*
 * Marks the end of a workflow pipeline. Every lifecycle method does nothing except Apply, which
 * reports "Pipeline Ended" and 100 percent progress. IsValid always returns true, so this step
 * never fails validation.
 */
using System;
using GalsaDex.Framework.Interfaces.Imaging;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.Common;
using GalsaDex.Framework.Common.PropertyInfo;

namespace GalsaDex.Framework.WorkFlowManagement
{
    [Serializable]
    public class EndOperation : Operation, IWorkFlowProcessor, IProcessor, IEndOperation, IOperation, IDisposable
    {
        #region IWorkFlowProcessor Members

        public void Initialise()
        {
            
        }

        public bool IsValid()
        {
           return true;
        }

        public void PreProcessing()
        {
           
        }

        public void Apply()
        {
            // The message is sent before the percentage, so listeners see the final message by the
            // time progress reaches 100.
            MessageChanged("Pipeline Ended");
            PercentageChanged(100);
        }

        public void PostProcessing()
        {
            
        }

        public void AddCustomVariables()
        {
            
        }

        #endregion

        #region IOperation Members

        /// <summary>
        /// Name, Description and CategoryPath are fixed text, the same for every instance.
        /// </summary>
        public string Name
        {
            get { return "End"; }
        }

        public string Description
        {
            get { return "Used to mark the end of a pipeline";}
        }
        

        public string CategoryPath
        {
            get { return "Workflow"; }
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            
        }

        #endregion
    }


}
