/*
 * Serializable watercraft record extending Thing, with hull, registration, engine and propulsion
 * fields. Display names supply UI labels, DataMember names fix the serialized keys (several of
 * them abbreviated), and ToString builds a short summary for display.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace SolmeTor.Core.Models
{
    [DataContract]
    public class Vessel : Thing
    {
        [DataMember(Name = "Year")]
        [Display(Name = "Year")]
        public String Year { get; set; }

        [DataMember(Name = "Make")]
        [Display(Name = "Make")]
        public String Make { get; set; }

        [DataMember(Name = "Model")]
        [Display(Name = "Model")]
        public String Model { get; set; }

        [DataMember(Name = "Color")]
        [Display(Name = "Color")]
        public String Color { get; set; }

        [DataMember(Name = "State")]
        [Display(Name = "State")]
        public String State { get; set; }

        [Display(Name = "HIN")]
        [DataMember(Name = "HIN")]
        public String HIN { get; set; }

        /// <summary>
        /// Serialized as "RegNo". RegistrationYear, EngineSerialNumber and PropellerStyle likewise
        /// use the shorter keys "RegYear", "EngineSerNo" and "PropStyle".
        /// </summary>
        [Display(Name = "Registration Number")]
        [DataMember(Name = "RegNo")]
        public String RegistrationNumber { get; set; }

        [Display(Name = "Registration Year")]
        [DataMember(Name = "RegYear")]
        public String RegistrationYear { get; set; }

        /// <summary>
        /// Length, like HIN and the engine fields, is a plain string, so no unit or numeric format
        /// is enforced.
        /// </summary>
        [DataMember(Name = "Length")]
        [Display(Name = "Length")]
        public String Length { get; set; }

        [DataMember(Name = "EngineMake")]
        [Display(Name = "Engine Make")]
        public String EngineMake { get; set; }

        [DataMember(Name = "EngineHP")]
        [Display(Name = "Engine HP")]
        public String EngineHP { get; set; }

        [Display(Name = "Engine Serial Number")]
        [DataMember(Name = "EngineSerNo")]
        public String EngineSerialNumber { get; set; }

        [DataMember(Name = "EngineCount")]
        [Display(Name = "Engine Count")]
        public String EngineCount { get; set; }

        [DataMember(Name = "PropStyle")]
        [Display(Name = "Propeller Style")]
        public String PropellerStyle { get; set; }

        [DataMember(Name = "Name")]
        [Display(Name = "Name")]
        public String Name { get; set; }

        [DataMember(Name = "Type")]
        [Display(Name = "Type")]
        public String Type { get; set; }

        /// <summary>
        /// Its DataMember has no Name, so this field and HullMaterial are serialized under their
        /// property names, and neither has a Display label.
        /// </summary>
        [DataMember]
        public String FuelType { get; set; }

        [DataMember]
        public String HullMaterial { get; set; }

        /// <summary>
        /// The first line joins the non-blank Name, Type and Model with spaces; unlike Vehicle,
        /// Year and Make are not used. Labelled Registration Number, Registration Year, State and
        /// Color entries follow, and each is skipped when blank.
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            if (!String.IsNullOrWhiteSpace(this.Name))
            {
                sb.Append(this.Name);
            }
            if (!String.IsNullOrWhiteSpace(Type))
            {
                if (sb.Length > 0)
                {
                    sb.Append(' ');
                }
                sb.Append(Type);
            }

            if (!String.IsNullOrWhiteSpace(Model))
            {
                if (sb.Length > 0)
                {
                    sb.Append(' ');
                }
                sb.Append(Model);
            }

            // Only Registration Number starts a new line, and only when text already precedes it.
            // Later entries are joined with spaces, so when it is blank they stay on the first
            // line. Example: Name "Sea", Type "Sloop", RegistrationNumber "R1" and Color "White"
            // give "Sea Sloop\nRegistration Number: R1 Color: White", and without
            // RegistrationNumber the result is "Sea Sloop Color: White".
            if (!String.IsNullOrWhiteSpace(RegistrationNumber))
            {
                if (sb.Length > 0)
                {
                    sb.Append('\n');
                }
                sb.Append("Registration Number: ");
                sb.Append(RegistrationNumber);
            }
            if (!String.IsNullOrWhiteSpace(RegistrationYear))
            {
                if (sb.Length > 0)
                {
                    sb.Append(' ');
                }
                sb.Append("Registration Year: ");
                sb.Append(RegistrationYear);
            }
            if (!String.IsNullOrWhiteSpace(State))
            {
                if (sb.Length > 0)
                {
                    sb.Append(' ');
                }
                sb.Append("State: ");
                sb.Append(State);
            }
            if (!String.IsNullOrWhiteSpace(Color))
            {
                if (sb.Length > 0)
                {
                    sb.Append(' ');
                }
                sb.Append("Color: ");
                sb.Append(Color);
            }
            return sb.ToString();
        }
    }
}
