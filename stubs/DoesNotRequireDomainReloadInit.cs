// Stand-in for the engine's marker on static fields that need no reset on domain reload; it only marks.
using System;

[AttributeUsage(AttributeTargets.Field)]
public class DoesNotRequireDomainReloadInit : Attribute
{
}
