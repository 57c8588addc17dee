/*
 * Fills three static tables of fixed game text once, in the class's static constructor, which runs
 * before the first read of any of its fields. Each TextData row holds a Korean string, then an
 * English one. Each NotiData row holds a four-string array. Rows are found only by their array
 * position, so the order written here is what callers depend on. Rows with {0} or {1} markers are
 * templates whose values the caller supplies.
 */
using UnityEngine;

/// <summary>
/// The text tables (Korean, English), rows at the MessageData indices. Built at first use, which
/// comes after MHMain.Awake has set the language that TextData and NotiData read.
/// </summary>
public class Data
{
	/// <summary>
	/// 76 rows, 0 to 75. Grouped rows are found by a base plus an offset. Hero h's skill text is at
	/// 8 + h and its name at 18 + h, so hero 0 is row 18, "Hero 1". A game's three item texts start
	/// at 28 + 3 × (game - 1), so game 2's second item is row 32, the jump gauge text. Rows 62 to
	/// 64 are button labels for the review prompt. Inserting or removing a row shifts every later
	/// index and every base named in the row tags.
	/// </summary>
	public static TextData[] data_list;
	/// <summary>
	/// 24 titles followed by 24 descriptions, so a mission's description sits exactly 24 rows after
	/// its title. Mission 7, "Aqua Master", pairs with row 31, "Score {0} in AQUA HERO.". Adding a
	/// mission means adding a row to both halves at the same position, or every description after
	/// it pairs with the wrong title.
	/// </summary>
	public static TextData[] data_mission;	// titles at id, descriptions at TXT_ACHIEVEMEN_INFO + id
	/// <summary>
	/// Seven rows. Each array holds the Korean title, Korean body, English title and English body
	/// in that order, so the Korean pair always comes before the English one.
	/// </summary>
	public static NotiData[] noti_list;

	static Data()
	{
		// A marker keeps its number in both languages. Row 4 takes the jem count as {0} and the
		// star ball count as {1}, even though the Korean text names star balls first. Rows 74 and
		// 75 take star balls as {0} and jems as {1}. The help texts run three rows each for games
		// 1 and 2, starting at 42 and 45, and four rows for game 3, from 48 to 51.
		data_list = new TextData[] {
			new TextData("보석이 부족합니다. 상점으로 가시겠습니까?", "Not enough jems. Go to the shop?"),	// 0 MSG_JEM
			new TextData("스타볼이 부족합니다. 상점으로 가시겠습니까?", "Not enough star balls. Go to the shop?"),	// 1 MSG_STARBALL
			new TextData("스타볼 {0}개로 히어로를 여시겠습니까?", "Open this hero for {0} star balls?"),	// 2 MSG_OPEN_HERO
			new TextData("구매가 완료되었습니다.", "Purchase complete."),	// 3 MSG_COMPLETED_BUY
			new TextData("스타볼 {1}개로 보석 {0}개를 사시겠습니까?", "Buy {0} jems for {1} star balls?"),	// 4 MSG_BUY_JEM
			new TextData("스타볼 {0}개를 사시겠습니까?", "Buy {0} star balls?"),	// 5 MSG_BUY_STARBALL
			new TextData("게임을 종료하시겠습니까?", "Quit the game?"),	// 6 MSG_EXIT
			new TextData("레벨 10이 되면 스킬이 열립니다.", "The skill opens at level 10."),	// 7 TXT_HEROSKILL_INFO, 8.. hero 0..9
			new TextData("버닝볼이 더 자주 나옵니다.", "Burning balls appear more often."),
			new TextData("점수가 두 배가 됩니다.", "Scores are doubled."),
			new TextData("콤보가 두 배로 오릅니다.", "Combos count double."),
			new TextData("버닝 게이지가 더 빨리 찹니다.", "The burning gauge fills faster."),
			new TextData("버닝 게이지 50으로 시작합니다.", "Start with 50 on the burning gauge."),
			new TextData("버닝이 더 오래 갑니다.", "Burning lasts longer."),
			new TextData("카드 게임 확률이 좋아집니다.", "Better odds in the card game."),
			new TextData("카드 게임에서 항상 당첨됩니다.", "The card game always wins."),
			new TextData("버닝볼이 더 자주 나오고 점수가 두 배가 됩니다.", "More burning balls and double scores."),
			new TextData("콤보가 두 배로 오르고 버닝 게이지가 더 빨리 찹니다.", "Double combos and a faster burning gauge."),
			new TextData("히어로 1", "Hero 1"),	// 18 TXT_HERO_NAME, hero 0..9
			new TextData("히어로 2", "Hero 2"),
			new TextData("히어로 3", "Hero 3"),
			new TextData("히어로 4", "Hero 4"),
			new TextData("히어로 5", "Hero 5"),
			new TextData("히어로 6", "Hero 6"),
			new TextData("히어로 7", "Hero 7"),
			new TextData("히어로 8", "Hero 8"),
			new TextData("히어로 9", "Hero 9"),
			new TextData("히어로 10", "Hero 10"),
			new TextData("큰 물고기가 나오고 물고기가 많아집니다.", "Big fish, and more fish."),	// 28 TXT_ITEM_INFO, game 1
			new TextData("심해 물고기가 나옵니다.", "Deep-sea fish appear."),
			new TextData("보호막 하나로 시작합니다.", "Start with a shield."),
			new TextData("천천히 가라앉습니다.", "You sink more slowly."),	// 31 game 2
			new TextData("점프 게이지를 맞추기 쉬워집니다.", "The jump gauge is easier to time."),
			new TextData("보호막 하나로 시작합니다.", "Start with a shield."),
			new TextData("블럭이 한쪽에서만 나옵니다.", "Blocks come from one side only."),	// 34 game 3
			new TextData("멋진 착지가 몬스터를 더 오래 붙잡습니다.", "Great landings hold the monster longer."),
			new TextData("무거운 블럭이 몬스터를 더 밀어냅니다.", "Heavy blocks push the monster further."),
			new TextData("게임이 재미있으셨나요?", "Enjoying the game?"),	// 37 TXT_REVIEW_TITLE
			new TextData("리뷰를 남겨 주세요!", "Please leave us a review!"),	// 38 TXT_REVIEW_INFO
			new TextData("게임에 쓸 아이템을 고르세요.", "Choose items for this game."),	// 39 TXT_ITEM_SELECT
			new TextData("미션을 완료하고 스타볼을 받으세요.", "Clear missions to earn star balls."),	// 40 TXT_MISSION_INFO
			new TextData("친구에게 추천하고 보상을 받으세요.", "Recommend the game to friends for a reward."),	// 41 TXT_RECOMMEND_INFO
			new TextData("좌우 버튼이나 기울기로 움직입니다.", "Move with the side buttons or by tilting."),	// 42 TXT_GAME01_HELP
			new TextData("물고기를 잡고 위험한 물고기는 피하세요.", "Catch fish and avoid the dangerous ones."),
			new TextData("버닝 게이지가 차면 보석이 쏟아집니다.", "A full burning gauge brings a rain of jems."),
			new TextData("화면을 누르고 있다가 떼면 점프합니다.", "Hold the screen, then release to jump."),	// 45 TXT_GAME02_HELP
			new TextData("발판에 착지하며 계속 올라가세요.", "Land on the steps and keep climbing."),
			new TextData("버닝볼을 모으면 버닝 게이지가 찹니다.", "Burning balls fill the burning gauge."),
			new TextData("화면을 터치해 블럭 위로 점프하세요.", "Touch the screen to jump onto the blocks."),	// 48 TXT_GAME03_HELP
			new TextData("잘 착지하면 몬스터를 아래로 밀어냅니다.", "Good landings push the monster down."),
			new TextData("몬스터에게 잡히지 마세요.", "Don't let the monster catch you."),
			new TextData("버닝볼을 모으면 버닝 게이지가 찹니다.", "Burning balls fill the burning gauge."),
			new TextData("새 버전이 나왔습니다. 업데이트하시겠습니까?", "A new version is out. Update now?"),	// 52 TXT_UPGRADE_VERSION1
			new TextData("계속하려면 새 버전으로 업데이트해 주세요.", "Please update to the new version to keep playing."),	// 53 TXT_UPGRADE_VERSION2
			new TextData("스타볼 {0}개를 받았습니다!", "You got {0} star balls!"),	// 54 TXT_REWARD_STARBALL
			new TextData("{0}을(를) 받았습니다!", "You got {0}!"),	// 55 TXT_REWARD_HERO
			new TextData("CS 문의", "request CS"),	// 56 TXT_CS_EMAIL_TITLE
			new TextData("구매가 취소되었습니다.", "The purchase was cancelled."),	// 57 TXT_BUY_JEM_CANCEL
			new TextData("같이 해요!", "Play with me!"),	// 58 TXT_RECOMMEND_TITLE
			new TextData("이 미니게임들을 같이 해요.", "Come and play these mini-games with me."),	// 59 TXT_RECOMMEND_DESC
			new TextData("보석 {0}개를 받았습니다!", "You got {0} jems!"),	// 60 TXT_REWARD_DIA
			new TextData("아쉽게도 이번에는 보상이 없습니다.", "No reward this time."),	// 61 TXT_REWARD_FAIL
			new TextData("리뷰 쓰기", "Review"),	// 62 TXT_ASKFORREVIEW_BTN
			new TextData("나중에", "Later"),
			new TextData("닫기", "Close"),
			new TextData("한 번 더 누르면 종료됩니다.", "Press back again to quit."),	// 65 TXT_EXIT
			new TextData("미션 완료! 보상을 받으세요.", "Mission complete! Take your reward."),	// 66 TXT_MISSION_CLEAR_DESC
			new TextData("다음 미션", "Next mission"),	// 67 TXT_MISSION_NEXT_DESC
			new TextData("메인 미션을 모두 완료했습니다!", "All main missions complete!"),	// 68 TXT_MISSION_ALL_CLEAR
			new TextData("추천하기", "Recommend"),	// 69 TXT_RECOMMEND_BUTTON
			new TextData("서비스 ID: {0}<br>문의 내용:<br>", "Service ID: {0}<br>Message:<br>"),	// 70 TXT_CS_EMAIL_CONTENTS
			new TextData("구매를 완료하지 못했습니다.", "The purchase could not be completed."),	// 71 TXT_PURCHASE_FAIL
			new TextData("지금은 구매할 수 없습니다.", "Purchases are not available now."),	// 72 TXT_PURCHASE_UNABLE
			new TextData("보석 {0}개로 히어로를 여시겠습니까?", "Open this hero for {0} jems?"),	// 73 MSG_OPEN_HERO_JEM
			new TextData("환영합니다! 스타볼 {0}개와 보석 {1}개를 드립니다.", "Welcome! Here are {0} star balls and {1} jems."),	// 74 MSG_INSTALL_REWARD
			new TextData("업데이트 감사합니다! 스타볼 {0}개와 보석 {1}개를 드립니다.", "Thanks for updating! Here are {0} star balls and {1} jems."),	// 75 MSG_UPDATE_REWARD
		};

		// Rows 24 to 30 have no marker. Rows 31 to 47 each have one {0}, the target count the
		// mission asks for, such as the score in row 31 or the number of friends in row 45.
		data_mission = new TextData[] {
			new TextData("재도전 마스터", "Retry Master"),	// Mission 0..23
			new TextData("부활 마스터", "Revival Master"),
			new TextData("초대 마스터", "Invite Master"),
			new TextData("보석 마스터", "Jem Master"),
			new TextData("새 히어로", "New Hero"),
			new TextData("강화 마스터", "Upgrade Master"),
			new TextData("새 히어로 2", "New Hero 2"),
			new TextData("아쿠아 마스터", "Aqua Master"),
			new TextData("점프 마스터", "Climb Master"),
			new TextData("푸시 마스터", "Push Master"),
			new TextData("물고기 수집가", "Fish Collector"),
			new TextData("심해 다이버", "Deep-Sea Diver"),
			new TextData("스턴트 마스터", "Stunt Master"),
			new TextData("타이밍 마스터", "Timing Master"),
			new TextData("블럭 수집가", "Block Collector"),
			new TextData("착지 마스터", "Landing Master"),
			new TextData("콤보 마스터", "Combo Master"),
			new TextData("버닝볼 수집가", "Burning Ball Collector"),
			new TextData("버닝 마스터", "Burning Master"),
			new TextData("아이템 마스터", "Item Master"),
			new TextData("보석 사냥꾼", "Jem Hunter"),
			new TextData("초대왕", "Invite King"),
			new TextData("열 명의 히어로", "Ten Heroes"),
			new TextData("히어로 진화", "Hero Evolution"),
			new TextData("게임을 다시 하세요.", "Retry a game."),	// 24 TXT_ACHIEVEMEN_INFO + 0..6: no count
			new TextData("게임에서 부활하세요.", "Revive in a game."),
			new TextData("친구를 초대하세요.", "Invite a friend."),
			new TextData("보석 5000개를 모으세요.", "Own 5000 jems."),
			new TextData("보석으로 히어로를 여세요.", "Open a hero with jems."),
			new TextData("히어로를 강화하세요.", "Upgrade a hero."),
			new TextData("스타볼로 히어로를 여세요.", "Open a hero with star balls."),
			new TextData("AQUA HERO에서 {0}점을 내세요.", "Score {0} in AQUA HERO."),	// 31 = 24 + 7..23: {0} = count
			new TextData("JUMP HERO에서 {0}점을 내세요.", "Score {0} in JUMP HERO."),
			new TextData("PUSH HERO에서 {0}점을 내세요.", "Score {0} in PUSH HERO."),
			new TextData("한 게임에서 물고기 {0}마리를 잡으세요.", "Catch {0} fish in one game."),
			new TextData("한 게임에서 심해 물고기 {0}마리를 잡으세요.", "Catch {0} deep-sea fish in one game."),
			new TextData("한 게임에서 {0}번 점프하세요.", "Jump {0} times in one game."),
			new TextData("한 게임에서 멋진 점프 {0}번을 하세요.", "Make {0} great jumps in one game."),
			new TextData("한 게임에서 블럭 {0}개에 착지하세요.", "Land on {0} blocks in one game."),
			new TextData("한 게임에서 멋진 착지 {0}번을 하세요.", "Make {0} great landings in one game."),
			new TextData("{0} 콤보를 달성하세요.", "Reach a {0} combo."),
			new TextData("한 게임에서 버닝볼 {0}개를 모으세요.", "Collect {0} burning balls in one game."),
			new TextData("한 게임에서 버닝 {0}번을 하세요.", "Burn {0} times in one game."),
			new TextData("아이템 {0}개를 쓰고 게임하세요.", "Play a game with {0} items."),
			new TextData("한 게임에서 보석 {0}개를 얻으세요.", "Win {0} jems in one game."),
			new TextData("친구 {0}명을 초대하세요.", "Invite {0} friends."),
			new TextData("히어로 {0}명을 여세요.", "Open {0} heroes."),
			new TextData("히어로를 레벨 {0}까지 올리세요.", "Raise a hero to level {0}."),
		};

		// Rows 1 to 3 each take a hero name in {0} in both their Korean and English titles. Rows 0
		// and 4 to 6 take no value at all.
		noti_list = new NotiData[] {
			new NotiData(new string[] { "무료 스타볼", "친구에게 추천하고 무료 스타볼을 받으세요!", "Free star balls", "Recommend the game to friends for free star balls!" }),	// 0 NOTI_FREE_STARBALL
			new NotiData(new string[] { "{0}을(를) 열 수 있어요!", "스타볼이 충분합니다. 새 히어로를 만나 보세요.", "{0} can join you now!", "You have star balls enough for a new hero." }),	// 1 NOTI_OPEN_HERO: {0} = hero name
			new NotiData(new string[] { "{0}이(가) 기다려요!", "지금 새 히어로를 열어 보세요.", "{0} is waiting for you!", "Open a new hero now." }),
			new NotiData(new string[] { "{0}와(과) 함께 뛰어요!", "새 히어로가 함께할 수 있습니다.", "Play with {0}!", "A new hero can join your team." }),
			new NotiData(new string[] { "히어로 강화", "보석이 충분합니다. 히어로를 강화해 보세요.", "Hero upgrade", "You have jems enough to upgrade a hero." }),	// 4 NOTI_UPGRADE_HERO
			new NotiData(new string[] { "더 강해지세요!", "히어로를 강화할 수 있습니다.", "Get stronger!", "One of your heroes can be upgraded." }),
			new NotiData(new string[] { "강화 준비 완료", "지금 히어로를 강화해 보세요.", "Ready to upgrade", "Upgrade a hero now." }),
		};
	}
}
