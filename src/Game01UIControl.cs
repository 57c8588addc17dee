/*
 * Turns touch and tilt input into player commands and shows score and burn gauge values. Instance
 * uses the scene's component or creates one. When tilt is on, Update reads the accelerometer's y
 * after a delay that Game01Player lengthens on wall bounces, and in KeyType 1 asks the player to
 * face right or left. Buttons forward movement, pause and resume to Game01Main and its player.
 */
using UnityEngine;

public class Game01UIControl : MonoBehaviour
{
    public UILabel DiaScore;
    public UILabel TotalScore;
    public UISlider BurnGauge;

    bool bPause = false;

    /// <summary>
    /// Follows GameData.OptionTilt, where 1 means on, at Start or SyncTilt; while it is on, screen
    /// taps do not change direction.
    /// </summary>
    public bool tilt = false;
    public bool tilt_reverse = false;

    public Vector2 position = Vector2.zero;

	float tiltPositiveYAxis = 0.6f;
	float tiltNegativeYAxis = 0.4f;
	/// <summary>
	/// Dead zone for tilt y: OnTiltP raises it by 0.1, and OnTiltM lowers it by 0.1 but not below
	/// 0.1.
	/// </summary>
	float tiltYAxisMinimum = 0.1f;

    const float DEFAULT_DELAY = 0.0f;
    float currTime = 0.0f;
    /// <summary>
    /// Wait before the next tilt read. Each read resets currTime and restores DEFAULT_DELAY, so a
    /// longer delay set by SetDelayTime applies only once.
    /// </summary>
    float delayTime = 0.0f;

    #region Singleton implementation
    private static Game01UIControl _instance;
    public static Game01UIControl Instance
    {
        get
        {
            // Lazy lookup: the component already in the scene is used if there is one; otherwise a
            // new GameObject carrying it is created.
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType(typeof(Game01UIControl)) as Game01UIControl;
                if (_instance == null)
                {
                    _instance = new GameObject("Game01UIControl", typeof(Game01UIControl)).GetComponent<Game01UIControl>();
                }
            }
            return _instance;
        }
    }
    #endregion Singleton implementation


    // Use this for initialization
    void Start()
    {
        DebugMsg.Log("Control Start");

        if (GameData.Instance.OptionTilt == 1)
            tilt = true;
        else
            tilt = false;

        delayTime = DEFAULT_DELAY;
    }

    // Update is called once per frame
    void Update()
    {
        if (tilt)
        {
            currTime += Time.deltaTime;
            if (currTime > delayTime)
            {
                Vector3 data = Input.acceleration;

                float value = 0.0f;
                if (Mathf.Abs(data.y) >= tiltYAxisMinimum)
                {
							// Maps tilt y above the dead zone to about 0 to 1 with the sign
							// flipped. For example, with y = -0.55 and a minimum of 0.1 the value
							// is 0.5, so the hero faces right.
							value = -(data.y - Mathf.Sign(data.y) * tiltYAxisMinimum) / (1.0f - tiltYAxisMinimum);
                }
                // Mapped values between -0.1 and 0.1 are ignored, and tilt only steers in KeyType
                // 1.
                if (value != 0.0f)
                {
                    if (value >= 0.1f)
                    {
                        // tilt right
                        if (Game01Main.instance.KeyType == 1)
                            Game01Main.instance.player.ChangeDir(1);

                    }
                    else if (value <= -0.1f)
                    {
                        // tilt left
                        if (Game01Main.instance.KeyType == 1)
                            Game01Main.instance.player.ChangeDir(0);

                    }
                }

                currTime = 0.0f;
                SetDelayTime(DEFAULT_DELAY);
            }

        }
    }

    public void SetBurnGauge(int nPoint, int maxPoint)
    {
        if (BurnGauge)
        {
            // 1.0f / maxPoint is a float, so integer inputs are not truncated: 30 of 120 gives
            // 0.25.
            BurnGauge.sliderValue = 1.0f / maxPoint * nPoint;
        }
    }

    public void SetBurnGauge(float nPoint, int maxPoint)
    {
       
        if (BurnGauge)
        {
            BurnGauge.sliderValue = 1.0f / maxPoint * nPoint;
        }
    }

    public void SetDiaScore(int score)
    {
        if (DiaScore != null)
        {
            DiaScore.text = score.ToString();
        }
    }

    public void SetTotalScore(int score)
    {
        TotalScore.text = score.ToString();
    }

    /// <summary>
    /// Reports whether Game01Main is running, and false when there is none.
    /// </summary>
    public bool GetState()
    {
        if (Game01Main.instance != null)
        {
            return Game01Main.instance.Operations_Run;
        }
        return false;
    }

    public void SetPause()
    {
        if (Game01Main.instance != null)
        {
            Game01Main.instance.Pause();
        }
    }

    public void SetResume()
    {
        if (Game01Main.instance != null)
        {
            Game01Main.instance.Resume();
        }
    }

    public void OnPressLeft()
    {
        if (Game01Main.instance != null)
        {
            Game01Main.instance.player.MoveLeft(true);
        }
    }

    public void OnReleaseLeft()
    {
        if (Game01Main.instance != null)
        {
            Game01Main.instance.player.MoveLeft(false);
        }
    }

    public void OnPressRight()
    {
        if (Game01Main.instance != null)
        {
            Game01Main.instance.player.MoveRight(true);
        }
    }

    public void OnReleaseRight()
    {
        if (Game01Main.instance != null)
        {
            Game01Main.instance.player.MoveRight(false);
        }
    }

    public void ButtonPause()
    {
        // Pauses the game before the pause menu is shown.
        SetPause();
        GamePauseMenu.view(true);
    }
    
    public void OnPressScreen()
    {
        // Taps change direction only when tilt steering is off and KeyType is 1.
        if (tilt == false)
        {
            if (Game01Main.instance.KeyType == 1)
                Game01Main.instance.player.ChangeDir();
        }
    }

    public void SetDelayTime(float time)
    {
        delayTime = time;
    }

    /// <summary>
    /// Sets delayTime to exactly 0.1, which lasts until the next tilt read resets it.
    /// </summary>
    public void OnDealyPlus()
    {
        SetDelayTime(0.1f);
    }

    /// <summary>
    /// A delay of -0.1 is below any currTime, so the next Update reads tilt at once.
    /// </summary>
    public void OnDealyMinus()
    {
        SetDelayTime(-0.1f);
    }

    public void OnTiltP()
    {
        tiltYAxisMinimum += 0.1f;
    }

    public void OnTiltM()
    {
        tiltYAxisMinimum -= 0.1f;
        if (tiltYAxisMinimum < 0.1f)
            tiltYAxisMinimum = 0.1f;
    }

    public float GetDelay()
    {
        return delayTime;
    }

	public float GetTilt()
	{
		return tiltYAxisMinimum;
	}

	/// <summary>
	/// Re-reads OptionTilt so that tilt steering matches the stored setting without a restart.
	/// </summary>
	public void SyncTilt()
	{
		if (GameData.Instance.OptionTilt == 1)
			tilt = true;
		else
			tilt = false;
	}
}
