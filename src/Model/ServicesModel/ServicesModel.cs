/*
 * Exposes the ServicesModelScriptableData asset, loaded lazily by the base class, through
 * IServicesModel as a public read-only property.
 */
using Assets.Project.Scripts.Model.Api;

namespace Assets.Project.Scripts.Model.ServicesModel
{
    public class ServicesModel : SerializableModel<ServicesModelScriptableData>, IServicesModel
    {
        #region Interface Implementation
        public ServicesModelScriptableData ScriptableData
        {
            get { return base.ScriptableData; }
        }
        #endregion Interface Implementation
    }
}
