/*
 * Pairs a deferred thing, built from raw data by the base extractor, with a set of other creators
 * associated with it. The set stays null until needed. The public property allocates it on first
 * read so callers can add to it, while the interface view yields an empty sequence without
 * allocating.
 */
#region using

using System.Collections.Generic;
using System.Linq;

#endregion

namespace SolmeTor.Core.Models
{

    public class ThingAssociation<T> : ThingCreator<T>, IThingAssociation<T> where T : Thing
    {

        #region Data

        private HashSet<IThingCreator<Thing>> _associatedThings;

        #endregion


        #region Constructor(s)

        public ThingAssociation(object rawData, ThingExtractor<T> extractor)
            : base(rawData, extractor)
        { }

        public ThingAssociation(object rawData, ThingExtractor<T> extractor, IEnumerable<IThingCreator<Thing>> associatedThings)
            : this(rawData, extractor)
        {
            // A null sequence leaves the field null, and duplicate creators collapse into one
            // entry.
            if (associatedThings != null)
                _associatedThings = new HashSet<IThingCreator<Thing>>(associatedThings);
        }

        #endregion

        #region AssociatedThings

        public HashSet<IThingCreator<Thing>> AssociatedThings
        {
            get
            {
                return _associatedThings ?? (_associatedThings = new HashSet<IThingCreator<Thing>>());
            }
        }

        IEnumerable<IThingCreator<Thing>> IThingAssociation<T>.AssociatedThings
        {
            get
            {
                return _associatedThings ?? Enumerable.Empty<IThingCreator<Thing>>();
            }
        }

        #endregion

    }

}
