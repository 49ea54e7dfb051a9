namespace Assets.Project.Scripts.Model.GameModel
{
    public enum GameState
    {
        DefaultState,
        GameState,
        Pause,
        GameOver
    }
}
