// Stand-in piece for the device orientation the table games read: no device here, so it is
// Unknown (the games then keep the orientation the player chose).
namespace UnityEngine
{
    public static partial class Input
    {
        public static DeviceOrientation deviceOrientation => DeviceOrientation.Unknown;
    }
}
