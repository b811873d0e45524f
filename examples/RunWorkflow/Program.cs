/*
 * The exit code is 2 for too few arguments, 1 when loading or running throws, and 0 otherwise.
 * Files that fail during the run are printed but do not change the exit code.
 */
using System;
using System.IO;
using System.Linq;
using GalsaDex.Framework.Imaging.ImageProcessing;
using GalsaDex.Framework.Interfaces.Common;
using GalsaDex.Framework.Interfaces.Imaging.ImageProcessing;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement;

// Runs a saved workflow over the files and folders given on the command line, printing the
// messages of its steps.
static class Program
{
    static int Main(string[] args)
    {
        if (args.Length < 2)
        {
            Console.Error.WriteLine("usage: RunWorkflow WORKFLOW.xml FILE-OR-FOLDER...");
            return 2;
        }

        try
        {
            var workFlow = new ImageProcessingWorkFlow(new VariableCollection());
            workFlow.LoadXml(args[0]);
            foreach (IWorkFlowItem item in workFlow.Items)
            {
                // Each handler captures its own step, so a message is printed under the name of
                // the operation that raised it.
                IWorkFlowItem step = item;
                step.InformationMessageChanged += (s, e) => Console.WriteLine("{0}: {1}", step.Operation.Name, e.Message);
            }

            var runner = new ImageProcessingWorkFlowRunner(workFlow, ImageProcessingErrorMode.ContinueProcessing, RunningMode.Full);
            runner.ProcessingImageFileFailed += (s, e) => Console.WriteLine("Failed {0}: {1}", e.FilePath, e.ErrorMessage);
            runner.Finished += (s, e) => Console.WriteLine("{0} images, {1} errors, {2}", e.TotalImages, e.TotalErrors, e.Duration);
            // Every argument after the workflow becomes an absolute path, so relative paths
            // resolve against the current directory before the runner sees them. The list holds
            // them as objects.
            runner.Run(args.Skip(1).Select(path => (object)new ProcessingPath(Path.GetFullPath(path), true)).ToList());
            return 0;
        }
        catch (Exception ex)
        {
            // Only the message is printed; the stack trace and inner exceptions are dropped.
            Console.Error.WriteLine(ex.Message);
            return 1;
        }
    }
}
