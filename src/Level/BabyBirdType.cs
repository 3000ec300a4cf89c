/// <summary>
/// What a freed baby bird does: lands by the shooter, flies away, or attacks the dragon.
/// </summary>
public enum BabyBirdType
{
    Landing_Bird,
    Fly_Away_Bird,
    Attacking_Bird
}

/// <summary>
/// The way an actor faces.
/// </summary>
public enum FaceDirection
{
    LEFT,
    RIGHT
}
