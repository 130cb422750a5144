using System;
using SolmeTor.Core.Models;

namespace SolmeTor.Core.Helpers
{
    /// <summary>
    /// Represents a person's name
    /// </summary>
    [Obsolete("Use SolmeTor.Core.Models.Name. Note that the defaults will be null and the setters will not auto trim.")]
    public class NameObject : Name
    {
        #region Constructors

        /// <summary>
        /// Builds a new Name
        /// </summary>
        public NameObject()
        {
            // Starting from empty strings means a NameObject from a failed parse reads as blanks,
            // not nulls.
            FirstName = String.Empty;
            LastName = String.Empty;
            MiddleName = String.Empty;
            Suffix = String.Empty;
        }

        #endregion Constructors

        #region Properties
        /// <summary>
        /// Person's first name (trimmed)
        /// </summary>
        public new string FirstName
        {
            get { return base.FirstName; }
            // These members hide the base ones with new. Code holding a Name reference sets the
            // base property directly and skips the trimming. Null and empty pass through
            // unchanged.
            set { base.FirstName = Trim(value); }
        }

        /// <summary>
        /// Person's last name (trimmed)
        /// </summary>
        public new string LastName
        {
            get { return base.LastName; }
            set { base.LastName = Trim(value); }
        }

        /// <summary>
        /// Person's middle name or middle name initial (trimmed)
        /// </summary>
        public new string MiddleName
        {
            get { return base.MiddleName; }
            set { base.MiddleName = Trim(value); }
        }

        /// <summary>
        /// Person's suffix, ex: II, III, JR, SR, 4th, various degrees, etc... (trimmed, uppercased)
        /// </summary>
        public new string Suffix
        {
            get { return base.Suffix; }
            // Suffix is also uppercased, so " jr " is stored as "JR".
            set { base.Suffix = !String.IsNullOrEmpty(value) ? value.Trim().ToUpper() : value; }
        }
        #endregion Properties


        private static string Trim(string value)
        {
            if (String.IsNullOrEmpty(value)) return value;
            return value.Trim();
        }
    }
}
