/*
 * Scrolls road planes toward the camera and recycles them in a ring, and offers static helpers
 * that map between lanes 1 to 3 and x positions -3, 0 and 3. Each customUpdate moves every plane
 * by -speed·deltaTime along z. Once the second top plane reaches the motorcycle's start z, the
 * front plane moves to the array's end and is pushed forward. Bottom planes follow the same path
 * unless _isMainMenu is set, and are then indexed alongside the top planes.
 */
using UnityEngine;

public class CustomTerrain : MonoBehaviour {

	public const int LANE_01 = 1;
	public const int LANE_02 = 2;
	public const int LANE_03 = 3;
	
	public const float OFFROAD_BEGIN_X = 5.0f;
	
	public GameObject[] _topPlanes;
	public GameObject[] _bottomPlanes;
	public UnityEngine.Texture[] _terrainTextures;
    public UnityEngine.Material _simpleRoadMaterial;
    public bool _isMainMenu = false;

    private GameObject firstBottomPlane;



	public void customUpdate(float deltaTime,float motorcycleSpeed)
    {
        foreach (GameObject _topPlane in _topPlanes)
        {
			_topPlane.transform.Translate(0.0f,0.0f,-motorcycleSpeed * deltaTime);
        }

        if (!_isMainMenu)
        {
            foreach (GameObject _bottomPlane in _bottomPlanes)
            {
                _bottomPlane.transform.Translate(0.0f, 0.0f, -motorcycleSpeed * deltaTime);
            }
        }

        // Testing index 1 requires at least two top planes; when this fires, the front plane has
        // fully passed the rider.
        if (_topPlanes[1].transform.position.z <= Motorcycle.INITIAL_POSITION.z)
        {
            GameObject _firstTopPlane = _topPlanes[0];
            if (!_isMainMenu)
            {
                firstBottomPlane = _bottomPlanes[0];
            }


            // Shifts every entry one slot forward so the array stays ordered front to back, with
            // the old front plane going into the freed last slot.
            for (int a = 0; a < _topPlanes.Length - 1; a++)
            {
                _topPlanes[a] = _topPlanes[a + 1];

                if (!_isMainMenu)
                {
                    _bottomPlanes[a] = _bottomPlanes[a + 1];
                }
            }



            _topPlanes[_topPlanes.Length - 1] = _firstTopPlane;


            if (!_isMainMenu)
            {
                _bottomPlanes[_bottomPlanes.Length - 1] = firstBottomPlane;
            }



            // Each plane is taken to span 30 units, so jumping 30 times the count puts the
            // recycled plane just behind the last one; with 4 planes that is 120 units.
            _firstTopPlane.transform.Translate(0, 0, 30 * _topPlanes.Length);

            if (!_isMainMenu)
            {
                firstBottomPlane.transform.Translate(0, 0, 30 * _bottomPlanes.Length);
            }
        }
	}
    public void setEnvironment()
    {
    	
	}

    /// <summary>
    /// Returns one of the two other lanes with even odds; any input outside 1 to 3 gives lane 1.
    /// </summary>
    public static int getOtherLane(int lane)
    {
        switch (lane)
        {
            case 1:
                if (Random.value >= 0.5f)
                {
                    return 2;
                }
                else
                {
                    return 3;
                }
            case 2:
                if (Random.value >= 0.5f)
                {
                    return 1;
                }
                else
                {
                    return 3;
                }
            case 3:
                if (Random.value >= 0.5f)
                {
                    return 1;
                }
                else
                {
                    return 2;
                }
        }

        return LANE_01;
    }

    /// <summary>
    /// Returns an adjacent lane: the outer lanes always give 2, and the middle lane picks 1 or 3 at
    /// random.
    /// </summary>
    public static int getOtherNearestLane(int lane)
    {
        switch (lane)
        {
            case 1:
                return 2;
            case 2:
                if (Random.value >= 0.5f)
                {
                    return 1;
                }
                else
                {
                    return 3;
                }
            case 3:
                return 2;
        }

        return LANE_01;
    }


    public static float getXPositionByLane(int lane)
    {
        switch (lane)
        {
            case 1:
                return -3;
            case 2:
                return 0.0f;
            case 3:
                return 3;
        }

        return(1);
    }

    public static int getRandomLane()
    {
        // Takes the ceiling of (value·10) mod 3; for example, 0.47 gives 4.7 mod 3 = 1.7, which
        // becomes lane 2.
        return Mathf.CeilToInt(Random.value *10 % 3);
    }
    public static int getRandomLaneInMenu()
    {
        // Gives 2 or 3, keeping menu traffic out of lane 1; for example, 0.47 gives 4.7 mod 2 =
        // 0.7, ceiling 1, then lane 2.
        return Mathf.CeilToInt(Random.value * 10 % 2) + 1;
    }

    public static int getLaneByXPosition(float xPosition)
    {
        // Rounds before matching, so 2.6 maps to lane 3, while 1.2 rounds to 1, matches nothing
        // and falls back to lane 1.
        switch (Mathf.RoundToInt(xPosition))
        {
            case -3:
                return LANE_01;
            case 0:
                return LANE_02;
            case 3:
                return LANE_03;
        }

        return LANE_01;
    }
}
