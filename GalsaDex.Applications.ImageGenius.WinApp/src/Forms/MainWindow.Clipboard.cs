/*
 * Copies and pastes for the main window through the clipboard, after finding the focused control
 * by descending nested containers. Selected text travels as plain text, while a focused flow chart
 * copies the selected pipeline items as a serialized fragment under a custom format. Pasting a
 * fragment adds it to the selected pipeline and redraws the chart. Also opens a bundled PDF guide
 * and disposes designer components.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using GalsaDex.Applications.ImageGenius.Interfaces;
using GalsaDex.Framework.Interfaces.Controls;


namespace GalsaDex.Applications.ImageGenius.WinApp.Forms
{
  public partial class MainWindow : System.Windows.Forms.Form
  {
    private void Copy()
    {
      // Uses the innermost focused control, so a text box inside a user control is still handled;
      // any other control type makes the call do nothing.
      Control activeControl = GetActiveControl(this);

      if (activeControl is TextBox)
      {
        TextBox textBox = (TextBox)activeControl;
        Clipboard.SetData(DataFormats.Text, textBox.SelectedText);
      }
      else if (activeControl is IFlowChart)
      {
        string items = _application.SelectedPipeline.SerializeSelectedItems();
        Clipboard.SetData(ClipboardFormats.PipelineFragment, items);
      }
    }

    private void Paste()
    {
      Control activeControl = GetActiveControl(this);

      if (activeControl is TextBox)
      {
        if (Clipboard.ContainsData(DataFormats.Text))
        {
          TextBox textBox = (TextBox)activeControl;
          textBox.SelectedText = Clipboard.GetData(DataFormats.Text).ToString();
        }
      }
      else if (activeControl is IFlowChart)
      {
        if (Clipboard.ContainsData(ClipboardFormats.PipelineFragment))
        {
          string items = Clipboard.GetData(ClipboardFormats.PipelineFragment).ToString();
          _application.SelectedPipeline.AddPipelineFragment(items);
          // Redraws after adding, so the pasted items appear in the chart.
          RefreshFlowChart();
        }
      }
    }

    /// <summary>
    /// Recurses while the active control is itself a container control; a container with nothing
    /// focused is returned itself, and any other active control, possibly null, is returned as is.
    /// </summary>
    public Control GetActiveControl(ContainerControl control)
    {
      if (control.ActiveControl is ContainerControl)
      {
        ContainerControl subControl = (ContainerControl)control.ActiveControl;

        if (subControl.ActiveControl == null)
          return subControl;
        else
          return GetActiveControl(subControl);
      }
      else
      {
        return control.ActiveControl;
      }
    }
    #region Misc
    
    private void ShowHelp()
    {
      try
      {
        string fileName = System.IO.Path.Combine(Application.StartupPath, "Help", "Getting Started Guide.pdf");
        Process.Start(fileName);
      }
      catch (Exception)
      {
        // Any failure to start the file, such as no program associated with PDFs, ends here.
        MessageBox.Show("Unable to load help file. Please ensure that you have a PDF reader available.", this.Text);
      }
    }

    #endregion

    #region Framework generated
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }
    #endregion
  }
}
