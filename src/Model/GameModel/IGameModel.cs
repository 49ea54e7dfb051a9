namespace Assets.Project.Scripts.Model.GameModel
{
    public interface IGameModel
    {
        GameModelScriptableData ScriptableData { get; }
        DynamicData DynamicData { get; }
    }
}
