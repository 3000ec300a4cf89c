using System;
using System.Collections.Generic;
using Welrinor;

/// <summary>
/// The player's friends on the map, from the game server. Nothing fills the list, so no friend is
/// ever listed.
/// </summary>
public class MogasFriendsMap : WelrinorSingletonScene<MogasFriendsMap>
{
    public MogasLBFriendUI friendPrefab;

    /// <summary>
    /// Raised when the server sends friends; nothing raises it.
    /// </summary>
    public static Action FriendsUpdated = () => { };

    private readonly List<MogasFriend> friends = new List<MogasFriend>();

    public List<MogasFriend> GetMapFriends(int level)
    {
        return friends.FindAll(f => f.level == level);
    }

    public MogasLBFriendUI GetNewFriend()
    {
        return Instantiate(friendPrefab);
    }
}

/// <summary>
/// A friend as the server lists them: their name and the level they reached.
/// </summary>
[Serializable]
public class MogasFriend
{
    public string name;
    public int level;
}
