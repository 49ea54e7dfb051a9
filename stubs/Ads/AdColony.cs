// Stand-in for the AdColony SDK's zone type enum; the game uses it as a type only.
public enum ADCVideoZoneType
{
    V4VC
}
