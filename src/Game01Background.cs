/*
 * Scrolls two background sprite layers sideways every frame, each at its own speed, by moving each
 * sprite's lower-left pixel along x, which gives a layered parallax look. A static Instance
 * property finds the component in the scene or creates it. Start only logs the camera's bottom
 * corners in world space.
 */
using UnityEngine;

public class Game01Background : MonoBehaviour 
{
    // 배경 생성
    public Sprite backgroundLayer1;
    public Sprite backgroundLayer2;
    public GameObject _wallLeft;
    public GameObject _wallRight;
    public GameObject _bottom;
    
    static Game01Background _instance;
	
	/// <summary>
	/// Speeds are in pixels per second because Update multiplies them by deltaTime. At 60 fps layer
	/// 1 moves about 1.33 pixels per frame and layer 2 about 1.67.
	/// </summary>
	float _bgSpeed1 = 80;
	float _bgSpeed2 = 100;
    
    public static Game01Background Instance
    {
        get
        {
            // The scene is searched first. A new "script" GameObject is created only when no
            // instance exists anywhere.
            if( _instance == null )
            {
                _instance = FindObjectOfType( typeof( Game01Background ) ) as Game01Background;
                
                if( _instance == null )
                {
                    _instance =  new GameObject( "script", typeof(Game01Background) ).GetComponent<Game01Background>();
                }
            }    
            
            return _instance;   
        }    
    }

    void Start () 
    {        
        
        Camera cam = Camera.mainCamera;
        // Viewport (1,0) is the bottom-right corner and (0,0) is the bottom-left.
        Vector3 rightEdgePos = cam.ViewportToWorldPoint( new Vector3( 1, 0, 0 ) );
        DebugMsg.Log( "Pos (" + rightEdgePos.x + ", " + rightEdgePos.y + ", " + rightEdgePos.z + ") " );
        Vector3 posreset = cam.ViewportToWorldPoint( new Vector3( 0, 0, 0 ) );
        DebugMsg.Log( "posreset (" + posreset.x + ", " + posreset.y + ", " + posreset.z + ") " );
        
    }

    void Update()
    {
        float scroll1 = Time.deltaTime * _bgSpeed1;
        Vector2 lowerLeft1 = backgroundLayer1.lowerLeftPixel;
        // The offset builds up from frame to frame. Only x changes, so the vertical framing stays
        // fixed.
        backgroundLayer1.SetLowerLeftPixel( new Vector2( lowerLeft1.x + scroll1, lowerLeft1.y ) );
		
		float scroll2 = Time.deltaTime * _bgSpeed2;
        Vector2 lowerLeft2 = backgroundLayer2.lowerLeftPixel;
        backgroundLayer2.SetLowerLeftPixel( new Vector2( lowerLeft2.x + scroll2, lowerLeft2.y ) );
    }
	
	public void resetLeftPixcel()
	{
	}
}
