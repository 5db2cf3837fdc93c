/*
 * Keeps a set of cloud objects, registered with a mesh baker and drawn with one shared material,
 * scattered ahead of a moving camera. Once a second, any cloud whose z is behind the camera is
 * moved to a random offset from the camera and turned to face it.
 */
using UnityEngine;

public class Cloud : MonoBehaviour {
		public  GameObject []clouds;
		public CrkMeshBaker baker;
		public Material mat;
		public Camera referCamera;
		float time;
		int length;
		void Awake(){
				baker.Init();
				baker.AddDeleteObject(clouds, null);
				baker.combinedRender.sharedMaterial = mat;
				length = clouds.Length;
		}
		void Start () {
				Vector3 camPos = referCamera.transform.position;
				for(int i=0;i<length;i++){
						ResetPosition(clouds[i],camPos);
				}
		}
	
		void Update () {
				time+=Time.deltaTime;
				if(time>1){
						time=0;
						Vector3 camPos = referCamera.transform.position;	
						for(int i=0;i<length;i++){
								Vector3 pos = clouds[i].transform.position;
								pos-=camPos;
								if(pos.z <0){
										ResetPosition(clouds[i],camPos);
								}
						}
				}

		}
		
		void ResetPosition(GameObject obj,Vector3 camPos){
				// Integer Random.Range excludes its maximum, so the offsets fall in x 200–399, y
				// -300–299 and z -200–199.
				Vector3 pos = new Vector3(Random.Range(200,400),Random.Range(-300,300),Random.Range(-200,200));
				pos += camPos;
				obj.transform.position = pos;
				obj.transform.LookAt(camPos);
		}
}
