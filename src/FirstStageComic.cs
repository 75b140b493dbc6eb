using UnityEngine;

/// <summary>
/// Script to handle the first comic.
/// </summary>
public class FirstStageComic : MonoBehaviour 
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
    public tk2dSprite Teacher;
    public tk2dSprite ChildrenFour;
    public tk2dSprite ChildrenThree;
    public tk2dSprite ChildrenTwo;
    public tk2dSprite ChildrenOne;

    // Children enemy positions
    public Transform ChildrenFourPosition;
    public Transform ChildrenThreePosition;
    public Transform ChildrenTwoPosition;
    public Transform ChildrenOnePosition;

    public float ElapsedTime;
    public int State;

    /// <summary>
    /// Register to easy touch events.
    /// </summary>
    void OnEnable()
    {
        // The tap event is global, so any tap anywhere skips the comic; OnDisable must
        // unsubscribe, or a hidden pooled comic would still react.
        EasyTouch.On_SimpleTap += EasyTouch_On_SimpleTap;
    }

    /// <summary>
    /// Handles the tap.
    /// </summary>
    /// <param name="gesture">Gesture.</param>
    void EasyTouch_On_SimpleTap (Gesture gesture)
    {
        // 10 matches no case in Update, so the timeline stops and OnFinish cannot run a second
        // time from case 5.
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
        // Resets every object the timeline moves or hides, so a pooled comic replays from the
        // start on each reuse.
        State = 0;
        ElapsedTime = 0.0f;
        
        // The teacher and the four students are shown again here because case 0 hides the teacher
        // and swaps the students for empty desks.
        Teacher.color = Color.white;
        ChildrenOne.SetSprite("Stage1Student1");
        ChildrenTwo.SetSprite("Stage1Student2");
        ChildrenThree.SetSprite("Stage1Student3");
        ChildrenFour.SetSprite("Stage1Student4");
        
        // Desk-sized y values; case 0 lowers each one to -1.32 once its student is swapped for the
        // empty desk sprite.
        ChildrenFourPosition.position = new Vector3(2.075f, -1.14f, 0.0f);
        ChildrenThreePosition.position = new Vector3(0.105f, -0.79f, 0.0f);
        ChildrenTwoPosition.position = new Vector3(-1.91f, -1.08f, 0.0f);
        ChildrenOnePosition.position = new Vector3(-3.9f, -0.79f, 0.0f);
        
        Enemies.position = new Vector3(9.35f, -0.5f, 0.0f);
        JanitorPosition.position = new Vector3(-7.05f, -1.2f, 0.0f);

        // The bubble stays invisible until case 2 ends, when it is made white at zero scale.
        SpeechBubble.color = Color.clear;

        YellowText.position = new Vector3(7.9f, -2.44f, 0.0f);

        // Frame 0 is the janitor's starting pose; the animator is then advanced by hand in cases 3
        // and 4 rather than playing on its own.
        JanitorAnimator.SetFrame(0);
    }
	
    /// <summary>
    /// Update is called every frame
    /// </summary>
    void Update() 
    {
        // Timeline: 0 enemies enter, 1 janitor enters, 2 text slides in, 3 bubble pops up, 4
        // everyone leaves, 5 finish; any other value does nothing.
        switch (State)
        {
        // First transition is move the enemies on
        case 0:
        {
            // Elapse time, moving the enemies on screen
            ElapsedTime += Time.deltaTime * 0.7f;
            // Time runs at 0.7x here, so 1.0 on this clock is about 1.43 s and the 2.0 exit is
            // about 2.86 s.
            Enemies.position = RueMath.Lerp(new Vector3(9.35f, -0.5f, 0.0f), new Vector3(1.05f, -0.5f, 0.0f), ElapsedTime);

            // On the 0.7x clock, the teacher vanishes at about 0.14 s and the students follow at
            // about 0.29, 0.57, 0.86 and 1.14 s.
            if (ElapsedTime > 0.1f)
                Teacher.color = Color.clear;
            if (ElapsedTime > 0.2f)
            {
                ChildrenFour.SetSprite("Stage1EmtyDesk");
                // Only y changes, and every frame after the threshold sets the same value, so
                // repeating it has no further effect.
                var t = ChildrenFourPosition.position;
                ChildrenFourPosition.position = new Vector3(t.x, -1.32f, 0.0f);
            }
            if (ElapsedTime > 0.4f)
            {
                ChildrenThree.SetSprite("Stage1EmtyDesk");
                var t = ChildrenThreePosition.position;
                ChildrenThreePosition.position = new Vector3(t.x, -1.32f, 0.0f);
            }
            if (ElapsedTime > 0.6f)
            {
                ChildrenTwo.SetSprite("Stage1EmtyDesk");
                var t = ChildrenTwoPosition.position;
                ChildrenTwoPosition.position = new Vector3(t.x, -1.32f, 0.0f);
            }
            if (ElapsedTime > 0.8f)
            {
                ChildrenOne.SetSprite("Stage1EmtyDesk");
                var t = ChildrenOnePosition.position;
                ChildrenOnePosition.position = new Vector3(t.x, -1.32f, 0.0f);
            }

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
            // Lasts 1 s; the start point must match the one StartUp sets, or the janitor jumps on
            // entry.
            JanitorPosition.position = RueMath.Lerp(new Vector3(-7.05f, -1.2f, 0.0f), new Vector3(-3.5f, -1.2f, 0.0f), ElapsedTime);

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
            // The start point must match the one StartUp sets for YellowText, or the text jumps.
            YellowText.position = RueMath.Lerp(new Vector3(7.9f, -2.44f, 0.0f), new Vector3(2.44f, -2.44f, 0.0f), ElapsedTime);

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
            // The step is scaled by ElapsedTime, so the janitor animates faster the longer the
            // bubble is up (0.7x at 1 s, 4.2x at 6 s).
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
            // ElapsedTime*2 makes the bubble shrink in about half the time the exit walk takes.
            SpeechBubble.scale = new Vector3(RueMath.LerpSmoothBounce(1.0f, 0.0f, ElapsedTime * 2.0f), RueMath.LerpSmoothBounce(1.0f, 0.0f, ElapsedTime * 2.0f), 1.0f);
            JanitorAnimator.UpdateAnimation(Time.deltaTime * 6.0f);

            // The start points match the end points of cases 0 and 1, so both slide off from where
            // they stopped.
            JanitorPosition.position = RueMath.Lerp(new Vector3(-3.5f, -1.2f, 0.0f), new Vector3(7.0f, -1.2f, 0.0f), ElapsedTime);
            Enemies.position = RueMath.Lerp(new Vector3(1.05f, -0.5f, 0.0f), new Vector3(9.35f, -0.5f, 0.0f), ElapsedTime);
            if (ElapsedTime >= 2.0f)
            {
                // ElapsedTime is not reset here; case 5 does not read it.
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
        // From the comic button, open the level-select screen on this comic's stage (ToState 1);
        // otherwise start the stage's first level, 1.
        if (FromComicButton)
        {
            var obj = RuePool.Create(PoolTag.LevelSelectScreen);
            obj.GetComponent<LevelSelectionDrag>().ToState = 1;
            // The comic is hidden rather than destroyed, so it can be pooled and replayed through
            // StartUp.
            ParentObject.SetActive(false);
        }
        else
        {
            RuePool.Create(PoolTag.LevelSelector);
            LevelSelector.SelectLevel(1);
            ParentObject.SetActive(false);
        }
    }
}
