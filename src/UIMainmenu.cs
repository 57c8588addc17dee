/*
 * Runs the main menu panel. view(true) loads the MainMenu prefab once and keeps the UIMainmenu on
 * its Script child in the static Instance. Update polls GameData every frame and rewrites the
 * diamond and coin labels and the hero sprites only when a stored value has changed. Buttons that
 * open sub-screens set useBackbtn to false so Escape does nothing here. UIMission and UIOption
 * turn it back on when they close, directly or through ShowMainMenu. Game buttons also stop the
 * music and hide the whole menu.
 */
using UnityEngine; 

public class UIMainmenu : MonoBehaviour
{
	public static UIMainmenu Instance = null;

	public GameObject parent;
	public UILabel txtDia;
	public UILabel txtStarBall;
    public PackedSprite head;
    public PackedSprite body;
    public GameObject fire;
	
	int nDiaCount;
	int nStarBallCount;
	int currHeroIdx = -1;
	
	public GameObject btn_Naver;		// naver logo icon

	// 넘버로그인
	public GameObject	imgNaverLogin;
	public GameObject	imgNaverLogout;
	public GameObject	objNaveDesc;
	
    public GameObject	imgFreeKr;
    public GameObject	imgFreeEn;
    public GameObject	objFree;
	
	public bool useBackbtn = true;
	
	//for test
	string btnLabel = "CheatMode Off";
	
	// open Panel
	public static void view(bool isflag, Transform parent)
	{
		if (isflag) {

			if (Instance == null) {
				GameObject temp = (GameObject)Instantiate(Resources.Load("Prefabs/MainMenu"),new Vector3(0, 0, -20.0f), Quaternion.identity);
				if(temp.transform.parent == null)
				{
					temp.transform.parent = parent;
				}
				// The script sits on a child named Script, so parent keeps the prefab root and
				// view(false) destroys the whole panel, not only the child.
				Instance = temp.transform.Find("Script").GetComponent<UIMainmenu>();
				Instance.parent = temp;
				
				temp.transform.parent = parent;
			}
		}	
		else {
			if (Instance != null)
				Destroy (Instance.parent);
		}
	}
	
	
	// usual awake()
	void Awake ()
	{
		// This covers a menu placed in the scene rather than opened through view, so Instance
		// still points at it.
		if (Instance == null)
		{
			Instance = FindObjectOfType( typeof( UIMainmenu ) ) as UIMainmenu;
		}
		
		if(parent != null)
		{
			DebugMsg.Log(parent);	// it must be null
		}
		
		MHMain.Instance.StateInit();
	}
	
		
	void Start ()
	{
		InitScreen();
		
		// Music starts only when SoundBGM is 1 and the object has an AudioSource.
		if (GameData.Instance.SoundBGM == 1 && audio != null) {
			audio.Play();
		}
		
		// bReview works once: it is cleared before the review popup opens, and the isPlayGame
		// flags of all MAIN_GAME_NUM games are reset with it.
		if (MHMain.Instance.bReview) {
			
			MHMain.Instance.bReview = false;
			
			UIPopup_AskForReview.view(true);
			for(int i = 0; i < Constant.MAIN_GAME_NUM; i++){
				GameData.Instance.isPlayGame[i] = false;
			}
		}
		
		setNaverIcon();	// naver ico.

		// Free Charge button visble control
		if(MHMain.Instance.defalutLanguage == (int)Language.LANG_KO) {
			if (imgFreeEn)
				imgFreeEn.active = false;
			if (imgFreeKr)
				imgFreeKr.active = true;

			if (!MHMain.Instance.isShowFreeCharge) {
				MHMain.Instance.isShowFreeCharge = true;
				UIFreeCharge.view(true);
			}
		}
		else {
			if (imgFreeEn)
				imgFreeEn.active = true;
			if (imgFreeKr)
				imgFreeKr.active = false;

			objFree.SetActiveRecursively(false);
		}
	}
	
	void OnGUI() 
    {

    }

	void Update ()
	{

		// The cached count lets the label text be rewritten only on a change, not every frame.
		if (nDiaCount != GameData.Instance.MY_Diamond) {
			nDiaCount = GameData.Instance.MY_Diamond;
			txtDia.text = nDiaCount.ToString();
		}

		if (Input.GetKeyDown(KeyCode.Escape)&& useBackbtn)
		{
			// Escape goes to the Title scene only while useBackbtn is true and none of these five
			// popups has a live Instance.
			if(UIPopup_AskForReview.Instance == null && UIPopup.Instance == null && UIFreeCharge.Instance == null && UIInvite.Instance == null 
				&& UIPopup_GCM.Instance == null)
				Application.LoadLevel("Title");
		}
		
		if (nStarBallCount != GameData.Instance.MY_Coin) {
			nStarBallCount = GameData.Instance.MY_Coin;
			txtStarBall.text = nStarBallCount.ToString();
		}
		
		// currHeroIdx starts at -1, so the first Update always runs SetHero, and after that
		// SetHero runs again only when the selected hero changes.
		if(currHeroIdx != GameData.Instance.MY_CharIdex)
			SetHero();

		if (Constant.MARKET_CODE == "KN")
		{	// Naver
			// 네이버 넘어갔다왔나? 스타트에서 체킹시 다시 들어온 건지 알수 없으니 업데이트에서 체크 하겠다. (단순)
			checkNaverLoginState();

		}
	}
	
	/// <summary>
	/// Seeding the caches here stops Update from rewriting both labels again on the first frame.
	/// </summary>
	void InitScreen()
	{		
		nDiaCount = GameData.Instance.MY_Diamond;
		txtDia.text = nDiaCount.ToString();
		
		nStarBallCount = GameData.Instance.MY_Coin;
		txtStarBall.text =  nStarBallCount.ToString();

		MHMain.Instance.StateInit();
	}
	
	void OnPressHero()
	{
		useBackbtn = false;
		UIHeroSelect.view(true);
	}
	void OnPressOption()
	{
		useBackbtn = false;
		UIOption.view(true);
	}
	
	void OnPressMission()
	{
		useBackbtn = false;
		UIMission.view(true);
	}
	
	/// <summary>
	/// Unlike the hero, option and mission buttons, each game button also stops the music and hides
	/// the whole menu.
	/// </summary>
	void OnPressGame01()
	{
		useBackbtn = false;
		UIGame01Item.view(true);
		BGMStop();
		HideMainMenu();
	}
	void OnPressGame02()
	{
		useBackbtn = false;
		UIGame02Item.view(true);
		BGMStop();
		HideMainMenu();
	}
	void OnPressGame03()
	{
		useBackbtn = false;
		UIGame03Item.view(true);
		BGMStop();
		HideMainMenu();
	}

	void OnPressShop()
	{
		useBackbtn = false;
		MHMain.Instance.ShowItemShop(true);
	}
	
	/// <summary>
	/// The button works as a toggle driven by isNaverLoggedIn. The icon is updated later by
	/// checkNaverLoginState in Update, not here.
	/// </summary>
	void OnPressNaver()
	{
		if (!MHMain.Instance.isNaverLoggedIn)
		{
			NMobileGame.Login();
			return;
			
		}
			
		NMobileGame.Logout();
		return;
		
	}
	void OnPressFreeCharge()
	{
		UIFreeCharge.view(true);
	}
	
	/// <summary>
	/// Repeats Start's icon and language setup but never opens UIFreeCharge. It turns Escape
	/// handling back on, and it starts music only when it is not already playing, so a running
	/// track is not restarted.
	/// </summary>
	public void ShowMainMenu()
	{
		parent.gameObject.SetActiveRecursively(true);
		
		setNaverIcon();	// naver ico.

		// Free Charge button visble control
		if(MHMain.Instance.defalutLanguage == (int)Language.LANG_KO) {
			if (imgFreeEn)
				imgFreeEn.active = false;
			if (imgFreeKr)
				imgFreeKr.active = true;
			
		}
		else {
			if (imgFreeEn)
				imgFreeEn.active = true;
			if (imgFreeKr)
				imgFreeKr.active = false;
			
			objFree.SetActiveRecursively(false);
		}		
		
		MHMain.Instance.StateInit();
		useBackbtn = true;
		
		if (GameData.Instance.SoundBGM == 1 && audio != null) {
			if (!audio.isPlaying)
				audio.Play();
		}
		SetHero();
	}
	
	public void HideMainMenu()
	{
		useBackbtn = false;
		
		parent.gameObject.SetActiveRecursively(false);
	}
	
	public void BGMPlay()
	{
		if (GameData.Instance.SoundBGM == 1 && audio != null)
			audio.Play();
	}
	/// <summary>
	/// Does nothing while SoundBGM is 0, so callers that switch music off must call this before
	/// clearing the setting.
	/// </summary>
	public void BGMStop()
	{
		if (GameData.Instance.SoundBGM == 1 && audio != null)
			audio.Stop();
	}
	
	/// <summary>
	/// Example: with MY_CharIdex 2 and CharChange[2] + 1 at or above MAX_CHAR_LEVEL, viewID becomes
	/// 12, the head plays animation 12, the body plays 12 % 10 = 2, and fire is shown. Below that
	/// level both parts play 2 and fire is hidden.
	/// </summary>
	public void SetHero()
	{
		int viewID = 0;
		currHeroIdx = GameData.Instance.MY_CharIdex;
		
		if(GameData.Instance.CharChange[GameData.Instance.MY_CharIdex] + 1 >= Constant.MAX_CHAR_LEVEL){
			viewID = 10 + GameData.Instance.MY_CharIdex;
			if(fire)
				fire.SetActiveRecursively(true);
		}else{
			viewID = GameData.Instance.MY_CharIdex;
			if(fire)
				fire.SetActiveRecursively(false);
		}

		if(this.head)
            this.head.PlayAnim(viewID);
		if(this.body)
            this.body.PlayAnim(viewID % 10);
	}
	
	// resume 시점에 미션 팝업 띄우기
	public void CheckMissionPopup()
	{
		// Opens the mission popup only when the first slot's ID is below MAIN_MISSION_CNT, its
		// AchievementList flag is false and its AchievementSuccess flag is true. UpgradeEffect
		// checks the same condition.
		if((GameData.Instance.AchievementID[0] < Constant.MAIN_MISSION_CNT) && !GameData.Instance.AchievementList[0] && GameData.Instance.AchievementSuccess[0])
			UIPopup_Mission.view(true);
	}
	
	/// <summary>
	/// Outside the KN market the login button and its description are switched off. Inside it, only
	/// the image matching isNaverLoggedIn is shown, and the description is hidden once
	/// GameData.isNaverLogin is nonzero.
	/// </summary>
	public void setNaverIcon (){// naver ico.
		
		// 국내판이 아니면? 죽어라~		
		if (Constant.MARKET_CODE != "KN")
		{
			if (btn_Naver)
				btn_Naver.SetActiveRecursively(false);	// btn_Naver off
			
			if (objNaveDesc)
				objNaveDesc.SetActiveRecursively(false);		// imgDescNaver off
		
		}
		else
		{
				if (MHMain.Instance.isNaverLoggedIn)
				{
					if (imgNaverLogin != null)
						if (imgNaverLogin.active)
							imgNaverLogin.active = false;
					
					if (imgNaverLogout != null)
						if (!imgNaverLogout.active)
							imgNaverLogout.active = true;
					
					
				}
				else
				{
					if (imgNaverLogin != null)
						if (!imgNaverLogin.active)
							imgNaverLogin.active = true;
					
					if (imgNaverLogout != null)
						if (imgNaverLogout.active)
							imgNaverLogout.active = false;
					
				}
				
				if (objNaveDesc && GameData.Instance.isNaverLogin != 0)
					objNaveDesc.SetActiveRecursively(false);
		}

	}
	
	/// <summary>
	/// Update calls this every frame in the KN market, so each object is switched only when its
	/// state differs. When logged in, the description is always hidden; when logged out, it is
	/// hidden only if isNaverLogin is nonzero.
	/// </summary>
	public void checkNaverLoginState(){
		
		if (MHMain.Instance.isNaverLoggedIn){
			
			if (imgNaverLogin != null)
				if (imgNaverLogin.active)
					imgNaverLogin.active = false;
			
			if (imgNaverLogout != null)
				if (!imgNaverLogout.active)
					imgNaverLogout.active = true;
			
			if (objNaveDesc != null)
				if (objNaveDesc.active)
					objNaveDesc.SetActiveRecursively(false);
		}
		else {
			if (imgNaverLogin != null)
				if (!imgNaverLogin.active)
					imgNaverLogin.active = true;
			
			if (imgNaverLogout != null)
				if (imgNaverLogout.active)
					imgNaverLogout.active = false;
			
			if (objNaveDesc != null)
				if (objNaveDesc.active && GameData.Instance.isNaverLogin != 0)
					objNaveDesc.SetActiveRecursively(false);
		}
	}
	
}
