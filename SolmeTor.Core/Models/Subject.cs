/*
 * Extends Person with data-contract fields about a subject's activity, injury, vehicle restraints
 * and airbags, drugs, weapons, drinking, next-of-kin notice, public release and workplace. Each
 * member is serialized under the name in its DataMember attribute, and several of those names are
 * shortened from the property names.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace SolmeTor.Core.Models
{
    [DataContract]
    public class Subject : Person
    {   
        [DataMember(Name = "Activity")]
        public string Activity { get; set; }
        
        /// <summary>
        /// The wire name AirBagDep, not the property name, is what serialized data carries.
        /// </summary>
        [DataMember(Name = "AirBagDep")]
        public bool? AirBagDeployed { get; set; }

        [DataMember(Name = "ChildSeatReq")]
        public bool? ChildSeatRequired { get; set; }

        [DataMember(Name = "ExtentOfInjury")]
        public string ExtentOfInjury { get; set; }

        /// <summary>
        /// Like the other bool? members, null means the value was never recorded, which is distinct
        /// from false.
        /// </summary>
        [DataMember(Name = "FoundDrugs")]
        public bool? FoundDrugs { get; set; }

        [DataMember(Name = "HasAirBag")]
        public bool? HasAirBag { get; set; }

        [DataMember(Name = "HasChildSeat")]
        public bool? HasChildSeat { get; set; }

        [DataMember(Name = "HasSeatBelt")]
        public bool? HasSeatBelt { get; set; }

        [DataMember(Name = "HasWeapon")]
        public bool? HasWeapon { get; set; }

        [DataMember(Name = "NextOfKin")]
        public string NextOfKin { get; set; }

        [DataMember(Name = "NextOfKinNotified")]
        public bool? NextOfKinNotified { get; set; }

        /// <summary>
        /// This free-text string sits beside the NextOfKinNotified flag, but nothing here requires
        /// one to be set with the other.
        /// </summary>
        [DataMember(Name = "NextOfKinNotifiedBy")]
        public string NextOfKinNotifiedBy { get; set; }

        [DataMember(Name = "ReleaseToPublic")]
        public bool? ReleaseToPublic { get; set; }

        [DataMember(Name = "ReleaseToPublicBy")]
        public string ReleaseToPublicBy { get; set; }

        [DataMember(Name = "SeatBeltReq")]
        public bool? SeatBeltRequired { get; set; }

        [DataMember(Name = "Type")]
        public string Type { get; set; }

        [DataMember(Name = "WasDrinking")]
        public bool? WasDrinking { get; set; }

        [DataMember(Name = "WeaponDesc")]
        public string WeaponDescription { get; set; }

        /// <summary>
        /// Serialized as a nested Business object, or null when unset.
        /// </summary>
        [DataMember(Name = "Workplace")]
        public Business Workplace { get; set; }

        /// <summary>
        /// This only calls Person's ToString, so the text is the same as if the override were
        /// absent.
        /// </summary>
        public override string ToString()
        {
            return base.ToString();
        }
    }
}
