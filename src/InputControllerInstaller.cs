/*
 * Registers InputController as one shared instance in the Zenject container.
 */
using Zenject;

public class InputControllerInstaller : MonoInstaller
{
    public override void InstallBindings()
    {
        Container.Bind<InputController>().AsSingle();
    }
}
