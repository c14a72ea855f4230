namespace Obrivel
{
    using UnityEngine;

    /// <summary>
    /// The game's visual effects: each play is a copy of the effect's prefab.
    /// </summary>
    public class VisualEffectSingleton : Singleton<VisualEffectSingleton>
    {
        /// <summary>
        /// A copy of the prefab at inPos turned by inEuler, its renderers at inSortOrder; with inAutoDestroy it goes
        /// once its particles have played.
        /// </summary>
        public GameObject Play(GameObject inPrefab, Vector3 inPos, Vector3 inEuler, bool inAutoDestroy, int inSortOrder)
        {
            GameObject effect = Object.Instantiate(inPrefab, inPos, Quaternion.Euler(inEuler));
            foreach (Renderer renderer in effect.GetComponentsInChildren<Renderer>(true))
                renderer.sortingOrder = inSortOrder;
            if (inAutoDestroy)
            {
                ParticleSystem particle = effect.GetComponentInChildren<ParticleSystem>(true);
                Object.Destroy(effect, particle == null ? 0.1f : particle.main.duration);
            }
            return effect;
        }
    }
}
