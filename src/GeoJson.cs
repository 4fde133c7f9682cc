/*
 * Plain data classes shaped like a GeoJSON feature collection, where a collection holds features
 * and each feature has a geometry and a property map; LatLon holds a single point.
 */
using System.Collections.Generic;
namespace Vendor
{
    public class Geometry
    {
        public string type { get; set; }
        /// <summary>
        /// Typed as object because the nesting of the coordinate arrays depends on the geometry
        /// type, such as a point versus a polygon.
        /// </summary>
        public object coordinates { get; set; }
    }

    public class Properties
    {
        public string ADMIN { get; set; }
    }

    public class Feature
    {
        public Geometry geometry { get; set; }
        public Dictionary<string, object> properties { get; set; }
    }

    public class FeatureCollection
    {
        public List<Feature> features { get; set; }
    }

    public class LatLon
    {
        public double Lat { get; set; }
        public double Lon { get; set; }
    }
}
