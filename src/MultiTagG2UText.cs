/*
 * Builds a localized label by joining the strings for several row names, with optional newlines
 * and fixed prefix and suffix text. It rebuilds the label whenever TextStrings reports a language
 * change.
 */
using Google2u;
using Welrinor;
using UnityEngine;
[ExecuteInEditMode]
public class MultiTagG2UText : WelrinorText
{
    [SerializeField]
    private string[] rowIds;
    [SerializeField]
    private bool addNewLine;
    private bool hasSet;
    [SerializeField]
    private bool autoSetText = true;
    [SerializeField]
    private string prepend = string.Empty;
    [SerializeField]
    private string append = string.Empty;


    void Awake()
    {
        base.Awake();
        TextStrings.LanguageChanged += Refresh;
        // Refresh itself goes through Set, so hasSet is true after the first refresh as well as
        // after an outside Set.
        if (!hasSet)
            Refresh();
    }

    private void OnDestroy()
    {
        TextStrings.LanguageChanged -= Refresh;
    }

    /// <summary>
    /// Hides the base Set; calls made through a WelrinorText reference skip this and leave hasSet
    /// unchanged.
    /// </summary>
    public new void Set(string value)
    {
        hasSet = true;
        base.Set(value);
    }

    public void Refresh()
    {
        if (autoSetText)
        {
            var text = string.Empty;
            for (int index = 0; index < rowIds.Length; index++)
            {
                text += TextStrings.Get(getRowId(rowIds[index]));
                // The separator goes only between entries: rows A and B with addNewLine give A's
                // text, a newline, then B's text.
                if (index < rowIds.Length - 1)
                    text += addNewLine ? "\n" : string.Empty;
            }
            Set(prepend + text + append);
        }
    }

    public Localization.rowIds getRowId(string rID)
    {
        // Linear search: a name's position in rowNames is taken as its enum value.
        for (int index = 0; index < Localization.Instance.rowNames.Length; index++)
        {
            if (rID == Localization.Instance.rowNames[index])
            {
                return (Localization.rowIds)(index);
            }
        }
        // An unknown name is logged with the object's path and falls back to HEADER_CODE.
        WelrinorLog.Error("Invalid text Row Id :" + rID + " on " + WelrinorStringLib.GetPath(transform, true));
        return Localization.rowIds.HEADER_CODE;
    }
}
