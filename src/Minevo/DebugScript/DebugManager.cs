namespace Minevo.DebugScript
{
    public static class DebugManager
    {
        // While true, obstacles deal no damage to the players (PlayerCollision).
        public static bool invincible = false;
    }
}
