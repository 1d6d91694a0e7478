using UnityEngine;

public class aniSprites : MonoBehaviour {

	private float iX;
	private Vector2 _size;
	private Renderer _myRenderer;
	public int _uvTieX = 1;
	public int _uvTieY = 1;
	public int _fps = 10;
	
	private int _lastIndex = -1;
	
	private float iY = 1;
	public bool isloop = true;
    public int playTimes;
    private int timeCount = 1;
    public float intervalTime;
	// Use this for initialization
	void Start ()
	{
		// For example, with 4 by 2 tiles each frame covers 0.25 by 0.5 of the texture.
		_size = new Vector2 (1.0f /_uvTieX,1.0f /_uvTieY);
		
		// Uses the older renderer shortcut property; without a Renderer the component turns itself
		// off.
		_myRenderer = renderer;
		
		if(_myRenderer == null)
		{
			enabled = false;
			return;
		}
		_myRenderer.material.SetTextureScale ("_MainTex",_size);
	}
	
	// Update is called once per frame
	void Update ()
	{
		aniSprite();
	}
	
	void aniSprite() 
	{
		// The frame index comes from level time, so a slow frame skips tiles instead of playing
		// behind.
		int index = (int)(Time.timeSinceLevelLoad * _fps) % (_uvTieX * _uvTieY);
		
		if (index != _lastIndex) 
		{
            // Without looping, the object is destroyed once the whole sheet has played more
            // than playTimes times, when the tile after the last one would show.
            if (timeCount > playTimes && !isloop)
            {
                Destroy(this.gameObject);
                return;
            }
			// iX advances once per index change rather than following the index, and rows count
			// downward from the top of the texture.
			Vector2 offset = new Vector2 (iX * _size.x, 1.0f - _size.y * iY);
			iX++;
			
			if (iX / _uvTieX == 1)
			{
				iY++;
				iX = 0;
				if(iY > _uvTieY)
				{
					iY = 1;
                    timeCount++;
				}
			}
			_myRenderer.material.SetTextureOffset ("_MainTex",offset);
			
			_lastIndex = index;
		}
	}
}
