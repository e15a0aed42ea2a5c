/*
 * Explosion kinds; the segment builders give every obstacle the Common explosion.
 */
namespace GALDETRO.GamePlay
{
    public enum ExplosionKind
    {
        Common,
        Fire,
        Water
    }
}
