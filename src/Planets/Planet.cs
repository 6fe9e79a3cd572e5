/*
 * Models one celestial body: its fixed description, its orbit, its place in a parent–child system
 * and its scene object. One of three orbit solvers is chosen by the Assign* calls, which also link
 * the body to its parent and grow that parent's system radius and bounds. Each frame,
 * GetEarthOrbitVariables feeds SolveOrbit to get a geocentric equatorial position.
 * CalculateHeliocentricPositionFromGeocentric then subtracts the Sun's geocentric position and
 * rotates the result back. Every body shares the static Earth orbital elements, so position calls
 * rely on Earth's AssignOrbitalElements having run. A static retain list with deferred removal,
 * plus tap and selection handlers, connect the body to the state, orbit-line and audio managers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Planets;
using InstanceData = Planets.Planet.InstanceData;

/* This class contains the instance data and behaviour for a single celestial body - both in terms of
 * computing its position and attributes and for rendering it within the scene.
 */

namespace Planets
{
    public class Planet:SelectableObject, ISelectableObject
    {
        /// <summary>
        /// Immutable description of a body. Every field is readonly and set once by the
        /// constructor. Optional arguments default to no axial orientation, no ring, a White
        /// sprite, NoMaterial, zero moons, no atmosphere and a regular shape.
        /// </summary>
        public struct InstanceData
        {
            private readonly string msName;
            private readonly Names meName;
            private readonly BodyTypes meType;
            private readonly SpriteColors mSpriteColor;
            private readonly float mfAbsMag;
            private readonly Vector2 mvRadiusKM;
            private readonly double mdSiderealRotationPeriod;
            private readonly ushort miSatelliteCount;
            private readonly ushort miOrderInSystem; // for a planet, its orbital order in the system, for a moon, its circuit of the planet. Leave at zero for stars.
            private readonly AxialOrientation mAxialOrientation;
            private readonly Ring mRing;
            private readonly MaterialProperties meMaterialProperties;
            private readonly bool mbHasAtmosphere;
            private readonly bool mbIsIrregular;

            public InstanceData(string name, Names eName, BodyTypes type, float absMag, Vector2 radiusKM,
                                double siderealRotationPeriod, ushort orderInSystem, AxialOrientation axialOrientation = null,
                                SpriteColors spriteColor = SpriteColors.White,
                                MaterialProperties materialProperties = MaterialProperties.NoMaterial,
                                ushort numOfMoons = 0, bool hasAtmosphere = false, Ring ring = null, bool isIrregular = false)
            {
                msName = name;
                meName = eName;
                meType = type;
                mSpriteColor = spriteColor;
                mfAbsMag = absMag;
                mvRadiusKM = radiusKM;
                mdSiderealRotationPeriod = siderealRotationPeriod;
                miSatelliteCount = numOfMoons;
                miOrderInSystem = orderInSystem;
                mAxialOrientation = axialOrientation;
                mRing = ring;
                meMaterialProperties = materialProperties;
                mbHasAtmosphere = hasAtmosphere;
                mbIsIrregular = isIrregular;
            }

            public string name					{get{return msName;}}
            public Names eName					{get{return meName;}}
            public BodyTypes type				{get{return meType;}}
            public SpriteColors spriteColor		{get {return mSpriteColor; }}
            public float absMag					{get{return mfAbsMag;}}
            public Vector2 radiusKM				{get{return mvRadiusKM;}}
            public double siderealRotationPeriod{get{return mdSiderealRotationPeriod;}}
            public ushort satelliteCount		{get{return miSatelliteCount;}}
            public ushort orderInSystem			{get{return miOrderInSystem;}}
            public MaterialProperties materialProperties {get{return meMaterialProperties;}}
            public AxialOrientation axialOrientation {get{return mAxialOrientation;}}
            public Ring ring					{get{return mRing;}}
            public bool hasAtmosphere			{get{ return mbHasAtmosphere; }}
            public bool isIrregular				{get{return mbIsIrregular; }}
            /// <summary>
            /// Derived rather than stored: any material other than NoMaterial counts as textured.
            /// </summary>
            public bool isTextured				{ get {return (meMaterialProperties != MaterialProperties.NoMaterial); } }
        }
        /// <summary>
        /// Returned as the satellite count of a star in GetSatelliteCount.
        /// </summary>
        const ushort PLANETS_IN_SOLARSYSTEM = 8;

        /// <summary>
        /// Shared by every Planet and written only when the body named Earth gets orbital elements.
        /// All three Earth-position computations in this class read it.
        /// </summary>
        private static OrbitalElements sEarthOrbitalElements;
        private readonly InstanceData mInstanceData;
        /// <summary>
        /// Holds a value only after AssignOrbitalElements. Reading .Value before then throws
        /// InvalidOperationException, so the Original solver path needs this set.
        /// </summary>
        private OrbitalElements? mOrbitalElements;
        private OrbitSolver meOrbitSolver;
        /// <summary>
        /// Set only by AssignHorizonsData and read through horizonsElements on the Horizons solver
        /// path.
        /// </summary>
        private PlanetsHorizonsData.ProcessedHorizonsElements? mProcessedHorizonsElements;
        private readonly Color mSpriteColor;
        private PlanetRenderable mPlanetRenderable;
        /// <summary>
        /// Position relative to Earth in equatorial coordinates, written by SolveOrbit or
        /// CalculatePositionHeliocentricAtTime.
        /// </summary>
        private Vector3Double mvPositionGeocentric;
        private Vector3Double mvPositionHeliocentric;
        /// <summary>
        /// The geocentric position minus the Sun's geocentric position. The heliocentric field is
        /// this vector rotated out of equatorial coordinates.
        /// </summary>
        private Vector3Double mvWorldPosition;
        private Vector3Double mvPositionEquatorialHeliocentric;
        /// <summary>
        /// Keyed by each SurfaceDetail's GetKey() and built in SetSurfaceDetails alongside the
        /// array.
        /// </summary>
        private Dictionary<string,SurfaceDetail> mSurfaceDetailsDictionary;
        private SurfaceDetail[] maSurfaceDetails;
        private int miSurfaceDetailRotationOffset;
        private SurfaceDetail[] maPrimarySurfaceDetails;
        /// <summary>
        /// Running maximum over children of aphelion (Original) or apoapsis (Horizons), grown in
        /// addChild and never reduced.
        /// </summary>
        private double mdSystemRadius;
        private double mdSystemHeight;
        private Bounds mSystemBounds;
        private Bounds mSystemRenderBounds;
        private Planet mParent;
        private List<Planet> maChildren;
        private float mfAppMag;
        private double mdAppDiameterAt1AU;
        private float mfPhase;
        /// <summary>
        /// Set on children by RetainOrbitLinesForSystem. On deselection, a retained line is only
        /// unselected rather than disabled.
        /// </summary>
        private bool mbRetainOrbitLine;

        //states relevant during the solving of the Planet System
        private bool mbIsCalculatingSystem;
        private bool mbIsResolved;

        //flags set during the update loop
        private bool mbIsInFrustum;
        private bool mbSystemIsInFrustum;
        private bool mbIsVisible;
        private bool mbIsRetained;
        /// <summary>
        /// One list shared by every Planet. Additions take effect at once; removals wait for
        /// FlushRetainList.
        /// </summary>
        private static List<Planet> saRetainedGameObjects = new List<Planet>();
        /// <summary>
        /// Marks a retained planet for removal at the next FlushRetainList, leaving the list itself
        /// untouched until then.
        /// </summary>
        private bool mbNeedsRemovingFromRetainList;

        /// <summary>
        /// Indexed by (int)BodyTypes in GetBodyTypeString, so entry order must follow the enum's
        /// numeric values. A value outside the ten entries throws.
        /// </summary>
        static string[] saBodyTypes = new string[]
        { 
            "Rocky Planet",
            "Gas Giant",
            "Natural Satellite",
            "Dwarf Planet",
            "Asteroid",
            "Centaur",
            "Kuiper-Belt-Object",
            "Star",
            "Satellite",
            "Comet"
        };

        /// <summary>
        /// The sprite colour is resolved once here. The system bounds start as a copy of the base
        /// bounds (Bounds is a struct) and grow later as children are added.
        /// </summary>
        public Planet(InstanceData instanceData):base(instanceData.name, Vector3.zero, 0f)
        {
            mInstanceData = instanceData;
            mSpriteColor = spriteColorToColor(mInstanceData.spriteColor);
            maChildren = new List<Planet>();

            mdSystemRadius = 0;
            mdSystemHeight = 0;
            mSystemBounds = mBounds;

            mbRetainOrbitLine = false;
        }
        /// <summary>
        /// Valid only between GenerateGameObject and DestroyGameObject; otherwise the renderable is
        /// null and this throws NullReferenceException.
        /// </summary>
        public GameObject gameObject {
            get {
                return mPlanetRenderable.gameObject;
            }
        }
        /// <summary>
        /// Dictionary.Add throws ArgumentException if two details share a key. Each detail also
        /// gets a back-reference to this planet.
        /// </summary>
        public void SetSurfaceDetails(SurfaceDetail[] surfaceDetails,int rotationOffset)
        {
            maSurfaceDetails = surfaceDetails;
            miSurfaceDetailRotationOffset = rotationOffset;
            mSurfaceDetailsDictionary = new Dictionary<string, SurfaceDetail>(maSurfaceDetails.Length);
            foreach(SurfaceDetail surfaceDetail in maSurfaceDetails)
            {
                mSurfaceDetailsDictionary.Add(surfaceDetail.GetKey(),surfaceDetail);
                surfaceDetail.planet = this;
            }
        }
        public int surfaceDetailRotationOffset{get{return miSurfaceDetailRotationOffset;}}
        public SurfaceDetail[] primarySurfaceDetails{get{ return maPrimarySurfaceDetails; }set{maPrimarySurfaceDetails = value; }}
        /// <summary>
        /// Throws KeyNotFoundException for an unknown key, and needs SetSurfaceDetails to have run
        /// first.
        /// </summary>
        public SurfaceDetail GetSurfaceDetail(string name)
        {
            return mSurfaceDetailsDictionary[name];
        }

        public double systemRadius {get{return mdSystemRadius;}}
        public double systemHeight {get{return mdSystemHeight;}}
        public Bounds systemBounds {get{return mSystemBounds;}}
        public Bounds systemRenderBounds {get{return mSystemRenderBounds;}}

        public List<Planet> children{get{return maChildren;}}
        /// <summary>
        /// Called on the parent from assignParentPlanetFromName, so the child's solver and elements
        /// must already be set. For example, if the max came to 9000, the Moon branch would leave
        /// 9000 × 4.2587e-05 ≈ 0.383.
        /// </summary>
        private void addChild(Planet child)
        {
            maChildren.Add(child);
            switch (child.meOrbitSolver)
            {
                case OrbitSolver.Original:
                    mdSystemRadius = Math.Max(mdSystemRadius, OriginalOrbitSolver.CalculateAphelion(child,0,Planets.EarthOrbitVariables));
                    if ( child.ename == Names.Moon)  // this converts gigantic orbit around the sun to tiny orbit from the earth into an AU value
                    {
                        mdSystemRadius *= 4.258746774689501e-05;
                    }
                    break;
                case OrbitSolver.Horizons:
                    mdSystemRadius = Math.Max(mdSystemRadius, child.horizonsElements.apoapsis);
                    mdSystemHeight = Math.Max(mdSystemHeight, child.horizonsElements.maxDistanceFromReferencePlane);
                    break;
                // Pluto children leave the radius unchanged, but the bounds below are still
                // re-encapsulated.
                case OrbitSolver.Pluto:
                    break;
            }
                            
            float radius = (float)mdSystemRadius;
            // Encapsulating the point (r, r, r) lets the box only grow. mdSystemHeight is tracked
            // separately and does not shape these bounds.
            mSystemBounds.Encapsulate(new Vector3(radius,radius,radius));
        }

        public float phase {get {return mfPhase; }
            set {mfPhase = value; }
        }
        /// <summary>
        /// Planets, including dwarfs, are their own system; any other body returns its parent,
        /// which is null if none was assigned.
        /// </summary>
        public Planet system {
            get {
                if(isPlanet)
                {
                    return this;
                }
                return parent;
            }
        }
        public bool isCalculatingSystem {
            get {
                return mbIsCalculatingSystem;
            }
            set {
                mbIsCalculatingSystem = value;
            }
        }
        public bool isResolved {
            get {
                return mbIsResolved;
            }
            set {
                mbIsResolved = value;
            }
        }
        public Names ename {get{return mInstanceData.eName;}}
        public BodyTypes type{get{return mInstanceData.type;}}
        public float absMag {get{return mInstanceData.absMag;}}
        public Vector2 radiusKM{get{return mInstanceData.radiusKM;}}
        public bool isTextured {get{return mInstanceData.isTextured;}}
        public bool isInFrustum{get{ return mbIsInFrustum; } set{mbIsInFrustum = value;}}
        public bool systemIsInFrustum {get {return mbSystemIsInFrustum;} set {mbSystemIsInFrustum = value;} }
        public bool isVisible{get{ return mbIsVisible; } set {mbIsVisible = value;}}
        public bool isRetained{get{return mbIsRetained;}}
        public static List<Planet> RetainedGameObjects {
            get{return saRetainedGameObjects;}
        }

        /// <summary>
        /// Setting false while listed only flags removal, so isRetained becomes false at once while
        /// the planet stays in the list until FlushRetainList.
        /// </summary>
        public void RetainGameObject(bool retain)
        {
            mbIsRetained = retain;
            if(retain)
            {
                if(!saRetainedGameObjects.Contains(this))
                {
                    saRetainedGameObjects.Add(this);
                }
                // Re-retaining clears a pending removal, so a planet marked for removal and
                // retained again before the next flush stays in the list.
                mbNeedsRemovingFromRetainList = false;
            }
            else
            {
                if(saRetainedGameObjects.Contains(this))
                {
                    mbNeedsRemovingFromRetainList = true;
                }
            }
        }
        /// <summary>
        /// Affects only the children's lines and flags, not this body's own orbit line.
        /// </summary>
        public void RetainOrbitLinesForSystem(bool retain) 
        {
            foreach(Planet planet in maChildren)
            {
                planet.mbRetainOrbitLine = retain;
                OrbitLineManager.EnableOrbitLine(planet,retain,false);
            }
        }

        /// <summary>
        /// Candidates are gathered first and removed afterwards, because removing from a List
        /// inside its own foreach throws InvalidOperationException. The temporary list is created
        /// only when something needs removing.
        /// </summary>
        public static void FlushRetainList()
        {
            List<Planet> planetsToRemove = null;
            foreach(Planet planet in saRetainedGameObjects)
            {
                if(planet.mbNeedsRemovingFromRetainList)
                {
                    if(planetsToRemove == null)
                    {
                        planetsToRemove = new List<Planet>();
                    }
                    planetsToRemove.Add(planet);
                    planet.mbNeedsRemovingFromRetainList = false;
                }
            }
            if(planetsToRemove != null)
            {
                foreach(Planet planet in planetsToRemove)
                {
                    saRetainedGameObjects.Remove(planet);
                }
            }
        }

        public void RetainSystemGameObjects(bool retain)
        {
            // A non-planet with no parent has a null system, so it falls back to itself. Only one
            // level of children is retained along with it.
            Planet planet = (system == null)? this : system;
            planet.RetainGameObject(retain);
            foreach (Planet child in planet.maChildren)
            {
                child.RetainGameObject(retain);
            }

        }


        public Vector3Double positionGeocentric {
            get{return mvPositionGeocentric;}
            set {mvPositionGeocentric = value;}
        }
        public Vector3Double positionHeliocentric {get{return mvPositionHeliocentric;}}
        public Vector3Double worldPosition {get{return mvWorldPosition;}}
        public Vector3Double positionEquatorialHeliocentric {get{return mvPositionEquatorialHeliocentric;}}

        public float appMag {get{return mfAppMag;} set {mfAppMag = value; }}
        public double appDiameterAt1AU {get{return mdAppDiameterAt1AU;} set {mdAppDiameterAt1AU = value;}}
  
        /// <summary>
        /// Any solver value not listed falls to the Original path, which needs mOrbitalElements
        /// assigned.
        /// </summary>
        public double GetOrbitalEccentricity(double jd)
        {
            switch(meOrbitSolver)
            {
                case OrbitSolver.Original:
                default:
                    return mOrbitalElements.Value.GetOrbitalEccentricity(jd);
                case OrbitSolver.Horizons:        
                    return mProcessedHorizonsElements.Value.eccentricity;
                case OrbitSolver.Pluto:
                    return PlutoOrbitSolver.eccentricity;
            }            
        }

        /// <summary>
        /// Counts rocky planets, gas giants and dwarf planets; every other type, including moons
        /// and stars, is false.
        /// </summary>
        public bool isPlanet
        {
            get
            {
                return mInstanceData.type == BodyTypes.RockyPlanet || mInstanceData.type == BodyTypes.GasGiant || mInstanceData.type == BodyTypes.Dwarf;
            }
        }

        public Color spriteColor {get{return mSpriteColor;}}
    
        /// <summary>
        /// Byte RGB triples; any enum value not listed maps to plain white.
        /// </summary>
        private Color spriteColorToColor(SpriteColors spriteColor)
        {
            switch(spriteColor)
            {
                case SpriteColors.Blue:
                    return ColorHelper.CreateColorFromBytes(154, 175, 255);
                case SpriteColors.Cyan:
                    return ColorHelper.CreateColorFromBytes(202, 215, 255);
                case SpriteColors.White:
                    return ColorHelper.CreateColorFromBytes(255,255,255);
                case SpriteColors.Beige:
                    return ColorHelper.CreateColorFromBytes(252,255,211);
                case SpriteColors.Yellow:
                    return ColorHelper.CreateColorFromBytes(255, 242,161);
                case SpriteColors.Orange:
                    return ColorHelper.CreateColorFromBytes(255, 163, 81);
                case SpriteColors.Red:
                    return ColorHelper.CreateColorFromBytes(255, 97, 81);
            }
            return Color.white;
        }
        /// <summary>
        /// Steps down by 0.1 from Blue (1.0) to Red (0.4). Unlisted values share Red's 0.4.
        /// </summary>
        public float colorValue
        {
            get
            {
                switch(mInstanceData.spriteColor)
                {
                    case SpriteColors.Blue:
                        return 1f;
                    case SpriteColors.Cyan:
                        return 0.9f;
                    case SpriteColors.White:
                        return 0.8f;
                    case SpriteColors.Beige:
                        return 0.7f;
                    case SpriteColors.Yellow:
                        return 0.6f;
                    case SpriteColors.Orange:
                        return 0.5f;
                    case SpriteColors.Red:
                        return 0.4f;
                }
                return 0.4f;
            }
        }

        /// <summary>
        /// The parent must already be registered with Planets.GetPlanet. Its addChild reads this
        /// body's solver and elements, which each Assign* method sets before calling here.
        /// </summary>
        private void assignParentPlanetFromName(Names parentName)
        {
            //now, use parentName to find the parent...
            mParent = Planets.GetPlanet(parentName);
            mParent.addChild(this);
        }

        /// <summary>
        /// With Names.Undefined as parent, the body gets no parent and adds to no system radius.
        /// </summary>
        public void AssignOrbitalElements(Names parentName, OrbitalElements elements)
        {
            meOrbitSolver = OrbitSolver.Original;
            mOrbitalElements = elements;
            
            if(parentName != Names.Undefined)
            {
                assignParentPlanetFromName(parentName);
            }

            //specific to this orbital model...
            if(this.ename == Names.Earth)
            {
                sEarthOrbitalElements = mOrbitalElements.Value;
            }
        }

        /// <summary>
        /// Horizons data always names a parent, so this path always links to one.
        /// </summary>
        public void AssignHorizonsData(PlanetsHorizonsData.ProcessedHorizonsElements processedHorizonsElements)
        {
            meOrbitSolver = OrbitSolver.Horizons;
            mProcessedHorizonsElements = processedHorizonsElements;
            assignParentPlanetFromName(processedHorizonsElements.parentName);
        }

        public void AssignPlutoOrbitSolver(Names parentName)
        {
           meOrbitSolver = OrbitSolver.Pluto;
           assignParentPlanetFromName(parentName);
        }

        public OrbitalElements orbitalElements{get{return mOrbitalElements.Value;}}
        public PlanetsHorizonsData.ProcessedHorizonsElements horizonsElements{get{return mProcessedHorizonsElements.Value; }}
        public Planet parent {get{return mParent;}}

        /// <summary>
        /// Computes Earth's state for the date and stores Earth's position, rotated into equatorial
        /// coordinates, in this planet's heliocentric field. The returned variables are what
        /// SolveOrbit expects. The 1.5f literal is exactly representable, so it matches the 1.5
        /// used elsewhere.
        /// </summary>
        public EarthOrbitVariables GetEarthOrbitVariables(double jdSinceJ2000)
        {
                        
            EarthOrbitVariables lEarthVariables = OriginalOrbitSolver.GetEarthPosition(sEarthOrbitalElements,jdSinceJ2000 + 1.5f);
            Vector3Double vPostion = OriginalOrbitSolver.TranslateByEarthPosition(Vector3Double.zero,lEarthVariables);
                        
            mvPositionHeliocentric = OriginalOrbitSolver.RotateToEquatorialCoordinates(vPostion,lEarthVariables);
            return lEarthVariables;
        }

        /// <summary>
        /// Fills both the equatorial heliocentric and the geocentric fields from the chosen solver.
        /// </summary>
        public void SolveOrbit(double jd, EarthOrbitVariables earthOrbitVariables)
        {
            calculateGeocentricPosition(jd,earthOrbitVariables,out mvPositionEquatorialHeliocentric,out mvPositionGeocentric);         
        }

        /// <summary>
        /// Worked date: jd = kdJ2000 + 100 gives jdSinceJ2000 = 100, so the Original and Pluto
        /// solvers receive 101.5, while Horizons receives the raw jd. Every branch ends by rotating
        /// into equatorial coordinates with the same Earth variables.
        /// </summary>
        private void calculateGeocentricPosition(double jd, EarthOrbitVariables earthOrbitVariables,out Vector3Double positionEquatorialHeliocentric,out Vector3Double positionGeocentric)
        {
            double jdSinceJ2000 = jd - Planets.kdJ2000;
            Vector3Double vPostion;
            switch(meOrbitSolver)
            {
                case OrbitSolver.Original:
                default:
                    
                    positionEquatorialHeliocentric = OriginalOrbitSolver.CalculateEclipticRectangularCoordinates(this,jdSinceJ2000 + 1.5,earthOrbitVariables);
                    
                    // The Moon's solver output is scaled by the same constant as in addChild and
                    // then used directly as an offset from Earth, rather than translated by
                    // Earth's position like other bodies.
                    if(ename == Names.Moon)
                    {
                        double dLD = 4.258746774689501e-05;
                        vPostion = positionEquatorialHeliocentric * dLD;
                    }
                    else
                    { 
                        vPostion = OriginalOrbitSolver.TranslateByEarthPosition(positionEquatorialHeliocentric,earthOrbitVariables);
                    }
                    positionGeocentric = OriginalOrbitSolver.RotateToEquatorialCoordinates(vPostion,earthOrbitVariables);
                    break;
                case OrbitSolver.Horizons:
                    // Horizons positions are computed relative to the parent, so the parent's
                    // state must be current for this date.
                    positionEquatorialHeliocentric = HorizonsOrbitSolver.CalculatePosition(horizonsElements,parent,false,jd);
                    vPostion = OriginalOrbitSolver.TranslateByEarthPosition(positionEquatorialHeliocentric,earthOrbitVariables);
                    positionGeocentric = OriginalOrbitSolver.RotateToEquatorialCoordinates(vPostion,earthOrbitVariables);
                    break;
                case OrbitSolver.Pluto:
                    positionEquatorialHeliocentric = PlutoOrbitSolver.CalculateEclipticRectangularCoordinates(jdSinceJ2000+1.5);
                    vPostion = OriginalOrbitSolver.TranslateByEarthPosition(positionEquatorialHeliocentric,earthOrbitVariables);
                    positionGeocentric = OriginalOrbitSolver.RotateToEquatorialCoordinates(vPostion,earthOrbitVariables);
                    break;
            }            
        }
        /// <summary>
        /// The argument is the Sun's position seen from Earth in equatorial coordinates.
        /// Subtracting it centres the vector on the Sun before it is rotated back out of the
        /// equatorial frame.
        /// </summary>
        public void CalculateHeliocentricPositionFromGeocentric(Vector3Double sunPositionGeocentric, EarthOrbitVariables lEarthOrbitVariables)
        {
            mvWorldPosition = mvPositionGeocentric - sunPositionGeocentric;
            mvPositionHeliocentric = OriginalOrbitSolver.RotateFromEquatorialCoordinates(mvWorldPosition,lEarthOrbitVariables);
        }

        /// <summary>
        /// Same computation as CalculatePositionHeliocentricAtTime but kept in locals: no field on
        /// this planet changes, so it can sample other dates safely.
        /// </summary>
        public Vector3Double GetPositionHeliocentricAtTime(double jd)
        {
            double jdSinceJ2000 = jd - Planets.kdJ2000;
            Vector3Double positionGeocentric,positionEquatorial;
            EarthOrbitVariables lEarthOrbitVariables = OriginalOrbitSolver.GetEarthPosition(sEarthOrbitalElements,jdSinceJ2000 + 1.5f);
            calculateGeocentricPosition(jd,lEarthOrbitVariables,out positionEquatorial,out positionGeocentric);

            // Translating the origin by Earth's position, then rotating, gives the Sun's
            // geocentric equatorial position that is subtracted next.
            Vector3Double vTrueEarthPositionHeliocentric = OriginalOrbitSolver.TranslateByEarthPosition(Vector3Double.zero,lEarthOrbitVariables);
            Vector3Double vTrueEarthPositionRotatedHeliocentric = OriginalOrbitSolver.RotateToEquatorialCoordinates(vTrueEarthPositionHeliocentric,lEarthOrbitVariables);
            
            Vector3Double positionWorld = positionGeocentric - vTrueEarthPositionRotatedHeliocentric;
            return OriginalOrbitSolver.RotateFromEquatorialCoordinates(positionWorld,lEarthOrbitVariables);
        }

        /// <summary>
        /// The Sun returns at once and keeps its stored position. A non-planet first recomputes its
        /// parent for the same jd, recursively, so relative offsets such as the one in
        /// UpdateGameObject use matching dates.
        /// </summary>
        public void CalculatePositionHeliocentricAtTime(double jd)
        {
            if (this.ename == Names.Sun) return;

            if(this.isPlanet == false)
            {
                if (mParent != null)
                {
                    mParent.CalculatePositionHeliocentricAtTime(jd);
                }
            }

            double jdSinceJ2000 = jd - Planets.kdJ2000;
          
            EarthOrbitVariables lEarthOrbitVariables = OriginalOrbitSolver.GetEarthPosition(sEarthOrbitalElements,jdSinceJ2000 + 1.5);

            calculateGeocentricPosition(jd,lEarthOrbitVariables,out mvPositionEquatorialHeliocentric,out mvPositionGeocentric);


            Vector3Double vTrueEarthPositionHeliocentric = OriginalOrbitSolver.TranslateByEarthPosition(Vector3Double.zero,lEarthOrbitVariables);
            Vector3Double vTrueEarthPositionRotatedHeliocentric = OriginalOrbitSolver.RotateToEquatorialCoordinates(vTrueEarthPositionHeliocentric,lEarthOrbitVariables);
              
            CalculateHeliocentricPositionFromGeocentric(vTrueEarthPositionRotatedHeliocentric,lEarthOrbitVariables);

        }
    
        /// <summary>
        /// Result is in the units of the stored heliocentric positions, which GetDistanceFromParent
        /// and GetDistanceFromCurrentPlanet report as AU.
        /// </summary>
        public double heliocentricDistanceFrom(Vector3Double positionHeliocentric)
        {
            return (mvPositionHeliocentric - positionHeliocentric).magnitude;
        }

        /// <summary>
        /// Stars get a StarRenderable with the flag false; ringed bodies and all others get
        /// renderables with it true. The ring check runs only for non-stars.
        /// </summary>
        public void GenerateGameObject(Transform ecliptic)
        {
            if(mInstanceData.type == BodyTypes.Star)
            {
                mPlanetRenderable = new StarRenderable(mInstanceData,ecliptic,false);
            }
            else if(mInstanceData.ring != null)
            {
                mPlanetRenderable = new RingedPlanetRenderable(mInstanceData,ecliptic,true);
            }
            else
            {
                mPlanetRenderable = new PlanetRenderable(mInstanceData,ecliptic,true);
            }
        }

        public bool hasGameObject {
            get {
                return mPlanetRenderable != null;
            }
        }

        /// <summary>
        /// Needs an existing renderable; clearing the field makes hasGameObject false and the
        /// renderable-guarded methods return their defaults.
        /// </summary>
        public void DestroyGameObject()
        {
            mPlanetRenderable.Destroy();
            mPlanetRenderable = null;
        }

        public void UpdateGameObject(double jd, Transform ecclipticTransform, Vector3 sunLightDirection, CameraWrapper cameraWrapper,float screenPercentage)
        {          
           // The negated relative position is the vector from this body to its parent, and zero
           // for parentless bodies. Calling this requires a generated renderable.
           Vector3Double vOffsetFromParent = (mParent != null)? -(mvPositionHeliocentric - mParent.mvPositionHeliocentric) : Vector3Double.zero;
           mPlanetRenderable.Update(jd,mBounds,ecclipticTransform,sunLightDirection,cameraWrapper,screenPercentage,vOffsetFromParent,this);
        }

        public bool hasSkyView { get {return (ename == Names.Earth);} }
        public bool hasSurfaceDetails { get {return maSurfaceDetails != null;} }

        public bool RayHit(Ray ray)
        {
            if(mPlanetRenderable == null)
            {
                return false;
            }
            Vector3 dummy;
            return mPlanetRenderable.RayCastSurface(ray,out dummy);
        }

        /// <summary>
        /// Picks the detail whose normal has the largest dot product with the hit normal. Starting
        /// at -1, the minimum for unit vectors, lets any detail win, and the array needs at least
        /// one entry. A miss leaves the current selection alone; a body with no details clears it.
        /// </summary>
        public void UpdateSurfaceDetailLabels(Ray ray)
        {        
            if(hasSurfaceDetails)
            {
                Vector3 hitMeshUnitNormal;                
                if(mPlanetRenderable.RayCastSurface(ray,out hitMeshUnitNormal))
                {
                    SurfaceDetail selectedSurfaceDetail = maSurfaceDetails[0];
                    float maxDotProd = -1f;                
                    foreach(SurfaceDetail surfaceDetail in maSurfaceDetails)
                    {
                        float dotProduct = Vector3.Dot(surfaceDetail.normal,hitMeshUnitNormal);
                        if(dotProduct > maxDotProd)
                        {
                            maxDotProd = dotProduct;
                            selectedSurfaceDetail = surfaceDetail;
                        }
                    }
                    SurfaceSelectionManager.lookingAtSurfaceDetail =  selectedSurfaceDetail;
                }                
            }
            else
            {
                SurfaceSelectionManager.lookingAtSurfaceDetail =  null;
            }
        }
        /// <summary>
        /// Without a renderable, both outputs are zero vectors and the method returns false.
        /// </summary>
        public bool GetSurfaceVectors(Vector3 normal,out Vector3 worldPosition,out Vector3 worldNormal)
        {
            if(mPlanetRenderable != null)
            {
                mPlanetRenderable.GetSurfaceVectors(normal,out worldPosition,out worldNormal);
                return true;
            }
            else
            {
                worldPosition = Vector3.zero;
                worldNormal = Vector3.zero;
                return false;
            }
        }

        /// <summary>
        /// Any body other than the current planet gives TravelTo. On the current planet while
        /// exploring, it gives VRMenu, or None if that menu is already open. In any other state,
        /// the current planet also gives TravelTo.
        /// </summary>
        public SelectableObjectActions GetTapAction()
        {
            if(StateManager.currentPlanet == this)
            {
                if(StateManager.state == StateManager.AppState.ExploringPlanet)
                {
                    if(StateManager.isVRMenuActive)
                    {
                        return SelectableObjectActions.None;
                    }
                    return SelectableObjectActions.VRMenu;
                }
                return SelectableObjectActions.TravelTo;
            }
            return SelectableObjectActions.TravelTo;
        }
        /// <summary>
        /// The sound is chosen by action type before the action runs; None skips both the sound and
        /// StateManager.
        /// </summary>
        public void OnTap()
        {
            SelectableObjectActions action = GetTapAction();
            if(action == SelectableObjectActions.TravelTo || action == SelectableObjectActions.ActivateSkyView)
            {
                AudioManager.PlayAudioClip(AudioManager.AudioClips.TapForward,AudioManager.AudioSources.UI,1f);
            }
            else if(action == SelectableObjectActions.TravelBack)
            {
                AudioManager.PlayAudioClip(AudioManager.AudioClips.TapBack,AudioManager.AudioSources.UI,1f);
            }
            if(action != SelectableObjectActions.None)
            {
                StateManager.PerformActionOnObject(action,this);
            }
        }

        /// <summary>
        /// The setter moves the body and system bounds together. The render bounds keep their old
        /// centre until systemScale is set again.
        /// </summary>
        public override Vector3 selectablePosition
        {
            get 
            {
                return mBounds.center;
            }
            set
            {                    
                mBounds.center = value;
                mSystemBounds.center = value;
            }
        }

        /// <summary>
        /// Write-only. It scales the system bounds' size around the same centre: size 2 with value
        /// 3 gives size 6.
        /// </summary>
        public float systemScale {
            set {
                mSystemRenderBounds = new Bounds(this.systemBounds.center,this.systemBounds.size * value);
            }
        }

        /// <summary>
        /// False for the Sun, and false for the current planet outside SkyView. Moons always return
        /// true, even when current.
        /// </summary>
        public bool displayOrbitLine 
        {
            get {
                if(ename == Names.Sun) return false;
                //when travelling or in space, we show all orbit lines
                if(isPlanet)
                {
                    if(StateManager.state != StateManager.AppState.SkyView)
                    {
                        if(StateManager.currentPlanet == this)
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Selecting reads StateManager.currentPlanet.parent, so a current planet must exist. No
        /// line changes when this body is the current planet's parent, or when it is the current
        /// planet while exploring in space. Otherwise an existing line is highlighted or a new one
        /// enabled.
        /// </summary>
        public override void SetSelected(bool selected)
        {
            base.SetSelected(selected);
            //do not select the planet if we are standing on it...
            if(StateManager.state != StateManager.AppState.ExploringPlanet || this != StateManager.currentPlanet)
            {
                UserInterface.LabelManager.SetLabelSelected(this,selected);    
            }

            if(selected)
            {
                //parent, and current system planets already have lines visible...
                bool parentSelected = this == StateManager.currentPlanet.parent;
                if(StateManager.isExploringInSpace && StateManager.currentPlanet == this)
                {
                }
                else
                {
                    //orbitline...
                    if(!parentSelected)
                    {
                        if(OrbitLineManager.HasOrbitLine(this))
                        {
                            OrbitLineManager.SetSelected(this,true);
                        }
                        else
                        {
                            OrbitLineManager.EnableOrbitLine(this,true,true);
                        }
                    }
                }
                AudioManager.PlayAudioClip(AudioManager.AudioClips.PlanetSelected,AudioManager.AudioSources.UI,0.4f);
            }
            else
            {
                // A retained line stays visible and is only unselected; otherwise the line is
                // switched off entirely.
                if(mbRetainOrbitLine)
                {                                       
                    OrbitLineManager.SetSelected(this,false);
                }
                else
                {
                    OrbitLineManager.EnableOrbitLine(this,false,false);
                }
                if(StateManager.state != StateManager.AppState.Flying) //otherwise its to many audios at the same time
                {
                    AudioManager.PlayAudioClip(AudioManager.AudioClips.PlanetDeSelected,AudioManager.AudioSources.UI,0.1f);
                }
            }
        }
        /// <summary>
        /// Returns null when no renderable exists.
        /// </summary>
        public AudioSource AddAudioSource()
        {
            if(mPlanetRenderable != null)
            {
                return mPlanetRenderable.AddAudioSource();
            }
            return null;
        }

        /// <summary>
        /// The array order follows the order of these checks. For example, a Moon-type body yields
        /// OrderInSystem, Diameter, RotationPeriod, DistanceFromParent, OrbitalPeriod and
        /// ApparentMagnitude. Dwarf planets get OrderInSystem but not BodyType, and
        /// StateManager.currentPlanet must be non-null.
        /// </summary>
        public InformationElementTypes[] InformationDisplayable()
        {
            List<InformationElementTypes> instructions = new List<InformationElementTypes>();
            if(mInstanceData.type == BodyTypes.GasGiant || 
                mInstanceData.type == BodyTypes.RockyPlanet || 
                mInstanceData.type == BodyTypes.Star)
            {
                instructions.Add(InformationElementTypes.BodyType);
            }            

            if(isPlanet || mInstanceData.type == BodyTypes.Moon)
            {
                instructions.Add(InformationElementTypes.OrderInSystem);
            }

            if(this.ename == Names.Earth)
            {
                instructions.Add(InformationElementTypes.Population);
            }
            instructions.Add(InformationElementTypes.Diameter);
            if(mInstanceData.type != BodyTypes.Star)
            {
                instructions.Add(InformationElementTypes.RotationPeriod);
                instructions.Add(InformationElementTypes.DistanceFromParent);
            }
            if(StateManager.currentPlanet.ename != Names.Sun && this != StateManager.currentPlanet && isPlanet)
            {
                instructions.Add(InformationElementTypes.DistanceFromCurrentPlanet);
            }
            if(mInstanceData.type != BodyTypes.Star)
            {
                instructions.Add(InformationElementTypes.OrbitalPeriod);
            }
            if(isPlanet || mInstanceData.type == BodyTypes.Star)
            {
                instructions.Add(InformationElementTypes.SatelliteCount);
            }
            instructions.Add(InformationElementTypes.ApparentMagnitude);
            if(mInstanceData.type == BodyTypes.Star)
            {
                instructions.Add(InformationElementTypes.AbsoluteMagnitude);
            }
            return instructions.ToArray();
        }
        /// <summary>
        /// Earth and the Sun have fixed descriptions; every other body indexes saBodyTypes by its
        /// type.
        /// </summary>
        public string GetBodyTypeString()
        {
            if(this.ename == Names.Earth)
            {
                return "Geologically active rocky planet\nAbundance of life\nBirthplace of humanity";
            }
            else if(this.ename == Names.Sun)
            {
                return "Yellow main sequence star\n(G2V)";
            }
            return Planet.saBodyTypes[(int)mInstanceData.type];
        }

        public BodyTypes GetBodyType()
        {
            return mInstanceData.type;
        }
        /// <summary>
        /// Zero for every body except Earth.
        /// </summary>
        public ulong GetPopulation(double jd)
        {
            if(this.ename == Names.Earth)
            {
                return EarthPopulation.GetPopulationForDate(jd);
            }
            return 0;
        }
        /// <summary>
        /// Always reported in AU, from the two stored heliocentric positions.
        /// </summary>
        public double GetDistanceFromCurrentPlanet(out DistanceUnits distanceUnits)
        {
            distanceUnits = DistanceUnits.AU;
            return heliocentricDistanceFrom(StateManager.currentPlanet.positionHeliocentric);
        }


        /// <summary>
        /// Throws for bodies without a parent.
        /// </summary>
        public string GetParentName()
        {
            return parent.name;
        }
        /// <summary>
        /// Planets measure from the heliocentric origin in AU. Other bodies measure from their
        /// parent and convert to kilometres: 0.00257 × 149598000 ≈ 384,467 km.
        /// </summary>
        public double GetDistanceFromParent(out DistanceUnits distanceUnits)
        {
            if(isPlanet)
            {
                distanceUnits = DistanceUnits.AU;
                return this.heliocentricDistanceFrom(Vector3Double.zero);
            }
            distanceUnits = DistanceUnits.KM;
            return (this.positionHeliocentric - parent.positionHeliocentric).magnitude * 149598000.0;
        }
        public ushort GetSatelliteCount()
        {
            // A star reports the fixed planet count; every other body reports its stored satellite
            // count.
            return (this.mInstanceData.type == BodyTypes.Star)? PLANETS_IN_SOLARSYSTEM : mInstanceData.satelliteCount;
        }
        public ushort GetOrderInSystem()
        {
            return mInstanceData.orderInSystem;
        }

        /// <summary>
        /// The Moon returns its fixed value before any solver is consulted. Earth's 365.25 applies
        /// only on the Original/default path.
        /// </summary>
        public double GetOrbitalPeriodDays(double jd)
        {
            if(ename == Names.Moon)
            {
                return 27.321582;
            }
            switch(meOrbitSolver)
            {
                case OrbitSolver.Original:
                default:
                    if(ename == Names.Earth)
                    {
                        return 365.25;
                    }
                    return mOrbitalElements.Value.GetOrbitalPeriodDays(jd);
                case OrbitSolver.Horizons:        
                    return mProcessedHorizonsElements.Value.orbitalPeriodDays;
                case OrbitSolver.Pluto:
                    return PlutoOrbitSolver.orbitalPeriodDays;
            }            
        }
        /// <summary>
        /// Narrowed from the stored double to float without conversion of units.
        /// </summary>
        public float GetRotationPeriodDays()
        {
            return (float) mInstanceData.siderealRotationPeriod;
        }
        /// <summary>
        /// Uses only the x component of radiusKM.
        /// </summary>
        public float GetRadius()
        {
            return mInstanceData.radiusKM.x;
        }
        public float GetAxialTilt()
        {
            // Returns 0 for every body.
            return 0f;
        }
        public float GetApparentMagnitude()
        {
            return mfAppMag;
        }
        public float GetAbsoluteMagnitude()
        {
            // The same value for every body; InformationDisplayable asks for it only on stars.
            return 4.83f;//sun...
        }
    }
}
