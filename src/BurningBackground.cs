/*
 * Runs a scrolling background. view instantiates one of two prefabs depending on the game state
 * and records its root. Update slides two sprites' lower-left pixels horizontally each frame.
 * Pause and Resume stop and restart the attached audio when background music is on. Start plays
 * that audio once if the BGM setting is 1.
 */
using UnityEngine;

public class BurningBackground : MonoBehaviour {

    public static BurningBackground Instance = null;

    public Sprite speedSprite1;
    public Sprite speedSprite2;

    /// <summary>
    /// Scroll speeds are in pixels per second and are multiplied by Time.deltaTime each frame.
    /// </summary>
    public float _bgSpeed1 = 700;
    public float _bgSpeed2 = 700;

    public AudioSource audioBack = null;

    public GameObject parent;

    /// <summary>
    /// Game 1 (GAME_01) loads Burning_Back, and every other state loads the vertical prefab. The
    /// prefab is instantiated only while Instance is null.
    /// </summary>
    public static void view(bool isflag)
    {
        if (isflag)
        {
            if (Instance == null)
            {
                GameObject obj;
                if (MHMain.Instance.GAME_STATE != Constant.GAME_01)
                {
                    obj = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Game02/Burning_Back_Vertical"));
                }
                else
                {
                    obj = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Burning_Back"));
                }

                Instance = obj.transform.Find("script").GetComponent<BurningBackground>();
                Instance.parent = obj;
            }
        }
        else
        {
            if (Instance != null)
            {
                // Destroying the root also removes this component, because it lives on the child
                // named script.
                Destroy(Instance.parent);
            }
        }
    }


    void Start()
    {

        audioBack = gameObject.GetComponent<AudioSource>();

        if(GameData.Instance.SoundBGM == 1 && audioBack != null)
        {
            audio.Play();
        }
        
    }

    void Update()
    {
        // At 700 and a 1/60 s frame, this moves the lower-left pixel about 11.7 pixels to the
        // right.
        float scroll1 = Time.deltaTime * _bgSpeed1;

        Vector2 lowerLeft1 = speedSprite1.lowerLeftPixel;
        
        float scroll2 = Time.deltaTime * _bgSpeed2;

        Vector2 lowerLeft2 = speedSprite2.lowerLeftPixel;
        
        speedSprite1.SetLowerLeftPixel(new Vector2(lowerLeft1.x + scroll1, lowerLeft1.y));
        speedSprite2.SetLowerLeftPixel(new Vector2(lowerLeft2.x + scroll2, lowerLeft2.y));
    }

    public void Pause(){
        if(GameData.Instance.SoundBGM == 1 && audio != null)
        {
            audio.Stop();
        }
    }

    public void Resume(){
        if(GameData.Instance.SoundBGM == 1 && audio != null)
        {
            audio.Play();
        }
    }


}
