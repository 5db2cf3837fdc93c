/*
 * Loops a particle burst. Once timer passes duration the system plays and the timer restarts, and
 * once it passes interval emission stops until the next cycle.
 */
using UnityEngine;

public class WeaponMenuFireEffect : MonoBehaviour
{
	private ParticleSystem ps;
	
	private float timer;
	
	private float duration;
	private float interval;
	
	public void SetStart(float duration, float interval, float speed, Material mat) {
		
		gameObject.SetActive(true);
		ps = GetComponent<ParticleSystem>();
		
		if (ps == null) {
			gameObject.SetActive(false);
		}
		else {
			ps.renderer.material = mat;
			// Starting at duration minus 0.5 makes the first burst come about half a second after
			// SetStart; with duration 2 the timer starts at 1.5.
			timer = duration - 0.5f;
			this.duration = duration;
			this.interval = interval;
			
			ps.startSpeed = speed;
			ps.Stop();
		}
	}
	
	void Update () {
		timer += Time.deltaTime;
		
		if (timer > duration) {
			timer = 0;
			ps.Play();
		}
		else if (timer > interval && !ps.isStopped) {
			ps.Stop();
		}
	}
}
