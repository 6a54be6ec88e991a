/*
 * Declares two empty assembly-scoped marker attributes with the same name in different namespaces,
 * and applies both to this assembly.
 */
using System;

[assembly: EnigmaticThunder.ManualNetworkRegistration]
[assembly: R2API.Utils.ManualNetworkRegistration]

namespace EnigmaticThunder
{
    [AttributeUsage(AttributeTargets.Assembly)]
    public class ManualNetworkRegistrationAttribute : Attribute { }
}

namespace R2API.Utils
{
    [AttributeUsage(AttributeTargets.Assembly)]
    public class ManualNetworkRegistrationAttribute : Attribute { }
}
