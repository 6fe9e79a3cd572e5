using UnityEngine;


namespace UserInterface
{
    /// <summary>
    /// Simple Unity GameObject wrapper for drawing and blinking a terminal style cursor.
    /// </summary>
    public class DataCursor : MonoBehaviour
    {
        /// <summary>
        /// Sizes are in the local units of the parent transform.
        /// </summary>
        private const float CURSOR_WIDTH = 32.0f;
        private const float CURSOR_HEIGHT = 38.0f;
        private const float BLINK_DURATION = 0.2f;
        private Transform mParentTransform;
        private Material mMaterial;

        private float mfTimeMark;
        private bool mbIsBlinking;
        private bool mbBlinkOn;

        /// <summary>
        /// If this cursor should be blinking or not.
        /// </summary>
        public bool isBlinking
        {
            set { mbIsBlinking = value; }
        }

        /// <summary>
        /// Initialise this instance with the given parent transform, to be positioned relative to
        /// </summary>
        /// <param name="parentTransform"></param>
        public void Initialise(Transform parentTransform)
        {
            mParentTransform = parentTransform;
        }

        /// <summary>
        /// Start this instance.
        /// </summary>
        private void Start()
        {
            // The quad spans from y = -CURSOR_HEIGHT to 0, so the cursor hangs below its position
            // like a text cursor at the top of a line.
            QuadMesh aQuadMesh = new QuadMesh(new Rect(0, -CURSOR_HEIGHT, CURSOR_WIDTH, CURSOR_HEIGHT));
            GameObjectHelper.SetMeshRenderGameObjectProperties(gameObject, aQuadMesh.mesh, LabelManager.CursorMaterial, false);
            // This is the shared material, so its colour changes apply to every renderer using
            // LabelManager.CursorMaterial.
            mMaterial = GetComponent<MeshRenderer>().sharedMaterial;

            // Assigning the parent keeps the world transform, so the local position, rotation and
            // scale are reset right after it.
            gameObject.transform.parent = mParentTransform;
            gameObject.transform.localPosition = Vector3.zero;
            gameObject.transform.localRotation = Quaternion.identity;
            gameObject.transform.localScale = new Vector3(1, 1, 1);

            resetTimeMark();
            mbBlinkOn = true;
        }

        /// <summary>
        /// Update this instance.
        /// </summary>
        private void Update()
        {
            // Toggles every BLINK_DURATION, giving a full on/off cycle of 0.4 s. This is measured
            // with Time.time, so it follows Time.timeScale.
            if (mbIsBlinking)
            {
                if (checkTime(BLINK_DURATION))
                {
                    resetTimeMark();
                    mbBlinkOn = !mbBlinkOn;
                    if (mbBlinkOn)
                    {
                        mMaterial.SetColor("diffuseColor", Color.white);
                    }
                    else
                    {
                        mMaterial.SetColor("diffuseColor", Color.clear);
                    }
                }
            }
            else
            {
                // When not blinking, the colour is forced back to white every frame, so a cursor
                // that stopped while hidden becomes visible again.
                mMaterial.SetColor("diffuseColor", Color.white);
            }
        }

        /// <summary>
        /// Set the local position of this cursor on the user manual page.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public void SetPosition(float x, float y)
        {
            // The z coordinate is set to 0.
            gameObject.transform.localPosition = new Vector3(x, y);
        }

        /// <summary>
        /// Resets the time mark.
        /// </summary>
        private void resetTimeMark()
        {
            mfTimeMark = Time.time;
        }

        /// <summary>
        /// Checks the time elapsed since last time mark.
        /// </summary>
        /// <returns><c>true</c>, if time was checked, <c>false</c> otherwise.</returns>
        /// <param name="timeToCheck">Time in seconds to elapse.</param>
        private bool checkTime(float timeToCheck)
        {
            return (Time.time - mfTimeMark) >= timeToCheck;
        }
    }
}
