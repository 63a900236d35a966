// Stand-in for the Zenject container's IInitializable: whoever plays the container's part calls Initialize.
namespace Zenject
{
    public interface IInitializable
    {
        void Initialize();
    }
}
