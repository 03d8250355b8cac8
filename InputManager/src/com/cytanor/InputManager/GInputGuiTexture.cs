/*
 * Each frame moves a GUITexture by reading two named axes from GInput and writing the result into
 * the texture's pixelInset x and y; width and height are kept. A failing axis read counts as 0.
 * Values may be clamped to [-1, 1], then scaled and offset by -64. For example, an axis of 0.5
 * with multiplier 16 gives -64 + 8 = -56.
 */
using UnityEngine;

namespace com.cytanor.InputManager
{
		public class GInputGuiTexture : MonoBehaviour
		{
				public GUITexture guiTexture = null;
				public string axisXName = "Horizontal";
				public float axisXMultiplier = 16.0f;
				public string axisYName = "Vertical";
				public float axisYMultiplier = 16.0f;
				public bool clamp = true;
				
				private Rect pixelInset;
				
				// Use this for initialization
				void Start ()
				{
						if (guiTexture == null)
						{
								guiTexture = (GUITexture) gameObject.GetComponent("GUITexture");
						}
				}
	
				// Update is called once per frame
				void Update ()
				{
						if (guiTexture != null)
						{
								pixelInset = guiTexture.pixelInset;
								
								float x;
								float y;
								
								try
								{
										x = GInput.GetAxis(axisXName);
								}
								catch
								{
										x = 0.0f;
								}
								
								try
								{
										y = GInput.GetAxis(axisYName);
								}
								catch
								{
										y = 0.0f;
								}

								if (clamp)
								{
										if (x < -1.0f) x = -1.0f;
										if (x > 1.0f) x = 1.0f;
										if (y < -1.0f) y = -1.0f;
										if (y > 1.0f) y = 1.0f;
								}
								
								x = -64.0f + axisXMultiplier * x;
								y = -64.0f + axisYMultiplier * y;
																			
								// Floored so the texture lands on whole pixels.
								pixelInset.x = Mathf.Floor (x);
								pixelInset.y = Mathf.Floor (y);
								
								guiTexture.pixelInset = pixelInset;
						}
				}
		}
}
