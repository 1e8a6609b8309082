/*
 * Assigns the first Camera found as worldCamera of this object's Canvas, if any.
 */
using UnityEngine;

public class CameraSettingForCanvas : MonoBehaviour
{
    private void Awake()
    {
        Canvas _canvas = GetComponent<Canvas>();

        if (_canvas != null)
            _canvas.worldCamera = FindObjectOfType<Camera>();
    }
}
