/*
 * Draws one texture through IMGUI at its object's x and y position, scaled by the global rate
 * factors, using the object's z value as the GUI depth.
 */
using UnityEngine;
using Lantevan.BannerAd;

[ExecuteInEditMode]
public class CustomGUITexture : MonoBehaviour
{
    public Texture2D texture;
    

    private  void OnGUI()
    {
        GUI.depth = (int)transform.position.z;
        // Saved and restored so that the scale matrix does not leak into later OnGUI drawing.
        Matrix4x4 temp = GUI.matrix;
        GUI.matrix = Matrix4x4.Scale( new Vector3( FTAdGlobalSetting.rateX , FTAdGlobalSetting.rateY,1));
        
        GUISupport.DrawTexture(texture, transform.position.x, transform.position.y);
        GUI.matrix = temp;
    }
}
