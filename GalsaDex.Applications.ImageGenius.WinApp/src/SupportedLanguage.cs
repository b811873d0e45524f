/*
 * Pairs a display name with a language code and bases equality and hashing on the code alone,
 * ignoring case, so two instances that differ only in display name count as equal.
 */
using System;

namespace GalsaDex.Applications.ImageGenius.WinApp
{
    /// <summary>
    /// A class for holding supported languages.
    /// </summary>
    public class SupportedLanguage
    {
        #region Variables
        private string _languageCode = "";
        private string _displayName = "";
        #endregion
        #region Constructors
        /// <summary>
        /// Neither argument is checked, and a null languageCode makes Equals and GetHashCode throw
        /// when they call ToLower.
        /// </summary>
        public SupportedLanguage(string displayName, string languageCode)
        {
            _displayName = displayName;
            _languageCode = languageCode;
        }
        #endregion
        #region Properties
        public string DisplayName
        {
            get { return _displayName; }
        }
        public string LanguageCode
        {
            get { return _languageCode; }
        }
        #endregion

        #region Overrides
        public override bool Equals(object obj)
        {
            bool result = false;
            SupportedLanguage otherLanguage = obj as SupportedLanguage;
            // The codes are lowered before comparing, so "en-US" matches "EN-us"; a null or
            // non-SupportedLanguage argument gives false.
            if (otherLanguage != null && otherLanguage.LanguageCode.ToLower() == _languageCode.ToLower())
            {
                result = true;
            }
            return result;
        }
        public override int GetHashCode()
        {
            // This hashes the same lowered code that Equals compares, so equal instances get equal
            // hash codes.
            return _languageCode.ToLower().GetHashCode();
        }
        #endregion
    }
}
