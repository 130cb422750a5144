/*
 * Converts between model objects and Thing objects by reflection, choosing for each pair of model
 * and thing types one of three routes: interface methods, methods marked with ToThing/FromThing
 * attributes, or property mapping driven by a ThingModel class attribute. The public extension
 * methods hand off to ConversionMapper, which builds a map for each direction once per type pair,
 * caches it, and then either invokes the chosen method or calls ThingAttributeMapper.
 * ThingAttributeMapper copies properties marked ThingProperty straight across and keeps properties
 * marked ThingExtendedData as JSON tokens in the thing's ExtendedData. Both mappers keep static
 * dictionaries behind a lock, so reflection results are reused on later calls for the same types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using SolmeTor.Core.Models;
using SolmeTor.Core.Extensions;
using SolmeTor.Core.Attributes;

namespace SolmeTor.Core
{
    public static class ThingExtension
    {
        /// <summary>
        /// Goes through a Thing: the source model's ToThing builds it, and a new TNewModel, created
        /// with its parameterless constructor, fills itself through FromThing.
        /// </summary>
        public static TNewModel Convert<TModel, TNewModel, T>(this TModel model)
            where TModel : IThingModel<T>
            where TNewModel : IThingModel<T>, new()
            where T : Thing
        {
            var newModel = new TNewModel();
            newModel.FromThing(model.ToThing());
            return newModel;
        }

        /// <summary>
        /// Goes from model to TThing to TNewModel with the reflective mappers in both directions,
        /// so the two model types need not share an interface; TModel only types the receiver.
        /// </summary>
        public static TNewModel ConvertWithThing<TModel, TNewModel, TThing>(this TModel model)
            where TNewModel : class, new()
            where TThing : Thing, new()
        {
            return ToThing<TThing>(model).ToThingModel<TThing, TNewModel>();
        }

        public static TThing ToThing<TThing>(this object model)
            where TThing : Thing, new()
        {
            // MapToThing's result is cast with as, so a route that returns an object that is not a
            // TThing gives null, not an exception.
            return ConversionMapper.MapToThing(model, typeof(TThing)) as TThing;
        }

        public static TModel ToThingModel<TThing, TModel>(this TThing thing)
            where TThing : Thing
            where TModel : class, new()
        {
            // Same as-cast as above: a method route returning another type gives null.
            return ConversionMapper.MapToModel(thing, typeof(TModel)) as TModel;
        }

        /// <summary>
        /// Works out, for each pair of model and thing types, how to convert in each direction, and
        /// stores that so the reflection runs once per pair.
        /// </summary>
        private static class ConversionMapper
        {
            /// <summary>
            /// Order matters: DetermineBestMap sorts descending on this value, so among maps from
            /// the same reference type Method beats Interface, which beats Attribute.
            /// </summary>
            private enum ConversionType
            {
                None,
                Attribute,
                Interface,
                Method,
            }

            /// <summary>
            /// Used as a dictionary key; a struct compares its fields by value, so two lookups with
            /// the same types hit the same entry.
            /// </summary>
            private struct ConversionKey
            {
                public Type ModelType;
                public Type ThingType;
            }

            private class CachedConversion
            {
                public ConversionMap ToThing { get; set; }
                public ConversionMap FromThing { get; set; }
            }

            private class ConversionMap
            {
                public ConversionType Type { get; set; }
                /// <summary>
                /// The type that introduced the route: the declaring type of the method, or the
                /// class carrying ThingModel. DetermineBestMap ranks competing maps by it.
                /// </summary>
                public Type ConversionReferenceType { get; set; }
                /// <summary>
                /// Method to invoke for Interface and Method routes; Attribute routes leave it
                /// null.
                /// </summary>
                public MethodInfo Info { get; set; }
            }

            /// <summary>
            /// Shared by all callers; each read and write takes _MapCacheLock.
            /// </summary>
            private static readonly Dictionary<ConversionKey, CachedConversion> _Cache = new Dictionary<ConversionKey, CachedConversion>();
            private static readonly object _MapCacheLock = new object();

            public static object MapToThing(object model, Type thingType)
            {
                // The model's runtime type picks the cache entry, so a derived model gets its own
                // routes.
                var conversion = GetConversionMap(model.GetType(), thingType);

                // When no route was found, DetermineBestMap stored a None map, which reaches the
                // default branch and throws.
                switch (conversion != null && conversion.ToThing != null ? conversion.ToThing.Type : ConversionType.None)
                {
                    case ConversionType.Attribute:
                        {
                            // The Attribute route needs a parameterless constructor on thingType;
                            // the new thing is then filled from the model's marked properties.
                            var newThing = Activator.CreateInstance(thingType) as Thing;
                            ThingAttributeMapper.Map(newThing, model, true);
                            return newThing;
                        }
                    case ConversionType.Interface:
                    case ConversionType.Method:
                        // Called on the model with no arguments; its return value is the thing.
                        return conversion.ToThing.Info.Invoke(model, null);
                    default:
                        throw new ArgumentException("Specified model is not IThingModel<T> nor has a method that is decorated with ToThing attribute nor decorated with ThingModel attribute for the specified type");
                }
            }

            public static object MapToModel(object thing, Type modelType)
            {
                // Key order (model type, thing's runtime type) matches what MapToThing builds, so
                // both directions share one cache entry.
                var conversion = GetConversionMap(modelType, thing.GetType());

                switch (conversion != null && conversion.FromThing != null ? conversion.FromThing.Type : ConversionType.None)
                {
                    case ConversionType.Attribute:
                        {
                            var newModel = Activator.CreateInstance(modelType);
                            ThingAttributeMapper.Map(thing as Thing, newModel, false);
                            return newModel;
                        }
                    case ConversionType.Interface:
                    case ConversionType.Method:
                        // The FromThing method runs on a fresh model; if the call returns null, as
                        // a void method does, that fresh instance is returned instead.
                        var model = Activator.CreateInstance(modelType);
                        return conversion.FromThing.Info.Invoke(model, new[] { thing }) ?? model;
                    default:
                        throw new ArgumentException("Specified model is not IThingModel<T> nor has a method that is decorated with ToThing attribute nor decorated with ThingModel attribute for the specified type");
                }
            }

            /// <summary>
            /// Lookup and insert are separate locked sections and the maps are built outside the
            /// lock, so concurrent first calls for one pair may each build maps before one is
            /// stored.
            /// </summary>
            private static CachedConversion GetConversionMap(Type modelType, Type thingType)
            {
                var key = new ConversionKey { ModelType = modelType, ThingType = thingType };
                CachedConversion conversion;
                lock (_MapCacheLock)
                {
                    if ((conversion = _Cache.Get(key)) != null)
                        return conversion;
                }

                // Each list gets at most one candidate per route kind; DetermineBestMap chooses
                // among them.
                var toThingMaps = new List<ConversionMap>(3);
                var fromThingMaps = new List<ConversionMap>(3);

                MethodInfo toThingModelInterfaceMethod;
                MethodInfo fromThingModelInterfaceMethod;
                // The interface route requires the to-thing method; the from-thing method is
                // optional.
                if (DetermineThingModelInterface(modelType, thingType, out toThingModelInterfaceMethod, out fromThingModelInterfaceMethod))
                {
                    toThingMaps.Add(new ConversionMap { Type = ConversionType.Interface, ConversionReferenceType = toThingModelInterfaceMethod.DeclaringType, Info = toThingModelInterfaceMethod });
                    if (fromThingModelInterfaceMethod != null)
                        fromThingMaps.Add(new ConversionMap { Type = ConversionType.Interface, ConversionReferenceType = fromThingModelInterfaceMethod.DeclaringType, Info = fromThingModelInterfaceMethod });
                }

                MethodInfo toThingMethod;
                MethodInfo fromThingMethod;
                // Either direction can be marked alone, so each is added only when found.
                if (DetermineMethodAttribute(modelType, thingType, out toThingMethod, out fromThingMethod))
                {
                    if (toThingMethod != null)
                        toThingMaps.Add(new ConversionMap { Type = ConversionType.Method, ConversionReferenceType = toThingMethod.DeclaringType, Info = toThingMethod });
                    if (fromThingMethod != null)
                        fromThingMaps.Add(new ConversionMap { Type = ConversionType.Method, ConversionReferenceType = fromThingMethod.DeclaringType, Info = fromThingMethod });
                }

                Type introducingType;
                // One class attribute serves both directions.
                if (DetermineThingModelAttribute(modelType, thingType, out introducingType) && introducingType != null)
                {
                    toThingMaps.Add(new ConversionMap { Type = ConversionType.Attribute, ConversionReferenceType = introducingType });
                    fromThingMaps.Add(new ConversionMap { Type = ConversionType.Attribute, ConversionReferenceType = introducingType });
                }

                // A direction with no candidates gets a None map rather than null, which
                // MapToThing and MapToModel turn into an ArgumentException.
                conversion = new CachedConversion { ToThing = DetermineBestMap(toThingMaps), FromThing = DetermineBestMap(fromThingMaps) };
                lock (_MapCacheLock)
                    _Cache.Set(key, conversion);
                return conversion;
            }

            /// <summary>
            /// Implementing methods come from the interface map, so explicit interface
            /// implementations are found too.
            /// </summary>
            private static bool DetermineThingModelInterface(Type modelType, Type thingType, out MethodInfo toThingMethod, out MethodInfo fromThingMethod)
            {
                toThingMethod = null;
                fromThingMethod = null;

                if (modelType.DoesInheritFrom(typeof(IThingCreator)))
                {
                    var toThingInterfaceType = typeof(IThingCreator<>).MakeGenericType(thingType);
                    if (modelType.DoesInheritFrom(toThingInterfaceType))
                    {
                        var map = modelType.GetInterfaceMap(toThingInterfaceType);
                        // Matches only a return type exactly equal to thingType.
                        toThingMethod = map.TargetMethods.FirstOrDefault(a => a.ReturnType == thingType);
                    }
                }

                // Without a to-thing method the whole interface route is dropped, even if
                // IThingModel<thingType> is implemented.
                if (toThingMethod == null)
                    return false;

                if (modelType.DoesInheritFrom(typeof(IThingModel)))
                {
                    var fromThingInterfaceType = typeof(IThingModel<>).MakeGenericType(thingType);
                    if (modelType.DoesInheritFrom(fromThingInterfaceType))
                    {
                        var map = modelType.GetInterfaceMap(fromThingInterfaceType);
                        // Picks the implementing method that takes exactly one parameter of type
                        // thingType.
                        fromThingMethod = map.TargetMethods.FirstOrDefault(a =>
                            {
                                var par = a.GetParameters();
                                return par.Length == 1 && par[0].ParameterType == thingType;
                            });
                    }
                }

                return true;
            }

            /// <summary>
            /// With several candidates, only maps whose reference type is the one TopMostType picks
            /// from the distinct types stay in; among those the highest ConversionType wins.
            /// Example: Interface and Attribute maps both introduced by class M give topType M,
            /// then Interface (2) beats Attribute (1).
            /// </summary>
            private static ConversionMap DetermineBestMap(IList<ConversionMap> maps)
            {
                switch (maps != null ? maps.Count : 0)
                {
                    case 0:
                        return new ConversionMap { Type = ConversionType.None, ConversionReferenceType = typeof(object) };
                    case 1:
                        return maps[0];
                    default:
                        var topType = maps.Select(a => a.ConversionReferenceType).Distinct().TopMostType();
                        return maps.Where(a => a.ConversionReferenceType == topType).OrderByDescending(b => b.Type).First();
                }
            }

            /// <summary>
            /// Reads public and non-public instance methods with inherit false, so each method must
            /// carry its own ToThing/FromThing attribute, and the attribute's ThingType must equal
            /// thingType exactly.
            /// </summary>
            private static bool DetermineMethodAttribute(Type modelType, Type thingType, out MethodInfo toThingMethod, out MethodInfo fromThingMethod)
            {
                var methods = modelType.GetMethods(BindingFlags.Instance | BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.NonPublic);

                // If several methods qualify, sorting their declaring types with
                // _TopMostTypeComparer picks one.
                toThingMethod = methods
                    .Where(mi => mi.GetCustomAttributes(typeof(ToThingAttribute), false).OfType<ToThingAttribute>().Any(ta => ta.ThingType == thingType))
                    .OrderBy(c => c.DeclaringType, TypeExtension._TopMostTypeComparer)
                    .FirstOrDefault();

                fromThingMethod = methods
                    .Where(mi => mi.GetCustomAttributes(typeof(FromThingAttribute), false).OfType<FromThingAttribute>().Any(ta => ta.ThingType == thingType))
                    .OrderBy(c => c.DeclaringType, TypeExtension._TopMostTypeComparer)
                    .FirstOrDefault();

                // True if either direction was found.
                return toThingMethod != null || fromThingMethod != null;
            }

            /// <summary>
            /// Walks from modelType up the base chain, stopping before object; the first class
            /// whose ThingModel attributes name thingType becomes introducingType. Attributes are
            /// read with inherit true, so a derived class can match through an inherited attribute.
            /// </summary>
            private static bool DetermineThingModelAttribute(Type modelType, Type thingType, out Type introducingType)
            {
                var objectType = typeof(object);
                while (modelType != null && modelType != objectType)
                {
                    var attributes = modelType.GetCustomAttributes(typeof(ThingModelAttribute), true).OfType<ThingModelAttribute>();
                    if (attributes.Any(ta => ta.ThingType == thingType))
                    {
                        introducingType = modelType;
                        return true;

                    }
                    modelType = modelType.BaseType;
                }
                introducingType = null;
                return false;
            }
        }

        /// <summary>
        /// Provides mapping implementation of Model to Thing and vice-versa
        /// </summary>
        internal static class ThingAttributeMapper
        {
            /// <summary>
            /// Either ThingProperty is set (direct copy) or ExtendedDataKey is set (JSON entry);
            /// when a ThingProperty name matches no property on the thing, both stay empty and
            /// ApplyMap skips the entry.
            /// </summary>
            private class Property
            {
                public PropertyInfo ModelProperty { get; set; }
                public PropertyInfo ThingProperty { get; set; }
                public string ExtendedDataKey { get; set; }
            }

            private class AttrMap
            {
                public List<Property> Properties { get; set; }
            }

            private struct Key
            {
                public Type ModelType;
                public Type ThingType;
            }


            /// <summary>
            /// Same caching pattern as ConversionMapper, keyed by the runtime thing and model
            /// types.
            /// </summary>
            private static readonly Dictionary<Key, AttrMap> _Cache = new Dictionary<Key, AttrMap>();
            private static readonly object _Lock = new object();

            public static void Map(Thing thing, object model, bool isToThing)
            {
                var map = GetAttributeMap(thing.GetType(), model.GetType());
                ApplyMap(thing, model, map, isToThing);
            }

            /// <summary>
            /// isToThing only swaps source and target; the same map serves both directions.
            /// </summary>
            private static void ApplyMap(Thing thing, object model, AttrMap map, bool isToThing)
            {
                foreach (var prop in map.Properties)
                {
                    if (prop.ThingProperty != null)
                    {
                        PropertyInfo source, target;
                        object sourceObj, targetObj;
                        if (isToThing)
                        {
                            source = prop.ModelProperty;
                            sourceObj = model;
                            target = prop.ThingProperty;
                            targetObj = thing;
                        }
                        else
                        {
                            source = prop.ThingProperty;
                            sourceObj = thing;
                            target = prop.ModelProperty;
                            targetObj = model;
                        }
                        // Values are copied unchanged, so the two property types must be
                        // assignment-compatible or SetValue throws.
                        target.SetValue(targetObj, source.GetValue(sourceObj, null), null);
                    }
                    else if (!string.IsNullOrWhiteSpace(prop.ExtendedDataKey))
                    {
                        if (isToThing)
                        {
                            //don't create the ExtendedData entry if the value == null
                            var val = prop.ModelProperty.GetValue(model, null);
                            // A value equal to what GetDefault gives for the property type writes
                            // nothing, so no entry is created and any existing entry stays as it
                            // was.
                            var item = !Equals(val, prop.ModelProperty.PropertyType.GetDefault()) ? JToken.FromObject(val) : null;
                            if (item != null)
                            {
                                // ExtendedData is created only when there is something to store.
                                if (thing.ExtendedData == null)
                                    thing.ExtendedData = new JObject();
                                thing.ExtendedData[prop.ExtendedDataKey] = item;
                            }
                        }
                        else if (thing.ExtendedData != null && thing.ExtendedData.Count > 0)
                        {
                            // A missing key gives null, so the model property keeps its current
                            // value.
                            var token = thing.ExtendedData[prop.ExtendedDataKey];
                            if (token != null)
                            {
                                // Json.NET converts the token to the property's declared type.
                                var val = token.ToObject(prop.ModelProperty.PropertyType);
                                prop.ModelProperty.SetValue(model, val, null);
                            }
                        }
                    }

                }
            }

            private static AttrMap GetAttributeMap(Type thingType, Type modelType)
            {
                var key = new Key { ModelType = modelType, ThingType = thingType };
                AttrMap map;
                lock (_Lock)
                {
                    if ((map = _Cache.Get(key)) != null)
                        return map;
                }

                map = CreateMap(key);

                lock (_Lock)
                    _Cache.Set(key, map);

                return map;
            }

            /// <summary>
            /// When several model properties target the same thing property or extended-data key,
            /// only one is kept: the one whose declaring type sorts first under
            /// _TopMostTypeComparer. The group key is the PropertyInfo, or the key string when
            /// there is none.
            /// </summary>
            private static AttrMap CreateMap(Key key)
            {
                return new AttrMap()
                    {
                        Properties = GetPropertyMappings(key)
                        .GroupBy(a => (object)a.ThingProperty ?? a.ExtendedDataKey)
                        .Select(
                            b =>
                            b.OrderBy(a => a.ModelProperty.DeclaringType, TypeExtension._TopMostTypeComparer)
                                .FirstOrDefault())
                                .ToList(),
                    };
            }

            private static IEnumerable<Property> GetPropertyMappings(Key key)
            {
                // Includes non-public instance properties; the continue below means a property
                // with ThingProperty is never also treated as extended data.
                var props = key.ModelType.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                foreach (var modelProp in props)
                {
                    var attr = modelProp.GetCustomAttributes(typeof(ThingPropertyAttribute), true).FirstOrDefault() as ThingPropertyAttribute;
                    if (attr != null)
                    {
                        // A null PropertyName means the same name on the thing;
                        // Type.GetProperty(string) finds only public properties.
                        var thingPropName = attr.PropertyName ?? modelProp.Name;
                        yield return new Property { ThingProperty = key.ThingType.GetProperty(thingPropName), ModelProperty = modelProp };
                        continue;
                    }

                    var dAttr = modelProp.GetCustomAttributes(typeof(ThingExtendedDataAttribute), true).FirstOrDefault() as ThingExtendedDataAttribute;
                    if (dAttr != null)
                    {
                        // The key defaults to the model property's name.
                        var thingPropKey = dAttr.Key ?? modelProp.Name;
                        yield return new Property { ModelProperty = modelProp, ExtendedDataKey = thingPropKey };
                    }
                }
            }
        }
    }
}
