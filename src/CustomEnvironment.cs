/*
 * Holds the selected environment in the static _type and a 5-by-9 table of motorcycle
 * coefficients. Rows are environments and columns are motorcycle indices, so both lookups need
 * _type and the index in range.
 */
using UnityEngine;

public class CustomEnvironment : MonoBehaviour {

	public const int TOTAL_TYPES = 5;
	
	public const int ENVIRONMENT_A = 0; //Night
	public const int ENVIRONMENT_B = 1;
	public const int ENVIRONMENT_C = 2;
	public const int ENVIRONMENT_D = 3;
	public const int ENVIRONMENT_E = 4;
	
	public static int _type;

    private static float[,] _motorcycleEfficiencyCoefficients
    = new float[,]
	{
		{
			1, 1, 1, 1, 1, 0.8f, 0.8f, 0.6f, 0.6f
		},{
			1, 1, 1, 1, 1, 1, 1, 0.6f, 0.6f
		},{
			1, 1, 1, 1, 1, 0.8f, 0.8f, 1, 1
		},{
			1, 1, 1, 1, 1, 0.8f, 0.8f, 1, 1
		},{
			1, 1, 1, 1, 1, 0.8f, 0.8f, 1, 1
		}
	};
	
    public static float getMotoCoefficient(int motoIndex)
    {
        return _motorcycleEfficiencyCoefficients[_type, motoIndex];
    }

    public static bool getMotoAvailableInEnvironment(int motoIndex)
    {
		// Any coefficient below 1 makes the motorcycle unavailable; for example, environment 0
		// with motorcycle 5 reads 0.8 and gives false.
		if(getMotoCoefficient(motoIndex) < 1)
		{
			return false;
		}else{
			return true;
		}
    }
}
