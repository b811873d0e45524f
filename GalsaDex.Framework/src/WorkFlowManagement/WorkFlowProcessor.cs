/*
 * Abstract base for workflow processors; subclasses supply the parameterless Apply that does their
 * work.
 */
using System;

namespace GalsaDex.Framework.WorkFlowManagement
{
    [Serializable]
    public abstract class WorkFlowProcessor : Processor
    {
        public WorkFlowProcessor()
		{
		}
        public abstract void Apply();  

    }

}
