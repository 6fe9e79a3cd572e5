using UnityEngine;

namespace Planets
{
    // base class for anything on the surface of a body, e.g. features, city, landing site
    public class SurfaceDetail
    {
        protected string msName;
        protected GeoCoords mCoordinates;

        /// <summary>
        /// Normalized surface point in model space 
        /// </summary>
        Vector3 mvNormal;

        /// <summary>
        /// Planet the surface feature is part of
        /// </summary>
        Planet mPlanet;

        /// <summary>
        /// The name is stored as given; GeoFeature passes in the already combined name.
        /// </summary>
        public SurfaceDetail(string name, float latitude, float longitude)
        {
            msName = name;
            mCoordinates = new GeoCoords(latitude, longitude);
        }

        public string name { get { return msName; } }
        public Vector3 normal { get { return mvNormal; } }
        public Planet planet
        {
            get { return mPlanet; }
            set
            {
                mPlanet = value;
                // Longitude is negated, then the planet's rotation offset is added, so the point
                // lines up with the planet's texture. Setting the planet again recomputes the
                // normal from the new offset.
                mvNormal = Vector3Extensions.MakeOnSphere(-mCoordinates.Longitude + mPlanet.surfaceDetailRotationOffset, mCoordinates.Latitude);
            }
        }
        /// <summary>
        /// Planet must be assigned first; before that mPlanet is null and mvNormal is still zero.
        /// </summary>
        public bool GetSurfaceVectors(out Vector3 worldPosition, out Vector3 worldNormal)
        {
            // The unit normal is halved before being handed to the planet, so the planet receives
            // a point at radius 0.5 in model space.
            return mPlanet.GetSurfaceVectors(mvNormal * 0.5f, out worldPosition, out worldNormal);
        }

        /// <summary>
        /// Default key is the display name, which for craters already includes the type suffix.
        /// </summary>
        public virtual string GetKey() { return msName; }
    }
}
