using UnityEngine;

public class UIButtonActionEx : MonoBehaviour
{
    public UIHeroSelect rootUI = null;

	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

    void OnPressHero()
    {
        // The hero is chosen by the parent GameObject's name, so renaming the parent changes the
        // selection.
        rootUI.SelectedHero(this.transform.parent.name);
    }
}
