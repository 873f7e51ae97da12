// Stand-in for the Standard Assets head bob, written from its callers: the camera sways around its
// resting place as the player moves.
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class CurveControlledBob
    {
        public float horizontalBobRange = 0.1f;
        public float verticalBobRange = 0.1f;
        Vector3 origin;
        float interval;
        float cycle;

        /// <summary>Remembers the camera's resting local position and the length of one bob.</summary>
        public void Setup(Camera camera, float bobBaseInterval)
        {
            origin = camera.transform.localPosition;
            interval = bobBaseInterval;
        }

        /// <summary>The resting position plus a sway; one full sway passes each time speed × time reaches the interval.</summary>
        public Vector3 DoHeadBob(float speed)
        {
            cycle = (cycle + speed * Time.deltaTime / interval) % 1;
            float angle = cycle * 2 * Mathf.PI;
            return origin + new Vector3(Mathf.Sin(angle) * horizontalBobRange, Mathf.Sin(2 * angle) * verticalBobRange, 0);
        }
    }
}
