/*
 * Drives a four-page wizard that collects a pipeline name, save folder, file-naming and
 * save-format settings, then builds a two-step pipeline that opens images and saves them. The host
 * calls GetFirstPage, then NextPressed and BackPressed with the page currently shown; pages are
 * matched by reference against the instances held in the fields. Each Next press checks the
 * current page's input and throws an Exception carrying the message. On the format page, Next
 * builds the pipeline through WizardHelper and returns null to mark the end. Cancel clears any
 * built pipeline.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using GalsaDex.Framework.Interfaces.Controls;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Applications.ImageGenius.Wizards.Pages;
using GalsaDex.Applications.ImageGenius.Interfaces;
using GalsaDex.Framework.Common.Globalization;

namespace GalsaDex.Applications.ImageGenius.Wizards
{
	/// <summary>
	/// Basic Pipeline
	/// </summary>
	public class CreateBasicPipelineWizard : IPipelineWizard
	{
		#region Private vars

		/// <summary>
		/// The page objects are created once per wizard and reused on every back or forward step,
		/// so values the user entered survive moving back and forth.
		/// </summary>
		private EnterNameAndDescriptionPage _enterNameAndDescriptionPage = new EnterNameAndDescriptionPage();
		private EnterSaveFolderSettingsPage _enterSaveFolderSettingsPage = new EnterSaveFolderSettingsPage();
		private EnterSaveFileSettingsPage _enterSaveFileSettingsPage = new EnterSaveFileSettingsPage();
		private EnterSaveFormatSettingsPage _enterSaveFormatSettingsPage = new EnterSaveFormatSettingsPage();
		/// <summary>
		/// Stays null until the last Next press succeeds, and cancelling sets it back to null.
		/// </summary>
		private IPipeline _pipeline = null;
		/// <summary>
		/// Handed to WizardHelper when the pipeline is built, so it should be assigned before the
		/// final Next press.
		/// </summary>
		private IImageGeniusApplication _application = null;
		GlobalizationUtils _gu = new GlobalizationUtils();
		#endregion

		#region Constructor
		public CreateBasicPipelineWizard()
		{
		}
		#endregion

		#region IPipelineWizard implementation
		public string Name
		{
			get { return _gu.GetText("Create a basic pipeline"); }
		}

		public string Description
		{
			get { return _gu.GetText("This pipeline contains only the Open and Save operations."); }
		}

		public IPipeline Pipeline
		{
			get { return _pipeline; }
		}

		public IImageGeniusApplication ImageGeniusApplication
		{
			set { _application = value; }
			get { return _application; }
		}
		#endregion

		#region IWizard implementation
		public void Initialise(IWizardContainer container)
		{
		}

		public IWizardPage GetFirstPage()
		{
			return _enterNameAndDescriptionPage;
		}

		/// <summary>
		/// Returns the page that follows currentPage. A page not held by this wizard throws rather
		/// than returning null, because null already means the wizard has finished.
		/// </summary>
		public IWizardPage NextPressed(IWizardPage currentPage)
		{
			if (currentPage == _enterNameAndDescriptionPage)
			{
				if (_enterNameAndDescriptionPage.PipelineName.Length == 0)
					throw new Exception(_gu.GetText("The pipeline name field must be completed before you can continue."));

				return _enterSaveFolderSettingsPage;
			}
			else if (currentPage == _enterSaveFolderSettingsPage)
			{
				return _enterSaveFileSettingsPage;
			}
			else if (currentPage == _enterSaveFileSettingsPage)
			{
                // This check applies only to custom file names. If both the number and the
                // original name are off, every output file would get the same name, so the wizard
                // refuses to continue.
                if (_enterSaveFileSettingsPage.IsCustomFilename)
                {
                    if((_enterSaveFileSettingsPage.IncludeNumber == false) && (_enterSaveFileSettingsPage.IncludeOriginalFilename == false))
                        throw new Exception("These save settings mean that all output file names will be the same. You need to include either/both the original file name or a number.");
                }
				return _enterSaveFormatSettingsPage;
			}
			else if (currentPage == _enterSaveFormatSettingsPage)
			{
				// The pipeline is built only here, after all four pages have been passed in order.
				CreatePipeline();
				return null;
			}
			else
				throw new Exception("Unknown wizard page");

		}

		/// <summary>
		/// The first page and any unknown page both give null here, unlike NextPressed, which
		/// throws for an unknown page.
		/// </summary>
		public IWizardPage BackPressed(IWizardPage currentPage)
		{
			if (currentPage == _enterSaveFolderSettingsPage)
				return _enterNameAndDescriptionPage;
			else if (currentPage == _enterSaveFileSettingsPage)
				return _enterSaveFolderSettingsPage;
			else if (currentPage == _enterSaveFormatSettingsPage)
				return _enterSaveFileSettingsPage;

			return null;
		}

		public void CancelPressed(IWizardPage currentPage)
		{
			_pipeline = null;
		}

		public bool IsFirstPage(IWizardPage page)
		{
			if (page == _enterNameAndDescriptionPage)
				return true;

			return false;
		}

		public bool IsLastPage(IWizardPage page)
		{
			if (page == _enterSaveFormatSettingsPage)
				return true;

			return false;
		}

		public void Dispose()
		{
		}
		#endregion

		#region Private methods
		/// <summary>
		/// The list order sets the order of the linear pipeline, so the open item feeds the save
		/// item.
		/// </summary>
		private void CreatePipeline()
		{
			WizardHelper helper = new WizardHelper(_application);

			_pipeline = helper.CreatePipeline(_enterNameAndDescriptionPage);

			IWorkFlowItem open = helper.CreateOpenWorkFlowItem(_pipeline);
			IWorkFlowItem save = helper.CreateSaveWorkFlowItem(_pipeline, _enterSaveFolderSettingsPage, _enterSaveFileSettingsPage, _enterSaveFormatSettingsPage);

			List<IWorkFlowItem> items = new List<IWorkFlowItem>();
			items.Add(open);
			items.Add(save);

			helper.BuildLinearPipeline(_pipeline, items);
		}
		#endregion
	}
}
