// A plain stand-in for the UI library's checkbox, written for this project.
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
}
