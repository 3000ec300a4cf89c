// Stand-in for GUI Animator (GEAnim, GUIAnimSystem): a UI animator that holds whether its element was last moved in or
// out; nothing is drawn or moved.
using System;
using UnityEngine;

namespace GUIAnimator
{
    internal class NamespaceHolder { }
}

/// <summary>How a move is started: Code is a move asked for by a script.</summary>
public enum eGUIMove
{
    Code
}

/// <summary>The settings of one move; Time is its length in seconds.</summary>
[Serializable]
public class GEAnimMove
{
    public float Time = 1f;
}

public class GEAnim : MonoBehaviour
{
    public GEAnimMove m_MoveOut = new GEAnimMove();

    /// <summary>True after MoveIn, false after MoveOut: whether the element is on screen.</summary>
    public bool movedIn { get; private set; }

    public void MoveIn() { movedIn = true; }
    public void MoveIn(eGUIMove move) { movedIn = true; }
    public void MoveOut() { movedIn = false; }
}

/// <summary>The scene's animation system; Instance is null when the scene has none.</summary>
public class GUIAnimSystem : MonoBehaviour
{
    static GUIAnimSystem instance;

    public float m_GUISpeed = 1f;

    public static GUIAnimSystem Instance
    {
        get
        {
            if (instance == null) instance = FindObjectOfType<GUIAnimSystem>();
            return instance;
        }
    }
}
