using System;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;

namespace GalsaDex.Framework.Controls.UserControls.AccordionPages.OperationSettings
{
    /// <summary>
    /// A panel of settings for one kind of operation: it makes the operation from its settings and
    /// shows the settings of an operation of that kind.
    /// </summary>
    public interface IOperationSettingsControl
    {
        AccordionPage ParentPage { get; set; }
        Type OperationType { get; }
        IOperation GetOperationFromSettings();
        void PopulateSettingsFromOperation(IOperation operation);
    }
}
