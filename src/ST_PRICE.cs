using UnityEngine;

public class ST_PRICE:MonoBehaviour
{
	public int id;
    public int game_id;
	public int starball;// 스타볼 구매 시 스타볼 갯수
    public int cost; // 마켓에서 결제 시 사용되는 CODE

    public void set(int _id, int _game_id, int _sb, int _cost)
    {
        id = _id;
        game_id = _game_id;
        starball = _sb;
        cost = _cost;
    }

    public void set(ST_PRICE _st)
    {
        id = _st.id;
        game_id = _st.game_id;
        starball = _st.starball;
        cost = _st.cost;
    }
}
