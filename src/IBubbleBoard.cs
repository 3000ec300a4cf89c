/*
 * Base bubble board component whose virtual methods do nothing or return false, null or 0; a
 * concrete board overrides them, and a board that does not override them hands callers these
 * defaults.
 */
using System.Collections.Generic;
using UnityEngine;

public class IBubbleBoard : MonoBehaviour
{
    public virtual bool isDoneLoading()
    {
        return false;
    }

    public virtual MapData getMapData()
    {
        return null;
    }

    public virtual List<Bubble> getBubbleList()
    {
        return null;
    }

    public virtual void InitBubbleBoard()
    {

    }

    public virtual void increaseBubbleType()
    {

    }

    public virtual void AddFlyingBubble(Bubble b)
    {

    }

    public virtual int GetRandomColor()
    {
        return 0;
    }

    public virtual void DropEveryThing()
    {
    }

    public virtual bool MeetAnyBubble(Vector3 pos)
    {
        return false;
    }
}
