using UnityEngine;

namespace Syrotix.Essentials.Enemies
{
    /// <summary>
    /// Basic Enemy
    /// </summary>
    public class SimpleEnemy : SyrotixEnemy
    {

    }
}
