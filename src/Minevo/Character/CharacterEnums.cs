/*
 * Index enums for character animations and skins: fire birth and fire clips, five fire colours,
 * player body clips, and the player states from Title through Result.
 */
namespace Minevo.Character
{
    public enum FireAnimIndex
    {
        Birth = 0,
        Fire = 1,
    }

    public enum FireSkinIndex
    {
        Black = 0,
        Orange = 1,
        Pink = 2,
        Red = 3,
        Yellow = 4,
    }

    public enum PlayerBodyAnimIndex
    {
        Idle = 0,
        Death = 1,
        Jump = 2,
    }

    public enum PlayerStateIndex
    {
        Title = 0,
        Standby = 1,
        Idle = 2,
        Jump = 3,
        Death = 4,
        Result = 5,
    }
}
