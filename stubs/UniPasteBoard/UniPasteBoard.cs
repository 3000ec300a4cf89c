// Stand-in for UniPasteBoard (the device clipboard): the copied text is kept in memory and logged.
using UnityEngine;

public static class UniPasteBoard
{
    static string text = "";

    public static void SetClipBoardString(string value)
    {
        text = value ?? "";
        Debug.Log("[PasteBoard] copied: " + text);
    }

    public static string GetClipBoardString()
    {
        return text;
    }
}
