using UnityEngine;

namespace Minevo.Character
{
    /// <summary>
    /// Marks the trigger area where a falling raindrop starts its wobble (see RainDropCollision).
    /// </summary>
    public class RainDropAnimationTrigger : MonoBehaviour
    {
    }
}
