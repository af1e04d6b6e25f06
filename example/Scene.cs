/*
 * Builds one scene for the example and the tests: a player object, a camera transform, a
 * CamRotater, and a context object with the installers and the Bootstraper. The Bootstraper's
 * fields are set by reflection. A DiContainer then runs the installers and injects the
 * PlayerController and the Bootstraper, and Awake is called last. Frame feeds one frame of input
 * and runs it.
 */
using UnityEngine;
using Zenject;

// The host's part of a Unity scene and its SceneContext: the scene's objects, the installers, injection and Awake.
public class Scene
{
    public readonly PlayerConfig playerConfig = new PlayerConfig();
    public readonly CamConfig camConfig = new CamConfig();
    public readonly CharacterController controller;
    public readonly Character character;
    public readonly PlayerController playerController;
    public readonly Transform cam;
    public readonly CamRotater camRotater;
    public readonly Bootstraper bootstraper;

    public Scene()
    {
        // Clears Host's static lists left by any earlier scene; it must come before AddComponent,
        // which registers every component there.
        Host.NewScene();
        var player = new GameObject();
        // With height 2 and center 0, this puts the capsule's bottom on the default ground at y 0.
        player.transform.position = new Vector3(0, 1, 0);
        controller = player.AddComponent<CharacterController>();
        character = player.AddComponent<Character>();
        playerController = player.AddComponent<PlayerController>();
        cam = new GameObject().transform;
        cam.localPosition = new Vector3(0, 1.6f, 0);
        camRotater = new GameObject().AddComponent<CamRotater>();

        var context = new GameObject();
        var portInstaller = context.AddComponent<CoroutinePortInstaller>();
        portInstaller.coroutinePort = context.AddComponent<CoroutinePort>();
        var camInstaller = context.AddComponent<CamControllerInstaller>();
        camInstaller.cam = cam;
        bootstraper = context.AddComponent<Bootstraper>();
        // A misnamed field makes GetField return null, and SetValue then throws.
        Host.SetField(bootstraper, "playerConfig", playerConfig);
        Host.SetField(bootstraper, "camConfig", camConfig);
        Host.SetField(bootstraper, "playerController", playerController);
        Host.SetField(bootstraper, "camRotater", camRotater);

        var container = new DiContainer();
        container.Install(context.AddComponent<InputControllerInstaller>());
        container.Install(portInstaller);
        container.Install(camInstaller);
        container.Inject(playerController);
        container.Inject(bootstraper);
        bootstraper.Awake();
    }

    public void Frame(float moveX, float moveY, float lookX, float lookY, params KeyCode[] keys)
    {
        Input.Set(new[] { moveX, moveY, lookX, lookY }, keys);
        Host.Frame();
    }
}
