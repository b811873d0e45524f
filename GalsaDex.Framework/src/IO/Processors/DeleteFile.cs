/*
 * Deletes a single file as one step of a workflow, where the path may contain variable tags.
 * Inherited flags decide whether the deletion runs in PreProcessing, in every Apply call, or in
 * PostProcessing. All three phases go through InternalApply, which expands the tags against
 * _variables, reports progress and status messages, and passes failures to ThrowException as a
 * ProcessingException. IsValid checks only that the configured path is not blank.
 */
using System;
using System.IO;
using GalsaDex.Framework.Common.PropertyInfo;
using GalsaDex.Framework.Common.UserInterfaceHints;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;

namespace GalsaDex.Framework.IO.Processors;

[Serializable]
public class DeleteFile : ProcessorWithPrePostSupport, IWorkFlowProcessor
{
    /// <summary>
    /// Kept with its tags unexpanded, so the same setting can name a different file on each run
    /// once variables change.
    /// </summary>
    private string _filePath = "";
    
    public DeleteFile() { }
    public DeleteFile(string filePath)
    {
        FilePath = filePath;
    }

    [PropertyInfo("Name", "The name of this image procesing action.", "Standard", null)]
    public string Name => "Delete File";

    [PropertyInfo("Description", "A description of what this image procesing action will do.", "Standard",
        null)]
    public string Description => "Deletes a given file.";

    [PropertyInfo("Category Path", "A suggested category of this image processing action.", "Standard", null)]
    public string CategoryPath => "Files";

    [PropertyInfo("File Path", "The full path of the file to delete.", "Basic Settings", null, 0,
        typeof(FilePathHint))]
    public string FilePath
    {
        get => _filePath;
        set => _filePath = value;
    }
        
    public void PreProcessing()
    {
        if (_applyBeforeProcessing)
            InternalApply();
    }

    public override void Apply()
    {
        if(_applyEveryTime)
            InternalApply();
    }

    public void PostProcessing()
    {
        if(_applyAfterProcessing)
            InternalApply();
    }

    private void InternalApply()
    {
        PercentageChanged(0);

        // Tags are expanded only here, so the path is checked for emptiness again after expansion,
        // since IsValid looked only at the raw text.
        var actualFilePath = VariableUtils.ReplaceVariableTags(_filePath, _variables);

        if (actualFilePath.Length == 0)
            ThrowException(new ProcessingException("Unable to delete the file because the path is empty.", this));

        try
        {
            MessageChanged($"Deleting file '{actualFilePath}'...");

            File.Delete(actualFilePath);
            // File.Delete does not fail when the file is already missing, so existence is checked
            // afterwards to confirm the file is gone.
            if (!File.Exists(actualFilePath))
                MessageChanged("Deleted file successfully");
            else
                ThrowException(new ProcessingException($"Unable to delete the file '{actualFilePath}'", this));
        }
        catch (Exception exception)
        {
            // Any I/O or permission error is wrapped, with its message added and the original kept
            // as the inner exception.
            ThrowException(new ProcessingException($"Unable to delete the file '{actualFilePath}' for the following reason: {exception.Message}", this, exception));
        }
            
        PercentageChanged(100);
    }

    public void Dispose()
    {
        // nothing to do here
    }

    public bool IsValid()
    {            
        // Checks the raw, unexpanded path only.
        if (_filePath.Length == 0)
            ThrowException(new InvalidOperationSettingsException("The file path to delete cannot be left blank.", this));
            
        return true;
    }

    public void Initialise()
    {
        // nothing to do here
    }

    public void AddCustomVariables()
    {
        if (_variables != null)
        {
        }
    }
}
