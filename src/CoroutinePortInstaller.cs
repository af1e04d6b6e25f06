/*
 * Binds the CoroutinePort assigned to its field so Zenject can inject it.
 */
using Zenject;

public class CoroutinePortInstaller : MonoInstaller
{
    public CoroutinePort coroutinePort;
    public override void InstallBindings()
    {
        Container.Bind<CoroutinePort>().FromInstance(coroutinePort);
    }
}
