/*
 * Loads one weapon model for the weapon menu and slides it in and out. The caller sets the
 * delegates and calls Load. Load takes the bundle from AssetBundleStorer or downloads it,
 * registers it in the storer and raises loadEndDelegate. StartInstantiate must come after that,
 * because it reads the bundle from the storer. It loads the prefab asynchronously, swaps the
 * materials on its weapon renderers, parks the model off screen and raises instantiateEndDelegate.
 * Show slides the model to the parent's origin; Hide reverses the slide and then destroys the
 * loader, and OnDisable releases the bundle.
 */
using UnityEngine;
using System.Collections;

public class WeaponMenuLoader : MonoBehaviour {

		private const string AssetNameSuffix = "Gun";
		private const string WeaponRendererShaderName = "meldarex/meldarex-Weapon-LightProbe";
		public const float fixedRatio = 1.6f;
		public static int WeaponLayer = 9;
		
		public delegate void WeaponMenuLoaderDelegate (WeaponMenuLoader loader);
	
		public GameObject weaponInstance;
		public int gunIndex;
		public string BundleName;
		public string AssetName;
		private Transform parent;
	
		public static WeaponMenuLoader GetLoader (int gunIndex, Transform parent)
		{
				GameObject go = new GameObject ();
				WeaponMenuLoader loader = go.AddComponent<WeaponMenuLoader> ();
				loader.InitState (gunIndex, parent);
		
				return loader;
		}

		#region WeaponRenderShader
		private static Shader _WeaponRenderShader;
		public static Shader WeaponRenderShader { 
				get {
						if (_WeaponRenderShader == null) {
								_WeaponRenderShader = Shader.Find (WeaponRendererShaderName);
						}
						return _WeaponRenderShader;
				} 
		}
		#endregion

		#region DelegateMethod
		public WeaponMenuLoaderDelegate loadEndDelegate;
		public WeaponMenuLoaderDelegate instantiateEndDelegate;
	
		public WeaponMenuLoaderDelegate hideEndDelegate;
		#endregion
		
		#region init
		public void InitState (int gunIndex, Transform parent)
		{
				this.gunIndex = gunIndex;
				this.parent = parent;
		
				// The asset name is the bundle name plus "Gun". The loader object gets a random
				// suffix from 0 to 9.
				BundleName = Constants.WEAPON_RES_NAMES [gunIndex];
				AssetName = BundleName + AssetNameSuffix;		
				this.gameObject.name = BundleName + "Loader" + Random.Range (0, 10);
		}
		#endregion 
		
		#region load
		public void Load ()
		{	
				AssetBundle bundle = AssetBundleStorer.Get (BundleName);
				if (bundle == null) {
						AssetBundleLoader loader = AssetBundleLoader.GetLoader (BundleName);
						// Only a successful download reaches BundleLoadEnd, because
						// AssetBundleLoader calls loadEnd only when there is no error.
						loader.loadEnd += BundleLoadEnd;
						loader.Load ();
				} else {
						BundleLoadEnd (bundle);
				}
		}
	
		private void BundleLoadEnd (AssetBundle bundle)
		{
				// The reference is counted even when the bundle was already stored, so each loader
				// holds exactly one reference, which OnDisable releases.
				AssetBundleStorer.Add (BundleName, bundle);
				if (loadEndDelegate != null) {
						loadEndDelegate (this);
				}
		}
		#endregion
		#region instantiation
		private float scale = (float)Screen.width / (float)Screen.height / fixedRatio;
		
		public void StartInstantiate ()
		{
				StartCoroutine ("InstantiateRoutine");
		}
	
		private IEnumerator InstantiateRoutine ()
		{
				AssetBundle bundle = AssetBundleStorer.Get (BundleName);
			
				AssetBundleRequest request = bundle.LoadAsync (AssetName, typeof(GameObject));
				while (!request.isDone) {
						yield return null;
				}
				weaponInstance = Object.Instantiate (request.asset) as GameObject;
				weaponInstance.name = AssetName;
				
				Renderer[] renderers = weaponInstance.GetComponentsInChildren<Renderer> (true);
				float lightScale = 1f;
				for (int i = 0; i < renderers.Length; i++) {
						string rendererName = renderers[i].name.ToLower();
						// Renderers whose names start with "weapon", in any case, move to
						// WeaponLayer, drop shadows, use light probes and get a new material with
						// WeaponRenderShader. The copy keeps the colours, textures and ramp
						// offset, divides shininess by 1.3 and multiplies the lighting scale by
						// lightScale, which is 1.
						if(rendererName.StartsWith("weapon")){
								renderers [i].gameObject.layer = WeaponLayer;
								renderers[i].receiveShadows = false;
								renderers[i].castShadows = false;
								renderers[i].useLightProbes = true;
								Material newMat = new Material(WeaponRenderShader);
								Material oldMat = renderers[i].material;
								newMat.SetColor("_MainColor",oldMat.GetColor("_MainColor"));
								newMat.SetColor("_SColor",oldMat.GetColor("_SColor"));
								newMat.SetColor("_LColor",oldMat.GetColor("_LColor"));
								newMat.SetTexture("_MainTex",oldMat.GetTexture("_MainTex"));
								newMat.SetTexture("_Ramp",oldMat.GetTexture("_Ramp"));
								newMat.SetFloat("_Shininess",oldMat.GetFloat("_Shininess")/1.3f);
								newMat.SetFloat("_SHLightingScale",oldMat.GetFloat("_SHLightingScale")*lightScale);
								newMat.SetFloat("_RampOffset",oldMat.GetFloat("_RampOffset"));
								renderers[i].material = newMat;
						}
				}
				
				weaponInstance.transform.parent = parent;
				weaponInstance.transform.localEulerAngles = new Vector3 (0, -20, 0);
				// The model is parked at x = -10000 in parent space, so it stays out of view until
				// Show slides it from there to the origin.
				weaponInstance.transform.localPosition = new Vector3 (-10000, 0, 0);
				if (instantiateEndDelegate != null) {
						instantiateEndDelegate (this);
				}
		}
		#endregion
		
		#region show
		public void Show ()
		{
				// Show adds the TweenPosition that Hide later fetches, so Show must run before
				// Hide.
				TweenPosition tweener = weaponInstance.AddComponent<TweenPosition> ();
				tweener.from = weaponInstance.transform.localPosition;
				tweener.to = Vector3.zero;
				tweener.duration = 0.5f;
				tweener.callWhenFinished = string.Empty;
				tweener.eventReceiver = this.gameObject;
				tweener.method = UITweener.Method.EaseInOut;
				tweener.Play (true);
		}
	
		#endregion
		
		#region hide
		public void Hide ()
		{
				TweenPosition tweener = weaponInstance.GetComponent<TweenPosition> ();
				tweener.duration = 0.3f;
				tweener.callWhenFinished = "HideEnd";
				tweener.eventReceiver = this.gameObject;
				// Playing backward returns the model toward x = -10000 over 0.3 s, and then
				// HideEnd is called on this object.
				tweener.Play (false);
		}
	
		public void HideEnd ()
		{
				// Destroying this object triggers OnDisable, which releases the bundle and
				// destroys the model.
				Destroy (this.gameObject);
		}
	
		#endregion
		
		#region disable
		
		void OnDisable ()
		{
				AssetBundleStorer.Release (BundleName);
				Destroy (weaponInstance);
		
				if (hideEndDelegate != null) {
						hideEndDelegate (this);
				}
		}
		#endregion
}
