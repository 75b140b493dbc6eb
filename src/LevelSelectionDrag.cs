/*
 * Slides a strip of four level-select sections sideways, 12 units apart, in response to swipes and
 * drags. OnEnable creates the level selector and starts a slide from x = 12 toward the section in
 * ToState, and Update eases SectionHolder there. While a slide runs, InPosition is false and both
 * gesture handlers ignore input. Once it ends, a long enough gesture moves ToState one step and
 * starts a new slide from the strip's current position.
 */
using UnityEngine;

/// <summary>
/// Script to handle the movement of the level select.
/// </summary>
public class LevelSelectionDrag : MonoBehaviour 
{
    public Transform SectionHolder;
    public bool InPosition;
    /// <summary>
    /// Target section, 1 to 4. The gesture handlers keep it in that range, and the comics set it
    /// right after creating this screen to choose where the first slide ends.
    /// </summary>
    public int ToState;
    /// <summary>
    /// Slide progress; the slide is complete once it reaches 1.
    /// </summary>
    private float ElapsedTime;

    Vector2 SlideStart;

    /// <summary>
    /// Sets up on enable
    /// </summary>
    void OnEnable()
    {
        RuePool.Create(PoolTag.LevelSelector);

        // Register to destroy callback
        LevelSelector.OnDestroyCallBack += SelectorGone;

        // Center level selector.
        SlideStart = new Vector2(12.0f, 0.0f);
        InPosition = false;

        EasyTouch.On_Swipe += EasyTouch_On_Swipe;
        EasyTouch.On_Drag += EasyTouch_On_Drag;
        
        // Shows a Chartboost interstitial on about half of the openings.
        if (Random.Range(0.0f, 1.0f) >= 0.5f)
            Chartboost.showInterstitial(CBLocation.Default);
    }

    /// <summary>
    /// Subscribed in OnEnable to LevelSelector.OnDestroyCallBack, so when the selector goes, this
    /// screen is destroyed as well.
    /// </summary>
    void SelectorGone()
    {
        GameObject.Destroy(gameObject);
    }

    void EasyTouch_On_Drag (Gesture gesture)
    {
        // No interuptions
        if (InPosition)
        {
            // A sqrMagnitude over 225 means a drag longer than 15 units; a rightward drag steps
            // back one section, never below 1.
            if (gesture.swipeVector.sqrMagnitude > 225 &&
                gesture.swipeVector.x > 0.0f)
            {
                if (ToState > 1)
                {
                    --ToState;
                    ElapsedTime = 0.0f;
                    SlideStart = SectionHolder.position;
                    InPosition = false;
                }
            }
            else if ((gesture.swipeVector.sqrMagnitude > 225 &&
                 gesture.swipeVector.x <= 0.0f) &&
                 ToState < 4)
            {
                {
                    ++ToState;
                    ElapsedTime = 0.0f;
                    SlideStart = SectionHolder.position;
                    InPosition = false;
                }
            }
        }
    }

    /// <summary>
    /// Follows the same rules as the drag handler, but reads the direction from EasyTouch's swipe
    /// type instead of the sign of x.
    /// </summary>
    void EasyTouch_On_Swipe (Gesture gesture)
    {
        // No interuptions
        if (InPosition)
        {
            if (gesture.swipeVector.sqrMagnitude > 225 &&
                gesture.swipe == EasyTouch.SwipeType.Right)
            {
                if (ToState > 1)
                {
                    --ToState;
                    ElapsedTime = 0.0f;
                    SlideStart = SectionHolder.position;
                    InPosition = false;
                }
            }
            else if (gesture.swipeVector.sqrMagnitude > 225 &&
                     gesture.swipe == EasyTouch.SwipeType.Left &&
                     ToState < 4)
            {
                {
                    ++ToState;
                    ElapsedTime = 0.0f;
                    SlideStart = SectionHolder.position;
                    InPosition = false;
                }
            }
        }
    }
    /// <summary>
    /// Exit out of event regristration
    /// </summary>
    void OnDisable()
    {
        EasyTouch.On_Swipe -= EasyTouch_On_Swipe;
        EasyTouch.On_Drag -= EasyTouch_On_Drag;
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update()
    {
        // ElapsedTime grows by 1.2 per second, so each slide takes about 0.83 s.
        if (InPosition)
        {
        }
        else
        {
            // Increment elapsed time
            ElapsedTime += Time.deltaTime * 1.2f;

            // Lerp to position
            if (ToState == 1)
            {
                // Section n rests at x = -12 * (n - 1); for example, ToState 3 targets -24.
                SectionHolder.position = RueMath.LerpSmoothBounce(SlideStart, new Vector2(0.0f, 0.0f), ElapsedTime);
            }
            else if (ToState == 2)
            {
                SectionHolder.position = RueMath.LerpSmoothBounce(SlideStart, new Vector2(-12.0f, 0.0f), ElapsedTime);
            }
            else if (ToState == 3)
            {
                SectionHolder.position = RueMath.LerpSmoothBounce(SlideStart, new Vector2(-24.0f, 0.0f), ElapsedTime);
            }
            else if (ToState == 4)
            {
                SectionHolder.position = RueMath.LerpSmoothBounce(SlideStart, new Vector2(-36.0f, 0.0f), ElapsedTime);
            }

            // Only after this do the gesture handlers accept input again.
            if (ElapsedTime >= 1.0f)
            {
                InPosition = true;
            }
        }
    }
}
