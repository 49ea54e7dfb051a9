namespace Assets.Project.Scripts.Model.ServicesModel
{
    public interface IServicesModel
    {
        ServicesModelScriptableData ScriptableData { get; }
    }
}
