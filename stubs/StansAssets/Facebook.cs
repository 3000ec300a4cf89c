// Stand-in for Stan's Assets Facebook (SPFacebook): nobody is logged in; a login attempt is logged and answers failed,
// and no app requests or friends arrive.
using System;
using System.Collections.Generic;
using SA.Common.Models;
using UnityEngine;

public class SPFacebook : SA.Common.Pattern.Singleton<SPFacebook>
{
    public static event Action<FB_Result> OnAuthCompleteAction;
    public static event Action<FB_Result> OnFriendsDataRequestCompleteAction;

    /// <summary>App requests received by the logged-in user: none here.</summary>
    public List<FB_AppRequest> AppRequests { get; } = new List<FB_AppRequest>();

    /// <summary>The logged-in user, null while nobody is logged in.</summary>
    public FB_UserInfo userInfo { get; private set; }

    /// <summary>The user's friends by id, null until loaded after a login.</summary>
    public Dictionary<string, FB_UserInfo> friends { get; private set; }

    public bool IsLoggedIn { get { return userInfo != null; } }

    /// <summary>Answers at once through OnAuthCompleteAction: failed, not logged in.</summary>
    public void Login()
    {
        Debug.Log("[Facebook] login asked: failed, not logged in");
        OnAuthCompleteAction?.Invoke(new FB_Result(false, "Facebook is not available"));
    }

    /// <summary>Prints the request; nothing is sent.</summary>
    public void SendAppRequest(string message, string[] to)
    {
        Debug.Log("[Facebook] app request to " + to.Length + " friends: " + message);
    }
}

public class FB_Result : Result
{
    public FB_Result(bool succeeded, string error) : base(succeeded) { Error = error; }

    public string Error { get; private set; }
}

public class FB_UserInfo
{
    public string Id { get; set; }
    public string Name { get; set; }
}

public enum FB_RequestActionType
{
    Send,
    AskFor
}

/// <summary>The object that an app request sends or asks for.</summary>
public class FB_Object
{
    public string Id { get; set; }
}

public class FB_AppRequest
{
    public string FromId { get; set; }
    public string FromName { get; set; }
    public FB_RequestActionType ActionType { get; set; }
    public FB_Object Object { get; set; }
}
