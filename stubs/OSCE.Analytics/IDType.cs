// Stand-in for the analytics client's IDType: which id an event is keyed by.
namespace OSCE.Analytics
{
    public enum IDType
    {
        PlatformRIDPropertyName
    }
}
