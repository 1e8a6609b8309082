/*
 * Rescales an orthographic camera once so its visible width matches the designed aspect; 4:3 on a
 * 16:9 screen gives size × 1.333 / 1.778 = 0.75 × size.
 */
using UnityEngine;
public class CropCamera : MonoBehaviour
{
    private Camera _camera;
    public float standardWidth = 1024;
    public float standardHeigh = 768;


    void Awake()
    {
        _camera = GetComponent<Camera>();
        float _initialRatio = standardWidth/standardHeigh;
        float _size = _camera.orthographicSize * _initialRatio / _camera.aspect;
        _camera.orthographicSize = _size;

    }

    // Update is called once per frame
    void Update()
    {


    }
}
