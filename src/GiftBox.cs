/*
 * Drives one selectable gift box. SetReward stores its index and fills in the icon and quantity. A
 * click starts the reveal animation and locks all boxes through FreeGiftUI. Animation events then
 * grant the reward or show an unpicked one. collected marks the picked box, so the later reveal of
 * the remaining boxes skips it.
 */
using MyGift;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Welrinor;
using DG.Tweening;
public class GiftBox : MonoBehaviour
{
    [SerializeField]
    private FreeGiftUI freeGiftUI;
    [SerializeField]
    private Animator animController;
    [SerializeField]
    private GameObject rewardObj;
    [SerializeField]
    private Image rewardImage;
    [SerializeField]
    private TextMeshProUGUI rewardQuantityText;
    [SerializeField]
    private Button button;

    private bool collected;
    private int myRewardIndex = -1;
    public int MyRewardIndex {
        get {
            return myRewardIndex;
        }
    }

    public void Spawn()
    {
        gameObject.SetActive(true);
    }

    public void SetInteractable(bool value)
    {
        button.interactable = value;
    }

    public void ShowUncollectedReward()
    {
        if (collected)
            return;

        animController.SetBool("reveal_without_flash", true);
    }

    public void Reset()
    {
        this.gameObject.SetActive(false);
        this.transform.localEulerAngles = Vector3.zero;
        collected = false;
        // -1 marks a box with no reward assigned.
        myRewardIndex = -1;
    }

    public void SetReward(int index,  GiftManager.GiftReward giftReward)
    {
        myRewardIndex = index;
        // A quantity of 1 shows no number, so only larger stacks such as 5 display text.
        rewardQuantityText.text = giftReward.quantity == 1 ? string.Empty : giftReward.quantity.ToString();
        rewardImage.sprite = GiftManager.Instance.GetGiftIcon(giftReward.type);
        // The reward art stays hidden until the reveal animation fires
        // AnimEvent_ShowUncollectedReward.
        rewardObj.SetActive(false);
    }

    public void OnCollectReward()
    {
        animController.SetBool("reveal", true);
        freeGiftUI.OnSelectReward();
    }


    #region AnimationHandlers
    /// <summary>
    /// Called from the reveal animation; collected is set here so ShowUncollectedReward skips this
    /// box.
    /// </summary>
    private void AnimEvent_GiveSelectedReward()
    {
        freeGiftUI.GiveReward(this.MyRewardIndex, this.transform.position);
        animController.SetBool("reveal", false);
        collected = true;
    }

    private void AnimEvent_ShowUncollectedReward()
    {
        rewardObj.SetActive(true);
    }


    #endregion

}
