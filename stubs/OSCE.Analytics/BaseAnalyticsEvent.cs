// Stand-in for the analytics client's event base class.
namespace OSCE.Analytics
{
    public abstract class BaseAnalyticsEvent
    {
        public string logger;

        public virtual void ApplyBasicFields(AnalyticsManager manager)
        {
        }

        public abstract IDType GetIDType();

        public virtual void ReturnEventToPool()
        {
        }
    }
}
