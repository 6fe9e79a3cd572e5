using System.Linq;
using UnityEngine;
using Planets;

namespace UserInterface
{
	/// <summary>
	/// A title for a surface feature of a planet, shown at the end of a leader line
	/// </summary>
	public class SurfaceLabel : CollidableUIElement
	{
		#region members
		// Consts
		private const float kfVisibilityThreshold = 0.8f;
		/// <summary>
		/// Scales the leader line's z axis; at full appearance the line is 0.1 long in the label's
		/// parent space.
		/// </summary>
		private const float kfLineLength = 0.1f;
		/// <summary>
		/// Seconds for the appear, collision and highlight fades to go fully between 0 and 1.
		/// </summary>
		private const float kfAppearDuration = 0.35f;
		private const float kfRelativeLabelSize = 0.035f;
		private const float kfCharacterSize = 0.25f;
		private const int   kiFontSize = 24;
		private const float kfTextZPadding = 0.25f;

		// Label Basic Stuff
		private Vector3                 mvPosition;
		private Vector3                 mvNormal;
		private SurfaceDetail			mSurfaceDetail;
		/// <summary>
		/// Last detail the text was built for; null at first, so the first Update always builds the
		/// text.
		/// </summary>
		private SurfaceDetail			mSurfaceDetailCache;

		// Line gfx
		private GameObject	   			mTextGameObject;
		private TextMesh       			mTextMesh;
		private LineMesh       			mLineMesh;   // dat leader line
		
		// Animation
		private float					mfAnimPhase;
		private float					mfCollisionOpacity;
		private float					mfHighlightOpacity;
		private float 					mfScale;

		// Materials
		private Material       			mLineMaterial;
		private Material       			mTextMaterial;
		private Color          			mDefaultLabelColor;

		// Collision Release handling
		private Vector2        			mvTextSize;

		//Higlight
		private bool 					mbIsHighlighted;

		//Priority.....
		private float					mfBasePriority;
		#endregion

		#region properties
		public SurfaceDetail surfaceDetail 
		{
			set { mSurfaceDetail = value; }
			get { return mSurfaceDetail; }
		}

		public bool isHighlighted
		{
			set { mbIsHighlighted = value; }
		}

		public float basePriority
		{
			set { mfBasePriority = value; }
		}

		#endregion

		#region class API
		/// <summary>
		/// needs to be done for re -use.
		/// </summary>
		public void Initialise()
		{
			mfAnimPhase = 0.0f;
			mfCollisionOpacity = 1.0f;
			mfHighlightOpacity = 0.0f;
		}
		#endregion


		#region Monodevelop API
		/// <summary>
		/// Start this instance.
		/// </summary>
		private void Start ()
		{
			// Runs the base setup first so the collision state exists before collisionTransform is
			// assigned below.
			base.Start ();

			// Initialise variables
			mfAnimPhase = 0.0f;			
			mDefaultLabelColor = SurfaceLabelManager.LabelColor;

			// forward pointing line
			mLineMesh = new LineMesh( 1, false );
			// Unit line along -z; Update stretches it by scaling z to the line length, so the mesh
			// is built once.
			mLineMesh.AddLine( Vector3.zero, new Vector3( 0.0f, 0.0f, -1.0f ) );
			mLineMesh.BuildMesh();
			GameObjectHelper.SetMeshRenderGameObjectProperties( gameObject, mLineMesh.mesh, LabelManager.LineMaterial, true );
			mLineMaterial = gameObject.GetComponent<Renderer>().material;

			// Create text GameObject and component
			mTextGameObject = new GameObject( "Surface Label Text" );
			mTextGameObject.transform.parent = transform;
			mTextMesh = mTextGameObject.AddComponent< TextMesh >();
			GameObjectHelper.SetMeshRendererDefaults( mTextGameObject.GetComponent< MeshRenderer >() );
			mTextMesh.fontSize = kiFontSize;
			mTextMesh.characterSize = kfCharacterSize;
			mTextMesh.alignment = TextAlignment.Center;
			mTextMesh.anchor = TextAnchor.MiddleCenter;
			mTextMaterial = GameObjectHelper.AssignShaderToTextMeshMaterial( mTextMesh, "Star Chart/3D Text Shader with Alpha" );

			// Collisions are measured on the text, not on the leader line.
			collisionTransform = mTextGameObject.transform;
		}

	
		/// <summary>
		/// Update this instance.
		/// </summary>
		private void Update ()
		{
			// 1. refresh text when the surface detail changes
			if (mSurfaceDetail != mSurfaceDetailCache) 
			{
				// Text scale follows planet size, e.g. sizeScalar 2 gives 2 * 0.035 = 0.07.
				mfScale = mSurfaceDetail.planet.sizeScalar * kfRelativeLabelSize;
				mTextGameObject.transform.localScale = new Vector3( mfScale, mfScale, mfScale );
				mTextMesh.text = mSurfaceDetail.name;
				mvTextSize = GameObjectHelper.GetTextMeshSize( mTextMesh );
			}

			// set active and visibility
			Vector3 vectorFromCameraToSelectable = ( mSurfaceDetail.planet.selectablePosition - CameraWrapper.GetInstance().position ).normalized;
			Vector3 cameraForward = transform.forward;
			// Visible only within about 37 degrees of the view direction, since cos 37 is about
			// 0.8.
			float fdot = Vector3.Dot( vectorFromCameraToSelectable, cameraForward );
			bool bActive =  fdot > kfVisibilityThreshold;

			if ( bActive )
			{
				mfAnimPhase += UnityEngine.Time.deltaTime / kfAppearDuration;

				// A highlighted label keeps full priority; others get none until fully appeared,
				// then drop as they leave the view centre.
				if (mbIsHighlighted)
					priority = mfBasePriority;
				else
					priority = (mfAnimPhase >= 1.0f ) ? (Mathf.Clamp01( fdot ) * mfBasePriority ) : 0.0f;
			}
			else 
			{
				mfAnimPhase -= UnityEngine.Time.deltaTime / kfAppearDuration;
				priority = 0.0f;
			}

			mfAnimPhase = Mathf.Clamp01( mfAnimPhase );
			// The 0.05 keeps the line slightly above zero length at phase 0, so LookRotation and
			// the z scale never get a zero vector.
			float fLength = Mathf.Clamp01 (mfAnimPhase + 0.05f) * kfLineLength;



			// get the normal (relative to local transform) from surface detail and set up appropriore node hierarchy
			if ( mSurfaceDetail.GetSurfaceVectors( out mvPosition, out mvNormal ) )
			{
				// Leader line
				Vector3 ep = mvNormal * fLength;
				float fmag = ep.magnitude;
				transform.localPosition = mvPosition;
				// Looks along -ep so the unit line on -z points out along the surface normal.
				transform.localRotation = Quaternion.LookRotation( -ep, Planets.Planets.ecclipticRotation * Vector3.up);
				transform.localScale = new Vector3( 1, 1, fmag );

				// offset text a bit
				mTextGameObject.transform.localPosition = new Vector3( 0.0f, 0.0f, -kfTextZPadding - 1.0f );
				// The cache is updated only when surface vectors were found, so a failed lookup
				// retries the text setup next frame.
				mSurfaceDetailCache = mSurfaceDetail;

				// set up the collsion rects
				mObjectCollisionRect = new Rect( -mvTextSize.x / 2.0f, -mvTextSize.y / 2.0f, mvTextSize.x, mvTextSize.y );
			}
			else 
			{
				Debug.LogError("No GameObject to retrieve surface normals from" );	
			}

			base.Update();
		}

		/// <summary>
		/// Animates opacities and applies the label colors.
		/// </summary>
		private void LateUpdate()
		{
			// animate opacity and priority based on collisions
			bool bisColliding = CompareCollisions();

			// Opacity rises while colliding, so CompareCollisions is read as true when this label
			// should show.
			if ( bisColliding )
				mfCollisionOpacity += UnityEngine.Time.deltaTime / kfAppearDuration;
			else
				mfCollisionOpacity -= UnityEngine.Time.deltaTime / kfAppearDuration;

			mfCollisionOpacity = Mathf.Clamp01 ( mfCollisionOpacity );


			// animate opacity based on highlight
			if ( mbIsHighlighted )
				mfHighlightOpacity += UnityEngine.Time.deltaTime / kfAppearDuration;
			else
				mfHighlightOpacity -= UnityEngine.Time.deltaTime / kfAppearDuration;

			mfHighlightOpacity = Mathf.Clamp01 ( mfHighlightOpacity );


			//set the colors
			float fopacityPhaseMod = MathHelper.Remapf ( mfAnimPhase, kfLineLength, 0.6f, 0.0f, 1.0f );
			Color colorWithHighlight = Color.Lerp ( mDefaultLabelColor, Color.white, mfHighlightOpacity );
			// Alpha and rgb are both scaled, so a zero factor hides the label.
			Color colorWithCollsion = colorWithHighlight * fopacityPhaseMod * mfCollisionOpacity;

			mLineMaterial.SetFloat( "aspectRatio", CameraWrapper.GetInstance().aspectRatio );
			mLineMaterial.SetColor( "diffuseColor", colorWithCollsion );
			mTextMaterial.SetColor( "_Color", colorWithCollsion );
		}

		#endregion
	}
}
