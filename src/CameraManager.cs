/*
 * Gives static access to the UI canvas size, its ratio to the screen in pixels, and conversions
 * between screen and world points through the UI camera. Canvas and camera are found by tag on
 * first use and then cached.
 */
using UnityEngine;

public class CameraManager {
	private static Canvas m_canvas;
	private static Camera m_camera;

    public static void SetCameraBlur(bool status) {
        var blur = Camera.main.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>();

        if (blur != null) {
            blur.enabled = status;
        }
    }

    private static Canvas GetCanvas {
		get {
			// Found by tag on first access and kept, so later calls skip the scene search.
			if (m_canvas == null) {
				m_canvas = GameObject.FindGameObjectWithTag (KeyConfig.TAG_UI_CANVAS).GetComponent<Canvas>();
			}
			return m_canvas;
		}
	}

	private static Camera GetCamera {
		get {
			if (m_camera == null) {
				m_camera = GameObject.FindGameObjectWithTag (KeyConfig.TAG_UI_CAMERA).GetComponent<Camera>();
			}
			return m_camera;
		}
	}

	public static float Width {
		get {
			return GetCanvas.GetComponent<RectTransform>().rect.width;
		}
	}

	public static float Height {
		get {
			return GetCanvas.GetComponent<RectTransform>().rect.height;
		}
	}

	public static float AspectRatioWidth {
		get {
			// Screen pixels per canvas unit, e.g. a 1080-pixel-wide screen over a 540-unit canvas
			// gives 2.0.
			return Screen.width / Width;
		}
	}

	public static float AspectRatioHeight {
		get {
			return Screen.height / Height;
		}
	}

	public static Vector3 UIConvertToWorldPosition(Vector3 mousePoint) {
		var cam = GetCamera.GetComponent<Camera>();
		return cam.ScreenToWorldPoint (mousePoint);
	}

	public static Vector3 UIConvertToScreenPosition(Vector3 worldPoint) {
		var cam = GetCamera.GetComponent<Camera>();
		return cam.WorldToScreenPoint (worldPoint);
	}
}
