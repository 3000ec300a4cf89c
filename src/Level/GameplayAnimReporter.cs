using System;
using System.Collections.Generic;
using Welrinor;

/// <summary>
/// Tells every actor on the level's stage what happens in the game.
/// </summary>
public class GameplayAnimReporter : WelrinorSingletonScene<GameplayAnimReporter>
{
    /// <summary>
    /// Shots left at which the actors grow tense.
    /// </summary>
    private const int TENSION_SHOTS = 5;

    private readonly List<IGameplayAnim> actors = new List<IGameplayAnim>();

    public bool IsTension
    {
        get { return GameplayController.HasInstance && GameplayController.Instance.RemainBubbleShoot <= TENSION_SHOTS; }
    }

    public void Add(IGameplayAnim actor)
    {
        if (!actors.Contains(actor))
        {
            actors.Add(actor);
        }
    }

    public void Remove(IGameplayAnim actor)
    {
        actors.Remove(actor);
    }

    /// <summary>
    /// A rescued bird has landed; it is the final one once no shot is left.
    /// </summary>
    public void BirdLanded()
    {
        bool final = GameplayController.HasInstance && GameplayController.Instance.RemainBubbleShoot == 0;
        Report(actor => actor.BirdLanded(final));
    }

    public void Report(Action<IGameplayAnim> happened)
    {
        foreach (IGameplayAnim actor in actors.ToArray())
        {
            happened(actor);
        }
    }
}
