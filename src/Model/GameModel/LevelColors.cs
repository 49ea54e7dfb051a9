namespace Assets.Project.Scripts.Model.GameModel
{
    /// <summary>
    /// Index of a colour set in GameModelScriptableData.LevelColors.
    /// </summary>
    public enum LevelColors
    {
        Blue,
        Green,
        Red
    }
}
