/*
 * Runs one shield minion of the fourth boss: once its path movement reports completion it becomes
 * hittable and shows a shield effect kept between it and the camera, and at zero health it spawns
 * an explosion and deactivates.
 */
using UnityEngine;

public class Boss04ShieldControl : MonoBehaviour,ActionComplete {
	private float hp;
	private EnemyControl control;
	
	private bool openDun=false;
	
	//盾牌动效预制件
	public ParticleSystem ShieldDun;
	public ParticleSystem baozha;



	
	void Start () {
		// Registers this object as the movement's observer for OnComplete.
		gameObject.GetComponent<BodyMoveByItween>().SetObserver(this);
		
		control=this.GetComponent<EnemyControl>();
		
		openDun = false;
		ShieldDun.gameObject.SetActive(false);
	}
	
	void Update () {
		
		//得到HP血量
		hp=control.HealthPoint;

		//如果HP血量等于0，关闭盾牌
		if(this.hp<=0){

			GameObject baozhaParticle = SystemControl.GetObject(baozha,transform.position,new Quaternion(0,0,0,0));
			baozhaParticle.particleSystem.loop = false;
			baozhaParticle.particleSystem.Play();

			gameObject.SetActive(false);
 
			ShieldDun.gameObject.SetActive(false);

			Destroy(ShieldDun);
		}
		
		if(openDun){
			ShieldDun.gameObject.transform.position=transform.position+getDrect()*100;
			ShieldDun.startRotation=transform.localEulerAngles.z*Mathf.Deg2Rad;
		}
		
	}
	
	public void OnComplete(GameObject go)
	{
		CanBeHit();
		openDun = true;

		if(ShieldDun!=null){
			ShieldDun.gameObject.SetActive(true);
			ShieldDun.Play(); 

		}
	}
	
	
	//能够打中
	private void CanBeHit(){
		EnemyControl enemy = gameObject.GetComponent<EnemyControl>();
		SystemControl.instance.Enemys.Add(enemy);
		enemy.status = BodyStatus.canBeHit;
	}
	//朝向摄像机的方向
	public Vector3 getDrect(){
		
		Vector3 cameraPos = SystemControl.instance.CameraMain.transform.position;
		Vector3 dir = cameraPos - transform.position;
		// Dividing by the squared length leaves a length of 1/distance, so the effect's offset of
		// 100 times this shrinks with distance: 2 units at 50 units away.
		dir=dir/dir.sqrMagnitude;
		return dir;
	}
	
}
