/*
 * Reports whether any collider in the first set has world bounds overlapping any in the second; an
 * empty set gives false.
 */
using UnityEngine;

public class IntersectionTest : MonoBehaviour {

    public static bool testTwoObjects(Collider[] collidersA, Collider[] collidersB)
    {
       for (int a=0;a<collidersA.Length;a++) {

            for (int b=0;b<collidersB.Length;b++) {

                if (collidersA[a].bounds.Intersects(collidersB[b].bounds)) {

                    return true;
                }
            }
       }

       return false;
    }
	
}
