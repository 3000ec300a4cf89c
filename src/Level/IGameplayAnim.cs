/// <summary>
/// Something on the level's stage that acts out what happens in the game.
/// </summary>
public interface IGameplayAnim
{
    void GameStarting();
    void Throw();
    void BirdLanded(bool final);
    void GameOver();
    void Continue();
    void WinOver();
    void Normal();
    void Lose();
    void Win();
}
