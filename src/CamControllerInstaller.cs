using UnityEngine;
using Zenject;

public class CamControllerInstaller : MonoInstaller
{
    public Transform cam;
    public override void InstallBindings()
    {
        // The scene's camera, injected by id into CamController and PlayerController.
        Container.Bind<Transform>().WithId("Camera").FromInstance(cam);
        Container.Bind<CamController>().AsSingle();
    }
}
