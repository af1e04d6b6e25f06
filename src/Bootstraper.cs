/*
 * Sets up player movement and the camera for the scene. Construct receives the injected input and
 * camera controllers, and Awake uses them. Awake loads each config first, then initializes input,
 * player and camera, then starts game control. OnDisable unsubscribes the same three components.
 */
using UnityEngine;
using Zenject;

public class Bootstraper : MonoBehaviour 
{
    [SerializeField] private PlayerConfig playerConfig;
    [SerializeField] private CamConfig camConfig;
    [SerializeField] private PlayerController playerController;
    [SerializeField] private CamRotater camRotater;

    CamController _camController;
    InputController _inputController;

    [Inject]
    void Construct(InputController ic, CamController camController)
    {
        _inputController = ic;
        _camController = camController;
    }
    public void Awake()
    {
        playerController.LoadData(playerConfig);
        camRotater.LoadData(camConfig,playerController);
        _camController.LoadData(camConfig);

        // Every component gets its config before any Initialize call, so each handler has its data
        // when it subscribes.
        _inputController.Initialize();
        playerController.Initialize();
        _camController.Initialize();

        _inputController.StartGameControll();
    }

    public void OnDisable()
    {
        _inputController.Dispose();
        playerController.Dispose();
        _camController.Dispose();
    }
}
