using UnityEngine;

public class MiniUtils : MonoBehaviour
{
	void Start ()
	{

	}

	void Update ()
	{

	}

	/// <summary>
	/// Range order does not matter. For ints, Unity's Random.Range excludes the larger bound, so
	/// (3, 1) returns 1 or 2.
	/// </summary>
	public static int MY_RandSpace(int start, int end)
	{
		return Random.Range(Mathf.Min(start, end), Mathf.Max(start, end));
	
	}

	public static float MY_RandSpace(float start, float end)
	{
		return Random.Range(Mathf.Min(start, end), Mathf.Max(start, end));
	
	}
	
	/// <summary>
	/// Same result as MY_RandSpace: the upper bound stays exclusive.
	/// </summary>
	public static int MY_RandSpace_1(int start, int end)
	{
		return Random.Range(Mathf.Min(start, end), Mathf.Max(start, end));	// end + 1 이 overs가 나는  버그가 있어서. 역시 기존 엔진에서는 유니티 버그도 리얼 클레스로 잡을수 없는 문제가 있어서 염려
	
	}
}
