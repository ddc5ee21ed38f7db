/*
 * Base class for damage dealers on 2D collisions, holding a damage amount and a mask of layers
 * that CheckLayer rejects.
 */
using UnityEngine;

namespace tormenex.WeaponSystem2D
{
    public abstract class Damager : MonoBehaviour
    {
        public LayerMask ignoreLayers;
        public int damage = 5;

        public abstract void DoDamage(Collision2D collision2D);

        protected bool CheckLayer(int layer)
        {
            return ((1 << layer) & ignoreLayers) == 0;
        }
    }
}
