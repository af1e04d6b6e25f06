/*
 * Turns device input into events. Initialize starts a coroutine on the injected CoroutinePort, and
 * that coroutine waits until StartGameControll has been called. From then on, each frame it raises
 * OnMove and OnLook with the raw axes, and OnRun, OnSit and OnJump with true on a key press and
 * false on its release. Dispose stops the coroutine that Initialize started.
 */
using System;
using System.Collections;
using UnityEngine;
using Zenject;

public class InputController : IDisposable
{
    public event Action<Vector2> OnMove, OnLook;
    public event Action<bool> OnRun, OnSit, OnJump;

    private CoroutinePort _port;
    private Coroutine _coroutine;
    private bool _isStarted;

    [Inject]
    public InputController(CoroutinePort port)
    {
        _port = port;
    }

    public void Initialize()
    {
        _coroutine = _port.StartCoroutine(ReadInput());
    }

    public void StartGameControll()
    {
        _isStarted = true;
    }

    public void Dispose()
    {
        _port.StopCoroutine(_coroutine);
    }

    IEnumerator ReadInput()
    {
        yield return new WaitUntil(() => _isStarted);
        while (true)
        {
            OnMove?.Invoke(new Vector2(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical")));
            OnLook?.Invoke(new Vector2(Input.GetAxisRaw("Mouse X"), Input.GetAxisRaw("Mouse Y")));
            ReadKey(KeyCode.LeftShift, OnRun);
            ReadKey(KeyCode.LeftControl, OnSit);
            ReadKey(KeyCode.Space, OnJump);
            yield return null;
        }
    }

    void ReadKey(KeyCode key, Action<bool> handler)
    {
        if (Input.GetKeyDown(key)) handler?.Invoke(true);
        if (Input.GetKeyUp(key)) handler?.Invoke(false);
    }
}
