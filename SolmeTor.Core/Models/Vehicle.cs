/*
 * Serializable vehicle record extending Thing. Display names supply UI labels and DataMember names
 * fix the serialized keys. ToString condenses the record into a short summary of at most two
 * lines.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace SolmeTor.Core.Models
{
    [DataContract]
    public class Vehicle : Thing
    {
        [Display(Name = "Year")]
        [DataMember(Name = "Year")]
        public String Year { get; set; }

        [Display(Name = "Make")]
        [DataMember(Name = "Make")]
        public String Make { get; set; }

        [Display(Name = "Model")]
        [DataMember(Name = "Model")]
        public String Model { get; set; }

        [Display(Name = "Style")]
        [DataMember(Name = "Style")]
        public String Style { get; set; }

        [Display(Name = "Color")]
        [DataMember(Name = "Color")]
        public String Color { get; set; }

        [Display(Name = "State")]
        [DataMember(Name = "State")]
        public String State { get; set; }

        [Display(Name = "Tag")]
        [DataMember(Name = "Tag")]
        public String Tag { get; set; }

        [Display(Name = "Tag Year")]
        [DataMember(Name = "TagYear")]
        public String TagYear { get; set; }

        [Display(Name = "Type")]
        [DataMember(Name = "Type")]
        public String Type { get; set; }

        /// <summary>
        /// Serialized under the key "Desc", not under the property name.
        /// </summary>
        [Display(Name = "Description")]
        [DataMember(Name = "Desc")]
        public String Description { get; set; }

        [Display(Name = "VIN")]
        [DataMember(Name = "VIN")]
        public String VIN { get; set; }

        /// <summary>
        /// Unlike the other fields it has no Display attribute, and ToString does not use it.
        /// </summary>
        [DataMember(Name = "TitleNumber")]
        public String TitleNumber { get; set; }

        /// <summary>
        /// Builds "Year Make Model" from whichever of those are non-blank, then adds labelled Tag,
        /// Tag Year, State and Color entries. Blank fields are skipped, and a separator is added
        /// only after existing text. Type, Style, VIN and Description are not shown.
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            if (!String.IsNullOrWhiteSpace(Year))
            {
                sb.Append(this.Year);
            }
            if (!String.IsNullOrWhiteSpace(Make))
            {
                if (sb.Length > 0)
                {
                    sb.Append(' ');
                }
                sb.Append(this.Make);
            }
            if (!String.IsNullOrWhiteSpace(Model))
            {
                if (sb.Length > 0)
                {
                    sb.Append(' ');
                }
                sb.Append(this.Model);
            }
            // Only Tag starts a new line, and the later labelled entries are joined with spaces,
            // so when Tag is blank they continue on the first line. Example: Year "2010", Model
            // "S", Tag "T1" and State "FL" give "2010 S\nTag: T1 State: FL", while with Tag blank
            // the result is "2010 S State: FL".
            if (!String.IsNullOrWhiteSpace(Tag))
            {
                if (sb.Length > 0)
                {
                    sb.Append('\n');
                }
                sb.Append("Tag: ");
                sb.Append(this.Tag);
            }
            if (!String.IsNullOrWhiteSpace(TagYear))
            {
                if (sb.Length > 0)
                {
                    sb.Append(' ');
                }
                sb.Append("Tag Year: ");
                sb.Append(this.TagYear);
            }
            if (!String.IsNullOrWhiteSpace(State))
            {
                if (sb.Length > 0)
                {
                    sb.Append(' ');
                }
                sb.Append("State: ");
                sb.Append(this.State);
            }
            if (!String.IsNullOrWhiteSpace(Color))
            {
                if (sb.Length > 0)
                {
                    sb.Append(' ');
                }
                sb.Append("Color: ");
                sb.Append(this.Color);
            }
            return sb.ToString();
        }
    }
}
