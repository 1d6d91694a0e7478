/*
 * Scrolls textures along a row of tip objects like a marquee. While eneble is true, every tip is
 * shown and every intervaltime seconds each tip takes its predecessor's texture. On every
 * inervalnum-th step the first tip gets texture_01, otherwise texture_02. When eneble is false,
 * every tip is hidden.
 */
using UnityEngine;

public class Boss_Tip_01 : MonoBehaviour {
    public GameObject tip;
    public bool eneble = false;
    public GameObject[] tips;
    public float intervaltime;
    public int inervalnum;
    public Texture texture_01, texture_02;
    private float currenttime;
    private int state;
    private Texture texture;
	// Use this for initialization
	void Start () {
        currenttime = 0;
        for (int i = 0; i < tips.Length; i++)
        {
            // Sets the starting pattern: with inervalnum 3, indices 0, 3, 6… get texture_01 and
            // the rest get texture_02. inervalnum must be nonzero for the modulo.
            if (i % inervalnum == 0) { tips[i].renderer.material.mainTexture = texture_01; }
            else
                tips[i].renderer.material.mainTexture = texture_02;
        }
        foreach (GameObject a in tips)
        {
            a.SetActive(false);
        }
        state = 0;
       

	}

	// Update is called once per frame
	void Update () {
       
        if (eneble == true)
        {
            foreach (GameObject a in tips)
            {
                a.SetActive(true);
                
            }
            DrawTips();
        }
        else
        {
            foreach (GameObject a in tips)
            {
                a.SetActive(false);
            }
        }
	}

    public void DrawTips()
    {
        currenttime += Time.deltaTime;
        
        if (currenttime >= intervaltime)
        {
            state++;
            // Walks backward so each tip copies its predecessor's texture before that predecessor
            // is overwritten.
            for (int i = tips.Length - 1; i > 0; i--)
            {
                tips[i].renderer.material.mainTexture = tips[i - 1].renderer.material.mainTexture;
            }
            // state counts shifts, so a texture_01 enters every inervalnum steps and keeps the
            // spacing set up in Start.
            if (state % inervalnum == 0)
            {
                tips[0].renderer.material.mainTexture = texture_01;
            }
            else tips[0].renderer.material.mainTexture = texture_02;
            currenttime = 0;
        }
    }
}
