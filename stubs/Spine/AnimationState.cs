// Stand-in for the Spine runtime (Spine): an animation state that holds what each track was asked to play; nothing is
// drawn.
using System.Collections.Generic;
using Spine.Unity;

namespace Spine
{
    public class AnimationState
    {
        internal readonly SkeletonAnimation owner;
        readonly Dictionary<int, KeyValuePair<string, bool>> tracks = new Dictionary<int, KeyValuePair<string, bool>>();

        internal AnimationState(SkeletonAnimation owner)
        {
            this.owner = owner;
            if (!string.IsNullOrEmpty(owner.startingAnimation)) tracks[0] = new KeyValuePair<string, bool>(owner.startingAnimation, owner.loop);
        }

        /// <summary>Plays the animation on the track from now on, looping or not; a finished animation stays on its track.</summary>
        public void SetAnimation(int trackIndex, string animationName, bool loop)
        {
            tracks[trackIndex] = new KeyValuePair<string, bool>(animationName, loop);
            if (trackIndex == 0) owner.startingAnimation = animationName;
        }

        internal string Current(int trackIndex)
        {
            KeyValuePair<string, bool> entry;
            return tracks.TryGetValue(trackIndex, out entry) ? entry.Key : null;
        }
    }
}
