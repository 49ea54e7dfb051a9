/*
 * Strange ContextView placed in the scene; on Start it builds MainContext and starts it, which
 * sets up all bindings.
 */
using Assets.Project.Scripts.Model.PrefabData;
using strange.extensions.context.impl;
using UnityEngine;

namespace Assets.Project.Scripts.Root
{
    public class CompositionRoot : ContextView
    {
        public PrefabData TestLinkData;

        private void Start()
        {
            var context = new MainContext(this, false);
            context.Start();
        }
    }
}
