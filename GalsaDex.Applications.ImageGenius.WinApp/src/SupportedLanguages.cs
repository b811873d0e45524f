/*
 * Builds in its constructor a fixed list of language display names and culture codes and exposes
 * it, treating the first entry as the default.
 */
using System.Collections;

namespace GalsaDex.Applications.ImageGenius.WinApp {
	/// <summary>
	/// Gives the available options for application languages.
	/// </summary>
	public class SupportedLanguages {

		// Holds details of available languages.
		private ArrayList _languages = new ArrayList();

		#region Properties.
		public ArrayList Languages {
			get { return _languages; }
		}

		/// <summary>
		/// Index 0 is the first pair added, English (U.K.) with en-GB, unless a caller has changed
		/// the list that Languages returns.
		/// </summary>
		public SupportedLanguage DefaultLanguage {
			get { return (SupportedLanguage) _languages[0]; }
		}
		#endregion

		#region Constructor / Application methods.

		public SupportedLanguages() {
			this._languages.Add(new SupportedLanguage("English (U.K.)", "en-GB"));
			this._languages.Add(new SupportedLanguage("English (U.S.)", "en-US"));
			this._languages.Add(new SupportedLanguage("日本語", "ja-JP"));
		}
		#endregion

	}
}
