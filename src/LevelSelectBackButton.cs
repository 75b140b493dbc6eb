using UnityEngine;

/// <summary>
/// Script that handles what happens when the back button is pressed
/// </summary>
public class LevelSelectBackButton : MonoBehaviour 
{
    // What to destroy
    public GameObject DestroyMe;
    public GameObject CreateMe;
    public GameObject ShiftScreen;

    /// <summary>
    /// Setups this instance.
    /// </summary>
    void OnEnable()
    {
        // Register to the easy touch events.
        EasyTouch.On_SimpleTap += EasyTouch_On_SimpleTap;
    }

    /// <summary>
    /// Raises the easy touch simple tap event.
    /// </summary>
    /// <param name="gesture">Gesture.</param>
    void EasyTouch_On_SimpleTap (Gesture gesture)
    {
        // The tap event fires for every tap, so only taps that pick this button count.
        if (gesture.pickObject == gameObject)
        {
            // The selector is torn down first, then the next screen is created, and only then is
            // this screen destroyed.
            LevelSelector.DestroyInstance();
            GameObject.Instantiate(CreateMe);
            GameObject.Destroy(DestroyMe);
        }
    }

    /// <summary>
    /// Exit out of event regristration
    /// </summary>
    void OnDisable()
    {
        EasyTouch.On_SimpleTap -= EasyTouch_On_SimpleTap;
    }
}
