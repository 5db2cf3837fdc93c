/*
 * Provides immediate-mode drawing helpers and a press-and-release button, all meant to be called
 * from OnGUI, where positions are GUI coordinates under the current GUI.matrix. FadeInAndOut is a
 * coroutine that waits a number of seconds, then waits until a condition holds, then lowers the
 * GUI.color alpha by 0.1 per frame. GUIButton keeps a single pressed flag per instance, so each
 * on-screen button needs its own object.
 */
using UnityEngine;
using System;
using System.Collections;


namespace Lantevan.BannerAd
{
 
    public static class GUISupport
    {
        public static IEnumerator FadeInAndOut(float seconds, Func<bool> waitFor)
        {
            float alpha = 1F;
            float timeCount = 0F;
            // The first wait adds frame time, so it lasts at least the given seconds at any frame
            // rate; a value of zero or less skips it.
            while (timeCount < seconds){
                timeCount += Time.deltaTime;
                yield return 0;
            }
            // wait finish
            while(!waitFor())
                yield return 0;
            // alpha to zero

            while (alpha > 0F) {
                // The step is fixed per frame, not per second, so the fade lasts about ten frames
                // at any frame rate; the clamp makes the final alpha exactly zero.
                alpha -= 0.1F;
                if(alpha<0F)
                    alpha = 0F;
                GUI.color = new Color(1,1,1,alpha);
                yield return 0;
            }
        }

 
        public static GUIButton CreateGUIButton()
        {
            return new GUIButton();
        }

        /// <summary>
        /// Draws at the texture's own pixel size times scale, with x and y as the top-left corner.
        /// </summary>
        public static void DrawTexture(Texture2D tex,float x,float y, float scale = 1)
        {
            GUI.DrawTexture(new Rect(x,
                                        y,
                                        tex.width*scale,
                                        tex.height*scale), tex);
        }
		
		/// <summary>
		/// Uses the given width and height instead of the texture's size, both multiplied by scale.
		/// </summary>
		public static void DrawTexture(Texture2D tex, float x, float y, float width, float height, float scale = 1)
		{
			GUI.DrawTexture(new Rect(x, y, width*scale, height*scale), tex);
		}

        /// <summary>
        /// midx and midy are the center point: a 200x100 texture at (400,300) with both scales 1
        /// covers x 300 to 500 and y 250 to 350.
        /// </summary>
        public static void DrawTextureMiddle(Texture2D tex, float midx, float midy, float scaleX = 1, float scaleY = 1)
        {
            float width = tex.width * scaleX;
            float height = tex.height * scaleY;
            GUI.DrawTexture(new Rect(midx - width/2, midy - height/2 , width , height), tex);
        }

        /// <summary>
        /// Centers the same way with an explicit size, applying the scale before the half-size
        /// offset is taken.
        /// </summary>
        public static void DrawTextureMiddleWithSize(Texture2D tex, float midx, float midy, float width, float height, float scale = 1)
        {
            width *= scale;
            height *= scale;
            GUI.DrawTexture(new Rect(midx - width / 2, midy - height / 2, width, height), tex);
        }
    }

    public class GUIButton
    {
        /// <summary>
        /// Set when a press begins inside the button, and cleared on release or when the pointer is
        /// outside while held; it carries state across OnGUI calls.
        /// </summary>
        private bool _pressed;

        public GUIButton()
        {
        }

        /// <summary>
        /// Returns true only for a left-button release that follows a press begun inside the
        /// bounds, with no OnGUI call in between finding the pointer outside while held. The hit
        /// area is the normal texture's size.
        /// </summary>
        public bool OnGUI(Texture2D normal, Texture2D press, float x, float y)
        {
            Texture2D tex = normal;

            if (Input.GetMouseButton(0)) // 0 ~ left
            {
                float mouseX = Input.mousePosition.x;
                // Input positions have their origin at the bottom left and GUI positions at the
                // top left, so y is flipped first. The inverse matrix then maps screen pixels into
                // the scaled GUI space the button was laid out in.
                float mouseY = Screen.height - Input.mousePosition.y;
                Vector3 temp = GUI.matrix.inverse.MultiplyPoint(new Vector3(mouseX, mouseY, 1));
                mouseX = temp.x;
                mouseY = temp.y;

                // The bounds are strict, so a point exactly on an edge misses.
                if (mouseX > x && mouseX < x + normal.width && mouseY > y && mouseY < y + normal.height)
                {
                    // A press must begin inside; holding the button and dragging in does not arm
                    // it, though the pressed image still shows.
                    if (_pressed == false && Input.GetMouseButtonDown(0))
                    {
                        _pressed = true;
                    }
                    // draw 
                    tex = press;
                }
            }
            // test click
            bool clicked = false;
            // The release check runs before the reset below, so a release that leaves tex as the
            // normal image still counts as a click; dragging outside while held disarms, so a
            // later release gives no click.
            if (_pressed)
            {
                if (Input.GetMouseButtonUp(0))
                {
                    _pressed = false;
                    clicked = true;
                }
                if (tex == normal)
                {
                    _pressed = false;
                }
            }
            GUI.DrawTexture(new Rect(x,
                                    y,
                                    tex.width,
                                    tex.height), tex);
            return clicked;
        }
		
		/// <summary>
		/// Same logic as the other overload, except that the hit area and drawn size use w and h
		/// instead of the normal texture's size.
		/// </summary>
		public bool OnGUI(Texture2D normal,Texture2D press, float x, float y, float w, float h){
			 Texture2D tex = normal;

            if (Input.GetMouseButton(0)) // 0 ~ left
            {
                float mouseX = Input.mousePosition.x;
                float mouseY = Screen.height - Input.mousePosition.y;
                Vector3 temp = GUI.matrix.inverse.MultiplyPoint(new Vector3(mouseX, mouseY, 1));
                mouseX = temp.x;
                mouseY = temp.y;

                if (mouseX > x && mouseX < x + w && mouseY > y && mouseY < y + h)
                {
                    if (_pressed == false && Input.GetMouseButtonDown(0))
                    {
                        _pressed = true;
                    }
                    // draw 
                    tex = press;
                }
            }
            // test click
            bool clicked = false;
            if (_pressed)
            {
                if (Input.GetMouseButtonUp(0))
                {
                    _pressed = false;
                    clicked = true;
                }
                if (tex == normal)
                {
                    _pressed = false;
                }
            }
            GUI.DrawTexture(new Rect(x,
                                    y,
                                    w,
                                    h), tex);
            return clicked;
		}
    }
}
