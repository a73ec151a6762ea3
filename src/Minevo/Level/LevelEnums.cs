/*
 * Index enums for lantern animations and skins, and the objects a level socket can hold.
 */
namespace Minevo.Level
{
    public enum LanternAnimIndex
    {
        Off = 0,
        TurnOn = 1,
        TurnOff = 2,
        Flash = 3,
    }

    public enum LanternSkinIndex
    {
        Black = 0,
        Orange = 1,
        Pink = 2,
        Red = 3,
        Yellow = 4,
    }

    public enum SocketObjectIndex
    {
        Fire = 0,
        RainDrop = 1,
        RainbowRing = 2,
        /// <summary>
        /// Empty takes the next value, 3, after the three object kinds.
        /// </summary>
        Empty,
    }
}
