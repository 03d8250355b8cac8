/*
 * Ties a menu element to its screen. handleInit registers it as a filter, after which onGUIFilter
 * reruns handleScreenChange and copies controlName into the GUIText. The hover handlers pass the
 * current colours and texture to styles and keep what it returns; while styles is null they change
 * nothing. handleResize measures the sizes on its first call and scales from them every time, so
 * resizes do not compound.
 */
using UnityEngine;

/// <summary>
/// Menu element placed beside its GUIText and/or GUITexture: shows its expanded controlName, takes
/// the hover colours and textures of its styles and scales with the screen.
/// </summary>
public class GUIController : GUIBaseController, GUIFilterInterface {

	/// <summary>
	/// Sizes seen on the first resize, which later scales are applied to.
	/// </summary>
	private bool pickedOriginalSize = false;
	/// <summary>
	/// Stays 0 when no GUIText is present at the first resize, so a GUIText added later is scaled
	/// to size 0.
	/// </summary>
	private int originalFontSize = 0;
	private Rect originalPixelInset;

	public override bool handleInit() {
		// Falls back to searching from this object when guiScreen is unset; if neither yields a
		// screen, onGUIFilter is not registered.
		GUIScreen screen = guiScreen != null ? guiScreen : GUIScreen.findScreen(this.gameObject);
		if(screen != null) {
			screen.registerGUIFilter(this);
		}
		return false;
	}

	public override bool handleMouseClick() {
		return false;
	}

	public override bool handleMouseOver() {
		GUIText text = GetComponent<GUIText>();
		GUITexture texture = GetComponent<GUITexture>();
		if(styles != null) {
			if(text != null) {
				text.color = styles.get_onMouseOverTextColor(guiScreen, text.color);
			}
			if(texture != null) {
				texture.color = styles.get_onMouseOverTextureColor(guiScreen, texture.color);
				texture.texture = styles.get_onMouseOverTexture(guiScreen, texture.texture);
			}
		}
		return true;
	}

	public override bool handleMouseOut() {
		GUIText text = GetComponent<GUIText>();
		GUITexture texture = GetComponent<GUITexture>();
		if(styles != null) {
			if(text != null) {
				text.color = styles.get_onMouseOutTextColor(guiScreen, text.color);
			}
			if(texture != null) {
				texture.color = styles.get_onMouseOutTextureColor(guiScreen, texture.color);
				texture.texture = styles.get_onMouseOutTexture(guiScreen, texture.texture);
			}
		}
		return true;
	}

	public override bool handleResize(float scale) {
		GUIText text = GetComponent<GUIText>();
		GUITexture texture = GetComponent<GUITexture>();
		if(!pickedOriginalSize) {
			pickedOriginalSize = true;
			originalFontSize = text != null ? text.fontSize : 0;
			originalPixelInset = texture != null ? texture.pixelInset : new Rect(0, 0, 0, 0);
		}
		if(text != null) {
			// Scales from the stored size, not the current one: 14 at scale 1.5 gives 21, and a
			// later scale of 1 gives 14 again.
			text.fontSize = Mathf.RoundToInt(originalFontSize * scale);
		}
		if(texture != null) {
			texture.pixelInset = new Rect(originalPixelInset.x * scale, originalPixelInset.y * scale, originalPixelInset.width * scale, originalPixelInset.height * scale);
		}
		return true;
	}

	public void onGUIFilter() {
		handleScreenChange();
		GUIText text = GetComponent<GUIText>();
		// Tests the raw _controlName but writes controlName; an empty name leaves the text as it
		// is.
		if(text != null && _controlName.Length > 0) {
			text.text = controlName;
		}
	}
}
