/*
 * Draws editor gizmos for every solar-system body while this object is selected: a red box for
 * each body's system render bounds and a yellow box for its own bounds. It takes the Planets
 * instance in Start, so nothing is drawn before play mode has started.
 */
using UnityEngine;

namespace Planets
{
    public class PlanetsDebugRendering : MonoBehaviour
    {
        private Planets mPlanets;

        private void Start()
        {
            mPlanets = Planets.GetInstance();
        }

        void Update(){}

        private void OnDrawGizmosSelected()
        {
            // Both checks guard the time before Planets.Start has set the instance and filled the
            // dictionary.
            if (mPlanets != null)
            {
                var solarSystem = mPlanets.solarSystemBodiesDictionary;

                if (solarSystem != null)
                {
                    foreach (var pair in solarSystem)
                    {
                        Planet planet = pair.Value;

                        Gizmos.color = Color.red;
                        Gizmos.DrawWireCube(planet.systemRenderBounds.center, planet.systemRenderBounds.size);
                        Gizmos.color = Color.yellow;
                        Gizmos.DrawWireCube(planet.bounds.center, planet.bounds.size);
                    }
                }
            }
        }
    }
}
