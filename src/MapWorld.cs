/*
 * Shows or hides one section of the level map, covering levels minLevel to maxLevel, as its
 * visibility component reports it moving into and out of camera range. The first child holds the
 * content and starts inactive. The content is activated when the section is visible or holds the
 * relevant unlocked level, and deactivated when it leaves view. On first activation the child
 * level buttons are numbered from minLevel in hierarchy order, with short real-time pauses between
 * batches. GetLevel finds a button by ID and falls back to a name prefix.
 */
using Welrinor;
using System.Collections;
using UnityEngine;

public class MapWorld : MonoBehaviour
{
    public int minLevel;
    public int maxLevel;

    private LevelButtonParent[] levels;
    private MyCamVisibility visibility;
    public GameObject content;
    private bool initialized;

    private void Awake()
    {
        visibility = GetComponent<MyCamVisibility>();
        if (transform.childCount > 0)
        {
            content = transform.GetChild(0).gameObject;
            content.SetActive(false);
        }
    }

    private void Start()
    {
        // Removing the handler first keeps it from being attached twice.
        visibility.VisibilityChanged -= CheckVisibility;
        visibility.VisibilityChanged += CheckVisibility;
        CheckVisibility();
    }

    private void OnDestroy()
    {
        if (this != null && visibility != null)
        {
            visibility.VisibilityChanged -= CheckVisibility;
        }
    }

    private void CheckLevelInitialized()
    {
        if (levels == null || levels.Length == 0)
        {
            levels = GetComponentsInChildren<LevelButtonParent>(true);
            // The buttons must fill the range exactly: minLevel 21 with 20 buttons requires
            // maxLevel 40. A mismatch is only logged.
            if (levels.Length > 0 && (minLevel + levels.Length - 1) != maxLevel)
            {
                WelrinorLog.Error(this.gameObject.name + " Min =" + minLevel + " , Max =" + maxLevel + " Buttons = " + levels.Length);
            }
        }
    }

    public bool Contains(int level)
    {
        return minLevel <= level && level <= maxLevel;
    }

    public LevelButtonParent GetLevel(int number)
    {
        CheckLevelInitialized();
        if (levels != null)
        {
            for (int i = 0; i < levels.Length; i++)
            {
                if (levels[i].ID == number)
                {
                    return levels[i];
                }
            }

            WelrinorLog.Error("Level [ " + number + " is not initilized");

            // Number 12 matches a name that begins with "12.", but not one that begins with "120".
            string search = number + ".";
            for (int i = 0; i < levels.Length; i++)
            {
                if (levels[i].name.StartsWith(search))
                {
                    return levels[i];
                }
            }
        }

        WelrinorLog.Error(this.gameObject.name + " MapWorld: Cannot find level: " + number);
        return null;
    }

    public bool IsWorth()
    {
        if (LevelSelectController.NewUnlockedLevel > 0)
        {
            // With NewUnlockedLevel 41, a section covering 21 to 40 still counts, so the level
            // before the new one also keeps its section active.
            return Contains(LevelSelectController.NewUnlockedLevel) || Contains(LevelSelectController.NewUnlockedLevel - 1);
        }

        if (UnlockManager.HasInstance)
        {
            return Contains(UnlockManager.Instance.MaxLevelUnlocked);
        }

        return false;
    }

    private void CheckVisibility()
    {
        // An inactive section is activated when it is visible or worth showing. An active section
        // is deactivated whenever it leaves view, whatever IsWorth returns.
        if (!content.activeSelf && (IsWorth() || visibility.isVisbile))
        {
            InitializeLevels(true);
        }
        else if (content.activeSelf && !visibility.isVisbile)
        {
            InitializeLevels(false);
        }
    }

    private void InitializeLevels(bool activate)
    {
        if (content != null)
        {
            content.SetActive(activate);
        }

        // Buttons are set up only once. Later activations just toggle the content.
        if (activate && !initialized)
        {
            StopCoroutine("InitLevelCor");
            StartCoroutine(InitLevelCor(activate));
        }
    }


    private IEnumerator InitLevelCor(bool activate)
    {
        CheckLevelInitialized();

        for (int i = 0; i < levels.Length; i++)
        {
            // Pauses for 0.05 s of real time before each group of five buttons, including the
            // first group, so 20 buttons take four pauses, about 0.2 s.
            if (i % 5 == 0)
            {
                yield return new WaitForSecondsRealtime(0.05f);
            }

            // Button i gets level minLevel + i, so hierarchy order decides the numbering.
            levels[i].SetLevel(this.minLevel + i, activate);
        }

        initialized = true;
    }
}
