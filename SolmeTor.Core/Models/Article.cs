using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text;



namespace SolmeTor.Core.Models
{
    /// <summary>
    /// Serializable data class that represents an Article.
    /// </summary>
    [DataContract]
    public class Article : Thing
    {
        /// <summary>
        /// Gets or sets the serial number of the article.
        /// </summary>
        /// <value>
        /// The serial number of the article.
        /// </value>
        [DataMember(Name = "SerialNo"), Display(Name = "Serial Number")]
        public String SerialNumber { get; set; }
        /// <summary>
        /// Gets or sets the make of the article.
        /// </summary>
        /// <value>
        /// The make of the article.
        /// </value>
        [DataMember(Name = "Make"), Display(Name = "Make")]
        public String Make { get; set; }
        /// <summary>
        /// Gets or sets the model of the article.
        /// </summary>
        /// <value>
        /// The model of the article.
        /// </value>
        [DataMember(Name = "Model"), Display(Name = "Model")]
        public String Model { get; set; }
        /// <summary>
        /// Unlike the status flags, Quantity is not nullable, so a missing value reads as 0 and
        /// can't be told apart from a real zero.
        /// </summary>
        [DataMember(Name = "Quantity"), Display(Name = "Quantity")]
        public Int32 Quantity { get; set; }
        /// <summary>
        /// Gets or sets the type of the article.
        /// </summary>
        /// <value>
        /// The type of the article.
        /// </value>
        [DataMember(Name = "Type"), Display(Name = "Type")]
        public String Type { get; set; }
        /// <summary>
        /// Gets or sets the notes.
        /// </summary>
        /// <value>
        /// The notes.
        /// </value>
        [DataMember(Name = "Notes"), Display(Name = "Notes")]
        public String Notes { get; set; }
        /// <summary>
        /// Gets or sets the value of the article.
        /// </summary>
        /// <value>
        /// The value of the article.
        /// </value>
        [DataMember(Name = "Value"), Display(Name = "Value")] //This appeared to be the most clear choice for the data.
        public String Value { get; set; }
        /// <summary>
        /// Gets or sets the owner of the article (in Person data class format).
        /// </summary>
        /// <value>
        /// The owner of the article (in Person data class format).
        /// </value>
        [DataMember(Name = "Owner"), Display(Name = "Owner")]
        public Person Owner { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether the article has been recovered.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the article is recovered; otherwise, <c>false</c>.
        /// </value>
        [DataMember(Name = "Recovered"), Display(Name = "Recovered")]
        public Boolean? Recovered { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether the article has been stolen.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the article is stolen; otherwise, <c>false</c>.
        /// </value>
        [DataMember(Name = "Stolen"), Display(Name = "Stolen")]
        public Boolean? Stolen { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether the article has been damaged.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the article is damaged; otherwise, <c>false</c>.
        /// </value>
        [DataMember(Name = "Damaged"), Display(Name = "Damaged")]
        public Boolean? Damaged { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether the article has been seized.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the article is seized; otherwise, <c>false</c>.
        /// </value>
        [DataMember(Name = "Seized"), Display(Name = "Seized")]
        public Boolean? Seized { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether the article has been seized or forfeited.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is seized forfeit; otherwise, <c>false</c>.
        /// </value>
        [DataMember(Name = "SeizedForfeit"), Display(Name = "Seized/Forfeit")]
        public Boolean? SeizedForfeit { get; set; }
        /// <summary>
        /// Gets or sets the description of the article.
        /// </summary>
        /// <value>
        /// The description of the article.
        /// </value>
        [DataMember(Name = "Desc"), Display(Name = "Description")]
        public String Description { get; set; }
        /// <summary>
        /// Gets or sets the storage location of the article.
        /// </summary>
        /// <value>
        /// The storage location of the article.
        /// </value>
        [DataMember(Name = "StorLoc"), Display(Name = "Storage Location")]
        public String StorageLocation { get; set; }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents the Article.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override String ToString()
        {
            // Lists only non-blank fields, one per line, always in the order Type, Description,
            // Serial No, Owner. For example, Type "Laptop" with an Owner set gives "Type:
            // Laptop\nOwner: <name>". If every field is blank, the result is an empty string.
            var result = new StringBuilder();

            // This is the first field, so it never needs a leading separator.
            if (!String.IsNullOrWhiteSpace(Type))
            {
                result.Append("Type: ");
                result.Append(Type);
            }
            if (!String.IsNullOrWhiteSpace(Description))
            {
                // Adds a newline only when something is already written, so the text never starts
                // or ends with one.
                if (result.Length > 0) result.Append('\n');
                result.Append("Description: ");
                result.Append(Description);
            }
            if (!String.IsNullOrWhiteSpace(SerialNumber))
            {
                if (result.Length > 0) result.Append('\n');
                result.Append("Serial No: ");
                result.Append(SerialNumber);
            }
            // Owner is checked only for null. If CalculatedFullName is null or empty, the line
            // still appears as "Owner: " with nothing after it.
            if (Owner != null)
            {
                if (result.Length > 0) result.Append('\n');
                result.Append("Owner: ");
                result.Append(Owner.CalculatedFullName);
            }
            // Make, Model, Quantity, Value, Notes, StorageLocation and the status flags are never
            // included.
            return result.ToString();
        }
    }
}
