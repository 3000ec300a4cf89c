/*
 * Inspector data for a bird object: its theme, facing and fly-away flag.
 */
using UnityEngine;
using Welrinor;
using Spine.Unity;

public class BabyBirdItem : MonoBehaviour
{
	public RescueBirdTheme me;
	public FaceDirection faceFlyDirection;
	public bool flyAwayBird;
}
