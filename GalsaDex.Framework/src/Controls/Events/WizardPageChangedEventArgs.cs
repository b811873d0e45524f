/*
 * Hands handlers of a wizard page change the page now shown and the page shown before it; both are
 * set once in the constructor and exposed read-only, and nothing here stops either from being
 * null.
 */
using GalsaDex.Framework.Interfaces.Controls;

namespace GalsaDex.Framework.Controls.Events
{
	public class WizardPageChangedEventArgs : IWizardPageChangedEventArgs
	{
		#region Private Members
		private GalsaDex.Framework.Interfaces.Controls.IWizardPage _currentPage = null;
		private GalsaDex.Framework.Interfaces.Controls.IWizardPage _previousPage = null;
		#endregion Private Members

		public WizardPageChangedEventArgs(IWizardPage currentPage, IWizardPage previousPage)
		{
			this._currentPage = currentPage;
			this._previousPage = previousPage;
		}

		#region Properties
		public IWizardPage	CurrentPage
		{
			get { return _currentPage; }
		}

		public IWizardPage	PreviousPage
		{
			get { return _previousPage; }
		}
		#endregion Properties
	}
}
