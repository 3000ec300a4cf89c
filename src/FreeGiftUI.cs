/*
 * Runs a pick-one gift screen. Show resets every box, plays the panel tween, then spawns the boxes
 * one by one and makes them clickable. A chosen box locks all boxes, and its animation later calls
 * GiveReward, which passes the index to localGiftUI. When that reports the award, the other boxes
 * reveal their rewards and the panel closes three seconds later.
 */
using DG.Tweening;
using Welrinor;
using MyGift;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class FreeGiftUI : MonoBehaviour
{
    [SerializeField]
    private LocalGiftUI localGiftUI;
    [SerializeField]
    private PlaneTweener tween;
    [SerializeField]
    private List<GiftBox> giftBoxes;
    [SerializeField]
    private Button closeButton;

    private bool isOpen;

    public void Show()
    {
        isOpen = true;
        // Resetting before activation hides all boxes and re-enables the close button, so a
        // reopened screen starts empty.
        CleanState();
        gameObject.SetActive(true);
        tween.Show(() =>
        {
            StartCoroutine(ISpawnGiftBox());
        });
    }

    private void OnDisable()
    {
        StopAllCoroutines();
    }

    public void Close()
    {
        OnDisable();
        CleanState();
        tween.CloseDisable();
    }

    public void OnSelectReward()
    {
        giftBoxes.ForEach(x =>
        {
            x.SetInteractable(false);
        });
    }


    public void GiveReward(int rewardIndex, Vector3 position)
    {
        closeButton.interactable = false;
        localGiftUI.GiveSelectedGift(rewardIndex, position, MyGiftAwarded);
    }

    private void CleanState()
    {
        giftBoxes.ForEach(x => x.Reset());
        closeButton.interactable = true;
    }

    private void MyGiftAwarded()
    {
        //This check is placed to prevent the gift close after the current scene is changed
        //due to level win or some other scenario
        if (this == null || !gameObject.activeInHierarchy)
            return;

        StartCoroutine(IClose());
    }

    private IEnumerator ISpawnGiftBox()
    {
        yield return new WaitForSeconds(0.05f);
        // Box i gets localGiftUI.Rewards[i], so Rewards must hold at least as many entries as
        // giftBoxes.
        for (int i = 0; i < giftBoxes.Count; i++)
        {
            giftBoxes[i].Spawn();
            giftBoxes[i].SetReward(i, localGiftUI.Rewards[i]);
            yield return new WaitForSeconds(0.2f);
        }
        giftBoxes.ForEach(x => x.SetInteractable(true));
    }

    private IEnumerator IClose()
    {
        giftBoxes.ForEach(x =>
        {
            x.ShowUncollectedReward();
        });

        yield return new WaitForSeconds(3);
        // The panel closes here only if isOpen, which Show sets.
        if (!isOpen)
        {
            yield return null;
        }
        else
        {
            Close();
        }

    }
}
