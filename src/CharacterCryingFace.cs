/*
 * On each enable, sets the Image sprite to the crying icon for the currently selected level
 * character.
 */
using Welrinor;
using UnityEngine;
using UnityEngine.UI;

public class CharacterCryingFace : MonoBehaviour
{
    void OnEnable()
    {
        GetComponent<Image>().sprite = SpriteLoader.Instance.GetCharacterCryingIcon(LevelCharacterManager.Instance.selectedCharacter.me);
    }
}
