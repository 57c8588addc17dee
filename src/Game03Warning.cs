/*
 * Removes this warning's parent object once more than five seconds have passed since it appeared.
 */
using UnityEngine;

public class Game03Warning : MonoBehaviour
{
    public GameObject parent;

    private float currTime;

    void Start()
    {
    
    }

    void Update()
    {
        currTime += Time.deltaTime;
        
        if(currTime > 5.0f)
        {
            currTime = 0;
            Destroy(transform.parent.gameObject);
        }
    }
}
