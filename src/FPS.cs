/*
 * Counts frames in intervaltime buckets and sums the most recent buckets, which span about one
 * second, into fps. Each frame it shows that value with the travelled distance and the score in
 * GUIText fields.
 */
using UnityEngine;

public class FPS : MonoBehaviour
{
    public GUIText FPSText;

    public GUIText DistanceText;
	
	public GUIText ScoreText;

    public int fps;
    
    public float intervaltime;
    
    private int currentfps;
    
    private int[] frames;
    
    private int count;
    
    private int index;
    
    void Start()
    {
    	// Destroy takes effect at the end of the frame, so the setup below still runs.
    	Destroy(this.gameObject);
        fps = 0;
        // Number of buckets per second, for example 4 for an intervaltime of 0.25; the epsilon
        // keeps a quotient just under a whole number from truncating one lower.
        count = (int)(1f/intervaltime + 0.000001);
        frames = new int[count];
        index = 0;
        currentfps = 0;

        InvokeRepeating("UpdateFPS",0,intervaltime);
    }
    
    void Update()
    {
        currentfps ++;
        
        FPSText.text = fps.ToString();
        if (SystemControl.instance != null)
        {
            DistanceText.text = SystemControl.instance.Distance.ToString();
        }
        if (ScoreText != null)
        {
            ScoreText.text = SystemControl.instance.GetScore().ToString();
        }
    }

    void UpdateFPS()
    {
        // Ring buffer: this overwrites the oldest bucket, then the sum of all buckets gives the
        // frame count of the last second.
        frames[index % count] = currentfps;
        index = ++index % count;
        currentfps = 0;
        fps = 0;
        for (int i = 0; i < count; i++)
        {
            fps += frames[i];
        }
    }
}
