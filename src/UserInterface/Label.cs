using Astronomy;
using Planets;
using UnityEngine;

namespace UserInterface
{
    /// <summary>
    /// Each planet and star in the starfield map has a Label object with it, which
    /// displays the target's name, with the position of the label changed based on where
    /// the target is from the center of the screen.
    /// </summary>
    public class Label : CollidableUIElement
    {
        /// <summary>
        /// Replaces the given priority in SetValues while the label is selected. It only takes
        /// effect on the next SetValues call.
        /// </summary>
        private const float SELECTED_PRIORITY = 10.0f;
        private const float PADDING = 10.0f;
        private const float TARGET_GAP_FACTOR = 0.2f;
        public const float LINE_POINTER_WIDTH = 128;
        private const float LINE_POINTER_HEIGHT = 64;
        private const float CENTER_DISTANCE_ORIENTATION_LIMIT = 0.2f;
        private const float CENTER_DISTANCE_FADE_LIMIT = 0.8f;
        private const float FADE_DURATION = 1.0f;
        private const float HANDEDNESS_FADE_DURATION = 0.15f;
        private const float MIN_SELECTION_SIZE = 50.0f;
        private static float sfScale;

        private enum OrientationStyle { TopLeft, TopRight, BottomRight, BottomLeft }
        
        private string msText;
        private int miSize;
        private Color mDefaultColor;
        private bool mbFadeAtEdges;
        private GameObject mLabelScaled;
        private GameObject mTextGameObject;
        private GameObject mLinePointerGameObject;
        private LabelDataManager mLabelDataManager;
        private SelectionRingController mSelectionRingController = null;

        private TextMesh mTextMesh;
        private LineMesh mLineMesh;
        private UnityEngine.Material mUniqueLineMaterial;
        private Material mTextMaterial;
        private Color mLineColor;
        private float mfDirectionX;
        private float mfMinOffsetX;
        private float mfOffsetScaled;
        private Vector3 mPosition;
        private float mfTargetRadius;
        private bool mbIsInitialized;
        private bool mbNeedsDestroying;
        private Vector2 mvTextSize;
        private bool mbIsNearCenter;
        private float mfOpacity;
        private float mfVerticalOffsetMu;
        private float mfHandednessMu;
        private Vector2 mvOffsetFromCenter;
        private float mfDistanceFromCenter;
        private Vector3 mvTextPositionLocal;
        private bool mbIsSelected;
        private bool mbNeedsSelecting;
        private OrientationStyle meOrientationStyle;
        /// <summary>
        /// Indexed by (int)OrientationStyle, so the order must match that enum.
        /// </summary>
        private Vector2[] maOrientationDirections = { new Vector2(-1, 1), new Vector2(1, 1), new Vector2(1, -1), new Vector2(-1, -1) };
        private Vector2 mvDirection;

        /// <summary>
        /// Calculate the scaling factor for this label.
        /// </summary>
        static Label()
        {
            // VR uses a smaller angular size for labels.
            sfScale = Platform.isVR ? 0.0003f : 0.00065f;
        }

        /// <summary>
        /// Exposes the selection ring controller.
        /// </summary>
        public SelectionRingController selectionRingController
        {
            get { return mSelectionRingController; }
        }

        /// <summary>
        /// Gets the line color of this label, without opacity.
        /// </summary>
        public Color lineColor
        {
            get { return mLineColor; }
        }

        /// <summary>
        /// Gets the direction on the x axis this label's line is orientated to.
        /// </summary>
        public float directionX
        {
            get { return mfDirectionX; }
        }

        /// <summary>
        /// Gets the minimum distance from the 3D target to the line pointer end.
        /// </summary>
        public float minOffsetX
        {
            get { return mfMinOffsetX; }
        }

        /// <summary>
        /// Gets the offset scaled to the camera's distance.
        /// </summary>
        public float offsetScaled
        {
            get { return mfOffsetScaled; }
        }

        /// <summary>
        /// The position of the 3D target for this label.
        /// </summary>
        public Vector3 position
        {
            set { mPosition = value; }
        }

        /// <summary>
        /// The radius of the target for this label.
        /// </summary>
        public float targetRadius
        {
            set { mfTargetRadius = value; }
        }

        /// <summary>
        /// Gets or sets if the selection ring of this label needs to destroyed. 
        /// </summary>
        public bool needsDestroying
        {
            get { return mbNeedsDestroying; }
            set { mbNeedsDestroying = value; }
        }

        /// <summary>
        /// Returns if this label can be destroyed.
        /// </summary>
        public bool canBeDestroyed
        {
            get { return true; }
        }

        /// <summary>
        /// Sets this label to be the currently selected label.
        /// </summary>
        public bool isSelected
        {
            set
            {
                bool abWasSelected = mbIsSelected;

                mbIsSelected = value;

                // The selection ring needs the objects and text size built in Start and the first
                // Update. Before that, it is deferred to Update through mbNeedsSelecting.
                if (mbIsSelected)
                {
                    if (mbIsInitialized)
                    {
                        setupSelectionRing();
                    }
                    else
                    {
                        mbNeedsSelecting = true;
                    }
                }

                // Acts only on a change from selected to not selected, so deselecting twice does
                // nothing.
                if (abWasSelected && !mbIsSelected && mSelectionRingController != null)
                {
                    mSelectionRingController.DeSelect();
                    if (mLabelDataManager != null)
                    {
                        mLabelDataManager.DestroyAll();
                    }
                    mLabelDataManager = null;
                }
            }
        }

        /// <summary>
        /// Sets up a new selection ring for this label.
        /// </summary>
        private void setupSelectionRing()
        {
            GameObject aSelectionCircleGameObject = new GameObject("Selection Circle");
            mSelectionRingController = aSelectionCircleGameObject.AddComponent<SelectionRingController>();
            mSelectionRingController.Initialise(this, mLabelScaled.transform);

            // The selected object is cast to ISelectableObject. Data lines are built only when it
            // has displayable information.
            ISelectableObject aSelectedObject = (ISelectableObject)SelectionManager.GetInstance().selectedObject;
            if (aSelectedObject.InformationDisplayable() != null)
            {
                mLabelDataManager = new LabelDataManager(mTextGameObject.transform, mvTextSize, mSelectionRingController);
            }
        }

        /// <summary>
        /// The progress of the 'selection' of this label, updating the width of the selection circle.
        /// </summary>
        public float selectionProgress
        {
            set
            {
                if (mSelectionRingController != null)
                {
                    mSelectionRingController.selectionProgress = value;
                }
            }
        }

        /// <summary>
        /// Gets the direction this label is facing.
        /// </summary>
        public Vector2 direction
        {
            get { return mvDirection; }
        }

        /// <summary>
        /// Sets the label values for this label, normally done in LabelManager.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="size"></param>
        /// <param name="color"></param>
        /// <param name="priority"></param>
        /// <param name="fadeAtEdges"></param>
        public void SetValues(string text, int size, Color color, float priority, bool fadeAtEdges)
        {
            msText = text;
            miSize = size;
            mDefaultColor = color;
            this.priority = mbIsSelected ? SELECTED_PRIORITY : priority;
            mbFadeAtEdges = fadeAtEdges;
        }

        /// <summary>
        /// Updates the orientation and handedness of this label.
        /// </summary>
        /// <param name="angle">The angle given to the label based on its position in the UI.</param>
        /// <param name="magnitude">The magnitude, used only for determining whether this label should be centered.</param>
        /// <param name="viewPortY"></param>
        private void updateOrientation(float angle, float magnitude, float viewPortY)
        {
            OrientationStyle aOrientationStyle;
            if (mbIsSelected)
            {
                aOrientationStyle = OrientationStyle.TopLeft;
                mfHandednessMu = -1;
            }
            else if (magnitude < CENTER_DISTANCE_ORIENTATION_LIMIT)
            {
                aOrientationStyle = OrientationStyle.TopLeft;
            }
            else if (angle >= 0 && angle < 90)
            {
                aOrientationStyle = OrientationStyle.BottomLeft;
            }
            else if (angle >= 90 && angle <= 180)
            {
                aOrientationStyle = OrientationStyle.BottomRight;
            }
            else if (angle < 0 && angle > -90)
            {
                aOrientationStyle = OrientationStyle.TopLeft;
            }
            else
            {
                aOrientationStyle = OrientationStyle.TopRight;
            }

            // Handedness moves at most 1/HANDEDNESS_FADE_DURATION per second, so a flip from -1 to
            // 1 takes 0.3 s. It follows the direction chosen in the previous frame, because
            // mvDirection is only updated below.
            float aDelta = Time.deltaTime / HANDEDNESS_FADE_DURATION;

            if (mvDirection.x > mfHandednessMu)
            {
                mfHandednessMu += aDelta;
            }
            else if (mvDirection.x < mfHandednessMu)
            {
                mfHandednessMu -= aDelta;
            }
            mfHandednessMu = Mathf.Clamp(mfHandednessMu, -1, 1);

            float aDelta2 = Time.deltaTime / HANDEDNESS_FADE_DURATION;
            if (mvDirection.y > mfVerticalOffsetMu)
            {
                mfVerticalOffsetMu += aDelta2;
            }
            else if (mvDirection.y < mfVerticalOffsetMu)
            {
                mfVerticalOffsetMu -= aDelta2;
            }
            mfVerticalOffsetMu = Mathf.Clamp(mfVerticalOffsetMu, -1, 1);

            // Mathf.Sign returns 1 for 0, so a label halfway through a flip is treated as
            // right-handed.
            mfDirectionX = Mathf.Sign(mfHandednessMu);

            meOrientationStyle = aOrientationStyle;
            mvDirection = maOrientationDirections[(int)meOrientationStyle];

            mLineMesh.Clear();

            float aVerticalOffsetScaled = LINE_POINTER_HEIGHT * mfVerticalOffsetMu;

            // Builds the pointer from three segments: a side line at the pointer depth, a diagonal
            // to the vertical offset, and a horizontal run to LINE_POINTER_WIDTH. All of them are
            // mirrored by mfDirectionX.
            Vector3 aRightNode = new Vector3(52.666668f * mfDirectionX, 0, mfOffsetScaled);
            Vector3 aCorner2 = new Vector3(95.333336f * mfDirectionX, aVerticalOffsetScaled, 0);

            mLineMesh.AddLine(new Vector3(mfDirectionX, 0, mfOffsetScaled), aRightNode);    // Side line
            mLineMesh.AddLine(aRightNode, aCorner2);    // Diagonal line
            mLineMesh.AddLine(aCorner2, new Vector3(LINE_POINTER_WIDTH * mfDirectionX, aVerticalOffsetScaled, 0));   // Horizontal line
            mLineMesh.BuildMesh();

            // The text starts 10 units past the end of the line.
            mvTextPositionLocal = new Vector3((LINE_POINTER_WIDTH + 10) * mfDirectionX, aVerticalOffsetScaled, 0);

            // Anchors the text on the side nearest the line, so it grows away from the pointer.
            if (mfHandednessMu > 0)
            {
                mTextMesh.anchor = TextAnchor.MiddleLeft;
                mTextMesh.alignment = TextAlignment.Left;
            }
            else
            {
                mTextMesh.anchor = TextAnchor.MiddleRight;
                mTextMesh.alignment = TextAlignment.Right;
            }
        }

        /// <summary>
        /// Updates the collider for this label's UIElement.
        /// </summary>
        /// <param name="cameraFov">Camera fov.</param>
        private void updateCollider(float cameraFov)
        {
            Vector3 aTextPosition = mTextGameObject.transform.localPosition;
            Vector3 aLinePosition = mLinePointerGameObject.transform.localPosition;
            Vector3 aLineSize = mLineMesh.mesh.bounds.size;
            Rect aTextRect;
            Rect aLineRect;
            float aBoundsAdjustment = Mathf.Min(mfVerticalOffsetMu, 0);

            if (mfHandednessMu > 0)
            {
                aTextRect = new Rect(aTextPosition.x, aTextPosition.y - (mvTextSize.y / 2.0f), mvTextSize.x, mvTextSize.y);
                aLineRect = new Rect(aLinePosition.x, aLinePosition.y + (aLineSize.y * aBoundsAdjustment), aLineSize.x, aLineSize.y);
            }
            else
            {
                aTextRect = new Rect(aTextPosition.x - mvTextSize.x, aTextPosition.y - (mvTextSize.y / 2.0f), mvTextSize.x, mvTextSize.y);
                aLineRect = new Rect(aLinePosition.x - aLineSize.x, aLinePosition.y + (aLineSize.y * aBoundsAdjustment), aLineSize.x, aLineSize.y);
            }

            mObjectCollisionRect.xMin = Mathf.Min(aTextRect.xMin, aLineRect.xMin);
            mObjectCollisionRect.yMin = Mathf.Min(aTextRect.yMin, aLineRect.yMin);
            mObjectCollisionRect.xMax = Mathf.Max(aTextRect.xMax, aLineRect.xMax);
            mObjectCollisionRect.yMax = Mathf.Max(aTextRect.yMax, aLineRect.yMax);
        }

        /// <summary>
        /// Returns the opacity of this label on the screen.
        /// </summary>
        /// <returns>Opacity of this label.</returns>
        /// <param name="isEnabled">If <c>true</c> this label is currently enabled for drawing.</param>
        private float opacity(bool isEnabled)
        {
            float aNewOpacity = mfOpacity;
            float aDelta = Time.deltaTime * (1.0f / FADE_DURATION);
            if ((isEnabled && mbIsNearCenter) || mbIsSelected)
            {
                if (mfOpacity < 1.0f)
                {
                    aNewOpacity += aDelta;
                }
            }
            else if (mfOpacity > 0f)
            {
                aNewOpacity -= aDelta;
            }

            return aNewOpacity;
        }

        /// <summary>
        /// Gets opacity based on handedness.
        /// </summary>
        public float handednessOpacity
        {
            get { return Mathf.Abs(mfHandednessMu); }
        }

        /// <summary>
        /// Start this instance.
        /// </summary>
        private void Start()
        {
            base.Start();

            mfOpacity = 0;

            mbIsInitialized = false;

            // Hierarchy: this object, then "Label Scaled", then the text and line objects. Scaling
            // the middle object lets the text and line offsets stay in unscaled units.
            mLabelScaled = new GameObject("Label Scaled");
            mLabelScaled.transform.parent = transform;

            collisionTransform = mLabelScaled.transform;

            mTextGameObject = new GameObject("Label");
            mTextGameObject.transform.parent = mLabelScaled.transform;
            mTextMesh = mTextGameObject.gameObject.AddComponent<TextMesh>();

            GameObjectHelper.SetMeshRendererDefaults(mTextGameObject.GetComponent<MeshRenderer>());

            mLinePointerGameObject = new GameObject("Line");
            mTextGameObject.transform.parent = mLabelScaled.transform;
            mLinePointerGameObject.transform.parent = mLabelScaled.transform;
        }

        /// <summary>
        /// Update this instance.
        /// </summary>
        private void Update()
        {
            CameraWrapper aCameraWrapper = CameraWrapper.GetInstance();

            Vector3 aCameraPosition = aCameraWrapper.position;

            // Size that spans verticalFOV * sfScale degrees at the target's distance, which keeps
            // the label at a constant screen size. The floor prevents a zero scale, since offsets
            // are divided by aSize below.
            float aSize = MathHelper.SizeFromAngularDiameterDegrees(aCameraWrapper.verticalFOV * sfScale, (mPosition - aCameraPosition).magnitude);

            aSize = Mathf.Max(aSize, 0.0000001f);

            mvOffsetFromCenter = aCameraWrapper.WorldToViewportPoint(transform.position);
            // A viewport x of 0.75 becomes 0.5.
            mvOffsetFromCenter.x = (mvOffsetFromCenter.x - 0.5f) * 2.0f; // From 0 to 1 to -1 to 1
            mvOffsetFromCenter.y = (mvOffsetFromCenter.y - 0.5f) * 2.0f;
            mfDistanceFromCenter = mvOffsetFromCenter.magnitude;

            float aAngle = Mathf.Rad2Deg * Mathf.Atan2(mvOffsetFromCenter.y, mvOffsetFromCenter.x);

            // Uses the values from SetValues, so SetValues must be called before the first Update.
            if (!mbIsInitialized)
            {
                mTextMesh.text = msText;
                mTextMesh.fontSize = miSize;
                mTextMesh.characterSize = 12 * 2;
                mvTextSize = GameObjectHelper.GetTextMeshSize(mTextMesh);

                mLineMesh = new LineMesh(2, true);
                GameObjectHelper.SetMeshRenderGameObjectProperties(mLinePointerGameObject, mLineMesh.mesh, LabelManager.LineMaterial, true);
                // Renderer.material gives this label its own instance, so each label sets its line
                // colour independently.
                mUniqueLineMaterial = mLinePointerGameObject.GetComponent<Renderer>().material;

                mTextMaterial = GameObjectHelper.AssignShaderToTextMeshMaterial(mTextMesh, "Star Chart/3D Text Shader with Alpha");

                mbIsInitialized = true;
            }

            if (mbNeedsSelecting)
            {
                setupSelectionRing();
                mbNeedsSelecting = false;
            }

            updateOrientation(aAngle, mfDistanceFromCenter, mvOffsetFromCenter.y);

            gameObject.transform.localPosition = mPosition;
            mLabelScaled.transform.localScale = new Vector3(aSize, aSize, aSize);

            // Face the camera, then flip the label around.
            gameObject.transform.LookAt(aCameraPosition, aCameraWrapper.up);
            gameObject.transform.Rotate(new Vector3(0, 180, 0));

            // The gap is the target radius plus 20%. Example: radius 10 gives 12.
            mfMinOffsetX = mfTargetRadius + mfTargetRadius * TARGET_GAP_FACTOR;
            mfOffsetScaled = mfMinOffsetX / aSize;

            // Raises the scaled offset to exactly MIN_SELECTION_SIZE, and raises minOffsetX by the
            // same factor. Example: offsetScaled 12 gives a factor of 0.24, so both become 50.
            if (mfOffsetScaled < MIN_SELECTION_SIZE)
            {
                float aFactor = mfOffsetScaled / MIN_SELECTION_SIZE;

                mfMinOffsetX = mfMinOffsetX / aFactor;
                mfOffsetScaled = mfOffsetScaled / aFactor;
            }

            updateCollider(aCameraWrapper.verticalFOV);

            if(mLabelDataManager != null)
            {
                mLabelDataManager.Update();
            }

            // Called after the collision rect is updated, so the base class sees the current
            // frame's rect.
            base.Update();
        }

        /// <summary>
        /// Late update.
        /// </summary>
        private void LateUpdate()
        {
            // The meshes and materials are created in the first Update, so nothing can be coloured
            // until then.
            if (!mbIsInitialized)
            {
                return;
            }

            bool abIsEnabled = CompareCollisions();

            Color aColor = mbIsSelected ? LabelManager.SelectedColor : mDefaultColor;
            Color aTextColor = aColor;
            mLineColor = aColor;

            // Edge-fading labels use a radial limit of 0.8. The others stay visible until either
            // axis reaches 0.95.
            if (mbFadeAtEdges)
            {
                mbIsNearCenter = mfDistanceFromCenter < CENTER_DISTANCE_FADE_LIMIT;
            }
            else
            {
                mbIsNearCenter = Mathf.Abs(mvOffsetFromCenter.x) < 0.95f && Mathf.Abs(mvOffsetFromCenter.y) < 0.95f;
            }

            mfOpacity = Mathf.Clamp01(opacity(abIsEnabled));

            aTextColor.a = mfOpacity * handednessOpacity;
            mLineColor.a = mfOpacity * handednessOpacity;

            mUniqueLineMaterial.SetColor("diffuseColor", mLineColor);
            mTextMaterial.SetColor("_Color", aTextColor);

            // The ring flags itself for destruction, and it is released here. After that, the
            // pointer falls back to the label's own offset.
            if (mSelectionRingController != null && mSelectionRingController.needsDestroying)
            {
                mSelectionRingController.Destroy();
                Destroy(mSelectionRingController.gameObject);
                mSelectionRingController = null;
            }

            // While a selection ring exists, its offset replaces the label's own.
            float aOffset = mSelectionRingController == null ? mfOffsetScaled : mSelectionRingController.offsetScaled;

            Vector3 aPointerLocalPosition = new Vector3(aOffset * mfDirectionX, 0, -mfOffsetScaled);

            mTextGameObject.transform.localPosition = mvTextPositionLocal + aPointerLocalPosition;
            mLinePointerGameObject.transform.localPosition = aPointerLocalPosition;
        }

        /// <summary>
        /// Determines whether this instance is orientated left the specified orientationStyle.
        /// </summary>
        /// <returns><c>true</c> if this instance is orientated left the specified orientationStyle; otherwise, <c>false</c>.</returns>
        /// <param name="orientationStyle">Orientation style.</param>
        private bool isOrientatedLeft(OrientationStyle orientationStyle)
        {
            return orientationStyle == OrientationStyle.BottomLeft || orientationStyle == OrientationStyle.TopLeft;
        }

        /// <summary>
        /// Determines whether this instance is orientated up the specified orientationStyle.
        /// </summary>
        /// <returns><c>true</c> if this instance is orientated up the specified orientationStyle; otherwise, <c>false</c>.</returns>
        /// <param name="orientationStyle">Orientation style.</param>
        private bool isOrientatedUp(OrientationStyle orientationStyle)
        {
            return orientationStyle == OrientationStyle.TopRight || orientationStyle == OrientationStyle.TopLeft;
        }
    }
}
