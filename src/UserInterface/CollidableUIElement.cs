/// CollidableUIElement
///
/// Object in the scene containing a transform and collision rect, which it uses
/// to calculate other collisions.

using UnityEngine;
using System;
using System.Collections.Generic;

namespace UserInterface
{
	/// <summary>
	/// Projects a local rect to the viewport each frame and resolves label overlaps by priority.
	/// </summary>
	public class CollidableUIElement : MonoBehaviour
	{
		// Private Members

		private Vector3[] maCollisionCorners = new Vector3[4];		// The corners of the current object

		// Protected Members
		protected Rect mObjectCollisionRect;

		// Private Members
		private Transform mCollisionTransform = null;				// The transform relative to which the local collision is valid
		private float mfPriority;

        private bool mbCollisionIntersectsViewport;					// Whether the collision intersects with the viewport
        private Rect mViewCollisionRect;							// Rect containing last updated frame collision rect in terms of the viewport

		// Collision candidates of this instance
		private List<CollidableUIElement> maElementsColliding = new List<CollidableUIElement>();

		/// Public members

        // Returns whether the the collision intersects the viewport
        public bool collisionIntersectsViewport
        {
            get { return mbCollisionIntersectsViewport; }
        }
        public Rect viewCollisionRect
        {
            get { return mViewCollisionRect; }
        }
		protected Transform collisionTransform
		{ set { mCollisionTransform = value; } }

		public float priority
		{ set { mfPriority = value; } }

		/// Private Methods

		// Use this for initialization
		/// Unity injected methods
		protected void Start()
		{
			// collisionTransform must be set by the subclass before the first Update, or Update
			// dereferences null.
			mObjectCollisionRect = new Rect(); // Needs to be initialized for Component use
            mViewCollisionRect = new Rect();
		}

		// Calculate the collisions with the viewport
		protected void Update()
		{
			// Calculate the on-screen space occupied by the element

			CameraWrapper camera = CameraWrapper.GetInstance();
			Vector3 corner1 = mCollisionTransform.TransformPoint(new Vector3(mObjectCollisionRect.xMin, mObjectCollisionRect.yMin, 0));
			Vector3 corner2 = mCollisionTransform.TransformPoint(new Vector3(mObjectCollisionRect.xMin, mObjectCollisionRect.yMax, 0));
			Vector3 corner3 = mCollisionTransform.TransformPoint(new Vector3(mObjectCollisionRect.xMax, mObjectCollisionRect.yMax, 0));
			Vector3 corner4 = mCollisionTransform.TransformPoint(new Vector3(mObjectCollisionRect.xMax, mObjectCollisionRect.yMin, 0));
			
			maCollisionCorners[0] = camera.WorldToViewportPoint(corner1);
			maCollisionCorners[1] = camera.WorldToViewportPoint(corner2);
			maCollisionCorners[2] = camera.WorldToViewportPoint(corner3);
			maCollisionCorners[3] = camera.WorldToViewportPoint(corner4);
			
			// Is the element in front of the camera
			bool infront = maCollisionCorners[0].z > 0;
			
			// Determine the min max extents - precalculated with first corner
			Vector2 extentsMin = new Vector2(maCollisionCorners[0].x, maCollisionCorners[0].y);
			Vector2 extentsMax = extentsMin;
			
			for (int i = 1; i < 4; i++)
			{
				extentsMin.x = Mathf.Min(extentsMin.x, maCollisionCorners[i].x);
				extentsMin.y = Mathf.Min(extentsMin.y, maCollisionCorners[i].y);
				extentsMax.x = Mathf.Max(extentsMax.x, maCollisionCorners[i].x);
				extentsMax.y = Mathf.Max(extentsMax.y, maCollisionCorners[i].y);
			}
			
			// If the rightmost x is less than 0 or the leftmost x is greater than 1, we are off to the left or right
			// If the topmost y is less than 0 or the bottommost y is greater than 1, we are off to the top or bottom
			mbCollisionIntersectsViewport = infront && 
				!(extentsMax.x < 0 || extentsMin.x > 1 ||
				extentsMax.y < 0 || extentsMin.y > 1);
			
			// Also store off the screen space collision area
            mViewCollisionRect.Set(extentsMin.x, extentsMin.y, extentsMax.x - extentsMin.x, extentsMax.y - extentsMin.y);
		}

		/// Public Methods

		public void ClearCollisions()
		{
			maElementsColliding.Clear();
		}

		public void AddCollision(CollidableUIElement collidingElement)
		{
			maElementsColliding.Add(collidingElement);
		}
		
		private bool mbIsCollidingWithCircle = false;
		public void SetCollidingWithCircle(bool colliding)
		{
			mbIsCollidingWithCircle = colliding;
		}

		/// <summary>
		/// Returns true when this element should show its shadow: no circle contact and no
		/// colliding element of higher priority.
		/// </summary>
		protected bool CompareCollisions()
		{
			// If the element is colliding with the leader circle, suppress the shadow
			if (mbIsCollidingWithCircle)
				return false;

			// Loop through all the elements this element is colliding with - if priority is lower suppress shadow
			if (maElementsColliding.Count == 0)
				return true;

			foreach (CollidableUIElement element in maElementsColliding)
			{
				// Equal priorities do not suppress, so two overlapping elements of the same
				// priority both show.
				if (mfPriority < element.mfPriority)
					return false;
			}

			return true;
		}

		public void RemoveFromCollision(CollidableUIElement element)
		{
			if (maElementsColliding.Contains(element))
			{
				maElementsColliding.Remove(element);
			}
		}
	}
}
