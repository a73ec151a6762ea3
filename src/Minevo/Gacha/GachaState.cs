/*
 * Gacha screen states: None, Standby and Result.
 */
namespace Minevo.Gacha
{
    public enum GachaState
    {
        None = 0,
        Standby = 1,
        Result = 2,
    }
}
