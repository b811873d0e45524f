/*
 * Describes a workflow step. It reports progress, information messages and output saving through
 * events, reads and writes a settable variable store, and saves or loads its settings as XML
 * through a writer, a string or a file. Lifecycle methods cover initialising, adding custom
 * variables, checking validity, pre-processing, post-processing and stopping.
 */
using System;
using System.Xml;
using GalsaDex.Framework.Interfaces.Common;
using GalsaDex.Framework.Interfaces.Common.Delegates;
using GalsaDex.Framework.Interfaces.WorkFlowManagement.Delegates;

namespace GalsaDex.Framework.Interfaces.WorkFlowManagement
{
    public interface IOperation : IDisposable
    {
        event PercentProcessedChangedHandler PercentProcessedChanged;
        event InformationMessageChangedHandler InformationMessageChanged;
        event SavingOutputEventHandler SavingOutput;

        string Name { get; }
        string Description { get; }
        string CategoryPath { get; }

        /// <summary>
        /// The store has a setter, so the host assigns the collection that this operation reads and
        /// writes.
        /// </summary>
        IVariableCollection VariableStore { get; set; }
        RunningMode RunningMode { get; set; }

        void Serialize(XmlTextWriter writer);
        string Serialize();
        void Deserialize(string xml);

        void Stop();
        void LoadXml(string filepath);
        void SaveXml(string filepath);
        void AddCustomVariables();
        void Initialise();
        bool IsValid();
        void PreProcessing();
        void PostProcessing();
    }
}
