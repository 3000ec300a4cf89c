/*
 * Drives one level button on the map: SetLevel assigns the ID and picks between an achievement box
 * and the normal look of name, stars, background sprite and effect, all taken from unlock and
 * saved-score state. SetLevel also rebuilds the friend markers above the button and subscribes to
 * the friends update so they are rebuilt again when friend data changes. SetButtonSprite relies on
 * SetLevel having cached the Animation component, and clicks only open the play dialog for
 * unlocked levels.
 */
using Welrinor;
using UnityEngine;
using UnityEngine.UI;

public class SelectLevel : WelrinorButtonInteractable
{
    [HideInInspector]
    public bool IsActive;
    public LevelButtonTheme theme;
    public int ID;
    public WelrinorText MapName;
    public LevelStars StarContainer;
    public Button btn;
    public Image bgroundSprite;
    private Animation myAnimation;
    private MapAchievementBox myAchievementBox;
    private GameObject spawnedEffect;

    public bool IsUnlocked
    {
        get
        {
            return LevelPlayerPrefs.GetUnlock(ID);
        }
    }

    private bool IsPlayed
    {
        get
        {
            // The last level counts as played once it has a saved score; any other level counts
            // once a later level is unlocked, e.g. ID 5 with max unlocked 6.
            return ID == BranchPairSetup.MAXLEVEL ? LevelPlayerPrefs.GetScore(ID) > 0 : UnlockManager.Instance.MaxLevelUnlocked > ID;
        }
    }

    /// <summary>
    /// Orders buttons by ascending world y and fits List.Sort as a Comparison.
    /// </summary>
    public static int HeightComparer(SelectLevel x, SelectLevel y)
    {
        return x.transform.position.y.CompareTo(y.transform.position.y);
    }

    public static bool IsFirstPairLevel(int id)
    {
        // Works on the position within each block of 20: IDs 21 and 40 (remainders 1 and 0) return
        // true, 22 (remainder 2) returns false.
        var mod = id % 20;
        return mod % 2 == 1 || mod == 0;
    }

    protected void OnEnable()
    {
        base.OnEnable();
        IsInteractable = IsUnlocked;
    }

    protected override void OnClick()
    {
        base.OnClick();
        if (IsUnlocked)
        {
            LevelSelectController.LastVisit = ID;
            LevelSelectController.ShowPlayDialog(ID);
        }
    }

    private void SpawnAchievementBox()
    {
        // Runs only once per button, because the created box is kept and later calls skip.
        if (myAchievementBox == null)
        {
            var isCurrentLevel = UnlockManager.Instance.MaxLevelUnlocked == ID;
            MapName.gameObject.SetActive(false);
            StarContainer.gameObject.SetActive(isCurrentLevel || IsUnlocked);
            StarContainer.SetStars(LevelPlayerPrefs.GetStar(ID), ID);
            // Leaves the background at 0.01 alpha, so it is nearly invisible behind the box.
            bgroundSprite.color = new Color(1, 1, 1, 0.01f);
            var boxObj = Instantiate(BranchPairSetup.Instance.MapAchievementBoxPrefab);
            // Keeps world position when parenting, then snaps the box onto the button.
            boxObj.transform.SetParent(transform, true);
            boxObj.transform.position = this.transform.position;
            boxObj.SetActive(true);
            var box = boxObj.GetComponent<MapAchievementBox>();
            box.Initialize(ID);
            myAchievementBox = box;
        }
    }

    public void SetLevel(int id)
    {
        if (btn == null) btn = GetComponent<Button>();
        this.ID = id;

        if (WelrinorMapAchievementManager.Instance.IsAchievementLevel(ID))
        {
            SpawnAchievementBox();
        }
        else
        {
            if (myAnimation == null) myAnimation = bgroundSprite.GetComponent<Animation>();
            this.MapName.Set(ID.ToString());
            var isPower = (ID == BranchPairSetup.MAXLEVEL) ||
            UnlockManager.Instance.ToUnlockAnimal(ID, false) != Animals.None ||
            UnlockManager.Instance.ToUnlockBoost(ID, false) != BoostType.None ||
            UnlockManager.Instance.ToUnlockCharacterTheme(ID, false) != CharacterTheme.None ||
            UnlockManager.Instance.ToUnlockBabyBirdTheme(ID, false) != RescueBirdTheme.None;
            // Level 1 never gets the power look, even when it unlocks something.
            isPower = isPower && ID > 1;
            this.btn.interactable = this.IsUnlocked;
            SetButtonSprite(isPower);
            if (IsUnlocked)
            {
                this.MapName.gameObject.SetActive(true);
                this.StarContainer.gameObject.SetActive(true);
                this.StarContainer.SetStars(LevelPlayerPrefs.GetStar(this.ID), this.ID);
            }
            else
            {
                this.MapName.gameObject.SetActive(false);
                this.StarContainer.gameObject.SetActive(false);
            }
        }

        AddFriends();
        // Removing before adding keeps a single subscription however often SetLevel is called.
        MogasFriendsMap.FriendsUpdated -= AddFriends;
        MogasFriendsMap.FriendsUpdated += AddFriends;
    }

    private void AddFriends()
    {
        // Unsubscribes first, so each SetLevel call gets one rebuild on the next friends update.
        MogasFriendsMap.FriendsUpdated -= AddFriends;
        // Comparing this to null catches a destroyed button still reached through the static
        // event.
        if ((this) != null && MogasFriendsMap.HasInstance)
        {
            // Destroys existing markers, including inactive ones, so repeated rebuilds don't stack
            // them.
            var lbUIs = transform.GetComponentsInChildren<MogasLBFriendUI>(true);
            foreach (var lbUI in lbUIs)
            {
                Destroy(lbUI.gameObject);
            }

            var list = MogasFriendsMap.Instance.GetMapFriends(ID);
            for (int i = 0; i < list.Count; i++)
            {
                var friend = MogasFriendsMap.Instance.GetNewFriend();
                friend.gameObject.SetActive(true);
                friend.Initialize(list[i]);
                SetFriendPosition(friend.transform, transform, i);
            }
        }
    }

    private void SetFriendPosition(Transform friendTransform, Transform levelTransform, int friendNumberAtLevel)
    {
        if (UnlockManager.Instance.MaxLevelUnlocked == ID)
        {
            // On the current level the numbering starts at 1 instead of 0, which moves every
            // marker one slot along.
            friendNumberAtLevel++;
        }
        // Slots alternate sides and widen outward: indexes 0, 1, 2, 3, 4 give sides 0, -1, 1, -2,
        // 2.
        int side = (friendNumberAtLevel + 1) / 2;
        if (friendNumberAtLevel % 2 != 0)
        {
            side = -side;
        }

        friendTransform.position = levelTransform.position + WelrinorUILib.LerpResolution(0.59f, 0.46f) * Vector3.up + side * WelrinorUILib.LerpResolution(0.2f, 0.17f) * Vector3.right;
        // Rotate adds to the current rotation, tilting by -30 degrees per side step; side -2 tilts
        // by +60 degrees.
        friendTransform.Rotate(new Vector3(0, 0, WelrinorUILib.LerpResolution(-30, -30) * side));
    }

    private void SetButtonSprite(bool isPower)
    {
        var themes = SpriteLoader.Instance.GetLevel(ID);
        // The pulse animation is off by default and only turned on for the current level when it
        // is not a dragon level.
        myAnimation.enabled = false;
        var isCurrentLevel = UnlockManager.Instance.MaxLevelUnlocked == ID;
        if (IsUnlocked)
        {
            if (isCurrentLevel)
            {
                bgroundSprite.sprite = themes.currentLevel;
                myAnimation.enabled = !GlobalData.IsDragonLevel(ID);
            }
            else
            {
                bgroundSprite.sprite = themes.unlockedLevel;
            }
        }
        else
        {
            bgroundSprite.sprite = themes.lockedLevel;
        }

        IsInteractable = IsUnlocked;
        bgroundSprite.enabled = !GlobalData.IsDragonLevel(ID);

        // The previous effect is destroyed first, so repeated SetLevel calls don't stack effects.
        if (spawnedEffect != null)
        {
            Destroy(spawnedEffect);
            spawnedEffect = null;
        }

        var spawnObj = default(GameObject);

        if (GlobalData.IsDragonLevel(ID))
        {
            if (GlobalData.IsDragonWitchLevel(ID))
            {
                // Dragon levels show the boss or mini-boss effect until played, then the destroyed
                // variant.
                spawnObj = !IsPlayed ? SpriteLoader.Instance.effects.WitchMapButton
                : SpriteLoader.Instance.effects.bossMapButtonDestroyed;
            }
            else
            {
                spawnObj = !IsPlayed ? SpriteLoader.Instance.effects.DragonMapButton
                    : SpriteLoader.Instance.effects.miniBossMapButtonDestroyed;
            }
        }
        else if (isPower && ID >= UnlockManager.Instance.MaxLevelUnlocked)
        {
            spawnObj = SpriteLoader.Instance.effects.PowerMapButton;
        }

        if (spawnObj != null)
        {
            spawnedEffect = Instantiate(spawnObj);
            spawnedEffect.transform.SetParent(transform, false);
            if (GlobalData.IsDragonLevel(ID))
            {
                // After SetParent the effect is the last child, so this moves it one slot earlier,
                // behind the previous last child; the clamp gives 0 when it is the only child.
                var pos = Mathf.Clamp(spawnedEffect.transform.GetSiblingIndex() - 1, 0, transform.childCount - 1);
                spawnedEffect.transform.SetSiblingIndex(pos);
            }
        }
    }
}
