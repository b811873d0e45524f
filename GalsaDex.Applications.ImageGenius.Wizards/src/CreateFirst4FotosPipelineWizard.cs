/*
 * Runs a two-page wizard that collects a pipeline name, then an account user name and password,
 * and builds a pipeline that opens images and passes them to an upload item. NextPressed checks
 * the input on each page and throws an Exception carrying the message. It builds the pipeline and
 * returns null after the details page. Pages are matched by reference against the instances held
 * in the fields. Cancel discards any built pipeline.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GalsaDex.Framework.Interfaces.Controls;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Applications.ImageGenius.Wizards.Pages;
using GalsaDex.Applications.ImageGenius.Interfaces;

namespace GalsaDex.Applications.ImageGenius.Wizards
{
	/// <summary>
	/// First4Fotos Pipeline
	/// </summary>
	public class CreateFirst4FotosPipelineWizard : IPipelineWizard
	{
		#region Private vars

		/// <summary>
		/// Both pages are created once and reused, so typed values survive a Back press.
		/// </summary>
		private EnterNameAndDescriptionPage _enterNameAndDescriptionPage = new EnterNameAndDescriptionPage();
		private EnterFirst4FotosDetailsPage _enterFirst4FotosDetailsPage = new EnterFirst4FotosDetailsPage();
		/// <summary>
		/// Null until the details page passes its checks, and reset to null on cancel.
		/// </summary>
		private IPipeline _pipeline = null;
		private IImageGeniusApplication _application = null;
		#endregion

		#region Constructor
		public CreateFirst4FotosPipelineWizard()
		{
		}
		#endregion

		#region IPipelineWizard implementation
		public string Name
		{
			get { return "Print your photos with First4Fotos.com"; }
		}

		public string Description
		{
			get { return "This pipeline will upload your photos into a First4Fotos.com album ready for printing."; }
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

		public IWizardPage NextPressed(IWizardPage currentPage)
		{
			if (currentPage == _enterNameAndDescriptionPage)
			{
				// An empty name stops the wizard on the first page.
				if (_enterNameAndDescriptionPage.PipelineName.Length == 0)
					throw new Exception("The pipeline name field must be completed before you can continue.");

				return _enterFirst4FotosDetailsPage;
			}
			else if (currentPage == _enterFirst4FotosDetailsPage)
			{
				// The user name is checked before the password, so when both are empty only the
				// user-name message is shown.
				if (_enterFirst4FotosDetailsPage.UserName.Length == 0)
					throw new Exception("You must enter your First4Fotos user name before you can continue.");

				if (_enterFirst4FotosDetailsPage.Password.Length == 0)
					throw new Exception("You must enter your First4Fotos password before you can continue.");

				// Returning null after building the pipeline tells the caller the wizard has
				// finished.
				CreatePipeline();
				return null;
			}
			else
				throw new Exception("Unknown wizard page");

		}

		/// <summary>
		/// Only the details page has a predecessor; every other page gives null.
		/// </summary>
		public IWizardPage BackPressed(IWizardPage currentPage)
		{
			if (currentPage == _enterFirst4FotosDetailsPage)
				return _enterNameAndDescriptionPage;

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
			if (page == _enterFirst4FotosDetailsPage)
				return true;

			return false;
		}

		public void Dispose()
		{
		}
		#endregion

		#region Private methods
		private void CreatePipeline()
		{
			WizardHelper helper = new WizardHelper(_application);

			_pipeline = helper.CreatePipeline(_enterNameAndDescriptionPage);

			IWorkFlowItem open = helper.CreateOpenWorkFlowItem(_pipeline);
			// The upload item is built from the details page, so the credentials entered there are
			// passed to WizardHelper along with the new pipeline.
			IWorkFlowItem first4Fotos = helper.CreateFirst4FotosWorkFlowItem(_pipeline, _enterFirst4FotosDetailsPage);
			
			// The list order makes the open item run before the upload item.
			List<IWorkFlowItem> items = new List<IWorkFlowItem>();
			items.Add(open);
			items.Add(first4Fotos);

			helper.BuildLinearPipeline(_pipeline, items);
		}
		#endregion
	}
}
