// Plain stand-ins for the UI library's sprite widgets (UISprite, UISlicedSprite), written for this project.
using UnityEngine;

public class UISprite : MonoBehaviour
{
}

public class UISlicedSprite : UISprite
{
}
