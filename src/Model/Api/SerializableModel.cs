/*
 * Base for models that lazily load their ScriptableObject asset from a Resources folder, using the
 * asset type's name as the path, so the asset file must carry that name.
 */
using UnityEngine;

namespace Assets.Project.Scripts.Model.Api
{
    public abstract class SerializableModel<T> where T : ScriptableObject
    {
        private const string ParentFolderPath = "Assets\\Project";
        private const string ParentFolderName = "Resources";
        private const string PrefabDataPath = ParentFolderPath + "\\" + ParentFolderName + "\\";
        private const string assetExt = ".asset";

        private T scriptableData;

        protected SerializableModel()
        {

        }

        protected T ScriptableData
        {
            get
            {
                // A null result from Load leaves the field null, so each later access retries the
                // load.
                if (scriptableData == null)
                {
                    Init();
                }
                return scriptableData;
            }
        }

        public void Init()
        {
            string modelName = typeof(T).Name;

            string fileName = modelName + assetExt;
            string resourcePath = modelName;
            scriptableData = UnityEngine.Resources.Load<T>(resourcePath);
        }
    }
}
