using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json.Linq;




namespace SolmeTor.Core.Localization
{
    /// <summary>
    /// Responsible for gathering localized strings by region.
    /// </summary>
    public static class LocalizedStrings
    {
        #region Private Static Fields
        /// <summary>
        /// SetRegion replaces this dictionary as a whole and never edits it in place, so readers
        /// always see one region's complete set.
        /// </summary>
        private static Dictionary<String, String>  _regionStrings;
        #endregion
        #region Static Constructors
        /// <summary>
        /// Runs once, before the first use of the class. The region is taken from the culture of
        /// whichever thread touches the class first.
        /// </summary>
        static LocalizedStrings()
        {
            _regionStrings = new Dictionary<String, String>();

            var currentCulture = System.Threading.Thread.CurrentThread.CurrentCulture;

            try
            {
                // Name is something like "en-US". The invariant culture has an empty name, which
                // SetRegion rejects, so that case also falls back to en-US.
                SetRegion(currentCulture.Name); // This gets something like en-US.
            }
            catch (Exception)
            {
                // If this fails too, the exception escapes the static constructor, and every later
                // use of the class throws TypeInitializationException.
                SetRegion("en-US");
            }
        }
        #endregion
        #region Public Properties
        /// <summary>
        /// Gets the name of the current active region from which localized strings are obtained.
        /// </summary>
        /// <value>
        /// The name of the current active region from which localized strings are obtained.
        /// </value>
        public static String ActiveRegion { get; private set; }
        #endregion
        #region Public Static Methods
        /// <summary>
        /// Sets the active region / culture to use for obtaining localizations.
        /// </summary>
        /// <param name="regionCode">The region code (ex ENG, EN-US, etc).</param>
        public static void SetRegion(String regionCode)
        {
            // The region code is interesting, because it isn't the same as a culture info...
            // The culture info approach is better anyway, but it would be nice to be able
            // to call into multiple locales without using culture info...
            if (String.IsNullOrWhiteSpace(regionCode)) throw new ArgumentNullException("regionCode", "regionCode must have a value!");

            // Get our currently running assembly.
            var assembly = Assembly.GetAssembly(typeof(LocalizedStrings));

            try
            {
                // Load into a local first, so a failed load leaves the cached strings and
                // ActiveRegion on the previous region.
                Dictionary<String, String> strings = null;
                // Find the stream for our region's JSON data.
                // The resource naming is descriptive: Assembly, then folder/namespace, then location/ID.
                using (var resourceStream = assembly.GetManifestResourceStream("SolmeTor.Core." + regionCode + ".json"))
                {
                    // The resource name is built verbatim and matched case-sensitively, e.g.
                    // "en-US" needs "SolmeTor.Core.en-US.json".
                    if (resourceStream == null) throw new Exception("Failed to find string data for region: " + regionCode);
                    // Read our stream's string data into a string.
                    using (var stringReader = new StreamReader(resourceStream))
                    {
                        // Parse our JSON from the string.
                        var json = stringReader.ReadToEnd();
                        // The JSON must be one flat object whose values convert to strings;
                        // anything else fails and is rewrapped below.
                        var jsonObject = JObject.Parse(json);
                        // Convert the JSON into a dictionary.
                        strings = jsonObject.ToObject<Dictionary<String, String>>();
                    }
                }
                // Cache / reference our localized strings.
                _regionStrings = strings;
                // Important that we assign the active region only after loading / assigning our localized strings!
                ActiveRegion = regionCode;
            }
            catch (Exception exception)
            {
                // Missing resources, malformed JSON and conversion errors all surface with this
                // message, and the cause is kept as InnerException. A blank regionCode is rejected
                // before the try, so it is not wrapped.
                throw new Exception("Failed to find string data for region: " + regionCode, exception);
            }
        }
        /// <summary>
        /// Gets a localized string from a given string key.
        /// </summary>
        /// <param name="key">The key of the string to be localized.</param>
        /// <returns>
        ///     The localized string.
        /// </returns>
        public static String FromKey(String key)
        {
            // A key missing from the active region throws KeyNotFoundException, and a null key
            // throws ArgumentNullException. There is no fallback to another region.
            return _regionStrings[key];
        }
        #endregion
    }
}
