/*
 * Defers turning stored raw data into a Thing until it is asked for.
 */
using SolmeTor.Core.Models;


namespace SolmeTor.Core
{

    public class ThingCreator<T> : IThingCreator<T>, IThingCreator where T : Thing
    {

        readonly ThingExtractor<T> _extractor;
        readonly object            _rawData;
        

        public ThingCreator(object rawData, ThingExtractor<T> extractor)
        {
            _rawData   = rawData;
            _extractor = extractor;
        }

        public T ToThing()
        {
            // Nothing is cached, so each call runs the extractor again on the same raw data.
            return _extractor(_rawData);
        }

    }

}
