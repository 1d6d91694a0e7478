/*
 * Spawns prop effects around this object: a circle prop, a health-up effect parented here, and
 * gold pickups pushed outward. When sfx is set, it also spawns sfx every 2 s at 11 to 40 units
 * below its starting Z. BulletUp sets the player's bullet style and raises bullet power by one,
 * capped at 4.
 */
using UnityEngine;

public class PropsShowFire : MonoBehaviour {
    public GameObject PropsCircle;
    public GameObject PropsHpUp;
	public GameObject GoldAdd_1 ;
	public GameObject GoldAdd_5 ;

	public GameObject sfx;
	
	float localTime ;
	Vector3 localposition ;

	// Use this for initialization
	void Start () {
		if (sfx!=null) {
			localposition = sfx.transform.position ;
		}	
	}
	
    public void FirePropsCircle()
    {
        Instantiate(PropsCircle, transform.position,PropsCircle.transform.rotation);
    }

	// Update is called once per frame
	void Update () {
		if (sfx != null) {
			localTime += Time.deltaTime ;
			if (localTime >= 2)
			{
				localTime = 0 ;
				Vector3 temp = localposition ;
				temp.z += UnityEngine.Random.Range(-40,-10) ;
				SystemControl.GetObject(sfx,temp,sfx.transform.rotation) ;
			}	
		}

	}

	public void GoldAdd(int count)
	{
		Vector3 tempPos = this.transform.position ;

		// x is an integer from 0 to 5 and y is ±sqrt(25 - x²), so (x, y) lies on a radius-5
		// circle. Spawn offset and speed are half of it, with y applied to X and x to Z. Example:
		// x 3 gives y ±4, so the offset is ±2 in X and 1.5 in Z.
		float x = UnityEngine.Random.Range(0,6) ;
		float y = Mathf.Sqrt(25-x*x) * (UnityEngine.Random.Range(0,2)*2-1) ;
		tempPos.y = GoldAdd_1.transform.position.y;
		tempPos.z = this.transform.position.z + x/2 ;
		tempPos.x = this.transform.position.x + y/2 ;

		GameObject go = null;
		// Only counts of 1 and 5 spawn gold; any other count spawns nothing.
		if (count == 1) {
			go = SystemControl.GetObject (GoldAdd_1, tempPos, GoldAdd_1.transform.rotation);
			MoveForSpeed mfs = go.GetComponent<MoveForSpeed>() ;
			mfs.Speed.x = 0.5f*y ;
			mfs.Speed.z = 0.5f*x ;
			mfs.SpeedAv.x = 0 ;
			mfs.SpeedAv.z = 0 ;
		} else if (count == 5) {
			go = SystemControl.GetObject (GoldAdd_5, tempPos, GoldAdd_5.transform.rotation);
			MoveForSpeed mfs = go.GetComponent<MoveForSpeed>() ;
			mfs.Speed.x = 0.5f*y ;
			mfs.Speed.z = 0.5f*x ;
			mfs.SpeedAv.x = 0 ;
			mfs.SpeedAv.z = 0 ;
		}
	}

	public void HpAdd()
	{
        Vector3 tempPos = this.transform.position;
        tempPos.y = PropsHpUp.transform.position.y;
        GameObject go = (GameObject)Instantiate(PropsHpUp, tempPos, PropsHpUp.transform.rotation);
        go.transform.parent = transform;
	}

    public void BulletUp(int style)
    {
        PlayerFireControl playerFire = SystemControl.instance.Player.GetComponent<PlayerFireControl>();
        int bulletPower = playerFire.getBulletPower();
        bulletPower++;
        if (bulletPower > 4)
            bulletPower = 4;
        playerFire.setBulletType(style);
        playerFire.setBulletPower(bulletPower);
    }
}
