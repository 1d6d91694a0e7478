using UnityEngine;

/// <summary>
/// A boss part, hit as an enemy is. What a part loses comes off the boss's own HP (the BossControl
/// SystemControl spawned), which the boss HP bar shows. When that HP is gone every part stops
/// being hit, the boss plays its ExplosionToDie chain and at its end SystemControl.ExitScence leads
/// the player out.
/// </summary>
public class BossControl : EnemyControl, ActionComplete {
	private float partHP;
	private bool dead;

	void Awake() {
		partHP = HealthPoint;
	}

	public override int CheckHealthPoint() {
		BossControl boss = SystemControl.instance.bossControl;
		if (boss == null) {
			boss = this;
		}
		if (boss != this) {
			boss.HealthPoint -= partHP - HealthPoint;
			HealthPoint = partHP;
		}
		SystemControl.instance.UpdateHpPrg();
		if (boss.HealthPoint > 0) {
			return 0;
		}
		boss.GetDestroy();
		return -1;
	}

	public override void GetDestroy() {
		// Checked again by every part hit in the same frame; the boss dies once.
		if (dead) {
			return;
		}
		dead = true;
		foreach (BossControl part in GetComponentsInChildren<BossControl>()) {
			part.status = BodyStatus.notBeHit;
			SystemControl.instance.Enemys.Remove(part);
		}
		SystemControl.instance.AddScore(Score);
		SystemControl.instance.AddGold(Gold);
		ExplosionToDie explosionToDie = GetComponent<ExplosionToDie>();
		if (explosionToDie != null) {
			explosionToDie.SetObserver(this);
			explosionToDie.startAnim = true;
		} else {
			OnComplete(gameObject);
		}
	}

	public void OnComplete(GameObject go) {
		SystemControl.instance.ExitScence();
	}
}
