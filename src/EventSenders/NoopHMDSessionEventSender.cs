/*
 * Headset-session sender with no members and no behavior.
 */
namespace BeatSaber.Analytics.Gameplay.EventSenders
{
    public class NoopHMDSessionEventSender : IHMDSessionEventSender
    {
    }
}
