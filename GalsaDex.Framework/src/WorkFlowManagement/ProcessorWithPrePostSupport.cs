/*
 * Abstract workflow processor that adds three editable flags which, according to their attribute
 * descriptions, choose when its operation runs: before processing starts, each time it is hit, and
 * after processing finishes. The flags are independent booleans, so any combination may be set,
 * and by default only ApplyEveryTime is true. The backing fields are protected, so subclasses can
 * read them directly without going through the properties.
 */
using System;
using System.Drawing;
using System.Web.UI.WebControls;
using GalsaDex.Framework.Common;
using GalsaDex.Framework.Common.PropertyInfo;
using GalsaDex.Framework.Common.Converters;
using GalsaDex.Framework.Common.Globalization;
using Size = System.Drawing.Size;

namespace GalsaDex.Framework.WorkFlowManagement
{ 
    [Serializable]
    public abstract class ProcessorWithPrePostSupport : WorkFlowProcessor
    {
        protected GlobalizationUtils _gu = new GlobalizationUtils();
    
        protected bool _applyBeforeProcessing = false;
        [PropertyInfo(typeof(ProcessorWithPrePostSupport), "Apply Before Processing", "Apply this operation before processing starts.", "When To Apply", typeof(BooleanConverter), 2000)]
        public bool ApplyBeforeProcessing
        {
            get { return _applyBeforeProcessing; }
            set { _applyBeforeProcessing = value; }
        }

        /// <summary>
        /// Defaults to true, so a new processor applies on each hit unless this flag is cleared.
        /// </summary>
        protected bool _applyEveryTime = true;
        [PropertyInfo(typeof(ProcessorWithPrePostSupport), "Apply Every Time", "Apply this operation every time it is hit.", "When To Apply", typeof(BooleanConverter), 2001)]
        public bool ApplyEveryTime
        {
            get { return _applyEveryTime; }
            set { _applyEveryTime = value; }
        }

        protected bool _applyAfterProcessing = false;
        [PropertyInfo(typeof(ProcessorWithPrePostSupport), "Apply After Processing", "Apply this operation after processing has finished.", "When To Apply", typeof(BooleanConverter), 2002)]
        public bool ApplyAfterProcessing
        {
            get { return _applyAfterProcessing; }
            set { _applyAfterProcessing = value; }
        }
    }
}
