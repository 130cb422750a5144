using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

namespace SolmeTor.Core.Models
{
    /// <summary>
    /// Represents a person's name
    /// </summary>
    [DataContract]
    public class Name
    {
        /// <summary>
        /// Person's first name
        /// </summary>
        [DataMember]
		public string FirstName { get; set; }

        /// <summary>
        /// Person's last name
        /// </summary>
        [DataMember]
		public string LastName { get; set; }

        /// <summary>
        /// Person's middle name or middle name initial
        /// </summary>
        [DataMember]
		public string MiddleName { get; set; }

        /// <summary>
        /// Person's suffix, ex: II, III, JR, SR, 4th, various degrees, etc...
        /// </summary>
        [DataMember]
		public string Suffix { get; set; }

        /// <summary>
        /// Formats the name object into string format as defined by NameFormat.LastCommaFirstMiddleSuffix
        /// </summary>
        /// <see cref="NameFormat"/>
        public override string ToString()
        {
            return ToString(NameFormat.LastCommaFirstMiddleSuffix);
        }

        /// <summary>
        /// Formats the Name object into a string given the NameFormat style
        /// </summary>
        /// <param name="style">The format style to use when conbining the name parts into a string</param>
        /// <returns>Name string or string.Empty</returns>
        /// <see cref="NameFormat"/>
        public string ToString(NameFormat style)
        {
            if (style == NameFormat.Unspecified)
            {
                // Unspecified falls back to the default last-comma-first-middle-suffix layout; the
                // parameterless overload never passes Unspecified, so this cannot loop.
                return ToString();
            }

            var sb = new StringBuilder();

            switch (style)
            {
                case NameFormat.FirstMiddleLastSuffix:
                case NameFormat.FirstCommaMiddleCommaLastCommaSuffix:
                    Append(sb, FirstName);
                    // The comma flag only chooses the separator placed before this part. An empty
                    // or blank part is skipped along with its separator.
                    Append(sb, MiddleName, style == NameFormat.FirstCommaMiddleCommaLastCommaSuffix);
                    Append(sb, LastName, style == NameFormat.FirstCommaMiddleCommaLastCommaSuffix);
                    Append(sb, Suffix, style == NameFormat.FirstCommaMiddleCommaLastCommaSuffix);
                    break;
                default:
                    Append(sb, LastName, false);
                    // Every style except LastFirstMiddleSuffix puts a comma after the last name.
                    // For example, Doe/Jane/Q gives "Doe,Jane Q", with no space after the comma.
                    Append(sb, FirstName, style != NameFormat.LastFirstMiddleSuffix);
                    Append(sb, MiddleName, style == NameFormat.LastCommaFirstCommaMiddleCommaSuffix);
                    Append(sb, Suffix, style == NameFormat.LastCommaFirstCommaMiddleCommaSuffix);
                    break;
            }

            return sb.ToString();
        }

        private void Append(StringBuilder sb, string value, bool useComma = false)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return;
            }

            // A separator is written only when a part is already there, so the output never starts
            // with a comma or space. If LastName is blank, the first name leads with no comma.
            if (sb.Length > 0)
            {
                sb.Append(useComma ? ',' : ' ');
            }

            sb.Append(value);
        }

        /// <summary>
        /// Compares this name to another to see if they are equal
        /// </summary>
        /// <param name="obj">Name object</param>
        /// <returns>True if equal, otherwise false</returns>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            var name = obj as Name;
            if (name == null)
            {
                return false;
            }

            // String == is ordinal and case-sensitive, and two null parts count as equal.
            return
                name.LastName == this.LastName &&
                name.FirstName == this.FirstName &&
                name.MiddleName == this.MiddleName &&
                name.Suffix == this.Suffix;
        }

        /// <summary>
        /// Generates a hash code by combining the hash codes of all the name parts
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Combines the hash codes of name parts in this order:
            //   last, first, middle, suffix

            int hash = 0;

            // The hash depends on settable properties, so a Name must not be changed while it is
            // stored as a hash key. Parts are mixed in a fixed order, so swapping first and last
            // name changes the hash.
            hash = AddToHash(hash, LastName);
            hash = AddToHash(hash, FirstName);
            hash = AddToHash(hash, MiddleName);
            hash = AddToHash(hash, Suffix);

            return hash;
        }

        private int AddToHash(int hash, string value)
        {
            // A null part adds 0, matching Equals treating nulls as equal. The multiply wraps on
            // overflow.
            return (hash * 397) ^ (value != null ? value.GetHashCode() : 0);
        }
    }
}
