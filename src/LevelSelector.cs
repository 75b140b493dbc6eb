/*
 * Holds the level prefabs and starts a level. SelectLevel records the stage and level in
 * RueGlobal, stops the music and marks the selection. Update then fades in a full-screen sprite
 * and, once it is opaque, instantiates the level prefab, runs OnDestroyCallBack once and destroys
 * this object. The static Instance is set in OnEnable and must exist before any static method is
 * called.
 */
using UnityEngine;
using System.Collections.Generic;
public class LevelSelector : MonoBehaviour
{
    public static LevelSelector Instance; // Singleton
    public List<GameObject> AllTheLevels = new List<GameObject>();
    public bool HasSomethingBeenSelected;
    public int SelectedItem;
    public tk2dSprite FadeOutSprite;
    public static System.Action OnDestroyCallBack;

    private void OnEnable()
    {
        Instance = this;
        HasSomethingBeenSelected = false;

        FadeOutSprite = gameObject.AddComponent<tk2dSprite>();
        gameObject.layer = LayerMask.NameToLayer("GUI");
        FadeOutSprite.SetSprite(StartAJGame.Instance.GameGUI, "FaceOut");
        FadeOutSprite.color = Color.clear;
        // Last in stack
        FadeOutSprite.SortingOrder = 100;
    }

    private void Update()
    {
        if (HasSomethingBeenSelected)
        {
            // Alpha rises by two per second, so the fade-in takes about half a second.
            FadeOutSprite.color = new Color(255,255,255, FadeOutSprite.color.a + Time.deltaTime * 2.0f);
            if (FadeOutSprite.color.a >= 1)
            {
                GameObject.Instantiate(AllTheLevels[SelectedItem]);
                if (OnDestroyCallBack != null)
                {
                    OnDestroyCallBack();
                    OnDestroyCallBack = null;
                }
                GameObject.Destroy(this.gameObject);
            }
        }
    }

    public static void DestroyInstance()
    {
        OnDestroyCallBack = null;
        GameObject.Destroy(Instance.gameObject);
        Instance = null;
    }

    public static void SelectLevel(int number)
    {
        if (!Instance.HasSomethingBeenSelected)
        {
            // find the right sub state
            int substateNumber = 1;
            // Ten levels per stage: level 10 gives 0.9 and stage 1, level 11 gives 1.0 and stage
            // 2, and level 15 gives 1.4 and stage 2.
            float temp = (number - 1f) / 10f;
            substateNumber += ((int)temp);
            RueGlobal.SetValue(GlobalIntTag.CurrentPlayingStage, substateNumber);
            RueGlobal.SetValue(GlobalIntTag.CurrentlyPlayingLevel, number);
            AJSound.StopMusic();

            Instance.HasSomethingBeenSelected = true;
            // AllTheLevels is zero-based, so level 1 is element 0; RestartLevel uses the same
            // minus one.
            number--;
            Instance.SelectedItem = number;
        }
    }

    public static void RestartLevel()
    {
        GameObject.Instantiate(Instance.AllTheLevels[RueGlobal.GetValue(GlobalIntTag.CurrentlyPlayingLevel) - 1]);
    }
}
