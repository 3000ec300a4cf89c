using UnityEngine;

/// <summary>
/// A friend's marker on the map, with their name.
/// </summary>
public class MogasLBFriendUI : MonoBehaviour
{
    public WelrinorText nameText;

    public void Initialize(MogasFriend friend)
    {
        nameText.Set(friend.name);
    }
}
