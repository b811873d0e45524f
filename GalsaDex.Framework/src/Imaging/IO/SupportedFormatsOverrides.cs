/*
 * Holds one shared, lazily created list of override file extensions, reached through GetInstance,
 * which also counts how many times it has been called.
 */
using System.Collections.Generic;

namespace GalsaDex.Framework.Imaging.IO
{
    public class SupportedFormatsOverrides
    {
        private static SupportedFormatsOverrides _instance = null;
        private static int _numOfReferences = 0;
        private List<string> _overrideExtensions = null;

        private SupportedFormatsOverrides()
        {
            // This reset only runs before the first increment, because the constructor runs only
            // while _instance is null.
            _numOfReferences = 0;
            _overrideExtensions = null;
        }

        public static SupportedFormatsOverrides GetInstance()
        {
            if (_instance == null)
            {
                _instance = new SupportedFormatsOverrides();
            }
            // Incremented on every call, including calls that return the existing instance, and
            // nothing here decrements it.
            _numOfReferences++;
            return _instance;
        }

        public static int NumOfReferences
        {
            get
            {
                return _numOfReferences;
            }
        }

        public List<string> OverrideExtensions
        {
            get
            {
                // Null until a caller assigns a list.
                return _overrideExtensions;
            }
            set
            {
                _overrideExtensions = value;
            }
        }
    }
}
