using UnityEngine;

public class HUDDebug : MonoBehaviour
{
    public float updateInterval = 0.5f;
    private float accum = 0; // FPS accumulated over the interval
    private int frames = 0; // Frames drawn over the interval
    private float timeleft; // Left time for current interval
    public GameObject fps;
    public GameObject distance;
    private GUIText txtFPS;
    private GUIText txtDistance;

    void Start()
    {
        txtFPS = fps.GetComponent<GUIText>();
        txtDistance = distance.GetComponent<GUIText>();
        // The object destroys itself on its first frame, so the overlay only runs if this line is
        // removed.
        Destroy(gameObject);
    }
	// Update is called once per frame
    void Update()
    {
        timeleft -= Time.deltaTime;
        // Sums per-frame rates scaled by timeScale; the average over frames gives the displayed
        // FPS.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;

        // Interval ended - update GUI text and start new interval
        if (timeleft <= 0.0)
        {
            // display two fractional digits (f2 format)
            float fpstemp = accum / frames;
            txtFPS.text = System.String.Format("{0:F2} FPS", fpstemp);
            if (fpstemp < 10)
            {
                //red if rate drops below 10
                txtFPS.material.color = Color.red;
            }
            else if (fpstemp < 30)
            {
                //yellow if rate drops below 30
                txtFPS.material.color = Color.yellow;
            }
            else
            {
                //green (default color)
                txtFPS.material.color = Color.green;
            }
            // Resets the window only after displaying, so each reading covers about updateInterval
            // seconds.
            timeleft = updateInterval;
            accum = 0.0F;
            frames = 0;

            // Distance is refreshed on the same interval as the FPS text.
            txtDistance.text = string.Format("{0:F2} M", SystemControl.instance.Distance);
        }
    }
}
