/*
 * Turns look input into camera rotation. After construction, LoadData must supply a config and
 * Initialize must subscribe to OnLook before any delta arrives, and Dispose unsubscribes. Yaw
 * wraps, pitch is clamped.
 */
using System;
using UnityEngine;
using Zenject;

public class CamController : IDisposable
{
    private InputController _controller;

    private CamConfig _config;

    private float _currentY, _currentX;

    Transform _cam;

    public bool IsActive = false;
    [Inject]
    public CamController(InputController input, [Inject(Id ="Camera")] Transform cam)
    {
        _controller = input;
        _cam = cam;
        IsActive = true;
    }

    public void LoadData(CamConfig config)
    {
        _config = config;
    }

    public void Initialize()
    {
        _controller.OnLook += RotateCam;
    }

    public void Dispose()
    {
        _controller.OnLook -= RotateCam;
    }

    private void RotateCam(Vector2 delta)
    {
        if (!IsActive) return;
        
        // Scaling comes first, so sensitivity 0.1 turns a 50-unit delta into 5 degrees.
        delta *= _config.sensivity;
        // Yaw stays in [0, 360): 355 plus 10 gives 5.
        _currentY = Mathf.Repeat(_currentY + delta.x, 360);
        _currentX = Mathf.Clamp(_currentX - delta.y, _config.minX, _config.maxX);
        _cam.localRotation = Quaternion.Euler(_currentX, _currentY, 0);
    }

    public Vector2 GetCameraDirection()
    {
        Vector3 camForward = _cam.forward;

        // Height is dropped without normalizing, so the vector shrinks when pitched up or down.
        return new Vector2(camForward.x, camForward.z);
    }
}
