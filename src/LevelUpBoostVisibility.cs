/*
 * Shows the level-up boost button partway through a level. One second after Start, it asks
 * LevelUpMonitor whether this level's play count qualifies and records the shots left at that
 * moment. Each update then shows the content once shots fall to half that count while the game is
 * touchable. It hides the content when the game is no longer active, and whenever the real
 * remaining count hits zero. Show and Hide switch the animator, button and material together.
 */
using UnityEngine;
using Welrinor;

public class LevelUpBoostVisibility : WelrinorUpdater
{
    public TweenMe content;
    [SerializeField]
    SpriteRenderer spriteRendere;
    [SerializeField]
    Material matLocked;
    [SerializeField]
    Material matUnlocked;
    bool canShowLevelUp;
    const float MAX_ADD_PERCENT = 0.75f;
    bool ishiding;
    /// <summary>
    /// The fallback of 50 applies if no GameplayController exists when the delayed call runs.
    /// </summary>
    int origBubble = 50;

    public GameplayController controller{ get { return GameplayController.Instance; }}

    void Awake()
    {
        content.gameObject.SetActive(false);
        // The whole object turns itself off for invalid levels, so no updates run there.
        gameObject.SetActive(GlobalData.IsValidLevel());
    }

    void Start()
    {
        // The delayed call is bound to gameObject, which lets OnDestroy cancel it if the object
        // goes away within the second.
        LeanTween.delayedCall(gameObject, 1f, () => {
            if (GlobalData.IsValidLevel()) {
                canShowLevelUp = LevelUpMonitor.Instance.CheckLevelUpPopup(GlobalData.GetCurrentLevel());
                if (controller != null) {
                    origBubble = controller.RemainBubbleShoot;
                }
            }
        });        
    }

    void Hide()
    {
        ishiding = false;
        spriteRendere.GetComponent<Animator>().enabled = false;
        spriteRendere.GetComponent<UnityEngine.UI.Button>().enabled = false;
        spriteRendere.material = matLocked;
        content.gameObject.SetActive(false);
        spriteRendere.transform.localEulerAngles = Vector3.zero;
        // Hide restores a zero rotation and a uniform scale of 95, undoing whatever the animator
        // left behind.
        spriteRendere.transform.localScale = Vector3.one * 95;
    }

    public void Show()
    {
        spriteRendere.GetComponent<Animator>().enabled = true;
        spriteRendere.GetComponent<UnityEngine.UI.Button>().enabled = true;
        spriteRendere.material = matUnlocked;
        content.gameObject.SetActive(true);
    }

    private void OnDestroy()
    {
        LeanTween.cancel(gameObject);
    }

    protected override void WelrinorUpdate ()
    {
        base.WelrinorUpdate ();
        // For example, with origBubble 30 the button appears once 15 or fewer shots remain. Until
        // the delayed check sets canShowLevelUp, it never shows.
        if (canShowLevelUp && !content.gameObject.activeSelf && controller.IsGameTouchable() && controller.RemainBubbleShoot <= origBubble / 2f) {
            Show();
        } else if (content.gameObject.activeSelf && !controller.IsGameActive() && !ishiding) {
                Hide();
        }
        if (GameplayController.Instance.RealRemain == 0)
        {
            Hide();
        }
    }
}
