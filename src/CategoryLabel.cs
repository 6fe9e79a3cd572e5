/*
 * Fades a TextMesh label out and back in whenever new text is given, using a small state machine
 * driven each frame by Update. Start builds the text mesh from the transform and size stored by
 * Setup. SetText may be called before Start; the text is then held and applied in Start, and the
 * timer reset is skipped because the timer does not exist yet. Each state change restarts the
 * shared timer, so both fades last TEXT_FADE_DURATION.
 */
using UnityEngine;

/// <summary>
/// Controls the label used to display information in the Settings and Informational modes.
/// </summary>
public class CategoryLabel : MonoBehaviour
{
    private const float TEXT_FADE_DURATION = 0.5f;
    private TextMesh mCategoryTextMesh;
    private Transform mLabelTransform;
    private Vector2 mvLabelTextSize;
    private TimerSimple mStateTimer;
    /// <summary>
    /// Pending text, written to the mesh when a fade-out ends or when the first fade-in begins.
    /// </summary>
    private string msNextText;
    /// <summary>
    /// Once true it stays true, so later texts reach the mesh through the FadingOut branch instead.
    /// </summary>
    private bool mbTextSet;

    private enum States { Uninitialised, FadingOut, FadingIn, Displaying }

    private States meState;

    /// <summary>
    /// Setup this instance with the specified labelTransform and labelTextSize.
    /// </summary>
    /// <param name="labelTransform">Label transform.</param>
    /// <param name="labelTextSize">Label text size.</param>
    public void Setup(Transform labelTransform, Vector2 labelTextSize)
    {
        mLabelTransform = labelTransform;
        mvLabelTextSize = labelTextSize;
    }

    /// <summary>
    /// Start this instance.
    /// </summary>
    private void Start()
    {
        mCategoryTextMesh = GameObjectHelper.SetupTextMesh(gameObject, TextAlignment.Left, TextAnchor.UpperLeft, 16, 16f, mLabelTransform);

        // Shifts the label left by the text width and down by 80 units within its parent.
        transform.localPosition = new Vector3(-mvLabelTextSize.x, -80, 0);

        mStateTimer = new TimerSimple();
        mStateTimer.ResetTimer();

        if(msNextText != null)
        {
            mCategoryTextMesh.text = msNextText;
            mbTextSet = true;
        }
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    private void Update()
    {
        switch(meState)
        {
            case States.FadingIn:
                // The first SetText goes straight to FadingIn with no fade-out, so the text is
                // applied here.
                if(!mbTextSet)
                {
                    mCategoryTextMesh.text = msNextText;
                    mbTextSet = true;
                }
                if(mStateTimer.CheckTimer(TEXT_FADE_DURATION))
                {
                    meState = States.Displaying;
                }
                else
                {
                    float aProgress = mStateTimer.TimerProgress(TEXT_FADE_DURATION);
                    mCategoryTextMesh.color = new Color(1, 1, 1, aProgress);
                }
                break;
            case States.FadingOut:
                if(mStateTimer.CheckTimer(TEXT_FADE_DURATION))
                {
                    // The text is swapped while fully transparent, then the timer restarts for the
                    // fade-in.
                    mCategoryTextMesh.text = msNextText;
                    meState = States.FadingIn;
                    mStateTimer.ResetTimer();
                }
                else
                {
                    // Alpha runs opposite to the timer's progress, from opaque to transparent.
                    float aProgress = 1.0f - mStateTimer.TimerProgress(TEXT_FADE_DURATION);
                    mCategoryTextMesh.color = new Color(1, 1, 1, aProgress);
                }
                break;
        }
    }

    /// <summary>
    /// Sets the text, fading in and out as needed.
    /// </summary>
    /// <param name="text">Text.</param>
    public void SetText(string text)
    {
        msNextText = text;
        // Nothing is visible yet, so it skips the fade-out; a call made during a fade restarts the
        // fade-out from full opacity.
        if(meState == States.Uninitialised)
        {
            meState = States.FadingIn;
        }
        else
        {
            meState = States.FadingOut;
        }

        // The timer is null until Start has run.
        if(mStateTimer != null)
        {
            mStateTimer.ResetTimer();
        }
    }
}
