/*
 * Contract for headset-session senders. It declares no members.
 */
namespace BeatSaber.Analytics.Gameplay.EventSenders
{
    public interface IHMDSessionEventSender
    {
    }
}
