using UnityEngine;
using System;
using System.Collections.Generic;
using Planets;

namespace UserInterface
{
	/// <summary>
	/// Manager for all the surface labels, It holds it's own dictionary WRT to the unique surface detail
	/// </summary>
	public class SurfaceLabelManager : MonoBehaviour
	{
		#region members
		/// <summary>
		/// Base priorities: selection 1.0 over user location 0.75 over primaries 0.5.
		/// </summary>
		private const float kfPriorityPrimaries = 0.5f;
		private const float kfPrioritySelection = 1.0f;
		private const float kfPriorityUserLocation = 0.75f;

		/// <summary>
		/// Holds only the primary labels; the selected and user location labels live apart unless
		/// the selection is a primary.
		/// </summary>
		private static Dictionary< SurfaceDetail, SurfaceLabel > saSurfaceLabelDictionary;

		public Color 						surfaceLabelColor;

		private static SurfaceLabel 		mSelectedSurfaceLabel;
		private static SurfaceLabel 		mUserLocationLabel;
		private static bool					mbCachedShowData;
		private static SurfaceCircleSelector sSurfaceCircleSelector;

		#endregion //members

		#region properties
		public static SurfaceCircleSelector surfaceCircleSelector
		{
			get{ return sSurfaceCircleSelector; }
		}
		#endregion //properties

		#region Mono Behaviour API
		private static SurfaceLabelManager sInstance = null;

		/// <summary>
		/// Start this instance.
		/// </summary>
		void Start()
		{
			sInstance = this;

			saSurfaceLabelDictionary = new Dictionary< SurfaceDetail, SurfaceLabel >();

			GameObject sscgo = new GameObject("Circle Selector");

			sSurfaceCircleSelector = sscgo.AddComponent< SurfaceCircleSelector >();

			sscgo.transform.parent = this.gameObject.transform;
			sscgo.SetActive(false);
		}

		/// <summary>
		/// Update this instance.
		/// </summary>
		void Update()
		{
			bool bShowLabels = StateManager.state == StateManager.AppState.ExploringPlanet && PreferencesManager.GetBool (PreferenceNames.SurfaceDetailsEnabled);

			// Labels are built or destroyed only when the show state changes, not each frame.
			if (bShowLabels != mbCachedShowData)
			{
				Planet currentPlanet = StateManager.currentPlanet;

				// Planets without primaries get no labels, and no "You are here" label either. With
				// no planet (a tour), labels are only hidden.
				if (currentPlanet == null || currentPlanet.primarySurfaceDetails != null )
				{
					if (bShowLabels) 
					{
						// Show 'primaries' 

						foreach( SurfaceDetail sd in StateManager.currentPlanet.primarySurfaceDetails )
						{
							// Add throws on a duplicate detail, and createLabel returns null when
							// not interactive, so null values can be stored.
							saSurfaceLabelDictionary.Add( sd, createLabel( sd, kfPriorityPrimaries ) );
						}

						// Show dat home label
						if ((currentPlanet.ename == Names.Earth) && LocationManager.LocationFound)
						{
							GeoCoords currentCord = LocationManager.Geocoords;

							// A new detail is made each time, so the user label is never a
							// dictionary key.
							SurfaceDetail sd = new SurfaceDetail( "You are here", currentCord.Latitude, currentCord.Longitude );
							sd.planet = currentPlanet;

							mUserLocationLabel = createLabel(sd, kfPriorityUserLocation );
						}

					}  
					else if ( mbCachedShowData ) 
					{
						// Hide all labels
						Debug.Log("Destroying all surface labels" );

						foreach( KeyValuePair< SurfaceDetail, SurfaceLabel > pair in saSurfaceLabelDictionary )
						{
							SurfaceLabel label = pair.Value;
							if ( label != null )
								GameObject.Destroy( label.gameObject );
						}

						saSurfaceLabelDictionary.Clear();

						if (mSelectedSurfaceLabel != null)
						{
							GameObject.Destroy( mSelectedSurfaceLabel.gameObject );	
							mSelectedSurfaceLabel = null;
						}

						if (mUserLocationLabel != null)
						{
							GameObject.Destroy( mUserLocationLabel.gameObject );	
							mUserLocationLabel = null;
						}
					}
				}
			}


			// Cached even when nothing was done, so a planet without primaries is not checked
			// again until the state flips.
			mbCachedShowData = bShowLabels;
		}

		/// <summary>
		/// Resolves collisions of the labels against the selected and user location labels.
		/// </summary>
		void LateUpdate()
		{
			// Collisions are resolved only while a label is selected; otherwise earlier collisions
			// are left as they were.
			if ( mSelectedSurfaceLabel != null )
			{
				mSelectedSurfaceLabel.ClearCollisions();

				if ( mUserLocationLabel != null )
					mUserLocationLabel.ClearCollisions();

				foreach( KeyValuePair< SurfaceDetail, SurfaceLabel > pair in saSurfaceLabelDictionary )
				{
					SurfaceLabel label = pair.Value;
					label.ClearCollisions();

					if ( label.collisionIntersectsViewport )
					{
						// Pass 0 tests the selected label, pass 1 the user location label.
						for ( int i = 0; i < 2; i++ )
						{
							SurfaceLabel specialLabel = ( i == 0 ) ? mSelectedSurfaceLabel : mUserLocationLabel;

							if ( (specialLabel != null) && ( label != specialLabel ) && specialLabel.collisionIntersectsViewport )
							{
								if ( label.viewCollisionRect.Overlaps( specialLabel.viewCollisionRect ) )
								{
									label.AddCollision( specialLabel );
								}
							}
						}
					}
				}

				// check the collision of user label against the selected label.
				if ( ( mUserLocationLabel != null ) && mUserLocationLabel.collisionIntersectsViewport )
				{
					// Checked both ways so the user and selected labels each yield to the other.
					if ( mUserLocationLabel.viewCollisionRect.Overlaps( mSelectedSurfaceLabel.viewCollisionRect ) )
					{
						mUserLocationLabel.AddCollision( mSelectedSurfaceLabel );
						mSelectedSurfaceLabel.AddCollision( mUserLocationLabel );
					}
				}
			}
		}
		#endregion


		#region API
		/// <summary>
		/// Sets the selected label against a surface detail.
		/// </summary>
		/// <param name="surfaceDetail">Surface detail.</param>
		public static void SetSelectedLabel(SurfaceDetail surfaceDetail)
		{
			if (surfaceDetail == null)
				return;


			// A primary becomes the selection by reference; a separate selection label it replaces
			// is destroyed.
			if ( saSurfaceLabelDictionary.ContainsKey( surfaceDetail ) )
			{
				// if selected label already exists in primaries 
				if ( ( mSelectedSurfaceLabel != null ) && !saSurfaceLabelDictionary.ContainsKey( mSelectedSurfaceLabel.surfaceDetail ) )
				{
					GameObject.Destroy( mSelectedSurfaceLabel.gameObject );
				}

				mSelectedSurfaceLabel = saSurfaceLabelDictionary[ surfaceDetail ];
			}
			else if ( ( mSelectedSurfaceLabel == null ) || saSurfaceLabelDictionary.ContainsKey( mSelectedSurfaceLabel.surfaceDetail ) )
			{
				mSelectedSurfaceLabel = createLabel( surfaceDetail, kfPrioritySelection ); 
			}
			else 
			{
				// A separate selection label is reused by pointing it at the new detail and
				// restarting its fades.
				mSelectedSurfaceLabel.surfaceDetail = surfaceDetail;
				mSelectedSurfaceLabel.Initialise();
			}
		}

		/// <summary>
		/// Sets whether the selected label is highlighted or not
		/// </summary>
		/// <param name="isHighlighted"><c>true</c> if highlighted; otherwise, <c>false</c>.</param>
		public static void SetSelectedLabelHighlighted(bool isHighlighted)
		{
			if (mSelectedSurfaceLabel != null)
				mSelectedSurfaceLabel.isHighlighted = isHighlighted;
		}

		/// <summary>
		/// Creates the label.
		/// </summary>
		/// <returns>The label.</returns>
		/// <param name="surfaceDetail">Surface detail.</param>
		private static SurfaceLabel createLabel(SurfaceDetail surfaceDetail, float priority )
		{
			// don't create an label unless we're a fullscreen app
			if (!StateManager.isInteractive)
				return null;


			GameObject go = new GameObject( surfaceDetail.name + " Label" );
			Debug.Log( "Created label: " + go.name );
			SurfaceLabel label = go.AddComponent< SurfaceLabel >();
			label.surfaceDetail = surfaceDetail;
			label.basePriority = priority;

			// Parented under the manager so hiding labels can find them all.
			go.transform.parent = sInstance.gameObject.transform;

			return label;
		}

		/// <summary>
		/// Sets the selection ring properties.
		/// </summary>
		/// <param name="active">If set to <c>true</c> the selection ring is shown.</param>
		/// <param name="surfaceDetail">Surface detail.</param>
		public static void SetSelectionRingProperties( bool active, SurfaceDetail surfaceDetail )
		{
			sSurfaceCircleSelector.gameObject.SetActive( active );
			sSurfaceCircleSelector.surfaceDetail = surfaceDetail;
		}


		public static Color LabelColor
		{
			// Needs the manager's Start to have run, since sInstance is set there.
			get { return sInstance.surfaceLabelColor; }
		}

		#endregion

	}
}
