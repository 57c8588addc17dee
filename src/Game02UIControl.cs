/*
 * Connects Game02 screen input and HUD to Game02Main. Taps or releases become SetPlayerJump calls
 * depending on controlTyep, bPressed records a held touch that fills the player's gauge, and the
 * setters write the burn gauge and score labels.
 */
using UnityEngine;

public class Game02UIControl : MonoBehaviour
{
    public UILabel DiaScore;
    public UILabel TotalScore;
    public UISlider BurnGauge;
    private static Game02UIControl _instance;
    public bool bPressed = false;

    /// <summary>
    /// Returns the scene's instance, creating a GameObject named "script" with this component if
    /// none exists.
    /// </summary>
    public static Game02UIControl Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(Game02UIControl)) as Game02UIControl;
                if (_instance == null)
                {
                    _instance = new GameObject("script", typeof(Game02UIControl)).GetComponent<Game02UIControl>();
                }
            }
            return _instance;
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnClickScreen()
    {
        if (Game02Main.Instance.controlTyep == 0)
        {
            Game02Main.Instance.SetPlayerJump();
        }
    }

    void OnPressScreen()
    {
        bPressed = true;
    }

    /// <summary>
    /// With controlTyep 1 the jump fires on release after a press; in burn mode a release jumps
    /// even without a recorded press.
    /// </summary>
    void OnReleaseScreen()
    {
        if (bPressed || Game02Main.Instance.BurnCheck)
        {
            bPressed = false;
            if (Game02Main.Instance.controlTyep == 1)
            {
                Game02Main.Instance.SetPlayerJump();
            }
        }
    }
    public void SetBurnGauge(int nPoint, int maxPoint)
    {
        // The fill is nPoint/maxPoint; for example, 3 of 10 gives 0.3.
        if (BurnGauge)
        {
            BurnGauge.sliderValue = (1.0f / maxPoint) * nPoint;
        }
    }

    public void SetBurnGauge(float nPoint, int maxPoint)
    {
        if (BurnGauge)
        {
            BurnGauge.sliderValue = (1.0f / maxPoint) * nPoint;
        }
    }

    public void SetDiaScore(int score)
    {
        if(DiaScore != null)
        {
            DiaScore.text = score.ToString();
        }
    }

    public void SetTotalScore(int score)
    {
        TotalScore.text = score.ToString();
    }

    public void ButtonPause()
    {
        if (Game02Main.Instance != null)
        {
            Game02Main.Instance.Pause();
        }
    }

    public void SetResume()
    {
        if (Game02Main.Instance != null)
        {
            Game02Main.Instance.Resume();
        }
    }

}
