// A plain stand-in for the UI library's slider (a gauge here), written for this project.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public float sliderValue = 1f;
}
