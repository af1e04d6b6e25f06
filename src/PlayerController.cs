/*
 * Moves a CharacterController from input events, taking the direction from the camera. Initialize
 * subscribes handlers that only store state: target direction, running, jumping and crouching.
 * Update turns that state into a velocity each frame. Update eases toward the target direction,
 * turns it by the camera heading and tilts it onto the slope below. It then adds vertical speed.
 * Crouching runs as a coroutine that resizes the controller and moves the camera along with it.
 */
using System.Collections;
using UnityEngine;
using System;
using Zenject;
using System.Collections.Generic;

public class PlayerController : MonoBehaviour,IDisposable
{
    private InputController _controller;
    private Character _character;
    private Transform _cam;
    private CamController _camController;
    private PlayerConfig _config;

    private readonly int SpeedId = Animator.StringToHash("Speed");
    private CharacterController _cc;

    private Vector2 _targetDir;
    private Vector2 _currentDir;

    private float _yAspect;

    private bool _isRunning;
    private bool _isSit;

    public Vector2 CurrentDir {get {return _currentDir;}}

    /// <summary>
    /// Reports zero while grounded, even though _yAspect itself keeps its value.
    /// </summary>
    public float YAspect { get { return _cc.isGrounded ? 0 : _yAspect; } }

    private Coroutine _coroutine;

    private float _height;
    private float _center;

    private float _camOffset;

    [HideInInspector] public bool canMove = true;

    [Inject]
    private void Construct(InputController inputController, CamController camController, [Inject(Id = "Camera")] Transform cam) 
    {
        _controller = inputController;
        _camController = camController;
        _cam = cam;

        _cc = GetComponent < CharacterController > ();
        _character = GetComponent<Character>();

        _height = _cc.height;
        _center = _cc.center.y;

        _camOffset = _cam.localPosition.y;
    }

    public void LoadData(PlayerConfig config)
    {
        _config = config;
    }

    public void Initialize() {
        _controller.OnMove += Walk;
        _controller.OnRun += Run;
        _controller.OnSit += Sit;
        _controller.OnJump += Jump;

    }

    public void Dispose() {
        _controller.OnMove -= Walk;
        _controller.OnRun -= Run;
        _controller.OnSit -= Sit;
        _controller.OnJump -= Jump;

    }


    bool isBeenGrounded;

    private void Update()
    {
        // Sitting takes priority over running, and running over walking; the result is scaled by
        // the character's multiplier.
        var speed = (_isSit ? _config.sitSpeed : (_isRunning ? _config.runSpeed : _config.speed)) * _character.SpeedMultiplier;

        if(!canMove) return;
        // On the first frame after leaving the ground, leftover downward speed is cleared, so
        // walking off a ledge starts the fall from rest.
        if(isBeenGrounded && !_cc.isGrounded && _yAspect < 0)_yAspect = 0;

        // Vertical speed changes only while airborne. On the ground the last value stays and keeps
        // pushing the controller down.
        if(!_cc.isGrounded) _yAspect += _config.gravity * Time.deltaTime;

        isBeenGrounded = _cc.isGrounded;

        var camDirection = _camController.GetCameraDirection();//xz

        // Limits direction change per frame: with acceleration 5 at 0.02 s per frame, each
        // component moves at most 0.1.
        _currentDir = Vector2.MoveTowards(_currentDir, _targetDir, _config.acceleration * Time.deltaTime);

        // FromToRotation between opposite vectors has no single axis, so a straight-backward
        // camera heading gets an explicit 180° yaw.
        var rot = Mathf.Abs(camDirection.x) < 0.01f && camDirection.y < 0 ? Quaternion.Euler(0,180,0): Quaternion.FromToRotation(Vector3.forward, new Vector3(camDirection.x,0,camDirection.y));
        var worldDir = rot* new Vector3(_currentDir.x,0,_currentDir.y) * speed;
        var dir = ComputeDirFromNormal(worldDir) + Vector3.up * _yAspect;

        Debug.DrawRay(_cc.transform.position,dir);
        Move(dir);
    }

    Vector3 ComputeDirFromNormal(Vector3 dir)
    {
        // The ray reaches one controller height down; on a hit, movement is rotated from world up
        // onto the surface normal.
        if(Physics.Raycast(new Ray(_cc.transform.position,-_cc.transform.up * _height), out var hit, _height, Physics.AllLayers, QueryTriggerInteraction.Ignore))
        {
            return Quaternion.FromToRotation(Vector3.up,hit.normal) * dir;
        }
        return dir;
    }

    void Move(Vector3 dir)
    {
        _cc.Move(dir * Time.deltaTime);
    }

    private void Walk(Vector2 direction)
    {
        _targetDir = direction;
    }

    void Run(bool isRun)
    {
        _isRunning = isRun;
    }

    void Jump(bool isJump)
    {
        // A jump is accepted only on the ground; Update then applies gravity to this speed each
        // airborne frame.
        if(isJump && _cc.isGrounded) 
        {
            Debug.Log("JMP");
            _yAspect = _config.jumpVelocity;
        }
    }

    private void Sit(bool isSit)
    {
        // A new toggle replaces any running transition so two never resize the controller at once.
        if(_coroutine != null) StopCoroutine(_coroutine);
        _coroutine = StartCoroutine(SitAnim(isSit));
    }
    IEnumerator SitAnim(bool isSit)
    {
        var targetHeight = isSit ? _config.sitHeight : _height;
        var targetCenter = new Vector3(0,isSit ? _config.sitCenter : _center,0);

        // Deltas are taken once, so the change takes sitLenght seconds: height 2 to 1 with
        // sitLenght 0.5 moves 2 units per second.
        var heightDelta = Mathf.Abs(targetHeight - _cc.height);
        var centerDelta = Mathf.Abs(targetCenter.y - _cc.center.y);
        // Sitting goes on at once; standing waits until CheckColliders reports room.
        yield return new WaitUntil(() => isSit || CheckColliders());

        _isSit = isSit;

        while(!Mathf.Approximately(_cc.height,targetHeight) || !Mathf.Approximately(_cc.center.y,targetCenter.y))
        {
            _cc.height = Mathf.MoveTowards(_cc.height,targetHeight, Time.deltaTime * heightDelta/_config.sitLenght);

            _cc.center = Vector3.MoveTowards(_cc.center,targetCenter, Time.deltaTime * centerDelta/_config.sitLenght);
            // The camera height follows the controller center so the view drops and rises with it.
            _cam.localPosition = new Vector3(0, _camOffset + _cc.center.y, 0);
        yield return null;
        }
    }

    bool CheckColliders()
    {
        var center = transform.position;
        // Passes only when the capsule finds exactly one non-trigger collider; any extra overlap
        // keeps the character crouched.
        return Physics.OverlapCapsule(center + Vector3.down * .5f,center + Vector3.up * .5f,.4f, Physics.AllLayers, QueryTriggerInteraction.Ignore).Length == 1;
    }

}
