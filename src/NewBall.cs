/*
 * Serializable pair of a level number and a bubble type, so entries can be edited in the
 * Inspector.
 */
using UnityEngine;

[System.Serializable]
public class NewBall
{
    public int Level;
    public BubbleType bubbleType;

    public NewBall()
    {

    }

    public NewBall(int level, BubbleType bubble)
    {
        this.Level = level;
        this.bubbleType = bubble;
    }
}
