using UnityEngine;
using Welrinor;

/// <summary>
/// The level's bubble sprites, by colour: yellow, pink, green first.
/// </summary>
public class BubbleHolder : WelrinorSingletonSafe<BubbleHolder>
{
    public Sprite[] BubbleSprites;
}
