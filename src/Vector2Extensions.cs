/*
 * Rotates a 2D vector by the given degrees, turning from +x toward +y; for example, (1, 0) rotated
 * by 90 gives (0, 1).
 */
using UnityEngine;

public static class Vector2Extensions {

    public static Vector2 Rotate(this Vector2 v, float degrees) {
			
        float sin = Mathf.Sin(degrees * Mathf.Deg2Rad);
        float cos = Mathf.Cos(degrees * Mathf.Deg2Rad);

        var tx = v.x;
        var ty = v.y;

        v.x = (cos * tx) - (sin * ty);
        v.y = (sin * tx) + (cos * ty);

        return v;
    }

}
