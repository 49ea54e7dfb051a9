/*
 * Parameterless signal MainContext dispatches once after its bindings exist, running
 * StartApplicationCommand.
 */
using strange.extensions.signal.impl;

namespace Assets.Project.Scripts.Root
{
    public class StartSignal : Signal { }
}
