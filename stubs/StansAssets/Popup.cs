// Stand-in for Stan's Assets Mobile Native popups: nothing is shown; Show logs the popup and answers at once as a person
// dismissing it, with the last button added (the negative one, as the callers add it).
using System;
using System.Collections.Generic;
using UnityEngine;

public class MNPopup
{
    readonly string title;
    readonly string message;
    readonly List<KeyValuePair<string, Action>> actions = new List<KeyValuePair<string, Action>>();

    public MNPopup(string title, string message)
    {
        this.title = title;
        this.message = message;
    }

    public void AddAction(string title, Action callback)
    {
        actions.Add(new KeyValuePair<string, Action>(title, callback));
    }

    public void Show()
    {
        var buttons = new List<string>();
        foreach (var a in actions) buttons.Add(a.Key);
        Debug.Log("[Popup] " + title + ": " + message + " [" + string.Join(" | ", buttons) + "]");
        if (actions.Count == 0) return;
        KeyValuePair<string, Action> dismiss = actions[actions.Count - 1];
        Debug.Log("[Popup] answered: " + dismiss.Key);
        dismiss.Value?.Invoke();
    }
}
