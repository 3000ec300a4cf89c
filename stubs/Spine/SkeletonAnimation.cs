// Stand-in for the Spine runtime for Unity (Spine.Unity): a skeleton component that holds the animation asked for, its
// loop and its speed; nothing is drawn.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        /// <summary>The track 0 animation, kept so that a copy of the object starts with it, as the saved one does.</summary>
        [SerializeField] internal string startingAnimation;
        public bool loop;
        public float timeScale = 1f;
        Spine.AnimationState animationState;

        public Spine.AnimationState state
        {
            get
            {
                if (animationState == null || !ReferenceEquals(animationState.owner, this)) animationState = new Spine.AnimationState(this);
                return animationState;
            }
        }

        /// <summary>The animation on track 0; setting a different one plays it there with the current loop.</summary>
        public string AnimationName
        {
            get { return state.Current(0); }
            set
            {
                if (value == AnimationName) return;
                state.SetAnimation(0, value, loop);
            }
        }
    }
}
