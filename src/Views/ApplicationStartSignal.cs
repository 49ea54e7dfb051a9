/*
 * Marker signals with no payload for application start, new session, focus regained, quit and the
 * Android back button.
 */
using strange.extensions.signal.impl;

namespace Assets.Project.Scripts.Views
{
    public sealed class ApplicationStartSignal : Signal { }
    public sealed class NewSessionSignal : Signal { }
    public sealed class ApplicationGetFocusedSignal : Signal { }
    public sealed class ApplicationQuitSignal : Signal { }
    public sealed class AndroidEscapeButtonPressedSignal : Signal { }

}
