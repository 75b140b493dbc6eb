/*
 * Slides two stage-select panels sideways when its button is tapped. ShiftScreen records start and
 * end positions, switches to the off sprite and drops the tap handler. Update moves both panels
 * with RueMath.LerpSmoothBounce for about 0.83 seconds. AnimationFinished then flips the sprite's
 * FlipX, so the next tap goes the other way, and subscribes again.
 */
using UnityEngine;

public class StageShiftButton : MonoBehaviour {
    
	/// <summary>
	/// Horizontal distance the outgoing panel travels in world units.
	/// </summary>
	const float _shiftBy = 10.35f;

    public Transform StageSelect01;
    public Transform StageSelect02;
    public bool _stageAnimation;

    private float _elapsedTime;
    Vector2 _stage01Start;
    Vector2 _stage01End;
    Vector2 _stage02Start;
    Vector2 _stage02End;

    void OnEnable()
    {
        gameObject.GetComponent<tk2dSprite>().SetSprite("StageSelectionShiftButton");
        EasyTouch.On_SimpleTap += EasyTouch_On_SimpleTap;
    }

    void OnDisable()
    {
        EasyTouch.On_SimpleTap -= EasyTouch_On_SimpleTap;
    }

    void EasyTouch_On_SimpleTap(Gesture gesture)
    {
        if (gesture.pickObject == this.gameObject && !_stageAnimation)
        {
            ShiftScreen();
        }
    }

    public void ShiftScreen()
    {
        _stage01Start = new Vector2(StageSelect01.position.x, StageSelect01.position.y);
        _stage02Start = new Vector2(StageSelect02.position.x, StageSelect02.position.y);

        // With FlipX set, panel 1 moves left by 10.35 and panel 2 comes to x = 0; unset, panel 1
        // comes to x = 0 and panel 2 moves right by 10.35. The incoming panel takes the other
        // panel's y.
        if (gameObject.GetComponent<tk2dSprite>().FlipX)
        {
            _stage01End = new Vector2(StageSelect01.position.x - _shiftBy, StageSelect01.position.y);
            _stage02End = new Vector2(0, StageSelect01.position.y);
        }
        else
        {            
            _stage01End = new Vector2(0, StageSelect02.position.y);
            _stage02End = new Vector2(StageSelect02.position.x + _shiftBy, StageSelect02.position.y);
        }

        _stageAnimation = true;
        gameObject.GetComponent<tk2dSprite>().SetSprite("StageSelectionShiftButton_off");
        // Unsubscribing as well as setting _stageAnimation blocks taps until AnimationFinished
        // resubscribes.
        EasyTouch.On_SimpleTap -= EasyTouch_On_SimpleTap;
    }
    void AnimationFinished()
    {
        _elapsedTime = 0.0f;
        _stageAnimation = false;
        gameObject.GetComponent<tk2dSprite>().FlipX = !gameObject.GetComponent<tk2dSprite>().FlipX;
        gameObject.GetComponent<tk2dSprite>().SetSprite("StageSelectionShiftButton");
        EasyTouch.On_SimpleTap += EasyTouch_On_SimpleTap;
    }

    void Update()
    {
        if (_stageAnimation)
        {
            _elapsedTime += Time.deltaTime * 1.2f;
            StageSelect01.position = RueMath.LerpSmoothBounce(_stage01Start, _stage01End, _elapsedTime);
            StageSelect02.position = RueMath.LerpSmoothBounce(_stage02Start, _stage02End, _elapsedTime);

            if (_elapsedTime >= 1.0f)
            {
                AnimationFinished();
            }
        }
    }
}
