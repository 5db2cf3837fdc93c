/*
 * Decides once per device whether to hide a costly object, and stores the decision in PlayerPrefs.
 * Until the decision is made, frames are counted in roughly one-second windows. More than five
 * consecutive windows with 20 frames or fewer mark the device as low quality, hide the object,
 * stop the checks and show a toast.
 */
using UnityEngine;


public class QualityControl : MonoBehaviour {

		private float time;
		public GameObject hideObject;
		private bool doCheck;
		int lowCount = 0;
		int fps = 0;
		float count = 0f;
		const string KEY = "IsLowQuality_";
		bool isLowQuality{
				get {
						return PlayerPrefs.GetInt(KEY,0) == 1;
				}
				set {
						PlayerPrefs.SetInt (KEY, value ? 1 : 0);
				}
		}
		private void Start(){				
				doCheck = false;
				if(isLowQuality){
						hideObject.SetActive(false);				
				}else{
						hideObject.SetActive(true);					
						doCheck = true; //fps check
				}
		}
		
		private void Update(){
				if(doCheck){
						UpdateFps();
				}
		}
		
		public void UpdateFps(){
				count += Time.deltaTime;
				fps ++;
				if(count>=1){
						count = 0f;
						if(fps <= 20){
								lowCount ++;
						}else if( fps > 20){
								lowCount = 0;
						}

						// Example: six windows in a row at 20 frames or fewer make lowCount 6 and
						// trigger the switch; one faster window resets lowCount to 0.
						if(lowCount > 5){
								isLowQuality = true;
								hideObject.SetActive(false);
								doCheck = false;
								Toast.Show("手机有点卡哦",2);
						}
						fps=0;
				}
		}
}
