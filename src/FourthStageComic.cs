using UnityEngine;

/// <summary>
/// Script to handle the fourth comic.
/// </summary>
public class FourthStageComic : MonoBehaviour 
{
    // From comic button?
    public bool FromComicButton;
    
    // What to destroy
    public GameObject ParentObject;
    
    // Janitor stuff
    public tk2dSprite Janitor;
    public tk2dSpriteAnimator JanitorAnimator;
    public Transform JanitorPosition;

    // Speech bubble
    public tk2dSprite SpeechBubble;

    // Message
    public Transform YellowText;

    // Enemies
    public Transform Enemies;

    public float ElapsedTime;
    public int State;

    /// <summary>
    /// Register to easy touch events.
    /// </summary>
    void OnEnable()
    {
        // The tap event is global, so any tap skips the comic; OnDisable must unsubscribe.
        EasyTouch.On_SimpleTap += EasyTouch_On_SimpleTap;
    }

    /// <summary>
    /// Handles the tap.
    /// </summary>
    /// <param name="gesture">Gesture.</param>
    void EasyTouch_On_SimpleTap (Gesture gesture)
    {
        // 10 matches no case in Update, so the timeline stops and OnFinish runs only once.
        State = 10;

        OnFinish();
    }

    /// <summary>
    /// Unregister from easy touch.
    /// </summary>
    void OnDisable()
    {
        EasyTouch.On_SimpleTap -= EasyTouch_On_SimpleTap;
    }

    /// <summary>
    /// Setups the comic from button.
    /// </summary>
    public void SetupFromButton()
    {
        FromComicButton = true;
        
        StartUp();
    }

    /// <summary>
    /// Setups from the level select.
    /// </summary>
    public void SetupFromLevelSelect()
    {
        FromComicButton = false;
        
        StartUp();
    }

    /// <summary>
    /// Starts up the Comic.
    /// </summary>
    void StartUp()
    {
        // Resets everything the timeline moves or hides, so a pooled comic replays from the start.
        State = 0;
        ElapsedTime = 0.0f;
        
        // These start points must match the first argument of the Lerp calls in cases 0–2, or
        // objects jump.
        Enemies.position = new Vector3(9.35f, -0.28f, 0.0f);
        JanitorPosition.position = new Vector3(-7.05f, -1.05f, 0.0f);

        SpeechBubble.color = Color.clear;

        YellowText.position = new Vector3(8.0f, -2.44f, 0.0f);

        // Frame 0 is the starting pose; the animator is advanced by hand in cases 3 and 4.
        JanitorAnimator.SetFrame(0);
    }
	
    /// <summary>
    /// Update is called every frame
    /// </summary>
    void Update() 
    {
        // Timeline: 0 enemies, 1 janitor, 2 text, 3 bubble, 4 exit, 5 finish; any other value does
        // nothing.
        switch (State)
        {
        // First transition is move the enemies on
        case 0:
        {
            // Elapse time, moving the enemies on screen
            ElapsedTime += Time.deltaTime * 0.7f;
            // Time runs at 0.7x here, so the 2.0 exit takes about 2.86 s.
            Enemies.position = RueMath.Lerp(new Vector3(9.35f, -0.28f, 0.0f), new Vector3(1.05f, -0.28f, 0.0f), ElapsedTime);

            // Move onto the next stage and reset the elapsed time
            if (ElapsedTime > 2.0f)
            {
                ++State;
                ElapsedTime = 0.0f;
                Debug.Log("To step 2");
            }
        }
        break;
        // Next transition is to wait for the janitor to enter
        case 1:
        {
            // Elapse time, moving the janitor on screen
            ElapsedTime += Time.deltaTime;
            JanitorPosition.position = RueMath.Lerp(new Vector3(-7.05f, -1.05f, 0.0f), new Vector3(-3.5f, -1.05f, 0.0f), ElapsedTime);

            // Move onto the next stage and reset the elapsed time
            if (ElapsedTime >= 1.0f)
            {
                ++State;
                ElapsedTime = 0.0f;
                Debug.Log("To step 3");
            }
        }
        break;
        // Next transition is to wait for the text box to enter
        case 2:
        {
            // Elapse time, moving the text box on
            ElapsedTime += Time.deltaTime;
            YellowText.position = RueMath.Lerp(new Vector3(8.0f, -2.44f, 0.0f), new Vector3(2.32f, -2.44f, 0.0f), ElapsedTime);

            // Move onto the next stage and reset the elapsed time
            if (ElapsedTime >= 1.0f)
            {
                ++State;
                ElapsedTime = 0.0f;
                // The bubble starts at zero scale so case 3 can grow it from nothing.
                SpeechBubble.color = Color.white;
                SpeechBubble.scale = new Vector3(0.0f, 0.0f, 1.0f);
                Debug.Log("To step 4");
            }
        }
        break;
        // Next transition is display the speech bubble with the wiggling effect
        case 3:
        {
            ElapsedTime += Time.deltaTime;
            SpeechBubble.scale = new Vector3(RueMath.LerpSmoothBounce(0.0f, 1.0f, ElapsedTime), RueMath.LerpSmoothBounce(0.0f, 1.0f, ElapsedTime), 1.0f);
            // The step is scaled by ElapsedTime, so the janitor animates faster over time (0.7x at
            // 1 s, 4.2x at 6 s).
            JanitorAnimator.UpdateAnimation(Time.deltaTime * ElapsedTime * 0.7f);

            // Move onto the next stage and reset the elapsed time
            if (ElapsedTime >= 6)
            {
                ++State;
                ElapsedTime = 0.0f;
                Debug.Log("To step 5");
            }
        }
        break;
        // Next transition is to proceed to level selector
        case 4:
        {
            ElapsedTime += Time.deltaTime;
            // ElapsedTime*2 makes the bubble shrink in about half the time of the 2 s exit.
            SpeechBubble.scale = new Vector3(RueMath.LerpSmoothBounce(1.0f, 0.0f, ElapsedTime * 2.0f), RueMath.LerpSmoothBounce(1.0f, 0.0f, ElapsedTime * 2.0f), 1.0f);
            JanitorAnimator.UpdateAnimation(Time.deltaTime * 6.0f);

            JanitorPosition.position = RueMath.Lerp(new Vector3(-3.5f, -1.05f, 0.0f), new Vector3(7.0f, -1.05f, 0.0f), ElapsedTime);
            Enemies.position = RueMath.Lerp(new Vector3(1.05f, -0.28f, 0.0f), new Vector3(9.35f, -0.28f, 0.0f), ElapsedTime);
            if (ElapsedTime >= 2.0f)
            {
                // ElapsedTime is not reset; case 5 does not use it.
                ++State;
                Debug.Log("To step 6");
            }
        }
        break;
        // Finish
        case 5:
        {
            // Moving to 6 before OnFinish makes case 5 run only once.
            ++State;
            
            OnFinish();
        }
        break;
        }
    }

    /// <summary>
    /// Call on finish
    /// </summary>
    public void OnFinish()
    {
        // Stage 4 gives ToState 4 on the select screen; from level select it starts level 31, the
        // stage's first level.
        if (FromComicButton)
        {
            var obj = RuePool.Create(PoolTag.LevelSelectScreen);
            obj.GetComponent<LevelSelectionDrag>().ToState = 4;
            // Hidden rather than destroyed, so it can be pooled and replayed.
            ParentObject.SetActive(false);
        }
        else
        {
            RuePool.Create(PoolTag.LevelSelector);
            LevelSelector.SelectLevel(31);
            ParentObject.SetActive(false);
        }
    }
}
